/*
 * Defines the records an upload run consumes and produces, plus the pool that runs the run.
 * UploadInfo names one source item to upload, while UploadSuccess and UploadFail describe
 * outcomes; each is keyed for uniqueness by its Guid. ItemUploader is a TaskPool: Upload queues
 * one ItemUploadTask per UploadInfo and then starts the pool. Each task holds back-references to
 * the uploader and the shared parameters. Stop interrupts the main pool and then the analysis pool
 * before unloading images, and KickMall drops a mall from the candidate list with a reason.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Base;
using AppBase;
using AppBase.Common;
using AppBase.ItemAnalyze;
using AppBase.ImageExt;
using AppBase.PlatCateDef;
using Base.MTask;

using Logic.MallDef;

namespace Logic.ItemUpload
{
    public class UploadInfo : IUniqueObject
    {
        public EPlat SrcPlat;
        public string SrcId;
        public string CustomTitle;

        public object UniqueId => Guid;
        public long Guid { get; set; }


        // 派生属性
        public string SrcBrief => PlatTool.ItemToBrief(SrcPlat, SrcId);
        public string SrcLink => PlatTool.ItemToLink(SrcPlat, SrcId);

        public override string ToString() => $"{SrcBrief}, {CustomTitle}";
    }

    public class UploadSuccess : IUniqueObject
    {
        public long Guid;
        public EPlat SrcPlat;
        public string SrcId;
        public string DestId;
        public string Title;
        public string MallAcc;
        public string LeafCatId;
        public float MinPrice;

        public object UniqueId => Guid;


        // 派生属性
        public string SrcBrief => SrcPlat.ItemToBrief(SrcId);
        public string SrcLink => SrcPlat.ItemToLink(SrcId);
        /// <summary>
        /// Always builds a Pinduoduo link, whatever SrcPlat is.
        /// </summary>
        public string DestLink => EPlat.Pinduoduo.ItemToLink(DestId);
    }

    public class UploadFail : IUniqueObject
    {
        public long Guid;
        public EPlat SrcPlat;
        public string SrcId;
        public string Title;
        public string MallAcc;
        public string LeafCatId;
        public string ErrMsg;

        public object UniqueId => Guid;


        // 派生属性
        public string SrcBrief => SrcPlat.ItemToBrief(SrcId);
        public string SrcLink => SrcPlat.ItemToLink(SrcId);
    }


    public class ItemUploader : TaskPool
    {
        public Action<long, string> OnUploadProgress;
        public Action<long, string> OnUpdateTitle;
        public Action<long, Mall> OnChosedMall;
        public Action<long, PlatCate> OnChosedCate;

        public Action<long, UploadSuccess> OnUploadSucceed;
        public Action<long, UploadFail> OnUploadFailed;

        // 分析池
        public TaskPool AnalyzePool { get; private set; } = new TaskPool(1);

        // 图片下载池
        public ItemImagePool ImagePool { get; private set; } = new ItemImagePool();

        // 候选商城列表
        public List<Mall> CandMalls { get; private set; }


        /// <summary>
        /// Passes false to the TaskPool constructor. The pool's concurrency is set later, in
        /// Upload, before Startup.
        /// </summary>
        public ItemUploader() : base(false)
        {
        }

        public void Upload(List<Mall> mallList, ItemUploadParam param, IList<UploadInfo> infoList)
        {
            // An empty mall list returns before any state changes, so CandMalls keeps its previous
            // value and no tasks are queued.
            if (mallList.Count == 0) return;

            // 保存任务列表
            CandMalls = mallList;
            // CandMalls is the caller's list itself, not a copy, so later KickMall removals also
            // shrink the caller's list.
            CandMalls.ForEach(m => m.ResetUploadState());

            // 创建任务
            foreach (var info in infoList)
            {
                ItemUploadTask task = new ItemUploadTask();
                task.Uploader = this;
                task.UploadInfo = info;
                task.UploadParam = param;

                AddTask(task);
            }
            // This is set after the tasks are queued but before Startup. For example, a param
            // value of 10 becomes 2, while 1 stays 1.
            ParalCount = param.ParalCount;

            // 下载的并发数也要控制一下，不要产生太多的TaskPool，否则会产生太多的IE进程。
            if (ParalCount > 2) ParalCount = 2;

            Startup();
        }

        /// <summary>
        /// 停止上传
        /// </summary>
        public async void Stop()
        {
            GLogger.Info("开始停止");

            // The main pool is awaited first, then AnalyzePool, and images are unloaded only after
            // both finish. Because Stop is async void, callers cannot await it or catch its
            // exceptions.
            await Interrupt();
            await AnalyzePool.Interrupt();

            ImagePool.UnloadAll();

            GLogger.Info("停止成功");
        }

        public void KickMall(Mall mall, string reason)
        {
            if (mall == null) return;
            // Requires a prior Upload so that CandMalls is set. A mall that was already removed is
            // ignored, so SetUploadError runs once per mall.
            if (!CandMalls.Contains(mall)) return;

            CandMalls.Remove(mall);
            mall.SetUploadError(reason);
        }
    }
}

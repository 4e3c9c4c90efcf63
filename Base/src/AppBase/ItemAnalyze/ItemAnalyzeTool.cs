/*
 * Creates an analysis task for each platform and runs it as a TaskBase. On start the subclass's
 * analysis runs once; any exception is logged and turned into an error message, and the result is
 * published in RetItem. Only the 1688 factory returns a real analyzer; the other two return a task
 * whose result is an unsupported message, and each factory ignores its method argument.
 */
using System;
using System.Threading.Tasks;
using AppBase.Common;
using AppBase.PlatItemDef;
using Base;
using Base.MTask;

namespace AppBase.ItemAnalyze
{
    // 分析方式; 值按下拉框的顺序从0起
    public enum EAnalyzeMethod_PinDD
    {
        Browser,
    }

    public enum EAnalyzeMethod_TaoBao
    {
        Browser,
    }

    public enum EAnalyzeMethod_1688
    {
        KindWithHistoryAndPc,
    }

    public static class ItemAnalyzeTool
    {
        public static AnalyzeTask_Base CreateTask_PinDD(string itemId, EAnalyzeMethod_PinDD method)
        {
            return new AnalyzeTask_Unsupported(EPlat.Pinduoduo, itemId);
        }

        public static AnalyzeTask_Base CreateTask_TaoBao(string itemId, EAnalyzeMethod_TaoBao method)
        {
            return new AnalyzeTask_Unsupported(EPlat.Taobao, itemId);
        }

        public static AnalyzeTask_Base CreateTask_1688(string itemId, EAnalyzeMethod_1688 method)
        {
            return new AnalyzeTask_1688(itemId);
        }
    }

    /// <summary>
    /// 商品分析任务: 分析完成后 RetItem 为结果(成功时 Result 是完整的商品), 任务随即结束
    /// </summary>
    public abstract class AnalyzeTask_Base : TaskBase
    {
        protected readonly EPlat SrcPlat;
        protected readonly string ItemId;

        public TRetInfo<PlatItem> RetItem { get; private set; }

        protected AnalyzeTask_Base(EPlat plat, string itemId)
        {
            SrcPlat = plat;
            ItemId = itemId;
        }

        /// <summary>
        /// As async void this method is awaited by nothing, so every exception has to be caught
        /// inside it.
        /// </summary>
        protected override async void DoStart()
        {
            TRetInfo<PlatItem> ret;
            try
            {
                ret = await Analyze();
            }
            catch (Exception ex)
            {
                GLogger.Exception(ex.ToString());
                ret = $"分析{SrcPlat.ItemToBrief(ItemId)}出现异常";
            }
            // RetItem is assigned before the finished flag is raised, so code that sees the flag
            // finds the result already set.
            RetItem = ret;
            IsSelfFinishedFlag = true;
        }

        protected abstract Task<TRetInfo<PlatItem>> Analyze();
    }

    /// <summary>
    /// 拼多多与淘宝的商品不做分析
    /// </summary>
    class AnalyzeTask_Unsupported : AnalyzeTask_Base
    {
        public AnalyzeTask_Unsupported(EPlat plat, string itemId) : base(plat, itemId)
        {
        }

        protected override Task<TRetInfo<PlatItem>> Analyze()
        {
            return Task.FromResult<TRetInfo<PlatItem>>("不支持的分析方式");
        }
    }
}

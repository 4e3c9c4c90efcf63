/*
 * Base for tasks that call one merchant endpoint with one shop's cookies. DoCall sends a GET or
 * POST, routes failures to OnCallFailed and hands the JSON to OnCallSucceed, turning any exception
 * from that handler into a task failure. MmsTask is the plain variant that returns the raw JSON.
 */
using Base;
using Base.Http;
using Base.MTask;
using Logic.Common;
using Logic.MallDef;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Logic.Mms
{
    // 单一店铺任务
    public abstract class MmsTask<T> : TaskRetInfo<T>
    {
        /// <summary>
        /// POST is the default; with GET, Param is not sent.
        /// </summary>
        public EHttpMethod HttpMethod = EHttpMethod.POST;
        // 目标店铺
        public Mall Mall;
        // 任务名
        public string Name = string.Empty;
        // 任务地址
        public string Url;
        public Dictionary<string, object> Param = new Dictionary<string, object>();

        /// <summary>
        /// Runs as async void, so DoStart returns before the reply arrives and results are reported
        /// only through Fail, Success or the overrides.
        /// </summary>
        protected async void DoCall()
        {
            if (Mall == null || string.IsNullOrEmpty(Url))
            {
                Fail("请填写正确的店铺和调用地址");
                return;
            }
            // 使用指定方法发送请求
            TRetInfo<JObject> ret = HttpMethod == EHttpMethod.GET ?
                await MmsHttp.DoHttpGet(Mall, Url) :
                await MmsHttp.DoHttpPost(Mall, Url, Param);
            // 请求失败
            if (!ret.Success)
            {
                GLogger.Warning(Name + ": " + ret.Message);
                // The warning is logged in every case, and a subclass can override OnCallFailed to
                // handle the error differently.
                OnCallFailed(Name + ": " + ret.Message);
                return;
            }
            // 处理请求成功结果
            try
            {
                OnCallSucceed(ret.Result);
            }
            catch (Exception err)
            {
                GLogger.Exception(err.ToString());
                Fail(Name + " -> 调用成功处理出现异常");
            }
        }

        protected virtual void OnCallFailed(string err_msg)
        {
            Fail(err_msg);
        }

        protected abstract void OnCallSucceed(JObject j_obj);
    }

    // 单一店铺任务
    public class MmsTask : MmsTask<JObject>
    {
        protected override void DoStart()
        {
            DoCall();
        }

        protected override void OnCallSucceed(JObject j_obj)
        {
            Success(j_obj);
        }
    }
}

/*
 * Base for a single API call run as a task. DoStart calls DoCall, which checks the id, the
 * registered entity and the method name, counts the attempt and sends Method with Param through
 * ApiEntity.CallMethod. OnCallFinished then retries, reports failure through OnCallFailed, or
 * hands the JSON to the subclass's OnCallSucceed. The non-generic ApiTask simply succeeds with the
 * raw JSON.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Base;
using Base.MTask;
using Base.Http;
using Logic.MallDef;

namespace Logic.Api
{
    public abstract class ApiTask<T> : TaskRetInfo<T>
    {
        public EApiId ApiId = EApiId.Unknown;

        public virtual string Method { get; set; } = null;

        /// <summary>
        /// Cap on total attempts, compared with CalledTime after each failure; the default 0 allows
        /// no retry, and 3 allows at most three calls.
        /// </summary>
        public virtual int TryTime { get; set; } = 0;

        public Dictionary<string, object> Param = new Dictionary<string, object>();

        /// <summary>
        /// Incremented only when a request is actually sent and never reset, so every retry counts
        /// toward TryTime.
        /// </summary>
        int CalledTime = 0;  //统计有效调用完成次数

        protected abstract void OnCallSucceed(JObject j_obj);

        protected override void DoStart()
        {
            DoCall();
        }

        protected virtual async void DoCall()
        {
            // Checked on every attempt, so a killed task stops retrying without calling Fail.
            if (IsKilled) return;
            if (ApiId == EApiId.Unknown)
            {
                Fail("请设置ApiId"); return;
            }
            ApiEntity api = ApiPool.GetApi(ApiId);
            if (api == null)
            {
                Fail($"未找到API: {ApiId}"); return;
            }
            if (string.IsNullOrEmpty(Method))
            {
                Fail("请填写方法名"); return;
            }

            CalledTime++;
            TRetInfo<JObject> retCall = await api.CallMethod(Method, Param);
            OnCallFinished(retCall);
        }

        protected async void OnCallFinished(TRetInfo<JObject> ret)
        {
            if (!ret.Success)
            {
                string err_msg = ret.Message;
                GLogger.Debug(Method + ": " + err_msg);
                // This error is retried at once, with no delay, while attempts stay under TryTime.
                if (err_msg.Contains("未提交上线") && CalledTime < TryTime)
                {
                    DoCall();
                    return;
                }
                // Rate-limit messages wait one second before retrying, under the same cap.
                if (err_msg.Contains("手速太快") || err_msg.Contains("频繁"))
                {
                    if (CalledTime < TryTime)
                    {
                        await Task.Delay(1000);
                        DoCall();
                        return;
                    }
                }
                OnCallFailed(ret.Message);
                return;
            }
            try
            {
                OnCallSucceed(ret.Result);
            }
            catch (Exception ex)
            {
                // An exception while building the result fails the task with the method name
                // instead of escaping.
                GLogger.Exception(ex.ToString());
                Fail($"{Method} -> 调用成功处理出现异常");
            }
        }

        protected virtual async void OnCallFailed(string err_msg)
        {
            GLogger.Warning(Method + ": " + err_msg);
            Fail(err_msg);
        }
    }

    public sealed class ApiTask : ApiTask<JObject>
    {
        protected override void OnCallSucceed(JObject j_obj)
        {
            Success(j_obj);
        }
    }
}

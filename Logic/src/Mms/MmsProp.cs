/*
 * Fetches and caches the platform's product property templates for each category: top-level
 * properties, sub-properties tied to a chosen option value, and option values found by keyword
 * search. All three queries share one semaphore, so only one runs at a time, and a cache hit is
 * answered without a request. When no shop is passed, a random logged-in shop makes the request.
 * Only successful parses are cached, so a failed request or parse is retried on the next call.
 */
using Base;
using Base.Http;
using Base.MTask;
using Logic.Common;
using Logic.DataBase;
using Logic.MallDef;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Logic.Mms
{
    /// <summary>
    /// Nothing here removes cache entries, so each key is fetched at most once per process run.
    /// </summary>
    public static class MmsProp
    {
        // 属性锁
        private static SemaphoreSlim Semctl_QueryProp = new SemaphoreSlim(1, 1);
        // 主属性存储
        private static Dictionary<string, List<PropTemplate>> PropTmplMap_Main = new Dictionary<string, List<PropTemplate>>();
        // 子属性树
        private static Dictionary<string, List<PropTemplate>> PropTmplMap_Tail = new Dictionary<string, List<PropTemplate>>();
        // 搜索属性值存储
        private static Dictionary<string, List<PropOption>> OptionMap_KeyWord = new Dictionary<string, List<PropOption>>();
        // 解析店铺属性
        private static PropTemplate ParseProp(JToken j_unit)
        {
            PropTemplate propTmpl = new PropTemplate();
            propTmpl.Pid = j_unit["id"].Value<long>();
            propTmpl.Name = j_unit["name"].Value<string>();
            propTmpl.NameAlias = j_unit["name_alias"].Value<string>();
            propTmpl.IsRequired = j_unit["required"].Value<bool>();
            // control_type is optional and falls back to 0, while id, name, name_alias, required
            // and value_type are indexed directly and throw when absent.
            propTmpl.CtrlType = (ECtrlType)j_unit.GetValue("control_type", 0);
            propTmpl.ValueType = (EValueType)j_unit["value_type"].Value<int>();
            string value_unit = j_unit.GetValue("value_unit", null as string);
            if (!string.IsNullOrEmpty(value_unit))
            {
                // value_unit is a comma-separated list; e.g. "g,kg" becomes two units. An empty or
                // missing value leaves Units as it was.
                propTmpl.Units = new List<string>(value_unit.Split(','));
            }
            // options
            foreach (JToken j_opt in j_unit.GetChild("values").GetChild("content"))
            {
                PropOption option = new PropOption();
                // Option ids are read as int, while property ids are long.
                option.Vid = j_opt["vid"].Value<int>();
                option.SetValue(j_opt["value"].Value<string>());

                propTmpl.Options.Add(option);
            }
            // parent_template_pid is also required. The tail query overwrites this value with the
            // requested property id.
            propTmpl.ParentPid = j_unit["parent_template_pid"].Value<long>();
            return propTmpl;
        }
        // 获取前缀属性树
        public static async Task<TRetList<PropTemplate>> Mms_QueryPropTree_Head(this Mall mall, string cateId)
        {
            try
            {
                // The wait is inside try, so finally releases the semaphore on every return,
                // including cache hits and error messages.
                await Semctl_QueryProp.WaitAsync();
                // The cache key is the category id alone, so a later call with a different shop
                // still gets the first result.
                if (PropTmplMap_Main.ContainsKey(cateId)) return PropTmplMap_Main[cateId];
                if (mall == null) mall = MallMgr.Instance.GetRandLoginedMall();
                // A returned string becomes the error message of the result list.
                if (mall == null) return "无店铺可用";
                // 请求属性树
                string url = $"https://mms.pinduoduo.com/draco-ms/mms/template/mall?catId={cateId}";
                // run task
                TRetInfo<JObject> retInfo = await MmsHttp.DoHttpGet(mall, url);
                if (!retInfo) return $"查询属性树失败{cateId}: {retInfo.Message}";
                // 解析
                try
                {
                    List<PropTemplate> list = new List<PropTemplate>();
                    foreach (JToken j_module in retInfo.Result["result"]["modules"])
                    {
                        foreach (JToken j_unit in j_module["propertys"])
                        {
                            PropTemplate propTmpl = ParseProp(j_unit);
                            if (propTmpl == null) continue;
                            // Properties with a parent are dropped here. Mms_QueryPropTree_Tail
                            // supplies them for a given parent property and option.
                            if (propTmpl.HasPrent)
                            {
                                continue;
                            }
                            // 存储属性
                            list.Add(propTmpl);
                        }
                    }
                    // 更新属性
                    PropTmplMap_Main[cateId] = list;

                    return list;
                }
                catch (Exception err)
                {
                    GLogger.Exception(err.ToString());
                    // Parse errors are logged and not cached.
                    return "解析异常";
                }
            }
            finally
            {
                Semctl_QueryProp.Release();
            }
        }
        public static async Task<TRetList<PropTemplate>> Mms_QueryPropTree_Tail(this Mall mall, string cateId, long propId, long optionId)
        {
            try
            {
                await Semctl_QueryProp.WaitAsync();
                // For example, category "100", property 20 and option 3 give the key "100_20_3",
                // so each option of a property has its own entry.
                string key = string.Format("{0}_{1}_{2}", cateId, propId, optionId);
                if (PropTmplMap_Tail.ContainsKey(key)) return PropTmplMap_Tail[key];
                // 随机选择店铺
                if (mall == null) mall = MallMgr.Instance.GetRandLoginedMall();
                if (mall == null) return "无店铺可用";
                // 请求属性树
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("cat_id", cateId);
                param.Add("template_pid", propId);
                param.Add("vid", optionId);
                string url = "https://mms.pinduoduo.com/draco-ms/mms/template/property/sub-property/v3";
                // 请求子属性
                TRetInfo<JObject> retInfo = await MmsHttp.DoHttpPost(mall, url, param);
                if (!retInfo.Success) return $"查询子属性树{key}失败: {retInfo.Message}";
                // 解析
                try
                {
                    List<PropTemplate> list = new List<PropTemplate>();
                    foreach (JToken j_result in retInfo.Result.GetChild("result"))
                    {
                        foreach (JToken j_unit in j_result.GetChild("propertys"))
                        {
                            // 属性
                            PropTemplate propTmpl = ParseProp(j_unit);
                            if (propTmpl == null) continue;
                            // The parent is taken from the request, replacing the
                            // parent_template_pid parsed from the response.
                            propTmpl.ParentPid = propId;
                            // Each child option records the parent option id, which ties it to the
                            // value it depends on.
                            propTmpl.Options.ForEach(o => o.ParentVids.Add(optionId));
                            // 存储属性
                            list.Add(propTmpl);
                        }
                    }
                    PropTmplMap_Tail[key] = list;
                    // 返回属性树
                    return list;
                }
                catch (Exception err)
                {
                    GLogger.Exception(err.ToString());
                    return "解析异常";
                }
            }
            finally
            {
                Semctl_QueryProp.Release();
            }
        }
        public static async Task<TRetList<PropOption>> Mms_QueryPropOption(this Mall mall, string cateId, long propId, string value)
        {
            try
            {
                await Semctl_QueryProp.WaitAsync();
                // The search text is part of the key, so each distinct keyword is cached
                // separately, with no trimming or case folding.
                string key = $"{cateId}_{propId}_{value}";
                if (OptionMap_KeyWord.ContainsKey(key)) return OptionMap_KeyWord[key];
                // 随机选择店铺
                if (mall == null) mall = MallMgr.Instance.GetRandLoginedMall();
                if (mall == null) return "无店铺可用";
                // 请求属性树
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("cat_id", cateId);
                param.Add("template_pid", propId);
                param.Add("value", value);
                string url = "https://mms.pinduoduo.com/draco-ms/mms/template/property/value/search";
                // 请求子属性
                TRetInfo<JObject> retInfo = await MmsHttp.DoHttpPost(mall, url, param);
                if (!retInfo.Success) return "搜索属性值失败: " + retInfo.Message;
                // 解析
                try
                {
                    List<PropOption> list = new List<PropOption>();
                    foreach (JToken j_token in retInfo.Result["result"])
                    {
                        PropOption option = new PropOption();
                        // Search results carry only vid and value, with no template data.
                        option.Vid = j_token["vid"].Value<int>();
                        option.SetValue(j_token["value"].Value<string>());
                        // 存储属性
                        list.Add(option);
                    }
                    // 属性值
                    OptionMap_KeyWord[key] = list;

                    return list;
                }
                catch (Exception err)
                {
                    GLogger.Exception(err.ToString());
                    return "解析失败";
                }
            }
            finally
            {
                Semctl_QueryProp.Release();
            }
        }
    }
}

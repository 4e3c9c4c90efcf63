/*
 * Extension methods on Mall that fetch a category's property template tree and search property
 * values, caching each parsed result in static dictionaries for the life of the process. The head
 * query requests the category template and keeps the top-level properties. In the same pass it
 * files child properties under the parent option that unlocks them. The tail query only reads
 * those children back, so it finds them only after a successful head query for the same category.
 * Value searches are cached per category, property and search text, and the head query and the
 * value search share one semaphore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Base;
using Base.MTask;
using Base.Http;
using Logic.MallDef;
using Logic.DataBase;
using Logic.Common;


namespace Logic.Api
{
    public static class ApiProp
    {
        /// <summary>
        /// Single-slot semaphore shared by the head query and the value search, so at most one of
        /// them runs its cache check, request and parse at a time; the finally blocks release it.
        /// </summary>
        static SemaphoreSlim Semctl_QueryProp = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Top-level property templates per category id, filled only by a fully parsed head query
        /// and never cleared.
        /// </summary>
        static Dictionary<string, List<PropTemplate>> PropTmplMap_Main = new Dictionary<string, List<PropTemplate>>();

        /// <summary>
        /// Child templates keyed "cateId_parentPid_vid", listing the properties shown when that
        /// parent option is chosen.
        /// </summary>
        static Dictionary<string, List<PropTemplate>> PropTmplMap_Tail = new Dictionary<string, List<PropTemplate>>();

        /// <summary>
        /// 查询类目属性的头节点
        /// </summary>
        public static async Task<TRetList<PropTemplate>> Api_QueryPropTree_Head(this Mall mall, string cateId)
        {
            try
            {
                await Semctl_QueryProp.WaitAsync();
                // A cached category returns the same list instance without a request.
                if (PropTmplMap_Main.ContainsKey(cateId)) return PropTmplMap_Main[cateId];


                ApiBaseMall task = new ApiBaseMall();
                task.Mall = mall;
                task.ApiFunc = EApiFunc.Item;
                task.Method = "pdd.goods.cat.template.get";
                task.Param["cat_id"] = cateId;
                await task.AwaitDrive();

                if (!task.IsSuccess) return "查询属性树失败" + cateId + ": " + task.RetError;
                try
                {
                    var list = new List<PropTemplate>();
                    JToken j_resp = task.RetValue["open_api_response"];
                    // Sale properties are skipped, and every other entry is read field by field; a
                    // missing field such as id throws into the catch below.
                    foreach (JToken j_unit in j_resp.GetChild("properties"))
                    {
                        // 过滤掉销售属性
                        if (j_unit["is_sale"].Value<bool>())
                        {
                            continue;
                        }
                        var propTmpl = new PropTemplate();
                        propTmpl.Pid = j_unit["id"].Value<long>();
                        propTmpl.Name = j_unit["name"].Value<string>();
                        propTmpl.NameAlias = j_unit["name_alias"].Value<string>();
                        propTmpl.IsRequired = j_unit["required"].Value<bool>();
                        propTmpl.CtrlType = (ECtrlType)j_unit.GetValue("control_type", 0);
                        propTmpl.ValueType = (EValueType)j_unit.GetValue("value_type", 0);
                        string j_value_unit = j_unit.GetValue("value_unit", null as string);
                        if (!string.IsNullOrEmpty(j_value_unit))
                        {
                            // value_unit is a comma-separated list, so "cm,m" gives the units cm
                            // and m.
                            propTmpl.Units = j_value_unit.Split(',').ToList();
                        }
                        foreach (JToken j_val in j_unit.GetChild("values"))
                        {
                            var option = new PropOption();
                            option.Vid = j_val["vid"].Value<int>();
                            option.SetValue(j_val["value"].Value<string>());
                            foreach (JToken j_vid in j_val.GetChild("parent_vids"))
                            {
                                option.ParentVids.Add(j_vid.Value<long>());
                            }
                            propTmpl.Options.Add(option);
                        }

                        propTmpl.ParentPid = j_unit["parent_id"].Value<long>();
                        list.Add(propTmpl);
                    }
                    // In the second pass, properties for which HasPrent is false become head
                    // nodes. The rest are filed under each option of their parent, and those whose
                    // parent is absent from this reply are dropped. For example, in category 100 a
                    // child of parent pid 5 whose options have vids 1 and 2 is stored under
                    // 100_5_1 and 100_5_2.
                    var headList = new List<PropTemplate>();
                    foreach (PropTemplate propTmpl in list)
                    {
                        if (!propTmpl.HasPrent)
                        {
                            headList.Add(propTmpl);
                            continue;
                        }
                        var parent = list.Find(o => o.Pid == propTmpl.ParentPid);
                        if(parent == null)
                        {
                            continue;
                        }
                        foreach (PropOption opt in parent.Options)
                        {
                            string key = string.Format("{0}_{1}_{2}", cateId, propTmpl.ParentPid, opt.Vid);
                            if (!PropTmplMap_Tail.ContainsKey(key))
                            {
                                PropTmplMap_Tail.Add(key, new List<PropTemplate>());
                            }
                            PropTmplMap_Tail[key].Add(propTmpl);
                        } 
                    }
                    // Stored only after both passes, so a parse failure leaves the category
                    // uncached and the next call repeats the request.
                    PropTmplMap_Main[cateId] = headList;
                    return headList;
                }
                catch (Exception e)
                {
                    GLogger.Exception(e.ToString());
                    return "解析异常";
                }
            }
            finally
            {
                Semctl_QueryProp.Release();
            }
        }

        /// <summary>
        /// 查询子属性列表
        /// </summary>
        public static async Task<TRetList<PropTemplate>> Api_QueryPropTree_Tail(this Mall mall, string cateId, long propId, long optionId)
        {
            // Reads only the child cache filled by Api_QueryPropTree_Head, with no semaphore and
            // no request, so it finds nothing until the head query for that category has
            // succeeded.
            string key = string.Format("{0}_{1}_{2}", cateId, propId, optionId);
            if (!PropTmplMap_Tail.ContainsKey(key))
            {
                return "未查询到子属性列表";
            }
            return PropTmplMap_Tail[key];
        }

        /// <summary>
        /// Search results keyed "cateId_propId_value", so each distinct search text gets its own
        /// entry; empty result lists are cached as well.
        /// </summary>
        static Dictionary<string, List<PropOption>> OptionMap_KeyWord = new Dictionary<string, List<PropOption>>();

        /// <summary>
        /// 搜索属性值
        /// </summary>
        public static async Task<TRetList<PropOption>> Api_QueryPropOption(this Mall mall, string cateId, long propId, string value)
        {
            try
            {
                await Semctl_QueryProp.WaitAsync();
                string key = string.Format("{0}_{1}_{2}", cateId, propId, value);
                if (OptionMap_KeyWord.ContainsKey(key)) return OptionMap_KeyWord[key];


                ApiBaseMall task = new ApiBaseMall();
                task.Mall = mall;
                task.ApiFunc = EApiFunc.Item;
                task.Method = "pdd.goods.template.property.value.search";
                task.Param["cat_id"] = cateId;
                task.Param["template_pid"] = propId;
                task.Param["value"] = value;
                await task.AwaitDrive();

                // A failed request is not cached, so repeating the search retries it.
                if (!task.IsSuccess) return "搜索属性值失败: " + task.RetError;
                try
                {
                    var list = new List<PropOption>();
                    JToken j_resp = task.RetValue.GetChild("goods_template_prop_val_search_response");
                    foreach (JToken j_unit in j_resp.GetChild("list"))
                    {
                        var option = new PropOption();
                        option.Vid = j_unit["vid"].Value<int>();
                        option.SetValue(j_unit["value"].Value<string>());
                        list.Add(option);
                    }
                    OptionMap_KeyWord[key] = list;
                    return list;
                }
                catch (Exception e)
                {
                    GLogger.Exception(e.ToString());
                    return "解析异常";
                }
            }
            finally
            {
                Semctl_QueryProp.Release();
            }
        }

    }
}

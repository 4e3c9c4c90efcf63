/*
 * Fills the required properties of an item's leaf category for upload. DoStart fetches the
 * category's top-level property templates, and FillProps walks them with one UpPropFiller per
 * required property, collecting results in the shared UpList. When a filled value is an option
 * (nonzero OptionVid), the properties that depend on that option are fetched and filled
 * recursively into the same list. The task succeeds with UpList, or fails with a message naming
 * the required property that could not be filled.
 */
using AppBase;
using AppBase.PlatItemDef;
using Base;
using Base.MTask;
using Logic.Common;
using Logic.ItemUpload;
using Logic.MallDef;
using Logic.Touch;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Logic.PropAdapter
{
    /// <summary>
    /// One filled property: either a chosen option (OptionVid and OptionValue) or free values with
    /// an optional unit.
    /// </summary>
    public class PropUpload
    {
        public PropTemplate Template;
        public string Value;
        public string Value2;
        public string ValueUnit;

        public long OptionVid = 0;
        public string OptionValue = string.Empty;

        public override string ToString()
        {
            // A positive OptionVid selects the option form: OptionVid 12 with OptionValue red
            // prints up_<template>:12,red. Otherwise the three value fields are printed.
            if (OptionVid > 0)
            {
                return $"up_{Template}:{OptionVid},{OptionValue}";
            }
            else
            {
                return $"up_{Template}:{Value},{Value2},{ValueUnit}";
            }
        }
    }

    public class PropMatcher : TaskRetList<PropUpload>
    {
        /// <summary>
        /// Shared by every level of the recursion; a parent option is added before its children are
        /// filled, so entries keep parent-before-child order.
        /// </summary>
        List<PropUpload> UpList = new List<PropUpload>();

        public Mall TargetMall;
        public PlatItem TargetItem;
        public ItemUploadParam UploadParam;

        protected override async void DoStart()
        {
            GLogger.Debug($"开始填充 {TargetItem.Attributes.ToStringExt()}");

            // A failed head query ends the task with that query's message before any filling
            // starts.
            var retRequest = await TargetMall.QueryPropTree_Head(TargetItem.LeafCateId);
            if (!retRequest.Success)
            {
                Fail(retRequest.Message);
                return;
            }

            var retInfo = await FillProps(retRequest.Result);
            if (retInfo.Success)
            {
                Success(UpList);
            }
            else
            {
                Fail(retInfo.Message);
            }
        }

        async Task<TRetInfo<PropTemplate>> FillProps(List<PropTemplate> list)
        {
            foreach (var prop in list)
            {
                // Checked once per property, so a kill takes effect between properties and not in
                // the middle of an await.
                if (IsKilled) return string.Empty;

                if (!prop.IsRequired) continue;

                OnProgress?.Invoke("正在匹配属性: " + prop.Name);

                #region 匹配属性

                var filler = new UpPropFiller(prop, TargetItem, UploadParam, UpList, TargetMall);
                var up = await filler.DoFill();
                if (up == null)
                {
                    GLogger.Warning("属性填充失败: " + prop.Name);
                    if (prop.IsRequired == false) continue;
                    // The failed property itself is the result, so a recursive caller can name it
                    // in its own message.
                    return new TRetInfo<PropTemplate>(false, "必填属性 " + prop.Name + " 填充失败", prop);
                }
                else if (up.OptionVid == 0)
                {
                    GLogger.Info("属性填充成功: " + prop.Name + " -> " + up);
                    UpList.Add(up);
                }
                else
                {
                    UpList.Add(up);
                    // The dependent properties are queried by category, the property's Pid and the
                    // chosen option id. If that query fails, the option is kept and its child
                    // properties are skipped.
                    var retRequest = await TargetMall.QueryPropTree_Tail(TargetItem.LeafCateId, prop.Pid, up.OptionVid);
                    if (!retRequest.Success)
                    {
                        continue;
                    }

                    #region 自递归

                    var retFill = await FillProps(retRequest.Result);
                    if (!retFill.Success)
                    {
                        // A killed child stops with no property to name; its result is handed up.
                        if (IsKilled) return retFill;
                        // The parent option is withdrawn before reporting, so a failed child fails
                        // the whole branch. The message names the child, while the result names
                        // this property.
                        UpList.Remove(up);
                        GLogger.Warning("属性填充失败: " + prop.Name + " -> 子必填属性 " + retFill.Result.Name + " 填充失败");
                        return new TRetInfo<PropTemplate>(false, "子必填属性 " + retFill.Result.Name + " 填充失败", prop);
                    }
                    GLogger.Info("属性填充成功: " + prop.Name + " -> " + up);
                    #endregion
                }

                #endregion
            }

            return new TRetInfo<PropTemplate>(true);
        }
    }
}

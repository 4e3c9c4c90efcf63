/*
 * Extension methods on Mall that each wrap one mall operation in two interchangeable
 * implementations, one through the Api classes and one through the Mms classes. Both delegates go
 * to TouchDef.DoTouch with a per-method default mode: ApiFirst, or MmsFirst for category analysis.
 * Most delegates just forward their arguments. QueryCostTmpl and AddItem instead build task
 * objects up front, drive them with AwaitDrive inside the delegate and turn the task's state into
 * a result. PropMatcher calls the head and tail property-tree queries, and AddItem takes the
 * PropUpload list it produces.
 */
using Base;
using Base.MTask;
using Logic.Api;
using Logic.Common;
using Logic.MallDef;
using Logic.Touch;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Logic.Mms;
using Newtonsoft.Json.Linq;
using AppBase.PlatItemDef;
using Logic.ItemUpload;
using Logic.PropAdapter;
using AppBase.PlatCateDef;
using AppBase.ImageExt;

namespace Logic.Touch
{
    public static class TouchItem
    {
        public static async Task<TRetList<CostTemplate>> QueryCostTmpl(this Mall mall, ETouchMode mode = ETouchMode.ApiFirst)
        {
            #region API

            // The task is created and configured before DoTouch picks a path, but it is driven
            // only when the API delegate actually runs.
            var task = new ApiQueryCostTmpl();
            task.Mall = mall;
            // Only the first page of cost templates is requested.
            task.Param["page"] = 1;

            FuncRetList<CostTemplate> methodApi = async delegate ()
            {
                await task.AwaitDrive();
                // A failed task has no list; its error (the gateway's) is the message.
                if (!task.IsSuccess) return task.RetError;
                return task.RetValue;
            };

            #endregion

            #region Mms

            FuncRetList<CostTemplate> methodMms = async delegate ()
            {
                return await MmsCalls.Mms_QueryCostTmpl(mall);
            };

            #endregion

            return await TouchDef.DoTouch(mode, methodApi, methodMms);
        }

        /// <summary>
        /// The default mode names Mms as the first source; which delegate runs is decided inside
        /// DoTouch.
        /// </summary>
        public static async Task<TRetList<PlatCate>> AnalyzeCate(this Mall mall, string title, ETouchMode mode = ETouchMode.MmsFirst)
        {
            #region API

            FuncRetList<PlatCate> methodApi = async delegate ()
            {
                return await ApiCalls.Api_AnalyzeCate(mall, title);
            };

            #endregion

            #region Mms

            FuncRetList<PlatCate> methodMms = async delegate ()
            {
                return await MmsCalls.Mms_AnalyzeCate(mall, title);
            };

            #endregion

            return await TouchDef.DoTouch(mode, methodApi, methodMms);
        }

        /// <summary>
        /// Fetches the top-level property templates of a leaf category; PropMatcher starts filling
        /// from this list.
        /// </summary>
        public static async Task<TRetList<PropTemplate>> QueryPropTree_Head(this Mall mall, string cateId, ETouchMode mode = ETouchMode.ApiFirst)
        {
            #region API

            FuncRetList<PropTemplate> methodApi = async delegate ()
            {
                return await ApiProp.Api_QueryPropTree_Head(mall, cateId);
            };

            #endregion

            #region Mms

            FuncRetList<PropTemplate> methodMms = async delegate ()
            {
                return await MmsProp.Mms_QueryPropTree_Head(mall, cateId);
            };

            #endregion

            return await TouchDef.DoTouch(mode, methodApi, methodMms);
        }

        /// <summary>
        /// Fetches the property templates that depend on choosing option optionId for property
        /// propId in the category; PropMatcher fills these recursively once an option is picked.
        /// </summary>
        public static async Task<TRetList<PropTemplate>> QueryPropTree_Tail(this Mall mall, string cateId, long propId, long optionId, ETouchMode mode = ETouchMode.ApiFirst)
        {
            #region API

            FuncRetList<PropTemplate> methodApi = async delegate ()
            {
                return await ApiProp.Api_QueryPropTree_Tail(mall, cateId, propId, optionId);
            };

            #endregion

            #region Mms

            FuncRetList<PropTemplate> methodMms = async delegate ()
            {
                return await MmsProp.Mms_QueryPropTree_Tail(mall, cateId, propId, optionId);
            };

            #endregion

            return await TouchDef.DoTouch(mode, methodApi, methodMms);
        }

        /// <summary>
        /// Queries option entries for property propId using a text value; both paths receive the
        /// same category, property id and value.
        /// </summary>
        public static async Task<TRetList<PropOption>> QueryPropOption(this Mall mall, string cateId, long propId, string value, ETouchMode mode = ETouchMode.ApiFirst)
        {
            #region API

            FuncRetList<PropOption> methodApi = async delegate ()
            {
                return await ApiProp.Api_QueryPropOption(mall, cateId, propId, value);
            };

            #endregion

            #region Mms

            FuncRetList<PropOption> methodMms = async delegate ()
            {
                return await MmsProp.Mms_QueryPropOption(mall, cateId, propId, value);
            };

            #endregion

            return await TouchDef.DoTouch(mode, methodApi, methodMms);
        }

        public static async Task<TRetList<ModelTmpl>> QuerySkuModelTmpl(this Mall mall, string cateId, ETouchMode mode = ETouchMode.ApiFirst)
        {
            #region API

            FuncRetList<ModelTmpl> methodApi = async delegate ()
            {
                return await ApiCalls.Api_QuerySkuModelTmpl(mall, cateId);
            };

            #endregion

            #region Mms

            FuncRetList<ModelTmpl> methodMms = async delegate ()
            {
                // cateId reaches only the API path; the Mms call receives just the mall.
                return await MmsCalls.Mms_QuerySkuModelTmpl(mall);
            };

            #endregion

            return await TouchDef.DoTouch(mode, methodApi, methodMms);
        }

        public static async Task<TResult> SetSkuOption(this Mall mall, string modelId, string optionName, ETouchMode mode = ETouchMode.ApiFirst)
        {
            #region API

            FuncResult methodApi = async delegate ()
            {
                return await ApiCalls.Api_SetSkuOption(mall, modelId, optionName);
            };

            #endregion

            #region Mms

            FuncResult methodMms = async delegate ()
            {
                return await MmsCalls.Mms_SetSkuOption(mall, modelId, optionName);
            };

            #endregion

            return await TouchDef.DoTouch(mode, methodApi, methodMms);
        }

        /// <summary>
        /// tag is optional and is passed unchanged to whichever path runs.
        /// </summary>
        public static async Task<TResult> UploadImage(this Mall mall, RichNetImage image, string tag = null
            , ETouchMode mode = ETouchMode.ApiFirst)
        {
            #region API

            FuncResult methodApi = async delegate ()
            {
                return await ApiCalls.Api_UploadImage(mall, image, tag);
            };

            #endregion

            #region Mms

            FuncResult methodMms = async delegate ()
            {
                return await MmsCalls.Mms_UploadImage(mall, image, tag);
            };

            #endregion

            return await TouchDef.DoTouch(mode, methodApi, methodMms);
        }

        public static async Task<TResult> AddItem(this Mall mall, PlatItem srcItem, PlatItem destItem, ItemUploadParam uploadParam
            , List<PropUpload> upPropList
            , Action_S onProg, ETouchMode mode = ETouchMode.ApiFirst)
        {
            #region API

            // Both the API task and the Mms task are created here and share the same destination
            // item, upload parameters, property list and progress callback. Each task is driven
            // only if its own delegate runs.
            var taskApi = new ApiAddItem();
            taskApi.Mall = mall;
            // Only the API task receives the source item; the Mms task is given the destination
            // mall and item alone.
            taskApi.SrcItem = srcItem;
            taskApi.DestItem = destItem;
            taskApi.UploadParam = uploadParam;
            taskApi.UpPropList = upPropList;
            taskApi.OnProgress = onProg;

            FuncResult methodApi = async delegate ()
            {
                await taskApi.AwaitDrive();
                // The task's state is mapped to TResult: success becomes a result with an empty
                // message, and failure carries RetError.
                return taskApi.IsSuccess ? TResult.Succeed("") : TResult.Error(taskApi.RetError);
            };

            #endregion

            #region Mms

            var taskMms = new MmsAddItem();
            taskMms.DestMall = mall;
            taskMms.DestItem = destItem;
            taskMms.UploadParam = uploadParam;
            taskMms.UpPropList = upPropList;
            taskMms.OnProgress = onProg;

            FuncResult methodMms = async delegate ()
            {
                await taskMms.AwaitDrive();
                // The Mms task already produces a TResult, which is returned as it is.
                return taskMms.Result;
            };

            #endregion

            return await TouchDef.DoTouch(mode, methodApi, methodMms);
        }
    }

    class TouchOrder
    {
    }
}

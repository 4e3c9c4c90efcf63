/*
 * Wraps single platform calls as awaitable extension helpers on Mall. Each helper fills an
 * ApiBaseMall task with a method and parameters, awaits AwaitDrive, and reads the response JSON.
 * When the call fails or parsing throws, the helper returns error text in place of a result. Spec
 * templates are cached per category in a static dictionary, and image uploads pass through a
 * shared semaphore with eight slots.
 */
using AppBase;
using AppBase.Common;
using AppBase.ImageExt;
using AppBase.PlatCateDef;
using AppBase.PlatItemDef;
using Base;
using Logic.Common;
using Logic.ItemUpload;
using Logic.MallDef;
using Logic.PropAdapter;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Logic.Api
{
    public static class ApiCalls
    {
        /// <summary>
        /// Keyed by category id and filled only after a successful parse, so a failed lookup is
        /// tried again on the next call; callers receive a ToList copy, so editing it leaves the
        /// cache unchanged.
        /// </summary>
        private static Dictionary<string, List<ModelTmpl>> SkuModelTemplates = new Dictionary<string, List<ModelTmpl>>();
        /// <summary>
        /// Allows eight image uploads in flight; a ninth caller waits until one releases its slot.
        /// </summary>
        private static SemaphoreSlim Semctl_UploadImage = new SemaphoreSlim (8, 8);
        /// <summary>
        /// 获取平台时间
        /// </summary>
        public static async Task<TRetInfo<DateTime>> Api_QueryTime ()
        {
            // Goes through ApiPool directly, without a mall or access token.
            ApiEntity api = ApiPool.GetApi (EApiId.Item);

            TRetInfo<JObject> ret = await api.CallMethod ("pdd.time.get");
            // A failed call returns its message text, which converts to the TRetInfo result type.
            if (!ret.Success) return ret.Message;

            string time = ret.Result.GetChild ("time_get_response").GetValue<string> ("time");

            return Convert.ToDateTime (time);
        }

        public static async Task<TRetList<PlatCate>> Api_AnalyzeCate (this Mall mall, string title)
        {
            ApiBaseMall task = new ApiBaseMall();
            task.Mall = mall;
            task.ApiFunc = EApiFunc.Item;
            task.Method = "pdd.goods.outer.cat.mapping.get";
            task.Param["outer_goods_name"] = title;
            task.Param["outer_cat_id"] = "0";
            task.Param["outer_cat_name"] = title;

            await task.AwaitDrive();

            if (!task.IsSuccess) return task.RetError;

            try
            {
                List<PlatCate> cates = new List<PlatCate>();

                JToken j_tok = task.RetValue.GetChild ("outer_cat_mapping_get_response");

                //pdd.goods.outer.cat.mapping.get 映射的是 cat4_id

                string leafId = j_tok["cat_id4"].Value<string>();

                // Falls back one level when the fourth-level id is "0" or empty, e.g. cat_id4 "0"
                // with cat_id3 "123" looks up "123".
                if (leafId == "0" || string.IsNullOrEmpty (leafId))
                {
                    leafId = j_tok["cat_id3"].Value<string>();
                }

                // The id must exist in the local PinDDCateTree; otherwise matching fails with an
                // error text.
                PlatCate cate = PinDDCateTree.Instance.GetCate (leafId);
                if (cate == null) return "匹配类目失败";

                cates.Add (cate);

                return cates;
            }
            catch (Exception ex)
            {
                // Parsing exceptions from the response are logged and turned into an error text
                // rather than thrown.
                GLogger.Exception (ex.ToString());
                return "匹配类目: 解析异常";
            }
        }

        public static async Task<TRetList<ModelTmpl>> Api_QuerySkuModelTmpl (this Mall mall, string cateId)
        {
            //调用过一次就不要调用了
            if(SkuModelTemplates.ContainsKey(cateId))
                return SkuModelTemplates[cateId].ToList();

            ApiBaseMall task = new ApiBaseMall();
            task.Mall = mall;
            task.ApiFunc = EApiFunc.Item;
            task.Method = "pdd.goods.spec.get";
            task.Param["cat_id"] = cateId;

            await task.AwaitDrive();

            if (!task.IsSuccess) return task.RetError;

            try
            {
                List<ModelTmpl> tmpls = new List<ModelTmpl>();

                JToken j_resp = task.RetValue["goods_spec_get_response"];

                JToken j_goods_spec_list = j_resp.GetChild ("goods_spec_list");
                // Each spec entry yields one ModelTmpl built from parent_spec_id and
                // parent_spec_name.
                foreach (JToken j_tok in j_goods_spec_list)
                {
                    ModelTmpl tmpl = new ModelTmpl();
                    tmpl.Id = j_tok.GetValue<string> ("parent_spec_id");
                    tmpl.Name = j_tok.GetValue<string> ("parent_spec_name");

                    tmpls.Add (tmpl);
                }

                SkuModelTemplates[cateId] = tmpls;
                return tmpls.ToList();
            }
            catch (Exception ex)
            {
                GLogger.Exception (ex.ToString());
                return "解析异常";
            }
        }
        /// <summary>
        /// Gets the spec id for an option name under a parent spec; on success that id is the
        /// result value.
        /// </summary>
        public static async Task<TResult> Api_SetSkuOption (this Mall mall, string modelId, string optionName)
        {
            ApiBaseMall task = new ApiBaseMall();
            task.Mall = mall;
            task.ApiFunc = EApiFunc.Item;
            task.Method = "pdd.goods.spec.id.get";
            task.Param["parent_spec_id"] = modelId;
            task.Param["spec_name"] = optionName;

            await task.AwaitDrive();

            if (!task.IsSuccess) return TResult.Error (task.RetError);

            try
            {
                JToken j_resp = task.RetValue["goods_spec_id_get_response"];
                string specId = j_resp.GetValue<string> ("spec_id");
                return TResult.Succeed (specId);
            }
            catch (Exception ex)
            {
                GLogger.Exception (ex.ToString());
                return TResult.Error ("解析异常");
            }
        }
        /// <summary>
        /// Encoding also waits for a slot, so at most eight images are encoded and sent at once;
        /// finally releases the slot on every return path, including failed calls and parse errors.
        /// </summary>
        public static async Task<TResult> Api_UploadImage (this Mall mall, RichNetImage image, string tag = null)
        {
            try
            {
                await Semctl_UploadImage.WaitAsync();

                string base64 = await image.ToBase64();

                ApiBaseMall task = new ApiBaseMall();
                task.Mall = mall;
                task.ApiFunc = EApiFunc.Item;
                task.Method = "pdd.goods.image.upload";
                task.Param["image"] = "data:image/jpeg;base64," + base64;

                await task.AwaitDrive();

                // The tag is appended to the error so the caller can tell which image failed.
                if (!task.IsSuccess) return TResult.Error (task.RetError + " " + tag);

                try
                {
                    JToken j_resp = task.RetValue["goods_image_upload_response"];
                    string dest_url = j_resp.GetValue<string> ("image_url");
                    return TResult.Succeed (dest_url);
                }
                catch (Exception ex)
                {
                    GLogger.Exception (ex.ToString());
                    return TResult.Error ("解析异常");
                }
            }
            finally
            {
                Semctl_UploadImage.Release();
            }
        }
        /// <summary>
        /// Links an uploaded goods to its source: destItem.ID must already be set, and the source's
        /// price range and postage are sent through ToFen.
        /// </summary>
        public static async Task<TResult> Api_SetRelation (this Mall mall, PlatItem srcItem, PlatItem destItem)
        {
            // Both ranges are refreshed before srcItem's MinPrice and MaxPrice are read.
            srcItem.CalcMinMaxPrice (false);
            destItem.CalcMinMaxPrice (false);

            ApiBaseMall task = new ApiBaseMall();
            task.Mall = mall;
            task.ApiFunc = EApiFunc.Item;
            task.Method = "pdd.goods.relation.set";
            task.Param["goods_id"] = destItem.ID;
            task.Param["out_goods_id"] = srcItem.ID;
            task.Param["out_detail_url"] = srcItem.Link;
            task.Param["out_low_goods_price"] = PriceTool.ToFen (srcItem.MinPrice);
            task.Param["out_high_goods_price"] = PriceTool.ToFen (srcItem.MaxPrice);
            task.Param["postage"] = PriceTool.ToFen (srcItem.Postage);

            // Only Taobao (source_type 0) and Tmall (2) are mapped; any other platform returns an
            // error before a request is made.
            switch (srcItem.Plat)
            {
                case EPlat.Taobao:
                    task.Param.Add ("source_type", 0);
                    break;

                case EPlat.Tmall:
                    task.Param.Add ("source_type", 2); //可选
                    break;

                default:
                    return TResult.Error ("不支持的映射平台");
            }

            await task.AwaitDrive();

            // Success is signalled by null rather than a TResult, so callers must treat a null
            // return as success; a null RetError becomes an empty message.
            return task.IsSuccess ? null : TResult.Error (task.RetError ?? "");
        }
    }
}

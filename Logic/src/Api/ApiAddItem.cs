/*
 * Uploads one product to the platform as a mall task that retries itself. DoStart runs DoAdd,
 * which rebuilds the whole request from DestItem, UploadParam and UpPropList. It then hands the
 * request to the base DoCall, which checks the mall, API function and stored authorization and
 * adds the access token. On success the returned goods id is written to DestItem and linked to
 * SrcItem. On a recognised failure the handler adjusts DestItem or the buy-limit flag and
 * schedules DoAdd again through Timer, which only advances while DoBreathe is driven.
 */
using AppBase;
using AppBase.Common;
using AppBase.ImageExt;
using AppBase.PlatItemDef;
using Base;
using Logic.Common;
using Logic.ItemUpload;
using Logic.MallDef;
using Logic.PropAdapter;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Logic.Api
{
    public class ApiAddItem : ApiBaseMall<string>
    {
        public override EApiFunc ApiFunc { get { return EApiFunc.Item; } }
        public override string Method { get { return "pdd.goods.add"; } }

        public PlatItem SrcItem;
        /// <summary>
        /// Supplies every request field and receives the new goods id; retry handlers call its
        /// adjusting methods before the request is rebuilt.
        /// </summary>
        public PlatItem DestItem;
        
        public ItemUploadParam UploadParam;
        public List<PropUpload> UpPropList;

        /// <summary>
        /// Holds delayed retries; DoBreathe must forward the interval here or a scheduled DoAdd
        /// never runs.
        /// </summary>
        private Timer Timer = new Timer();

        /// <summary>
        /// Cleared once the platform rejects the purchase limits; every later attempt then sends
        /// 999999 for both.
        /// </summary>
        private bool AllowBuyLimit = true;

        protected override void DoStart ()
        {
            DoAdd();
        }

        protected override void DoBreathe (int interval)
        {
            base.DoBreathe (interval);
            Timer.Breathe (interval);
        }

        //1s 后重新操作，严格控制API请求频率
        private void DelayDoAdd ()
        {
            Timer.DelayDo (DoAdd, 1000, null);
        }

        private string PrevErr = string.Empty;
        /// <summary>
        /// Builds Param fresh on every attempt, so a retry reflects whatever the failure handler
        /// just changed; reusing the old dictionary would throw on the first duplicate Add.
        /// </summary>
        private void DoAdd()
        {
            string prog = "正在上传";
            if (!string.IsNullOrEmpty(PrevErr))
                prog += " ,处理: " + PrevErr;

            OnProgress?.Invoke(prog);

            Param = new Dictionary<string, object>();

            Param.Add ("goods_name", DestItem.Title);
            Param.Add ("goods_type", "1");
            Param.Add ("goods_desc", !string.IsNullOrEmpty (DestItem.Description) ?
                DestItem.Description : DestItem.Title);
            Param.Add ("cat_id", DestItem.LeafCateId);
            Param.Add ("country_id", 0); //国家馆见: https://open.pinduoduo.com/application/document/api?id=pdd.country.category.get&version=V1&modelId=2408
            Param.Add ("out_goods_id", DestItem.Outer_SN);

            Param.Add ("is_pre_sale", DestItem.IsPreSale);
            if (DestItem.IsPreSale)
                Param.Add ("pre_sale_time", DestItem.PreSaleStamp);

            //缺货商品返差价
            if (DestItem.IsFruitClaim)
                Param.Add ("bad_fruit_claim", 1);

            Param.Add ("customer_num", DestItem.GroupCount);

            // 3600 * 48 = 172800 seconds, a 48-hour shipping window.
            Param.Add ("shipment_limit_second", 3600 * 48);
            Param.Add ("cost_template_id", Mall.CostTmplId);
            Param.Add ("second_hand", false);

            Param.Add ("is_refundable", DestItem.IsRefundInWeek);
            Param.Add ("is_folt", DestItem.IsPunishTen);
            Param.Add ("two_pieces_discount", UploadParam.TwoPieceDiscount);

            if (AllowBuyLimit)
            {
                // A limit of zero or below leaves the key out of the request.
                if (UploadParam.BuyLimit > 0)
                    Param.Add ("buy_limit", UploadParam.BuyLimit);

                if (UploadParam.OrderLimit > 0)
                    Param.Add ("order_limit", UploadParam.OrderLimit);
            }
            else
            {
                //最坏情况下，设置为 999999
                Param.Add ("buy_limit", 999999);
                Param.Add ("order_limit", 999999);
            }

            List<object> galleryUrls = new List<object>();
            List<object> details = new List<object>();
            
            // Gallery and detail URLs go out in the item's list order, taken from each image's
            // DestUrl.
            foreach (ItemImage image in DestItem.Gallerys)
            {
                galleryUrls.Add (image.DestUrl);
            }

            foreach (ItemImage image in DestItem.Details)
            {
                details.Add (image.DestUrl);
            }

            Param.Add ("carousel_gallery", galleryUrls);
            Param.Add ("detail_gallery", details);

            List<Dictionary<string, object>> propList = new List<Dictionary<string, object>>();

            foreach (PropUpload upProp in UpPropList)
            {
                Dictionary<string, object> propEntry = new Dictionary<string, object>();

                // Value choice per property: an option vid wins; otherwise two values are joined
                // with a comma, e.g. Value 10 and Value2 20 give "10,20"; otherwise Value alone is
                // used; with none set the entry carries only template_pid and any unit.
                propEntry["template_pid"] = upProp.Template.Pid;

                if (upProp.OptionVid > 0)
                {
                    propEntry["vid"] = upProp.OptionVid;
                }
                else if (!string.IsNullOrEmpty (upProp.Value) &&
                    !string.IsNullOrEmpty (upProp.Value2))
                {
                    propEntry["value"] = upProp.Value + "," + upProp.Value2;
                }
                else if (!string.IsNullOrEmpty (upProp.Value))
                {
                    propEntry["value"] = upProp.Value;
                }

                if (!string.IsNullOrEmpty (upProp.ValueUnit))
                {
                    propEntry["value_unit"] = upProp.ValueUnit;
                }

                propList.Add (propEntry);
            }

            Param.Add ("goods_properties", propList);

            List<object> skus = new List<object>();
            foreach (SkuProduct product in DestItem.SkuProducts)
            {
                // fin_val comes from PriceTool.PriceAdd with UploadParam.SinglePriceAdd and feeds
                // "price"; "multi_price" below uses the unadjusted product.Price.
                float fin_val = PriceTool.PriceAdd (product.Price, UploadParam.SinglePriceAdd);

                Dictionary<string, object> sku = new Dictionary<string, object>();

                // Builds the spec id list as a bracketed string, e.g. option IDs 12 and 34 give
                // "[12,34]" and a SKU with no options gives "[]".
                string value_ids = "[";
                for (int i = 0; i < product.HookedOptions.Count; i++)
                {
                    if (i >= 1)
                        value_ids += ",";
                    value_ids += product.HookedOptions[i].ID;
                }
                value_ids += "]";

                sku.Add ("out_sku_sn", product.OuterID);
                sku.Add ("spec_id_list", value_ids);
                sku.Add ("weight", 1000); //整数，单位为g，范围在0-1e10
                sku.Add ("quantity", product.Stock);
                sku.Add ("limit_quantity", 999);
                sku.Add ("thumb_url", product.Image?.DestUrl);
                sku.Add ("is_onsale", product.IsOnSale ? 1 : 0); //库存状态
                //仅供商家展示给买家使用
                sku.Add ("multi_price", PriceTool.ToFen (product.Price));
                //用户最终购买的价格来自这里
                sku.Add ("price", PriceTool.ToFen (fin_val));
                skus.Add (sku);
            }

            Param.Add ("sku_list", skus);

            // Refreshes MaxPrice from the SKUs as they are now, which a price-range retry may have
            // changed, before market_price reads it.
            DestItem.CalcMinMaxPrice (false);

            // Market price is MaxPrice passed to PriceTool.PriceMulti with factor 4, then
            // converted with ToFen like the SKU prices.
            float marketPrice = PriceTool.PriceMulti (DestItem.MaxPrice, 4.0f);
            Param.Add ("market_price", PriceTool.ToFen (marketPrice));

            // The base DoCall fails the task without sending a request when the mall, API function
            // or authorization is missing.
            DoCall();
        }

        protected override void OnCallSucceed (JObject j_obj)
        {
            // goods_add_response.goods_id becomes the item's ID, which the relation call needs and
            // Success returns.
            DestItem.ID = (string)j_obj["goods_add_response"]["goods_id"];

            ApiCalls.Api_SetRelation (Mall, SrcItem, DestItem);

            Success (DestItem.ID);
        }

        /// <summary>
        /// Tests the error text against known messages in a fixed order; the first match changes
        /// state and retries after one second, and anything unmatched fails the task.
        /// </summary>
        protected override void OnCallFailed (string err_msg)
        {
            GLogger.Warning ("上传商品: " + err_msg);
            PrevErr = err_msg;
            //NOTE 注意PDD接口返回错误的顺序
            if (err_msg.Contains ("设置限购"))
            {
                AllowBuyLimit = false;
                DelayDoAdd();
                return;
            }

            if (err_msg.Contains ("规格") && err_msg.Contains ("过多"))
            {
                // Both words must appear; DestItem.RejectTooMuchOptions receives
                // Define.MaxSkuCount before the retry.
                DestItem.RejectTooMuchOptions (Define.MaxSkuCount);
                DelayDoAdd();
                return;
            }

            if (err_msg.Contains ("sku数量超过限制") ||
                err_msg.Contains ("Spec加和数量超过限制") || //不通用？
                err_msg.Contains ("规格值加和数量超过限制")) //不通用？
            {
                DestItem.RejectTooMuchOptions (Define.MaxSkuCount);
                DelayDoAdd();
                return;
            }

            if (err_msg.Contains ("商品的价格的范围过大") ||
                err_msg.Contains ("商品规格中价格的范围过大") ||
                err_msg.Contains ("商品规格的价格需要相同") ||
                err_msg.Contains ("拼单价需要在"))
            {
                // Price-spread errors call DestItem.OffSaleMaxPriceSku; the next attempt
                // recalculates MaxPrice and the market price from the SKUs as they then stand.
                DestItem.OffSaleMaxPriceSku();
                DelayDoAdd();
                return;
            }

            Fail (err_msg);
        }
    }
}

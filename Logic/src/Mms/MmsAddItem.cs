/*
 * Uploads one item to a mall as a draft commit in three server steps: create, edit and submit.
 * DoStart creates the draft and stores the returned item ID and CommitId on DestItem, then runs
 * DoAddPipe, which sends the full edit payload, submits it, and calls Success only if both steps
 * pass. Edit and submit failures go to ProcessError. For known messages it changes the item or the
 * buy-limit flag and schedules DoAddPipe again through Timer; for any other message it fails the
 * task and deletes the draft. AllowBuyLimit and PrevErr carry state from one attempt to the next.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Base;
using Base.MTask;
using Logic.Common;
using Logic.ItemUpload;
using Logic.MallDef;
using Logic.PropAdapter;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AppBase.Common;
using AppBase.ImageExt;
using AppBase.PlatItemDef;

namespace Logic.Mms
{
    // 商家添加商品任务
    // 新版任务要什么都放在任务里面，然后半异步后台API执行
    public class MmsAddItem : TaskResult
    {
        // 目标商城
        public Mall DestMall;
        // 待上传商品
        public PlatItem DestItem;
        // 上传参数
        public ItemUploadParam UploadParam;
        // 上传属性列表
        public List<PropUpload> UpPropList;

        /// <summary>
        /// Delay timer for retries; Timer.Breathe is called only from DoBreathe, so a retry
        /// scheduled by DelayDoAdd depends on the task being breathed.
        /// </summary>
        private Timer Timer = new Timer();
        /// <summary>
        /// Starts true; ProcessError clears it on a buy-limit error, and from then on every edit
        /// sends 999999 for both limits instead of UploadParam's values.
        /// </summary>
        private bool AllowBuyLimit = true;
        // 前一个错误
        private string PrevErr = string.Empty;

        // 请求开始
        protected override async void DoStart()
        {
            // Create runs once; retries restart at DoAddPipe, so every attempt reuses the same
            // draft and CommitId.
            if (!await DoCommitCreate()) return;
            DoAddPipe();
        }

        // 定时轮询
        protected override void DoBreathe(int interval)
        {
            base.DoBreathe(interval);
            Timer.Breathe(interval);
        }

        // 延时执行添加流程
        private void DelayDoAdd()
        {
            // Only edit and submit are repeated, with a delay of 1000 passed to Timer.DelayDo.
            Timer.DelayDo(DoAddPipe, 1000);
        }

        // 添加, 编辑和提交
        private async void DoAddPipe()
        {
            // Each step reports its own failure, either through Fail or through a scheduled retry,
            // so returning here just ends this attempt.
            if (!await DoCommitEdit()) return;
            if (!await DoCommitSubmit()) return;
            Success();
        }

        // 创建草稿委托
        private async Task<bool> DoCommitCreate()
        {
            // 发送进度消息
            OnProgress?.Invoke("正在创建商品");

            var retCreate = await MmsCalls.Mms_Create_Commit(DestMall);
            if (retCreate.Success)
            {
                // Edit, submit and delete all address the draft by this CommitId.
                DestItem.ID = retCreate.Result.ItemId;
                DestItem.CommitId = retCreate.Result.CommitId;
                return true;
            }

            Fail(retCreate.Message);
            return false;
        }

        private async Task<bool> DoCommitEdit()
        {
            // On a retry the progress text ends with the error that caused it, for example
            // "正在编辑商品: sku数量 12 -> <message>".
            string prog = $"正在编辑商品: sku数量 {DestItem.SkuProducts.Count}";
            if (PrevErr.IsNotEmpty())
                prog += " -> " + PrevErr;
            OnProgress?.Invoke(prog);

            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("goods_commit_id", DestItem.CommitId);
            param.Add("cat_id", DestItem.LeafCateId); // 叶子类目ID
            param.Add("goods_name", DestItem.Title); // 商品标题
            param.Add("goods_desc", DestItem.Description); // 商品描述
            param.Add("tiny_name", ""); // 商品短标题

            param.Add("cost_template_id", DestMall.CostTmplId); // 运费模板
            param.Add("goods_type", "1");
            param.Add("country_id", 0); // 商品产地 - 默认是中国
            param.Add("customizable", 0);
            param.Add("goods_name_prefix", ""); // 商品内容前缀
            param.Add("is_customs", 0);
            param.Add("goods_pattern", 3);
            param.Add("invoice_status", 0);
            param.Add("quan_guo_lian_bao", 0);
            param.Add("zhi_huan_bu_xiu", 0);
            param.Add("shipment_limit_second", 172800);
            param.Add("second_hand", false);
            param.Add("is_refundable", DestItem.IsRefundInWeek ? 1 : 0);
            param.Add("is_folt", DestItem.IsPunishTen ? 1 : 0);
            Dictionary<string, object> schedule_sale = new Dictionary<string, object>();
            schedule_sale.Add("sale_type", 0);
            param.Add("schedule_sale", schedule_sale);

            param.Add("is_pre_sale", DestItem.IsPreSale);
            if (DestItem.IsPreSale)
                param.Add("pre_sale_time", DestItem.PreSaleStamp);
            if (DestItem.IsFruitClaim)
                param.Add("bad_fruit_claim", 1);
            if (AllowBuyLimit)
            {
                // Only positive limits are sent; a zero or negative limit leaves the key out.
                if (UploadParam.BuyLimit > 0)
                    param.Add("buy_limit", UploadParam.BuyLimit);
                if (UploadParam.OrderLimit > 0)
                    param.Add("order_limit", UploadParam.OrderLimit);
            }
            else
            {
                param.Add("buy_limit", 999999);
                param.Add("order_limit", 999999);
            }

            // 商品图片url
            List<object> main_gallery = new List<object>();
            List<object> detail_gallery = new List<object>();
            foreach (ItemImage image in DestItem.Gallerys)
            {
                main_gallery.Add(image.DestUrl);
            }
            foreach (ItemImage image in DestItem.Details)
            {
                detail_gallery.Add(image.DestUrl);
            }
            param.Add("carousel_gallery", main_gallery);
            param.Add("detail_gallery", detail_gallery);

            // 商品属性
            List<Dictionary<string, object>> goods_properties = new List<Dictionary<string, object>>();
            // A chosen option vid takes precedence. Otherwise Value and Value2 are joined with a
            // comma, as filled for two-number properties, or Value alone is used. An entry with
            // none of these still goes out with only template_pid.
            foreach (var up in UpPropList)
            {
                Dictionary<string, object> propEntry = new Dictionary<string, object>();
                propEntry["template_pid"] = up.Template.Pid;
                if (up.OptionVid > 0)
                {
                    propEntry["vid"] = up.OptionVid;
                }
                else if (!string.IsNullOrEmpty(up.Value) && !string.IsNullOrEmpty(up.Value2))
                {
                    propEntry["value"] = up.Value + "," + up.Value2;
                }
                else if (!string.IsNullOrEmpty(up.Value))
                {
                    propEntry["value"] = up.Value;
                }
                if (!string.IsNullOrEmpty(up.ValueUnit))
                {
                    propEntry["value_unit"] = up.ValueUnit;
                }
                goods_properties.Add(propEntry);
            }
            param.Add("goods_properties", goods_properties);

            // 商品规格
            List<object> skuList = new List<object>();
            // For each SKU, multi_price carries sku.Price and price carries sku.Price plus
            // UploadParam.SinglePriceAdd from PriceTool.PriceAdd. Both go out as PriceTool.ToFen
            // values and as raw yuan; spec_id_list and spec list the SKU's hooked options in the
            // same order.
            foreach (var sku in DestItem.SkuProducts)
            {
                // 零售价单套饮
                float singlePrice = PriceTool.PriceAdd(sku.Price, UploadParam.SinglePriceAdd);
                Dictionary<string, object> skuParam = new Dictionary<string, object>();
                List<string> specIdList = new List<string>();
                sku.HookedOptions.ForEach(option => specIdList.Add(option.ID));
                skuParam.Add("spec_id_list", specIdList);
                skuParam.Add("weight", 400);
                skuParam.Add("quantity", sku.Stock);
                skuParam.Add("quantity_delta", 1);
                skuParam.Add("final_quantity", 1);
                skuParam.Add("limit_quantity", 999);
                skuParam.Add("thumb_url", sku.Image?.DestUrl);
                skuParam.Add("is_onsale", sku.IsOnSale ? 1 : 0);
                skuParam.Add("multi_price", PriceTool.ToFen(sku.Price));
                skuParam.Add("multi_price_in_yuan", sku.Price);
                skuParam.Add("price", PriceTool.ToFen(singlePrice));
                skuParam.Add("price_in_yuan", singlePrice);
                skuParam.Add("out_sku_sn", DestItem.Outer_SN); // 款式外部编码 - 会影响导购的功能,设置为相同值可以导购

                List<object> spec = new List<object>();
                foreach (var option in sku.HookedOptions)
                {
                    Dictionary<string, object> specEntry = new Dictionary<string, object>();
                    specEntry.Add("parent_id", option.HookedModel.ID);
                    specEntry.Add("parent_name", option.HookedModel.Name);
                    specEntry.Add("spec_id", option.ID);
                    specEntry.Add("spec_name", option.Name);
                    spec.Add(specEntry);
                }
                skuParam.Add("spec", spec);

                skuList.Add(skuParam);
            }
            param.Add("skus", skuList);

            DestItem.CalcMinMaxPrice(false);
            // The market price is four times MaxPrice; for example, MaxPrice 25.5 gives 102, sent
            // as ToFen(102) and as 102.
            float marketPrice = PriceTool.PriceMulti(DestItem.MaxPrice, 4);
            param.Add("market_price", PriceTool.ToFen(marketPrice)); // 市场价
            param.Add("market_price_in_yuan", marketPrice);

            var url = "https://mms.pinduoduo.com/glide/mobile/goodsCommit/action/edit";
            // A success ends the edit step; a failure message goes to ProcessError, which may
            // schedule another edit.
            var ret = await MmsHttp.DoHttpPost(DestMall, url, param);
            if (ret.Success)
                return true;
            ProcessError(ret.Message);
            return false;
        }

        private async Task<bool> DoCommitSubmit()
        {
            OnProgress?.Invoke("正在提交商品");
            // Submits the edited draft by CommitId; failures follow the same ProcessError rules as
            // edit.
            var ret = await MmsCalls.Mms_Submit_Commit(DestMall, DestItem.CommitId);
            if (ret.Success)
                return true;
            ProcessError(ret.Message);
            return false;
        }

        // 删除草稿
        private async Task<bool> DoCommitDelete()
        {
            // Without a CommitId there is no draft, so no delete request is sent.
            if (DestItem.CommitId.IsEmpty()) return false;
            var ret = await MmsCalls.Mms_Delete_Commit(DestMall, DestItem.CommitId);
            return ret;
        }

        /// <summary>
        /// The server's error text is matched by substring in the order shown. A buy-limit message
        /// disables the configured limits, spec-count messages cut options down to
        /// Define.MaxSkuCount, and price-range messages take the highest-priced SKU off sale. Each
        /// of these schedules a new edit and submit; any other message fails the task and deletes
        /// the draft.
        /// </summary>
        private void ProcessError(string err_msg)
        {
            GLogger.Warning("上传商品: " + err_msg);
            // Kept so that the next DoCommitEdit progress message shows why it is retrying.
            PrevErr = err_msg;

            if (err_msg.Contains("设置限购"))
            {
                // 限购设置为0则无些提示
                AllowBuyLimit = false;
                DelayDoAdd();
            }
            else if (err_msg.Contains("规格") && err_msg.Contains("过多"))
            {
                DestItem.RejectTooMuchOptions(Define.MaxSkuCount);
                DelayDoAdd();
            }
            else if (err_msg.Contains("sku数量超过限制")
                || err_msg.Contains("Spec加和数量超过限制")
                || err_msg.Contains("规格值加和数量超过限制"))
            {
                DestItem.RejectTooMuchOptions(Define.MaxSkuCount);
                DelayDoAdd();
            }
            else if (err_msg.Contains("商品的价格的范围过大")
                || err_msg.Contains("商品规格中价格的范围过大")
                || err_msg.Contains("商品规格的价格需要相同")
                || err_msg.Contains("拼单价需要在"))
            {
                DestItem.OffSaleMaxPriceSku();
                DelayDoAdd();
            }
            else
            {
                Fail(err_msg);
                DoCommitDelete();
            }
        }
    }
}

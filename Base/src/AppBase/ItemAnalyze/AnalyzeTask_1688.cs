/*
 * 1688商品页的内嵌数据格式(与 stubs/MallServer 约定):
 *
 * GET https://detail.1688.com/offer/<id>.html -> HTML page (404 for an unknown id) that embeds the offer as JSON in
 *   <script id="offer-data" type="application/json"> ... </script>
 * JSON object:
 * {
 *   "offerId": "705747622293",
 *   "subject": "title text",
 *   "description": "plain text",
 *   "onSale": true,
 *   "postage": 0.0,                       // yuan
 *   "deliveryHours": 24,                  // hours
 *   "attributes": [{"name":"品牌","value":"xx"}, {"name":"材质","value":"棉"}],
 *   "images": ["https://cbu01.alicdn.com/img/ibank/O1_800x800.jpg", ...],     // gallery
 *   "details": ["https://cbu01.alicdn.com/img/ibank/D1_750x1000.jpg", ...],   // detail images
 *   "skuModels": [{"name":"颜色","options":[{"name":"红色","image":"https://...jpg or null"}]}, ...],
 *   "skus": [{"specs":["红色","S"], "price": 12.5, "stock": 100, "onSale": true, "skuId": "4567"}]
 * }
 * "specs" lists one option name per model, in skuModels order. A SKU's image = the image of its first option that has one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AppBase.Common;
using AppBase.PlatItemDef;
using Base;
using Base.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AppBase.ItemAnalyze
{
    /// <summary>
    /// 1688商品分析: 取商品页, 读出页面内嵌的商品数据(格式见文件头)
    /// </summary>
    class AnalyzeTask_1688 : AnalyzeTask_Base
    {
        /// <summary>
        /// Captures the body of the first script tag whose id is offer-data; with Singleline the
        /// lazy group spans line breaks but stops at the first closing script tag, and IgnoreCase
        /// accepts upper-case tags.
        /// </summary>
        static readonly Regex OfferData = new Regex("<script[^>]*\\bid=\"offer-data\"[^>]*>(.*?)</script>",
            RegexOptions.Singleline | RegexOptions.IgnoreCase);

        public AnalyzeTask_1688(string itemId) : base(EPlat.Ali1688, itemId)
        {
        }

        protected override async Task<TRetInfo<PlatItem>> Analyze()
        {
            OnProgress?.Invoke("正在分析商品");
            string link = SrcPlat.ItemToLink(ItemId);
            string html = await new LightHttp(link).DoGet();
            // An empty response counts as a failed fetch; each message string returned here is the
            // failed result in place of an item.
            if (string.IsNullOrEmpty(html))
                return "商品页面获取失败";
            var match = OfferData.Match(html);
            if (!match.Success)
                return "商品不存在或页面缺少商品数据";
            JObject offer;
            try
            {
                // Only JSON syntax errors are caught here; other exceptions reach the catch in
                // DoStart.
                offer = JObject.Parse(match.Groups[1].Value);
            }
            catch (JsonException)
            {
                return "商品数据格式错误";
            }
            return Parse(offer, link);
        }

        /// <summary>
        /// Maps the offer JSON onto a PlatItem; a missing title, missing SKUs or a SKU naming an
        /// unknown option fails the whole item rather than dropping parts of it.
        /// </summary>
        TRetInfo<PlatItem> Parse(JObject offer, string link)
        {
            var item = new PlatItem();
            item.Plat = SrcPlat;
            item.ID = ItemId;
            item.Link = link;
            item.Title = (string)offer["subject"];
            if (string.IsNullOrEmpty(item.Title))
                return "商品数据缺少标题";
            // Missing or null text and number fields fall back to empty or 0 through the nullable
            // casts.
            item.Description = (string)offer["description"] ?? string.Empty;
            item.Postage = (float?)offer["postage"] ?? 0;
            item.DeliveryTime = (int?)offer["deliveryHours"] ?? 0;

            // Attributes with empty names are skipped; SetAttr overwrites, so with duplicate names
            // the last value wins.
            foreach (var attr in ArrayOf(offer, "attributes"))
            {
                string name = (string)attr["name"];
                if (!string.IsNullOrEmpty(name))
                    item.SetAttr(name, (string)attr["value"] ?? string.Empty);
            }
            item.GalleryUrls.AddRange(ArrayOf(offer, "images").Select(t => (string)t).Where(u => !string.IsNullOrEmpty(u)));
            item.DetailUrls.AddRange(ArrayOf(offer, "details").Select(t => (string)t).Where(u => !string.IsNullOrEmpty(u)));

            // Models and their options keep JSON order, which is the order each SKU's specs list
            // follows.
            foreach (var m in ArrayOf(offer, "skuModels"))
            {
                var model = new SkuModel((string)m["name"] ?? string.Empty);
                foreach (var o in ArrayOf(m, "options"))
                    model.AddOption((string)o["name"] ?? string.Empty, (string)o["image"]);
                item.SkuModels.Add(model);
            }

            var skus = ArrayOf(offer, "skus");
            if (skus.Count == 0)
                return "商品数据缺少SKU";
            foreach (var s in skus)
            {
                var specs = ArrayOf(s, "specs").Select(t => (string)t).ToList();
                // specs holds one option name per model by position, so a count mismatch cannot be
                // mapped.
                if (specs.Count != item.SkuModels.Count)
                    return "SKU规格与规格表不符";
                var sku = new SkuProduct();
                for (int i = 0; i < specs.Count; ++i)
                {
                    // The name is looked up only in model i, and with duplicate names the first
                    // option wins. Example: specs [红色, S] hooks 红色 from 颜色 and S from the second
                    // model, in that order.
                    var option = item.SkuModels[i].Options.Find(o => o.Name == specs[i]);
                    if (option == null)
                        return $"SKU规格值 {specs[i]} 不在规格表中";
                    sku.HookedOptions.Add(option);
                }
                sku.SetPrice((float?)s["price"] ?? 0);
                sku.SetStock((int?)s["stock"] ?? 0);
                // A SKU without onSale counts as on sale.
                sku.IsOnSale = (bool?)s["onSale"] ?? true;
                sku.OuterID = (string)s["skuId"];
                // Takes the image of the first hooked option that has one, in model order.
                sku.ImageUrl = sku.HookedOptions.Select(o => o.ImageUrl).FirstOrDefault(u => !string.IsNullOrEmpty(u));
                item.SkuProducts.Add(sku);
            }

            bool onSale = (bool?)offer["onSale"] ?? true;
            // The item counts as on sale only if the offer is and at least one on-sale SKU has
            // stock above 0.
            item.IsOnSale = onSale && item.SkuProducts.Any(p => p.IsOnSale && p.Stock > 0);
            // The price range covers on-sale SKUs only, whatever their stock.
            item.CalcMinMaxPrice(true);
            return item;
        }

        /// <summary>
        /// 数组字段; 缺失或为null时为空
        /// </summary>
        static List<JToken> ArrayOf(JToken token, string key)
        {
            // A field that is missing, null or not an array yields an empty list, so loops over it
            // simply do nothing.
            var arr = token[key] as JArray;
            return arr == null ? new List<JToken>() : arr.ToList();
        }
    }
}

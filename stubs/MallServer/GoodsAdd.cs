// pdd.goods.add of the gateway replacement (MallServer): checks the goods as the marketplace would and
// stores it. Checked in this order, so a retry of the client meets the next rule:
//   cost template of the shop, leaf category, title; buy limits ("...设置限购"); images issued by
//   img.pddpic.com; required properties (vid of the template, child options under the chosen parent);
//   SKU count > rules.maxSkuCount ("sku数量超过限制"); spec ids issued by pdd.goods.spec.id.get for specs
//   of the leaf; price range of the SKUs on sale, max > rules.maxPriceRatio x min ("商品的价格的范围过大").
// Buy-limit rule: buy_limit (per buyer) and order_limit (per order) are 1..999999 when sent,
// order_limit >= customer_num and buy_limit >= order_limit; 999999 for both always passes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MallServer
{
    public partial class Gateway
    {
        private const int MaxLimit = 999999;

        private JObject GoodsAdd(Dictionary<string, string> p, Token t)
        {
            var shop = t.Shop;

            string costId = Need(p, "cost_template_id");
            if (!shop.CostTemplates.Any(c => c.Id == costId))
                throw new ApiError(50001, "运费模板不存在", $"运费模板{costId}不属于店铺{shop.MallName}");

            var leaf = NeedLeaf(p);
            var tmpl = Data.TmplOf(leaf) ?? new CateTmpl();

            string name = Need(p, "goods_name").Trim();
            if (name.Length > Data.Rules.MaxTitleLength)
                throw new ApiError(50001, "商品标题过长", $"标题不能超过{Data.Rules.MaxTitleLength}个字");
            if (Need(p, "goods_type") != "1") throw new ApiError(50001, "商品类型错误", "goods_type只支持1(普通商品)");
            Need(p, "goods_desc");

            int customers = Int(p, "customer_num");
            if (customers < 2) throw new ApiError(50001, "成团人数错误", "customer_num不能小于2");
            if (Int(p, "shipment_limit_second") <= 0) throw new ApiError(50001, "承诺发货时间错误", "shipment_limit_second须大于0");
            if (Bool(p, "is_pre_sale"))
            {
                long preSale = Long(p, "pre_sale_time");
                if (preSale <= Util.NowS) throw new ApiError(50001, "预售时间错误", "pre_sale_time须晚于当前时间");
            }
            Bool(p, "is_refundable");
            Bool(p, "is_folt");
            Bool(p, "second_hand");

            #region 限购

            int buyLimit = p.ContainsKey("buy_limit") ? Int(p, "buy_limit") : 0;
            int orderLimit = p.ContainsKey("order_limit") ? Int(p, "order_limit") : 0;
            if (p.ContainsKey("buy_limit") && (buyLimit < 1 || buyLimit > MaxLimit))
                throw new ApiError(50001, "限购次数须在1到999999之间，请重新设置限购");
            if (p.ContainsKey("order_limit") && (orderLimit < 1 || orderLimit > MaxLimit))
                throw new ApiError(50001, "单次限量须在1到999999之间，请重新设置限购");
            if (orderLimit > 0 && orderLimit < customers)
                throw new ApiError(50001, $"单次限量不能小于成团人数{customers}，请重新设置限购");
            if (buyLimit > 0 && orderLimit > 0 && buyLimit < orderLimit)
                throw new ApiError(50001, "限购次数不能小于单次限量，请重新设置限购");

            #endregion

            #region 图片

            var gallery = Array(p, "carousel_gallery").Select(o => (string)o).ToList();
            if (gallery.Count == 0) throw new ApiError(50001, "轮播图不能为空", "carousel_gallery至少1张");
            if (gallery.Count > Data.Rules.MaxGallery) throw new ApiError(50001, "轮播图过多", $"carousel_gallery最多{Data.Rules.MaxGallery}张");
            var details = Array(p, "detail_gallery").Select(o => (string)o).ToList();
            if (details.Count == 0) throw new ApiError(50001, "详情图不能为空", "detail_gallery至少1张");
            if (details.Count > Data.Rules.MaxDetail) throw new ApiError(50001, "详情图过多", $"detail_gallery最多{Data.Rules.MaxDetail}张");
            foreach (string url in gallery.Concat(details)) NeedIssuedImage(url);

            #endregion

            CheckProperties(Array(p, "goods_properties"), tmpl);

            #region SKU

            var skus = Array(p, "sku_list");
            if (skus.Count == 0) throw new ApiError(50001, "sku_list不能为空");
            if (skus.Count > Data.Rules.MaxSkuCount)
                throw new ApiError(50001, "sku数量超过限制", $"sku数量{skus.Count}超过限制{Data.Rules.MaxSkuCount}");

            var combos = new HashSet<string>();
            string parentSet = null;
            var onSalePrices = new List<long>();
            long maxPrice = 0;
            foreach (JToken sku in skus)
            {
                var specIds = SpecIdList(sku["spec_id_list"]);
                if (specIds.Count == 0) throw new ApiError(50001, "sku规格不能为空", "spec_id_list为空");
                var parents = new List<string>();
                foreach (long id in specIds)
                {
                    if (!State.SpecParent.TryGetValue(id, out string parent))
                        throw new ApiError(50001, "规格不存在", $"spec_id {id} 不是 pdd.goods.spec.id.get 生成的");
                    if (!tmpl.Specs.Contains(parent))
                        throw new ApiError(50001, "规格不属于该类目", $"规格{Data.GetSpec(parent)?.Name}({parent})不能用于类目{leaf.Name}");
                    if (parents.Contains(parent)) throw new ApiError(50001, "规格重复", "一个sku的规格须来自不同的父规格");
                    parents.Add(parent);
                }
                string set = string.Join(",", parents.OrderBy(x => x, StringComparer.Ordinal));
                if (parentSet == null) parentSet = set;
                if (set != parentSet) throw new ApiError(50001, "规格不一致", "每个sku须有相同的父规格");
                if (!combos.Add(string.Join(",", specIds.OrderBy(x => x)))) throw new ApiError(50001, "存在重复的sku", "两个sku的规格相同");

                if (SkuInt(sku, "quantity") < 0) throw new ApiError(50001, "库存错误", "quantity不能小于0");
                long multi = SkuInt(sku, "multi_price");
                long price = SkuInt(sku, "price");
                if (multi <= 0 || price <= 0) throw new ApiError(50001, "价格错误", "multi_price和price须大于0");
                long onSale = SkuInt(sku, "is_onsale");
                if (onSale != 0 && onSale != 1) throw new ApiError(50001, "is_onsale错误", "is_onsale须为0或1");
                string thumb = (string)sku["thumb_url"];
                if (string.IsNullOrEmpty(thumb)) throw new ApiError(50001, "sku预览图不能为空", "thumb_url为空");
                NeedIssuedImage(thumb);

                maxPrice = Math.Max(maxPrice, price);
                if (onSale == 1) onSalePrices.Add(multi);
            }
            if (onSalePrices.Count == 0) throw new ApiError(50001, "没有在售的sku", "至少一个sku的is_onsale为1");
            if (onSalePrices.Max() > Data.Rules.MaxPriceRatio * onSalePrices.Min())
                throw new ApiError(50001, "商品的价格的范围过大", $"最高拼单价不能超过最低拼单价的{Data.Rules.MaxPriceRatio}倍");

            long market = Long(p, "market_price");
            if (market < maxPrice) throw new ApiError(50001, "参考价错误", "market_price不能低于sku的单买价");

            #endregion

            var goods = new Goods
            {
                GoodsId = State.NextGoodsId++,
                Shop = shop,
                Name = name,
                CatId = leaf.Id,
                Params = JObject.FromObject(p),
            };
            State.Goods.Add(goods);
            Console.WriteLine($"goods.add: {goods.GoodsId} {shop.MallName} {leaf.FullPath} {name} ({skus.Count} sku)");

            // The commit id is just goods_id + 7 in this stub, while the marketplace gateway
            // issues a commit id of its own that is not derived from the goods id.
            return Resp("goods_add_response", new JObject
            {
                ["goods_id"] = goods.GoodsId,
                ["goods_commit_id"] = goods.GoodsId + 7,
            });
        }

        /// <summary>
        /// Each required property has a valid vid or value; a child property is required when its parent
        /// is filled with a vid that some of its options hang under.
        /// </summary>
        private void CheckProperties(JArray given, CateTmpl tmpl)
        {
            var byPid = new Dictionary<long, JToken>();
            foreach (JToken g in given)
            {
                if (g.Type != JTokenType.Object || g["template_pid"] == null) throw new ApiError(50001, "商品属性格式错误", "goods_properties的每项须有template_pid");
                long pid = Num(g["template_pid"], "template_pid");
                var prop = tmpl.Properties.Find(o => o.Id == pid);
                if (prop == null || prop.IsSale) throw new ApiError(50001, "商品属性不存在", $"template_pid {pid} 不属于该类目");
                byPid[pid] = g;

                if (g["vid"] != null)
                {
                    long vid = Num(g["vid"], "vid");
                    var opt = prop.Values.Find(v => v.Vid == vid);
                    if (opt == null) throw new ApiError(50001, "属性值不存在", $"属性{prop.Name}没有vid {vid}");
                }
                else if (g["value"] != null && ((string)g["value"]).Trim().Length > 0)
                {
                    CheckValue(prop, (string)g["value"], (string)g["value_unit"]);
                }
                else if (prop.Required)
                {
                    throw new ApiError(50001, "必填属性未填写", $"属性{prop.Name}须有vid或value");
                }
            }

            foreach (var prop in tmpl.Properties.Where(o => !o.IsSale))
            {
                bool required = prop.Required;
                long parentVid = 0;
                if (prop.ParentId != 0)
                {
                    // A child counts only when its parent was filled with an option it hangs under.
                    parentVid = byPid.TryGetValue(prop.ParentId, out var pg) && pg["vid"] != null ? Num(pg["vid"], "vid") : 0;
                    required = required && prop.Values.Any(v => v.ParentVids.Contains(parentVid));
                }
                byPid.TryGetValue(prop.Id, out var g);
                if (g == null)
                {
                    if (required) throw new ApiError(50001, "必填属性未填写", $"缺少必填属性: {prop.Name}");
                    continue;
                }
                if (prop.ParentId != 0 && g["vid"] != null)
                {
                    long vid = Num(g["vid"], "vid");
                    if (!prop.Values.Find(v => v.Vid == vid).ParentVids.Contains(parentVid))
                        throw new ApiError(50001, "属性值不存在", $"属性{prop.Name}的值{vid}不属于所选的父属性值");
                }
            }
        }

        /// <summary>
        /// A typed-in value: options-only controls refuse it, numbers and units are checked.
        /// </summary>
        private static void CheckValue(PropTmpl prop, string value, string unit)
        {
            if (prop.ControlType == 1) throw new ApiError(50001, "属性值不合法", $"属性{prop.Name}只能选择vid");
            var units = string.IsNullOrEmpty(prop.ValueUnit) ? new List<string>() : prop.ValueUnit.Split(',').ToList();
            if (units.Count > 0 && !units.Contains(unit ?? string.Empty))
                throw new ApiError(50001, "属性单位不合法", $"属性{prop.Name}的单位须为{prop.ValueUnit}");
            if (prop.ValueType == 1)
            {
                foreach (string part in value.Split(','))
                {
                    if (!double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                        throw new ApiError(50001, "属性值不合法", $"属性{prop.Name}须为数字");
                }
            }
        }

        private void NeedIssuedImage(string url)
        {
            string name = OfferSite.PddImageName(url);
            if (name == null || !State.Images.ContainsKey(name))
                throw new ApiError(50001, "图片不存在", "须使用 pdd.goods.image.upload 返回的图片: " + url);
        }

        /// <summary>
        /// spec_id_list: a string such as "[11,12]" (or an array).
        /// </summary>
        private static List<long> SpecIdList(JToken tok)
        {
            try
            {
                JArray arr = tok is JArray a ? a : JArray.Parse((string)tok ?? "[]");
                return arr.Select(o => Num(o, "spec_id_list")).ToList();
            }
            catch (JsonException)
            {
                throw new ApiError(50001, "规格格式错误", "spec_id_list须为数组");
            }
        }

        private static JArray Array(Dictionary<string, string> p, string key)
        {
            try
            {
                return JArray.Parse(Need(p, key));
            }
            catch (JsonException)
            {
                throw new ApiError(50001, "参数格式错误", key + "须为JSON数组");
            }
        }

        private static long Num(JToken tok, string key)
        {
            if (tok != null && (tok.Type == JTokenType.Integer || tok.Type == JTokenType.String) && long.TryParse((string)tok, out long v))
                return v;
            throw new ApiError(50001, "参数格式错误", key + "须为整数");
        }

        private static long SkuInt(JToken sku, string key) => Num(sku[key], key);

        private static long Long(Dictionary<string, string> p, string key)
        {
            if (!long.TryParse(Need(p, key), out long v)) throw new ApiError(50001, "参数格式错误", key + "须为整数");
            return v;
        }

        private static int Int(Dictionary<string, string> p, string key)
        {
            if (!int.TryParse(Need(p, key), out int v)) throw new ApiError(50001, "参数格式错误", key + "须为整数");
            return v;
        }

        /// <summary>
        /// true/false in any case (the client sends "True"/"False"), or 1/0.
        /// </summary>
        private static bool Bool(Dictionary<string, string> p, string key)
        {
            string v = Need(p, key).ToLowerInvariant();
            if (v == "true" || v == "1") return true;
            if (v == "false" || v == "0") return false;
            throw new ApiError(50001, "参数格式错误", key + "须为true或false");
        }
    }
}

/*
 * Models one product copied from a platform: listing data, attributes, option models, SKUs and
 * images. Each SKU hooks option objects by reference, one per model, so the editing methods keep
 * models and SKUs consistent. Removing an option drops the SKUs that use it, and removing or
 * merging models rewrites each SKU's hooked options. Reparse rebuilds these objects and points the
 * hooks at the copies. Images start as URL lists and become shared ItemImage objects only after
 * CreateAllImages draws them from a pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppBase.Common;
using AppBase.ImageExt;
using AppBase.PlatCateDef;

namespace AppBase.PlatItemDef
{
    /// <summary>
    /// 一个平台商品: 基本信息, 属性, 规格与SKU, 图片.
    /// SKU是规格值的组合, 每个SKU在每个规格下挂一个规格值; 删除规格值即删除用到它的SKU.
    /// </summary>
    public class PlatItem
    {
        #region 基本信息
        public EPlat Plat { get; internal set; }
        public string ID { get; set; }
        /// <summary>
        /// 来源商品的详情页地址
        /// </summary>
        public string Link { get; internal set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Outer_SN { get; set; }
        /// <summary>
        /// 后台草稿ID
        /// </summary>
        public string CommitId { get; set; }

        /// <summary>
        /// Set only through SetCate; a null category reads as an empty LeafCateId.
        /// </summary>
        public PlatCate LeafCate { get; private set; }
        public string LeafCateId => LeafCate == null ? string.Empty : LeafCate.Id;

        public float MinPrice { get; private set; }
        public float MaxPrice { get; private set; }
        /// <summary>
        /// 邮费(元)
        /// </summary>
        public float Postage { get; internal set; }
        /// <summary>
        /// 发货时间(小时)
        /// </summary>
        public int DeliveryTime { get; internal set; }
        /// <summary>
        /// 在售且有库存
        /// </summary>
        public bool IsOnSale { get; internal set; }

        /// <summary>
        /// A positive stamp marks the item as pre-sale.
        /// </summary>
        public long PreSaleStamp { get; set; }
        public bool IsPreSale => PreSaleStamp > 0;
        public int GroupCount { get; set; }
        public int BuyLimit { get; set; }
        public int OrderLimit { get; set; }
        public bool IsPunishTen { get; set; }
        public bool IsRefundInWeek { get; set; }
        public bool IsFruitClaim { get; set; }
        #endregion

        #region 属性, 规格, 图片
        public Dictionary<string, string> Attributes { get; private set; } = new Dictionary<string, string>();
        public List<SkuModel> SkuModels { get; private set; } = new List<SkuModel>();
        public List<SkuProduct> SkuProducts { get; private set; } = new List<SkuProduct>();
        /// <summary>
        /// Counts on-sale SKUs whatever their stock, unlike IsOnSale.
        /// </summary>
        public int OnSaleSkuCount => SkuProducts.Count(p => p.IsOnSale);

        /// <summary>
        /// Empty until CreateAllImages fills them from GalleryUrls and DetailUrls.
        /// </summary>
        public List<ItemImage> Gallerys { get; private set; } = new List<ItemImage>();
        public List<ItemImage> Details { get; private set; } = new List<ItemImage>();
        /// <summary>
        /// 主图与详情图的源地址; CreateAllImages 由它们生成 Gallerys 与 Details
        /// </summary>
        internal List<string> GalleryUrls = new List<string>();
        internal List<string> DetailUrls = new List<string>();
        #endregion

        #region 属性与类目
        public string GetAttr(string key)
        {
            string value;
            // A missing key gives null rather than an exception.
            return Attributes.TryGetValue(key, out value) ? value : null;
        }

        public void SetAttr(string key, string value)
        {
            Attributes[key] = value;
        }

        public void SetCate(PlatCate cate)
        {
            LeafCate = cate;
        }
        #endregion

        #region 复制
        /// <summary>
        /// 深拷贝: 规格, 规格值, SKU都是新对象, 互相的挂接指向新对象; 图片对象是共享的
        /// </summary>
        public PlatItem Reparse()
        {
            // MemberwiseClone copies the scalar fields and shares LeafCate; every collection is
            // then replaced, so edits to the copy do not change the original's lists.
            var item = (PlatItem)MemberwiseClone();
            item.Attributes = new Dictionary<string, string>(Attributes);
            item.GalleryUrls = new List<string>(GalleryUrls);
            item.DetailUrls = new List<string>(DetailUrls);
            item.Gallerys = new List<ItemImage>(Gallerys);
            item.Details = new List<ItemImage>(Details);

            // Maps each original option to its copy, so the new SKUs hook the new options and not
            // the old ones.
            var optionMap = new Dictionary<SkuOption, SkuOption>();
            item.SkuModels = new List<SkuModel>();
            foreach (var model in SkuModels)
            {
                // Model and option ids are carried over to the copies.
                var m = new SkuModel(model.Name) { ID = model.ID };
                foreach (var o in model.Options)
                {
                    var option = m.AddOption(o.Name, o.ImageUrl);
                    option.ID = o.ID;
                    optionMap[o] = option;
                }
                item.SkuModels.Add(m);
            }
            item.SkuProducts = new List<SkuProduct>();
            foreach (var sku in SkuProducts)
            {
                // Image objects are shared with the original, so releasing one item's images also
                // empties the other's.
                var p = new SkuProduct()
                {
                    IsOnSale = sku.IsOnSale,
                    OuterID = sku.OuterID,
                    Image = sku.Image,
                    ImageUrl = sku.ImageUrl,
                };
                p.SetPrice(sku.Price);
                p.SetStock(sku.Stock);
                // Each hooked option must belong to one of SkuModels, otherwise the map lookup
                // throws KeyNotFoundException.
                sku.HookedOptions.ForEach(o => p.HookedOptions.Add(optionMap[o]));
                item.SkuProducts.Add(p);
            }
            return item;
        }
        #endregion

        #region 规格处理
        /// <summary>
        /// 删除规格值, 同时删除用到它的SKU
        /// </summary>
        void RemoveOption(SkuOption option)
        {
            // Example: models 颜色 {红色, 蓝色} and 尺码 {S, M} with four SKUs; removing 蓝色 leaves the two
            // 红色 SKUs.
            option.HookedModel.Options.Remove(option);
            SkuProducts.RemoveAll(p => p.HookedOptions.Contains(option));
        }

        void RemoveOptions(Func<SkuOption, bool> match)
        {
            // The matching options are collected into a list first, because RemoveOption edits the
            // Options lists being searched.
            var options = SkuModels.SelectMany(m => m.Options).Where(match).ToList();
            options.ForEach(RemoveOption);
        }

        /// <summary>
        /// 删除名称含有过滤词的规格值(空词忽略)
        /// </summary>
        public void RejectOptionWithFilterWord(string[] words)
        {
            if (words == null)
                return;
            var list = words.Where(w => !string.IsNullOrEmpty(w)).ToList();
            if (list.Count == 0)
                return;
            // Contains is an ordinal, case-sensitive substring test, and one matching word is
            // enough.
            RemoveOptions(o => o.Name != null && list.Any(w => o.Name.Contains(w)));
        }

        /// <summary>
        /// 删除名称超过 maxLen 个字的规格值
        /// </summary>
        public void RejectOptionWithLongName(int maxLen)
        {
            // Length counts UTF-16 code units, so each Chinese character counts as one.
            RemoveOptions(o => o.Name != null && o.Name.Length > maxLen);
        }

        /// <summary>
        /// 只有一个规格值的规格不区分SKU: 在规格数不少于 minModels 时删掉它(SKU保留, 只摘掉这个规格值),
        /// 所以至少留下一个规格
        /// </summary>
        public void RejectModelWithOneOption(int minModels)
        {
            // Each pass removes the first single-option model and rechecks the count. Example:
            // with minModels 2 and models A {1 option}, B {1 option} and C {3 options}, A goes,
            // then B, then a count of 1 ends the loop.
            while (SkuModels.Count >= minModels)
            {
                var model = SkuModels.Find(m => m.Options.Count == 1);
                if (model == null)
                    break;
                var option = model.Options[0];
                SkuModels.Remove(model);
                // The SKUs stay; only the removed option is taken out of their hooked lists, so
                // each keeps one option per remaining model.
                SkuProducts.ForEach(p => p.HookedOptions.Remove(option));
            }
        }

        /// <summary>
        /// 合并最后两个规格, 直到规格数不超过 maxModels; 合并后的规格值是两者的组合(如 红色-S),
        /// 只保留有SKU用到的组合
        /// </summary>
        public void MergeModelUntil(int maxModels)
        {
            // The Count >= 2 guard ends the loop when maxModels is below 1.
            while (SkuModels.Count > maxModels && SkuModels.Count >= 2)
            {
                var a = SkuModels[SkuModels.Count - 2];
                var b = SkuModels[SkuModels.Count - 1];
                var merged = new SkuModel(a.Name + "-" + b.Name);
                foreach (var oa in a.Options)
                {
                    foreach (var ob in b.Options)
                    {
                        // Only combinations that some SKU uses become options. Example: 颜色 {红色,
                        // 蓝色} × 尺码 {S, M} with SKUs 红色+S and 蓝色+M gives the merged options 红色-S
                        // and 蓝色-M.
                        var users = SkuProducts.FindAll(p => p.HookedOptions.Contains(oa) && p.HookedOptions.Contains(ob));
                        if (users.Count == 0)
                            continue;
                        // The first model's option supplies the image when it has one.
                        var option = merged.AddOption(oa.Name + "-" + ob.Name, oa.ImageUrl ?? ob.ImageUrl);
                        foreach (var p in users)
                        {
                            // The index is taken before ob is removed; when a SKU's options follow
                            // model order, ob sits after oa and the index still points at oa.
                            int index = p.HookedOptions.IndexOf(oa);
                            p.HookedOptions.Remove(ob);
                            p.HookedOptions[index] = option;
                        }
                    }
                }
                // The merged model goes last, the same position its option took in each SKU's
                // hooked list.
                SkuModels.RemoveRange(SkuModels.Count - 2, 2);
                SkuModels.Add(merged);
            }
        }

        /// <summary>
        /// SKU按规格值在规格表中的顺序排列(先按第一个规格, 再按第二个...)
        /// </summary>
        public void SortSkuOptions()
        {
            // OrderBy on a constant gives a stable start, so ThenBy can be chained in the loop;
            // SKUs that tie keep their current order.
            var sorted = SkuProducts.OrderBy(p => 0);
            for (int i = 0; i < SkuModels.Count; ++i)
            {
                // The local made on each pass is needed because sorting runs lazily at ToList,
                // when i would already equal the model count.
                var model = SkuModels[i];
                // The sort key is the index, within this model, of whichever hooked option belongs
                // to it; a SKU with none sorts as 0.
                sorted = sorted.ThenBy(p => p.HookedOptions.Select(o => model.Options.IndexOf(o)).FirstOrDefault(n => n >= 0));
            }
            // The sort is materialized before Clear because it still reads from SkuProducts.
            var list = sorted.ToList();
            SkuProducts.Clear();
            SkuProducts.AddRange(list);
        }

        /// <summary>
        /// 低于 minPrice 的SKU下架; 0 则不处理
        /// </summary>
        public void OffSaleCheapSku(float minPrice)
        {
            if (minPrice <= 0)
                return;
            SkuProducts.ForEach(p =>
            {
                // Price and stock stay the same; the SKU is only marked off sale.
                if (p.Price < minPrice)
                    p.IsOnSale = false;
            });
        }

        /// <summary>
        /// 删除规格值直到SKU数不超过 maxSku; 已不超过时也至少删除一个, 这样平台拒绝后每次重试的SKU都更少.
        /// 先删规格值最多的规格里的最后一个
        /// </summary>
        public void RejectTooMuchOptions(int maxSku)
        {
            do
            {
                // Ties go to the earlier model, since OrderByDescending keeps list order among
                // equals. Example: with 颜色 listed first, 3 colours and 4 sizes give 12 SKUs; with
                // maxSku 8 the fourth size goes (9 SKUs), then the tie picks the third colour (6
                // SKUs) and the loop ends.
                var model = SkuModels.Where(m => m.Options.Count > 0).OrderByDescending(m => m.Options.Count).FirstOrDefault();
                // When no model has options left the loop ends, even if maxSku is still exceeded.
                if (model == null)
                    break;
                RemoveOption(model.Options[model.Options.Count - 1]);
            }
            while (SkuProducts.Count > maxSku);
        }

        /// <summary>
        /// 下架在售SKU中最贵的一个, 缩小价格范围
        /// </summary>
        public void OffSaleMaxPriceSku()
        {
            SkuProduct max = null;
            foreach (var p in SkuProducts)
            {
                // The comparison is strict, so among equal top prices the first SKU in list order
                // is taken.
                if (p.IsOnSale && (max == null || p.Price > max.Price))
                    max = p;
            }
            if (max != null)
                max.IsOnSale = false;
        }

        /// <summary>
        /// 由SKU价格计算最低最高价; onSaleOnly 为真时只算在售SKU. 没有SKU时为0
        /// </summary>
        public void CalcMinMaxPrice(bool onSaleOnly)
        {
            // With onSaleOnly true and no SKU on sale, the range is 0 to 0.
            var prices = SkuProducts.Where(p => !onSaleOnly || p.IsOnSale).Select(p => p.Price).ToList();
            MinPrice = prices.Count == 0 ? 0 : prices.Min();
            MaxPrice = prices.Count == 0 ? 0 : prices.Max();
        }
        #endregion

        #region 图片
        /// <summary>
        /// 由源地址从图片池生成主图, 详情图与SKU图; 同一地址共享同一个图片对象
        /// </summary>
        public void CreateAllImages(ItemImagePool pool)
        {
            Gallerys.Clear();
            Details.Clear();
            // Empty addresses are skipped; a repeated address adds the same object again.
            GalleryUrls.Where(u => !string.IsNullOrEmpty(u)).ToList().ForEach(u => Gallerys.Add(pool.GetImage(u)));
            DetailUrls.Where(u => !string.IsNullOrEmpty(u)).ToList().ForEach(u => Details.Add(pool.GetImage(u)));
            // Every SKU's Image is reassigned, to null when it has no address.
            SkuProducts.ForEach(p => p.Image = string.IsNullOrEmpty(p.ImageUrl) ? null : pool.GetImage(p.ImageUrl));
        }

        /// <summary>
        /// 释放所有图片的数据; 可重复调用
        /// </summary>
        public void ReleaseImage()
        {
            // Images are shared through the pool and through Reparse, so this drops the data for
            // every item that holds the same object.
            Gallerys.ForEach(i => i?.Release());
            Details.ForEach(i => i?.Release());
            SkuProducts.ForEach(p => p.Image?.Release());
        }
        #endregion
    }
}

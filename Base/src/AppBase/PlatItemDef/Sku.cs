/*
 * Models product variations. A SkuModel is one dimension, such as colour, and owns its SkuOption
 * values. Each option keeps a back-reference to the model that created it. A SkuProduct combines
 * one option per model with its own price, stock, on-sale flag, outer ID and image. Options are
 * built through SkuModel.AddOption, which sets the back-reference and appends in call order.
 */
using System.Collections.Generic;
using AppBase.ImageExt;

namespace AppBase.PlatItemDef
{
    /// <summary>
    /// 规格(如 颜色), 持有其规格值
    /// </summary>
    public class SkuModel
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public List<SkuOption> Options { get; private set; } = new List<SkuOption>();

        internal SkuModel(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Returns the new option already hooked to this model, so callers can set its ID or add it
        /// to a SkuProduct. The image URL stays null when it is omitted.
        /// </summary>
        internal SkuOption AddOption(string name, string imageUrl = null)
        {
            var option = new SkuOption(this, name) { ImageUrl = imageUrl };
            Options.Add(option);
            return option;
        }
    }

    /// <summary>
    /// 规格值(如 红色), 挂在一个规格下
    /// </summary>
    public class SkuOption
    {
        public string ID { get; set; }
        public string Name { get; internal set; }
        public SkuModel HookedModel { get; internal set; }
        /// <summary>
        /// 规格值图片的源地址, 可为空
        /// </summary>
        internal string ImageUrl;

        internal SkuOption(SkuModel model, string name)
        {
            HookedModel = model;
            Name = name;
        }
    }

    /// <summary>
    /// 一个SKU: 每个规格各取一个规格值的组合
    /// </summary>
    public class SkuProduct
    {
        public float Price { get; private set; }
        public int Stock { get; private set; }
        public bool IsOnSale { get; internal set; }
        public string OuterID { get; internal set; }
        public ItemImage Image { get; set; }
        /// <summary>
        /// 按规格顺序, 每个规格一个规格值
        /// </summary>
        public List<SkuOption> HookedOptions { get; private set; } = new List<SkuOption>();
        /// <summary>
        /// SKU图片的源地址, 可为空; CreateAllImages 由它生成 Image
        /// </summary>
        internal string ImageUrl;

        /// <summary>
        /// Price and Stock are writable only through these setters. Neither setter checks its
        /// range, so a negative value is stored as given.
        /// </summary>
        public void SetPrice(float price)
        {
            Price = price;
        }

        public void SetStock(int stock)
        {
            Stock = stock;
        }
    }
}

// Base.Define 与 Logic.Common.Define 同名, 别名让 Logic 内的 Define 指向本类
global using Define = Logic.Common.Define;

namespace Logic.Common
{
    // 业务常量
    public static class Define
    {
        // 单个商品最多SKU数
        public const int MaxSkuCount = 600;

        // 品牌属性名 (源商品属性键, 也是拼多多属性名)
        public const string AttrBrand = "品牌";

        // 已在拼多多图床的图片地址片段 (小写)
        public static readonly string[] PddImageKeys = { "pddpic.com" };
    }
}

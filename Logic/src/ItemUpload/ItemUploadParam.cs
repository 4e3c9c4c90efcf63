/*
 * Holds every setting for one item-upload run as public fields with defaults. The fields are
 * grouped by stage: mall allotment, source analysis, title and description edits, category and
 * brand, price, stock, SKU options, pictures, and listing options. ItemUploader.Upload hands this
 * same instance to each ItemUploadTask it creates. It also reads ParalCount from it to size its
 * own pool.
 */
using System.Collections.Generic;

using Base;
using AppBase;
using AppBase.Common;
using AppBase.PlatCateDef;
using AppBase.ItemAnalyze;

using Logic.MallDef;
using Base.MTask;

namespace Logic.ItemUpload
{
    public class ItemUploadParam : CfgMulti<ItemUploadParam>
    {
        #region 指派、上传策略
        public int LastIndex = 0;

        public List<string> ConfigNames = new List<string>();

        /// <summary>
        /// This is the requested concurrency, but ItemUploader.Upload caps the pool at 2, so the
        /// default of 10 actually runs as 2 items at a time.
        /// </summary>
        public int ParalCount = 10;                     // 并发商品数
        public int LimitPerMall = 1000;                 // 每个商城限制上架个数
        public EMallAllot MallAllot = EMallAllot.Sequence; // 分配商城策略
        #endregion




        #region 商品分析参数
        public bool IgnoreWithinDays = true;
        public int WithinDaysCount = 30;

        public EAnalyzeMethod_PinDD AnalyzeMethod_PinDD = EAnalyzeMethod_PinDD.Browser;
        public EAnalyzeMethod_TaoBao AnalyzeMethod_TaoBao = EAnalyzeMethod_TaoBao.Browser;
        public EAnalyzeMethod_1688 AnalyzeMethod_1688 = EAnalyzeMethod_1688.KindWithHistoryAndPc;
        #endregion




        #region 标题、详情加工策略
        // 标题
        public bool UseCustomTitle = false;
        public string TitlePrefix = string.Empty;
        /// <summary>
        /// The word lists default to empty arrays rather than null.
        /// </summary>
        public string[] TitleRejectWords = new string[] {  };
        public bool CutLongTitle = true;
        public int TitleMinLength = 20;
        public string[] TitleFilterWords = new string[] { };

        // 详情
        public string[] DescIgnoreWords = new string[] { };
        #endregion




        #region 类目品牌选项加工策略
        // 类目
        public ECateMethod CateMethod = ECateMethod.AutoMatch;
        public string FixCateId = string.Empty;

        // 品牌
        public EBrandProc BrandProc = EBrandProc.IgnoreIfNotRequired;
        public string CustomBrand = string.Empty;

        public bool RandPropOption = true;     // 是否随机属性选项
        public bool UseDefaultProp = true;     // 是否采取生成的默认选项（无法匹配时）
        #endregion




        #region 价格加工策略
        /// <summary>
        /// With the defaults, a source price of 100 becomes 108. The random add then ranges over
        /// 0..0, so nothing is added to it.
        /// </summary>
        public float PriceMulti = 1.08f;            // 价格倍率, 原价 * 倍率
        public float PriceAddMin = 0;               // 随机起点(添加在生成价格后)
        public float PriceAddMax = 0;               // 随机终点(添加在生成价格后)

        public float SinglePriceAdd = 1;            // 只有一条时价格上浮delta；0为禁用
        public bool PriceIntPart = false;           // 只生成整数价格（利于谋取利益

        /// <summary>
        /// With the default of 36, a postage of 50 is counted as 36.
        /// </summary>
        public float MaxPostage = 36f;              // 折算最高邮费，高出此邮费将截断
        public EPostageProc PostageProc = EPostageProc.AddtoPrice; // 邮费处理策略
        #endregion




        #region 库存加工策略
        /// <summary>
        /// This is a percentage, not a fraction. At 98, a unit price of 10 gives a two-piece price
        /// of 10 × 2 × 0.98 = 19.6.
        /// </summary>
        public int TwoPieceDiscount = 98;           // 几折销售促进两件购买，“98”计算则 x 2 * 0.98
        /// <summary>
        /// With the defaults, a SKU stock of 250 becomes 100, and a stock of 3 becomes 0.
        /// </summary>
        public int MaxStockForSku = 100;            // 单个Sku最大库存，超过此库存将截断
        public int MinStockToZero = 5;              // 库存低于此值将设置为0
        public int BuyLimit = 0;
        public int OrderLimit = 0;
        #endregion




        #region Sku选项加工策略

        // Sku选项过滤
        public string[] SkuOptionFilterWords = new string[] { };

        // 是否禁用便宜的Sku
        public bool DisableCheapSku = true;

        /// <summary>
        /// The comparison is "below", so at 5 a SKU priced 4.5 counts as cheap but one priced
        /// exactly 5 does not.
        /// </summary>
        public float CheapSkuPrice = 5f;            // 当Sku价格低于此值时被界定为便宜，0则禁用。是否应该禁用、应对是否会禁用预先加工。

        #endregion




        #region 图片加工策略
        public bool UseDirectPicLink = false;

        // 主图
        public bool RemoveFirstGallery = false;
        public bool FillGalleryCountWithOther = true;
        public int FillGalleryCount = 10;
        public bool RandGallerySequence = true;

        public bool FilterGalleryCount = false;
        public int MinGalleryCount = 8;

        // 详情
        public bool RemoveFirstDetail = false;
        public bool RemoveLastDetail = true;
        #endregion






        #region 上架相关选项
        public int GroupCount = 2;
        public bool UploadToDraft = false;


        public bool FruitClaim = false;
        public bool PunishTen = true;
        public bool RefundInWeek = true;

        public bool IsPresale = false;
        public long PresaleStamp = 0;

        public ESendTimeProc SendTimeProc = ESendTimeProc.None;
        #endregion
    }
}

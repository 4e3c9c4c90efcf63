namespace Metro.Common
{
    /// <summary>
    /// Field keys for shop, product, order, after-sales and help-ticket records. Each value is a
    /// const, so it is copied into every calling assembly at build time, and changing one means
    /// rebuilding those assemblies. Values don't always follow member names: Order_BuyerNick is
    /// "order_AddrName", Order_AfterCreate is "order_afterUpdate", Order_PaiDanSN is
    /// "order_prevSN", and Order_After is "after_sn" without the order_ prefix. Casing also varies,
    /// as in "order_sn" against "order_ConfirmTime". Keep each string exactly as written.
    /// </summary>
    public static class GenProp
    {
        /// <summary>
        /// 连接数据库的记录
        /// </summary>
        public const string Com_Name = "com_name";

        /// <summary>
        /// java连接ERP的参数
        /// </summary>
        public const string Com_Edit = "com_edit";

        /// <summary>
        /// 商城或客户名
        /// </summary>
        public const string Mall_Name = "mall_name";

        /// <summary>
        /// 某商城登录后的状态
        /// </summary>
        public const string Mall_LoginStatus = "mall_status";

        /// <summary>
        /// 某商城授权的Item
        /// </summary>
        public const string Mall_AuthItem = "mall_authItem";

        /// <summary>
        /// 某商城授权的Order
        /// </summary>
        public const string Mall_AuthOrder = "mall_authOrder";

        /// <summary>
        /// 访客数
        /// </summary>
        public const string Item_Visit = "item_visit";

        /// <summary>
        /// 浏览量
        /// </summary>
        public const string Item_View = "item_view";

        /// <summary>
        /// Item状态，上架或下架
        /// </summary>
        public const string Item_Status = "item_status";

        /// <summary>
        /// 淘宝返回的产品ID
        /// </summary>
        public const string Item_SrcId = "item_srcId";

        /// <summary>
        /// Item唯一ID
        /// </summary>
        public const string Item_Id = "item_id";

        /// <summary>
        /// Item标题，淘宝上的名称
        /// </summary>
        public const string Item_Title = "item_title";

        /// <summary>
        /// Item价格，单位：元
        /// </summary>
        public const string Item_Price = "item_price";

        /// <summary>
        /// Order and after-sales keys start here. Most carry the lower-case order_ prefix. The
        /// WorkerOrder keys at the end instead repeat the member name verbatim, casing included.
        /// </summary>
        public const string Order_Mall = "order_mall";

        /// <summary>
        /// 图片
        /// </summary>
        public const string Order_Image = "order_image";

        /// <summary>
        /// 订单号
        /// </summary>
        public const string Order_SN = "order_sn";

        /// <summary>
        /// 确认订单时间
        /// </summary>
        public const string Order_ConfirmTime = "order_ConfirmTime";

        /// <summary>
        /// 快递信息
        /// </summary>
        public const string Order_Exp = "order_Express";

        /// <summary>
        /// 售后单号
        /// </summary>
        public const string Order_After = "after_sn";

        /// <summary>
        /// 买家留言
        /// </summary>
        public const string Order_BuyerMsg = "order_BuyerMsg";

        /// <summary>
        /// 备注
        /// </summary>
        public const string Order_Remarks = "order_Remarks";

        /// <summary>
        /// 买家昵称
        /// </summary>
        public const string Order_BuyerNick = "order_AddrName";

        /// <summary>
        /// 手机号
        /// </summary>
        public const string Order_Mobile = "order_Mobile";

        /// <summary>
        /// 型号
        /// </summary>
        public const string Order_SkuModel = "order_skuModel";

        /// <summary>
        /// 退换原因
        /// </summary>
        public const string Order_AfterReason = "order_afterReason";

        /// <summary>
        /// 退换货描述
        /// </summary>
        public const string Order_AfterBuyerMsg = "order_afterRemarks";

        /// <summary>
        /// 售后创建时间
        /// </summary>
        public const string Order_AfterCreate = "order_afterUpdate";

        /// <summary>
        /// 售后过期时间
        /// </summary>
        public const string Order_AfterExpire = "order_afterExpire";

        /// <summary>
        /// 操作状态（0-无操作或操作过，1-订单添加供应商，2-发货，3-完成）
        /// </summary>
        public const string Order_OperStatus = "order_OperStatus";

        /// <summary>
        /// 内部备注
        /// </summary>
        public const string Order_CustomRemarks = "order_CustomRemarks";

        /// <summary>
        /// 平台类型（“tb”，“pdd”，“jd”）
        /// </summary>
        public const string Order_BuyerPlat = "order_plat";

        /// <summary>
        /// 可用买家单号列表
        /// </summary>
        public const string Order_Buyer = "order_Buyer";

        /// <summary>
        /// 拍单记录SN
        /// </summary>
        public const string Order_PaiDanSN = "order_prevSN";

        /// <summary>
        /// 拍单完成时间，取支付时间
        /// </summary>
        public const string Order_PaiDanTime = "order_PaiDanTime";

        /// <summary>
        /// 拍单付款金额，取实付款
        /// </summary>
        public const string Order_PaiDanPrice = "order_PaiDanPrice";

        /// <summary>
        /// 拍单状态, 10/拍单中，20/审核中，30/拍单完成
        /// </summary>
        public const string Order_PaiDanStatus = "order_PaiDanStatus";

        /// <summary>
        /// 帮助单ID
        /// </summary>
        public const string WorkerOrder_ID = "WorkerOrder_ID";

        /// <summary>
        /// 帮助单状态
        /// </summary>
        public const string WorkerOrder_State = "WorkerOrder_State";

        /// <summary>
        /// 问题原因
        /// </summary>
        public const string WorkerOrder_Question = "WorkerOrder_Question";
    }
}

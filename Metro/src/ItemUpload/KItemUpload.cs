/*
 * Drives the bulk item-upload screen: it loads and saves an ItemUploadParam config, stored under
 * CfgName, into the settings panels, fills the pending grid from pasted 1688 links, and runs an
 * ItemUploader over the rows the user selected. Start writes the on-screen settings into the
 * config before reading it back for the uploader. The uploader's callbacks find pending rows by
 * each UploadInfo's Guid and update the title, shop, category or last column. A succeeded item
 * moves from the pending grid to the success grid, while a failed item stays with its error
 * message. Combo-box indexes are cast straight to enum values, so the item order in the Load
 * handler must match those enums.
 */
#region Using directives

using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

using AppBase;
using AppBase.Common;
using Logic.MallDef;
using Logic.ItemUpload;
using AppUI;
using AppUI.Common;
using AppUI.CtrlExt;
using Metro.Common;
using AppUI.CtrlExt.DataGrid;
using AppBase.ItemAnalyze;
using Base.MTask;
using AppBase.PlatCateDef;
using Base;
using Logic.Common;

#endregion

namespace Metro.ItemUpload
{
    public partial class KItemUpload : KStyleThree
    {
        /// <summary>
        /// Set by each constructor call, so it refers to the most recently created form.
        /// </summary>
        public static KItemUpload Instance { get; private set; }

        /// <summary>
        /// Key under which CfgMulti stores this screen's settings; LoadConfig, SaveConfig and Start
        /// must all use the same name.
        /// </summary>
        string CfgName = "default";

        /// <summary>
        /// Category picked through KChoseCate. SaveConfig stores its Id as FixCateId, and it is
        /// null when nothing is chosen.
        /// </summary>
        PlatCate ChosedCate = null;
        /// <summary>
        /// The current run. It is null until the first Start, which refuses a new run while this
        /// one is unfinished; Stop also uses it.
        /// </summary>
        ItemUploader ItemUploader = null;

        public KItemUpload()
        {
            Instance = this;

            InitializeComponent();

            #region 上货列表
            // The designer code gives the delete and clear buttons no Click handlers; they are
            // handed to the grid here.
            dg_List.InitializeDGV(true, 25);
            dg_List.BindTabTitle(tabPage1, "上货列表");
            dg_List.BindTsbButtons(tsb_Delete, tsb_Clean);
            dg_List.RegisterOnClickContent(OnClickListContent);

            // Column order matters. The first three columns receive the three values
            // AttachUploadInfo passes, and the property names item_title, mall_name and com_name
            // are what the uploader callbacks look up with GetCellByProp.
            dg_List.NewColumn("商品ID", 120);
            dg_List.NewColumn("商品标题", 400, "item_title");
            dg_List.NewColumn("编辑", 65).DefaultCellStyle.ForeColor = Color.Blue;
            dg_List.NewColumn("店铺名称", 130, "mall_name");
            dg_List.NewColumn("匹配类目", 150, "com_name");
            // Progress and error text are written through GetCellByIndex(-1), so this column is
            // expected to stay last; Fill lets it take the remaining width.
            dg_List.NewColumn("上货进度", 380).AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            #endregion

            #region 成功列表
            dg_SuccessList.InitializeDGV(true, 25);
            dg_SuccessList.BindTabTitle(tabPage2, "成功列表");
            dg_SuccessList.BindTsbButtons(tsb_DeleteSuccess, tsb_CleanSuccess, tsb_ExportSuccess, "成功列表");

            // These six columns take, in order, the six values AttachUploadSuccess passes to
            // NewRow.
            dg_SuccessList.NewColumn("上家ID", 120);
            dg_SuccessList.NewColumn("商品ID", 120);
            dg_SuccessList.NewColumn("商品标题", 400);
            dg_SuccessList.NewColumn("店铺名称", 130);
            dg_SuccessList.NewColumn("匹配类目", 130);
            dg_SuccessList.NewColumn("最低团购价", 90);
            #endregion
        }

        private void KItemUpload_Load(object sender, EventArgs e)
        {
            // Index order must follow EMallAllot, because LoadConfig and SaveConfig cast
            // SelectedIndex to and from that enum.
            cbo_MallAllot.Items.Add("店铺轮流");
            cbo_MallAllot.Items.Add("店铺循环");
            cbo_MallAllot.Items.Add("随机分配");
            cbo_MallAllot.Items.Add("每个店铺");

            cbo_CateMethod.Items.Add("自动匹配");
            cbo_CateMethod.Items.Add("使用上家类目");
            cbo_CateMethod.Items.Add("指定类目");

            cbo_BrandProc.Items.Add("使用上家品牌");
            cbo_BrandProc.Items.Add("如非必填则跳过");
            cbo_BrandProc.Items.Add("强制跳过");
            cbo_BrandProc.Items.Add("随机选择");
            cbo_BrandProc.Items.Add("自定义品牌");

            cbo_PostageProc.Items.Add("不管邮费直接上");
            cbo_PostageProc.Items.Add("不包邮的商品不上");
            cbo_PostageProc.Items.Add("邮费叠加到商品");

            cbo_SendTimeProc.Items.Add("不管发货时间直接上");
            cbo_SendTimeProc.Items.Add("超过2天发货的不上");
            cbo_SendTimeProc.Items.Add("超过3天发货的不上");

            // The designer hides these three combos, but they are still bound, loaded and saved
            // like the visible settings.
            cbo_Analyze_PDD.BindAnalyzeMethod(EPlat.Pinduoduo);
            cbo_Analyze_TB.BindAnalyzeMethod(EPlat.Taobao);
            cbo_Analyze_1688.BindAnalyzeMethod(EPlat.Ali1688);

            // Runs after every combo is filled so the stored indexes can be selected. Setting the
            // category and brand combos also fires their SelectedIndexChanged handlers, which
            // enable the picker button or the custom brand box.
            LoadConfig();
        }

        void LoadConfig()
        {
            // Every control below is filled from this one config object, grouped by settings
            // panel.
            ItemUploadParam param = CfgMulti<ItemUploadParam>.GetConfigOf(CfgName);

            #region 通用
            txt_ParalCount.IntValue = param.ParalCount;
            txt_MaxCountPerMall.IntValue = param.LimitPerMall;
            cbo_MallAllot.SelectedIndex = (int)param.MallAllot;

            cb_IgnoreRepeat.Checked = param.IgnoreWithinDays;
            txt_IgnoreRepeat.IntValue = param.WithinDaysCount;
            #endregion

            #region 分析
            cbo_Analyze_PDD.SetSelectedIndex((int)param.AnalyzeMethod_PinDD);
            cbo_Analyze_TB.SetSelectedIndex((int)param.AnalyzeMethod_TaoBao);
            cbo_Analyze_1688.SetSelectedIndex((int)param.AnalyzeMethod_1688);
            #endregion

            #region 标题
            cb_UseCustomTitle.Checked = param.UseCustomTitle;
            rich_TitleRejectWords.InnerLines = param.TitleRejectWords;
            txt_TitlePrefix.Text = param.TitlePrefix;
            cb_CutLongTitle.Checked = param.CutLongTitle;
            txt_TitleMinLength.IntValue = param.TitleMinLength;
            rich_TitleFilterWords.InnerLines = param.TitleFilterWords;
            rich_DescIgnoreWords.InnerLines = param.DescIgnoreWords;
            #endregion

            #region 类目
            cbo_CateMethod.SetSelectedIndex((int)param.CateMethod);

            // If FixCateId is not found in the tree, ChosedCate becomes null and the button shows
            // no text. A later save then writes null back to FixCateId.
            ChosedCate = PinDDCateTree.Instance.GetCate(param.FixCateId);
            btn_ChoseCate.Text = ChosedCate?.BriefPath;

            cbo_BrandProc.SetSelectedIndex((int)param.BrandProc);
            txt_CustomBrand.Text = param.CustomBrand;
            cb_RandPropOption.Checked = param.RandPropOption;
            cb_UseDefaultProp.Checked = param.UseDefaultProp;
            #endregion

            #region 规格
            txt_PriceMulti.FloatValue = param.PriceMulti;
            txt_PriceAddMax.FloatValue = param.PriceAddMax;
            txt_PriceAddMin.FloatValue = param.PriceAddMin;
            txt_SinglePriceAdd.FloatValue = param.SinglePriceAdd;
            cb_PriceIntPart.Checked = param.PriceIntPart;
            txt_MaxPostage.FloatValue = param.MaxPostage;
            cbo_PostageProc.SetSelectedIndex((int)param.PostageProc);
            txt_TwoPieceDiscount.IntValue = param.TwoPieceDiscount;
            
            txt_MaxStockForSku.IntValue = param.MaxStockForSku;
            txt_MinStockToZero.IntValue = param.MinStockToZero;
            txt_BuyLimit.IntValue = param.BuyLimit;
            txt_OrderLimit.IntValue = param.OrderLimit;
            rich_SkuOptionFilterWords.InnerLines = param.SkuOptionFilterWords;
            cb_DisableCheapSku.Checked = param.DisableCheapSku;
            txt_CheapSkuPrice.FloatValue = param.CheapSkuPrice;
            #endregion

            #region 图片设置
            cb_UseSrcPicLink.Checked = param.UseDirectPicLink;
            cb_RemoveFirstGallery.Checked = param.RemoveFirstGallery;
            cb_FillGallery.Checked = param.FillGalleryCountWithOther;
            txt_FillGalleryCount.IntValue = param.FillGalleryCount;
            cb_RandomGallery.Checked = param.RandGallerySequence;
            cb_FilterGalleryCount.Checked = param.FilterGalleryCount;
            txt_MinGalleryCount.IntValue = param.MinGalleryCount;
            cb_RemoveFirstDetail.Checked = param.RemoveFirstDetail;
            cb_RemoveLastDetail.Checked = param.RemoveLastDetail;
            #endregion

            #region 其它设置
            txt_GroupCount.IntValue = param.GroupCount;
            cb_UploadToDrafts.Checked = param.UploadToDraft;
            cb_FruitClaim.Checked = param.FruitClaim;
            cb_PunishTen.Checked = param.PunishTen;
            cb_RefundInWeek.Checked = param.RefundInWeek;
            cb_Presale.Checked = param.IsPresale;
            // The stored stamp is converted with ToTime_S, the counterpart of the ToTimeStamp_S
            // call in SaveConfig.
            dt_PreSale.Value = param.PresaleStamp.ToTime_S();
            cbo_SendTimeProc.SelectedIndex = (int)param.SendTimeProc;
            #endregion
        }

        /// <summary>
        /// Mirrors LoadConfig field by field, so a new setting needs a line in both. tips is passed
        /// to SaveConfigOf; Start passes false so a run begins without that prompt.
        /// </summary>
        void SaveConfig(bool tips = true)
        {
            ItemUploadParam param = CfgMulti<ItemUploadParam>.GetConfigOf(CfgName);

            #region 通用
            param.ParalCount = txt_ParalCount.IntValue;
            param.LimitPerMall = txt_MaxCountPerMall.IntValue;
            param.MallAllot = (EMallAllot)cbo_MallAllot.SelectedIndex;

            param.IgnoreWithinDays = cb_IgnoreRepeat.Checked;
            param.WithinDaysCount = txt_IgnoreRepeat.IntValue;
            #endregion

            #region 分析
            param.AnalyzeMethod_PinDD = (EAnalyzeMethod_PinDD)cbo_Analyze_PDD.SelectedIndex;
            param.AnalyzeMethod_TaoBao = (EAnalyzeMethod_TaoBao)cbo_Analyze_TB.SelectedIndex;
            param.AnalyzeMethod_1688 = (EAnalyzeMethod_1688)cbo_Analyze_1688.SelectedIndex;
            #endregion

            #region 标题
            param.UseCustomTitle = cb_UseCustomTitle.Checked;
            param.TitleRejectWords = rich_TitleRejectWords.InnerLines;
            param.TitlePrefix = txt_TitlePrefix.Text;
            param.CutLongTitle = cb_CutLongTitle.Checked;
            param.TitleMinLength = txt_TitleMinLength.IntValue;
            param.TitleFilterWords = rich_TitleFilterWords.InnerLines;
            param.DescIgnoreWords = rich_DescIgnoreWords.InnerLines;
            #endregion

            #region 类目
            param.CateMethod = (ECateMethod)cbo_CateMethod.SelectedIndex;
            // Writes null when no category has been chosen.
            param.FixCateId = this.ChosedCate?.Id;
            param.BrandProc = (EBrandProc)cbo_BrandProc.SelectedIndex;
            param.CustomBrand = txt_CustomBrand.Text;
            param.RandPropOption = cb_RandPropOption.Checked;
            param.UseDefaultProp = cb_UseDefaultProp.Checked;
            #endregion

            #region 规格
            param.PriceMulti = txt_PriceMulti.FloatValue;
            param.PriceAddMax = txt_PriceAddMax.FloatValue;
            param.PriceAddMin = txt_PriceAddMin.FloatValue;
            param.SinglePriceAdd = txt_SinglePriceAdd.FloatValue;
            param.PriceIntPart = cb_PriceIntPart.Checked;
            param.MaxPostage = txt_MaxPostage.FloatValue;
            param.PostageProc = (EPostageProc)cbo_PostageProc.SelectedIndex;
            param.TwoPieceDiscount = txt_TwoPieceDiscount.IntValue;

            param.MaxStockForSku = txt_MaxStockForSku.IntValue;
            param.MinStockToZero = txt_MinStockToZero.IntValue;
            param.BuyLimit = txt_BuyLimit.IntValue;
            param.OrderLimit = txt_OrderLimit.IntValue;
            param.SkuOptionFilterWords = rich_SkuOptionFilterWords.InnerLines;
            param.DisableCheapSku = cb_DisableCheapSku.Checked;
            param.CheapSkuPrice = txt_CheapSkuPrice.FloatValue;
            #endregion

            #region 图片设置
            param.UseDirectPicLink = cb_UseSrcPicLink.Checked;
            param.RemoveFirstGallery = cb_RemoveFirstGallery.Checked;
            param.FillGalleryCountWithOther = cb_FillGallery.Checked;
            param.FillGalleryCount = txt_FillGalleryCount.IntValue;
            param.RandGallerySequence = cb_RandomGallery.Checked;
            param.FilterGalleryCount = cb_FilterGalleryCount.Checked;
            param.MinGalleryCount = txt_MinGalleryCount.IntValue;
            param.RemoveFirstDetail = cb_RemoveFirstDetail.Checked;
            param.RemoveLastDetail = cb_RemoveLastDetail.Checked;
            #endregion

            #region 其它设置
            param.GroupCount = txt_GroupCount.IntValue;
            param.UploadToDraft = cb_UploadToDrafts.Checked;
            param.FruitClaim = cb_FruitClaim.Checked;
            param.PunishTen = cb_PunishTen.Checked;
            param.RefundInWeek = cb_RefundInWeek.Checked;
            param.IsPresale = cb_Presale.Checked;
            param.PresaleStamp = dt_PreSale.Value.ToTimeStamp_S();
            param.SendTimeProc = (ESendTimeProc)cbo_SendTimeProc.SelectedIndex;
            #endregion

            // Persists the values written into the config above.
            CfgMulti<ItemUploadParam>.SaveConfigOf(CfgName, tips);
        }
        /// <summary>
        /// Opens a modeless category picker that reports its choice through OnChosedFixCate. The
        /// tree is bound after Show, and the current category is preselected only once the tree is
        /// bound.
        /// </summary>
        private void btn_ChoseCate_Click(object sender, EventArgs e)
        {
            KChoseCate frm = new KChoseCate();
            frm.AnalyzeMethod = Singleton<CateAgent>.Instance.AnalyzeCate;
            frm.OnChosedCate = OnChosedFixCate;
            frm.Show(this);

            frm.BindTree(PinDDCateTree.Instance);
            
            if(ChosedCate != null)
                frm.ChoseLeafId(ChosedCate.Id);
        }

        /// <summary>
        /// Changes only the in-memory choice and the button caption; the choice is persisted at the
        /// next SaveConfig.
        /// </summary>
        void OnChosedFixCate(PlatCate cate)
        {
            this.ChosedCate = cate;
            this.btn_ChoseCate.Text = ChosedCate?.BriefPath;
        }

        private void cbo_CateMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only "指定类目" uses the fixed category, so the picker button is enabled for it alone.
            // The items are added in KItemUpload_Load in the order of ECateMethod.
            btn_ChoseCate.Enabled = cbo_CateMethod.SelectedIndex == (int)ECateMethod.FixOne;
        }

        private void cbo_BrandProc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The custom brand text box is editable only for "自定义品牌". The items are added in
            // KItemUpload_Load in the order of EBrandProc.
            txt_CustomBrand.Enabled = cbo_BrandProc.SelectedIndex == (int)EBrandProc.Custom;
        }

        private void btn_SaveConfig_Click(object sender, EventArgs e)
        {
            this.SaveConfig();
        }

        /// <summary>
        /// Reads the text as CSV and takes the first column of each record as a link. Records that
        /// are not item links, or whose platform is not 1688, are skipped. Each kept record gets a
        /// fresh Guid and a new pending row.
        /// </summary>
        public async void ImportUploadData(string content)
        {
            var csv = new CsvReader(content, false);

            for(int i = 0; i < csv.RecordNumber; ++i)
            {
                var link = csv.GetString(i, 0);

                if (!PlatTool.IsItemLink(link))
                    continue;

                // The Guid is the row id that GetRowById uses in every uploader callback.
                var uploadInfo = new UploadInfo() { Guid = IDCreator.NextGuid };
                PlatTool.LinkToItem(link, ref uploadInfo.SrcPlat, ref uploadInfo.SrcId);

                if (uploadInfo.SrcPlat != EPlat.Ali1688)
                    continue;

                // An empty custom title leaves the title column blank until the user edits it or
                // the uploader reports a title.
                uploadInfo.CustomTitle = string.Empty;
                AttachUploadInfo(uploadInfo);

                // Yields to the UI at indexes 0, 1000, 2000 and so on, but only when that record
                // passed both filters, because continue skips this line. For example, with 2500
                // valid links the method awaits three times.
                if (i % 1000 == 0) await Task.Delay(1);
            }
        }

        /// <summary>
        /// With insert true the row goes through InsertRow instead of NewRow. Both paths fill the
        /// same first three columns.
        /// </summary>
        public DataGridViewRow AttachUploadInfo(UploadInfo info, bool insert = false)
        {
            if (insert)
            {
                // Each CellData pairs the text shown in the cell with a link.
                return this.dg_List.InsertRow(info,
                    new CellData(info.SrcBrief, info.SrcLink),
                    info.CustomTitle,
                    "编辑"
                    );
            }

            return this.dg_List.NewRow(info,                
                new CellData(info.SrcBrief, info.SrcLink),
                info.CustomTitle,
                "编辑"
                );
        }

        /// <summary>
        /// 编辑 opens KInput with the row's title; the input becomes the row's custom title.
        /// </summary>
        void OnClickListContent(DataGridView dg, DataGridViewCell cell)
        {
            // Clicks in any other column are ignored.
            if (cell.OwningColumn.HeaderText != "编辑") return;

            var frm = new KInput();
            frm.Text = "自定义标题";
            // The row's Tag is handed to the dialog so OnInputTitle receives the same UploadInfo
            // back.
            frm.UserData = cell.OwningRow.Tag;
            frm.InitTxt(cell.OwningRow.GetCellByProp("item_title").Value as string, "输入自定义标题");
            frm.OnInput = OnInputTitle;
            frm.Show(this);
        }

        void OnInputTitle(object userData, string title)
        {
            var info = userData as UploadInfo;
            // The custom title is stored on the UploadInfo even when its row no longer exists.
            info.CustomTitle = title;

            // The row may have been deleted while the dialog was open.
            var dr = dg_List.GetRow(info);
            if (null == dr) return;

            dr.GetCellByProp("item_title").Value = title;
        }

        /// <summary>
        /// Adds one success row. The shop display name and the category path are looked up at the
        /// moment the row is added.
        /// </summary>
        public DataGridViewRow AttachUploadSuccess(UploadSuccess success)
        {
            return this.dg_SuccessList.NewRow(success,
                new CellData(success.SrcBrief, success.SrcLink),
                new CellData(success.DestId, success.DestLink),
                success.Title,
                Singleton<MallMgr>.Instance.GetDisplayName(success.MallAcc),
                PinDDCateTree.Instance.GetBriefPath(success.LeafCatId),
                success.MinPrice
                );
        }

        /// <summary>
        /// The failed row stays in the pending grid, and its last column is overwritten with the
        /// error message. Unknown ids are ignored.
        /// </summary>
        public void AttachUploadFail(UploadFail fail)
        {
            var dr = dg_List.GetRowById(fail.UniqueId);
            if (null == dr) return;
            
            dr.GetCellByIndex(-1).Value = fail.ErrMsg;
        }

        /// <summary>
        /// Opens a modeless multi-line input prefilled with two example lines; the submitted text
        /// goes through OnInputLinks to ImportUploadData.
        /// </summary>
        private void tsb_Input_Click(object sender, EventArgs e)
        {
            var frm = new KInputRich();
            frm.txt_Input.Text = "https://detail.1688.com/offer/705747622293.html\r\nhttps://detail.1688.com/offer/618361002835.html";

            frm.OnInput = OnInputLinks;
            frm.Show(this);
        }

        void OnInputLinks(object userData, string links)
        {
            this.ImportUploadData(links);
        }

        /// <summary>
        /// Lets the user pick a CSV or text file and imports its contents the same way as pasted
        /// links.
        /// </summary>
        private void tsb_Import_Click(object sender, EventArgs e)
        {
            string content = KTool.ChoseFileAndReadText(EFilter.CsvTxt);
            this.ImportUploadData(content);
        }

        /// <summary>
        /// Refuses to start while the previous run is still going. It saves without a prompt, needs
        /// at least one selected available shop, and uploads only the selected pending rows.
        /// </summary>
        private void tsb_Start_Click(object sender, EventArgs e)
        {
            if (ItemUploader != null && !ItemUploader.IsFinished)
            {
                Displayer.Instance.MessageWarn("请等待当前任务结束");
                return;
            }

            this.SaveConfig(false);

            List<Mall> Malls = ctrl_MallList.GetSelectedAvalMalls();
            if (Malls.Count == 0) return;

            ItemUploadParam Params = CfgMulti<ItemUploadParam>.GetConfigOf(CfgName);
            List<UploadInfo> Items = dg_List.GetSelectedTags<UploadInfo>();

            // A new uploader is created for each run, so handlers attached to an earlier one stay
            // with that object.
            ItemUploader = new ItemUploader();
            // The first four are attached with +=; the three result callbacks are assigned, so
            // each replaces any earlier value.
            ItemUploader.OnPassedTime += OnPassedTime;
            ItemUploader.OnUpdateTitle += OnUpdateTitle;
            ItemUploader.OnChosedMall += OnChosedMall;
            ItemUploader.OnChosedCate += OnChosedCate;
            ItemUploader.OnUploadProgress = OnUploadProgress;
            ItemUploader.OnUploadSucceed = OnUploadSucceed;
            ItemUploader.OnUploadFailed = OnUploadFailed;
            ItemUploader.Upload(Malls, Params, Items);
        }

        private void tsb_Stop_Click(object sender, EventArgs e)
        {
            // Does nothing if no run was ever started.
            ItemUploader?.Stop();
        }

        private void OnPassedTime(TaskPool pool, int interval)
        {
        }

        /// <summary>
        /// Every row callback first looks up the row by Guid and returns if the row has been
        /// deleted meanwhile.
        /// </summary>
        void OnUpdateTitle(long guid, string title)
        {
            var dr = dg_List.GetRowById(guid);
            if (null == dr) return;

            dr.GetCellByProp("item_title").Value = title;
        }

        void OnChosedMall(long guid, Mall mall)
        {
            // A null shop leaves the shop column unchanged.
            if (null == mall) return;

            var dr = dg_List.GetRowById(guid);
            if (null == dr) return;

            dr.GetCellByProp("mall_name").Value = mall.DisplayName;
        }

        void OnChosedCate(long guid, PlatCate cate)
        {
            var dr = dg_List.GetRowById(guid);
            if (null == dr) return;

            // Shows the category the uploader matched for this item.
            dr.GetCellByProp("com_name").Value = cate.BriefPath;
        }

        void OnUploadProgress(long guid, string progress)
        {
            var dr = dg_List.GetRowById(guid);
            if (null == dr) return;

            // Overwrites the last column, the same cell a later failure message replaces.
            dr.GetCellByIndex(-1).Value = progress;
        }

        void OnUploadSucceed(long guid, UploadSuccess resp)
        {
            // The pending row is removed before the success row is added, so an item never appears
            // in both grids at once.
            dg_List.DeleteRowById(guid);

            AttachUploadSuccess(resp);
        }

        void OnUploadFailed(long guid, UploadFail resp)
        {
            // Failures are matched through the response's UniqueId rather than the guid argument.
            AttachUploadFail(resp);
        }
    }
}

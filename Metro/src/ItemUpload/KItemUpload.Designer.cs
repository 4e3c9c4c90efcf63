namespace Metro.ItemUpload
{
    partial class KItemUpload
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KItemUpload));
            this.xPanderPanelList1 = new BSE.Windows.Forms.XPanderPanelList();
            this.xPanderPanel1 = new BSE.Windows.Forms.XPanderPanel();
            this.txt_TwoPieceDiscount = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.label24 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.txt_IgnoreRepeat = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.txt_MaxPostage = new MaterialSkin.Controls.TextBoxFloat(this.components);
            this.cb_IgnoreRepeat = new MaterialSkin.Controls.MaterialCheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.cbo_MallAllot = new System.Windows.Forms.ComboBox();
            this.txt_PriceAddMax = new MaterialSkin.Controls.TextBoxFloat(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.txt_OrderLimit = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.txt_MaxCountPerMall = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.txt_BuyLimit = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.txt_ParalCount = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.txt_MinStockToZero = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.txt_MaxStockForSku = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txt_PriceMulti = new MaterialSkin.Controls.TextBoxFloat(this.components);
            this.cbo_PostageProc = new System.Windows.Forms.ComboBox();
            this.txt_PriceAddMin = new MaterialSkin.Controls.TextBoxFloat(this.components);
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cb_PriceIntPart = new MaterialSkin.Controls.MaterialCheckBox();
            this.txt_SinglePriceAdd = new MaterialSkin.Controls.TextBoxFloat(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.xPanderPanel2 = new BSE.Windows.Forms.XPanderPanel();
            this.cb_CutLongTitle = new MaterialSkin.Controls.MaterialCheckBox();
            this.cb_UseCustomTitle = new MaterialSkin.Controls.MaterialCheckBox();
            this.rich_TitleFilterWords = new MaterialSkin.Controls.RichTextImp();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_TitleMinLength = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.txt_TitlePrefix = new MaterialSkin.Controls.TextBoxString(this.components);
            this.rich_TitleRejectWords = new MaterialSkin.Controls.RichTextImp();
            this.label1 = new System.Windows.Forms.Label();
            this.xPanderPanel8 = new BSE.Windows.Forms.XPanderPanel();
            this.rich_DescIgnoreWords = new MaterialSkin.Controls.RichTextImp();
            this.xPanderPanel7 = new BSE.Windows.Forms.XPanderPanel();
            this.cb_UseDefaultProp = new MaterialSkin.Controls.MaterialCheckBox();
            this.cb_RandPropOption = new MaterialSkin.Controls.MaterialCheckBox();
            this.txt_CustomBrand = new MaterialSkin.Controls.TextBoxString(this.components);
            this.label31 = new System.Windows.Forms.Label();
            this.cbo_BrandProc = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.btn_ChoseCate = new MaterialSkin.Controls.MaterialButton();
            this.btn_SaveConfig = new MaterialSkin.Controls.MaterialButton();
            this.cbo_CateMethod = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.xPanderPanel4 = new BSE.Windows.Forms.XPanderPanel();
            this.label13 = new System.Windows.Forms.Label();
            this.txt_CheapSkuPrice = new MaterialSkin.Controls.TextBoxFloat(this.components);
            this.cb_DisableCheapSku = new MaterialSkin.Controls.MaterialCheckBox();
            this.rich_SkuOptionFilterWords = new MaterialSkin.Controls.RichTextImp();
            this.xPanderPanel5 = new BSE.Windows.Forms.XPanderPanel();
            this.label26 = new System.Windows.Forms.Label();
            this.txt_FillGalleryCount = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.txt_MinGalleryCount = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.label22 = new System.Windows.Forms.Label();
            this.cb_UseSrcPicLink = new MaterialSkin.Controls.MaterialCheckBox();
            this.cb_FilterGalleryCount = new MaterialSkin.Controls.MaterialCheckBox();
            this.cb_FillGallery = new MaterialSkin.Controls.MaterialCheckBox();
            this.cb_RandomGallery = new MaterialSkin.Controls.MaterialCheckBox();
            this.cb_RemoveLastDetail = new MaterialSkin.Controls.MaterialCheckBox();
            this.cb_RemoveFirstDetail = new MaterialSkin.Controls.MaterialCheckBox();
            this.cb_RemoveFirstGallery = new MaterialSkin.Controls.MaterialCheckBox();
            this.xPanderPanel6 = new BSE.Windows.Forms.XPanderPanel();
            this.cbo_SendTimeProc = new System.Windows.Forms.ComboBox();
            this.dt_PreSale = new System.Windows.Forms.DateTimePicker();
            this.cb_Presale = new MaterialSkin.Controls.MaterialCheckBox();
            this.cb_RefundInWeek = new MaterialSkin.Controls.MaterialCheckBox();
            this.cb_PunishTen = new MaterialSkin.Controls.MaterialCheckBox();
            this.cb_FruitClaim = new MaterialSkin.Controls.MaterialCheckBox();
            this.txt_GroupCount = new MaterialSkin.Controls.TextBoxInt(this.components);
            this.label17 = new System.Windows.Forms.Label();
            this.cb_UploadToDrafts = new MaterialSkin.Controls.MaterialCheckBox();
            this.cbo_Analyze_1688 = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cbo_Analyze_TB = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cbo_Analyze_PDD = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dg_List = new System.Windows.Forms.DataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsb_Input = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_Start = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_Stop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_Delete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_Clean = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsl_Info = new System.Windows.Forms.ToolStripLabel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dg_SuccessList = new System.Windows.Forms.DataGridView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsb_DeleteSuccess = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_CleanSuccess = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_ExportSuccess = new System.Windows.Forms.ToolStripButton();
            this.ctrl_MallList = new Metro.Common.CMallList();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.xPanderPanelList1.SuspendLayout();
            this.xPanderPanel1.SuspendLayout();
            this.xPanderPanel2.SuspendLayout();
            this.xPanderPanel8.SuspendLayout();
            this.xPanderPanel7.SuspendLayout();
            this.xPanderPanel4.SuspendLayout();
            this.xPanderPanel5.SuspendLayout();
            this.xPanderPanel6.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_List)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_SuccessList)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbo_Analyze_1688);
            this.panel1.Controls.Add(this.ctrl_MallList);
            this.panel1.Controls.Add(this.label20);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.cbo_Analyze_PDD);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.cbo_Analyze_TB);
            this.panel1.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.panel1.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.panel1.CustomColors.CaptionExpandIcon = System.Drawing.Color.SaddleBrown;
            this.panel1.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.panel1.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.panel1.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.panel1.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.panel1.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.panel1.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.panel1.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.panel1.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.panel1.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.panel1.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.panel1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.panel1.PanelStyle = BSE.Windows.Forms.PanelStyle.Default;
            this.panel1.ShowCaptionbar = false;
            this.panel1.Size = new System.Drawing.Size(380, 732);
            this.panel1.Text = "店铺列表";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.xPanderPanelList1);
            this.panel2.Controls.Add(this.btn_SaveConfig);
            this.panel2.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.panel2.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.panel2.CustomColors.CaptionExpandIcon = System.Drawing.Color.SaddleBrown;
            this.panel2.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.panel2.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.panel2.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.panel2.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.panel2.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.panel2.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.panel2.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.panel2.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.panel2.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.panel2.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.panel2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.panel2.Location = new System.Drawing.Point(380, 0);
            this.panel2.PanelStyle = BSE.Windows.Forms.PanelStyle.Default;
            this.panel2.Size = new System.Drawing.Size(250, 732);
            this.panel2.Text = "上货配置";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tabControl1);
            this.panel3.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.panel3.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.panel3.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.panel3.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.panel3.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.panel3.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.panel3.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.panel3.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.panel3.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.panel3.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.panel3.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.panel3.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.panel3.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.panel3.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.panel3.Location = new System.Drawing.Point(630, 0);
            this.panel3.PanelStyle = BSE.Windows.Forms.PanelStyle.Default;
            this.panel3.ShowCaptionbar = false;
            this.panel3.Size = new System.Drawing.Size(530, 732);
            // 
            // xPanderPanelList1
            // 
            this.xPanderPanelList1.BackColor = System.Drawing.Color.White;
            this.xPanderPanelList1.CaptionHeight = 22;
            this.xPanderPanelList1.CaptionStyle = BSE.Windows.Forms.CaptionStyle.Flat;
            this.xPanderPanelList1.Controls.Add(this.xPanderPanel1);
            this.xPanderPanelList1.Controls.Add(this.xPanderPanel2);
            this.xPanderPanelList1.Controls.Add(this.xPanderPanel8);
            this.xPanderPanelList1.Controls.Add(this.xPanderPanel7);
            this.xPanderPanelList1.Controls.Add(this.xPanderPanel4);
            this.xPanderPanelList1.Controls.Add(this.xPanderPanel5);
            this.xPanderPanelList1.Controls.Add(this.xPanderPanel6);
            this.xPanderPanelList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xPanderPanelList1.GradientBackground = System.Drawing.Color.White;
            this.xPanderPanelList1.Location = new System.Drawing.Point(0, 25);
            this.xPanderPanelList1.Name = "xPanderPanelList1";
            this.xPanderPanelList1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.xPanderPanelList1.PanelColors = null;
            this.xPanderPanelList1.ShowExpandIcon = true;
            this.xPanderPanelList1.Size = new System.Drawing.Size(250, 706);
            this.xPanderPanelList1.TabIndex = 0;
            this.xPanderPanelList1.Text = "xPanderPanelList1";
            // 
            // xPanderPanel1
            // 
            this.xPanderPanel1.CaptionFont = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Bold);
            this.xPanderPanel1.CaptionHeight = 22;
            this.xPanderPanel1.Controls.Add(this.txt_TwoPieceDiscount);
            this.xPanderPanel1.Controls.Add(this.label24);
            this.xPanderPanel1.Controls.Add(this.label32);
            this.xPanderPanel1.Controls.Add(this.label18);
            this.xPanderPanel1.Controls.Add(this.label25);
            this.xPanderPanel1.Controls.Add(this.txt_IgnoreRepeat);
            this.xPanderPanel1.Controls.Add(this.txt_MaxPostage);
            this.xPanderPanel1.Controls.Add(this.cb_IgnoreRepeat);
            this.xPanderPanel1.Controls.Add(this.label23);
            this.xPanderPanel1.Controls.Add(this.label21);
            this.xPanderPanel1.Controls.Add(this.cbo_MallAllot);
            this.xPanderPanel1.Controls.Add(this.txt_PriceAddMax);
            this.xPanderPanel1.Controls.Add(this.label6);
            this.xPanderPanel1.Controls.Add(this.txt_OrderLimit);
            this.xPanderPanel1.Controls.Add(this.txt_MaxCountPerMall);
            this.xPanderPanel1.Controls.Add(this.txt_BuyLimit);
            this.xPanderPanel1.Controls.Add(this.txt_ParalCount);
            this.xPanderPanel1.Controls.Add(this.txt_MinStockToZero);
            this.xPanderPanel1.Controls.Add(this.label3);
            this.xPanderPanel1.Controls.Add(this.txt_MaxStockForSku);
            this.xPanderPanel1.Controls.Add(this.label2);
            this.xPanderPanel1.Controls.Add(this.label30);
            this.xPanderPanel1.Controls.Add(this.label10);
            this.xPanderPanel1.Controls.Add(this.label29);
            this.xPanderPanel1.Controls.Add(this.label9);
            this.xPanderPanel1.Controls.Add(this.label19);
            this.xPanderPanel1.Controls.Add(this.label8);
            this.xPanderPanel1.Controls.Add(this.label14);
            this.xPanderPanel1.Controls.Add(this.txt_PriceMulti);
            this.xPanderPanel1.Controls.Add(this.cbo_PostageProc);
            this.xPanderPanel1.Controls.Add(this.txt_PriceAddMin);
            this.xPanderPanel1.Controls.Add(this.label12);
            this.xPanderPanel1.Controls.Add(this.label11);
            this.xPanderPanel1.Controls.Add(this.cb_PriceIntPart);
            this.xPanderPanel1.Controls.Add(this.txt_SinglePriceAdd);
            this.xPanderPanel1.Controls.Add(this.label7);
            this.xPanderPanel1.CustomColors.BackColor = System.Drawing.SystemColors.Control;
            this.xPanderPanel1.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.xPanderPanel1.CustomColors.CaptionCheckedGradientBegin = System.Drawing.Color.Empty;
            this.xPanderPanel1.CustomColors.CaptionCheckedGradientEnd = System.Drawing.Color.Empty;
            this.xPanderPanel1.CustomColors.CaptionCheckedGradientMiddle = System.Drawing.Color.Empty;
            this.xPanderPanel1.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel1.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel1.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel1.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.xPanderPanel1.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel1.CustomColors.CaptionPressedGradientBegin = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel1.CustomColors.CaptionPressedGradientEnd = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel1.CustomColors.CaptionPressedGradientMiddle = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel1.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel1.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel1.CustomColors.CaptionSelectedGradientMiddle = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel1.CustomColors.CaptionSelectedText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel1.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel1.CustomColors.FlatCaptionGradientBegin = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel1.CustomColors.FlatCaptionGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel1.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.xPanderPanel1.Expand = true;
            this.xPanderPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel1.Image = null;
            this.xPanderPanel1.Name = "xPanderPanel1";
            this.xPanderPanel1.Size = new System.Drawing.Size(250, 573);
            this.xPanderPanel1.TabIndex = 0;
            this.xPanderPanel1.Text = "基本设置";
            this.xPanderPanel1.ToolTipTextCloseIcon = null;
            this.xPanderPanel1.ToolTipTextExpandIconPanelCollapsed = null;
            this.xPanderPanel1.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // txt_TwoPieceDiscount
            // 
            this.txt_TwoPieceDiscount.IntValue = 0;
            this.txt_TwoPieceDiscount.Location = new System.Drawing.Point(163, 388);
            this.txt_TwoPieceDiscount.Name = "txt_TwoPieceDiscount";
            this.txt_TwoPieceDiscount.Size = new System.Drawing.Size(65, 23);
            this.txt_TwoPieceDiscount.TabIndex = 358;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label24.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label24.Location = new System.Drawing.Point(17, 391);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(56, 17);
            this.label24.TabIndex = 357;
            this.label24.Text = "两件折扣";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.ForeColor = System.Drawing.Color.Red;
            this.label32.Location = new System.Drawing.Point(24, 328);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(176, 17);
            this.label32.TabIndex = 356;
            this.label32.Text = "最终价格会被限制在1.08倍以内";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(132, 48);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(92, 17);
            this.label18.TabIndex = 17;
            this.label18.Text = "天内上过的商品";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label25.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label25.Location = new System.Drawing.Point(138, 198);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(80, 17);
            this.label25.TabIndex = 355;
            this.label25.Text = "元的商品不上";
            // 
            // txt_IgnoreRepeat
            // 
            this.txt_IgnoreRepeat.IntValue = 0;
            this.txt_IgnoreRepeat.Location = new System.Drawing.Point(69, 45);
            this.txt_IgnoreRepeat.Name = "txt_IgnoreRepeat";
            this.txt_IgnoreRepeat.Size = new System.Drawing.Size(54, 23);
            this.txt_IgnoreRepeat.TabIndex = 16;
            // 
            // txt_MaxPostage
            // 
            this.txt_MaxPostage.FloatValue = 0F;
            this.txt_MaxPostage.Location = new System.Drawing.Point(83, 195);
            this.txt_MaxPostage.Name = "txt_MaxPostage";
            this.txt_MaxPostage.Size = new System.Drawing.Size(50, 23);
            this.txt_MaxPostage.TabIndex = 354;
            this.txt_MaxPostage.Text = "0";
            // 
            // cb_IgnoreRepeat
            // 
            this.cb_IgnoreRepeat.AutoSize = true;
            this.cb_IgnoreRepeat.BackColor = System.Drawing.Color.Transparent;
            this.cb_IgnoreRepeat.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_IgnoreRepeat.Location = new System.Drawing.Point(15, 46);
            this.cb_IgnoreRepeat.Name = "cb_IgnoreRepeat";
            this.cb_IgnoreRepeat.ShowBlueCheckBox = true;
            this.cb_IgnoreRepeat.Size = new System.Drawing.Size(51, 21);
            this.cb_IgnoreRepeat.TabIndex = 15;
            this.cb_IgnoreRepeat.Text = "不上";
            this.cb_IgnoreRepeat.UseVisualStyleBackColor = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(17, 198);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(56, 17);
            this.label23.TabIndex = 353;
            this.label23.Text = "邮费超过";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(170, 266);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(17, 17);
            this.label21.TabIndex = 352;
            this.label21.Text = "~";
            // 
            // cbo_MallAllot
            // 
            this.cbo_MallAllot.FormattingEnabled = true;
            this.cbo_MallAllot.Location = new System.Drawing.Point(122, 128);
            this.cbo_MallAllot.Name = "cbo_MallAllot";
            this.cbo_MallAllot.Size = new System.Drawing.Size(100, 25);
            this.cbo_MallAllot.TabIndex = 9;
            // 
            // txt_PriceAddMax
            // 
            this.txt_PriceAddMax.FloatValue = 0F;
            this.txt_PriceAddMax.Location = new System.Drawing.Point(188, 263);
            this.txt_PriceAddMax.Name = "txt_PriceAddMax";
            this.txt_PriceAddMax.Size = new System.Drawing.Size(35, 23);
            this.txt_PriceAddMax.TabIndex = 351;
            this.txt_PriceAddMax.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 132);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 17);
            this.label6.TabIndex = 8;
            this.label6.Text = "商品分配方式";
            // 
            // txt_OrderLimit
            // 
            this.txt_OrderLimit.IntValue = 0;
            this.txt_OrderLimit.Location = new System.Drawing.Point(163, 500);
            this.txt_OrderLimit.Name = "txt_OrderLimit";
            this.txt_OrderLimit.Size = new System.Drawing.Size(65, 23);
            this.txt_OrderLimit.TabIndex = 350;
            // 
            // txt_MaxCountPerMall
            // 
            this.txt_MaxCountPerMall.IntValue = 0;
            this.txt_MaxCountPerMall.Location = new System.Drawing.Point(122, 102);
            this.txt_MaxCountPerMall.Name = "txt_MaxCountPerMall";
            this.txt_MaxCountPerMall.Size = new System.Drawing.Size(100, 23);
            this.txt_MaxCountPerMall.TabIndex = 7;
            // 
            // txt_BuyLimit
            // 
            this.txt_BuyLimit.IntValue = 0;
            this.txt_BuyLimit.Location = new System.Drawing.Point(163, 475);
            this.txt_BuyLimit.Name = "txt_BuyLimit";
            this.txt_BuyLimit.Size = new System.Drawing.Size(65, 23);
            this.txt_BuyLimit.TabIndex = 349;
            // 
            // txt_ParalCount
            // 
            this.txt_ParalCount.IntValue = 0;
            this.txt_ParalCount.Location = new System.Drawing.Point(122, 75);
            this.txt_ParalCount.Name = "txt_ParalCount";
            this.txt_ParalCount.Size = new System.Drawing.Size(100, 23);
            this.txt_ParalCount.TabIndex = 6;
            // 
            // txt_MinStockToZero
            // 
            this.txt_MinStockToZero.IntValue = 0;
            this.txt_MinStockToZero.Location = new System.Drawing.Point(163, 449);
            this.txt_MinStockToZero.Name = "txt_MinStockToZero";
            this.txt_MinStockToZero.Size = new System.Drawing.Size(65, 23);
            this.txt_MinStockToZero.TabIndex = 348;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 17);
            this.label3.TabIndex = 5;
            this.label3.Text = "上货线程数";
            // 
            // txt_MaxStockForSku
            // 
            this.txt_MaxStockForSku.IntValue = 0;
            this.txt_MaxStockForSku.Location = new System.Drawing.Point(163, 423);
            this.txt_MaxStockForSku.Name = "txt_MaxStockForSku";
            this.txt_MaxStockForSku.Size = new System.Drawing.Size(65, 23);
            this.txt_MaxStockForSku.TabIndex = 347;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 106);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "单店铺最大数量";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label30.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label30.Location = new System.Drawing.Point(17, 503);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(56, 17);
            this.label30.TabIndex = 346;
            this.label30.Text = "单次限量";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(22, 297);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(104, 17);
            this.label10.TabIndex = 333;
            this.label10.Text = "单卖价比团购价高";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label29.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label29.Location = new System.Drawing.Point(17, 478);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(56, 17);
            this.label29.TabIndex = 345;
            this.label29.Text = "限购次数";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Location = new System.Drawing.Point(14, 266);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(44, 17);
            this.label9.TabIndex = 332;
            this.label9.Text = "团购价";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label19.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label19.Location = new System.Drawing.Point(17, 451);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(116, 17);
            this.label19.TabIndex = 344;
            this.label19.Text = "库存不足的SKU禁售";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(183, 297);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(20, 17);
            this.label8.TabIndex = 334;
            this.label8.Text = "元";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label14.Location = new System.Drawing.Point(17, 426);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(116, 17);
            this.label14.TabIndex = 343;
            this.label14.Text = "SKU最大库存数上限";
            // 
            // txt_PriceMulti
            // 
            this.txt_PriceMulti.FloatValue = 0F;
            this.txt_PriceMulti.Location = new System.Drawing.Point(59, 263);
            this.txt_PriceMulti.Name = "txt_PriceMulti";
            this.txt_PriceMulti.Size = new System.Drawing.Size(35, 23);
            this.txt_PriceMulti.TabIndex = 335;
            this.txt_PriceMulti.Text = "0";
            // 
            // cbo_PostageProc
            // 
            this.cbo_PostageProc.FormattingEnabled = true;
            this.cbo_PostageProc.Location = new System.Drawing.Point(83, 224);
            this.cbo_PostageProc.Name = "cbo_PostageProc";
            this.cbo_PostageProc.Size = new System.Drawing.Size(145, 25);
            this.cbo_PostageProc.TabIndex = 342;
            // 
            // txt_PriceAddMin
            // 
            this.txt_PriceAddMin.FloatValue = 0F;
            this.txt_PriceAddMin.Location = new System.Drawing.Point(135, 263);
            this.txt_PriceAddMin.Name = "txt_PriceAddMin";
            this.txt_PriceAddMin.Size = new System.Drawing.Size(35, 23);
            this.txt_PriceAddMin.TabIndex = 336;
            this.txt_PriceAddMin.Text = "0";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(17, 227);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 17);
            this.label12.TabIndex = 341;
            this.label12.Text = "邮费处理";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Location = new System.Drawing.Point(94, 266);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(39, 17);
            this.label11.TabIndex = 337;
            this.label11.Text = "倍, 加";
            // 
            // cb_PriceIntPart
            // 
            this.cb_PriceIntPart.AutoSize = true;
            this.cb_PriceIntPart.BackColor = System.Drawing.Color.Transparent;
            this.cb_PriceIntPart.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_PriceIntPart.Location = new System.Drawing.Point(23, 358);
            this.cb_PriceIntPart.Name = "cb_PriceIntPart";
            this.cb_PriceIntPart.ShowBlueCheckBox = true;
            this.cb_PriceIntPart.Size = new System.Drawing.Size(123, 21);
            this.cb_PriceIntPart.TabIndex = 340;
            this.cb_PriceIntPart.Text = "价格只取整数部分";
            this.cb_PriceIntPart.UseVisualStyleBackColor = false;
            // 
            // txt_SinglePriceAdd
            // 
            this.txt_SinglePriceAdd.FloatValue = 0F;
            this.txt_SinglePriceAdd.Location = new System.Drawing.Point(128, 294);
            this.txt_SinglePriceAdd.Name = "txt_SinglePriceAdd";
            this.txt_SinglePriceAdd.Size = new System.Drawing.Size(50, 23);
            this.txt_SinglePriceAdd.TabIndex = 338;
            this.txt_SinglePriceAdd.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(229, 266);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(20, 17);
            this.label7.TabIndex = 339;
            this.label7.Text = "元";
            // 
            // xPanderPanel2
            // 
            this.xPanderPanel2.CaptionFont = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Bold);
            this.xPanderPanel2.CaptionHeight = 22;
            this.xPanderPanel2.Controls.Add(this.cb_CutLongTitle);
            this.xPanderPanel2.Controls.Add(this.cb_UseCustomTitle);
            this.xPanderPanel2.Controls.Add(this.rich_TitleFilterWords);
            this.xPanderPanel2.Controls.Add(this.label5);
            this.xPanderPanel2.Controls.Add(this.txt_TitleMinLength);
            this.xPanderPanel2.Controls.Add(this.label4);
            this.xPanderPanel2.Controls.Add(this.txt_TitlePrefix);
            this.xPanderPanel2.Controls.Add(this.rich_TitleRejectWords);
            this.xPanderPanel2.Controls.Add(this.label1);
            this.xPanderPanel2.CustomColors.BackColor = System.Drawing.SystemColors.Control;
            this.xPanderPanel2.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.xPanderPanel2.CustomColors.CaptionCheckedGradientBegin = System.Drawing.Color.Empty;
            this.xPanderPanel2.CustomColors.CaptionCheckedGradientEnd = System.Drawing.Color.Empty;
            this.xPanderPanel2.CustomColors.CaptionCheckedGradientMiddle = System.Drawing.Color.Empty;
            this.xPanderPanel2.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel2.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel2.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel2.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.xPanderPanel2.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel2.CustomColors.CaptionPressedGradientBegin = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel2.CustomColors.CaptionPressedGradientEnd = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel2.CustomColors.CaptionPressedGradientMiddle = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel2.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel2.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel2.CustomColors.CaptionSelectedGradientMiddle = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel2.CustomColors.CaptionSelectedText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel2.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel2.CustomColors.FlatCaptionGradientBegin = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel2.CustomColors.FlatCaptionGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel2.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.xPanderPanel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel2.Image = null;
            this.xPanderPanel2.Name = "xPanderPanel2";
            this.xPanderPanel2.Size = new System.Drawing.Size(250, 22);
            this.xPanderPanel2.TabIndex = 1;
            this.xPanderPanel2.Text = "标题设置";
            this.xPanderPanel2.ToolTipTextCloseIcon = null;
            this.xPanderPanel2.ToolTipTextExpandIconPanelCollapsed = null;
            this.xPanderPanel2.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // cb_CutLongTitle
            // 
            this.cb_CutLongTitle.AutoSize = true;
            this.cb_CutLongTitle.BackColor = System.Drawing.Color.Transparent;
            this.cb_CutLongTitle.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_CutLongTitle.Location = new System.Drawing.Point(14, 248);
            this.cb_CutLongTitle.Name = "cb_CutLongTitle";
            this.cb_CutLongTitle.ShowBlueCheckBox = true;
            this.cb_CutLongTitle.Size = new System.Drawing.Size(135, 21);
            this.cb_CutLongTitle.TabIndex = 12;
            this.cb_CutLongTitle.Text = "裁剪标题过长的部分";
            this.cb_CutLongTitle.UseVisualStyleBackColor = false;
            // 
            // cb_UseCustomTitle
            // 
            this.cb_UseCustomTitle.AutoSize = true;
            this.cb_UseCustomTitle.BackColor = System.Drawing.Color.Transparent;
            this.cb_UseCustomTitle.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_UseCustomTitle.Location = new System.Drawing.Point(12, 30);
            this.cb_UseCustomTitle.Name = "cb_UseCustomTitle";
            this.cb_UseCustomTitle.ShowBlueCheckBox = true;
            this.cb_UseCustomTitle.Size = new System.Drawing.Size(179, 21);
            this.cb_UseCustomTitle.TabIndex = 11;
            this.cb_UseCustomTitle.Text = "使用自定义标题(列表第二列)";
            this.cb_UseCustomTitle.UseVisualStyleBackColor = false;
            // 
            // rich_TitleFilterWords
            // 
            this.rich_TitleFilterWords.BackColor = System.Drawing.Color.White;
            this.rich_TitleFilterWords.EmptyTip = "一行一个";
            this.rich_TitleFilterWords.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rich_TitleFilterWords.InnerContent = "";
            this.rich_TitleFilterWords.InnerLines = new string[0];
            this.rich_TitleFilterWords.InnerTitle = "当标题或品牌属性中包含下列词, 过滤商品";
            this.rich_TitleFilterWords.Location = new System.Drawing.Point(8, 316);
            this.rich_TitleFilterWords.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rich_TitleFilterWords.Name = "rich_TitleFilterWords";
            this.rich_TitleFilterWords.Size = new System.Drawing.Size(231, 152);
            this.rich_TitleFilterWords.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(174, 280);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 17);
            this.label5.TabIndex = 9;
            this.label5.Text = "的商品";
            // 
            // txt_TitleMinLength
            // 
            this.txt_TitleMinLength.IntValue = 0;
            this.txt_TitleMinLength.Location = new System.Drawing.Point(120, 277);
            this.txt_TitleMinLength.Name = "txt_TitleMinLength";
            this.txt_TitleMinLength.Size = new System.Drawing.Size(50, 23);
            this.txt_TitleMinLength.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 280);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 17);
            this.label4.TabIndex = 7;
            this.label4.Text = "过滤标题长度小于";
            // 
            // txt_TitlePrefix
            // 
            this.txt_TitlePrefix.EmptyTextTip = null;
            this.txt_TitlePrefix.Location = new System.Drawing.Point(74, 216);
            this.txt_TitlePrefix.MaxLength = int.MaxValue;
            this.txt_TitlePrefix.Name = "txt_TitlePrefix";
            this.txt_TitlePrefix.Size = new System.Drawing.Size(162, 23);
            this.txt_TitlePrefix.TabIndex = 6;
            // 
            // rich_TitleRejectWords
            // 
            this.rich_TitleRejectWords.BackColor = System.Drawing.Color.White;
            this.rich_TitleRejectWords.EmptyTip = "一行一个";
            this.rich_TitleRejectWords.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rich_TitleRejectWords.InnerContent = "";
            this.rich_TitleRejectWords.InnerLines = new string[0];
            this.rich_TitleRejectWords.InnerTitle = "剔除标题中包含的下列词";
            this.rich_TitleRejectWords.Location = new System.Drawing.Point(8, 60);
            this.rich_TitleRejectWords.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rich_TitleRejectWords.Name = "rich_TitleRejectWords";
            this.rich_TitleRejectWords.Size = new System.Drawing.Size(231, 141);
            this.rich_TitleRejectWords.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 219);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "标题前缀";
            // 
            // xPanderPanel8
            // 
            this.xPanderPanel8.CaptionFont = new System.Drawing.Font("Microsoft YaHei UI", 8F, System.Drawing.FontStyle.Bold);
            this.xPanderPanel8.CaptionHeight = 22;
            this.xPanderPanel8.Controls.Add(this.rich_DescIgnoreWords);
            this.xPanderPanel8.CustomColors.BackColor = System.Drawing.SystemColors.Control;
            this.xPanderPanel8.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.xPanderPanel8.CustomColors.CaptionCheckedGradientBegin = System.Drawing.Color.Empty;
            this.xPanderPanel8.CustomColors.CaptionCheckedGradientEnd = System.Drawing.Color.Empty;
            this.xPanderPanel8.CustomColors.CaptionCheckedGradientMiddle = System.Drawing.Color.Empty;
            this.xPanderPanel8.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel8.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel8.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel8.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.xPanderPanel8.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel8.CustomColors.CaptionPressedGradientBegin = System.Drawing.Color.FromArgb(128, 188, 235);
            this.xPanderPanel8.CustomColors.CaptionPressedGradientEnd = System.Drawing.Color.FromArgb(128, 188, 235);
            this.xPanderPanel8.CustomColors.CaptionPressedGradientMiddle = System.Drawing.Color.FromArgb(128, 188, 235);
            this.xPanderPanel8.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(179, 215, 243);
            this.xPanderPanel8.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(179, 215, 243);
            this.xPanderPanel8.CustomColors.CaptionSelectedGradientMiddle = System.Drawing.Color.FromArgb(179, 215, 243);
            this.xPanderPanel8.CustomColors.CaptionSelectedText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel8.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel8.CustomColors.FlatCaptionGradientBegin = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel8.CustomColors.FlatCaptionGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel8.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.xPanderPanel8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel8.Image = null;
            this.xPanderPanel8.Name = "xPanderPanel8";
            this.xPanderPanel8.Size = new System.Drawing.Size(250, 22);
            this.xPanderPanel8.TabIndex = 7;
            this.xPanderPanel8.Text = "详情文字设置";
            this.xPanderPanel8.ToolTipTextCloseIcon = null;
            this.xPanderPanel8.ToolTipTextExpandIconPanelCollapsed = null;
            this.xPanderPanel8.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // rich_DescIgnoreWords
            // 
            this.rich_DescIgnoreWords.BackColor = System.Drawing.Color.White;
            this.rich_DescIgnoreWords.EmptyTip = "一行一个";
            this.rich_DescIgnoreWords.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rich_DescIgnoreWords.InnerContent = "";
            this.rich_DescIgnoreWords.InnerLines = new string[0];
            this.rich_DescIgnoreWords.InnerTitle = "详情文字中包含下列词, 不使用上家详情";
            this.rich_DescIgnoreWords.Location = new System.Drawing.Point(8, 36);
            this.rich_DescIgnoreWords.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rich_DescIgnoreWords.Name = "rich_DescIgnoreWords";
            this.rich_DescIgnoreWords.Size = new System.Drawing.Size(231, 157);
            this.rich_DescIgnoreWords.TabIndex = 0;
            // 
            // xPanderPanel7
            // 
            this.xPanderPanel7.CaptionFont = new System.Drawing.Font("Microsoft YaHei UI", 8F, System.Drawing.FontStyle.Bold);
            this.xPanderPanel7.CaptionHeight = 22;
            this.xPanderPanel7.Controls.Add(this.cb_UseDefaultProp);
            this.xPanderPanel7.Controls.Add(this.cb_RandPropOption);
            this.xPanderPanel7.Controls.Add(this.txt_CustomBrand);
            this.xPanderPanel7.Controls.Add(this.label31);
            this.xPanderPanel7.Controls.Add(this.cbo_BrandProc);
            this.xPanderPanel7.Controls.Add(this.label28);
            this.xPanderPanel7.Controls.Add(this.btn_ChoseCate);
            this.xPanderPanel7.Controls.Add(this.cbo_CateMethod);
            this.xPanderPanel7.Controls.Add(this.label27);
            this.xPanderPanel7.CustomColors.BackColor = System.Drawing.SystemColors.Control;
            this.xPanderPanel7.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.xPanderPanel7.CustomColors.CaptionCheckedGradientBegin = System.Drawing.Color.Empty;
            this.xPanderPanel7.CustomColors.CaptionCheckedGradientEnd = System.Drawing.Color.Empty;
            this.xPanderPanel7.CustomColors.CaptionCheckedGradientMiddle = System.Drawing.Color.Empty;
            this.xPanderPanel7.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel7.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel7.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel7.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.xPanderPanel7.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel7.CustomColors.CaptionPressedGradientBegin = System.Drawing.Color.FromArgb(128, 188, 235);
            this.xPanderPanel7.CustomColors.CaptionPressedGradientEnd = System.Drawing.Color.FromArgb(128, 188, 235);
            this.xPanderPanel7.CustomColors.CaptionPressedGradientMiddle = System.Drawing.Color.FromArgb(128, 188, 235);
            this.xPanderPanel7.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(179, 215, 243);
            this.xPanderPanel7.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(179, 215, 243);
            this.xPanderPanel7.CustomColors.CaptionSelectedGradientMiddle = System.Drawing.Color.FromArgb(179, 215, 243);
            this.xPanderPanel7.CustomColors.CaptionSelectedText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel7.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel7.CustomColors.FlatCaptionGradientBegin = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel7.CustomColors.FlatCaptionGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel7.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.xPanderPanel7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel7.Image = null;
            this.xPanderPanel7.Name = "xPanderPanel7";
            this.xPanderPanel7.Size = new System.Drawing.Size(250, 22);
            this.xPanderPanel7.TabIndex = 6;
            this.xPanderPanel7.Text = "类目/属性设置";
            this.xPanderPanel7.ToolTipTextCloseIcon = null;
            this.xPanderPanel7.ToolTipTextExpandIconPanelCollapsed = null;
            this.xPanderPanel7.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // cb_UseDefaultProp
            // 
            this.cb_UseDefaultProp.AutoSize = true;
            this.cb_UseDefaultProp.BackColor = System.Drawing.Color.Transparent;
            this.cb_UseDefaultProp.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_UseDefaultProp.Location = new System.Drawing.Point(19, 247);
            this.cb_UseDefaultProp.Name = "cb_UseDefaultProp";
            this.cb_UseDefaultProp.ShowBlueCheckBox = true;
            this.cb_UseDefaultProp.Size = new System.Drawing.Size(195, 21);
            this.cb_UseDefaultProp.TabIndex = 21;
            this.cb_UseDefaultProp.Text = "适配不成功时使用默认配置属性";
            this.cb_UseDefaultProp.UseVisualStyleBackColor = false;
            // 
            // cb_RandPropOption
            // 
            this.cb_RandPropOption.AutoSize = true;
            this.cb_RandPropOption.BackColor = System.Drawing.Color.Transparent;
            this.cb_RandPropOption.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_RandPropOption.Location = new System.Drawing.Point(19, 218);
            this.cb_RandPropOption.Name = "cb_RandPropOption";
            this.cb_RandPropOption.ShowBlueCheckBox = true;
            this.cb_RandPropOption.Size = new System.Drawing.Size(207, 21);
            this.cb_RandPropOption.TabIndex = 20;
            this.cb_RandPropOption.Text = "随机填写适配不成功的选项类属性";
            this.cb_RandPropOption.UseVisualStyleBackColor = false;
            // 
            // txt_CustomBrand
            // 
            this.txt_CustomBrand.EmptyTextTip = null;
            this.txt_CustomBrand.Location = new System.Drawing.Point(108, 174);
            this.txt_CustomBrand.MaxLength = int.MaxValue;
            this.txt_CustomBrand.Name = "txt_CustomBrand";
            this.txt_CustomBrand.Size = new System.Drawing.Size(128, 23);
            this.txt_CustomBrand.TabIndex = 19;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(17, 178);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(68, 17);
            this.label31.TabIndex = 18;
            this.label31.Text = "自定义品牌";
            // 
            // cbo_BrandProc
            // 
            this.cbo_BrandProc.FormattingEnabled = true;
            this.cbo_BrandProc.Location = new System.Drawing.Point(108, 138);
            this.cbo_BrandProc.Name = "cbo_BrandProc";
            this.cbo_BrandProc.Size = new System.Drawing.Size(129, 25);
            this.cbo_BrandProc.TabIndex = 17;
            this.cbo_BrandProc.SelectedIndexChanged += new System.EventHandler(this.cbo_BrandProc_SelectedIndexChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(16, 143);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(80, 17);
            this.label28.TabIndex = 16;
            this.label28.Text = "品牌属性处理";
            // 
            // btn_SaveConfig
            // 
            this.btn_SaveConfig.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_SaveConfig.IsShowBorder = true;
            this.btn_SaveConfig.Name = "btn_SaveConfig";
            this.btn_SaveConfig.Size = new System.Drawing.Size(250, 30);
            this.btn_SaveConfig.Text = "保存配置";
            this.btn_SaveConfig.Click += new System.EventHandler(this.btn_SaveConfig_Click);
            // 
            // btn_ChoseCate
            // 
            this.btn_ChoseCate.BackColor = System.Drawing.Color.Transparent;
            this.btn_ChoseCate.DownImage = ((System.Drawing.Image)(resources.GetObject("btn_ChoseCate.DownImage")));
            this.btn_ChoseCate.Image = null;
            this.btn_ChoseCate.IsShowBorder = true;
            this.btn_ChoseCate.Location = new System.Drawing.Point(15, 87);
            this.btn_ChoseCate.MoveImage = ((System.Drawing.Image)(resources.GetObject("btn_ChoseCate.MoveImage")));
            this.btn_ChoseCate.Name = "btn_ChoseCate";
            this.btn_ChoseCate.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn_ChoseCate.NormalImage")));
            this.btn_ChoseCate.Size = new System.Drawing.Size(220, 28);
            this.btn_ChoseCate.TabIndex = 15;
            this.btn_ChoseCate.Text = "";
            this.btn_ChoseCate.UseVisualStyleBackColor = false;
            this.btn_ChoseCate.Click += new System.EventHandler(this.btn_ChoseCate_Click);
            // 
            // cbo_CateMethod
            // 
            this.cbo_CateMethod.FormattingEnabled = true;
            this.cbo_CateMethod.Location = new System.Drawing.Point(106, 46);
            this.cbo_CateMethod.Name = "cbo_CateMethod";
            this.cbo_CateMethod.Size = new System.Drawing.Size(129, 25);
            this.cbo_CateMethod.TabIndex = 14;
            this.cbo_CateMethod.SelectedIndexChanged += new System.EventHandler(this.cbo_CateMethod_SelectedIndexChanged);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(16, 49);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(80, 17);
            this.label27.TabIndex = 13;
            this.label27.Text = "类目选择方式";
            // 
            // xPanderPanel4
            // 
            this.xPanderPanel4.CaptionFont = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Bold);
            this.xPanderPanel4.CaptionHeight = 22;
            this.xPanderPanel4.Controls.Add(this.label13);
            this.xPanderPanel4.Controls.Add(this.txt_CheapSkuPrice);
            this.xPanderPanel4.Controls.Add(this.cb_DisableCheapSku);
            this.xPanderPanel4.Controls.Add(this.rich_SkuOptionFilterWords);
            this.xPanderPanel4.CustomColors.BackColor = System.Drawing.SystemColors.Control;
            this.xPanderPanel4.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.xPanderPanel4.CustomColors.CaptionCheckedGradientBegin = System.Drawing.Color.Empty;
            this.xPanderPanel4.CustomColors.CaptionCheckedGradientEnd = System.Drawing.Color.Empty;
            this.xPanderPanel4.CustomColors.CaptionCheckedGradientMiddle = System.Drawing.Color.Empty;
            this.xPanderPanel4.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel4.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel4.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel4.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.xPanderPanel4.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel4.CustomColors.CaptionPressedGradientBegin = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel4.CustomColors.CaptionPressedGradientEnd = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel4.CustomColors.CaptionPressedGradientMiddle = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel4.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel4.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel4.CustomColors.CaptionSelectedGradientMiddle = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel4.CustomColors.CaptionSelectedText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel4.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel4.CustomColors.FlatCaptionGradientBegin = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel4.CustomColors.FlatCaptionGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel4.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.xPanderPanel4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel4.Image = null;
            this.xPanderPanel4.Name = "xPanderPanel4";
            this.xPanderPanel4.Size = new System.Drawing.Size(250, 22);
            this.xPanderPanel4.TabIndex = 3;
            this.xPanderPanel4.Text = "规格设置";
            this.xPanderPanel4.ToolTipTextCloseIcon = null;
            this.xPanderPanel4.ToolTipTextExpandIconPanelCollapsed = null;
            this.xPanderPanel4.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(132, 179);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(80, 17);
            this.label13.TabIndex = 3;
            this.label13.Text = "元的SKU禁售";
            // 
            // txt_CheapSkuPrice
            // 
            this.txt_CheapSkuPrice.FloatValue = 0F;
            this.txt_CheapSkuPrice.Location = new System.Drawing.Point(87, 176);
            this.txt_CheapSkuPrice.Name = "txt_CheapSkuPrice";
            this.txt_CheapSkuPrice.Size = new System.Drawing.Size(42, 23);
            this.txt_CheapSkuPrice.TabIndex = 2;
            this.txt_CheapSkuPrice.Text = "0";
            // 
            // cb_DisableCheapSku
            // 
            this.cb_DisableCheapSku.AutoSize = true;
            this.cb_DisableCheapSku.BackColor = System.Drawing.Color.Transparent;
            this.cb_DisableCheapSku.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_DisableCheapSku.Location = new System.Drawing.Point(10, 177);
            this.cb_DisableCheapSku.Name = "cb_DisableCheapSku";
            this.cb_DisableCheapSku.ShowBlueCheckBox = true;
            this.cb_DisableCheapSku.Size = new System.Drawing.Size(75, 21);
            this.cb_DisableCheapSku.TabIndex = 1;
            this.cb_DisableCheapSku.Text = "价格低于";
            this.cb_DisableCheapSku.UseVisualStyleBackColor = false;
            // 
            // rich_SkuOptionFilterWords
            // 
            this.rich_SkuOptionFilterWords.BackColor = System.Drawing.Color.White;
            this.rich_SkuOptionFilterWords.EmptyTip = "一行一个";
            this.rich_SkuOptionFilterWords.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rich_SkuOptionFilterWords.InnerContent = "";
            this.rich_SkuOptionFilterWords.InnerLines = new string[0];
            this.rich_SkuOptionFilterWords.InnerTitle = "当规格中包含下列词语时剔除该规格";
            this.rich_SkuOptionFilterWords.Location = new System.Drawing.Point(6, 30);
            this.rich_SkuOptionFilterWords.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rich_SkuOptionFilterWords.Name = "rich_SkuOptionFilterWords";
            this.rich_SkuOptionFilterWords.Size = new System.Drawing.Size(238, 133);
            this.rich_SkuOptionFilterWords.TabIndex = 0;
            // 
            // xPanderPanel5
            // 
            this.xPanderPanel5.CaptionFont = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Bold);
            this.xPanderPanel5.CaptionHeight = 22;
            this.xPanderPanel5.Controls.Add(this.label26);
            this.xPanderPanel5.Controls.Add(this.txt_FillGalleryCount);
            this.xPanderPanel5.Controls.Add(this.txt_MinGalleryCount);
            this.xPanderPanel5.Controls.Add(this.label22);
            this.xPanderPanel5.Controls.Add(this.cb_UseSrcPicLink);
            this.xPanderPanel5.Controls.Add(this.cb_FilterGalleryCount);
            this.xPanderPanel5.Controls.Add(this.cb_FillGallery);
            this.xPanderPanel5.Controls.Add(this.cb_RandomGallery);
            this.xPanderPanel5.Controls.Add(this.cb_RemoveLastDetail);
            this.xPanderPanel5.Controls.Add(this.cb_RemoveFirstDetail);
            this.xPanderPanel5.Controls.Add(this.cb_RemoveFirstGallery);
            this.xPanderPanel5.CustomColors.BackColor = System.Drawing.SystemColors.Control;
            this.xPanderPanel5.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.xPanderPanel5.CustomColors.CaptionCheckedGradientBegin = System.Drawing.Color.Empty;
            this.xPanderPanel5.CustomColors.CaptionCheckedGradientEnd = System.Drawing.Color.Empty;
            this.xPanderPanel5.CustomColors.CaptionCheckedGradientMiddle = System.Drawing.Color.Empty;
            this.xPanderPanel5.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel5.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel5.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel5.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.xPanderPanel5.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel5.CustomColors.CaptionPressedGradientBegin = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel5.CustomColors.CaptionPressedGradientEnd = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel5.CustomColors.CaptionPressedGradientMiddle = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel5.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel5.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel5.CustomColors.CaptionSelectedGradientMiddle = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel5.CustomColors.CaptionSelectedText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel5.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel5.CustomColors.FlatCaptionGradientBegin = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel5.CustomColors.FlatCaptionGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel5.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.xPanderPanel5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel5.Image = null;
            this.xPanderPanel5.Name = "xPanderPanel5";
            this.xPanderPanel5.Size = new System.Drawing.Size(250, 22);
            this.xPanderPanel5.TabIndex = 4;
            this.xPanderPanel5.Text = "图片设置";
            this.xPanderPanel5.ToolTipTextCloseIcon = null;
            this.xPanderPanel5.ToolTipTextExpandIconPanelCollapsed = null;
            this.xPanderPanel5.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(216, 96);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(20, 17);
            this.label26.TabIndex = 10;
            this.label26.Text = "张";
            // 
            // txt_FillGalleryCount
            // 
            this.txt_FillGalleryCount.IntValue = 0;
            this.txt_FillGalleryCount.Location = new System.Drawing.Point(178, 92);
            this.txt_FillGalleryCount.Name = "txt_FillGalleryCount";
            this.txt_FillGalleryCount.Size = new System.Drawing.Size(31, 23);
            this.txt_FillGalleryCount.TabIndex = 9;
            // 
            // txt_MinGalleryCount
            // 
            this.txt_MinGalleryCount.IntValue = 0;
            this.txt_MinGalleryCount.Location = new System.Drawing.Point(122, 152);
            this.txt_MinGalleryCount.Name = "txt_MinGalleryCount";
            this.txt_MinGalleryCount.Size = new System.Drawing.Size(36, 23);
            this.txt_MinGalleryCount.TabIndex = 8;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(162, 155);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(56, 17);
            this.label22.TabIndex = 7;
            this.label22.Text = "张的不上";
            // 
            // cb_UseSrcPicLink
            // 
            this.cb_UseSrcPicLink.AutoSize = true;
            this.cb_UseSrcPicLink.BackColor = System.Drawing.Color.Transparent;
            this.cb_UseSrcPicLink.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_UseSrcPicLink.Location = new System.Drawing.Point(21, 36);
            this.cb_UseSrcPicLink.Name = "cb_UseSrcPicLink";
            this.cb_UseSrcPicLink.ShowBlueCheckBox = true;
            this.cb_UseSrcPicLink.Size = new System.Drawing.Size(147, 21);
            this.cb_UseSrcPicLink.TabIndex = 6;
            this.cb_UseSrcPicLink.Text = "直接使用上家图片链接";
            this.cb_UseSrcPicLink.UseVisualStyleBackColor = false;
            this.cb_UseSrcPicLink.Visible = false;
            // 
            // cb_FilterGalleryCount
            // 
            this.cb_FilterGalleryCount.AutoSize = true;
            this.cb_FilterGalleryCount.BackColor = System.Drawing.Color.Transparent;
            this.cb_FilterGalleryCount.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_FilterGalleryCount.Location = new System.Drawing.Point(21, 152);
            this.cb_FilterGalleryCount.Name = "cb_FilterGalleryCount";
            this.cb_FilterGalleryCount.ShowBlueCheckBox = true;
            this.cb_FilterGalleryCount.Size = new System.Drawing.Size(99, 21);
            this.cb_FilterGalleryCount.TabIndex = 5;
            this.cb_FilterGalleryCount.Text = "主图数量小于";
            this.cb_FilterGalleryCount.UseVisualStyleBackColor = false;
            // 
            // cb_FillGallery
            // 
            this.cb_FillGallery.AutoSize = true;
            this.cb_FillGallery.BackColor = System.Drawing.Color.Transparent;
            this.cb_FillGallery.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_FillGallery.Location = new System.Drawing.Point(21, 93);
            this.cb_FillGallery.Name = "cb_FillGallery";
            this.cb_FillGallery.ShowBlueCheckBox = true;
            this.cb_FillGallery.Size = new System.Drawing.Size(159, 21);
            this.cb_FillGallery.TabIndex = 4;
            this.cb_FillGallery.Text = "用SKU图补充主图数量到";
            this.cb_FillGallery.UseVisualStyleBackColor = false;
            // 
            // cb_RandomGallery
            // 
            this.cb_RandomGallery.AutoSize = true;
            this.cb_RandomGallery.BackColor = System.Drawing.Color.Transparent;
            this.cb_RandomGallery.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_RandomGallery.Location = new System.Drawing.Point(21, 122);
            this.cb_RandomGallery.Name = "cb_RandomGallery";
            this.cb_RandomGallery.ShowBlueCheckBox = true;
            this.cb_RandomGallery.Size = new System.Drawing.Size(99, 21);
            this.cb_RandomGallery.TabIndex = 3;
            this.cb_RandomGallery.Text = "主图随机排序";
            this.cb_RandomGallery.UseVisualStyleBackColor = false;
            // 
            // cb_RemoveLastDetail
            // 
            this.cb_RemoveLastDetail.AutoSize = true;
            this.cb_RemoveLastDetail.BackColor = System.Drawing.Color.Transparent;
            this.cb_RemoveLastDetail.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_RemoveLastDetail.Location = new System.Drawing.Point(21, 214);
            this.cb_RemoveLastDetail.Name = "cb_RemoveLastDetail";
            this.cb_RemoveLastDetail.ShowBlueCheckBox = true;
            this.cb_RemoveLastDetail.Size = new System.Drawing.Size(135, 21);
            this.cb_RemoveLastDetail.TabIndex = 2;
            this.cb_RemoveLastDetail.Text = "删除最后一张详情图";
            this.cb_RemoveLastDetail.UseVisualStyleBackColor = false;
            // 
            // cb_RemoveFirstDetail
            // 
            this.cb_RemoveFirstDetail.AutoSize = true;
            this.cb_RemoveFirstDetail.BackColor = System.Drawing.Color.Transparent;
            this.cb_RemoveFirstDetail.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_RemoveFirstDetail.Location = new System.Drawing.Point(21, 183);
            this.cb_RemoveFirstDetail.Name = "cb_RemoveFirstDetail";
            this.cb_RemoveFirstDetail.ShowBlueCheckBox = true;
            this.cb_RemoveFirstDetail.Size = new System.Drawing.Size(123, 21);
            this.cb_RemoveFirstDetail.TabIndex = 1;
            this.cb_RemoveFirstDetail.Text = "删除第一张详情图";
            this.cb_RemoveFirstDetail.UseVisualStyleBackColor = false;
            // 
            // cb_RemoveFirstGallery
            // 
            this.cb_RemoveFirstGallery.AutoSize = true;
            this.cb_RemoveFirstGallery.BackColor = System.Drawing.Color.Transparent;
            this.cb_RemoveFirstGallery.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_RemoveFirstGallery.Location = new System.Drawing.Point(21, 64);
            this.cb_RemoveFirstGallery.Name = "cb_RemoveFirstGallery";
            this.cb_RemoveFirstGallery.ShowBlueCheckBox = true;
            this.cb_RemoveFirstGallery.Size = new System.Drawing.Size(111, 21);
            this.cb_RemoveFirstGallery.TabIndex = 0;
            this.cb_RemoveFirstGallery.Text = "删除第一张主图";
            this.cb_RemoveFirstGallery.UseVisualStyleBackColor = false;
            // 
            // xPanderPanel6
            // 
            this.xPanderPanel6.CaptionFont = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Bold);
            this.xPanderPanel6.CaptionHeight = 22;
            this.xPanderPanel6.Controls.Add(this.cbo_SendTimeProc);
            this.xPanderPanel6.Controls.Add(this.dt_PreSale);
            this.xPanderPanel6.Controls.Add(this.cb_Presale);
            this.xPanderPanel6.Controls.Add(this.cb_RefundInWeek);
            this.xPanderPanel6.Controls.Add(this.cb_PunishTen);
            this.xPanderPanel6.Controls.Add(this.cb_FruitClaim);
            this.xPanderPanel6.Controls.Add(this.txt_GroupCount);
            this.xPanderPanel6.Controls.Add(this.label17);
            this.xPanderPanel6.Controls.Add(this.cb_UploadToDrafts);
            this.xPanderPanel6.CustomColors.BackColor = System.Drawing.SystemColors.Control;
            this.xPanderPanel6.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.xPanderPanel6.CustomColors.CaptionCheckedGradientBegin = System.Drawing.Color.Empty;
            this.xPanderPanel6.CustomColors.CaptionCheckedGradientEnd = System.Drawing.Color.Empty;
            this.xPanderPanel6.CustomColors.CaptionCheckedGradientMiddle = System.Drawing.Color.Empty;
            this.xPanderPanel6.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel6.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel6.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel6.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.xPanderPanel6.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel6.CustomColors.CaptionPressedGradientBegin = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel6.CustomColors.CaptionPressedGradientEnd = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel6.CustomColors.CaptionPressedGradientMiddle = System.Drawing.Color.FromArgb(153, 204, 255);
            this.xPanderPanel6.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel6.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel6.CustomColors.CaptionSelectedGradientMiddle = System.Drawing.Color.FromArgb(194, 224, 255);
            this.xPanderPanel6.CustomColors.CaptionSelectedText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel6.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel6.CustomColors.FlatCaptionGradientBegin = System.Drawing.Color.FromArgb(248, 248, 248);
            this.xPanderPanel6.CustomColors.FlatCaptionGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.xPanderPanel6.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.xPanderPanel6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xPanderPanel6.Image = null;
            this.xPanderPanel6.Name = "xPanderPanel6";
            this.xPanderPanel6.Size = new System.Drawing.Size(250, 22);
            this.xPanderPanel6.TabIndex = 5;
            this.xPanderPanel6.Text = "其它设置";
            this.xPanderPanel6.ToolTipTextCloseIcon = null;
            this.xPanderPanel6.ToolTipTextExpandIconPanelCollapsed = null;
            this.xPanderPanel6.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // cbo_SendTimeProc
            // 
            this.cbo_SendTimeProc.FormattingEnabled = true;
            this.cbo_SendTimeProc.Location = new System.Drawing.Point(25, 224);
            this.cbo_SendTimeProc.Name = "cbo_SendTimeProc";
            this.cbo_SendTimeProc.Size = new System.Drawing.Size(187, 25);
            this.cbo_SendTimeProc.TabIndex = 290;
            // 
            // dt_PreSale
            // 
            this.dt_PreSale.CustomFormat = "yyyy/MM/dd";
            this.dt_PreSale.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dt_PreSale.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dt_PreSale.Location = new System.Drawing.Point(106, 187);
            this.dt_PreSale.Name = "dt_PreSale";
            this.dt_PreSale.Size = new System.Drawing.Size(106, 23);
            this.dt_PreSale.TabIndex = 289;
            // 
            // cb_Presale
            // 
            this.cb_Presale.AutoSize = true;
            this.cb_Presale.BackColor = System.Drawing.Color.Transparent;
            this.cb_Presale.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_Presale.Location = new System.Drawing.Point(25, 189);
            this.cb_Presale.Name = "cb_Presale";
            this.cb_Presale.ShowBlueCheckBox = true;
            this.cb_Presale.Size = new System.Drawing.Size(75, 21);
            this.cb_Presale.TabIndex = 17;
            this.cb_Presale.Text = "是否预售";
            this.cb_Presale.UseVisualStyleBackColor = false;
            // 
            // cb_RefundInWeek
            // 
            this.cb_RefundInWeek.AutoSize = true;
            this.cb_RefundInWeek.BackColor = System.Drawing.Color.Transparent;
            this.cb_RefundInWeek.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_RefundInWeek.Location = new System.Drawing.Point(24, 157);
            this.cb_RefundInWeek.Name = "cb_RefundInWeek";
            this.cb_RefundInWeek.ShowBlueCheckBox = true;
            this.cb_RefundInWeek.Size = new System.Drawing.Size(123, 21);
            this.cb_RefundInWeek.TabIndex = 16;
            this.cb_RefundInWeek.Text = "七天无理由退换货";
            this.cb_RefundInWeek.UseVisualStyleBackColor = false;
            // 
            // cb_PunishTen
            // 
            this.cb_PunishTen.AutoSize = true;
            this.cb_PunishTen.BackColor = System.Drawing.Color.Transparent;
            this.cb_PunishTen.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_PunishTen.Location = new System.Drawing.Point(25, 127);
            this.cb_PunishTen.Name = "cb_PunishTen";
            this.cb_PunishTen.ShowBlueCheckBox = true;
            this.cb_PunishTen.Size = new System.Drawing.Size(75, 21);
            this.cb_PunishTen.TabIndex = 15;
            this.cb_PunishTen.Text = "假一罚十";
            this.cb_PunishTen.UseVisualStyleBackColor = false;
            // 
            // cb_FruitClaim
            // 
            this.cb_FruitClaim.AutoSize = true;
            this.cb_FruitClaim.BackColor = System.Drawing.Color.Transparent;
            this.cb_FruitClaim.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_FruitClaim.Location = new System.Drawing.Point(24, 97);
            this.cb_FruitClaim.Name = "cb_FruitClaim";
            this.cb_FruitClaim.ShowBlueCheckBox = true;
            this.cb_FruitClaim.Size = new System.Drawing.Size(75, 21);
            this.cb_FruitClaim.TabIndex = 14;
            this.cb_FruitClaim.Text = "坏果包赔";
            this.cb_FruitClaim.UseVisualStyleBackColor = false;
            // 
            // txt_GroupCount
            // 
            this.txt_GroupCount.IntValue = 0;
            this.txt_GroupCount.Location = new System.Drawing.Point(95, 34);
            this.txt_GroupCount.Name = "txt_GroupCount";
            this.txt_GroupCount.Size = new System.Drawing.Size(73, 23);
            this.txt_GroupCount.TabIndex = 13;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(22, 38);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(56, 17);
            this.label17.TabIndex = 12;
            this.label17.Text = "团购人数";
            // 
            // cb_UploadToDrafts
            // 
            this.cb_UploadToDrafts.AutoSize = true;
            this.cb_UploadToDrafts.BackColor = System.Drawing.Color.Transparent;
            this.cb_UploadToDrafts.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cb_UploadToDrafts.Location = new System.Drawing.Point(24, 67);
            this.cb_UploadToDrafts.Name = "cb_UploadToDrafts";
            this.cb_UploadToDrafts.ShowBlueCheckBox = true;
            this.cb_UploadToDrafts.Size = new System.Drawing.Size(123, 21);
            this.cb_UploadToDrafts.TabIndex = 11;
            this.cb_UploadToDrafts.Text = "商品上传到草稿箱";
            this.cb_UploadToDrafts.UseVisualStyleBackColor = false;
            // 
            // cbo_Analyze_1688
            // 
            this.cbo_Analyze_1688.FormattingEnabled = true;
            this.cbo_Analyze_1688.Location = new System.Drawing.Point(222, 292);
            this.cbo_Analyze_1688.Name = "cbo_Analyze_1688";
            this.cbo_Analyze_1688.Size = new System.Drawing.Size(100, 25);
            this.cbo_Analyze_1688.TabIndex = 19;
            this.cbo_Analyze_1688.Visible = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(116, 295);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(84, 17);
            this.label20.TabIndex = 18;
            this.label20.Text = "1688货源分析";
            this.label20.Visible = false;
            // 
            // cbo_Analyze_TB
            // 
            this.cbo_Analyze_TB.FormattingEnabled = true;
            this.cbo_Analyze_TB.Location = new System.Drawing.Point(222, 256);
            this.cbo_Analyze_TB.Name = "cbo_Analyze_TB";
            this.cbo_Analyze_TB.Size = new System.Drawing.Size(100, 25);
            this.cbo_Analyze_TB.TabIndex = 14;
            this.cbo_Analyze_TB.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(116, 259);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(71, 17);
            this.label16.TabIndex = 13;
            this.label16.Text = "TB货源分析";
            this.label16.Visible = false;
            // 
            // cbo_Analyze_PDD
            // 
            this.cbo_Analyze_PDD.FormattingEnabled = true;
            this.cbo_Analyze_PDD.Location = new System.Drawing.Point(222, 220);
            this.cbo_Analyze_PDD.Name = "cbo_Analyze_PDD";
            this.cbo_Analyze_PDD.Size = new System.Drawing.Size(100, 25);
            this.cbo_Analyze_PDD.TabIndex = 12;
            this.cbo_Analyze_PDD.Visible = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(116, 224);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(81, 17);
            this.label15.TabIndex = 11;
            this.label15.Text = "PDD货源分析";
            this.label15.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(530, 732);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dg_List);
            this.tabPage1.Controls.Add(this.toolStrip1);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(522, 702);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "上货列表";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dg_List
            // 
            this.dg_List.AllowUserToAddRows = false;
            this.dg_List.AllowUserToDeleteRows = false;
            this.dg_List.AllowUserToOrderColumns = true;
            this.dg_List.AllowUserToResizeRows = false;
            this.dg_List.BackgroundColor = System.Drawing.Color.White;
            this.dg_List.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dg_List.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dg_List.ColumnHeadersHeight = 24;
            this.dg_List.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_List.GridColor = System.Drawing.SystemColors.Menu;
            this.dg_List.Location = new System.Drawing.Point(3, 28);
            this.dg_List.Name = "dg_List";
            this.dg_List.RowHeadersVisible = false;
            this.dg_List.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dg_List.RowTemplate.Height = 23;
            this.dg_List.Size = new System.Drawing.Size(516, 671);
            this.dg_List.TabIndex = 2;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.White;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_Input,
            this.toolStripSeparator7,
            this.tsb_Start,
            this.toolStripSeparator2,
            this.tsb_Stop,
            this.toolStripSeparator5,
            this.tsb_Delete,
            this.toolStripSeparator3,
            this.tsb_Clean,
            this.toolStripSeparator4,
            this.tsl_Info});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(516, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsb_Input
            // 
            this.tsb_Input.Image = global::Metro.Properties.Resources.input;
            this.tsb_Input.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Input.Name = "tsb_Input";
            this.tsb_Input.Size = new System.Drawing.Size(199, 22);
            this.tsb_Input.Text = "输入链接(仅支持1688,一行一个)";
            this.tsb_Input.Click += new System.EventHandler(this.tsb_Input_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_Start
            // 
            this.tsb_Start.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Start.Image")));
            this.tsb_Start.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Start.Name = "tsb_Start";
            this.tsb_Start.Size = new System.Drawing.Size(76, 22);
            this.tsb_Start.Text = "开始上货";
            this.tsb_Start.Click += new System.EventHandler(this.tsb_Start_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_Stop
            // 
            this.tsb_Stop.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Stop.Image")));
            this.tsb_Stop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Stop.Name = "tsb_Stop";
            this.tsb_Stop.Size = new System.Drawing.Size(52, 22);
            this.tsb_Stop.Text = "停止";
            this.tsb_Stop.Click += new System.EventHandler(this.tsb_Stop_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_Delete
            // 
            this.tsb_Delete.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Delete.Image")));
            this.tsb_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Delete.Name = "tsb_Delete";
            this.tsb_Delete.Size = new System.Drawing.Size(52, 22);
            this.tsb_Delete.Text = "删除";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_Clean
            // 
            this.tsb_Clean.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Clean.Image")));
            this.tsb_Clean.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Clean.Name = "tsb_Clean";
            this.tsb_Clean.Size = new System.Drawing.Size(52, 22);
            this.tsb_Clean.Text = "清空";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsl_Info
            // 
            this.tsl_Info.Name = "tsl_Info";
            this.tsl_Info.Size = new System.Drawing.Size(0, 22);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dg_SuccessList);
            this.tabPage2.Controls.Add(this.toolStrip2);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(207, 648);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "成功列表";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dg_SuccessList
            // 
            this.dg_SuccessList.AllowUserToAddRows = false;
            this.dg_SuccessList.AllowUserToDeleteRows = false;
            this.dg_SuccessList.AllowUserToOrderColumns = true;
            this.dg_SuccessList.AllowUserToResizeRows = false;
            this.dg_SuccessList.BackgroundColor = System.Drawing.Color.White;
            this.dg_SuccessList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dg_SuccessList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dg_SuccessList.ColumnHeadersHeight = 24;
            this.dg_SuccessList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_SuccessList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_SuccessList.GridColor = System.Drawing.SystemColors.Menu;
            this.dg_SuccessList.Location = new System.Drawing.Point(3, 28);
            this.dg_SuccessList.Name = "dg_SuccessList";
            this.dg_SuccessList.RowHeadersVisible = false;
            this.dg_SuccessList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dg_SuccessList.RowTemplate.Height = 23;
            this.dg_SuccessList.Size = new System.Drawing.Size(201, 617);
            this.dg_SuccessList.TabIndex = 4;
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.Color.White;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_DeleteSuccess,
            this.toolStripSeparator9,
            this.tsb_CleanSuccess,
            this.toolStripSeparator10,
            this.tsb_ExportSuccess});
            this.toolStrip2.Location = new System.Drawing.Point(3, 3);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(201, 25);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tsb_DeleteSuccess
            // 
            this.tsb_DeleteSuccess.Image = ((System.Drawing.Image)(resources.GetObject("tsb_DeleteSuccess.Image")));
            this.tsb_DeleteSuccess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_DeleteSuccess.Name = "tsb_DeleteSuccess";
            this.tsb_DeleteSuccess.Size = new System.Drawing.Size(52, 22);
            this.tsb_DeleteSuccess.Text = "删除";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_CleanSuccess
            // 
            this.tsb_CleanSuccess.Image = ((System.Drawing.Image)(resources.GetObject("tsb_CleanSuccess.Image")));
            this.tsb_CleanSuccess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_CleanSuccess.Name = "tsb_CleanSuccess";
            this.tsb_CleanSuccess.Size = new System.Drawing.Size(52, 22);
            this.tsb_CleanSuccess.Text = "清空";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_ExportSuccess
            // 
            this.tsb_ExportSuccess.Image = ((System.Drawing.Image)(resources.GetObject("tsb_ExportSuccess.Image")));
            this.tsb_ExportSuccess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_ExportSuccess.Name = "tsb_ExportSuccess";
            this.tsb_ExportSuccess.Size = new System.Drawing.Size(76, 22);
            this.tsb_ExportSuccess.Text = "导出列表";
            // 
            // ctrl_MallList
            // 
            this.ctrl_MallList.AutoSize = true;
            this.ctrl_MallList.BackColor = System.Drawing.Color.White;
            this.ctrl_MallList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrl_MallList.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ctrl_MallList.Location = new System.Drawing.Point(0, 0);
            this.ctrl_MallList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrl_MallList.Name = "ctrl_MallList";
            this.ctrl_MallList.Size = new System.Drawing.Size(380, 732);
            this.ctrl_MallList.TabIndex = 0;
            // 
            // KItemUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1160, 732);
            this.Name = "KItemUpload";
            this.Text = "KItemUpload";
            this.Load += new System.EventHandler(this.KItemUpload_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.xPanderPanelList1.ResumeLayout(false);
            this.xPanderPanel1.ResumeLayout(false);
            this.xPanderPanel1.PerformLayout();
            this.xPanderPanel2.ResumeLayout(false);
            this.xPanderPanel2.PerformLayout();
            this.xPanderPanel8.ResumeLayout(false);
            this.xPanderPanel7.ResumeLayout(false);
            this.xPanderPanel7.PerformLayout();
            this.xPanderPanel4.ResumeLayout(false);
            this.xPanderPanel4.PerformLayout();
            this.xPanderPanel5.ResumeLayout(false);
            this.xPanderPanel5.PerformLayout();
            this.xPanderPanel6.ResumeLayout(false);
            this.xPanderPanel6.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_List)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_SuccessList)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Metro.Common.CMallList ctrl_MallList;
        private BSE.Windows.Forms.XPanderPanelList xPanderPanelList1;
        private MaterialSkin.Controls.MaterialButton btn_SaveConfig;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel1;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel4;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel5;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel6;
        private MaterialSkin.Controls.TextBoxInt txt_MaxCountPerMall;
        private MaterialSkin.Controls.TextBoxInt txt_ParalCount;
        private System.Windows.Forms.Label label3;
        private MaterialSkin.Controls.RichTextImp rich_TitleRejectWords;
        private MaterialSkin.Controls.TextBoxInt txt_TitleMinLength;
        private System.Windows.Forms.Label label4;
        private MaterialSkin.Controls.TextBoxString txt_TitlePrefix;
        private System.Windows.Forms.Label label5;
        private MaterialSkin.Controls.RichTextImp rich_TitleFilterWords;
        private System.Windows.Forms.ComboBox cbo_MallAllot;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private MaterialSkin.Controls.TextBoxFloat txt_PriceMulti;
        private System.Windows.Forms.Label label7;
        private MaterialSkin.Controls.TextBoxFloat txt_SinglePriceAdd;
        private System.Windows.Forms.Label label11;
        private MaterialSkin.Controls.TextBoxFloat txt_PriceAddMin;
        private MaterialSkin.Controls.MaterialCheckBox cb_PriceIntPart;
        private System.Windows.Forms.ComboBox cbo_PostageProc;
        private System.Windows.Forms.Label label12;
        private MaterialSkin.Controls.RichTextImp rich_SkuOptionFilterWords;
        private System.Windows.Forms.Label label13;
        private MaterialSkin.Controls.TextBoxFloat txt_CheapSkuPrice;
        private MaterialSkin.Controls.MaterialCheckBox cb_DisableCheapSku;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label14;
        private MaterialSkin.Controls.TextBoxInt txt_OrderLimit;
        private MaterialSkin.Controls.TextBoxInt txt_BuyLimit;
        private MaterialSkin.Controls.TextBoxInt txt_MinStockToZero;
        private MaterialSkin.Controls.TextBoxInt txt_MaxStockForSku;
        private System.Windows.Forms.ComboBox cbo_Analyze_PDD;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cbo_Analyze_TB;
        private System.Windows.Forms.Label label16;
        private MaterialSkin.Controls.MaterialCheckBox cb_UseSrcPicLink;
        private MaterialSkin.Controls.MaterialCheckBox cb_FilterGalleryCount;
        private MaterialSkin.Controls.MaterialCheckBox cb_FillGallery;
        private MaterialSkin.Controls.MaterialCheckBox cb_RandomGallery;
        private MaterialSkin.Controls.MaterialCheckBox cb_RemoveLastDetail;
        private MaterialSkin.Controls.MaterialCheckBox cb_RemoveFirstDetail;
        private MaterialSkin.Controls.MaterialCheckBox cb_RemoveFirstGallery;
        private MaterialSkin.Controls.MaterialCheckBox cb_UploadToDrafts;
        private MaterialSkin.Controls.TextBoxInt txt_GroupCount;
        private System.Windows.Forms.Label label17;
        private MaterialSkin.Controls.MaterialCheckBox cb_Presale;
        private MaterialSkin.Controls.MaterialCheckBox cb_RefundInWeek;
        private MaterialSkin.Controls.MaterialCheckBox cb_PunishTen;
        private MaterialSkin.Controls.MaterialCheckBox cb_FruitClaim;
        private System.Windows.Forms.DateTimePicker dt_PreSale;
        private System.Windows.Forms.ComboBox cbo_SendTimeProc;
        private System.Windows.Forms.Label label18;
        private MaterialSkin.Controls.TextBoxInt txt_IgnoreRepeat;
        private MaterialSkin.Controls.MaterialCheckBox cb_IgnoreRepeat;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        public System.Windows.Forms.DataGridView dg_List;
        private System.Windows.Forms.ToolStripButton tsb_Start;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsb_Stop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsb_Delete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsb_Clean;
        public System.Windows.Forms.DataGridView dg_SuccessList;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton tsb_DeleteSuccess;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton tsb_CleanSuccess;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton tsb_ExportSuccess;
        private System.Windows.Forms.ComboBox cbo_Analyze_1688;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private MaterialSkin.Controls.TextBoxFloat txt_PriceAddMax;
        private MaterialSkin.Controls.TextBoxInt txt_MinGalleryCount;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ToolStripButton tsb_Input;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripLabel tsl_Info;
        private System.Windows.Forms.Label label25;
        private MaterialSkin.Controls.TextBoxFloat txt_MaxPostage;
        private System.Windows.Forms.Label label23;
        private MaterialSkin.Controls.MaterialCheckBox cb_UseCustomTitle;
        private MaterialSkin.Controls.MaterialCheckBox cb_CutLongTitle;
        private System.Windows.Forms.Label label26;
        private MaterialSkin.Controls.TextBoxInt txt_FillGalleryCount;
        private MaterialSkin.Controls.MaterialButton btn_ChoseCate;
        private System.Windows.Forms.ComboBox cbo_CateMethod;
        private System.Windows.Forms.Label label27;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel7;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel8;
        private MaterialSkin.Controls.RichTextImp rich_DescIgnoreWords;
        private System.Windows.Forms.ComboBox cbo_BrandProc;
        private System.Windows.Forms.Label label28;
        private MaterialSkin.Controls.TextBoxString txt_CustomBrand;
        private System.Windows.Forms.Label label31;
        private MaterialSkin.Controls.MaterialCheckBox cb_UseDefaultProp;
        private MaterialSkin.Controls.MaterialCheckBox cb_RandPropOption;
        private System.Windows.Forms.Label label32;
        private MaterialSkin.Controls.TextBoxInt txt_TwoPieceDiscount;
        private System.Windows.Forms.Label label24;
    }
}

/*
 * Shows the shops in a grid, one row per shop, with login colour, item authorization, cost
 * template and upload status, and keeps the rows current. On load it builds the columns, adds a
 * row for every shop the manager already holds, then subscribes to the static Mall events so later
 * adds, changes, upload updates and deletions reach the grid. Clicking a shop name or a template
 * cell opens a further view for that row's shop. The toolbar adds a shop through an authorization
 * dialog or deletes the selected shops after confirmation.
 */
using Metro.KMall;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using MaterialSkin.Controls;

using AppBase;

using Base;

using AppUI.CtrlExt.DataGrid;

using Logic.Api;
using Logic.MallDef;
using Logic.Common;

namespace Metro.Common
{
	public class CMallList : UserControl
	{
        public DataGridView dg_List;
        private ToolStrip toolStrip1;
        private ToolStripLabel lbl_MallCount;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsb_AddMall;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton tsb_DeleteMall;

        /// <summary>
        /// Parts a shop must have available to count in GetSelectedAvalMalls; it can be set by the
        /// owner of the control before a selection is read.
        /// </summary>
        public EAvalParts AvalParts = EAvalParts.ApiItem;

        private IContainer components = null;

        public CMallList()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Shops already loaded are added first, then the static Mall events keep the grid in step
        /// with later adds, changes and deletions until the list is disposed.
        /// </summary>
        private void CMallList_Load(object sender, EventArgs e)
        {
            DataGridExtGrid.InitializeDGV(dg_List, true, 25);
            DataGridExtEvent.RegisterOnClickContent(dg_List, OnClickContent);

            InitColumns();

            // Iterates over a copy made by ToList, so the loop does not run over the manager's
            // collection directly.
            foreach (var mall in MallMgr.Instance.AllMalls.ToList())
            {
                AttachMall(mall);
            }
            Mall.OnAddMall += AttachMall;
            Mall.OnMallChanged += AttachMall;
            Mall.OnDeleteMall += OnDeleteMall;
            // Upload count, upload error and cost template changes redraw the row too.
            Mall.OnUploadChanged += AttachMall;
        }

        /// <summary>
        /// Selected shops that fail CheckAval for AvalParts are dropped; when none remain the user
        /// is warned and an empty list is still returned, so callers must check the count.
        /// </summary>
        public List<Mall> GetSelectedAvalMalls()
        {
            List<Mall> malls_sel = DataGridExtGrid.GetSelectedTags<Mall>(dg_List);
            malls_sel = malls_sel.Where(m => m.CheckAval(AvalParts)).ToList();
            if (malls_sel.Count == 0)
                Displayer.Instance.MessageWarn("请至少选择一个可用店铺");
            return malls_sel;
        }

        /// <summary>
        /// The order of these four columns must match the order of the cell values in AttachMall
        /// and the index used for the tooltip; an override that changes one must change the others.
        /// </summary>
        protected virtual void InitColumns()
        {
			DataGridExtGrid.NewColumn(dg_List, "店铺名称", 120, "mall_name", false, true)
				.DefaultCellStyle.ForeColor = Color.DarkCyan;

            DataGridExtGrid.NewColumn(dg_List, "到期时间", 120, null, false, true)
                .AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            DataGridExtGrid.NewColumn(dg_List, "运费模板", 80, "cost_tmpl", false, true)
                .DefaultCellStyle.ForeColor = Color.DarkCyan;
            DataGridExtGrid.NewColumn(dg_List, "上货", 60, null, false, true);
        }

        /// <summary>
        /// Handles new shops, changed shops and upload updates alike, since all three events are
        /// routed here; each call passes all four cell values again.
        /// </summary>
        protected virtual void AttachMall(Mall mall)
		{
            var row = DataGridExtGrid.AttachRow(dg_List, mall
                , new CellData(mall.DisplayName, null, mall.LoginColor())
                , new CellData(mall.AuthText(EApiFunc.Item), null, mall.AuthColor(EApiFunc.Item))
                // A shop without a template still shows a text, so the cell can be clicked.
                , string.IsNullOrEmpty(mall.CostTmplName) ? "未选择" : mall.CostTmplName
                , new CellData(mall.UploadDisplay(), null, mall.UploadColor())
                );
            
            // Index 1 is the second column, the expiry/authorization cell, which carries the
            // shop's remarks as its tooltip.
            DataGridExtRow.GetCellByIndex(row, 1).ToolTipText = mall.Remarks;
        }

		private void OnDeleteMall(Mall mall)
        {
            DataGridExtGrid.DeleteRow(dg_List, mall);
        }

		/// <summary>
		/// The row Tag holds the Mall. The name and template columns react to a click; the other
		/// columns have no property name and fall through.
		/// </summary>
		protected virtual void OnClickContent(DataGridView dg, DataGridViewCell cell) 
		{
			// Every row is attached with its Mall as the row object, so the cast is expected to
			// yield the shop of the clicked row.
			var mall = (cell.OwningRow.Tag as Mall);
			switch (cell.OwningColumn.DataPropertyName)
			{
				case("mall_name"):
					mall.OpenMMS();
					break;
				case("cost_tmpl"):
					// TargetMall is set in the initializer, before Show, because the template form
					// reads it in its Load handler.
					new KCostTmplMgr() { TargetMall = mall }.Show(this);
					break;
			}
		}

        private async void tsb_DeleteMall_Click(object sender, EventArgs e)
        {
            var malls_sel = DataGridExtGrid.GetSelectedTags<Mall>(dg_List);
            if (malls_sel.Count == 0) return;
            bool isOk = await Displayer.Instance.MessageBoxOkCancel("提醒", "确定要删除所选店铺吗?");
            if (!isOk) return;
            // Rows are not removed here; the grid only drops a row when OnDeleteMall receives that
            // shop.
            foreach (var mall in malls_sel)
                MallMgr.Instance.DeleteMall(mall);
        }

        private void tsb_AddMall_Click(object sender, EventArgs e)
        {
            // The authorization dialog is opened for the item API, matching the item authorization
            // shown in the second column.
            new KAuthCode().SetApiId(EApiId.Item).Show(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The Mall events are static: a closed list stops following the shops.
                Mall.OnAddMall -= AttachMall;
                Mall.OnMallChanged -= AttachMall;
                Mall.OnDeleteMall -= OnDeleteMall;
                Mall.OnUploadChanged -= AttachMall;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CMallList));
            dg_List = new DataGridView();
            toolStrip1 = new ToolStrip();
            lbl_MallCount = new ToolStripLabel();
            toolStripSeparator1 = new ToolStripSeparator();
            tsb_DeleteMall = new ToolStripButton();
            toolStripSeparator6 = new ToolStripSeparator();
            tsb_AddMall = new ToolStripButton();
            ((ISupportInitialize)dg_List).BeginInit();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // dg_List
            // 
            dg_List.AllowUserToAddRows = false;
            dg_List.AllowUserToDeleteRows = false;
            dg_List.AllowUserToOrderColumns = true;
            dg_List.AllowUserToResizeRows = false;
            dg_List.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dg_List.BackgroundColor = Color.White;
            dg_List.BorderStyle = BorderStyle.None;
            dg_List.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dg_List.ColumnHeadersHeight = 24;
            dg_List.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dg_List.GridColor = SystemColors.Menu;
            dg_List.Location = new Point(2, 31);
            dg_List.Name = "dg_List";
            dg_List.RowHeadersVisible = false;
            dg_List.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dg_List.RowTemplate.Height = 23;
            dg_List.Size = new Size(371, 522);
            dg_List.TabIndex = 2;
            // 
            // toolStrip1
            // 
            toolStrip1.BackColor = Color.White;
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                lbl_MallCount,
                toolStripSeparator1,
                tsb_AddMall,
                toolStripSeparator6,
                tsb_DeleteMall});
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(376, 25);
            toolStrip1.TabIndex = 6;
            toolStrip1.Text = "toolStrip1";
            // 
            // lbl_MallCount
            // 
            lbl_MallCount.Name = "lbl_MallCount";
            lbl_MallCount.Size = new Size(0, 22);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 25);
            // 
            // tsb_DeleteMall
            // 
            tsb_DeleteMall.Image = (Image)resources.GetObject("tsb_DeleteMall.Image");
            tsb_DeleteMall.ImageTransparentColor = Color.Magenta;
            tsb_DeleteMall.Name = "tsb_DeleteMall";
            tsb_DeleteMall.Size = new Size(76, 22);
            tsb_DeleteMall.Text = "删除店铺";
            tsb_DeleteMall.Click += tsb_DeleteMall_Click;
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new Size(6, 25);
            // 
            // tsb_AddMall
            // 
            tsb_AddMall.Image = Properties.Resources.add;
            tsb_AddMall.ImageTransparentColor = Color.Magenta;
            tsb_AddMall.Name = "tsb_AddMall";
            tsb_AddMall.Size = new Size(76, 22);
            tsb_AddMall.Text = "添加店铺";
            tsb_AddMall.Click += tsb_AddMall_Click;
            // 
            // CMallList
            // 
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = Color.White;
            Controls.Add(toolStrip1);
            Controls.Add(dg_List);
            Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            Margin = new Padding(3, 4, 3, 4);
            Name = "CMallList";
            Size = new Size(376, 554);
            Load += CMallList_Load;
            ((ISupportInitialize)dg_List).EndInit();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
	}
}

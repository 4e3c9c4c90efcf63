/*
 * Lists the freight cost templates of one shop and lets the user pick which one that shop uses.
 * The grid and its click handler are set up in the constructor; on load the templates are queried
 * for TargetMall and each one becomes a row tagged with its CostTemplate. A separate pass then
 * writes the fourth column, marking the template whose Id equals the shop's CostTmplId. Toolbar
 * buttons open the shop's template pages through the shop itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;


using AppBase;

using Base;

using AppUI.CtrlExt.DataGrid;

using Logic.MallDef;
using Logic.Common;
using Logic.Touch;
using MaterialSkin.Controls;

namespace Metro.Common
{
	public class KCostTmplMgr : MaterialForm
	{
		public Mall TargetMall;

		private ToolStrip toolStrip1;
		public DataGridView dg_List;
		private ToolStripButton tsb_Mgr;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton tsb_Create;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton tsb_Refresh;
		private IContainer components = null;

		public KCostTmplMgr()
		{
			InitializeComponent();

			DataGridExtGrid.InitializeDGV(dg_List, true, 25);
			DataGridExtGrid.NewColumn(dg_List, "模板名称", 220, "com_name", false, true)
							.DefaultCellStyle.ForeColor = Color.DarkCyan;
			DataGridExtGrid.NewColumn(dg_List, "模板ID", 120, null, false, true)
							.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			DataGridExtGrid.NewColumn(dg_List, "最后编辑时间", 150, null, false, true);
			DataGridExtGrid.NewColumn(dg_List, "使用它上货", 100, "com_edit", false, true);

			DataGridExtEvent.RegisterOnClickContent(dg_List, OnClickCellContent);
		}
		private void KCostTmplMgr_Load(object sender, EventArgs e)
		{
			// TargetMall must be assigned before the form is shown, since Load reads it here and
			// the refresh queries with it.
			Text += " - " + TargetMall.DisplayName;
			tsb_Refresh_Click(null, null);
		}

		private void OnClickCellContent(DataGridView dg, DataGridViewCell cell)
		{
			var tmpl = (cell.OwningRow.Tag as CostTemplate);
			switch (cell.OwningColumn.DataPropertyName)
			{
				case "com_name":
                    // The template's Id goes into the query string of the detail page opened for
                    // this shop.
                    TargetMall.OpenLink($"https://mms.pinduoduo.com/orders/order/carriage/detail?id={tmpl.Id}");
					break;
				case "com_edit":
					// After the shop's template is changed the marks are redrawn from the shop's
					// new CostTmplId, and the selection is cleared so the clicked row does not
					// stay highlighted.
					TargetMall.SetCostTmpl(tmpl);
					RefreshChosedTmpl();
					dg_List.ClearSelection();
					break;
			}
		}

		#region [=====Operation=====]
		private void tsb_Mgr_Click(object sender, EventArgs e)
        {
            TargetMall.OpenLink("https://mms.pinduoduo.com/orders/order/carriage/list");
		}

		private void tsb_Create_Click(object sender, EventArgs e)
        {
            TargetMall.OpenLink("https://mms.pinduoduo.com/orders/order/carriage/add");
		}

        private async void tsb_Refresh_Click(object sender, EventArgs e)
        {
            // Rows are cleared before the query is awaited, so on failure the grid stays empty and
            // only the error message is shown.
            dg_List.Rows.Clear();

            var ret = await TouchItem.QueryCostTmpl(TargetMall);
            if (!ret.Success)
            {
                Displayer.Instance.MessageError(ret.Message);
                return;
            }

            foreach (var tmpl in ret.Result)
            {
                // Three values fill the first three columns; the fourth, the pick cell, is written
                // afterwards by RefreshChosedTmpl.
                DataGridExtGrid.AttachRow(dg_List, tmpl
                    , tmpl.Name
                    , tmpl.Id
                    , TimeTool.ToTimeStr_S(tmpl.UpdateStamp)
                    );
            }
            RefreshChosedTmpl();
        }

        private void RefreshChosedTmpl()
        {
            foreach(DataGridViewRow row in dg_List.Rows)
            {
                var cell = DataGridExtRow.GetCellByProp(row, "com_edit");
                var tmpl = (row.Tag as CostTemplate);

                string txt = "选为上货模板";
                Color clr = Color.DarkCyan;
                // Only the row whose Id equals the shop's current CostTmplId gets the red marker
                // text; every other row gets the pick text in DarkCyan.
                if (tmpl.Id == TargetMall.CostTmplId)
                {
                    txt = "当前上货模板";
                    clr = Color.Red;
                }
                cell.Value = txt;
                cell.Style.ForeColor = clr;
            }
        }
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			toolStrip1 = new ToolStrip();
			tsb_Mgr = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			tsb_Create = new ToolStripButton();
			toolStripSeparator2 = new ToolStripSeparator();
			tsb_Refresh = new ToolStripButton();
			dg_List = new DataGridView();
			toolStrip1.SuspendLayout();
			((ISupportInitialize)dg_List).BeginInit();
			SuspendLayout();
			// 
			// toolStrip1
			// 
			toolStrip1.Items.AddRange(new ToolStripItem[] {
				tsb_Mgr,
				toolStripSeparator1,
				tsb_Create,
				toolStripSeparator2,
				tsb_Refresh});
			toolStrip1.Location = new Point(2, 26);
			toolStrip1.Name = "toolStrip1";
			toolStrip1.Size = new Size(641, 25);
			toolStrip1.TabIndex = 0;
			toolStrip1.Text = "toolStrip1";
			// 
			// tsb_Mgr
			// 
			tsb_Mgr.Image = Properties.Resources.edit;
			tsb_Mgr.ImageTransparentColor = Color.Magenta;
			tsb_Mgr.Name = "tsb_Mgr";
			tsb_Mgr.Size = new Size(124, 22);
			tsb_Mgr.Text = "运费模板后台管理";
			tsb_Mgr.Click += tsb_Mgr_Click;
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new Size(6, 25);
			// 
			// tsb_Create
			// 
			tsb_Create.Image = Properties.Resources.create;
			tsb_Create.ImageTransparentColor = Color.Magenta;
			tsb_Create.Name = "tsb_Create";
			tsb_Create.Size = new Size(100, 22);
			tsb_Create.Text = "新建运费模板";
			tsb_Create.Click += tsb_Create_Click;
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new Size(6, 25);
			// 
			// tsb_Refresh
			// 
			tsb_Refresh.Image = Properties.Resources.refresh;
			tsb_Refresh.ImageTransparentColor = Color.Magenta;
			tsb_Refresh.Name = "tsb_Refresh";
			tsb_Refresh.Size = new Size(76, 22);
			tsb_Refresh.Text = "刷新列表";
			tsb_Refresh.Click += tsb_Refresh_Click;
			// 
			// dg_List
			// 
			dg_List.AllowUserToAddRows = false;
			dg_List.AllowUserToDeleteRows = false;
			dg_List.AllowUserToOrderColumns = true;
			dg_List.AllowUserToResizeRows = false;
			dg_List.BackgroundColor = Color.White;
			dg_List.BorderStyle = BorderStyle.None;
			dg_List.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			dg_List.ColumnHeadersHeight = 24;
			dg_List.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dg_List.Dock = DockStyle.Fill;
			dg_List.GridColor = SystemColors.Menu;
			dg_List.Location = new Point(2, 51);
			dg_List.Name = "dg_List";
			dg_List.RowHeadersVisible = false;
			dg_List.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			dg_List.RowTemplate.Height = 23;
			dg_List.Size = new Size(641, 493);
			dg_List.TabIndex = 3;
			// 
			// KCostTmplMgr
			// 
			AutoScaleDimensions = new SizeF(7F, 17F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(645, 546);
			Controls.Add(dg_List);
			Controls.Add(toolStrip1);
			Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
			IsPopWindow = true;
			Margin = new Padding(3, 4, 3, 4);
			Name = "KCostTmplMgr";
			Padding = new Padding(2, 26, 2, 2);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "运费模板管理";
			Load += KCostTmplMgr_Load;
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			((ISupportInitialize)dg_List).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

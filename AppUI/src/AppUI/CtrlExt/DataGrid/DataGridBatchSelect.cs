using System;
using System.Drawing;
using System.Windows.Forms;

namespace AppUI.CtrlExt.DataGrid
{
    /// <summary>
    /// 批量选择窗口: 勾选或取消勾选表格中第 N 行到第 M 行(从1开始, 含两端)
    /// </summary>
    public class DataGridBatchSelect : Form
    {
        DataGridView Grid;

        private Label lbl_From;
        private Label lbl_To;
        private Label lbl_Row;
        private NumericUpDown num_From;
        private NumericUpDown num_To;
        private Button btn_Select;
        private Button btn_UnSelect;

        public DataGridBatchSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 绑定表格, 行号范围默认为全部行
        /// </summary>
        public void BindGrid(DataGridView dgv)
        {
            Grid = dgv;
            // At least 1, so Minimum never exceeds Maximum. An empty grid gives the range 1..1.
            int count = Math.Max(1, dgv.RowCount);
            num_From.Minimum = 1;
            num_From.Maximum = count;
            num_From.Value = 1;
            num_To.Minimum = 1;
            num_To.Maximum = count;
            num_To.Value = count;
        }

        /// <summary>
        /// 界面行号从1开始且含两端, BatchSelect 的 maxIndex 不含
        /// </summary>
        void DoSelect(bool val)
        {
            if (Grid == null || Grid.IsDisposed) return;
            // The ends are ordered, so entering 5 to 2 covers rows 2 to 5.
            int from = (int)Math.Min(RowOf(num_From), RowOf(num_To));
            int to = (int)Math.Max(RowOf(num_From), RowOf(num_To));
            // A cell still being edited is committed first, so the batch change is not undone by
            // the pending edit.
            Grid.EndEdit();
            // Example: rows 2 to 5 on screen give BatchSelect(1, 5), which covers row indices 1 to
            // 4.
            Grid.BatchSelect(from - 1, to, val);
            // The check column is repainted so the new states show at once.
            Grid.InvalidateColumn(DataGridExtGrid.CheckIndex);
        }

        /// <summary>
        /// 以框中文字为准: Mono 的 NumericUpDown 在程序设过值后会漏记下一次键入
        /// </summary>
        static decimal RowOf(NumericUpDown num)
        {
            decimal val;
            // Text that does not parse falls back to Value. Parsed text is clamped to the range,
            // so 999 with Maximum 50 gives 50.
            if (!decimal.TryParse(num.Text, out val)) return num.Value;
            return Math.Max(num.Minimum, Math.Min(num.Maximum, val));
        }

        private void btn_Select_Click(object sender, EventArgs e)
        {
            DoSelect(true);
        }

        private void btn_UnSelect_Click(object sender, EventArgs e)
        {
            DoSelect(false);
        }

        private void InitializeComponent()
        {
            lbl_From = new Label();
            lbl_To = new Label();
            lbl_Row = new Label();
            num_From = new NumericUpDown();
            num_To = new NumericUpDown();
            btn_Select = new Button();
            btn_UnSelect = new Button();
            ((System.ComponentModel.ISupportInitialize)num_From).BeginInit();
            ((System.ComponentModel.ISupportInitialize)num_To).BeginInit();
            SuspendLayout();
            // 
            // lbl_From
            // 
            lbl_From.AutoSize = true;
            lbl_From.Location = new Point(12, 22);
            lbl_From.Name = "lbl_From";
            lbl_From.Text = "从第";
            // 
            // num_From
            // 
            num_From.Location = new Point(50, 18);
            num_From.Name = "num_From";
            num_From.Size = new Size(70, 23);
            num_From.TabIndex = 0;
            // 
            // lbl_To
            // 
            lbl_To.AutoSize = true;
            lbl_To.Location = new Point(126, 22);
            lbl_To.Name = "lbl_To";
            lbl_To.Text = "行到第";
            // 
            // num_To
            // 
            num_To.Location = new Point(176, 18);
            num_To.Name = "num_To";
            num_To.Size = new Size(70, 23);
            num_To.TabIndex = 1;
            // 
            // lbl_Row
            // 
            lbl_Row.AutoSize = true;
            lbl_Row.Location = new Point(252, 22);
            lbl_Row.Name = "lbl_Row";
            lbl_Row.Text = "行";
            // 
            // btn_Select
            // 
            btn_Select.Location = new Point(50, 56);
            btn_Select.Name = "btn_Select";
            btn_Select.Size = new Size(90, 28);
            btn_Select.TabIndex = 2;
            btn_Select.Text = "勾选";
            btn_Select.Click += btn_Select_Click;
            // 
            // btn_UnSelect
            // 
            btn_UnSelect.Location = new Point(156, 56);
            btn_UnSelect.Name = "btn_UnSelect";
            btn_UnSelect.Size = new Size(90, 28);
            btn_UnSelect.TabIndex = 3;
            btn_UnSelect.Text = "取消勾选";
            btn_UnSelect.Click += btn_UnSelect_Click;
            // 
            // DataGridBatchSelect
            // 
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(290, 100);
            Controls.Add(btn_UnSelect);
            Controls.Add(btn_Select);
            Controls.Add(lbl_Row);
            Controls.Add(num_To);
            Controls.Add(lbl_To);
            Controls.Add(num_From);
            Controls.Add(lbl_From);
            Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DataGridBatchSelect";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "批量选择";
            ((System.ComponentModel.ISupportInitialize)num_From).EndInit();
            ((System.ComponentModel.ISupportInitialize)num_To).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

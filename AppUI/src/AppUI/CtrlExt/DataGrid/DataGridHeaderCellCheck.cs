using System.Drawing;
using System.Windows.Forms;

namespace AppUI.CtrlExt.DataGrid
{
    /// <summary>
    /// Frozen, narrow checkbox column. With defaultChecked every newly added row starts ticked.
    /// </summary>
    public class DataGridColumnCheck : DataGridViewCheckBoxColumn
    {
        bool DefaultChecked;
        DataGridView Grid;

        public DataGridColumnCheck(bool defaultChecked)
        {
            DefaultChecked = defaultChecked;
            CellTemplate = new DataGridViewCheckBoxCell();
            HeaderCell = new DataGridHeaderCellCheck(defaultChecked);
            // There are only two states, so every value written here is a plain bool.
            ThreeState = false;
            Width = 25;
            Frozen = true;
            // The column is left editable so each row's box can be clicked.
            ReadOnly = false;
            SortMode = DataGridViewColumnSortMode.NotSortable;
            Resizable = DataGridViewTriState.False;
            AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        }

        protected override void OnDataGridViewChanged()
        {
            base.OnDataGridViewChanged();
            // 跟随所在的表格, 新增行时写入默认勾选值
            if (Grid != null) Grid.RowsAdded -= OnRowsAdded;
            Grid = DataGridView;
            if (Grid != null) Grid.RowsAdded += OnRowsAdded;
        }

        void OnRowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // The RowCount bound keeps the loop inside the grid if the reported range runs past
            // its end.
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount && i < Grid.RowCount; i++)
            {
                var row = Grid.Rows[i];
                if (row.IsNewRow) continue;
                var cell = row.Cells[Index];
                // Only empty cells get the default, so a value set while the row was added is
                // kept.
                if (cell.Value == null) cell.Value = DefaultChecked;
            }
        }
    }

    /// <summary>
    /// Header cell that draws a checkbox. A click ticks or clears every row of its column.
    /// </summary>
    public class DataGridHeaderCellCheck : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// This changes only on header clicks. Ticking rows one by one does not update it.
        /// </summary>
        bool IsChecked;

        public DataGridHeaderCellCheck(bool isChecked = false)
        {
            IsChecked = isChecked;
            ToolTipText = "点击全选/全不选";
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            // 复选框 13x13, 居中绘制
            int size = 13;
            // For example, a cell 25 wide starting at x 0 puts the box at x = (25 - 13) / 2 = 6.
            int x = cellBounds.X + (cellBounds.Width - size) / 2;
            int y = cellBounds.Y + (cellBounds.Height - size) / 2;
            ControlPaint.DrawCheckBox(graphics, x, y, size, size, IsChecked ? ButtonState.Checked : ButtonState.Normal);
        }

        /// <summary>
        /// 表格的 ColumnHeaderMouseClick 转来 (Mono 不把表头点击交给表头单元格)
        /// </summary>
        internal void OnClickHeader(DataGridViewCellMouseEventArgs e)
        {
            var dgv = DataGridView;
            if (dgv == null || e.Button != MouseButtons.Left) return;

            IsChecked = !IsChecked;
            // 先结束编辑, 否则正在编辑的复选框仍显示旧值
            dgv.EndEdit();
            int col = OwningColumn.Index;
            for (int i = 0; i < dgv.RowCount; i++)
            {
                var row = dgv.Rows[i];
                if (row.IsNewRow) continue;
                // Hidden rows are set too, although IsSelected ignores them.
                row.Cells[col].Value = IsChecked;
            }
            // The column is repainted so the header box and every row box show the new state.
            dgv.InvalidateColumn(col);
        }
    }
}

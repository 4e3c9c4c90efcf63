/*
 * Defines the serial-number column that InitializeDGV places at index 0. Its cells draw each row's
 * 1-based position, and its header draws an icon that grows while the mouse is over it and opens
 * the batch-select window when clicked. Hover state is a per-header flag set by the mouse enter
 * and leave overrides and read by Paint. The click reaches the header through the grid's
 * ColumnHeaderMouseClick handler in DataGridExtGrid.
 */
using AppUI.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace AppUI.CtrlExt.DataGrid
{
    public class DataGridColumnSerial : DataGridViewTextBoxColumn
    {
        public DataGridColumnSerial()
        {
            CellTemplate = new DataGridCellSerial();
            HeaderCell = new DataGridHeaderCellSerial();
            // Default width only; NewSerialColumn overrides it.
            Width = 40;
            // Frozen, not sortable and fixed in size, so the number column stays at the left while
            // scrolling and cannot start a sort.
            Frozen = true;
            ReadOnly = true;
            SortMode = DataGridViewColumnSortMode.NotSortable;
            Resizable = DataGridViewTriState.False;
            AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        }
    }

    public class DataGridHeaderCellSerial : DataGridViewColumnHeaderCell
    {
        bool IsMouseOver = false;
        public DataGridHeaderCellSerial()
        {
            ToolTipText = "点击批量选择";
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            // Icon is 18 px on hover and 15 otherwise, centered: in a 25×22 cell at (0,0) with
            // size 15, x = 12 - 7 = 5 and y = 11 - 7 = 4.
            int size = IsMouseOver ? 18 : 15;
            int x = cellBounds.Location.X + cellBounds.Width / 2 - size / 2;
            int y = cellBounds.Location.Y + cellBounds.Height / 2 - size / 2;
            graphics.DrawImage(Resources.batch, x, y, size, size);
        }

        protected override void OnMouseEnter(int rowIndex)
        {
            base.OnMouseEnter(rowIndex);
            IsMouseOver = true;
        }

        protected override void OnMouseLeave(int rowIndex)
        {
            base.OnMouseLeave(rowIndex);
            IsMouseOver = false;
        }

        /// <summary>
        /// 表格的 ColumnHeaderMouseClick 转来 (Mono 不把表头点击交给表头单元格)
        /// </summary>
        internal void OnClickHeader(DataGridViewCellMouseEventArgs e)
        {
            // Each click opens a new non-modal, topmost window bound to this header's grid.
            DataGridBatchSelect form = new DataGridBatchSelect();
            form.TopMost = true;
            form.BindGrid(this.DataGridView);
            form.Show();
        }
    }

    public class DataGridCellSerial : DataGridViewTextBoxCell
    {
        /// <summary>
        /// The number comes from rowIndex at paint time instead of being stored in Value, so it
        /// follows the row's current display position after inserts and removals; the text is drawn
        /// in a rectangle inset by 2 px on each side.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);


            Rectangle rect = cellBounds;
            rect.Inflate(-2, -2);

            TextRenderer.DrawText(
                graphics,
                (rowIndex + 1).ToString(),
                cellStyle.Font,
                rect,
                cellStyle.ForeColor,
                TextFormatFlags.VerticalCenter);
        }
    }
}

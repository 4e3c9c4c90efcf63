/*
 * CellData carries a value plus an optional tag and colors for one cell. The row extensions write
 * values into the data columns from BeginIndex on, read cells back by position or property name,
 * decide whether a row counts as selected, and turn a row into a CSV line. A cell whose tag is a
 * URL string is colored here and exports its URL in place of its displayed text, which ties
 * AttachData to the grid's URL click handling and its export.
 */
using AppBase.Common;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace AppUI.CtrlExt.DataGrid
{
    /// <summary>
    /// Wrapping a value in CellData is the only way to give a cell a tag or colors through
    /// AttachData; a plain value clears the cell's tag.
    /// </summary>
    public class CellData
    {
        public object Value { get; private set; }
        public object Tag { get; private set; }

        public Color? ForeColor;
        public Color? BackColor;

        public CellData(object val, object tag = null, Color? foreColor = null, Color? backColor = null)
        {
            Value = val;
            Tag = tag;

            ForeColor = foreColor;
            BackColor = backColor;
        }
    }

    public static class DataGridExtRow
    {
        public static DataGridViewCell GetCellByIndex(this DataGridViewRow row, int index)
        {
            var column = row.DataGridView.GetColumnByIndex(index);
            if (column == null) return null;
            return row.Cells[column.Index];
        }

        public static DataGridViewCell GetCellByProp(this DataGridViewRow row, string property)
        {
            var column = row.DataGridView.GetColumnByProp(property);
            if (column == null) return null;
            return row.Cells[column.Index];
        }

        /// <summary>
        /// A hidden row is never selected even if its box is ticked; EditedFormattedValue includes
        /// an edit in progress, so a box that was just clicked counts before the edit is committed.
        /// </summary>
        public static bool IsSelected(this DataGridViewRow row)
        {
            if (!row.Visible) return false;
            DataGridViewCell checkbox = row.Cells[DataGridExtGrid.CheckIndex];
            return System.Convert.ToBoolean(checkbox.EditedFormattedValue);
        }

        /// <summary>
        /// datas[i] goes to column BeginIndex + i, so the first value lands in column 2; passing
        /// fewer values than data columns leaves the remaining cells untouched.
        /// </summary>
        public static void AttachData(this DataGridViewRow row, object rowTag, params object[] datas)
        {
            row.Tag = rowTag;
            for (int i = 0; i < datas.Length; i++)
            {
                int index = i + DataGridExtGrid.BeginIndex;
                DataGridViewCell cell = row.Cells[index];

                object data = datas[i];
                if (data is CellData)
                {
                    CellData cellData = data as CellData;
                    cell.Value = cellData.Value;
                    cell.Tag = cellData.Tag;
                    // URL tags get DarkCyan text, but an explicit ForeColor applied next overrides
                    // it.
                    if (cellData.Tag != null && cellData.Tag.ToString().IsUrl())
                    {
                        cell.Style.ForeColor = Color.DarkCyan;
                    }

                    if (cellData.ForeColor != null)
                    {
                        cell.Style.ForeColor = cellData.ForeColor.Value;
                    }
                    if (cellData.BackColor != null)
                    {
                        cell.Style.BackColor = cellData.BackColor.Value;
                    }
                }
                else
                {
                    // Clearing the tag keeps a URL tag from an earlier refill through AttachRow
                    // from making the cell clickable or exporting as a link.
                    cell.Value = data;
                    cell.Tag = null;
                }
            }
        }

        /// <summary>
        /// Skips the serial and check columns, drops CR and LF and turns commas into spaces so each
        /// value stays one field on one line: "a,b\nc" becomes "a bc". A string tag that passes
        /// IsUrl replaces the displayed value.
        /// </summary>
        public static string GetExportContent(this DataGridViewRow row)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = DataGridExtGrid.BeginIndex; i < row.Cells.Count; i++)
            {
                DataGridViewCell cell = row.Cells[i];
                string val = cell.Value == null ? string.Empty : cell.Value.ToString();
                if (cell.Tag != null && cell.Tag is string)
                {
                    string url = cell.Tag as string;
                    if (url.IsUrl()) val = url;
                }
                val = val.Replace("\r", "");
                val = val.Replace("\n", "");
                val = val.Replace(',', ' ');
                sb.Append(val);
                if (i < row.Cells.Count - 1) sb.Append(",");
            }

            return sb.ToString();
        }


    }

}

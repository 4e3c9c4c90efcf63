/*
 * Extension methods that give a DataGridView a fixed layout: column 0 shows serial numbers, column
 * 1 (CheckIndex) holds checkboxes, and data columns start at BeginIndex 2. InitializeDGV must run
 * before any data column is added, because the index-based helpers here and in the row extensions
 * depend on that order; rows are matched to domain objects through Row.Tag. "Selected" here means
 * a visible row whose checkbox is ticked, not the grid's highlight, and that meaning drives
 * removal, tag collection and CSV export. The label and tab binders hook row add and remove events
 * so counts in titles stay current.
 */
using AppBase;
using AppBase.Common;
using AppUI.Common;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using Base;
using AppBase.PlatUserDef;
using System.Text;

namespace AppUI.CtrlExt.DataGrid
{
    public static class DataGridExtGrid
    {
        /// <summary>
        /// Index of the first data column; the serial and check columns added by InitializeDGV
        /// occupy 0 and 1.
        /// </summary>
        public static readonly int BeginIndex = 2;
        /// <summary>
        /// Column whose checkbox decides whether a row counts as selected.
        /// </summary>
        public static readonly int CheckIndex = 1;
        /// <summary>
        /// The serial column must be added first and the check column second so they land at
        /// indices 0 and 1. A second call would add another pair of columns and attach every
        /// handler again.
        /// </summary>
        public static void InitializeDGV(this DataGridView dgv, bool defaultChecked = true, int serialWidth = 25)
        {
            dgv.EnableDoubleBuffer();
            dgv.NewSerialColumn(serialWidth);
            dgv.NewCheckColumn(defaultChecked);
            dgv.RegisterOnClickContent(OnClickUrlCell);
            // Shift-click range toggling of checkboxes; it runs on mouse down, before the clicked
            // checkbox toggles itself.
            dgv.CellMouseDown += OnCellClick_BatchSelect;
            dgv.ColumnHeaderMouseClick += OnClickHeader;
        }
        /// <summary>
        /// Passes the click to whichever custom header type the column has; with a plain header
        /// both null-conditional calls are skipped and nothing happens.
        /// </summary>
        static void OnClickHeader(object sender, DataGridViewCellMouseEventArgs e)
        {
            var header = (sender as DataGridView).Columns[e.ColumnIndex].HeaderCell;
            (header as DataGridHeaderCellSerial)?.OnClickHeader(e);
            (header as DataGridHeaderCellCheck)?.OnClickHeader(e);
        }
        public static void EnableDoubleBuffer(this DataGridView dgv)
        {
            // DoubleBuffered is a protected Control property, so it is set through reflection with
            // NonPublic binding; double buffering reduces flicker on repaint.
            PropertyInfo pi = dgv.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, true, null);
        }
        /// <summary>
        /// Each binder returns early on a null button, so any subset of the three buttons can be
        /// wired.
        /// </summary>
        public static void BindTsbButtons(this DataGridView dgv, ToolStripButton remove = null, ToolStripButton clean = null, ToolStripButton export = null, string fileName = null)
        {
            dgv.BindTsbRemove(remove);
            dgv.BindTsbClean(clean);
            dgv.BindTsbExport(export, fileName);
        }
        public static void BindTsbRemove(this DataGridView dgv, ToolStripButton remove)
        {
            if (remove == null) return;
            remove.Click += (s, e) =>
            {
                // Rows are gathered into a list before any removal, because removing while walking
                // by index would skip the row after each removed one; only checked, visible rows
                // are taken.
                var rows = dgv.GetSelectedRows();
                foreach (var r in rows)
                {
                    dgv.Rows.Remove(r);
                }
            };
        }
        public static void BindTsbClean(this DataGridView dgv, ToolStripButton clean)
        {
            if (clean == null) return;
            clean.Click += (s, e) =>
            {
                // Clears every row regardless of checkbox state, unlike the remove button.
                dgv.Rows.Clear();
            };
        }
        public static void BindTsbExport(this DataGridView dgv, ToolStripButton export, string fileName)
        {
            if (export == null) return;
            export.Click += (s, e) =>
            {
                // fileName was captured when the button was bound, so later changes to the
                // caller's variable do not affect exports.
                dgv.ExportToCsv(fileName);
            };
        }
        /// <summary>
        /// An empty text keeps the control's current text as the base label; otherwise the control
        /// is set to the given text. The base is captured so updates show, for example, "Results
        /// (3)" and return to "Results" at zero rows.
        /// </summary>
        public static void BindCtrlText(this DataGridView dgv, Control ctrl, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                text = ctrl.Text;
            }
            else
            {
                ctrl.Text = text;
            }

            Action<DataGridView> onRowCountChanged = (d) =>
            {
                ctrl.Text = dgv.RowCount == 0 ? text : $"{text} ({dgv.RowCount})";
            };
            dgv.RegisterOnRowChanged(onRowCountChanged);
        }
        /// <summary>
        /// Separate overload because ToolStripLabel is a ToolStripItem, not a Control; the logic
        /// matches the Control version.
        /// </summary>
        public static void BindCtrlText(this DataGridView dgv, ToolStripLabel ctrl, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                text = ctrl.Text;
            }
            else
            {
                ctrl.Text = text;
            }

            Action<DataGridView> onRowCountChanged = (d) =>
            {
                ctrl.Text = dgv.RowCount == 0 ? text : $"{text} ({dgv.RowCount})";
            };
            dgv.RegisterOnRowChanged(onRowCountChanged);
        }

        /// <summary>
        /// Unlike BindCtrlText, only null (not empty) keeps the tab's current text, and the count
        /// is appended without a space, for example "Log(12)".
        /// </summary>
        public static void BindTabTitle(this DataGridView dg, TabPage tabPage, string name = null)
        {
            if (name == null)
            {
                name = tabPage.Text;
            }
            else
            {
                tabPage.Text = name;
            }

            Action<DataGridView> onRowCountChanged = (d) =>
            {
                tabPage.Text = dg.RowCount == 0 ? name : $"{name}({dg.RowCount})";
            };
            dg.RegisterOnRowChanged(onRowCountChanged);
        }

        /// <summary>
        /// Non-negative indices count from the first data column, so 0 maps to column 2; negative
        /// indices count from the end, so -1 in a 6-column grid gives column 5.
        /// </summary>
        public static DataGridViewColumn GetColumnByIndex(this DataGridView dgv, int index)
        {
            if (index < 0)
            {
                return dgv.Columns[dgv.Columns.Count + index];
            }
            return dgv.Columns[index + BeginIndex];
        }

        /// <summary>
        /// Linear scan that returns the first column whose DataPropertyName matches exactly, or
        /// null when none does.
        /// </summary>
        public static DataGridViewColumn GetColumnByProp(this DataGridView dgv, string property)
        {
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                if (dgv.Columns[i].DataPropertyName == property)
                {
                    return dgv.Columns[i];
                }
            }
            return null;
        }

        public static DataGridViewTextBoxColumn NewColumn(this DataGridView dgv, string header, int width, string property = null, bool isFrozen = false, bool readOnly = true) => dgv.NewColumn<DataGridViewTextBoxColumn>(header, width, property, isFrozen, readOnly);
        /// <summary>
        /// Private so the serial column is added only by InitializeDGV, at index 0. The width set
        /// here overrides the 40 from DataGridColumnSerial's constructor, and InitializeDGV passes
        /// 25 by default.
        /// </summary>
        static void NewSerialColumn(this DataGridView dgv, int width = 40)
        {
            var c = new DataGridColumnSerial();
            c.Width = width;
            dgv.Columns.Add(c);
        }
        static void NewCheckColumn(this DataGridView dgv, bool defaultChecked = true)
        {
            dgv.Columns.Add(new DataGridColumnCheck(defaultChecked));
        }
        /// <summary>
        /// Columns are appended, so a data column's index is its add order plus BeginIndex; values
        /// passed to AttachData must follow that same order.
        /// </summary>
        public static T NewColumn<T>(this DataGridView dgv, string header, int width, string property = null, bool isFrozen = false, bool readOnly = true)
        where T : DataGridViewColumn, new()
        {
            T newColumn = new T();
            newColumn.HeaderText = header;
            newColumn.Width = width;
            newColumn.DataPropertyName = property;
            newColumn.Frozen = isFrozen;
            newColumn.ReadOnly = readOnly;
            dgv.Columns.Add(newColumn);
            return newColumn;
        }

        /// <summary>
        /// Upsert keyed by the tag: a row whose Tag is the same object is refilled in place;
        /// otherwise a new row is appended at the bottom.
        /// </summary>
        public static DataGridViewRow AttachRow(this DataGridView dgv, object tag, params object[] datas)
        {
            DataGridViewRow row = dgv.GetRow(tag);
            if (row == null)
            {
                row = dgv.NewRow(tag, datas);
            }
            else
            {
                row.AttachData(tag, datas);
            }
            return row;
        }
        public static DataGridViewRow NewRow(this DataGridView dgv, object tag, params object[] datas)
        {
            // Rows.Add() returns the new row's index, which is used to fetch the row and fill it.
            DataGridViewRow row = dgv.Rows[dgv.Rows.Add()];
            row.AttachData(tag, datas);
            return row;
        }
        public static DataGridViewRow InsertRow(this DataGridView dgv, object tag, params object[] datas)
        {
            // Inserts one blank row at the top, so every existing row moves down one index.
            dgv.Rows.Insert(0, 1);
            DataGridViewRow row = dgv.Rows[0];
            row.AttachData(tag, datas);
            return row;
        }
        public static DataGridViewRow GetRow(this DataGridView dgv, object tag)
        {
            for (int i = 0; i < dgv.RowCount; i++)
            {
                DataGridViewRow row = dgv.Rows[i];
                // Rows without a tag are skipped, so a null tag never finds a row.
                if (row.Tag == null)
                {
                    continue;
                }

                // Object == compares references, so two separately boxed equal values, such as two
                // boxed ints of 5, do not match.
                if (row.Tag == tag) return row;
            }
            return null;
        }
        /// <summary>
        /// Every non-null Tag is cast to T, so a row whose tag is of another type throws
        /// InvalidCastException instead of being skipped.
        /// </summary>
        public static DataGridViewRow GetRow<T>(this DataGridView dgv, BAction<bool, T> predicate)
        {
            for (int i = 0; i < dgv.RowCount; i++)
            {
                DataGridViewRow row = dgv.Rows[i];
                if (row.Tag == null)
                {
                    continue;
                }

                if (predicate((T)row.Tag)) return row;
            }
            return null;
        }

        /// <summary>
        /// Compares through UniqueId.Equals instead of by reference, so a separate but equal id
        /// object still finds the row; rows whose tag is not an IUniqueObject are skipped.
        /// </summary>
        public static DataGridViewRow GetRowById(this DataGridView dgv, object id)
        {
            for (int i = 0; i < dgv.RowCount; i++)
            {
                DataGridViewRow row = dgv.Rows[i];
                if (row.Tag == null)
                {
                    continue;
                }

                IUniqueObject uniqueObj = row.Tag as IUniqueObject;
                if (uniqueObj == null)
                {
                    continue;
                }

                if (uniqueObj.UniqueId.Equals(id)) return row;
            }
            return null;
        }

        /// <summary>
        /// Removes only the first matching row and does nothing when none matches; the two
        /// overloads below behave the same way.
        /// </summary>
        public static void DeleteRow(this DataGridView dgv, object tag)
        {
            DataGridViewRow row = dgv.GetRow(tag);
            if (row == null) return;
            dgv.Rows.Remove(row);
        }

        public static void DeleteRow<T>(this DataGridView dgv, BAction<bool, T> predicate)
        {
            DataGridViewRow row = dgv.GetRow<T>(predicate);
            if (row == null) return;
            dgv.Rows.Remove(row);
        }

        public static void DeleteRowById(this DataGridView dgv, object id)
        {
            DataGridViewRow row = dgv.GetRowById(id);
            if (row == null) return;
            dgv.Rows.Remove(row);
        }

        /// <summary>
        /// The anchor is the first entry of SelectedCells and must sit in a check column, and the
        /// clicked cell must too; without Shift, or with no cell selected, the click passes through
        /// untouched.
        /// </summary>
        static void OnCellClick_BatchSelect(object sender, DataGridViewCellMouseEventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                return;
            }

            var dg = sender as DataGridView;
            DataGridViewCell start;
            if (dg.SelectedCells.Count > 0)
            {
                start = dg.SelectedCells[0];

                var column = dg.Columns[start.ColumnIndex];
                if (!(column.HeaderCell is DataGridHeaderCellCheck))
                {
                    return;
                }
            }
            else
            {
                return;
            }

            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                DataGridViewCell end = dg[e.ColumnIndex, e.RowIndex];

                var column = dg.Columns[e.ColumnIndex];
                if (!(column.HeaderCell is DataGridHeaderCellCheck))
                {
                    return;
                }

                // Shift-clicking the anchor cell itself changes nothing.
                if (end == start)
                {
                    return;
                }

                // EditedFormattedValue includes an uncommitted edit, and negating it predicts the
                // state the clicked box will have after its own toggle: if it is unchecked,
                // isChecked is true and every other row in the range becomes checked.
                bool isChecked = !Convert.ToBoolean((end as DataGridViewCheckBoxCell).EditedFormattedValue);
                int minIndex = start.RowIndex > end.RowIndex ? end.RowIndex : start.RowIndex;
                int maxIndex = start.RowIndex > end.RowIndex ? start.RowIndex : end.RowIndex;
                // Both ends are included. For example, rows 2 to 5 set 4 checkboxes. The clicked
                // box is left to its own toggle, which gives it the same value.
                for (int index = minIndex; index <= maxIndex; index++)
                {
                    if (index == end.RowIndex) continue;
                    DataGridViewRow row = dg.Rows[index];
                    DataGridViewCheckBoxCell cell = row.Cells[DataGridExtGrid.CheckIndex] as DataGridViewCheckBoxCell;
                    cell.Value = isChecked;
                }
            }

        }

        /// <summary>
        /// Here maxIndex is exclusive, unlike the shift-click range: BatchSelect(2, 5, true) checks
        /// rows 2, 3 and 4. Both bounds are clamped, so (-3, 100) on a 10-row grid covers rows 0 to
        /// 9. Hidden rows are set too, though IsSelected ignores them.
        /// </summary>
        public static void BatchSelect(this DataGridView dgv, int minIndex, int maxIndex, bool val)
        {
            if (minIndex < 0) minIndex = 0;
            if (maxIndex > dgv.RowCount) maxIndex = dgv.RowCount;
            for (int i = minIndex; i < maxIndex; i++)
            {
                DataGridViewRow row = dgv.Rows[i];
                DataGridViewCheckBoxCell cell = row.Cells[DataGridExtGrid.CheckIndex] as DataGridViewCheckBoxCell;
                cell.Value = val;
            }
        }

        /// <summary>
        /// Walks rows in index order, so the list follows grid order; a row counts when IsSelected
        /// is true, which is the checkbox rule, not the grid's highlight.
        /// </summary>
        public static List<DataGridViewRow> GetSelectedRows(this DataGridView dg)
        {
            List<DataGridViewRow> list = new List<DataGridViewRow>();
            for (int i = 0; i < dg.Rows.Count; i++)
            {
                DataGridViewRow row = dg.Rows[i];
                if (!row.IsSelected())
                {
                    continue;
                }

                list.Add(row);
            }
            return list;
        }

        /// <summary>
        /// Rows whose Tag is not a T, including null, are left out.
        /// </summary>
        public static List<T> GetSelectedTags<T>(this DataGridView dg) where T : class
        {
            List<T> list = new List<T>();
            foreach (var row in dg.GetSelectedRows())
            {
                if (row.Tag is T) list.Add(row.Tag as T);
            }
            return list;
        }

        /// <summary>
        /// Only cells whose Tag text passes IsUrl react, which are the cells given a URL tag
        /// through CellData in AttachData.
        /// </summary>
        static void OnClickUrlCell(DataGridView dgv, DataGridViewCell cell)
        {
            if (cell.Tag == null) return;
            if (!cell.Tag.ToString().IsUrl()) return;
            cell.Tag.ToString().OpenLink();
        }

        /// <summary>
        /// An empty grid shows an error and returns before the save helper is called; a grid with
        /// rows but none checked still exports the header line alone.
        /// </summary>
        public static void ExportToCsv(this DataGridView dgv, string fileName)
        {
            if (dgv.Rows.Count == 0)
            {
                Displayer.Instance.MessageError("没有数据可导出");
                return;
            }
            string content = dgv.GetExportContent();
            KTool.ChoseFileAndSaveText(EFilter.CsvTxt, fileName, content);
        }

        /// <summary>
        /// The header skips the serial and check columns: with columns Serial, Check, Name and Url
        /// it reads "Name,Url". Only checked, visible rows follow, one line each from the row's
        /// GetExportContent, which starts at the same BeginIndex so fields line up with the header.
        /// </summary>
        public static string GetExportContent(this DataGridView dgv)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder headText = new StringBuilder();
            for (int i = BeginIndex; i < dgv.ColumnCount; i++)
            {
                DataGridViewColumn column = dgv.Columns[i];
                headText.Append(column.HeaderText);
                if (i < dgv.ColumnCount - 1) headText.Append(",");
            }
            sb.AppendLine(headText.ToString());

            foreach (DataGridViewRow row in dgv.GetSelectedRows())
            {
                sb.AppendLine(row.GetExportContent());
            }
            return sb.ToString();
        }
    }

}

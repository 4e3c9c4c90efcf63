/*
 * Extension methods that subscribe caller callbacks to DataGridView cell and row events, turning
 * each event's column and row indices into the cell object before calling back. The cell wrappers
 * drop events whose row or column index is negative, which filters out column-header and
 * row-header cells, so these callbacks only see body cells. Each call adds another handler and
 * none are removed, so registering the same callback twice makes it fire twice.
 * RegisterOnRowChanged fires when rows are added and when they are removed, and passes only the
 * grid.
 */
using System;
using System.Windows.Forms;

namespace AppUI.CtrlExt.DataGrid
{
    public static class DataGridExtEvent
    {
        public static void RegisterOnClickContent(this DataGridView dg, Action<DataGridView, DataGridViewCell> onClick)
        {
            // The lambda captures dg, so the cell is looked up on the grid the handler was
            // attached to, not through the sender argument; a null callback is skipped by the
            // null-conditional call.
            dg.CellContentClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var cell = dg[e.ColumnIndex, e.RowIndex];
                onClick?.Invoke(dg, cell);
            };
        }
        public static void RegisterOnClickCell(this DataGridView dg, Action<DataGridView, DataGridViewCell> onClick)
        {
            dg.CellClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var cell = dg[e.ColumnIndex, e.RowIndex];
                onClick?.Invoke(dg, cell);
            };
        }
        public static void RegisterDoubleClickCell(this DataGridView dg, Action<DataGridView, DataGridViewCell> onDoubleClick)
        {
            dg.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var cell = dg[e.ColumnIndex, e.RowIndex];
                onDoubleClick?.Invoke(dg, cell);
            };
        }
        public static void RegisterMouseEnter(this DataGridView dg, Action<DataGridView, DataGridViewCell> onMouseEnter)
        {
            dg.CellMouseEnter += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var cell = dg[e.ColumnIndex, e.RowIndex];
                onMouseEnter?.Invoke(dg, cell);
            };
        }
        public static void RegisterMouseLeave(this DataGridView dg, Action<DataGridView, DataGridViewCell> onMouseLeave)
        {
            dg.CellMouseLeave += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var cell = dg[e.ColumnIndex, e.RowIndex];
                onMouseLeave?.Invoke(dg, cell);
            };
        }
        public static void RegisterMouseMove(this DataGridView dg, Action<DataGridView, DataGridViewCell> onMouseMove)
        {
            dg.CellMouseMove += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var cell = dg[e.ColumnIndex, e.RowIndex];
                onMouseMove?.Invoke(dg, cell);
            };
        }
        /// <summary>
        /// Reacts only to the right mouse button, which suits opening a context menu on a body
        /// cell.
        /// </summary>
        public static void RegisterMouseUpCell_R(this DataGridView dg, Action<DataGridView, DataGridViewCell> onMouseUp)
        {
            dg.CellMouseUp += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                if (e.Button != MouseButtons.Right) return;
                var cell = dg[e.ColumnIndex, e.RowIndex];

                onMouseUp?.Invoke(dg, cell);

                // The cell is marked selected only after the callback returns, so inside the
                // callback this step has not happened yet.
                cell.Selected = true;
            };
        }

        /// <summary>
        /// The callback receives only the grid, so a handler that needs the count must read
        /// RowCount itself, as the title binders in DataGridExtGrid do.
        /// </summary>
        public static void RegisterOnRowChanged(this DataGridView dg, Action<DataGridView> onRowChanged)
        {
            dg.RowsAdded += (s, e) =>
            {
                onRowChanged.Invoke(dg);
            };
            dg.RowsRemoved += (s, e) =>
            {
                onRowChanged.Invoke(dg);
            };
        }
    }
}

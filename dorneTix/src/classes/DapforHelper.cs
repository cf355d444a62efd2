/*
 * Adapts the grid library's UI to the application. LocalizeGrid copies translated captions from
 * the resource file into the library's localization strings. SetGridCopy gives a grid a keyboard
 * shortcut that copies its selected rows as text.
 */
using Dapfor.Net.Ui;

namespace dorneTix.classes
{
    internal static class DapforHelper
    {
        /// <summary>
        /// Localization is used through its type name, so these assignments apply process-wide
        /// rather than to one grid.
        /// </summary>
        internal static void LocalizeGrid()
        {
            Localization.All = Properties.Resources.all;
            Localization.AllColumns = Properties.Resources.allColumns;
            Localization.Apply = Properties.Resources.apply;
            Localization.Cancel = Properties.Resources.cancel;
            Localization.ColumnConfiguration = Properties.Resources.columnConfigurator;
            Localization.GroupBy = Properties.Resources.groupBy;
            Localization.Grouping = Properties.Resources.grouping;
            Localization.GroupPanel = Properties.Resources.groupPanel;
            Localization.Ok = Properties.Resources.ok;
            Localization.OrderAsc = Properties.Resources.orderAsc;
            Localization.OrderCancel = Properties.Resources.orderClear;
            Localization.OrderDesc = Properties.Resources.orderDesc;
            Localization.SelectAll = Properties.Resources.selectAll;
            Localization.Settings = Properties.Resources.settings;
            Localization.Toggle = Properties.Resources.toggle;
            Localization.UnGroupBy = Properties.Resources.ungroupBy;
            Localization.UnOrder = Properties.Resources.unorderBy;
            Localization.UnselectAll = Properties.Resources.unselectAll;
            Localization.VisibleColumns = Properties.Resources.visibleColumns;
            Localization.Visible = Properties.Resources.visible;
        }

        /// <summary>
        /// Ctrl+C copies the selected rows of the grid to the clipboard: the visible columns,
        /// tab-separated, one line a row.
        /// </summary>
        internal static void SetGridCopy(Grid grid)
        {
            // Each call subscribes one more handler to the grid's KeyDown event.
            grid.KeyDown += (s, e) =>
            {
                // Only Control is checked, so Ctrl+Shift+C copies too. With no selection, the key
                // is left to the grid.
                if (!(e.Control && e.KeyCode == System.Windows.Forms.Keys.C) || grid.Selection.Count == 0) return;
                var sb = new System.Text.StringBuilder();
                foreach (Row row in grid.Selection)
                {
                    var line = new System.Collections.Generic.List<string>();
                    foreach (Column col in grid.Headers[0].Columns)
                        if (col.Visible) line.Add(System.Convert.ToString(row[col.Id].Value));
                    sb.AppendLine(string.Join("\t", line));
                }
                // The text is never empty here, because each selected row appended at least a line
                // break, and Clipboard.SetText rejects an empty string.
                System.Windows.Forms.Clipboard.SetText(sb.ToString());
                e.Handled = true;
            };
        }
    }
}

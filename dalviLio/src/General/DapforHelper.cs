using System;
using System.Data;
using System.Drawing.Design;
using Dapfor.Net.Filters;
using Dapfor.Net.Ui;
using dalviLio.General.DapforExtras;

namespace dalviLio.General
{
    /// <summary>
    /// Pomocné funkce pro grid Dapfor (filtry a editory podle typu, data zobrazená v gridu)
    /// </summary>
    internal static class DapforHelper
    {
        /// <summary>
        /// Filtr hlavičky podle typu sloupce: pro datum DateFilter, jinak výběr hodnot
        /// </summary>
        public static UITypeEditor FilterByType(this Type type)
        {
            if (IsDate(type))
                return new DateFilter();
            return new ValueEqualityCheckBoxFilter();
        }

        public static UITypeEditor EditorByType(Type type, bool isPrimary)
        {
            return EditorByType(type, isPrimary, null);
        }

        /// <summary>
        /// Editor buňky podle typu sloupce: pro datum DateTimePickerEditor (s formátem), jinak
        /// výchozí textový editor gridu (null). Klíčový sloupec nesmí být prázdný.
        /// </summary>
        public static UITypeEditor EditorByType(Type type, bool isPrimary, string format)
        {
            if (IsDate(type))
            {
                DateTimePickerEditor editor = new DateTimePickerEditor();
                if (!String.IsNullOrEmpty(format))
                    editor.Format = format;
                if (isPrimary)
                    editor.EmptyObject = null;
                return editor;
            }
            return null;
        }

        /// <summary>
        /// Zkopíruje data zobrazená v gridu (po filtrech, bez řádků skupin) do nové tabulky;
        /// captions = true: sloupce pojmenované titulky sloupců gridu, jinak jejich Id.
        /// </summary>
        public static DataTable GetGridData(Grid grid, bool captions)
        {
            DataTable source = grid.DataSource as DataTable;
            DataTable result = new DataTable("Data");
            Header header = grid.Headers[0];
            foreach (Column column in header.Columns)
            {
                if (!column.Visible)
                    continue;
                string name = captions && !String.IsNullOrEmpty(column.Name) && !result.Columns.Contains(column.Name) ? column.Name : column.Id;
                Type type = source != null && source.Columns.Contains(column.Id) ? source.Columns[column.Id].DataType : typeof(object);
                result.Columns.Add(name, type).ExtendedProperties["Id"] = column.Id;
            }
            foreach (Row row in grid.GetAllVisibleDataRows())
            {
                DataRow dr = result.NewRow();
                foreach (DataColumn dc in result.Columns)
                {
                    object value = row[(string)dc.ExtendedProperties["Id"]].Value;
                    dr[dc] = value ?? DBNull.Value;
                }
                result.Rows.Add(dr);
            }
            return result;
        }

        private static bool IsDate(Type type)
        {
            return type == typeof(DateTime) || type == typeof(DateTime?);
        }
    }
}

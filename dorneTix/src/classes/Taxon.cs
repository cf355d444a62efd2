using System.Data;

namespace dorneTix.classes
{
    /// <summary>
    /// Display text of a stored tree species: its local name from the code list C_TAXONY when
    /// one is given, else the stored name.
    /// </summary>
    public static class Taxon
    {
        public static string Display(string taxon)
        {
            if (string.IsNullOrEmpty(taxon) || Program.MainForm == null) return taxon;
            DataSet lk = Program.MainForm.getLookupTable("C_TAXONY");
            if (lk.Tables.Count != 1 || !lk.Tables[0].Columns.Contains("TAXON_LOCAL")) return taxon;
            foreach (DataRow r in lk.Tables[0].Rows)
            {
                if (taxon.Equals(r["TAXON"].ToString()))
                {
                    string local = r["TAXON_LOCAL"].ToString();
                    return local.Length > 0 ? local : taxon;
                }
            }
            return taxon;
        }

        /// <summary>
        /// Rewrites the column of every row with its display text.
        /// </summary>
        public static void Display(DataTable table, string column)
        {
            if (!table.Columns.Contains(column)) return;
            table.Columns[column].ReadOnly = false;
            foreach (DataRow r in table.Rows)
            {
                if (r[column] != System.DBNull.Value)
                    r[column] = Display(r[column].ToString());
            }
        }
    }
}

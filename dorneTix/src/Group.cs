using System.Data;

namespace dorneTix
{
    /// <summary>
    /// The record of a tree group (a T_STROM row with SKUPINA 'X'): the fields of the tree view
    /// and those of its geometry row in G_STROM_SKUPINA.
    /// </summary>
    public class Group : Tree
    {
        public override bool LoadData(string stromId)
        {
            if (!base.LoadData(stromId)) return false;
            long n;
            DataTable g = Form1.Query("SELECT * FROM G_STROM_SKUPINA WHERE STROM_ID=@p0", long.TryParse(stromId, out n) ? (object)n : stromId);
            if (g != null && g.Rows.Count > 0)
            {
                fields.SuspendLayout();
                foreach (DataColumn c in g.Columns)
                    AddField(c.ColumnName, g.Rows[0][c]);
                fields.ResumeLayout();
            }
            return true;
        }
    }
}

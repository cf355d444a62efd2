/*
 * Holds one row of the ARZ_PLACE table, along with the table tree, query categories and Kutil
 * categories built from it. FindAll and Find create instances from that table and attach the DAL
 * they read with. Save inserts or updates depending on whether a DAL is attached, and Delete
 * removes the row and detaches it. The table tree is loaded lazily through Tabulka.GetRoot on the
 * first read of Tabulky, and it feeds TabulkyList, FindTable and the report built by ToText. The
 * three category objects are created on first access, using this instance and the DAL attached at
 * that moment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.General;
using dalviLio.Internal.Model.Kutil;

namespace dalviLio.Internal.Model
{
    public class Plocha
    {
        /// <summary>
        /// Roots of the table tree, with each node's Tag holding a Tabulka; null until the first
        /// read of Tabulky or a call to RefreshTableTree.
        /// </summary>
        private List<TreeNode> tabulky;

        /// <summary>
        /// Connection the row was loaded or saved with; null means there is no stored row yet,
        /// which makes Save insert instead of update and leaves the table tree empty.
        /// </summary>
        private DAL DAL;

        private KategorieSQLDotazu sqlDotazy;

        private KategorieDotazu dotazy;

        private KategorieKutilu kutilove;

        public Plocha(string nazev)
        {
           Nazev = nazev;
        }

        public string Nazev { get; set; }

        public string Popis { get; set; }

        public string Zdroj { get; set; }

        public string CONN { get; set; }

        public string Typ { get; set; }

        public string Zamek { get; set; }

        public List<TreeNode> Tabulky
        {
            get
            {
                // Locks on the instance so that concurrent first reads build the tree only once;
                // the list is returned outside the lock.
                lock (this) {
                    if (tabulky == null)
                        RefreshTableTree();
                }
                return tabulky;
            }
        }

        public List<Tabulka> TabulkyList
        {
            get
            {
                List<Tabulka> tbl = new List<Tabulka>();
                // Flattens every root depth-first, parent before children, then sorts by the
                // ordering Tabulka defines; a new list is built on every read.
                foreach (TreeNode item in Tabulky) IterateNodes(item, tbl);
                tbl.Sort();
                return tbl;
            }
        }

        public KategorieDotazu Kategorie
        {
            get
            {
                // Created once with the DAL attached right now; a later Save or Delete that
                // changes the DAL does not reach an already created category object.
                if (dotazy == null) dotazy = new KategorieDotazu(this, DAL);
                return dotazy;
            }
        }

        public KategorieSQLDotazu SQLKategorie
        {
            get
            {
                // Same lazy creation as Kategorie, so it also keeps the DAL attached at first
                // access.
                if (sqlDotazy == null) sqlDotazy = new KategorieSQLDotazu(this, DAL);
                return sqlDotazy;
            }
        }

        public KategorieKutilu KategorieKutilu
        {
            get
            {
                if (kutilove == null) kutilove = new KategorieKutilu(this, DAL);
                return kutilove;
            }
        }
        

        #region Class helper methodes

        /// <summary>
        /// Vytváří seznam ploch z databáze.
        /// </summary>
        /// <param name="DAL">Připojení s databázi</param>
        /// <returns>Seznam ploch</returns>
        public static List<Plocha> FindAll(DAL DAL)
        {
            var plochy = new List<Plocha>();
            // Each row becomes one instance already attached to the given DAL, so Save on it
            // updates rather than inserts; ToString turns database nulls into empty strings.
            DataTable db = DAL.Query("SELECT * FROM ARZ_PLACE ORDER BY PLOCHA");
            foreach (DataRow item in db.Rows)
            {
                Plocha nPlocha = new Plocha(item["PLOCHA"].ToString());
                nPlocha.Popis = item["POPIS"].ToString();
                nPlocha.Zdroj = item["ZDROJ"].ToString();
                nPlocha.CONN = item["CONN"].ToString();
                nPlocha.Typ = item["TYP"].ToString();
                nPlocha.Zamek = item["ZAMEK"].ToString();
                nPlocha.DAL = DAL;
                plochy.Add(nPlocha);
            }
            return plochy;
        }

        /// <summary>
        /// Najde a nakonfiguruje plochu z databáze.
        /// </summary>
        /// <param name="DAL">Připojení</param>
        /// <param name="nazev">Název Plochy</param>
        /// <returns></returns>
        public static Plocha Find(DAL DAL, string nazev)
        {
            // Goes on only when exactly one row has the name, so both no match and duplicates give
            // null; the DAL swaps {0} for the parameter placeholder.
            if (DAL.Count("ARZ_PLACE", "PLOCHA", nazev) == 1)
            {
                DataTable db = DAL.Query("SELECT * FROM ARZ_PLACE WHERE PLOCHA = {0}", new Parameters("PLOCHA", nazev));
                DataRow item = db.Rows[0];
                return new Plocha(item["PLOCHA"].ToString()) {
                    Popis = item["POPIS"].ToString(),
                    Zdroj = item["ZDROJ"].ToString(),
                    CONN = item["CONN"].ToString(),
                    Typ = item["TYP"].ToString(),
                    Zamek = item["ZAMEK"].ToString(),
                    DAL = DAL
                };
            }
            return null;
        }

        /// <summary>
        /// Určuje jedinečnost stromu podle jéhko názvu
        /// </summary>
        /// <param name="DAL">Pøipojení s DB</param>
        /// <param name="nazev">Název Plochy</param>
        /// <returns>True pokud je tato plocha jedinečná</returns>
        public static bool IsUnique(DAL DAL, string nazev)
        {
            // A name stored even once gives false.
            if (DAL.Count("ARZ_PLACE", "PLOCHA", nazev) == 0) return true;
            return false;
        }

        /// <summary>
        /// Provádí uložení plochy do databáze
        /// </summary>
        /// <param name="DAL">Nastavení DAL pro query</param>
        public void Save(DAL DAL)
        {
            // The parameter shadows the field here: this.DAL decides between insert and update,
            // while the parameter runs the query and becomes the newly attached connection.
            if (this.DAL == null)
            {
                var param = new Parameters("PLOCHA", Nazev);
                param.Add("POPIS", Popis);
                param.Add("ZDROJ", Zdroj);
                param.Add("CONN", CONN);
                param.Add("TYP", Typ);
                param.Add("ZAMEK", Zamek);

                // The DAL fills {n} with the placeholder of the n-th key as Parameters.Collection
                // enumerates them, so the VALUES order relies on that enumeration following the
                // Add order above.
                DAL.QueryNoResult("INSERT INTO ARZ_PLACE (PLOCHA, POPIS, ZDROJ, CONN, TYP, ZAMEK) VALUES ({0}, {1}, {2}, {3}, {4}, {5})", param);
                
                this.DAL = DAL;
            }
            else
            {
                var param = new Parameters("POPIS", Popis);
                param.Add("ZDROJ", Zdroj);
                param.Add("CONN", CONN);
                param.Add("TYP", Typ);
                param.Add("ZAMEK", Zamek);
                // PLOCHA is added last so that it is the key filling {5} in the WHERE clause; an
                // update never changes the name itself.
                param.Add("PLOCHA", Nazev);

                DAL.QueryNoResult("UPDATE ARZ_PLACE SET POPIS={0}, ZDROJ={1}, CONN={2}, TYP={3}, ZAMEK={4} WHERE PLOCHA={5}", param);

                this.DAL = DAL;
            }
        }

        /// <summary>
        /// Smaže plochu z databáze
        /// </summary>
        public void Delete()
        {
            if (DAL != null)
            {
                var param = new Parameters("nazev", Nazev);
                DAL.QueryNoResult("DELETE FROM ARZ_PLACE WHERE PLOCHA = {0}", param);
                // The row is gone, so a later Save inserts it again.
                this.DAL = null;
            }
        }

        /// <summary>
        /// Vrací textový výpis plochy se stromem a seznamem tabulek.
        /// </summary>
        /// <returns></returns>
        public string ToText()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("*************************");
            sb.AppendLine(Nazev);
            sb.AppendLine("*************************");
            sb.AppendLine("");
            sb.AppendLine("Relační strom");
            sb.AppendLine("");
            // The tree is walked twice: first for the indented outline, then again for the details
            // of each table.
            foreach (TreeNode node in Tabulky)
                NodeToText(node, sb);
            sb.AppendLine("");
            sb.AppendLine("Seznam tabulek");
            sb.AppendLine("");
            foreach (TreeNode node in Tabulky)
                TableToText(node, sb);
            sb.AppendLine("*************************");
            sb.AppendLine("Konec výpisu");
            sb.AppendLine("*************************");
            return sb.ToString();
        }


        #endregion

        #region Shared methods

        /// <summary>
        /// Znovu načte strom tabulek
        /// </summary>
        public void RefreshTableTree()
        {
            // Replaced with an empty list before loading, so without a DAL or with no root tables
            // the tree is empty rather than null.
            tabulky = new List<TreeNode>();
            if (DAL != null)
            {
                var tb = Tabulka.GetRoot(DAL, this);
                if (tb.Count > 0)
                {
                    foreach (var item in tb)
                    {
                        TreeNode n = item.GetTablesHierarchy();
                        tabulky.Add(n);
                    }
                }
            }
        }

        /// <summary>
        /// Vyhleda tabulku podle aliasu
        /// </summary>
        /// <param name="alias">Alias tabulky</param>
        /// <returns>Tabulka pokud existuje</returns>
        public Tabulka FindTable(string alias)
        {
            // Searches the flattened, sorted list that TabulkyList builds fresh; returns null when
            // no alias matches exactly.
            return TabulkyList.Find(t => t.Alias.Equals(alias));
        }

        #endregion

        #region Rekurent methodes

        private void NodeToText(TreeNode tn, StringBuilder sb)
        {
            // Roots have Level 0, so a child of a root is indented by two spaces and its own child
            // by four.
            sb.AppendLine(new string(' ', 2 * tn.Level) + "+" + ((Tabulka)tn.Tag).Alias);
            foreach (TreeNode n in tn.Nodes)
                NodeToText(n, sb);
        }

        private void TableToText(TreeNode tn, StringBuilder sb)
        {
            Tabulka t = (Tabulka)tn.Tag;
            string[] links = t.SeznamNapojeni();
            sb.AppendLine("-------------------------");
            sb.AppendLine(t.Popis);
            sb.AppendLine("-------------------------");
            sb.AppendLine("Alias: " + t.Alias);
            sb.AppendLine("Tabulka: " + t.Nazev);
            sb.AppendLine("");
            if (links.Length > 0)
            {
                sb.AppendLine("Napojení:");
                sb.AppendLine("---------");
                foreach (string link in links)
                    sb.AppendLine(link);
                sb.AppendLine("");
            }
            if (t.Polozky.Count > 0)
            {
                sb.AppendLine("Seznam položek:");
                sb.AppendLine("---------------");
                // The header columns are 30 and 50 characters wide: 'Položka' is 7 characters plus
                // 23 spaces, and 'Typ' is 3 plus 47.
                sb.AppendLine("Položka" + new string(' ', 23) + "Typ" + new string(' ', 47) + "Rozsah");
                foreach (Polozka item in t.Polozky)
                {
                    var s = DALHelper.ADOTypeToString(item.DbType);
                    // Pads each field to those widths, so a Popis of 4 characters gets 26 spaces;
                    // Math.Max keeps the count at zero when a text is already wider, since a
                    // negative count would throw.
                    sb.AppendLine(item.Popis + new string(' ', Math.Max(0, 30 - item.Popis.Length)) + s + new string(' ', Math.Max(0, 50 - s.Length)) + item.DbSize);
                }
                sb.AppendLine("");
            }
            // Child tables are printed after their parent, in the same depth-first order as the
            // outline.
            foreach (TreeNode n in tn.Nodes)
                TableToText(n, sb);
        }

        private void IterateNodes(TreeNode tn, List<Tabulka> list)
        {
            // Casts Tag, so every node in the tree must carry a Tabulka.
            list.Add((Tabulka)tn.Tag);
            foreach (TreeNode n in tn.Nodes)
                IterateNodes(n, list);
        }
        #endregion

        public override string ToString()
        {
            return Nazev;
        }

    }
}

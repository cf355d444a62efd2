/*
 * Tabulka holds one TYP='T' row of ARZ_TREE. The row is scoped by its Plocha's Nazev, identified
 * by PORADI, and linked to its parent's PORADI through OTEC, with 0 at a root. The static loaders
 * read rows and attach the DAL they used, and an instance then uses that DAL to load Deti and
 * Polozky lazily, to Save, Delete and rebuild its item rows. Item rows are TYP='P' rows whose
 * PORADI equals the table's ID, so the table needs an ID before its items are read or written. An
 * object built with a constructor has no DAL and no ID until Save inserts it.
 */
using System;
using System.Collections.Generic;

using dalviLio.Data;
using System.Windows.Forms;

namespace dalviLio.Internal.Model
{
    /// <summary>
    /// Třída reprezentující tabulku v databázi
    /// </summary>
    public class Tabulka : IComparable
    {
        /// <summary>
        /// Set to the table name by the base constructor; Save checks it for uniqueness within the
        /// Plocha only when it inserts a new row.
        /// </summary>
        private string alias;
        /// <summary>
        /// Stored in NAPOJENI as a semicolon-separated list and split by SeznamNapojeni.
        /// </summary>
        private string napojeni;
        /// <summary>
        /// Name of the database table; ObnovPolozky reads its schema through Nazev.
        /// </summary>
        private string tabulka;
        /// <summary>
        /// Used as the TreeView text and as the sort key in CompareTo.
        /// </summary>
        private string popis;
        private Tabulka otec;
        private Plocha plocha;
        /// <summary>
        /// Null until the row is loaded or inserted; while it is null, Save inserts instead of
        /// updating and GetDeti returns an empty list.
        /// </summary>
        private long? poradi = null;

        /// <summary>
        /// Lazy caches where null means not loaded yet; once filled they are not reloaded, so rows
        /// added to the database later are not seen here.
        /// </summary>
        private List<Tabulka> deti = null;
        private List<Polozka> polozky = null;
        /// <summary>
        /// Set by the loaders and by Save; while it is null, Polozky, Delete, ObnovPolozky and
        /// GetDeti do no database work.
        /// </summary>
        private DAL DAL = null;

        public Tabulka(Plocha plocha, string nazev)
        {
            this.plocha = plocha;
            this.tabulka = nazev;
            this.otec = null;
            // The alias starts as the table name, and the alias overloads overwrite it after this
            // constructor runs.
            this.alias = this.tabulka;
        }

        public Tabulka(Plocha plocha, string nazev, string alias) : this(plocha, nazev)
        { this.alias = alias; }

        public Tabulka(Plocha plocha, string nazev, Tabulka otec) : this(plocha, nazev)
        { this.otec = otec; }

        public Tabulka(Plocha plocha, string nazev, string alias, Tabulka otec) : this(plocha, nazev, alias)
        { this.otec = otec; }

        /// <summary>
        /// Vrací nebo nastavuje alias.
        /// </summary>
        public string Alias
        {
            get { return alias; }
            set { alias = value; }
        }

        /// <summary>
        /// Vrací název tabulky
        /// </summary>
        public string Nazev
        { get { return tabulka; } }

        /// <summary>
        /// Vrací nebo nastavuje text pro zobrazení v TreeView
        /// </summary>
        public string Popis
        {
            get { return popis; }
            set { popis = value; }
        }

        /// <summary>
        /// Vrací nebo nastavuje otce
        /// </summary>
        public Tabulka Otec
        {
            get { return otec; }
            set { otec = value; }
        }

        public Plocha Plocha
        { get { return plocha; } }

        public string Napojeni
        {
            // Write-only; the value is read back only through SeznamNapojeni.
            set { napojeni = value; }
        }

        /// <summary>
        /// Exposes poradi, which stays null until the object is loaded or inserted.
        /// </summary>
        public long? ID
        { get { return poradi; } }

        public List<Tabulka> Deti
        {
            get
            {
                // The first read caches whatever GetDeti returns, including an empty list when
                // there was no DAL or ID yet. Reading Deti before Save therefore keeps the list
                // empty afterwards.
                if (deti != null)
                    return deti;

                deti = GetDeti();
                return deti;
            }
        }

        public List<Polozka> Polozky
        {
            get
            {
                if (polozky == null)
                {
                    // Without a DAL, the empty list is cached in the same way.
                    if (DAL != null)
                        polozky = Polozka.GetAll(DAL, this);
                    else
                        polozky = new List<Polozka>();
                }
                return polozky;
            }
        }

        public static List<Tabulka> GetRoot(DAL DAL, Plocha plocha)
        {
            List<Tabulka> tables = new List<Tabulka>();
            Parameters prms = new Parameters("plocha", plocha.Nazev);
            // Roots are TYP='T' rows with OTEC 0, the value Save writes for a table without a
            // parent.
            System.Data.DataTable tbl = DAL.Query("SELECT PORADI FROM ARZ_TREE WHERE TYP='T' AND OTEC=0 AND PLOCHA={0}", prms);

            foreach (System.Data.DataRow row in tbl.Rows)
            {
                // Each root costs one more query, because GetTabulka reloads the full row by
                // PORADI.
                tables.Add(Tabulka.GetTabulka(DAL, plocha, Convert.ToInt64(row["PORADI"])));
            }

            return tables;
        }

        public static Tabulka GetTabulka(DAL DAL, Plocha plocha, long poradi)
        {
            Tabulka tabulka = null;

            Parameters prms = new Parameters("plocha", plocha.Nazev);
            prms.Add("poradi", poradi);

            System.Data.DataTable tbl = DAL.Query("SELECT * FROM ARZ_TREE WHERE TYP='T' AND PLOCHA={0} AND PORADI={1}", prms);
            // A count other than one, including zero, leaves the result null.
            if (tbl.Rows.Count == 1)
            {
                System.Data.DataRow row = tbl.Rows[0];

                // ToString turns a database null into an empty string, so these fields never hold
                // DBNull.
                tabulka = new Tabulka(plocha, row["TABULKA"].ToString(), row["ALIAS"].ToString());
                tabulka.poradi = poradi;
                tabulka.napojeni = row["NAPOJENI"].ToString();
                tabulka.popis = row["POPIS"].ToString();
                tabulka.DAL = DAL;

                // Parents are loaded recursively up to the root, with one query per ancestor.
                // PORADI 7 with OTEC 3, and 3 with OTEC 0, gives the chain 7 → 3 → null. These
                // parent objects are new instances, separate from any created through Deti.
                long otec = Convert.ToInt64(row["OTEC"]);
                if (otec > 0)
                    tabulka.otec = GetTabulka(DAL, plocha, otec);
                else
                    tabulka.otec = null;
            }
            return tabulka;
        }

        public static bool IsAliasUnique(DAL DAL, string plocha, string alias)
        {
            // Returns false when DAL is null, so Save with no DAL throws the alias exception.
            if (DAL != null)
            {
                Parameters param = new Parameters("PLOCHA", plocha);
                param.Add("ALIAS", alias);

                // Only TYP='T' rows of the same Plocha are counted; an item row with the same
                // alias does not count.
                int count = Convert.ToInt32(DAL.QueryScalar("SELECT COUNT(*) FROM ARZ_TREE WHERE PLOCHA={0} AND ALIAS={1} AND TYP='T'", param));
                if (count == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Funkce pro získání hierarchie do TreeView
        /// </summary>
        /// <returns>Kořenový prvek TreeView</returns>
        public TreeNode GetTablesHierarchy()
        {
            // The Tag holds the Tabulka for the selected node. Reading Deti on every node runs one
            // query per node whose children are not cached yet.
            TreeNode tn = new TreeNode(this.Popis);
            tn.Tag = this;

            foreach (Tabulka tab in this.Deti)
                tn.Nodes.Add(tab.GetTablesHierarchy());

            return tn;
        }

        /// <summary>
        /// Funkce pro získání seznamu napojení tabulek. Napojení je sloupec v DŘ obsahující položky oddělené středníkem.
        /// </summary>
        public string[] SeznamNapojeni()
        {
            if (napojeni != null && napojeni.Length > 0)
            {
                // Empty entries are dropped, so "A;;B;" gives ["A", "B"]; null or empty napojeni
                // gives an empty array.
                return napojeni.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
                return new string[0];
        }

        /// <summary>
        /// Metoda pro uložení vlastností do DŘ
        /// </summary>
        /// <param name="DAL">Objekt pro komunikaci z DAO</param>
        public void Save(DAL DAL)
        {
            if (ID == null)
            {
                // DAL is set before the uniqueness check so IsAliasUnique can use it, and it stays
                // set even when the alias is rejected.
                this.DAL = DAL;
                if (IsAliasUnique(DAL, Plocha.Nazev, Alias))
                {
                    // Insert
                    long novePoradi = Math.Max(DAL.Max("ARZ_TREE", "PORADI", "TYP='T'"), 0) + 1;
                    Parameters par = new Parameters("PLOCHA", Plocha.Nazev);
                    par.Add("TYP", "T");
                    par.Add("PORADI", novePoradi);
                    // A table without a parent is stored with OTEC 0, which is what GetRoot
                    // selects.
                    if (Otec != null)
                        par.Add("OTEC", Otec.ID);
                    else
                        par.Add("OTEC", 0);
                    par.Add("ALIAS", Alias);
                    par.Add("TABULKA", tabulka);
                    par.Add("NAPOJENI", napojeni);
                    par.Add("POPIS", Popis);

                    // Parameters are added in the same order as the numbered placeholders {0} to
                    // {7}.
                    DAL.QueryNoResult("INSERT INTO ARZ_TREE (PLOCHA, TYP, PORADI, OTEC, ALIAS, TABULKA, NAPOJENI, POPIS)" +
                                        "VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})", par);
                    // The number is kept only after the insert succeeds, so a failed insert is
                    // tried again by the next Save.
                    poradi = novePoradi;
                }
                else
                    throw new FormatException("Alias není unikátní");
            }
            else
            {
                // Update
                Parameters par = new Parameters("ALIAS", Alias);
                par.Add("TABULKA", tabulka);
                par.Add("NAPOJENI", napojeni);
                par.Add("POPIS", Popis);
                if (Otec != null)
                    par.Add("OTEC", Otec.ID);
                else
                    par.Add("OTEC", 0);
                par.Add("PLOCHA", this.Plocha.Nazev);
                par.Add("TYP", "T");
                par.Add("PORADI", ID);

                DAL.QueryNoResult("UPDATE ARZ_TREE SET ALIAS={0}, TABULKA={1}, NAPOJENI={2}, POPIS={3}, OTEC={4} WHERE PLOCHA={5} AND TYP={6} AND PORADI={7}", par);
                // DAL is attached only after the update returns, so a failed update leaves the
                // previous DAL in place.
                this.DAL = DAL;
            }
        }


        /// <summary>
        /// Smaže tabulku a její položky
        /// </summary>
        public void Delete()
        {
            if (DAL != null)
            {
                Parameters par = new Parameters("PLOCHA", Plocha.Nazev);
                par.Add("TYP", "T");
                par.Add("PORADI", ID);

                DAL.QueryNoResult("DELETE FROM ARZ_TREE WHERE PLOCHA={0} AND TYP={1} AND PORADI={2}", par);
                // SmazPolozky reads Polozky, which loads the items first if they were never read,
                // to decide whether any item rows need deleting.
                SmazPolozky();

                if (this.otec != null)
                    this.otec.Deti.Remove(this);
            }
        }


        /// <summary>
        /// Načte schema tabulky a uloží ho do properties tabulky
        /// </summary>
        public void ObnovPolozky()
        {
            if (DAL != null)
            {
                // The existing items are deleted first, so the rebuild replaces them instead of
                // adding to them.
                SmazPolozky();

                System.Data.DataTable prvky = new System.Data.DataTable();
                // Each schema row supplies ColumnName, ColumnSize and DataType for one column of
                // the table named by Nazev.
                System.Data.DataTable schema = DAL.GetSchema(Nazev);

                // Numbering starts one above the largest OTEC among TYP='P' rows with this PORADI.
                // A largest value of 0 gives 1, 2, 3 … to the columns in schema order.
                long poradi = DAL.Max("ARZ_TREE", "OTEC", "TYP='P' AND PORADI=" + ID) + 1;

                Parameters prms = new Parameters("PLOCHA", Plocha.Nazev);
                prms.Add("PORADI", ID);
                // The adapter is filled with the current item rows so that Update later sends only
                // the rows added below.
                System.Data.Common.DbDataAdapter aPrvky = DAL.GetAdapter("SELECT * FROM ARZ_TREE WHERE TYP='P' AND PLOCHA={0} AND PORADI={1}", prms);

                aPrvky.Fill(prvky);

                foreach (System.Data.DataRow row in schema.Rows)
                {
                    Polozka prvek = new Polozka(this, row["ColumnName"].ToString());
                    prvek.Popis = row["ColumnName"].ToString();
                    prvek.DbSize = Convert.ToInt64(row["ColumnSize"]);
                    prvek.DbType = DALHelper.SystemToADOType((Type)row["DataType"]);

                    System.Data.DataRow vRow = prvky.NewRow();
                    prvek.FillRow(vRow, poradi++, DAL);
                    prvky.Rows.Add(vRow);

                    // polozky is not null here, because SmazPolozky read the Polozky property,
                    // which fills the field.
                    this.polozky.Add(prvek);
                }
                // The rows added to prvky are in the Added state, so Update writes them as new
                // rows after the loop.
                aPrvky.Update(prvky);
            }
        }

        #region Pomocné funkce

        /// <summary>
        /// Vrací přímou podřízenost tabulky
        /// </summary>
        private List<Tabulka> GetDeti()
        {
            List<Tabulka> tables = new List<Tabulka>();
            if (DAL != null && poradi != null)
            {
                Parameters prms = new Parameters("otec", poradi);
                prms.Add("plocha", plocha.Nazev);
                // Children are built directly from these rows instead of through GetTabulka.
                System.Data.DataTable tbl = DAL.Query("SELECT * FROM ARZ_TREE WHERE TYP='T' AND OTEC={0} AND PLOCHA={1}", prms);

                Tabulka child;

                foreach (System.Data.DataRow row in tbl.Rows)
                {
                    child = new Tabulka(plocha, row["TABULKA"].ToString(), row["ALIAS"].ToString());
                    child.poradi = Convert.ToInt64(row["PORADI"]);
                    child.napojeni = row["NAPOJENI"].ToString();
                    child.popis = row["POPIS"].ToString();
                    child.DAL = DAL;
                    // Every child points to this instance as otec, so walking up from a child
                    // reaches this object without a query.
                    child.otec = this;

                    tables.Add(child);
                }
            }
            return tables;
        }


        /// <summary>
        /// Smaže všechny položky z DŘ
        /// </summary>
        private void SmazPolozky()
        {
            // The DELETE runs only when Polozky has at least one entry, and afterwards the cache
            // is an empty list.
            if (DAL != null && Polozky.Count > 0)
            {
                Parameters par = new Parameters("PLOCHA", Plocha.Nazev);
                par.Add("TYP", "P");
                par.Add("PORADI", ID);

                DAL.QueryNoResult("DELETE FROM ARZ_TREE WHERE PLOCHA={0} AND TYP={1} AND PORADI={2}", par);
                polozky = new List<Polozka>();
            }
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Sorts by Popis with String.Compare, which is culture-sensitive and puts a null Popis
        /// before any text. A null obj sorts before this object, and an object that is not a
        /// Tabulka throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj != null)
            {
                Tabulka tab = obj as Tabulka;
                if (tab != null)
                    return String.Compare(this.Popis, tab.Popis);
                throw new ArgumentException("Object is not a Tabulka");
            }
            return 1;
        }

        #endregion
    }
}

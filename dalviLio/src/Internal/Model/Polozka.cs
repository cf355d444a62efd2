/*
 * Maps one item of a table to a row of ARZ_TREE with TYP 'P', keyed by the area name (PLOCHA), the
 * owning table's ID (PORADI) and the item's own number (OTEC). The static loaders query rows and
 * build instances through GetFromRow. Save inserts when the number is unknown and updates
 * otherwise. Delete needs the DAL remembered by loading, Save or FillRow.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace dalviLio.Internal.Model
{
    public class Polozka
    {
        #region Private    

        /// <summary>
        /// Owning table; it supplies Plocha.Nazev and ID for the key, and its Polozky list is what
        /// Delete removes this item from.
        /// </summary>
        private Tabulka otec;
        /// <summary>
        /// Set by GetFromRow, Save and FillRow; Delete does nothing while it is still null.
        /// </summary>
        private Data.DAL DAL;
        /// <summary>
        /// Item number stored in OTEC; null means the item has no row yet, so Save inserts instead
        /// of updating.
        /// </summary>
        private long? id = null;

        #endregion Private    

        public Polozka(Tabulka otec, string jmeno)
        {
            this.otec = otec;
            this.Jmeno = jmeno;
        }

        public string Jmeno { get; set; }
        public string Napojeni { get; set; }
        public string Popis { get; set; }

        #region Tabulka
        /// <summary>
        /// Stored in TABULKA as the enum's integer value, followed by DbSize.
        /// </summary>
        public ADODB.DataTypeEnum DbType { get; set; }
        public string Type { get { return Data.DALHelper.ADOTypeToString(DbType); } }
        public long DbSize { get; set; }
        #endregion Tabulka

        #region Staticke
        public static Polozka GetPolozka(Data.DAL DAL, Tabulka tabulka, long id)
        {
            Polozka s = null;
            Data.Parameters p = new dalviLio.Data.Parameters("plocha", tabulka.Plocha.Nazev);
            p.Add("poradi", tabulka.ID);
            p.Add("otec", id);

            // Returns null unless exactly one row matches, so both zero and several matches give
            // no item.
            DataTable dt = DAL.Query("SELECT * FROM ARZ_TREE WHERE TYP='P' AND PLOCHA={0} AND PORADI={1} AND OTEC={2}", p);

            if (dt.Rows.Count == 1)
            {
                DataRow dr = dt.Rows[0];
                s = GetFromRow(dr, tabulka, DAL);
            }
            return s;
        }

        public static List<Polozka> GetAll(Data.DAL DAL, Tabulka tabulka)
        {
            List<Polozka> list = new List<Polozka>();

            Data.Parameters p = new dalviLio.Data.Parameters("plocha", tabulka.Plocha.Nazev);
            p.Add("poradi", tabulka.ID);

            DataTable dt = DAL.Query("SELECT * FROM ARZ_TREE WHERE TYP='P' AND PLOCHA={0} AND PORADI={1} ORDER BY POPIS", p);

            foreach (DataRow dr in dt.Rows)
            {
                Polozka s = GetFromRow(dr, tabulka, DAL);
                list.Add(s);
            }

            return list;
        }

        private static Polozka GetFromRow(DataRow row, Tabulka tabulka, Data.DAL DAL)
        {
            Polozka s = null;

            if (row != null)
            {
                s = new Polozka(tabulka, row["ALIAS"].ToString());
                s.id = System.Convert.ToInt64(row["OTEC"]);

                // TABULKA holds "type;size;". For example, "3;4;" splits into "3", "4" and "",
                // giving type value 3 and size 4. With fewer than two parts, type and size keep
                // their defaults.
                string[] arr = row["TABULKA"].ToString().Split(new char[] { ';' });
                if (arr.Length > 1)
                {
                    try
                    {
                        // Enum.Parse accepts the numeric text Save writes. Any parse or conversion
                        // failure falls back to adIUnknown with size 0.
                        s.DbType = (ADODB.DataTypeEnum)Enum.Parse(typeof(ADODB.DataTypeEnum), arr[0]);
                        s.DbSize = Convert.ToInt64(arr[1]);
                    }
                    catch (Exception)
                    {
                        s.DbType = ADODB.DataTypeEnum.adIUnknown;
                        s.DbSize = 0;
                    }
                }

                s.Napojeni = row["NAPOJENI"].ToString();
                s.Popis = row["POPIS"].ToString();
                s.DAL = DAL;
            }

            return s;
        }

        #endregion Staticke

        #region Operace
        public void Save(Data.DAL DAL)
        {
            if (!id.HasValue)
            { // Nova
                // The new number is the largest OTEC among rows whose PORADI is this table's ID,
                // plus one; a maximum of 5 gives 6. Keeping it in id makes later Save calls update
                // this row.
                id = DAL.Max("ARZ_TREE", "OTEC", "PORADI=" + otec.ID.ToString()) + 1; // priradit v ramci tabulky
                Data.Parameters p = new dalviLio.Data.Parameters("PLOCHA", otec.Plocha.Nazev);
                p.Add("TYP", "P");
                p.Add("PORADI", otec.ID);
                p.Add("OTEC", id); // POZOR, ZDE!!!
                p.Add("ALIAS", this.Jmeno);
                p.Add("TABULKA", ((int)this.DbType).ToString() + ";" + this.DbSize.ToString() + ";");
                p.Add("NAPOJENI", this.Napojeni);
                p.Add("POPIS", this.Popis);
                DAL.QueryNoResult("INSERT INTO ARZ_TREE (PLOCHA, TYP, PORADI, OTEC, ALIAS, TABULKA, NAPOJENI, POPIS)" +
                                            "VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})", p);
                this.DAL = DAL;
            }
            else
            { // Editace
                // Parameters must follow the placeholder order: the four SET values first, then
                // the four key columns of the WHERE clause.
                Data.Parameters p = new dalviLio.Data.Parameters("ALIAS", this.Jmeno);
                p.Add("TABULKA", ((int)this.DbType).ToString() + ";" + this.DbSize.ToString() + ";");
                p.Add("NAPOJENI", this.Napojeni);
                p.Add("POPIS", this.Popis);
                p.Add("PLOCHA", otec.Plocha.Nazev);
                p.Add("TYP", "P");
                p.Add("PORADI", otec.ID);
                p.Add("OTEC", id);
                DAL.QueryNoResult("UPDATE ARZ_TREE SET ALIAS={0}, TABULKA={1}, NAPOJENI={2}, POPIS={3} "+
                    "WHERE PLOCHA={4} AND TYP={5} AND PORADI={6} AND OTEC={7}", p);
                this.DAL = DAL;
            }
        }

        public void Delete()
        {
            // An item never loaded, saved or filled has no DAL, so no row is deleted and it stays
            // in otec.Polozky.
            if (DAL != null)
            {
                Data.Parameters p = new dalviLio.Data.Parameters("PLOCHA", otec.Plocha.Nazev);
                p.Add("TYP", "P");
                p.Add("PORADI", otec.ID);
                p.Add("OTEC", id);

                DAL.QueryNoResult("DELETE FROM ARZ_TREE WHERE PLOCHA={0} AND TYP={1} AND PORADI={2} AND OTEC={3}", p);
                otec.Polozky.Remove(this);
            }
        }

        /// <summary>
        /// Vyplni radek DataRow z informaci o tabulce
        /// </summary>
        public void FillRow(DataRow row, long id, Data.DAL DAL)
        {
            this.id = id;  // naplnim kvuli tomu pokud neni null nastavi se jako editace
            row["PLOCHA"] = otec.Plocha.Nazev;
            row["TYP"] = "P";
            row["PORADI"] = otec.ID;
            // The id argument is used here, not a value from the database, so the caller chooses
            // the item number.
            row["OTEC"] = id;
            row["ALIAS"] = this.Jmeno;
            row["TABULKA"] = ((int)this.DbType).ToString() + ";" + this.DbSize.ToString() + ";";
            row["NAPOJENI"] = this.Napojeni;
            row["POPIS"] = this.Popis;
            // Remembering the DAL lets Delete work on this item later.
            this.DAL = DAL;
        }

        /// <summary>
        /// Prevede se na PolozkuDotazu
        /// </summary>
        public PolozkaDotazu ToPolozkaDotazu()
        {
            // Column name Jmeno qualified by the owning table's name, with Popis used as the query
            // alias.
            PolozkaDotazu polozka = new PolozkaDotazu(this.Jmeno, this.otec.Nazev);
            polozka.Alias = this.Popis;
            return polozka;
        }

        #endregion
    }
}

/*
 * A saved SQL query that belongs to a Plocha and is stored as a row of ARZ_KECAL, keyed by the
 * Plocha's Nazev in column PLOCHA and the query name in column POPIS. Get and GetAll load rows
 * through FromDBRow and attach the DAL they read from. IsUnique counts rows with the same key, and
 * Save uses that count to choose between INSERT and UPDATE and then keeps the DAL for Delete.
 * Majitel holds the owner's user name, taken from Environment.UserName on creation or from column
 * KDO on load.
 */
using System;
using System.Collections.Generic;
using dalviLio.Data;
using dalviLio.Internal.Interfaces;
using System.Data.Common;
using System.Data;

namespace dalviLio.Internal.Model
{
	public class SQLDotaz : IDotaz
	{
		private Plocha plocha;
		private DAL	dal;
		string majitel;

        /// <summary>
        /// A new instance has no DAL, so Delete does nothing until the query has been saved or
        /// loaded.
        /// </summary>
        public SQLDotaz(Plocha plocha, string nazev)
        {
            this.plocha = plocha;
            this.Nazev = nazev;
			this.Vytvoreno = DateTime.Now;
            majitel = Environment.UserName;
        }

		public Plocha Plocha { get { return plocha; } }
		public string Nazev { get; set; }
		public string Kategorie { get; set; }
        public string Majitel { get { return majitel; } }
		public DateTime Vytvoreno { get; set; }

		public string Select { get; set; }

		public DAL DAL { get { return dal; } }

        /// <summary>
        /// The object initializer runs after the constructor, so the loaded KDO and KDY replace the
        /// current user and time set there.
        /// </summary>
        private static SQLDotaz FromDBRow(Plocha plocha, DataRow row)
        {
            return new SQLDotaz(plocha, row["POPIS"].ToString())
            {
                Kategorie = row["KATEGORIE"].ToString(),
                Select = row["SELECT"].ToString(),
                majitel = row["KDO"].ToString(),
                Vytvoreno = Convert.ToDateTime(row["KDY"])
            };
        }

		public static SQLDotaz Get(DAL DAL, Plocha plocha, string nazev)
		{
			SQLDotaz d = null;
			Parameters parameters = new Parameters("plocha", plocha.Nazev);
			parameters.Add("nazev", nazev);
			// The parameters are added in the same order as the {0} and {1} placeholders they
			// fill.
			DataTable table = DAL.Query("SELECT * FROM ARZ_KECAL WHERE PLOCHA={0} AND POPIS={1}", parameters);
			// Both zero matches and more than one match return null.
			if (table.Rows.Count == 1)
			{
				DataRow row = table.Rows[0]; 
				d = FromDBRow(plocha, row);
				d.dal = DAL;
			}
			return d;
		}

		public static List<SQLDotaz> GetAll(DAL DAL, Plocha plocha)
		{
			List<SQLDotaz> l = new List<SQLDotaz>();
			Parameters parameters = new Parameters("plocha", plocha.Nazev);
			DataTable table = DAL.Query("SELECT * FROM ARZ_KECAL WHERE PLOCHA={0} ORDER BY KATEGORIE, POPIS", parameters);
			foreach (DataRow row in table.Rows)
			{
			    var d = FromDBRow(plocha, row);
				d.dal = DAL;
			    l.Add(d);
			}
			return l;
		}

        public static bool IsUnique(DAL DAL, Plocha plocha, string nazev)
        {
            // A null DAL counts as not unique, so Save then takes the UPDATE branch.
            if (DAL != null)
            {
                Parameters parameters = new Parameters("PLOCHA", plocha.Nazev);
                parameters.Add("NAZEV", nazev);
                int count = Convert.ToInt32(DAL.QueryScalar("SELECT COUNT(*) FROM ARZ_KECAL WHERE PLOCHA={0} AND POPIS={1}", 
                    parameters));
                return count == 0;
            }
            return false;
        }

        public bool AmIAuthorized()
        {
            // string.Equals compares ordinally and is case-sensitive, so the stored owner must
            // match the current user name exactly.
            return this.Majitel.Equals(System.Environment.UserName);
        }


        public void Delete()
        {
            if (DAL != null)
            {
                Parameters parameters = new Parameters("PLOCHA", this.Plocha.Nazev);
                parameters.Add("NAZEV", Nazev);
                DAL.QueryNoResult("DELETE FROM ARZ_KECAL WHERE PLOCHA={0} AND POPIS={1}", 
                    parameters);
            }
        }

		public void Save(DAL DAL)
		{
			if (Majitel == null)
				this.majitel = Environment.UserName;
			// Each save stamps the current time, both for a new row and for an update.
			this.Vytvoreno = DateTime.Now;
			if (IsUnique(DAL, Plocha, Nazev))
			{
	            Parameters parameters = new Parameters("PLOCHA", this.Plocha.Nazev);
				parameters.Add("POPIS", Nazev);
				parameters.Add("KATEGORIE", Kategorie);
				parameters.Add("SELEC", Select);
				parameters.Add("KDO", Majitel);
				parameters.Add("KDY", Vytvoreno);
				// The SELECT column name is wrapped in the DAL's quote strings because SELECT is
				// an SQL keyword.
				DAL.QueryNoResult("INSERT INTO ARZ_KECAL (PLOCHA, POPIS, KATEGORIE, " + DAL.ColumnQuotesStart + "SELECT" + DAL.ColumnQuotesEnd + ", KDO, KDY) " + 
								"VALUES ({0}, {1}, {2}, {3}, {4}, {5})",
								parameters);
                // The DAL is kept only after the statement has run, so a failed insert leaves the
                // earlier DAL in place.
                dal = DAL;
			}
			else
			{
				Parameters parameters = new Parameters("KATEGORIE", Kategorie);
				parameters.Add("SELEC", Select);
				parameters.Add("KDO", Majitel);
				parameters.Add("KDY", Vytvoreno);
				parameters.Add("PLOCHA", this.Plocha.Nazev);
				parameters.Add("POPIS", Nazev);
				// PLOCHA and POPIS are only used to find the row, so a changed Nazev makes Save
				// insert a new row and leaves the old one.
				DAL.QueryNoResult("UPDATE ARZ_KECAL SET KATEGORIE={0}, " + DAL.ColumnQuotesStart + "SELECT" + DAL.ColumnQuotesEnd + "={1}, KDO={2}, KDY={3} WHERE PLOCHA={4} AND POPIS={5}", 
					parameters);
                dal = DAL;
			}
		}
	}
}

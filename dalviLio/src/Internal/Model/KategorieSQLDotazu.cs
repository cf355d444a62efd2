/*
 * Groups the stored SQL queries of one Plocha by category in a multi-value dictionary, optionally
 * keeping only those whose owner is the current OS user. LoadDotazy rebuilds the grouping on
 * construction and each time FiltrujMoje is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dalviLio.General;
using dalviLio.Data;
using dalviLio.Internal.Model;
using dalviLio.Gui.Controls.KutilAkce;

namespace dalviLio.Internal.Model {
    public class KategorieSQLDotazu {
        private MultiValueDictionary<string, SQLDotaz> kategorie;
        private Plocha plocha;
        private DAL DAL;

        private bool filtrujMoje;

        /// <summary>
        /// With no DAL, LoadDotazy adds nothing and every list stays empty.
        /// </summary>
        public KategorieSQLDotazu(Plocha plocha)
            : this(plocha, null) {
        }

        public KategorieSQLDotazu(Plocha plocha, DAL DAL) {
            this.DAL = DAL;
            this.plocha = plocha;
            kategorie = new MultiValueDictionary<string, SQLDotaz>();

            LoadDotazy();
        }

        public List<SQLDotaz> this[string kat] {
            get { return kategorie[kat]; }
        }

        public List<SQLDotaz> Dotazy {
            get { return kategorie.Values; }
        }

        public string[] Kategorie {
            get { return kategorie.Keys; }
        }

        public bool FiltrujMoje {
            get { return filtrujMoje; }
            // Any assignment reloads from the database, even when the value is unchanged.
            set {
                filtrujMoje = value;
                LoadDotazy();
            }
        }

        public void LoadDotazy() {
            // Clearing first keeps a filter change from piling onto the earlier load.
            kategorie.Clear();
            if (DAL != null) {
                List<SQLDotaz> dotazy = SQLDotaz.GetAll(DAL, plocha);
                foreach (SQLDotaz sqld in dotazy) {
                    if (filtrujMoje) {
                        // string.Equals is ordinal and case-sensitive, so the owner must match the
                        // user name exactly.
                        if (sqld.Majitel.Equals(Environment.UserName)) {
                            kategorie.Add(sqld.Kategorie, sqld);
                        }
                    } else {
                        kategorie.Add(sqld.Kategorie, sqld);
                    }
                }
            }
        }

    }
}

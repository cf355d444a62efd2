/*
 * Groups the plane's kutils by Kategorie in a multi-value map and can keep only those whose
 * Majitel equals the current Windows user name. The constructor loads right away with the filter
 * off. Every assignment to FiltrujMoje rebuilds the whole map through LoadKutily.
 */
using System;
using System.Collections.Generic;
using dalviLio.General;
using dalviLio.Data;

namespace dalviLio.Internal.Model {
    /// <summary>
    /// Kutilové (ARZ_KUTIL) plochy seskupení podle kategorie. Obsah se znovu načítá metodou
    /// LoadKutily.
    /// </summary>
    public class KategorieKutilu {
        private MultiValueDictionary<string, Kutil.Kutil> kategorie;
        private Plocha plocha;
        private DAL DAL;

        private bool filtrujMoje;

        public KategorieKutilu(Plocha plocha, DAL DAL) {
            this.DAL = DAL;
            this.plocha = plocha;
            kategorie = new MultiValueDictionary<string, Kutil.Kutil>();

            LoadKutily();
        }

        /// <summary>
        /// Kutilové dané kategorie; pro cestu bez kutilů prázdný seznam
        /// </summary>
        public List<Kutil.Kutil> this[string kat] {
            get { return kategorie[kat]; }
        }

        public IEnumerable<Kutil.Kutil> Kutilove {
            get { return kategorie.Values; }
        }

        public string[] Kategorie {
            get { return kategorie.Keys; }
        }

        public bool FiltrujMoje {
            get { return filtrujMoje; }
            // Reloads even when the value does not change, so setting it also refreshes the
            // content from the database.
            set {
                filtrujMoje = value;
                LoadKutily();
            }
        }

        public void LoadKutily() {
            // The map starts empty on each load, and nothing is added without a DAL. With the
            // filter on, a kutil owned by another user name is skipped.
            kategorie.Clear();
            if (DAL != null) {
                foreach (Kutil.Kutil k in Kutil.Kutil.GetAll(DAL, plocha)) {
                    if (!filtrujMoje || k.Majitel.Equals(Environment.UserName)) {
                        kategorie.Add(k.Kategorie, k);
                    }
                }
            }
        }
    }
}

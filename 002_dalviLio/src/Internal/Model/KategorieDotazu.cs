using System;
using System.Collections.Generic;
using dalviLio.General;
using dalviLio.Data;

namespace dalviLio.Internal.Model {
    /// <summary>
    /// Uložené dotazy (ARZ_QUERY) plochy seskupené podle kategorie. Obsah se znovu načítá
    /// metodou LoadDotazy.
    /// </summary>
    public class KategorieDotazu {
        private MultiValueDictionary<string, Dotaz> kategorie;
        private Plocha plocha;
        private DAL DAL;

        private bool filtrujMoje;

        public KategorieDotazu(Plocha plocha, DAL DAL) {
            this.DAL = DAL;
            this.plocha = plocha;
            kategorie = new MultiValueDictionary<string, Dotaz>();

            LoadDotazy();
        }

        public List<Dotaz> this[string kat] {
            get { return kategorie[kat]; }
        }

        public List<Dotaz> Dotazy {
            get { return kategorie.Values; }
        }

        public string[] Kategorie {
            get { return kategorie.Keys; }
        }

        public bool FiltrujMoje {
            get { return filtrujMoje; }
            set {
                filtrujMoje = value;
                LoadDotazy();
            }
        }

        public void LoadDotazy() {
            kategorie.Clear();
            if (DAL != null) {
                foreach (Dotaz d in Dotaz.GetAll(DAL, plocha)) {
                    if (!filtrujMoje || d.Majitel.Equals(Environment.UserName)) {
                        kategorie.Add(d.Kategorie, d);
                    }
                }
            }
        }
    }
}

/*
 * Groups the plane's saved queries by their Kategorie in a multi-value map that the constructor
 * fills. LoadDotazy rebuilds the map on demand, and Kategorie exposes its keys.
 */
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

        public KategorieDotazu(Plocha plocha, DAL DAL) {
            this.DAL = DAL;
            this.plocha = plocha;
            kategorie = new MultiValueDictionary<string, Dotaz>();

            LoadDotazy();
        }

        public string[] Kategorie {
            get { return kategorie.Keys; }
        }

        public void LoadDotazy() {
            // The map is cleared first so that a repeated load replaces the content instead of
            // adding duplicates. With no DAL the map stays empty.
            kategorie.Clear();
            if (DAL != null) {
                foreach (Dotaz d in Dotaz.GetAll(DAL, plocha)) {
                    kategorie.Add(d.Kategorie, d);
                }
            }
        }
    }
}

/*
 * Names a group of query items whose BindingList, marked as a hierarchical field for the Dapfor
 * grid, is created once and has only a getter, so bound views track changes to its contents.
 */
using System.ComponentModel;

namespace dalviLio.Internal.Model
{
    public class SkupinaPolozekDotazu
    {
        private BindingList<PolozkaDotazu> polozky = new BindingList<PolozkaDotazu>();

        public SkupinaPolozekDotazu(string name)
        {
            this.Name = name;
        }

        #region Vlastnosti

        public string Name { get; set; }

        [Dapfor.Net.Data.HierarchicalField]
        public BindingList<PolozkaDotazu> Polozky { get { return polozky; } }
        #endregion
    }
}

using System.Xml.Serialization;

namespace dalviLio.General
{
    /// <summary>
    /// Prvek pro prvkovy combobox a podobne veci.
    /// </summary>
    public class ListBoxItem
    {
        /// <summary>
        /// Text zobrazovan ve formulari.
        /// </summary>
        private string displ;
        /// <summary>
        /// Hodnota zobrazovana ve formulari.
        /// </summary>
        private object val;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="display">Text zobrazovan ve formulari.</param>
        /// <param name="value">Hodnota zobrazovana ve formulari.</param>
        public ListBoxItem(string display, object value)
        {
            // Both values are stored as given, null included, and cannot change afterwards.
            displ = display;
            val = value;
        }

        /// <summary>
        /// Text zobrazovan ve formulari.
        /// </summary>
        public string Display
        {
            get
            {
                return displ;
            }
        }

        /// <summary>
        /// Hodnota zobrazovana ve formulari.
        /// </summary>
        public object Value
        {
            get
            {
                return val;
            }
        }

        /// <summary>
        /// Zapis do stringu
        /// </summary>
        /// <returns>Vraci text zobrazovany ve formulari.</returns>
        public override string ToString()
        {
            // Returning the display text lets a list control show it even when no DisplayMember is
            // set.
            return displ;
        }
    }
}

using System.Windows.Forms;

namespace dalviLio.Gui
{
    /// <summary>
    /// Okno s prohlížečem tabulky (TableBrowserControl).
    /// </summary>
    public partial class TableBrowser : Form
    {
        /// <summary>
        /// Způsob tisku tabulky: Auto - vestavěná sestava, Manual - uživatelská sestava
        /// s možností opravy, None - tisk ani oprava se nenabízí.
        /// </summary>
        public enum PrintTypes
        {
            Auto,
            Manual,
            None
        }

        public TableBrowser()
        {
            InitializeComponent();
        }
    }
}

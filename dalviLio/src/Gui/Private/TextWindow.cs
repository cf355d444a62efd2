using System.Windows.Forms;

namespace dalviLio.Gui.Private
{
    /// <summary>
    /// Okno pro zobrazení víceřádkového textu pouze ke čtení (např. výpis plochy).
    /// </summary>
    internal partial class TextWindow : Form
    {
        public TextWindow()
        {
            InitializeComponent();
            Icon = Properties.Resources.norvatec32;
        }

        /// <summary>
        /// Zobrazený text.
        /// </summary>
        public string TextContent
        {
            set
            {
                TB.Text = value;
                TB.Select(0, 0);
            }
        }
    }
}

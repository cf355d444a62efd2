using System;
using System.Windows.Forms;

namespace dalviLio.Gui
{
    /// <summary>
    /// Okno pro zadání e-mailové adresy, na kterou se odešle export.
    /// </summary>
    public partial class MailForm : Form
    {
        /// <summary>
        /// Událost s potvrzenou adresou, aby si ji volající mohl zapamatovat jako výchozí.
        /// </summary>
        public delegate void SaveMailEventHandler(string email);

        public event SaveMailEventHandler SaveMail;

        /// <summary>
        /// Okno pro zadání e-mailu předvyplněné výchozí adresou.
        /// </summary>
        /// <param name="defaultMail">výchozí adresa (může být prázdná)</param>
        public MailForm(string defaultMail)
        {
            InitializeComponent();
            TBmail.Text = defaultMail;
        }

        /// <summary>
        /// Zadaná adresa.
        /// </summary>
        public string Mail
        {
            get { return TBmail.Text.Trim(); }
        }

        private void BTNok_Click(object sender, EventArgs e)
        {
            if (SaveMail != null)
            {
                SaveMail(Mail);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BTNcancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void MailForm_Shown(object sender, EventArgs e)
        {
            TBmail.Focus();
        }
    }
}

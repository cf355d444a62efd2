/*
 * Creates a new Plocha or edits the description and source of an existing one, saving it through
 * the DAL of the owning window. The one-argument constructor leaves plocha null, which selects
 * create mode. The two-argument one fills the fields and locks the name. On success the saved
 * object is left in Tag and DialogResult is OK.
 */
using System;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.Internal.Model;
using dalviLio.Properties;

namespace dalviLio.Gui.Private
{
    /// <summary>
    /// Založení nové plochy nebo oprava vlastností existující plochy. Plocha se ukládá do
    /// databáze okna RelationTree, které dialog otevřelo.
    /// </summary>
    internal partial class FormNovaPlocha : Form
    {
        private DAL dal;
        private Plocha plocha;

        /// <summary>
        /// Nová plocha; po OK je uložená plocha v Tag.
        /// </summary>
        public FormNovaPlocha(Form owner)
        {
            InitializeComponent();
            Icon = Resources.norvatec32;
            // The owner must be a RelationTree: another Form type makes the cast throw, and null
            // throws on member access.
            dal = ((RelationTree)owner).DAL;
        }

        /// <summary>
        /// Oprava existující plochy; název je klíčem, proto jej nelze měnit.
        /// </summary>
        public FormNovaPlocha(Form owner, Plocha plocha)
            : this(owner)
        {
            this.plocha = plocha;
            Text = "Vlastnosti plochy " + plocha.Nazev;
            TBnazev.Text = plocha.Nazev;
            TBnazev.ReadOnly = true;
            TBpopis.Text = plocha.Popis;
            TBzdroj.Text = plocha.Zdroj;
        }

        private void BTNok_Click(object sender, EventArgs e)
        {
            string nazev = TBnazev.Text.Trim();
            // The name is trimmed, so a name of spaces only is rejected and the dialog stays open.
            if (nazev.Length == 0)
            {
                MessageBox.Show("Název plochy musí být vyplněn!", Resources.upozorneni, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                // Uniqueness is checked only in create mode, because in edit mode the name cannot
                // change.
                if (plocha == null)
                {
                    if (!Plocha.IsUnique(dal, nazev))
                    {
                        MessageBox.Show("Plocha s tímto názvem již existuje!", Resources.upozorneni, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // Popis and Zdroj are saved as typed, without the trimming applied to the
                    // name.
                    Plocha nova = new Plocha(nazev) { Popis = TBpopis.Text, Zdroj = TBzdroj.Text };
                    nova.Save(dal);
                    Tag = nova;
                }
                else
                {
                    plocha.Popis = TBpopis.Text;
                    plocha.Zdroj = TBzdroj.Text;
                    plocha.Save(dal);
                    Tag = plocha;
                }
            }
            catch (Exception ex)
            {
                // On a failed save no DialogResult is set and the dialog stays open, so the user
                // can retry or cancel.
                MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ex.Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BTNcancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}

/*
 * Lets the user check some of the given Ciselnik objects and choose a directory, then runs Export
 * or Import on each checked one and reports the captions that failed. The constructor fills the
 * checked list, and the folder button only fills the path box. Each action button first calls
 * Kontrola, which validates the input and may create the directory, and only then calls Proved
 * with a lambda that passes the directory text to the chosen method. A method returning false
 * counts as a failure, and the loop goes on to the remaining items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using dalviLio.General;
using dalviLio.Internal.Model;
using dalviLio.Properties;

namespace dalviLio.Gui.Private
{
    /// <summary>
    /// Export vybraných číselníků do adresáře (soubory .ltb) a jejich import zpět.
    /// </summary>
    internal partial class FormCiselnikExportImport : Form
    {
        private List<Ciselnik> ciselniky;

        public FormCiselnikExportImport(List<Ciselnik> ciselniky)
        {
            InitializeComponent();
            // A null list becomes empty, so the box starts empty and Kontrola rejects every
            // action.
            this.ciselniky = ciselniky ?? new List<Ciselnik>();
            foreach (Ciselnik c in this.ciselniky)
            {
                // Every item starts checked. The ListBoxItem carries the Ciselnik as its Value,
                // which Proved casts back.
                CLBciselniky.Items.Add(new ListBoxItem(c.Caption, c), true);
            }
        }

        private void BTNadresar_Click(object sender, EventArgs e)
        {
            // Only an existing path is preset in the dialog; otherwise the dialog's own default is
            // used.
            if (Directory.Exists(TBadresar.Text))
            {
                FBDialog.SelectedPath = TBadresar.Text;
            }
            if (FBDialog.ShowDialog(this) == DialogResult.OK)
            {
                TBadresar.Text = FBDialog.SelectedPath;
            }
        }

        private void BTNexport_Click(object sender, EventArgs e)
        {
            if (Kontrola(true))
            {
                Proved(c => c.Export(TBadresar.Text), "Export");
            }
        }

        private void BTNimport_Click(object sender, EventArgs e)
        {
            if (Kontrola(false))
            {
                Proved(c => c.Import(TBadresar.Text), "Import");
            }
        }

        private void BTNzavrit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Zkontroluje výběr číselníků a adresář (pro export jej případně vytvoří).
        /// </summary>
        private bool Kontrola(bool export)
        {
            if (CLBciselniky.CheckedItems.Count == 0)
            {
                MessageBox.Show(Resources.message16, Resources.upozorneni, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // An empty path is always rejected. Import needs an existing directory, while export
            // accepts a missing one and creates it below.
            if (string.IsNullOrEmpty(TBadresar.Text) || (!export && !Directory.Exists(TBadresar.Text)))
            {
                MessageBox.Show("Zadejte existující adresář.", Resources.upozorneni, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (!Directory.Exists(TBadresar.Text))
            {
                // Reached only on export. An exception from creating the directory is not caught
                // here and leaves the click handler.
                Directory.CreateDirectory(TBadresar.Text);
            }
            return true;
        }

        /// <summary>
        /// Provede akci nad každým vybraným číselníkem a vypíše ty, u kterých se nepovedla.
        /// </summary>
        private void Proved(Func<Ciselnik, bool> akce, string nazevAkce)
        {
            List<string> chyby = new List<string>();
            Cursor = Cursors.WaitCursor;
            // Checked items run in list order, and one failure does not stop the rest.
            foreach (ListBoxItem item in CLBciselniky.CheckedItems)
            {
                Ciselnik c = (Ciselnik)item.Value;
                if (!akce(c))
                {
                    chyby.Add(c.Caption);
                }
            }
            Cursor = Cursors.Default;
            if (chyby.Count == 0)
            {
                MessageBox.Show(nazevAkce + " proběhl v pořádku.", Resources.informace, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // For example, two failed captions are listed below the heading, one per line.
                MessageBox.Show(nazevAkce + " se nepodařil u číselníků:" + Environment.NewLine + string.Join(Environment.NewLine, chyby.ToArray()),
                    Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

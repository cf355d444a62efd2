/*
 * Edits a table's list of joins as plain strings. The constructor loads existing entries from
 * tabulka.SeznamNapojeni() and fills the combos with the table's own items and the other tables on
 * its Plocha. The two add buttons build entries of the form "alias.item->item" (join to one of
 * this table's items) or "alias.item=constant", rejecting incomplete input and exact duplicates.
 * Choosing a source table refills that group's item combo. Save joins all entries into
 * tabulka.Napojeni and calls tabulka.Save with the DAL; cancel closes without writing anything
 * back.
 */
using System;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.Internal.Model;

namespace dalviLio.Gui.Private
{
    internal partial class FormNapojeniTabulky : Form
    {
        private Tabulka tabulka;
        DAL DAL;
        public FormNapojeniTabulky(Tabulka tabulka, DAL DAL)
        {
            InitializeComponent();

            this.Text += " " + tabulka.Popis;

            this.tabulka = tabulka;
            this.DAL = DAL;

            foreach (string s in tabulka.SeznamNapojeni())
            {
                LVNapojeni.Items.Add(s);
            }

            LVNapojeni.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

            foreach (Polozka p in tabulka.Polozky)
            {
                CBnapol.Items.Add(p);
            }

            CBnapol.DisplayMember = "Jmeno";

            // Tables are compared by reference, so the edited table itself never appears as a join
            // source.
            foreach (Tabulka t in tabulka.Plocha.TabulkyList)
            {
                if (t != tabulka)
                {
                    CBztabK.Items.Add(t);
                    CBztabN.Items.Add(t);
                }
            }

            // The combo Text then shows the Alias, and that Alias is what goes into the built
            // entry strings.
            CBztabK.DisplayMember = "Alias";
            CBztabN.DisplayMember = "Alias";
        }

        /// <summary>
        /// Pro souhrnny string o napojeni tabulky
        /// </summary>
        public string Napojeni
        {
            get
            {
                // Every entry gets a trailing ";", the last one too; entries "A.x->y" and "B.z=5"
                // give "A.x->y;B.z=5;", and an empty list gives "".
                string str = "";

                foreach (ListViewItem lvi in LVNapojeni.Items)
                {
                    str += lvi.Text + ";";
                }

                return str;
            }
        }

        private void BTNZrusit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BTNUlozit_Click(object sender, EventArgs e)
        {
            // Napojeni has to be assigned before Save, otherwise the saved table would not hold
            // the edits made in this dialog.
            tabulka.Napojeni = Napojeni;
            tabulka.Save(DAL);
            this.Close();
        }

        private void BTNsmaz_Click(object sender, EventArgs e)
        {
            if (LVNapojeni.SelectedItems.Count > 0)
            {
                if (MessageBox.Show("Opravdu chcete smazet zvolené napojení?", Properties.Resources.potvrzeni, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // MultiSelect is off, so index 0 is the only selected entry.
                    LVNapojeni.Items.Remove(LVNapojeni.SelectedItems[0]);
                }
            }
        }

        private void CBztabN_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (CBztabN.SelectedIndex >= 0)
            {
                // Clearing drops the items of the previously chosen table, so the user must pick
                // an item again after changing the table.
                CBzpolN.Items.Clear();

                foreach (Polozka p in ((Tabulka)CBztabN.SelectedItem).Polozky)
                {
                    CBzpolN.Items.Add(p);
                }

                CBzpolN.DisplayMember = "Jmeno";
            }
        }

        private void CBztabK_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (CBztabK.SelectedIndex >= 0)
            {
                CBzpolK.Items.Clear();

                foreach (Polozka p in ((Tabulka)CBztabK.SelectedItem).Polozky)
                {
                    CBzpolK.Items.Add(p);
                }

                CBzpolK.DisplayMember = "Jmeno";
            }
        }

        private void BTNnoveN_Click(object sender, EventArgs e)
        {
            if (CBztabN.SelectedItem != null && CBzpolN.SelectedItem != null && CBnapol.SelectedItem != null)
            {
                // The entry uses the displayed texts; table alias "A", item "x" and own item "y"
                // give "A.x->y".
                string text = CBztabN.Text + "." + CBzpolN.Text + "->" + CBnapol.Text;

                foreach (ListViewItem item in LVNapojeni.Items)
                {
                    // The duplicate check is exact, case-sensitive string equality against every
                    // listed entry.
                    if (item.Text.Equals(text))
                    {
                        MessageBox.Show(Properties.Resources.message12, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                LVNapojeni.Items.Add(text);
                LVNapojeni.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            else
            {
                MessageBox.Show(Properties.Resources.message11, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BTNnoveK_Click(object sender, EventArgs e)
        {
            // Any non-empty constant is accepted, whitespace included, because the text is not
            // trimmed.
            if (CBztabK.SelectedItem != null && CBzpolK.SelectedItem != null && TBkonstanta.Text.Length > 0)
            {
                string text = CBztabK.Text + "." + CBzpolK.Text + "=" + TBkonstanta.Text;

                foreach (ListViewItem item in LVNapojeni.Items)
                {
                    if (item.Text.Equals(text))
                    {
                        MessageBox.Show(Properties.Resources.message12, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                LVNapojeni.Items.Add(text);
                LVNapojeni.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            else
            {
                MessageBox.Show(Properties.Resources.message11, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

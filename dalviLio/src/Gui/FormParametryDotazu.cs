/*
 * Builds one input row per query parameter when Dotaz is set and keeps each parameter's text box
 * in a map. A "..." button can fill a box from the distinct values of a table column, queried
 * through the query's DAL. All box texts are written back into the parameters only when OK is
 * clicked; Cancel leaves the parameters unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using dalviLio.Internal.Model;
using dalviLio.Properties;

namespace dalviLio.Gui
{
    /// <summary>
    /// Zadání hodnot parametrů dotazu před jeho spuštěním. Každý parametr má popisek, pole
    /// s hodnotou (předvyplněnou z historie nebo výchozí hodnotou) a, pokud má zdroj a položku,
    /// tlačítko pro výběr hodnoty z tabulky.
    /// </summary>
    internal partial class FormParametryDotazu : Form
    {
        private Dotaz dotaz;
        /// <summary>
        /// Keyed by parameter instance; this map is the only link from a parameter to its box, used
        /// by the pick buttons and by OK.
        /// </summary>
        private Dictionary<ParametrDotazu, TextBox> hodnoty = new Dictionary<ParametrDotazu, TextBox>();

        public FormParametryDotazu()
        {
            InitializeComponent();
            Icon = Resources.norvatec32;
        }

        /// <summary>
        /// Dotaz, jehož parametry se zadávají.
        /// </summary>
        public Dotaz Dotaz
        {
            set
            {
                // Setting a new query discards the previous rows and map entries, so the form can
                // be filled again for another query.
                dotaz = value;
                hodnoty.Clear();
                panel.Controls.Clear();
                // Rows start at y 8 and step by 28, so the third parameter's row sits at y 64. The
                // designer's AutoScroll on panel lets rows below its height be reached by
                // scrolling.
                int y = 8;
                foreach (ParametrDotazu p in dotaz.Parametry)
                {
                    Label lb = new Label();
                    lb.AutoSize = false;
                    lb.Location = new Point(8, y + 3);
                    lb.Size = new Size(150, 13);
                    // The label shows Popis and falls back to Nazev when Popis is null or empty;
                    // the pick dialog's title uses the same rule.
                    lb.Text = string.IsNullOrEmpty(p.Popis) ? p.Nazev : p.Popis;
                    panel.Controls.Add(lb);

                    TextBox tb = new TextBox();
                    tb.Location = new Point(162, y);
                    tb.Size = new Size(190, 20);
                    tb.Text = p.Hodnota;
                    panel.Controls.Add(tb);
                    // Dictionary.Add throws if the same parameter object appears twice in
                    // Parametry, which aborts the setter.
                    hodnoty.Add(p, tb);

                    // A pick button appears only when both Zdroj and Polozka are non-empty,
                    // because both are needed to build the query.
                    if (!string.IsNullOrEmpty(p.Zdroj) && !string.IsNullOrEmpty(p.Polozka))
                    {
                        Button btn = new Button();
                        btn.Location = new Point(356, y - 1);
                        btn.Size = new Size(27, 22);
                        btn.Text = "...";
                        // Tag carries the parameter, so the shared click handler knows which row
                        // it serves.
                        btn.Tag = p;
                        btn.Click += BTNvyber_Click;
                        panel.Controls.Add(btn);
                    }
                    y += 28;
                }
            }
        }

        /// <summary>
        /// Výběr hodnoty parametru z odlišných hodnot položky zdrojové tabulky. Zdroj je alias
        /// tabulky plochy, případně přímo název tabulky.
        /// </summary>
        private void BTNvyber_Click(object sender, EventArgs e)
        {
            ParametrDotazu p = (ParametrDotazu)((Button)sender).Tag;
            try
            {
                string tabulka = p.Zdroj;
                // When the query has a Plocha that resolves Zdroj as an alias, that table's Nazev
                // is used. Otherwise Zdroj itself is taken as the table name.
                if (dotaz.Plocha != null)
                {
                    Tabulka t = dotaz.Plocha.FindTable(p.Zdroj);
                    if (t != null)
                    {
                        tabulka = t.Nazev;
                    }
                }
                Data.DAL dal = dotaz.DAL;
                // Only the column name is wrapped in the DAL's quote characters; the table name is
                // inserted as is. With Zdroj "T", Polozka "A" and quotes [ and ], the query is
                // SELECT DISTINCT [A] FROM T ORDER BY [A].
                string sql = "SELECT DISTINCT " + dal.ColumnQuotesStart + p.Polozka + dal.ColumnQuotesEnd + " FROM " + tabulka
                    + " ORDER BY " + dal.ColumnQuotesStart + p.Polozka + dal.ColumnQuotesEnd;
                DataTable dt = dal.Query(sql);
                ChooseValueFromTable ch = new ChooseValueFromTable(dt);
                ch.WindowText = string.IsNullOrEmpty(p.Popis) ? p.Nazev : p.Popis;
                // The current box text is passed in, so the dialog can start from it; only an OK
                // result copies the chosen value back.
                ch.Hodnota = hodnoty[p].Text;
                if (ch.ShowDialog(this) == DialogResult.OK)
                {
                    hodnoty[p].Text = ch.Hodnota;
                }
                ch.Dispose();
            }
            catch (Exception ex)
            {
                // Any failure in the lookup, the query or the dialog is reported in a message box
                // and leaves the box text unchanged.
                MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ex.Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BTNok_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<ParametrDotazu, TextBox> kv in hodnoty)
            {
                // Every box is copied into its parameter, including unchanged ones. The dialog
                // then closes with OK, so the caller knows the values were accepted.
                kv.Key.Hodnota = kv.Value.Text;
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

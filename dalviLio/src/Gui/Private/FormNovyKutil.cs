/*
 * Edits a Kutil: its name, its category and an ordered list of actions, each with its own editor
 * control. The constructor binds the action list box to kutil.Akce. From then on, changes to that
 * collection show up in the list, and changing the selection swaps the editor shown in the panel.
 * Adding goes through kutil.VytvorAkci and removing goes through Akce.Remove. On OK the name and
 * category are validated and the whole kutil is saved with its DAL. Callers read the result
 * through the Kutil property after the dialog closes.
 */
using System;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.General;
using dalviLio.Internal.Model;
using dalviLio.Internal.Model.Kutil.Akce;
using dalviLio.Properties;
using KutilModel = dalviLio.Internal.Model.Kutil;

namespace dalviLio.Gui.Private
{
    /// <summary>
    /// Založení nebo oprava kutila: název, kategorie a seznam akcí, každá se svým editačním
    /// panelem. Po OK je kutil uložen v databázi.
    /// </summary>
    internal partial class FormNovyKutil : Form
    {
        private DAL dal;
        private Plocha plocha;
        private KutilModel.Kutil kutil;

        /// <summary>
        /// Nový kutil na ploše.
        /// </summary>
        public FormNovyKutil(DAL dal, Plocha plocha)
            : this(dal, plocha, null)
        {
        }

        /// <summary>
        /// Oprava kutila (volající předává kopii). Název je klíčem, proto jej nelze měnit.
        /// </summary>
        public FormNovyKutil(DAL dal, Plocha plocha, KutilModel.Kutil kutil)
        {
            InitializeComponent();
            Icon = Resources.norvatec32;
            this.dal = dal;
            this.plocha = plocha;
            if (kutil == null)
            {
                // A fresh Kutil is bound to the surface. Its name stays editable, and uniqueness
                // is checked only when saving.
                this.kutil = new KutilModel.Kutil(plocha);
            }
            else
            {
                this.kutil = kutil;
                Text = Resources.opravaKutila + " " + kutil.Nazev;
                TBnazev.Text = kutil.Nazev;
                // ReadOnly also marks edit mode: BTNok_Click skips the uniqueness check when it is
                // set.
                TBnazev.ReadOnly = true;
                TBkategorie.Text = kutil.Kategorie;
            }
            // Akce pracují s hlavní databází kutila už při úpravách.
            this.kutil.DAL = dal;

            // The combo shows each ListBoxItem's Display text, while Value holds the TypAkce that
            // BTNpridat_Click casts back.
            CBtyp.DisplayMember = "Display";
            CBtyp.Items.Add(new ListBoxItem("Dotaz z Arzenálu", KutilModel.Kutil.TypAkce.ArzenalDotaz));
            CBtyp.Items.Add(new ListBoxItem("SQL dotaz do hlavní databáze", KutilModel.Kutil.TypAkce.SQLmain));
            CBtyp.Items.Add(new ListBoxItem("SQL příkaz do pracovní databáze", KutilModel.Kutil.TypAkce.SQLlocal));
            CBtyp.Items.Add(new ListBoxItem("Zobrazení tabulky", KutilModel.Kutil.TypAkce.ZobrazeniTabulky));
            CBtyp.Items.Add(new ListBoxItem("Tisk", KutilModel.Kutil.TypAkce.Tisk));
            CBtyp.Items.Add(new ListBoxItem("Kontingenční tabulka", KutilModel.Kutil.TypAkce.KontingencniTabulka));
            CBtyp.Items.Add(new ListBoxItem("Vložení tabulky do jiné", KutilModel.Kutil.TypAkce.VlozeniTabulkyDoDruhe));
            // Preselecting the first type means SelectedItem is set when Přidat is clicked.
            CBtyp.SelectedIndex = 0;

            // Název akce zobrazuje její ToString: Mono čte DisplayMember přes vlastnost typu první akce v seznamu.
            LBakce.DataSource = this.kutil.Akce;
            // Mono po změně názvu akce seznam sám nepřekreslí.
            this.kutil.Akce.ListChanged += (s, e) => { if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemChanged) LBakce.Invalidate(); };
        }

        /// <summary>
        /// Kategorie kutila (cesta oddělená '/').
        /// </summary>
        public string Kategorie
        {
            // Write-only. The text is trimmed and stripped of outer '/' only at save time.
            set { TBkategorie.Text = value; }
        }

        /// <summary>
        /// Upravovaný kutil.
        /// </summary>
        public KutilModel.Kutil Kutil
        {
            get { return kutil; }
        }

        private void LBakce_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The panel is cleared first, so at most one action editor is ever shown. Editors are
            // taken from akce.Control and reused, not rebuilt.
            panelAkce.Controls.Clear();
            AKutilAkce akce = LBakce.SelectedItem as AKutilAkce;
            // SelectedItem is null when nothing is selected, for example after the last action is
            // removed, and the panel then stays empty.
            if (akce != null && akce.Control != null)
            {
                Control c = akce.Control;
                c.Dock = DockStyle.Fill;
                panelAkce.Controls.Add(c);
            }
        }

        private void BTNpridat_Click(object sender, EventArgs e)
        {
            ListBoxItem typ = (ListBoxItem)CBtyp.SelectedItem;
            // The cast is valid only because every combo item was added with a TypAkce value.
            AKutilAkce akce = kutil.VytvorAkci((KutilModel.Kutil.TypAkce)typ.Value);
            // Selecting the returned action fires SelectedIndexChanged, which places its editor in
            // the panel. FocusNazev runs after that, so focus goes to a control that is already
            // shown.
            LBakce.SelectedItem = akce;
            akce.FocusNazev();
        }

        private void BTNodebrat_Click(object sender, EventArgs e)
        {
            AKutilAkce akce = LBakce.SelectedItem as AKutilAkce;
            if (akce != null && MessageBox.Show(Resources.message6, Resources.potvrzeni, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                kutil.Akce.Remove(akce);
                // The handler ignores its arguments and is called directly to show the editor of
                // whatever is selected after the removal.
                LBakce_SelectedIndexChanged(null, null);
            }
        }

        private void BTNok_Click(object sender, EventArgs e)
        {
            string nazev = TBnazev.Text.Trim();
            // Example: " Reports/Monthly/ " becomes "Reports/Monthly". Only outer slashes go, and
            // inner empty segments such as "a//b" stay.
            string kategorie = TBkategorie.Text.Trim().Trim('/');
            if (nazev.Length == 0 || kategorie.Length == 0)
            {
                MessageBox.Show("Název i kategorie kutila musí být vyplněny!", Resources.upozorneni, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                // In edit mode the name is the unchanged key, so it is not compared with the other
                // kutils on the surface.
                if (!TBnazev.ReadOnly && !KutilModel.Kutil.IsUnique(dal, plocha, nazev))
                {
                    MessageBox.Show("Kutil s tímto názvem již na ploše existuje!", Resources.upozorneni, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Name and category are assigned only after validation passes. If Save then
                // throws, they stay assigned on the object.
                kutil.Nazev = nazev;
                kutil.Kategorie = kategorie;
                kutil.Save(dal);
            }
            catch (Exception ex)
            {
                // The dialog stays open without a DialogResult, so the user can correct the input
                // and retry.
                MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ex.Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BTNcancel_Click(object sender, EventArgs e)
        {
            // Edits already made to the actions stay on the kutil object, which the Kutil property
            // still returns.
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}

/*
 * Defines a workflow action that builds a pivot table from one table of the local database and
 * writes it to an output table. The editor control is created lazily by the Control getter. Its
 * combo boxes and list feed the persisted settings: source table, row items, column item, computed
 * item and rounding. Each change re-runs RefreshSourceTableSchema, which rebuilds the choice lists
 * on a background worker, and Validate, which marks missing inputs. Run issues a distinct query
 * and a grouped sum, then folds the grouped rows into one output row per row-item combination. The
 * refreshing flag stops the combo box handlers from reacting to values the code sets itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization;
using dalviLio.General;
using dalviLio.Data;
using dalviLio.Gui.Controls.KutilAkce;
using dalviLio.General.Common;
using dalviLio.Internal.Model.Kutil.Vysledky;
using dalviLio.Internal.Interfaces;

namespace dalviLio.Internal.Model.Kutil.Akce
{
    /// <summary>
    /// The DataMember fields are the persisted settings, while control, the option lists and the
    /// flags are rebuilt at runtime.
    /// </summary>
    [DataContract]
    class KontTabAkce : AKutilAkce
    {
        private KontTabCtrl control;
        [DataMember]
        private string nazev;
        [DataMember]
        private string zdrojTab;
        [DataMember]
        private string vystupTab;
        [DataMember]
        private string sloupec;
        [DataMember]
        private string pocitat;
        /// <summary>
        /// Row items are kept in the order the user added them, and this order sets the GROUP BY
        /// and ORDER BY column order in Run and the order of the output columns.
        /// </summary>
        [DataMember]
        private List<string> radek = new List<string>();

        [DataMember]
        private Operace operace;
        /// <summary>
        /// This is the number of decimals for Math.Round in Run. The value -1 is the
        /// "nezaokrouhlovat" option and skips rounding, and the default is 2.
        /// </summary>
        [DataMember]
        private int zaokrouhleni = 2;

        /// <summary>
        /// These display/value pairs are bound to CBoperace and CBzaokrouhleni. They are filled
        /// only in the constructor, so the rounding combo box offers -1 through 4.
        /// </summary>
        List<ListBoxItem> ops = new List<ListBoxItem>();
        List<ListBoxItem> rnds = new List<ListBoxItem>();

        /// <summary>
        /// The flag is true while code fills the combo boxes. The TextChanged handlers do nothing
        /// while it is set, so programmatic Text changes neither clear the selections nor start
        /// another schema refresh.
        /// </summary>
        bool refreshing;
        /// <summary>
        /// Poslední navrácená hodnota z Validate()
        /// </summary>
        bool lastValidate = true;

        /// <summary>
        /// Only one operation exists. Run falls back to a sum for any other value, and the editor
        /// keeps the operation combo box disabled.
        /// </summary>
        public enum Operace
        {
            Soucet
        }

        public KontTabAkce(Kutil kutil)
            : base(kutil)
        {
            ops.Add(new ListBoxItem("Součet", Operace.Soucet));

            // The value -1 means no rounding, because Run rounds only when zaokrouhleni >= 0.
            rnds.Add(new ListBoxItem("nezaokrouhlovat", -1));
            rnds.Add(new ListBoxItem("0", 0));
            rnds.Add(new ListBoxItem("1", 1));
            rnds.Add(new ListBoxItem("2", 2));
            rnds.Add(new ListBoxItem("3", 3));
            rnds.Add(new ListBoxItem("4", 4));
        }

        /// <summary>
        /// Název akce zadaný uživatelem.
        /// </summary>
        public override string Nazev
        {
            get
            {
                return nazev;
            }
            set
            {
                nazev = value;
                // The notification is raised so that the TBNazev binding, which updates on
                // property change, shows the new value.
                NotifyPropertyChanged("Nazev");
            }
        }

        /// <summary>
        /// Návrhové okno úkolu.
        /// </summary>
        public override Control Control
        {
            get
            {
                // The editor is built once and reused. Validate and FocusNazev also go through
                // this getter, so they create the editor if it does not exist yet.
                if (control == null)
                {
                    control = new KontTabCtrl();
                    control.LBpolozky.DisplayMember = "ColumnName";
                    control.CBsloupec.DisplayMember = "ColumnName";
                    control.CBpocetniPolozka.DisplayMember = "ColumnName";

                    // Tables are loaded before the handlers below are attached, so setting
                    // CBsource.Text during this fill cannot clear the saved settings.
                    RefreshTables();

                    // spravny formular
                    if (!string.IsNullOrEmpty(zdrojTab))
                        RefreshSourceTableSchema();

                    // These are two-way bindings: typing updates Nazev and VystupTab at once, and
                    // the VystupTab setter revalidates on each keystroke.
                    control.TBNazev.DataBindings.Add("Text", this, "Nazev", true, DataSourceUpdateMode.OnPropertyChanged);
                    control.TBvystupniTabulka.DataBindings.Add("Text", this, "VystupTab", true, DataSourceUpdateMode.OnPropertyChanged);

                    // operace (do budoucna)
                    control.CBoperace.DisplayMember = "Display";
                    control.CBoperace.ValueMember = "Value";
                    control.CBoperace.DataSource = ops;
                    control.CBoperace.Enabled = false;

                    // zaokrouhleni
                    control.CBzaokrouhleni.DisplayMember = "Display";
                    control.CBzaokrouhleni.ValueMember = "Value";
                    control.CBzaokrouhleni.DataSource = rnds;

                    // The saved value is restored before SelectedValueChanged is hooked, so
                    // restoring it does not write back through the handler.
                    control.CBzaokrouhleni.SelectedValue = zaokrouhleni;

                    // polozky v radku
                    ShowRadky();

                    // zdroj
                    control.CBsource.TextChanged += CBsource_TextChanged;

                    // pocitana polozka a polozka ve sloupci
                    control.CBsloupec.TextChanged += CBsloupec_TextChanged;
                    control.CBpocetniPolozka.TextChanged += CBpocetniPolozka_TextChanged;
                    // Mono při výběru položky ze seznamu nevyvolá TextChanged
                    control.CBsource.SelectedIndexChanged += CBsource_TextChanged;
                    control.CBsloupec.SelectedIndexChanged += CBsloupec_TextChanged;
                    control.CBpocetniPolozka.SelectedIndexChanged += CBpocetniPolozka_TextChanged;

                    // zaokrouhleni
                    control.CBzaokrouhleni.SelectedValueChanged += CBzaokrouhleni_SelectedValueChanged;

                    // akce na toolstripech
                    control.BTNrefresh.Click += BTNrefresh_Click;
                    control.BTNradekAdd.Click += BTNradekAdd_Click;
                    control.BTNclearRadky.Click += BTNclearRadky_Click;
                }

                // Later reads return the same instance with its bindings and handlers already in
                // place.
                return control;
            }
        }

        /// <summary>
        /// Typ akce.
        /// </summary>
        public override Kutil.TypAkce Typ
        {
            get { return Kutil.TypAkce.KontingencniTabulka; }
        }

        /// <summary>
        /// Ikona akce (malá).
        /// </summary>
        public override Image Icon
        {
            get { return Properties.Resources.imgContingency; }
        }

        /// <summary>
        /// Zdali jsou vyplněny všechny údaje potřebné ke správnému běhu akce.
        /// </summary>
        public override bool Valid
        {
            get
            {
                // Every read of Valid revalidates and refreshes the error markers in the editor.
                return Validate();
            }
        }

        /// <summary>
        /// Tabulka s výstupy kontingenční tabulky.
        /// </summary>
        public string VystupTab
        {
            get { return vystupTab; }
            set
            {
                vystupTab = value;
                // Revalidation here updates the error marker as the bound text box changes. Unlike
                // Nazev, no PropertyChanged is raised for VystupTab.
                Validate();
            }
        }

        /// <summary>
        /// Spuštění akce.
        /// </summary>
        /// <returns></returns>
        public override dalviLio.Internal.Interfaces.IKutilVysledek Run()
        {
            // When the settings are incomplete, nothing is queried or written, but a NicVysledek
            // is still returned.
            if (Valid)
            {
                // Identifiers are wrapped in the data layer's opening and closing quote strings.
                // EscapeColumn doubles the closing string inside a name, so with [ and ] a column
                // a]b becomes [a]]b].
                string quote = kutil.DALlocal.ColumnQuotesStart;
                string quoteEsc = kutil.DALlocal.ColumnQuotesEnd;

                string div = quote + EscapeColumn(sloupec, quoteEsc) + quoteEsc;

                // lr is a copy, so adding the column item does not change the saved row list. With
                // radek = [A, B] and sloupec M, lradek becomes the quoted list A,B,M, which is
                // used for both GROUP BY and ORDER BY.
                List<string> lr = new List<string>(radek);
                lr.Add(sloupec);
                string lradek = "";
                for (int i = 0; i < lr.Count; i++)
                {
                    if (i > 0)
                        lradek += ",";
                    lradek += quote + EscapeColumn(lr[i], quoteEsc) + quoteEsc;
                }

                // Only the aggregate function is missing here. The switch below prefixes sum,
                // giving sum(V) AS V, so the result column keeps the computed item's name, which
                // is looked up by that name further down.
                string operation = "(" + quote + EscapeColumn(pocitat, quoteEsc) + quoteEsc + ") AS " + quote + EscapeColumn(pocitat, quoteEsc) + quoteEsc;


                switch (operace)
                {
                    case Operace.Soucet:
                        operation = "sum" + operation;
                        break;
                    default:
                        operation = "sum" + operation;
                        break;
                }

                string zdroj = quote + EscapeColumn(zdrojTab, quoteEsc) + quoteEsc;
                // local holds the distinct values of the column item, and each value becomes one
                // output column. values holds one summed row per combination of row items and
                // column value. It is sorted so that all rows of one row-item combination are
                // adjacent, which the grouping loop below relies on.
                DataTable local = kutil.DALlocal.Query("SELECT DISTINCT " + div +
                    " FROM " + zdroj + " ORDER BY " + div);
                DataTable values = kutil.DALlocal.Query("SELECT " + lradek + ", " + operation +
                    " FROM " + zdroj + " GROUP BY " + lradek + " ORDER BY " + lradek);

                // The output schema starts from the grouped result. The type of the summed column
                // is read before the column item and the computed item are removed, which leaves
                // only the row-item columns. A column named item_value is then added per distinct
                // value, e.g. M_1 and M_2, plus M_CELKEM for the total.
                DataTable output = values.Clone();
                Type datatype = output.Columns[pocitat].DataType;
                output.Columns.Remove(sloupec);
                output.Columns.Remove(pocitat);

                foreach (DataRow dr in local.Rows)
                {
                    output.Columns.Add(sloupec + "_" + dr[0], datatype);
                }

                if (operace == Operace.Soucet)
                {
                    output.Columns.Add(sloupec + "_CELKEM", datatype);
                }

                // The first pending row is seeded with the first group's row items, so the first
                // comparison in the loop matches and no empty row is emitted.
                DataRow newrow = output.NewRow();
                if (values.Rows.Count > 0)
                {
                    DataRow first = values.Rows[0];
                    foreach (string fr in radek)
                    {
                        newrow[fr] = first[fr];
                    }
                }

                double subsum = 0; // pouzije se pouze pro soucet
                // Trace with row item A, column item M and grouped rows (x,1,10), (x,2,5),
                // (y,1,3). The x rows fill M_1=10 and M_2=5, giving subsum 15. At y, the x row is
                // closed with M_CELKEM=15 and added, and a new row starts with A=y and M_1=3.
                // After the loop that row is closed with M_CELKEM=3, and its M_2 stays empty.
                foreach (DataRow dr in values.Rows)
                {
                    // zjistit, jestli ma smysl pridavat novy radek
                    if (!isSameRow(newrow, dr))
                    {
                        // A changed row-item combination closes the pending row: its total is
                        // written and the row is added, then a fresh row starts with the current
                        // group's row items.
                        if (operace == Operace.Soucet)
                        {
                            if (zaokrouhleni >= 0)
                                newrow[sloupec + "_CELKEM"] = Math.Round(subsum, zaokrouhleni);
                            else
                                newrow[sloupec + "_CELKEM"] = subsum;
                        }

                        output.Rows.Add(newrow);

                        newrow = output.NewRow();
                        subsum = 0;

                        // pret radkove indexy
                        foreach (string element in radek)
                        {
                            newrow[element] = dr[element];
                        }
                    }

                    // A value that cannot be converted, such as DBNull, counts as 0 instead of
                    // stopping the run.
                    double value = 0;
                    try { value = Convert.ToDouble(dr[pocitat]); }
                    catch (Exception) { }

                    if (operace == Operace.Soucet)
                    {
                        subsum += value;
                    }

                    // The target column name uses the same item_value pattern as the schema built
                    // from local, so each grouped row fills the pivot cell of its column value.
                    if (zaokrouhleni >= 0)
                        newrow[sloupec + "_" + dr[sloupec]] = Math.Round(value, zaokrouhleni);
                    else
                        newrow[sloupec + "_" + dr[sloupec]] = value;
                }

                // posledni radek je neulozeny
                if (values.Rows.Count > 0)
                {
                    // This block is skipped when the query returned no rows, so an empty source
                    // gives an output table that has columns but no rows.
                    if (operace == Operace.Soucet)
                    {
                        if (zaokrouhleni >= 0)
                            newrow[sloupec + "_CELKEM"] = Math.Round(subsum, zaokrouhleni);
                        else
                            newrow[sloupec + "_CELKEM"] = subsum;
                    }

                    output.Rows.Add(newrow);
                }

                // Pending row changes are accepted before SQLTableCreator.Copy writes the table
                // under the name in VystupTab.
                output.AcceptChanges();
                SQLTableCreator creator = new SQLTableCreator(kutil.DALlocal);
                creator.Copy(VystupTab, output);
            }
                

            return new Vysledky.NicVysledek(this);
        }
        

        /// <summary>
        /// Naklonuje instanci úkolu a vrátí nově vytvořenou instanci.
        /// </summary>
        public override object Clone(Kutil kutil)
        {
            // The copy receives only the settings. Its editor, option lists and flags are created
            // fresh by the constructor and the Control getter.
            return new KontTabAkce(kutil)
            {
                nazev = Nazev,
                zdrojTab = zdrojTab,
                sloupec = sloupec,
                pocitat = pocitat,
                radek = (List<string>)radek.Clone<string>(),
                operace = operace,
                zaokrouhleni = zaokrouhleni,
                vystupTab = vystupTab
            };
        }

        public override void FocusNazev()
        {
            // Going through Control creates the editor first if it does not exist yet.
            control = (KontTabCtrl)Control;
            control.TBNazev.Focus();
        }

        /// <summary>
        /// Zkontroluje, zdali jsou vyplněny všechny potřebné informace pro správné
        /// fungování akce, tento poznatek pak předá vlastnosti Valid.
        /// </summary>
        /// <returns>Je akce validní (všechny údaje vyplněny správně).</returns>
        private bool Validate()
        {
            // Each failed check sets an error on the label of its input, so all missing fields are
            // marked at once instead of stopping at the first one.
            bool valid = true;

            control = (KontTabCtrl)Control;
            // Run calls this from the worker of RunPreviousActions too. The editor is then
            // validated on the thread that owns it.
            if (control.InvokeRequired)
                return (bool)control.Invoke(new Func<bool>(Validate));
            // Earlier markers are cleared so that a field which has since been filled loses its
            // error.
            control.errorProvider.Clear();

            if (string.IsNullOrEmpty(Nazev))
            {
                valid = false;
                control.errorProvider.SetError(control.label1, "Název musí být vyplněn!");
            }

            if (string.IsNullOrEmpty(VystupTab))
            {
                valid = false;
                control.errorProvider.SetError(control.label9, "Název tabulky pro uložení výsledku musí být vyplněn!");
            }

            if (radek.Count < 1)
            {
                valid = false;
                control.errorProvider.SetError(control.label5, "Vyberte, prosím, položky do řádků tabulky!");
            }

            if (string.IsNullOrEmpty(pocitat))
            {
                valid = false;
                control.errorProvider.SetError(control.label6, "Početní položka musí být vyplněna!");
            }

            if (string.IsNullOrEmpty(sloupec))
            {
                valid = false;
                control.errorProvider.SetError(control.label3, "Položka ve sloupci musí být vyplněna!");
            }

            // The Valid change is raised only when the result flips, e.g. from false to true once
            // the last missing field is filled, not on every call.
            if (valid != lastValidate)
            {
                lastValidate = valid;
                NotifyPropertyChanged("Valid");
            }

            return valid;
        }


        /// <summary>
        /// Obnoví název tabulky v comboboxu dostupných tabulek ze zdroje.
        /// </summary>
        /// <returns>korektní zdroj pro akci, výsledek akce bude dostupný</returns>
        private bool RefreshTables()
        {
            // The method returns true only when the database has no tables at all, and the callers
            // then offer to run the preceding actions.
            bool noTables = false;
            if (control != null)
            {
                refreshing = true; // toto pomuze proti nedorozumeni mezi combobox.text a combobox.selectedvalue

                // Rebinding CBsource replaces its list and may change its text, which is why
                // refreshing is set first.
                DataTable source = kutil.DALlocal.GetAllTables();
                if (source.Rows.Count == 0)
                {
                    noTables = true;
                }

                control.CBsource.DisplayMember = "NAME";
                control.CBsource.DataSource = source;

                // specificky pripad, kdy je zdrojova tabulka, ale ne v db (POZOR - vstupni tabulky v kutilu!)
                if ((zdrojTab != null) && (source.Select("NAME='" + EscapeFilter(zdrojTab) + "'").Length == 0))
                {
                    DataRow newrow = source.NewRow();
                    newrow[0] = zdrojTab;
                    source.Rows.InsertAt(newrow, 0);
                }

                // The saved name is restored while refreshing is still true, so the handler keeps
                // the row items, computed item and column item.
                control.CBsource.Text = zdrojTab;
                refreshing = false;
            }

            return noTables;
        }

        /// <summary>
        /// Pokud to jde a je to potřeba, spustí akce před touto a zobrazí na ni progress bar.
        /// </summary>
        private void RunPreviousActions()
        {
            // The first action has no actions before it to run.
            if (Poradi == 0)
                return;

            // Earlier actions are run only when ValidateAkce returns null for the action just
            // before this one.
            AKutilAkce posledni = kutil.Akce[Poradi - 1];
            if (kutil.ValidateAkce(posledni.Poradi) == null)
            {
                BackgroundWorker w = new BackgroundWorker();
                w.WorkerReportsProgress = true;

                dalviLio.Gui.PleaseWait wait = new dalviLio.Gui.PleaseWait("");
                wait.ProgressStyle = ProgressBarStyle.Blocks;

                w.DoWork += (s, args) =>
                {
                    // Any exception ends the loop and is passed to RunWorkerCompleted through
                    // args.Result.
                    try
                    {
                        // Progress is split evenly. With the preceding action at Poradi 3, pocet
                        // is 4 and each action adds 25 percent, rounded up for the bar.
                        int pocet = posledni.Poradi + 1;
                        double step = 100.0 / pocet;
                        double val = 0;

                        foreach (AKutilAkce akce in kutil.Akce)
                        {
                            // The message is sent before the action runs. The second report after
                            // it carries no state, so the message stays until the next action
                            // starts.
                            w.ReportProgress((int)Math.Ceiling(val), Properties.Resources.zpracovavam + ": " + akce.Nazev + " (" + (akce.Poradi + 1) + "/" + pocet + ")");

                            // pokud je to korektni akce s tabulkoutil rozhrani a je validni, tak se spusti, jinak si akce poradi zahazuje
                            if (akce.Typ != Kutil.TypAkce.Tisk &&
                                akce.Typ != Kutil.TypAkce.ZobrazeniTabulky &&
                                akce.Typ != Kutil.TypAkce.VlozeniTabulkyDoDruhe)
                                akce.Run();

                            val += step;
                            w.ReportProgress((int)Math.Ceiling(val));

                            // The loop stops after the preceding action, so this action and any
                            // later ones are not run.
                            if (akce == posledni)
                                break;
                        }
                    }
                    catch (Exception re) { args.Result = re; }
                };

                // The completion handler closes the wait dialog, then either shows the error or
                // reloads the table list so that tables produced by the earlier actions appear.
                w.RunWorkerCompleted += (s, args) =>
                {
                    wait.Close();
                    if (args.Result != null)
                        MessageBox.Show(Properties.Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        RefreshTables();
                };

                w.ProgressChanged += (s, args) =>
                {
                    wait.ProgressValue = args.ProgressPercentage;
                    if (args.UserState != null)
                        wait.Message = (string)args.UserState;
                };

                w.RunWorkerAsync();

                // ShowDialog blocks the editor until the completion handler closes the dialog.
                wait.ShowDialog(control.FindForm());
                wait.Dispose();
            }
        }

        /// <summary>
        /// Aktualizuje tabulky po ruční změně zdrojové tabulky.
        /// </summary>
        private void RefreshSourceTableSchema()
        {
            // The three tables are filled on the worker thread and bound to the controls only in
            // RunWorkerCompleted. rad feeds LBpolozky with items still free for rows, field feeds
            // CBpocetniPolozka, and sloupce feeds CBsloupec.
            DataTable rad = null;
            DataTable field = null;
            DataTable sloupce = null;

            BackgroundWorker w = new BackgroundWorker();
            w.DoWork += (s, args) =>
                {
                    try
                    {
                        rad = kutil.DALlocal.GetSchema(zdrojTab);

                        DataRow[] drs;
                        // Items already in the rows are deleted from rad before field and sloupce
                        // are copied from it.
                        if (radek.Count > 0)
                        {
                            foreach (string str in radek)
                            {
                                if ((drs = rad.Select("ColumnName='" + EscapeFilter(str) + "'")).Length == 1)
                                    drs[0].Delete();
                            }
                        }

                        field = rad.Copy();
                        sloupce = rad.Copy();

                        // The computed item is removed from the free list and from the column
                        // list, and it is inserted at the top of its own list when the schema
                        // lacks it.
                        if (!string.IsNullOrEmpty(pocitat))
                        {

                            if ((drs = rad.Select("ColumnName='" + EscapeFilter(pocitat) + "'")).Length == 1)
                                drs[0].Delete(); // "pocitat" polozka neni v radcich

                            if ((drs = sloupce.Select("ColumnName='" + EscapeFilter(pocitat) + "'")).Length == 1)
                                drs[0].Delete(); // "pocitat" polozka neni ani v selectboxu

                            if ((drs = field.Select("ColumnName='" + EscapeFilter(pocitat) + "'")).Length == 0)
                            {
                                // pokud je potřeba, přidá se
                                DataRow newrow = field.NewRow();
                                newrow[0] = pocitat;
                                field.Rows.InsertAt(newrow, 0);
                            }
                        }

                        // The column item is handled the same way: it is removed from the free
                        // list and from the computed-item list, and inserted into its own list
                        // when missing. A column chosen for one role is therefore not offered for
                        // the other.
                        if (!string.IsNullOrEmpty(sloupec))
                        {
                            if ((drs = rad.Select("ColumnName='" + EscapeFilter(sloupec) + "'")).Length == 1)
                                drs[0].Delete(); // je tam, ale ne na pozici v radcich

                            if ((drs = field.Select("ColumnName='" + EscapeFilter(sloupec) + "'")).Length == 1)
                                drs[0].Delete(); // "polozka v sloupci" neni v selectboxu 'pocitat'

                            if ((drs = sloupce.Select("ColumnName='" + EscapeFilter(sloupec) + "'")).Length == 0)
                            {
                                // pokud je potřeba, přidá se
                                DataRow newrow = sloupce.NewRow();
                                newrow[0] = sloupec;
                                sloupce.Rows.InsertAt(newrow, 0);
                            }
                        }
                    }
                    catch (Exception re) { args.Result = re; }
                };

            w.RunWorkerCompleted += (s, args) =>
            {
                // rad stays null when GetSchema failed, e.g. for a source table that does not
                // exist yet. The saved names are then added as plain items so they can still be
                // shown.
                if (rad != null)
                {
                    control.LBpolozky.DataSource = rad; // zadame do genericke tabulky!
                    control.CBpocetniPolozka.DataSource = field;
                    control.CBsloupec.DataSource = sloupce;
                }
                else
                {
                    // specificky pripad, kdy je zdrojova tabulka, ale ne v db (POZOR - vstupni tabulky v kutilu!)
                    if (!string.IsNullOrEmpty(pocitat))
                        control.CBpocetniPolozka.Items.Add(pocitat);

                    if (!string.IsNullOrEmpty(sloupec))
                        control.CBsloupec.Items.Add(sloupec);
                }

                // These assignments happen while refreshing is still true, so the TextChanged
                // handlers ignore them. Clearing the flag afterwards re-enables the handlers.
                control.CBpocetniPolozka.Text = pocitat;
                control.CBsloupec.Text = sloupec;

                refreshing = false;
            };

            // roztocime to saucko v pozadi, a dalsi commie si vemete v metode navratu
            refreshing = true;
            // refreshing is cleared only in the completion handler, so handler calls are ignored
            // for the whole duration of the refresh.
            w.RunWorkerAsync();
        }

        /// <summary>
        /// Zobrazí informace o danných řádcích tabulky.
        /// </summary>
        private void ShowRadky()
        {
            // Before the editor exists there is nothing to show, and the Control getter calls this
            // method once the editor has been created.
            if (control != null)
            {
                control.LBradky.Items.Clear();
                foreach (string str in radek)
                {
                    control.LBradky.Items.Add(str);
                }
            }
        }

        /// <summary>
        /// Row-item values are compared as strings. With no row items the method would return true,
        /// but Validate requires at least one row item.
        /// </summary>
        private bool isSameRow(DataRow cur, DataRow nw)
        {
            foreach (string element in radek)
            {
                if (!cur[element].ToString().Equals(nw[element].ToString()))
                    return false;
            }

            return true;
        }

        private static string EscapeColumn(string name, string quoteEnd)
        {
            // There is nothing to escape when the name or the quote string is empty, and a null
            // name stays null.
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(quoteEnd))
                return name;

            return name.Replace(quoteEnd, quoteEnd + quoteEnd);
        }

        /// <summary>
        /// The result is used in DataTable.Select filters, where a single quote inside a quoted
        /// literal is written twice, e.g. a'b becomes a''b.
        /// </summary>
        private static string EscapeFilter(string value)
        {
            if (value == null)
                return value;

            return value.Replace("'", "''");
        }

        #region eventy formu + property changed
        private void BTNrefresh_Click(object sender, EventArgs e)
        {
            // The handler reloads the table list, offers to run the earlier actions when the
            // database has no tables, then rebuilds the schema lists for the current source.
            bool noTables = RefreshTables();

            if (noTables && Poradi > 0 && MessageBox.Show(Properties.Resources.message53, Properties.Resources.otazka, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                RunPreviousActions();

            if (control != null && !string.IsNullOrEmpty(zdrojTab))
                RefreshSourceTableSchema();
        }

        private void CBsource_TextChanged(object sender, EventArgs ee)
        {
            // A new source table invalidates everything chosen from the old one, so the row items,
            // computed item and column item are cleared before the schema is reloaded.
            if (!refreshing)
            {
                radek = new List<string>();
                pocitat = null;
                sloupec = null;
                ShowRadky();

                if (!string.IsNullOrEmpty(control.CBsource.Text))
                {
                    zdrojTab = control.CBsource.Text;
                    RefreshSourceTableSchema();
                }
                else
                    zdrojTab = null;

                Validate();
            }
        }

        private void BTNradekAdd_Click(object sender, EventArgs e)
        {
            // Nothing happens without a selection. After the schema refresh the added item drops
            // out of the free list, so it cannot be added again from there.
            if (control.LBpolozky.SelectedIndex >= 0)
            {
                DataRowView vybrano = (DataRowView)control.LBpolozky.SelectedItem;
                radek.Add(vybrano["ColumnName"].ToString());
                RefreshSourceTableSchema();
                ShowRadky();

                Validate();
            }
        }

        private void BTNclearRadky_Click(object sender, EventArgs e)
        {
            // Clearing the row items reloads both the table list and the schema lists, so the
            // removed items become free again.
            if (MessageBox.Show(Properties.Resources.message56, Properties.Resources.otazka, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                radek = new List<string>();
                ShowRadky();

                // refresh ukolu - znovuzobrazeni dat v sekcich, ktere se nastavuji dle zdrojove tabulky
                bool noTables = RefreshTables();

                if (noTables && Poradi > 0 && MessageBox.Show(Properties.Resources.message53, Properties.Resources.otazka, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    RunPreviousActions();

                if (!string.IsNullOrEmpty(zdrojTab))
                    RefreshSourceTableSchema();
                Validate();
            }
        }

        private void CBpocetniPolozka_TextChanged(object sender, EventArgs e)
        {
            if (!refreshing)
            {
                // An empty text clears the setting, and Validate then reports it as missing.
                if (!string.IsNullOrEmpty(control.CBpocetniPolozka.Text))
                {
                    pocitat = control.CBpocetniPolozka.Text;
                    RefreshSourceTableSchema(); // atat combobox se musi nastavit, toto je nutne akorat pro spravnou vizualizaci
                }
                else
                    pocitat = null;

                Validate();
            }
        }

        private void CBsloupec_TextChanged(object sender, EventArgs e)
        {
            if (!refreshing)
            {
                // An empty text clears the column item, and Validate then reports it as missing.
                if (!string.IsNullOrEmpty(control.CBsloupec.Text))
                {
                    sloupec = control.CBsloupec.Text;
                    RefreshSourceTableSchema(); // atat combobox se musi nastavit, toto je nutne akorat pro spravnou vizualizaci
                }
                else
                    sloupec = null;

                Validate();
            }
        }

        private void CBzaokrouhleni_SelectedValueChanged(object sender, EventArgs e)
        {
            // SelectedValue is an int taken from rnds. The new value is used on the next Run and
            // is not validated.
            zaokrouhleni = (int)control.CBzaokrouhleni.SelectedValue;
        }

        public override event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            // No event is raised when nothing has subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}

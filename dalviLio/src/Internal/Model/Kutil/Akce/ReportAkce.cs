/*
 * Runs a SQL SELECT through the Kutil's local data layer, registers the table as data source
 * "Data" in a FastReport report, and returns it as a SestavaVysledek, or a NicVysledek when
 * validation fails. The editor control is built lazily by the Control getter and wires the name
 * and SQL text boxes, the table list, the refresh, design and print-mode controls back into this
 * action. Validation runs on every Valid read and every SQL assignment, marks errors in the
 * control's error provider, and raises PropertyChanged("Valid") only when the outcome flips. In
 * manual mode the layout saved from the FastReport designer in sestava is loaded on Run; in
 * automatic mode a built-in resource template is used. The refresh button can first run the
 * earlier actions on a background worker and then reload the table list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.IO;
using System.Data.SqlClient;
using System.Threading;
using dalviLio.Gui.Controls.KutilAkce;
using FastReport;
using dalviLio.General;
using dalviLio.Data;
using dalviLio.Internal.Model.Kutil.Vysledky;
using dalviLio.Internal.Interfaces;
using dalviLio.Gui;
using System.Text.RegularExpressions;
using dalviLio.Properties;

namespace dalviLio.Internal.Model.Kutil.Akce
{
    /// <summary>
    /// Only the four DataMember fields (name, SQL, print mode, saved layout) are serialized; the
    /// control, subscribers and lastValidate are rebuilt or defaulted after loading.
    /// </summary>
    [DataContract]
    internal class ReportAkce : AKutilAkce
    {
        #region Enums
        /// <summary>
        /// Auto prints with the built-in resource template; Manual prints with the layout kept in
        /// sestava.
        /// </summary>
        private enum TypTisku { Auto = 0, Manual = 1 }

        #endregion Enums
        #region Fields
        /// <summary>
        /// Created on first read of Control; Validate and FocusNazev read Control, so they create
        /// it too.
        /// </summary>
        private ReportCtrl control;
        [DataMember]
        private string nazev;
        [DataMember]
        private string sql;
        [DataMember]
        private ReportAkce.TypTisku typTisku;
        /// <summary>
        /// Whole FastReport layout as a string, written by SaveReport; when empty, a manual Run
        /// returns a report with only the data registered.
        /// </summary>
        [DataMember]
        private string sestava = "";

        /// <summary>
        /// Backing delegate for PropertyChanged, updated without locks by the event accessors.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedHandler;
        /// <summary>
        /// Starts true, so the first failing validation raises a "Valid" change and a first passing
        /// one raises nothing.
        /// </summary>
        private bool lastValidate = true;
        #endregion Fields
        #region Constructors

        public ReportAkce(Kutil kutil)
            : base(kutil)
        {
        }
        #endregion Constructors
        #region Properties

        /// <summary>
        /// The setter notifies even when the value is unchanged; the TBNazev binding relies on this
        /// "Nazev" notification.
        /// </summary>
        public override string Nazev
        {
            get { return nazev; }
            set
            {
                nazev = value;
                NotifyPropertyChanged("Nazev");
            }
        }

        public override Control Control
        {
            get
            {
                // The editor is built once; later reads return the same instance with its handlers
                // already attached.
                if (control == null)
                {
                    control = new ReportCtrl();
                    // Must follow the assignment above, because RefreshTables does nothing while
                    // control is null.
                    RefreshTables();
                    // Attached after the first RefreshTables; later refreshes do fire it, but the
                    // blank entry at index 0 is ignored by the handler.
                    control.CBtabulky.SelectedIndexChanged += new EventHandler(CBtabulky_SelectedIndexChanged);
                    control.BTNrefresh.Click += new EventHandler(BTNrefresh_Click);

                    control.TBNazev.DataBindings.Add("Text", this, "Nazev", true, DataSourceUpdateMode.OnPropertyChanged);
                    // With OnPropertyChanged each keystroke sets SQL and reruns Validate; SQL
                    // raises no change of its own, so setting it from code does not update this
                    // box.
                    control.TBSelect.DataBindings.Add("Text", this, "SQL", true, DataSourceUpdateMode.OnPropertyChanged);

                    // The saved print mode is shown before CheckedChanged is attached, so showing
                    // it cannot write typTisku back.
                    if (typTisku == TypTisku.Auto)
                    {
                        control.RBauto.Checked = true;
                    }
                    else
                    {
                        control.RBuser.Checked = true;
                    }
                    control.RBauto.CheckedChanged += new EventHandler(RB_CheckedChanged);
                    control.RBuser.CheckedChanged += new EventHandler(RB_CheckedChanged);

                    control.BTNuprav.Click += new EventHandler(BTNuprav_Click);
                }
                return control;
            }
        }

        public override Kutil.TypAkce Typ
        {
            get { return Kutil.TypAkce.Tisk; }
        }

        public override System.Drawing.Image Icon
        {
            get { return Properties.Resources.imgPrint; }
        }

        /// <summary>
        /// Reading Valid is not side-effect free: it creates the control, resets error marks and
        /// may raise PropertyChanged("Valid").
        /// </summary>
        public override bool Valid
        {
            get { return Validate(); }
        }

        public string SQL
        {
            get
            {
                return sql;
            }
            set
            {
                // Validating on every assignment keeps error marks and the Valid notification in
                // step with each edit.
                sql = value;
                Validate();
            }
        }
        #endregion Properties
        #region Events
        /// <summary>
        /// Each accessor combines or removes against the delegate it last read and retries if
        /// CompareExchange finds another thread swapped it meanwhile, so concurrent subscriptions
        /// are not lost.
        /// </summary>
        public override event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler expected, combined;
                PropertyChangedEventHandler oldValue = this.propertyChangedHandler;
                do
                {
                    expected = oldValue;
                    combined = (PropertyChangedEventHandler)Delegate.Combine(expected, value);
                    oldValue = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, combined, expected);
                }
                while ((object)oldValue != (object)expected);
            }
            remove
            {
                PropertyChangedEventHandler expected, reduced;
                PropertyChangedEventHandler oldValue = this.propertyChangedHandler;
                do
                {
                    expected = oldValue;
                    reduced = (PropertyChangedEventHandler)Delegate.Remove(expected, value);
                    oldValue = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, reduced, expected);
                }
                while ((object)oldValue != (object)expected);
            }
        }
        /// <summary>
        /// Handlers run synchronously on the thread that changed the property.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (propertyChangedHandler != null)
            {
                propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Events

        #region Methods

        /// <summary>
        /// The query runs on the calling thread and its exceptions reach the caller; layouts must
        /// reference the source named "Data".
        /// </summary>
        public override IKutilVysledek Run()
        {
            if (Valid)
            {

                DataTable tbl = kutil.DALlocal.Query(sql);
                Report report = new Report();
                report.RegisterData(tbl, "Data");
                report.GetDataSource("Data").Enabled = true;
                report.FileName = Nazev;
                if (typTisku == TypTisku.Manual)
                {
                    if (!String.IsNullOrEmpty(sestava))
                    {
                        report.LoadFromString(sestava);
                    }
                }
                else
                {
                    // The built-in template's object named Text1 receives the action name.
                    report.Load(new MemoryStream(Properties.Resources.ciselnikReport));

                    // A template without a text object named Text1 throws here; the exception is
                    // ignored and the report still runs.
                    try
                    {
                        TextObject textObject = (TextObject)report.FindObject("Text1");
                        textObject.Text = Nazev;
                    }
                    catch (Exception)
                    {
                    }
                }
                return new SestavaVysledek(this, report);
            }
            return new NicVysledek(this);
        }

        /// <summary>
        /// The object initializer writes the private fields directly, bypassing the setters, so
        /// cloning triggers no validation, control creation or notifications; the copy builds its
        /// own editor on first use.
        /// </summary>
        public override object Clone(Kutil kutil)
        {

            return new ReportAkce(kutil)
            {
                nazev = this.Nazev,
                sql = this.SQL,
                sestava = this.sestava,
                typTisku = this.typTisku
            };
        }

        public override void FocusNazev()
        {
            // Goes through the Control getter so the text box exists before it is focused.
            control = (ReportCtrl)Control;
            control.TBNazev.Focus();
        }

        private bool Validate()
        {
            // Both checks always run, so name and SQL errors are marked together; the SQL error is
            // shown on the LBselect label.
            bool ok = true;
            control = (ReportCtrl)Control;
            control.errorProvider.Clear();

            if (String.IsNullOrEmpty(Nazev))
            {
                ok = false;
                control.errorProvider.SetError(control.TBNazev, "Název musí být vyplněn!");
            }
            if (String.IsNullOrEmpty(SQL))
            {
                ok = false;
                control.errorProvider.SetError(control.LBselect, "SQL dotaz musí být vyplněn!");
            }
            else
            {
                String first = "";
                // Skips leading non-letters and captures the first run of letters, which must be
                // followed by a non-letter: "  (select * from T" gives "select", while a bare
                // "SELECT" with nothing after does not match and leaves first empty.
                Regex rx = new Regex(@"^[^a-zA-Z]*([a-zA-Z]+)[^a-zA-Z].*$", RegexOptions.Singleline);
                try
                {
                    Match m = rx.Match(SQL);
                    if (m.Success && m.Groups.Count > 1 && m.Groups[1].Success)
                    {
                        first = m.Groups[1].Value;
                    }
                }
                catch (Exception)
                {
                }
                // Only the first word is checked: "UPDATE t SET x=1" yields "UPDATE" and fails,
                // and the message then quotes that word, or '' when nothing matched.
                if (!first.ToUpper().Equals("SELECT"))
                {
                    ok = false;
                    control.errorProvider.SetError(control.LBselect, "Povoleny jsou pouze SELECT dotazy, váš dotaz začíná příkazem '" + first + "'");
                }
            }
            // Notifies only on a change of outcome, so repeated validation on each keystroke does
            // not flood subscribers.
            if (ok != lastValidate)
            {
                lastValidate = ok;
                NotifyPropertyChanged("Valid");
            }
            return ok;
        }

        private void RefreshTables()
        {
            if (control != null)
            {
                // When there are tables, a row whose first column is empty is put first, so the
                // list opens on a blank entry and picking a real table is always an index above
                // zero.
                DataTable tabs = kutil.DALlocal.GetAllTables();
                if (tabs.Rows.Count > 0)
                {
                    DataRow row = tabs.NewRow();
                    row[0] = "";
                    tabs.Rows.InsertAt(row, 0);
                }
                control.CBtabulky.DisplayMember = "NAME";
                control.CBtabulky.DataSource = tabs;
                // With no tables the list stays empty; BTNrefresh_Click uses that to offer running
                // the earlier actions.
                if (control.CBtabulky.Items.Count > 0)
                {
                    control.CBtabulky.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Poradi is this action's position; at zero there are no earlier actions, and if
        /// ValidateAkce reports a problem for the previous one nothing runs.
        /// </summary>
        private void RunPreviousActions()
        {
            if (Poradi == 0)
            {
                return;
            }
            AKutilAkce posledniAkce = kutil.Akce[Poradi - 1];
            if (kutil.ValidateAkce(posledniAkce.Poradi) != null)
            {
                return;
            }
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            PleaseWait pw = new PleaseWait("");
            pw.ProgressStyle = ProgressBarStyle.Blocks;
            bw.DoWork += (s, args) =>
            {
                try
                {
                    // celkem counts actions up to and including the previous one, e.g. this action
                    // at Poradi 3 gives celkem 3 and 33.3% each, so the bar reads 0, then 34 after
                    // the first action, 67 after the second.
                    int celkem = posledniAkce.Poradi + 1;
                    double percentPerAkce = ((double)100 / celkem);
                    double progress = 0;
                    // Walks kutil.Akce from its start and stops after the previous action,
                    // skipping print and table-display actions, which produce nothing for the
                    // table list.
                    foreach (AKutilAkce akce in kutil.Akce)
                    {
                        bw.ReportProgress((int)Math.Ceiling(progress), Resources.zpracovavam + ": " + akce.Nazev + " (" + (akce.Poradi + 1) + "/" + celkem + ")");
                        if (akce.Typ != Kutil.TypAkce.Tisk && akce.Typ != Kutil.TypAkce.ZobrazeniTabulky)
                        {
                            akce.Run();
                        }
                        progress = progress + percentPerAkce;
                        bw.ReportProgress((int)Math.Ceiling(progress));
                        if (akce == posledniAkce)
                        {
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is stored in Result rather than rethrown, so the completion
                    // handler shows it and the remaining actions are skipped.
                    args.Result = ex;
                }
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                // Runs on the UI thread after the worker ends; closing the wait dialog releases
                // the ShowDialog call below.
                pw.Close();
                if (args.Result != null)
                {
                    MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Only after a successful run are the tables reloaded and the list opened for
                    // picking.
                    RefreshTables();
                    if (control.CBtabulky.Items.Count > 0)
                    {
                        control.CBtabulky.DroppedDown = true;
                    }
                }
            };
            bw.ProgressChanged += (s, args) =>
            {
                // Reports without UserState only move the bar and keep the last message.
                pw.ProgressValue = args.ProgressPercentage;
                if (args.UserState != null)
                {
                    pw.Message = (string)args.UserState;
                }
            };
            // Started before the modal dialog; its completion is delivered through the dialog's
            // message loop, so Close always comes after the dialog is shown.
            bw.RunWorkerAsync();
            pw.ShowDialog(control.FindForm());
            pw.Dispose();
        }

        private void CBtabulky_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the blank entry; the generated SELECT goes into TBSelect and, through its
            // binding, into SQL and Validate.
            if (control != null && control.CBtabulky.SelectedIndex > 0)
                control.TBSelect.Text = DALHelper.GenerateSelectForTable(kutil.DALlocal, control.CBtabulky.Text);
        }

        private void BTNrefresh_Click(object sender, EventArgs e)
        {
            RefreshTables();
            if (control != null)
            {
                if (control.CBtabulky.Items.Count > 0)
                {
                    control.CBtabulky.DroppedDown = true;
                }
                else
                {
                    // Offered only when the list is empty and earlier actions exist, and only if
                    // the user confirms.
                    if (Poradi > 0 && MessageBox.Show(Resources.message53, Resources.otazka, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        RunPreviousActions();
                    }
                }
            }
        }

        private void RB_CheckedChanged(object sender, EventArgs e)
        {
            // Switching fires CheckedChanged on both buttons; whichever is checked at the time
            // decides the mode, and no change is notified.
            if (control.RBauto.Checked)
            {
                typTisku = TypTisku.Auto;
            }
            else if (control.RBuser.Checked)
            {
                typTisku = TypTisku.Manual;
            }
        }

        /// <summary>
        /// Acts only when the action is valid and in manual mode; in automatic mode the button does
        /// nothing.
        /// </summary>
        private void BTNuprav_Click(object sender, EventArgs e)
        {
            if (Valid)
            {
                if (typTisku == TypTisku.Manual)
                {
                    DataTable tab = null;
                    BackgroundWorker bw = new BackgroundWorker();
                    PleaseWait pw = new PleaseWait(Resources.zpracovavam);
                    bw.DoWork += (s, args) =>
                    {
                        try
                        {
                            // The query runs on the worker thread, keeping the UI responsive while
                            // the wait dialog is shown.
                            tab = kutil.DALlocal.Query(SQL);
                        }
                        catch (Exception ec)
                        {
                            args.Result = ec;
                        }
                    };
                    bw.RunWorkerCompleted += (s, args) =>
                    {
                        pw.Close();
                        if (args.Result != null)
                        {
                            MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // The designer opens in the completion handler on the UI thread, and
                            // only when the query gave a table.
                            FastReport.EnvironmentSettings eSettings = FastReportHelper.InitFR("cs");
                            eSettings.CustomSaveReport += new FastReport.Design.OpenSaveReportEventHandler(SaveReport);
                            eSettings.CustomSaveDialog += new FastReport.Design.OpenSaveDialogEventHandler(CustomSaveDialog);
                            eSettings.CustomOpenDialog += new FastReport.Design.OpenSaveDialogEventHandler(CustomOpenDialog);

                            eSettings.DesignerSettings.Text = Resources.sestava + " ";
                            eSettings.PreviewSettings.Text = Resources.sestava + " " + Nazev;

                            if (tab != null)
                            {
                                Report report = new Report();
                                // Registered exactly as in Run, so a layout designed here binds to
                                // the same "Data" source at print time.
                                report.RegisterData(tab, "Data");
                                report.GetDataSource("Data").Enabled = true;
                                report.FileName = Nazev;
                                if (!String.IsNullOrEmpty(sestava))
                                {
                                    try
                                    {
                                        // A saved layout that fails to load is ignored and the
                                        // designer opens blank.
                                        report.LoadFromString(sestava);
                                    }
                                    catch (Exception) { }
                                }
                                // The designed layout is not read back here; it persists only
                                // through the SaveReport handler into sestava.
                                report.Design(true);
                                report.Dispose();
                            }

                        }
                    };
                    bw.RunWorkerAsync();
                    pw.ShowDialog(control.FindForm());
                    pw.Dispose();
                }
            }
        }


        /// <summary>
        /// Zamezí otevření stromové struktury otevření sestavy
        /// </summary>
        /// <param name="sender">report designeru</param>
        /// <param name="e">report ke kterému se zobrazuje dialog</param>
        private void CustomOpenDialog(object sender, FastReport.Design.OpenSaveDialogEventArgs e)
        {
            // Cancelling stops the designer from opening another report.
            e.Cancel = true;
        }

        /// <summary>
        /// Přeskočí dialog ptající se na uložení sestavy přímo na uložení
        /// </summary>
        /// <param name="sender">report designeru</param>
        /// <param name="e">report ke kterému se zobrazuje dialog</param>
        private void CustomSaveDialog(object sender, FastReport.Design.OpenSaveDialogEventArgs e)
        {
            e.Cancel = false;
        }

        /// <summary>
        /// Vyvolá událost v akci pro uložení sestavy
        /// </summary>
        /// <param name="sender">report designeru</param>
        /// <param name="e">report ke kterému se zobrazuje dialog</param>
        private void SaveReport(object sender, FastReport.Design.OpenSaveReportEventArgs e)
        {
            // Besides Clone and deserialization, this is the only place sestava changes; the
            // string is serialized with the action and loaded by Run in manual mode.
            sestava = e.Report.SaveToString();
        }


        #endregion Methods
    }
}

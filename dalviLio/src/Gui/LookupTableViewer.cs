/*
 * Lists the lookup tables defined in an XML configuration and shows the rows of the selected one,
 * with Excel export, mailing of an exported file and FastReport printing. When the form is first
 * shown, the configuration is checked against an embedded schema and read on a background worker
 * into table definitions, keeping those whose table exists in the database; that list binds to the
 * left grid. Selecting a definition rebuilds the right grid's header and loads its data on another
 * worker, handing grid changes to the UI thread. Export, mail and print read their rows back from
 * the right grid through DapforHelper.GetGridData, so they use what that grid currently holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.ComponentModel;
using FastReport;
using Dapfor.Net.Ui;
using dalviLio.Data;
using dalviLio.General;
using Settings = dalviLio.General.Common.Settings;
using dalviLio.Gui.Shared;

namespace dalviLio.Gui
{
    using System.Security;

    /// <summary>
    /// Okno s prohlížečem číselníků
    /// </summary>
    public partial class LookupTableViewer : BaseForm
    {
        /// <summary>
        /// Owner passed to the constructors that take a parent; it is also made the MDI parent.
        /// </summary>
        private System.Windows.Forms.Form parent;
        /// <summary>
        /// Configuration holding TABLE elements; initFormData adds the embedded schema to its
        /// Schemas collection and validates the document in place before reading it.
        /// </summary>
        private System.Xml.XmlDocument config;
        /// <summary>
        /// Definitions whose table exists in the database; filled on the worker in initFormData and
        /// then used as the left grid's data source.
        /// </summary>
        private List<Internal.Model.Ciselnik> ciselniky;
        /// <summary>
        /// Raised with the finished message from the mail worker, not the UI thread. The message is
        /// disposed as soon as the handler returns, so a handler must finish with it synchronously.
        /// </summary>
        public event SendMailEventHandler SendMail;

        /// <summary>
        /// Data bude vybírat z více než jedné databáze
        /// </summary>
        internal DAL DAL { get; set; }

        /// <summary>
        /// Tlačítko pro export je vidět – auto
        /// </summary>
        public bool ExportEnabled
        {
            // Shows or hides the export button directly, so the value follows the button's Visible
            // state.
            get { return BTNUlozit.Visible; }
            set { BTNUlozit.Visible = value; }
        }

        /// <summary>
        /// Číselníky jsou bez FRX sestav, je jediná sestavu pro všechny
        /// </summary>
        public bool AutoReportsEnabled { get; set; }

        /// <summary>
        /// Defaultní email pro odesílání sestav
        /// </summary>
        public string DefaultMail { get; set; }

        /// <summary>
        /// Oliehnek vizuálního prostředí
        /// </summary>
        /// <param name="dal">Data Access Layer již s otevřeným spojením do databáze</param>
        /// <param name="config">XmlDocument konfigurace</param>
        [SecuritySafeCritical]
        public LookupTableViewer(DAL dal, XmlDocument config)
        {
            // The name of the assembly that called this constructor goes to Internal.Security.Test
            // before any control is created.
            Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);

            InitializeComponent();
            // With the default false, printing works only for definitions that have their own
            // report file.
            this.AutoReportsEnabled = false;
            this.DAL = dal;
            this.config = config;
            this.Icon = Properties.Resources.norvatec32;
            // Minimum sizes are set before SplitterDistance so the distance of 200 fits both
            // panels; after loading, initFormData replaces it with a width measured from the list.
            splitContainer.Panel1MinSize = 150;
            splitContainer.Panel2MinSize = 350;
            splitContainer.SplitterDistance = 200;
            toolStrip1.Renderer = new NorvatecToolStripRenderer();
        }

        /// <summary>
        ///Spuštění okna s daty v rámci vizuálního prostření
        /// </summary>
        /// <param name="connectionString">Řetězec pro připojení z db</param>
        /// <param name="providerName">Název providera</param>
        /// <param name="config">XmlDocmunet s konfigurací</param>
        public LookupTableViewer(String connectionString, String providerName, XmlDocument config)
            : this(new DAL(connectionString, providerName), config)
        {
        }

        /// <summary>
        /// Okno s prohlížečem číselníků
        /// </summary>
        /// <param name="dal">Data Access Layer již s otevřeným spojením do databáze</param>
        /// <param name="config">XmlDocument konfigurace</param>
        /// <param name="parent">Nadřízené okno</param>
        public LookupTableViewer(DAL dal, XmlDocument config, Form parent)
            : this(dal, config)
        {
            this.parent = parent;
            // Setting MdiParent needs a parent that is an MDI container; WinForms throws
            // otherwise.
            this.MdiParent = parent;
        }

        /// <summary>
        /// Okno s prohlížečem číselníků
        /// </summary>
        /// <param name="connectionString">Řetězec pro připojení k DS</param>
        /// <param name="providerName">Název providera litle/pgsql/msssql</param>
        /// <param name="config">XmlDocument konfigurace</param>
        /// <param name="parent">Nadřízené okno</param>
        public LookupTableViewer(String connectionString, String providerName, XmlDocument config, Form parent)
            : this(connectionString, providerName, config)
        {
            this.parent = parent;
            this.MdiParent = parent;
        }

        /// <summary>
        /// Nacteni dat
        /// </summary>
        private void initFormData()
        {
            // Shown fires only the first time the form is displayed, so this schema is added once
            // per form.
            config.Schemas.Add(System.Xml.Schema.XmlSchema.Read(new StringReader(Properties.Resources.Ciselniky), null));
            try
            {
                // With a null handler, the first schema error throws, so the form reports it and
                // closes before any table is read.
                config.Validate(null);
            }
            catch (XmlSchemaValidationException ex)
            {
                MessageBox.Show(Properties.Resources.message26 + ex.Message, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            // The worker stores any exception in Result instead of throwing it, so the completed
            // handler tests Result rather than Error.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += (s, args) =>
            {
                try
                {
                    ciselniky = new List<Internal.Model.Ciselnik>();
                    Internal.Model.Ciselnik c;
                    // Each TABLE element becomes a definition through FromXML. Ones whose table is
                    // missing from the database are dropped silently, but an exception from any
                    // element stops the whole load and closes the form.
                    foreach (XmlNode node in config.GetElementsByTagName("TABLE"))
                    {
                        c = Internal.Model.Ciselnik.FromXML(node, this.DAL);
                        if (this.DAL.HasTable(c.Name))
                        {
                            ciselniky.Add(c);
                        }
                    }
                }
                catch (Exception ex)
                {
                    args.Result = ex;
                }
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                // The completed handler runs on the UI thread. Cursor and marquee are reset before
                // the error check so both outcomes restore them.
                this.Cursor = Cursors.Default;
                this.StatusMarquee = false;
                if (args.Result != null)
                {
                    MessageBox.Show(Properties.Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    return;
                }
                // Header 0 is the designer's single Caption column. Sorting it ascending lists the
                // tables by caption.
                this.Gciselniky.Headers[0].CanResizeColumns = false;
                this.Gciselniky.Headers[0].Configurable = false;
                this.Gciselniky.Headers[0][0].SortDirection = SortDirection.Ascending;
                this.Gciselniky.DataSource = ciselniky;
                // Both widths are measured after binding so that the cells exist. For example, a
                // 60 px caption and a 140 px longest name give a splitter distance of 180.
                int width = Math.Max(this.Gciselniky.Headers[0][0].MeasureOptimalCaptionWidth(), this.Gciselniky.Headers[0][0].MeasureOptimalCellWidth(false));
                this.splitContainer.SplitterDistance = width + 40;
                if (this.Gciselniky.Rows.Count > 0)
                {
                    // Selecting the first row raises SelectionChanged, which loads that table; an
                    // empty list leaves the right grid empty.
                    this.Gciselniky.Rows[0].Selected = true;
                }
            };
            this.StatusMarquee = true;
            this.Cursor = Cursors.WaitCursor;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Načtení dat přep XML konfigurace do Grid
        /// </summary>
        /// <param name="ciselnik">Vybraný číselník</param>
        private void showTableData(Internal.Model.Ciselnik ciselnik)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += (s, args) =>
            {
                try
                {
                    DataTable tabData = null;
                    try
                    {
                        // If reading fails here, the error is shown at once and tabData stays
                        // null. The rest is then skipped, and the completed handler sees no error.
                        tabData = ciselnik.Data;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(Properties.Resources.message27 + Environment.NewLine + ex.Message, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (tabData != null)
                    {
                        foreach (DataColumn column in tabData.Columns)
                        {
                            // Each data column gets a grid column whose id is the column name and
                            // whose filter depends on the column's type.
                            Dapfor.Net.Ui.Column col = new Dapfor.Net.Ui.Column(column.ColumnName);
                            col.Filter = DapforHelper.FilterByType(column.DataType);
                            //Pokud má dany sloupec v astributu název, nastavíme ho, 
                            //pokud není viditelný přeskočíme
                            if (ciselnik.Fields.ContainsKey(column.ColumnName))
                            {
                                //Název sloupce
                                col.Name = ciselnik.Fields[column.ColumnName].Caption;
                                //Pokud je sloupec v atributu nastaven jako neviditelný přeskočíme
                                if (ciselnik.Fields[column.ColumnName].Hidden)
                                {
                                    // Hidden fields get no grid column, although their values
                                    // remain in tabData. Columns that have no entry in Fields keep
                                    // the database name and are shown.
                                    continue;
                                }
                            }
                            // Invoke blocks the worker until the UI thread has added the column,
                            // because the grid belongs to that thread.
                            this.Invoke((MethodInvoker)(() =>
                            {
                                this.Gtable.Headers[0].Columns.Add(col);
                            }));
                        }
                        // Column order and data source belong to the header and grid of the
                        // UI thread too, so they are set there as well.
                        this.Invoke((MethodInvoker)(() =>
                        {
                            //Srovnáme sloupce podle definice
                            int i = 0;
                            // Visible indexes follow the order in which Fields enumerates its
                            // keys. A key with no grid column fails and is skipped without using
                            // up an index. For example, keys A, B (hidden) and C give A=0 and C=1.
                            foreach (string name in ciselnik.Fields.Keys)
                            {
                                try
                                {
                                    this.Gtable.Headers[0][name].VisibleIndex = i;
                                    i++;
                                }
                                catch (Exception)
                                {
                                    //Pokud se solopec nebude ve výpisu z db vůbec vyskyytovat skočíme přes výjimku
                                }
                            }
                            // The grid is bound only after its columns exist and have been
                            // ordered.
                            this.Gtable.DataSource = tabData;
                        }));
                    }
                }
                catch (Exception ex)
                {
                    args.Result = ex;
                }
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                // Pairs with BeginInit in showTableData and runs on both success and failure.
                this.Gtable.EndInit();
                if (args.Result != null)
                {
                    MessageBox.Show(Properties.Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Cursor = Cursors.Default;
                    this.StatusMarquee = false;
                }
                else
                {
                    // Widths are fitted to the content. The second argument is true only above
                    // 1000 rows: 1500 rows pass true, 1000 pass false.
                    this.Gtable.Headers[0].AdjustColumns(true, (Gtable.Rows.Count > 1000));
                    this.Cursor = Cursors.Default;
                    this.StatusMarquee = false;
                }
            };
            // The right grid is emptied and given a fresh header with grouping before the worker
            // starts. Each selection therefore rebuilds its columns from scratch.
            this.Gtable.BeginInit();
            this.Gtable.Headers.Clear();
            this.Gtable.Rows.Clear();
            Header header = new Header();
            header.GroupingEnabled = true;
            this.Gtable.Headers.Add(header);
            this.StatusMarquee = true;
            this.Cursor = Cursors.WaitCursor;
            bw.RunWorkerAsync();
        }
        #region Events

        private void OnSendMail(System.Net.Mail.MailMessage mail)
        {
            // Nothing happens when no handler is attached.
            if (SendMail != null)
            {
                SendMail(mail);
            }
        }

        /// <summary>
        /// Runs once, when the form is first displayed. The mail button is hidden if SendMail has
        /// no subscriber at this moment; subscribing later does not show it again.
        /// </summary>
        void LookupTableViewer_Shown(object sender, EventArgs e)
        {
            initFormData();
            EnvironmentSettings settings = FastReportHelper.InitFR("cs");
            // The save-dialog hook is attached to the settings object returned for FastReport.
            settings.CustomSaveDialog += CustomSaveDialog;
            if (SendMail == null)
            {
                this.BTNodeslat.Visible = false;
            }
        }

        private void Gciselniky_SelectionChanged(object sender, GridRowEventArgs e)
        {
            // The button starts disabled and is enabled only for a selected definition that has a
            // report file, or when automatic reports are on. Deselecting a row leaves it disabled
            // and keeps the right grid as it is.
            this.BTNTisk.Enabled = false;
            if (e.Row.Selected)
            {
                Internal.Model.Ciselnik c = (Internal.Model.Ciselnik)e.Row.DataObject;
                if (!String.IsNullOrEmpty(c.ReportFile) || this.AutoReportsEnabled)
                {
                    this.BTNTisk.Enabled = true;
                }
                showTableData(c);
            }
        }

        private void BTNTisk_Click(object sender, EventArgs e)
        {
            // The designer turns off multiple selection, so at most one definition can be selected
            // here.
            if (Gciselniky.Selection.Count == 1)
            {
                Internal.Model.Ciselnik c = (Internal.Model.Ciselnik)(Gciselniky.Selection[0].DataObject);
                if (!String.IsNullOrEmpty(c.ReportFile))
                {
                    Report frx = new Report();
                    // The grid rows are registered as the "Data" source before Load, so the loaded
                    // report can bind to them.
                    frx.RegisterData(DapforHelper.GetGridData(Gtable, false), "Data");
                    frx.GetDataSource("Data").Enabled = true;
                    frx.FileName = c.ReportFile;
                    try
                    {
                        frx.Load(c.ReportFile);
                        // Holding Ctrl while clicking opens the report designer instead of the
                        // preview.
                        if (Control.ModifierKeys == Keys.Control)
                        {
                            frx.Design(false);
                        }
                        else
                        {
                            frx.Show(false);
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure to load or show the report, such as a missing file, ends
                        // here and the user is offered a new report at that path.
                        if (MessageBox.Show(Properties.Resources.message21, Properties.Resources.upozorneni, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            try
                            {
                                // A new report is created only for a .frx path. Any missing folder
                                // is created first, which is skipped when the path holds just a
                                // file name.
                                if (System.IO.Path.GetExtension(c.ReportFile).ToLower().Equals(".frx"))
                                {
                                    string dir = System.IO.Path.GetDirectoryName(c.ReportFile);
                                    if (dir.Length > 0 && !Directory.Exists(dir))
                                    {
                                        Directory.CreateDirectory(dir);
                                    }
                                    // The designer opens with FileName set, so saving writes the
                                    // report to the configured path.
                                    frx.FileName = c.ReportFile;
                                    frx.Design(false);
                                }
                                else
                                {
                                    MessageBox.Show(Properties.Resources.message26 + "Chybná přípona tiskové sestavy.", Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(Properties.Resources.nastala_chyba + Environment.NewLine + ex.Message, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
                else if (this.AutoReportsEnabled)
                {

                    Report frx = new Report();
                    // The built-in report is loaded from resources and used for every definition
                    // that has no report file.
                    frx.Load(new MemoryStream(Properties.Resources.ciselnikReport));
                    System.Data.DataTable data = DapforHelper.GetGridData(Gtable, true);
                    frx.RegisterData(data, "Data");
                    frx.GetDataSource("Data").Enabled = true;
                    try
                    {
                        // Text1 receives a label plus the table caption. Any failure to find or
                        // cast it is ignored, and the report is shown unchanged.
                        TextObject txt = (TextObject)frx.FindObject("Text1");
                        txt.Text = Properties.Resources.ciselnik + " " + c.Caption;
                    }
                    catch (Exception)
                    {
                        //To se nemusí podařit pokud neexistuj Text1

                    }

                    frx.Show(false);
                }
            }
        }

        private void CustomSaveDialog(object sender, FastReport.Design.OpenSaveDialogEventArgs e)
        {
            // Handles FastReport's CustomSaveDialog event by setting Cancel to false only.
            e.Cancel = false;
        }

        /// <summary>
        /// Exoprt dat 
        /// </summary>
        private void BTNUlozit_Click(object sender, EventArgs e)
        {
            try
            {
                if (Gciselniky.Selection.Count == 1)
                {
                    // The suggested file name is the table caption, and the last successful export
                    // folder is reused when one is stored.
                    SFDialog.FileName = ((Internal.Model.Ciselnik)(Gciselniky.Selection[0].DataObject)).Caption;
                    if (Settings.HasValue("exportDir"))
                    {
                        SFDialog.InitialDirectory = Settings.GetValue("exportDir").ToString();
                    }
                    if (SFDialog.ShowDialog() == DialogResult.OK)
                    {
                        BackgroundWorker bw = new BackgroundWorker();
                        PleaseWait pw = new PleaseWait(Properties.Resources.message34);

                        // A .xlsx path is written without progress. Any other extension goes to
                        // the XLS writer, whose progress reaches the wait dialog through the
                        // worker.
                        if (Path.GetExtension(SFDialog.FileName).ToLower().Equals(".xlsx"))
                        {

                            bw.DoWork += (s, args) =>
                            {
                                try
                                {
                                    Data.Export.ToXLSX(SFDialog.FileName, DapforHelper.GetGridData(Gtable, true));
                                }
                                catch (Exception ex)
                                {
                                    args.Result = ex;
                                }
                            };
                        }
                        else
                        {
                            pw.ReportProgress = bw;
                            bw.DoWork += (s, args) =>
                            {
                                try
                                {
                                    string file = SFDialog.FileName;
                                    System.Data.DataTable table = DapforHelper.GetGridData(Gtable, true);
                                    Data.Export.ProgressReporter reporter = (status, o) =>
                                    {
                                        bw.ReportProgress(status);
                                    };

                                    Data.Export.ToXLS(file, table, null, reporter);
                                }
                                catch (Exception ex)
                                {
                                    args.Result = ex;
                                }
                            };
                        }
                        bw.RunWorkerCompleted += (s, args) =>
                        {
                            pw.Close();
                            if (args.Result != null)
                            {
                                MessageBox.Show(Properties.Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                // The folder is saved only after a successful export, so a failed
                                // one does not change where the next dialog opens.
                                Settings.SetValue("exportDir", Path.GetDirectoryName(SFDialog.FileName));
                            }
                        };
                        // The worker starts before ShowDialog because that call blocks until the
                        // completed handler closes the wait dialog.
                        bw.RunWorkerAsync();
                        pw.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.nastala_chyba + Environment.NewLine + ex.Message, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BTNodeslat_Click(object sender, EventArgs e)
        {
            try
            {
                MailForm mf = new MailForm(DefaultMail);
                // An address that MailForm reports through SaveMail becomes the default for the
                // next send.
                mf.SaveMail += email => DefaultMail = email;
                if (mf.ShowDialog() == DialogResult.OK)
                {
                    BackgroundWorker bw = new BackgroundWorker();
                    PleaseWait pw = new PleaseWait("Probíhá odesílání dat");
                    // Grid rows and the temp path are taken on the UI thread before the worker
                    // starts.
                    System.Data.DataTable data = DapforHelper.GetGridData(Gtable, true);
                    string path = WinFormsHelper.GetTempFilePath("xls");

                    pw.ReportProgress = bw;
                    bw.DoWork += delegate (object s, DoWorkEventArgs args)
                    {
                        System.Net.Mail.MailMessage mail = null;
                        try
                        {
                            Export.ToXLS(path, data, null, (int status, object o) =>
                            {
                                bw.ReportProgress(status);
                            });
                            // The message is sent from and to the same address entered in
                            // MailForm.
                            mail = new System.Net.Mail.MailMessage(mf.Mail, mf.Mail);
                            mail.Subject = "Export číselníku";
                            mail.Body = "Dobrý den,<br/>vámi požadovaný export naleznete v příloze.<br/><br/>Tým NORVATEC";
                            mail.IsBodyHtml = true;
                            System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(path);
                            // The attachment is always named ciselnik.xls, whatever the temporary
                            // file is called.
                            attachment.Name = "ciselnik.xls";
                            mail.Attachments.Add(attachment);
                            OnSendMail(mail);
                        }
                        catch (Exception ex)
                        {
                            args.Result = ex;
                        }
                        finally
                        {
                            // Disposing the message also disposes its attachment and the file
                            // stream it opened, which must happen before the temporary file is
                            // deleted.
                            if (mail != null)
                                mail.Dispose();
                            File.Delete(path);
                        }
                    };
                    bw.RunWorkerCompleted += (s, args) =>
                    {
                        pw.Close();
                        if (args.Result != null)
                        {
                            MessageBox.Show("Nastala chyba" + Environment.NewLine + ((Exception)args.Result).Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    };
                    bw.RunWorkerAsync();
                    // The worker starts first, and the modal wait dialog then blocks until the
                    // completed handler closes it.
                    pw.ShowDialog(this);
                }
                mf.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Nastala chyba" + Environment.NewLine + ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region Delegaty
        /// <summary>
        /// Delegát pro odeslání
        /// </summary>
        /// <param name="mail">MailMessage</param>
        public delegate void SendMailEventHandler(System.Net.Mail.MailMessage mail);
        #endregion
    }
}

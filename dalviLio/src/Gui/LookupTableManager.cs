/*
 * Shows the lookup tables defined by TABLE elements of an XML configuration and lets the user
 * edit, delete, print, export and mail the rows of the selected table. When the form is shown,
 * initFormData validates the configuration against an embedded schema, then loads the table
 * definitions on a background worker and keeps only those whose table the DAL reports as existing;
 * the result is bound to the left grid, and its first row is selected. Selecting a row runs
 * showTableData, which builds the right grid from the table's DataTable and field metadata and
 * stores the table object in Gdata.Tag, where the save, delete, validation and row-change handlers
 * read the current table. Deselecting a row saves that table's pending changes through
 * SaveChanges. The HasChange property of each table drives the save button binding and the status
 * label, and closing the form offers to save every changed table and closes only after all the
 * saves succeed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Dapfor.Net.Ui;
using FastReport;
using dalviLio.General;
using dalviLio.Gui.Controls;
using dalviLio.Gui.Private;
using dalviLio.Properties;
using GridCellEndEditEventArgs = Dapfor.Net.Ui.GridCellEndEditEventArgs;
using CommonSettings = dalviLio.General.Common.Settings;

namespace dalviLio.Gui
{
    /// <summary>
    /// Obecný, databázově nezávislý systém pro správu číselníků.
    /// </summary>
    public partial class LookupTableManager : Shared.BaseForm
    {
        #region Class Variables

        /// <summary>
        /// Set only by the constructors that take a parent form, which also make that form the MDI
        /// parent.
        /// </summary>
        private Form parent;
        private XmlDocument config;

        /// <summary>
        /// Stays null until the loading worker in initFormData assigns it; FormClosing checks for
        /// null, and the export/import dialog receives this same list.
        /// </summary>
        private List<Internal.Model.Ciselnik> ciselniky;

        /// <summary>
        /// True only while the export/import dialog is open modally; data_RowChanged then skips
        /// insert stamping and the key-cell editing for rows that get added.
        /// </summary>
        private bool importing;

        /// <summary>
        /// Raised by EnforceVisible around Selection.Clear, so the deselection event neither saves
        /// nor reloads a table while the selection is being reset.
        /// </summary>
        private bool suspendSelectionChange;

        #endregion

        #region Constructors

        /// <summary>
        /// Data loading is deferred to the Shown event; this constructor only sets up the controls,
        /// stores the DAL and configuration, and turns automatic reports off by default.
        /// </summary>
        public LookupTableManager(dalviLio.Data.DAL dal, XmlDocument config)
        {
            Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);
            InitializeComponent();
            AutoReportsEnabled = false;
            DAL = dal;
            this.config = config;
            Icon = Resources.norvatec32;
            // The panel minimums are set before the splitter distance, and the 300 set here
            // replaces the designer's 290.
            splitContainer.Panel1MinSize = 150;
            splitContainer.Panel2MinSize = 350;
            splitContainer.SplitterDistance = 300;
            toolStrip1.Renderer = new Shared.BaseForm.NorvatecToolStripRenderer();
        }

        /// <summary>
        /// Builds a new DAL from the connection string and provider name and passes it to the
        /// DAL-based constructor.
        /// </summary>
        public LookupTableManager(string connectionString, string providerName, XmlDocument config)
            : this(new dalviLio.Data.DAL(connectionString, providerName), config)
        {
        }

        public LookupTableManager(dalviLio.Data.DAL dal, XmlDocument config, Form parent)
            : this(dal, config)
        {
            // Runs after the chained constructor has finished, so the form is already fully
            // initialised when it becomes an MDI child.
            this.parent = parent;
            MdiParent = parent;
        }

        public LookupTableManager(string connectionString, string providerName, XmlDocument config, Form parent)
            : this(connectionString, providerName, config)
        {
            // Same as the DAL-based parent constructor, except that the DAL is built from the
            // connection string.
            this.parent = parent;
            MdiParent = parent;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Used on worker threads (HasTable, FromXML and LoadSuggestions) as well as on the UI
        /// thread.
        /// </summary>
        internal dalviLio.Data.DAL DAL { get; set; }

        /// <summary>
        /// Has no backing field; it reads and writes the visibility of the "save as" button
        /// directly.
        /// </summary>
        public bool ExportEnabled
        {
            get { return BTNUlozitJako.Visible; }
            set { BTNUlozitJako.Visible = value; }
        }

        /// <summary>
        /// When true, a table without a ReportFile can still be printed through the built-in report
        /// resource.
        /// </summary>
        public bool AutoReportsEnabled { get; set; }

        /// <summary>
        /// Prefills the mail dialog and is overwritten whenever that dialog raises SaveMail.
        /// </summary>
        public string DefaultMail { get; set; }

        #endregion

        #region Delegates

        public delegate void SendMailEventHandler(System.Net.Mail.MailMessage mail);

        #endregion

        #region Class Events

        /// <summary>
        /// If no handler is attached when the form is shown, the send button is hidden. The handler
        /// runs on a worker thread, and the message is disposed and its temporary attachment file
        /// deleted as soon as the handler returns.
        /// </summary>
        public event SendMailEventHandler SendMail;

        #endregion

        #region Private Methods

        /// <summary>
        /// Validation runs on the UI thread before any loading starts; a configuration that fails
        /// validation closes the form without touching the database.
        /// </summary>
        private void initFormData()
        {
            // validace konfigurace
            config.Schemas.Add(XmlSchema.Read(new StringReader(Resources.Ciselniky), null));
            try
            {
                // With a null handler, Validate throws on the first schema error, which the catch
                // turns into a message and a close.
                config.Validate(null);
            }
            catch (XmlSchemaValidationException ex)
            {
                MessageBox.Show(Resources.message26 + ex.Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            // načítání dat
            BackgroundWorker bw = new BackgroundWorker();
            // Exceptions are stored in Result rather than thrown, so the completed handler can
            // report them on the UI thread.
            bw.DoWork += (s, args) =>
            {
                try
                {
                    // načíst definice číselníků
                    ciselniky = new List<Internal.Model.Ciselnik>();
                    // GetElementsByTagName matches TABLE elements at any depth; a table that the
                    // DAL does not report as existing is skipped without any message.
                    foreach (XmlNode node in config.GetElementsByTagName("TABLE"))
                    {
                        Internal.Model.Ciselnik cis = Internal.Model.Ciselnik.FromXML(node, DAL);
                        if (DAL.HasTable(cis.Name))
                        {
                            ciselniky.Add(cis);
                        }
                    }
                }
                catch(Exception ex)
                {
                    args.Result = ex;
                }
            };
            // This handler is raised on the UI thread that started the worker, so it can touch the
            // grids directly.
            bw.RunWorkerCompleted += (s, args) =>
            {
                this.Cursor = Cursors.Default;
                this.StatusMarquee = false;

                if(args.Result != null)
                {
                    MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                }
                else
                {
                    // The header is locked and the first column is sorted ascending before the
                    // data source is set.
                    this.Gciselniky.Headers[0].CanResizeColumns = false;
                    this.Gciselniky.Headers[0].Configurable = false;
                    this.Gciselniky.Headers[0][0].SortDirection = SortDirection.Ascending;
                    this.Gciselniky.DataSource = ciselniky;
                    this.Gciselniky.Headers[0].AdjustColumns(true, false);
                    // The save button stays disabled until showTableData binds it to the HasChange
                    // of the shown table.
                    this.BTNuloz.Enabled = false;
                    if(this.Gciselniky.Rows.Count > 0)
                    {
                        // Selecting the first row raises Gciselniky_SelectionChanged, which loads
                        // that table; with an empty list the right grid stays empty.
                        this.Gciselniky.Rows[0].Selected = true;
                    }
                }
            };
            StatusMarquee = true;
            this.Cursor = Cursors.WaitCursor;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Prepares Gdata on the UI thread and calls BeginInit, then fills the columns on a worker
        /// through Invoke. The completed handler calls EndInit and rebinds the save button to the
        /// table that was loaded.
        /// </summary>
        private void showTableData(Internal.Model.Ciselnik ciselnik)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += (s, args) =>
            {
                try
                {
                    DataTable dt = null;
                    try
                    {
                        // If reading Data fails, a message is shown and dt stays null, so no
                        // columns are built and the worker ends without a Result; the completed
                        // handler then takes the success path.
                        dt = ciselnik.Data;
                        dt.RowChanged += new DataRowChangeEventHandler(this.data_RowChanged);
                        dt.ColumnChanging += new DataColumnChangeEventHandler(data_ColumnChanging);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(Resources.message27 + Environment.NewLine + ex.Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    if(dt != null)
                    {
                        foreach(DataColumn col in dt.Columns)
                        {
                            // The column id is the DataTable column name; Headers[0][n] and
                            // Gdata_ValidateCell's Column.Id rely on that match.
                            Column column = new Column(col.ColumnName);
                            // Only columns listed in Fields get a caption, format, suggestions or
                            // Hidden flag; all other columns keep the raw column name as their
                            // caption.
                            if (ciselnik.Fields.ContainsKey(col.ColumnName))
                            {
                                column.Name = ciselnik.Fields[col.ColumnName].Caption;
                                string format = ciselnik.Fields[col.ColumnName].Format;
                                if (!string.IsNullOrEmpty(format))
                                {
                                    // A format sets both the display format and an editor built
                                    // with that format.
                                    column.Format = new Dapfor.Net.Formats.StringFormat(format);
                                    column.Editor = DapforHelper.EditorByType(col.DataType, ciselnik.IsPrimary(col.ColumnName), format);
                                }
                                // When suggestions load, a combo editor replaces any format
                                // editor; the boolean passed to it is false for primary-key
                                // columns.
                                if (ciselnik.Fields[col.ColumnName].LoadSuggestions(DAL))
                                {
                                    var editor = new dalviLio.General.DapforExtras.ComboBoxEditor(ciselnik.Fields[col.ColumnName].Suggestions, !ciselnik.IsPrimary(col.ColumnName))
                                    {
                                        TextAlignment = ContentAlignment.MiddleLeft
                                    };
                                    column.Editor = editor;
                                }
                                // Hidden columns are skipped after their editor is set up, so they
                                // never reach the header but remain in the DataTable.
                                if (ciselnik.Fields[col.ColumnName].Hidden)
                                {
                                    continue;
                                }
                            }
                            // Columns still without an editor get one chosen by data type.
                            if (column.Editor == null)
                            {
                                column.Editor = DapforHelper.EditorByType(col.DataType, ciselnik.IsPrimary(col.ColumnName));
                            }

                            column.Filter = DapforHelper.FilterByType(col.DataType);
                            // Gdata_CellEditor still allows editing of non-editable cells on the
                            // inserter row and on rows with errors.
                            column.Editable = ciselnik.IsEditable(col.ColumnName);
                            // Gdata belongs to the UI thread; Invoke blocks the worker until the
                            // column has been added.
                            this.Invoke(new MethodInvoker(() =>
                            {
                                Gdata.Headers[0].Columns.Add(column);
                            }));
                        }

                        // Column order, data source and tag are set on the UI thread too.
                        this.Invoke(new MethodInvoker(() =>
                        {
                            // VisibleIndex follows the order of the Fields keys. A key with no
                            // matching header column throws and is skipped without using up an
                            // index; for keys A, H (hidden) and B, A gets 0 and B gets 1.
                            int index = 0;
                            foreach (string n in ciselnik.Fields.Keys)
                            {
                                try
                                {
                                    Gdata.Headers[0][n].VisibleIndex = index;
                                    index++;
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // DataSource and Tag are set together, so every handler that reads Tag
                            // sees the table whose rows are shown.
                            Gdata.DataSource = dt;
                            Gdata.Tag = ciselnik;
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
                // Pairs with the BeginInit call below and runs on both the failure path and the
                // success path.
                Gdata.EndInit();
                if (args.Result != null)
                {
                    MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Cursor = Cursors.Default;
                    StatusMarquee = false;
                }
                else
                {
                    // The second argument is true only when there are more than 1000 rows; for
                    // example, it is false for 1000 rows and true for 1001.
                    this.Gdata.Headers[0].AdjustColumns(true, this.Gdata.Rows.Count > 1000);

                    // Clearing first keeps the button bound only to the table shown now.
                    BTNuloz.DataBindings.Clear();
                    BTNuloz.DataBindings.Add("Enabled", ciselnik, "HasChange");
                    // Removing the handler before adding it keeps a single subscription when the
                    // same table is shown again.
                    ciselnik.PropertyChanged -= ciselnik_PropertyChanged;
                    ciselnik.PropertyChanged += ciselnik_PropertyChanged;

                    this.Cursor = Cursors.Default;
                    StatusMarquee = false;
                }
            };
            // Clearing and re-adding the header happen between BeginInit and EndInit, before the
            // worker adds its columns to Headers[0].
            this.Gdata.BeginInit();
            this.Gdata.Headers.Clear();
            this.Gdata.Rows.Clear();
            var header = new Header();
            header.GroupingEnabled = true;
            this.Gdata.Headers.Add(header);
            StatusMarquee = true;
            this.Cursor = Cursors.WaitCursor;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Metoda zkontroluje, zda existují nezapsané změny na zadaném číselníku a pokud existují provede jejich uložení. Uložení probíhá v samostatném vlákně.
        /// </summary>
        private void SaveChanges(Internal.Model.Ciselnik ciselnik)
        {
            // Does nothing when the table reports no change, so it is cheap to call when switching
            // tables or pressing Ctrl+S.
            if (ciselnik.HasChange)
            {
                BackgroundWorker bw = new BackgroundWorker();
                // Ends any in-place edit on the UI thread before the worker starts saving.
                this.Gdata.StopEdit();
                bw.DoWork += (s, args) =>
                {
                    try
                    {
                        ciselnik.SaveData();
                    }
                    catch (Exception ex)
                    {
                        args.Result = ex;
                    }
                };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    StatusMarquee = false;
                    if(args.Result != null)
                    {
                        // A ConstraintException gets its own message; any other failure shows the
                        // exception text.
                        if (args.Result is ConstraintException)
                        {
                            MessageBox.Show(Resources.message42, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(Resources.chybaUkladani + ":" + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // After a failed save, the table that failed is selected again, so its
                        // rows are back on screen even if the save was triggered by switching to
                        // another table.
                        EnforceVisible(ciselnik);
                    }
                    else
                    {
                        // Called only after a successful save, and on the UI thread.
                        ciselnik.CheckChanges();
                    }
                };
                StatusMarquee = true;
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Does nothing when the table is already shown and is the only selected row. Otherwise it
        /// clears the selection while the suspend flag is set, so that deselection does not save,
        /// and then selects the table's row, which raises a normal selection change and reloads the
        /// table. If no row is found, the selection stays empty.
        /// </summary>
        private void EnforceVisible(Internal.Model.Ciselnik ciselnik)
        {
            if (Gdata.Tag != ciselnik || Gciselniky.Selection.Count != 1 || Gciselniky.Selection[0].DataObject != ciselnik)
            {
                this.suspendSelectionChange = true;
                Gciselniky.Selection.Clear();
                this.suspendSelectionChange = false;
                Row r;
                if ((r = Gciselniky.DataObjects.FindFirstRow(ciselnik)) != null)
                {
                    r.Selected = true;
                }
            }
        }

        private void OnSendMail(System.Net.Mail.MailMessage mail)
        {
            // Called from the mail worker thread, so any handler runs on that thread.
            if(SendMail != null)
                SendMail(mail);
        }

        #endregion

        #region Class Events
        private void LookupTableManager_Shown(object sender, EventArgs e)
        {
            // Starts loading only after the form is visible, so the wait cursor and marquee can be
            // seen.
            this.initFormData();

            FastReport.EnvironmentSettings settings = FastReportHelper.InitFR("cs");
            settings.CustomSaveDialog += this.CustomSaveDialog;

            // The check happens only once, at show time; a handler attached later does not bring
            // the button back.
            if(SendMail == null)
                BTNodeslat.Visible = false;
        }

        private void Gciselniky_SelectionChanged(object sender, GridRowEventArgs e)
        {
            // Printing is disabled for every selection change and enabled again only for a newly
            // selected table that has a report file or when automatic reports are on.
            BTNTisk.Enabled = false;
            // Ends editing before the table is saved or the grid is rebuilt.
            Gdata.StopEdit();
            if (!suspendSelectionChange)
            {
                // A deselected row saves its table, and a selected row loads its table; while
                // suspendSelectionChange is set, neither happens.
                if (e.Row.Selected)
                {
                    var ciselnik = e.Row.DataObject as Internal.Model.Ciselnik;
                    if (!string.IsNullOrEmpty(ciselnik.ReportFile) || AutoReportsEnabled)
                    {
                        BTNTisk.Enabled = true;
                    }
                    this.showTableData(ciselnik);
                }
                else
                {
                    var oldCiselnik = e.Row.DataObject as Internal.Model.Ciselnik;
                    this.SaveChanges(oldCiselnik);
                }
            }
        }

        /// <summary>
        /// Takes one of three paths: load the table's report file and preview it, or open the
        /// designer if only Ctrl is held; if loading fails, offer to create the report in the
        /// designer; and if there is no report file but automatic reports are on, use the built-in
        /// report.
        /// </summary>
        private void BTNTisk_Click(object sender, EventArgs e)
        {
            if(Gciselniky.Selection.Count == 1)
            {
                var ciselnik = Gciselniky.Selection[0].DataObject as Internal.Model.Ciselnik;
                if (!String.IsNullOrEmpty(ciselnik.ReportFile))
                {
                    Report frx = new Report();
                    frx.RegisterData(DapforHelper.GetGridData(Gdata, false), "Data");
                    frx.GetDataSource("Data").Enabled = true;
                    frx.FileName = ciselnik.ReportFile;
                    try
                    {
                        frx.Load(ciselnik.ReportFile);
                        // The comparison is exact, so Ctrl+Shift shows the preview rather than the
                        // designer.
                        if (ModifierKeys == Keys.Control)
                        {
                            frx.Design(false);
                        }
                        else
                        {
                            frx.Show(false);
                        }
                        // Returning here skips the create prompt once the report has been shown or
                        // designed.
                        return;
                    }
                    catch (Exception)
                    {

                    }

                    if(MessageBox.Show(Resources.message21, Resources.upozorneni, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        try
                        {
                            // Only a .frx extension, in any letter case, opens the designer.
                            // FileName is set so that the designer saves to the configured path.
                            if (Path.GetExtension(ciselnik.ReportFile).ToLower().Equals(".frx"))
                            {
                                string dir = Path.GetDirectoryName(ciselnik.ReportFile);
                                // GetDirectoryName returns an empty string for a bare name such as
                                // "a.frx", which means the current directory, so no directory is
                                // created in that case.
                                if (dir.Length > 0 && !Directory.Exists(dir))
                                {
                                    Directory.CreateDirectory(dir);
                                }
                                frx.FileName = ciselnik.ReportFile;
                                frx.Design(false);
                            }
                            else
                            {
                                MessageBox.Show(Resources.message26 + "Chybná přípona tiskové sestavy.", Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ex.Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                }
                else if (AutoReportsEnabled)
                {
                    Report frx = new Report();
                    frx.Load(new MemoryStream(Resources.ciselnikReport));
                    DataTable dt = DapforHelper.GetGridData(Gdata, true);
                    frx.RegisterData(dt, "Data");
                    frx.GetDataSource("Data").Enabled = true;
                    try
                    {
                        // If the report has no Text1 object, or it is not a text object, the title
                        // is left unchanged and the report is still shown.
                        TextObject to = (TextObject)frx.FindObject("Text1");
                        to.Text = Resources.ciselnik + " " + ciselnik.Caption;
                    }
                    catch (Exception)
                    {

                    }
                    frx.Show(false);
                    return;
                }
            }

        }

        private void CustomSaveDialog(object sender, FastReport.Design.OpenSaveDialogEventArgs e)
        {
            // Lets every save started from the report designer go ahead; the file name used is the
            // one BTNTisk_Click set on the report.
            e.Cancel = false;
        }

        private void BTNUlozit_Click(object sender, EventArgs e)
        {
            try
            {
                if (Gciselniky.Selection.Count == 1)
                {
                    // The dialog proposes the table caption as the file name and opens in the last
                    // directory that was exported to successfully.
                    SFDialog.FileName = ((Internal.Model.Ciselnik)Gciselniky.Selection[0].DataObject).Caption;
                    if (CommonSettings.HasValue("exportDir"))
                    {
                        SFDialog.InitialDirectory = CommonSettings.GetValue("exportDir").ToString();
                    }
                    if (SFDialog.ShowDialog() == DialogResult.OK)
                    {
                        {
                            BackgroundWorker bw = new BackgroundWorker();
                            PleaseWait pw = new PleaseWait(Resources.message34);
                            // A .xlsx extension, in any letter case, takes the XLSX path, which
                            // reports no progress; every other extension is written as XLS with
                            // progress passed on to the wait dialog.
                            if (Path.GetExtension(SFDialog.FileName).ToLower().Equals(".xlsx"))
                            {
                                bw.DoWork += (s, args) =>
                                {
                                    try
                                    {
                                        dalviLio.Data.Export.ToXLSX(SFDialog.FileName, DapforHelper.GetGridData(Gdata, true));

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
                                bw.DoWork += delegate(object s, DoWorkEventArgs args)
                                {
                                    try
                                    {
                                        dalviLio.Data.Export.ToXLS(this.SFDialog.FileName, dalviLio.General.DapforHelper.GetGridData(this.Gdata, true), null, delegate(int status, object o)
                                        {
                                            bw.ReportProgress(status);
                                        });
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
                                    MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    // The export directory is remembered only after a successful
                                    // export.
                                    CommonSettings.SetValue("exportDir", Path.GetDirectoryName(SFDialog.FileName));
                                }
                            };
                            // The worker starts before the modal wait dialog opens, but its
                            // completion is posted to the UI message loop, which runs inside
                            // ShowDialog, so pw.Close comes after the dialog has appeared.
                            bw.RunWorkerAsync();
                            pw.ShowDialog(this);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ex.Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The selected rows are copied into a list first, because deleting rows changes the
        /// selection. Rows without a data object are skipped, and the deletions are saved at once
        /// through SaveChanges.
        /// </summary>
        private void BTNsmazat_Click(object sender, EventArgs e)
        {
            if (Gdata.Selection.Count > 0)
            {
                if (MessageBox.Show(Resources.message6, Resources.potvrzeni, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    List<Row> deleted = new List<Row>(Gdata.Selection);
                    for (int i = deleted.Count - 1; i >= 0; i--)
                    {
                        if (deleted[i].DataObject != null)
                            ((DataRowView)deleted[i].DataObject).Row.Delete();
                    }

                    this.SaveChanges(((Internal.Model.Ciselnik)Gdata.Tag));
                }
            }
        }

        private void Gdata_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Delete.Equals(e.KeyCode))
            {
                // Routes Delete to the same handler with null arguments, so the confirmation is
                // still asked.
                this.BTNsmazat_Click(sender, null);
            }
        }

        private void Gdata_CellEndEdit(object sender, GridCellEndEditEventArgs e)
        {
            try
            {
                // Fits the column to the edited content; any failure while resizing is ignored.
                e.Cell.Column.Adjust(true, false);
            }
            catch (Exception)
            {
            }
        }

        private void Gdata_PaintCell(object sender, PaintCellEventArgs e)
        {
            // Column-less cells and the inserter row keep the grid's default colours.
            if (e.Cell.Column != null && !e.Cell.Row.IsDataInserter)
            {
                if (e.Cell.Row.DataObject != null && ((DataRowView)e.Cell.Row.DataObject).Row.HasErrors)
                {
                    e.Appearance.BackColor = Color.FromArgb(120, Color.Red);
                }
                else if (!e.Cell.Column.Editable)
                {
                    // Non-editable cells are tinted by lowering green and blue by 20, and editable
                    // ones by lowering red and blue by 20; e.g. a white 255,255,255 background
                    // becomes 255,235,235 or 235,255,235; a component below 20 stops at 0. Rows
                    // with errors are drawn in half-transparent red instead.
                    e.Appearance.BackColor = Color.FromArgb(e.Appearance.BackColor.R, Math.Max(0, e.Appearance.BackColor.G - 20), Math.Max(0, e.Appearance.BackColor.B - 20));
                }
                else
                {
                    e.Appearance.BackColor = Color.FromArgb(Math.Max(0, e.Appearance.BackColor.R - 20), e.Appearance.BackColor.G, Math.Max(0, e.Appearance.BackColor.B - 20));
                }
            }
        }

        /// <summary>
        /// Set just before SetModified and cleared by the next RowChanged event, so during that
        /// interval ColumnChanging does not mark the row again.
        /// </summary>
        private bool _markingModified;
        /// <summary>
        /// SetModified is allowed only on Unchanged rows and throws otherwise, hence the state
        /// check; rows that are already Added or Modified keep their state.
        /// </summary>
        private void data_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if(e.Row.RowState == DataRowState.Unchanged && !_markingModified)
            {
                this._markingModified = true;
                e.Row.SetModified();
            }
        }

        private void data_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            this._markingModified = false;
            // Only added rows get extra handling; both the stamping and the key editing are
            // skipped during an import.
            if (e.Action == DataRowAction.Add)
            {
                if (!importing)
                {
                    Internal.Model.Ciselnik ciselnik = (Internal.Model.Ciselnik)Gdata.Tag;
                    // The insert date and login are written only when the table allows it and both
                    // columns exist in the DataTable.
                    if (ciselnik.WriteInsEdiEnabled && e.Row.Table.Columns.Contains(ciselnik.InsDateColName) && e.Row.Table.Columns.Contains(ciselnik.InsLoginColName))
                    {
                        e.Row[ciselnik.InsDateColName] = DateTime.Now;
                        e.Row[ciselnik.InsLoginColName] = Environment.UserName;
                    }

                    foreach (DataColumn column in e.Row.Table.Columns)
                    {
                        // Each primary-key column that is still DBNull has its editor opened on
                        // the last grid row, which is taken as the newly added row.
                        if (ciselnik.IsPrimary(column.ColumnName) && e.Row[column].Equals(DBNull.Value))
                        {
                            this.Gdata.Rows[Gdata.Rows.Count - 1][column.ColumnName].Edit();
                        }
                    }
                }
            }
        }

        private void Gdata_CellEditor(object sender, GridCellEditableEventArgs e)
        {
            // The inserter row and rows with errors can be edited even in columns marked
            // non-editable, so keys can be entered for new rows and failing rows can be corrected.
            if (e.Cell.Row.IsDataInserter || (e.Cell.Row.DataObject != null && ((DataRowView)e.Cell.Row.DataObject).Row.HasErrors))
            {
                e.Editable = true;
            }
        }

        private void Gdata_ValidateCell(object sender, ValidateCellEventArgs e)
        {
            Internal.Model.Ciselnik ciselnik = (Internal.Model.Ciselnik)Gdata.Tag;
            // Applies only to primary-key cells on the inserter row. Null, DBNull and an empty
            // string revert the edit; a single space is not empty to IsNullOrEmpty and is
            // accepted.
            if (e.Cell.Row.IsDataInserter && ciselnik.IsPrimary(e.Cell.Column.Id))
            {
                if (e.NewValue == null || e.NewValue == DBNull.Value || string.IsNullOrEmpty(e.NewValue.ToString()))
                {
                    e.Action = ValidateCellAction.Revert;
                }
            }
        }

        private void BTNuloz_Click(object sender, EventArgs e)
        {
            // Tag is null until the first table has been shown, so pressing the button before that
            // does nothing.
            if(Gdata.Tag != null)
                this.SaveChanges((Internal.Model.Ciselnik)Gdata.Tag);
        }

        private void LookupTableManager_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see the key before the focused grid does; e.Control is true
            // with any other modifier too, so Ctrl+Shift+S also saves.
            if(e.Control && e.KeyCode == Keys.S)
            {
                this.BTNuloz_Click(this, null);
            }
        }

        private void ciselnik_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "HasChange")
            {
                // Every table shown so far stays subscribed, so a HasChange change on any of them
                // sets the label from that table's own state.
                LBstatus.Visible = ((Internal.Model.Ciselnik)sender).HasChange;
            }
        }

        /// <summary>
        /// Answering No closes without saving. Answering Yes cancels this close, saves every
        /// changed table on a worker and calls Close again only if all saves succeed; on a failure
        /// the form stays open with the failing table selected.
        /// </summary>
        private void LookupTableManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ciselniky != null)
            {
                List<Internal.Model.Ciselnik> toSave = new List<Internal.Model.Ciselnik>();
                Internal.Model.Ciselnik cur = null;
                this.Gdata.StopEdit();
                foreach (Internal.Model.Ciselnik ciselnik in ciselniky)
                {
                    if (ciselnik.HasChange)
                        toSave.Add(ciselnik);
                }
                if (toSave.Count > 0)
                {
                    if (MessageBox.Show(Resources.message35, Resources.potvrzeni, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        e.Cancel = true;
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.DoWork += (s, args) =>
                        {
                            try
                            {
                                foreach (Internal.Model.Ciselnik ciselnik in toSave)
                                {
                                    // Records the table currently being saved, so a failure can
                                    // select it.
                                    cur = ciselnik;
                                    ciselnik.SaveData();
                                    // CheckChanges runs on the UI thread after each table has been
                                    // saved, while the worker waits.
                                    this.Invoke(new MethodInvoker(() =>
                                    {
                                        ciselnik.CheckChanges();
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
                            StatusMarquee = false;
                            if(args.Result != null)
                            {
                                if (args.Result is ConstraintException)
                                {
                                    MessageBox.Show(Resources.message42, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show(Resources.chybaUkladani + ":" + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                EnforceVisible(cur);
                            }
                            else
                            {
                                // This re-enters FormClosing, which prompts again only if a table
                                // still reports a change.
                                Close();
                            }
                        };
                        StatusMarquee = true;
                        bw.RunWorkerAsync();
                    }
                }
            }
        }

        private void BTNexportImport_Click(object sender, EventArgs e)
        {
            FormCiselnikExportImport fce = new FormCiselnikExportImport(ciselniky);
            GUIHelper.CenterForm(this, fce);
            // ShowDialog blocks, so the flag covers the whole time the dialog is open.
            importing = true;
            fce.ShowDialog();
            importing = false;
        }

        private void BTNodeslat_Click(object sender, EventArgs e)
        {
            try
            {
                MailForm mf = new MailForm(DefaultMail);
                mf.SaveMail += new MailForm.SaveMailEventHandler(delegate(string email)
                {
                    DefaultMail = email;
                });
                if (mf.ShowDialog() == DialogResult.OK)
                {
                    BackgroundWorker bw = new BackgroundWorker();
                    PleaseWait pw = new PleaseWait("Probíhá odesílání dat");

                    // The grid data and the temporary path are taken on the UI thread before the
                    // worker starts, because the grid belongs to that thread.
                    DataTable data = DapforHelper.GetGridData(Gdata, true);
                    string path = WinFormsHelper.GetTempFilePath("xls");
                    
                    pw.ReportProgress = bw;
                    bw.DoWork += delegate(object s, DoWorkEventArgs args)
                    {
                        System.Net.Mail.MailMessage mail = null;
                        try
                        {
                            dalviLio.Data.Export.ToXLS(path, data, null, delegate(int status, object o)
                            {
                                bw.ReportProgress(status);
                            });
                            // The sender and recipient are both the address entered in the mail
                            // dialog, and the attachment is named ciselnik.xls whatever the
                            // temporary file is called.
                            mail = new System.Net.Mail.MailMessage(mf.Mail, mf.Mail);
                            mail.Subject = "Export číselníku";
                            mail.Body =
                                "Dobrý den,<br/>vámi požadovaný export naleznete v příloze.<br/><br/>Tým NORVATEC";
                            mail.IsBodyHtml = true;

                            System.Net.Mail.Attachment att = new System.Net.Mail.Attachment(path);
                            att.Name = "ciselnik.xls";
                            mail.Attachments.Add(att);
                            OnSendMail(mail);
                        }
                        catch (Exception ex)
                        {
                            args.Result = ex;
                        }
                        finally
                        {
                            if (mail != null)
                                mail.Dispose();
                            // The message is disposed and the temporary file deleted whether the
                            // export and the SendMail handler succeeded or failed.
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
                    pw.ShowDialog(this);
                }
                // Disposed once the dialog has closed, whether or not it was confirmed.
                mf.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Nastala chyba" + Environment.NewLine + ex.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
    }
}

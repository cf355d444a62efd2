/*
 * Manages work orders in a two-pane window: the upper grid lists every row of T_WO_PRIKAZ, and the
 * lower grid lists the jobs of the selected order, joined from T_WO_PRACE with the tree and
 * treatment tables. Selecting an order loads its jobs and enables actions by its state: open
 * orders accept dropped treatment rows and job deletion, locked orders allow marking jobs done,
 * and archived orders allow neither. Each action writes through the shared DAL, then refreshes wos
 * and jobs through UpdateCosts, LoadJobs or one of the LoadWO overloads; grid rows map back to
 * those tables through DataSourceIndex. Printing offers to lock an unlocked order and shows a
 * FastReport preview, and the map button sends the order's trees to the map form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.General;
using Dapfor.Net.Ui;
using Dapfor.Net.Formats;
using dorneTix.Properties;
using System.ComponentModel;
using dorneTix.classes;

namespace dorneTix
{
    public class WOmanagerForm : Form
    {
        /// <summary>
        /// Data access object shared by every query and update on this form, built from
        /// DbHandler.ConnString.
        /// </summary>
        private DAL dal;
        /// <summary>
        /// wos holds all work orders and backs woGrid; jobs holds the jobs of the selected order
        /// and backs jobGrid. Handlers read these tables with a grid row's DataSourceIndex, so each
        /// must be the table the matching grid is bound to.
        /// </summary>
        private DataTable wos, jobs;
        /// <summary>
        /// One-shot timer that hides the progress bar 500 ms after Status reaches the bar's
        /// Maximum.
        /// </summary>
        private Timer timer;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton newWOBTN;
        private System.Windows.Forms.ToolStripButton editWOBTN;
        private System.Windows.Forms.ToolStripButton deleteWOBTN;
        private System.Windows.Forms.ToolStripButton printWOBTN;
        private System.Windows.Forms.ToolStripButton archiveWOBTN;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Dapfor.Net.Ui.Grid woGrid;
        private Dapfor.Net.Ui.Grid jobGrid;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton finishedTrtBTN;
        private System.Windows.Forms.ToolStripButton deleteTrtBTN;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripLabel jobCntLabel;
        private System.Windows.Forms.MonthCalendar doneDateCalendar;
        private System.Windows.Forms.ToolStripButton mapBTN;

        public WOmanagerForm()
        {
            // The DAL is created before the designer code, and GridSetup runs after it because it
            // needs the grids to exist. LoadWO runs last because it needs the headers GridSetup
            // adds.
            this.dal = new DAL(DbHandler.ConnString);
            this.InitializeComponent();
            this.timer = new Timer();
            this.timer.Interval = 500;
            this.timer.Tick += new EventHandler(this.timer_Tick);

            GridSetup();
            LoadWO();
        }


        /// <summary>
        /// Builds one header per grid, binding each column to a DataTable column by name with a
        /// localized caption. Headers are added here, so LoadWO and LoadJobs can call Headers[0].
        /// </summary>
        private void GridSetup()
        {
            Header woHeader = new Header();
            woHeader.Add(new Column("WORKSORDERNO", Resources.wonr));
            woHeader.Add(new Column("DATE", Resources.date));
            woHeader.Add(new Column("CONTRACTOR", Resources.company));
            woHeader.Add(new Column("ACCOUNT", Resources.account));
            woHeader.Add(new Column("JOBCOST", Resources.costs));
            woHeader.Add(new Column("INVOICE_NUMBER", Resources.invoicenr));
            woHeader.Add(new Column("INVOICED_AMOUNT", Resources.invoiceTotal));
            woHeader.Add(new Column("INVOICE_DATE", Resources.invoiceDate));
            this.woGrid.Headers.Add(woHeader);
            // Column 1 is DATE, so the newest orders come first. Format "d" shows DATE and
            // INVOICE_DATE (column 7) as short dates.
            woHeader.Columns[1].SortDirection = SortDirection.Descending;
            woHeader.Columns[1].Format = new Dapfor.Net.Formats.StringFormat("d");
            woHeader.Columns[7].Format = new Dapfor.Net.Formats.StringFormat("d");
            woHeader.AdjustColumns(true, false);
            
            foreach (Column col in woHeader.Columns) col.Appearance.CellTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;

            DapforHelper.SetGridCopy(woGrid);


            Header jobHeader = new Header();
            jobHeader.Add(new Column("MESTO", Resources.project));
            jobHeader.Add(new Column("KU", Resources.ward));
            jobHeader.Add(new Column("TYP", Resources.type));
            jobHeader.Add(new Column("PLOCHA", Resources.green_area));
            jobHeader.Add(new Column("CISLO", Resources.treeNr));
            jobHeader.Add(new Column("RFID", Resources.arboTag));
            jobHeader.Add(new Column("COST", Resources.costs));
            jobHeader.Add(new Column("DONEDATED", Resources.doneDate));
            jobHeader.Add(new Column("NALEHAVOST", Resources.priority));
            jobHeader.Add(new Column("TECHNOLOGIE_W", Resources.treework));
            jobHeader.Add(new Column("OSETRENI_POZNAMKA", Resources.comments));
            this.jobGrid.Headers.Add(jobHeader);
            // Jobs sort by MESTO, KU, TYP, PLOCHA and then CISLO, which keeps a site's trees
            // together. Column 7, DONEDATED, gets the short date format.
            jobHeader.Columns[0].SortDirection = SortDirection.Ascending;
            jobHeader.Columns[1].SortDirection = SortDirection.Ascending;
            jobHeader.Columns[2].SortDirection = SortDirection.Ascending;
            jobHeader.Columns[3].SortDirection = SortDirection.Ascending;
            jobHeader.Columns[4].SortDirection = SortDirection.Ascending;
            jobHeader.Columns[7].Format = new Dapfor.Net.Formats.StringFormat("d");
            jobHeader.AdjustColumns(true, false);
            
            foreach (Column col in jobHeader.Columns) col.Appearance.CellTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;

            DapforHelper.SetGridCopy(jobGrid);

            

            // inicializace tlacitek
            this.editWOBTN.Enabled = false;
            // Nothing is selected yet, so the order and job actions start disabled and the job
            // grid refuses drops. woGrid_SelectionChanged sets them again for each selected order.
            this.archiveWOBTN.Enabled = false;
            this.finishedTrtBTN.Enabled = false;
            this.deleteTrtBTN.Enabled = false;
            this.jobGrid.AllowDrop = false;
            this.jobGrid.BackColor = Color.Gainsboro;
        }

        /// <summary>
        /// Reloads every work order and colors each row: black with white text for archived orders,
        /// and salmon for locked ones. With rows present the first row is selected. With none, the
        /// job grid is cleared and the selection handler is called with null arguments, which takes
        /// its no-selection branch.
        /// </summary>
        public void LoadWO()
        {
            this.wos = this.dal.Query("SELECT * FROM T_WO_PRIKAZ");
            this.woGrid.DataSource = this.wos;
            this.woGrid.Headers[0].AdjustColumns(true, false);

            foreach (Row woRow in this.woGrid.Rows)
            {
                var index = woRow.DataSourceIndex;

                // ARCHIVE is checked before LOCKED, so an archived order is black even when it is
                // also locked. DBNull in either column counts as false.
                if (wos.Rows[index]["ARCHIVE"] != DBNull.Value && (bool)wos.Rows[index]["ARCHIVE"])
                {
                    woRow.Appearance.BackColor = Color.Black;
                    woRow.Appearance.ForeColor = Color.White;
                }
                else if (wos.Rows[index]["LOCKED"] != DBNull.Value && (bool)wos.Rows[index]["LOCKED"])
                {
                    woRow.Appearance.BackColor = Color.LightSalmon;
                }
            }

            if (this.woGrid.Rows.Count > 0)
            {
                this.woGrid.Rows[0].Selected = true;
            }
            else
            {
                this.jobGrid.DataSource = null;
                woGrid_SelectionChanged(null, null);
            }
        }

        /// <summary>
        /// Progress of the background job insert. Reading returns 0 while the bar is hidden. The
        /// setter runs on the form's thread through Invoke, shows the bar, and clamps any value at
        /// or above Maximum to Maximum. Reaching Maximum starts the timer that hides the bar again.
        /// </summary>
        int Status
        {
            get
            {
                if (this.progressBar.Visible) return this.progressBar.Value;
                else return 0;
            }
            set
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    if (!this.progressBar.Visible) this.progressBar.Visible = true;
                    if (value >= this.progressBar.Maximum)
                    {
                        this.timer.Start();
                        value = this.progressBar.Maximum;
                    }
                    this.progressBar.Value = value;
                }));
            }
        }

        /// <summary>
        /// Loads the jobs of one order by joining T_WO_PRACE with its treatment, tree, site and
        /// type rows. It then adds a TECHNOLOGIE_W column holding MainForm's description of each
        /// TECHNOLOGIE code, rebinds jobGrid, and colors each job green when DONEDATED is set or
        /// salmon when it is not.
        /// </summary>
        private void LoadJobs(long woid)
        {
            var param = new Parameters("WO_ID", woid);
            this.jobs = this.dal.Query("SELECT JOBNO, COST, DONEDATED, o.OSETRENI_ID, o.NALEHAVOST, o.TECHNOLOGIE, o.OSETRENI_POZNAMKA, s.CISLO, s.RFID, p.PLOCHA, m.MESTO, k.KU, t.POPIS as TYP" +
                                        " FROM T_WO_PRACE twp, T_OSETRENI o, T_STROM s, T_PLOCHA p, T_MESTO m, T_KU k, T_TYP t" +
                                        " WHERE WO_ID={0} AND twp.OSETRENI_ID=o.OSETRENI_ID AND twp.STROM_ID=o.STROM_ID" +
                                        " AND twp.STROM_ID=s.STROM_ID AND p.PLOCHA_ID=o.PLOCHA_ID AND s.MESTO_ID=m.MESTO_ID AND s.KU_ID=k.KU_ID" +
                                        " AND s.TYP_ID=t.TYP_ID ", param);

            this.jobs.Columns.Add("TECHNOLOGIE_W");
            // DONEDATED is made writable because doneDateCalendar_DateSelected writes the chosen
            // date straight into jobs.
            this.jobs.Columns["DONEDATED"].ReadOnly = false;

            foreach (DataRow row in this.jobs.Rows)
            {
                row["TECHNOLOGIE_W"] = Program.MainForm.getTreeWorkDesc(row["TECHNOLOGIE"].ToString());
            }

            this.jobGrid.DataSource = this.jobs;
            this.jobGrid.Headers[0].AdjustColumns(true, false);

            foreach (Row jobRow in this.jobGrid.Rows)
            {
                var index = jobRow.DataSourceIndex;

                if (jobs.Rows[index]["DONEDATED"] != DBNull.Value)
                    jobRow.Appearance.BackColor = Color.LightGreen;
                else
                    jobRow.Appearance.BackColor = Color.LightSalmon;
            }

            // The label shows the job count, or "0" for an order without jobs.
            this.jobCntLabel.Text = this.jobGrid.Rows.Count.ToString();
        }

        /// <summary>
        /// Recomputes an order's JOBCOST as the sum of its job costs and writes it to the database
        /// and to the matching row of wos. If the query throws, or its result can't be cast to
        /// double? (a DBNull sum, as for an order with no jobs, throws on that cast), cost stays
        /// null and JOBCOST is cleared.
        /// </summary>
        private void UpdateCosts(long wo_id)
        {            
            double? cost = null;
            Parameters param = new Parameters("WO_ID", wo_id);
            try
            {                
                cost = (double?)this.dal.QueryScalar("SELECT SUM(COST) FROM T_WO_PRACE WHERE WO_ID={0}", param);
            }
            catch (Exception)
            {
                //skip
            }

            // COST is added second, so it fills {1}. The placeholders follow the order in which
            // parameters are added.
            param.Add("COST", cost);
            this.dal.QueryNoResult("UPDATE T_WO_PRIKAZ SET JOBCOST={1} WHERE WO_ID={0}", param);

            // Rows.Find needs wos to have a primary key on WO_ID. The in-memory row is updated so
            // the grid shows the new cost without a reload.
            if (!cost.HasValue)
                this.wos.Rows.Find(wo_id)["JOBCOST"] = DBNull.Value;
            else
                this.wos.Rows.Find(wo_id)["JOBCOST"] = cost;
        }

        /// <summary>
        /// Same reload and coloring as LoadWO(), but it reselects the order with the given WO_ID so
        /// the user stays on the order just edited. If no row matches, nothing is selected and
        /// jobGrid keeps its old contents.
        /// </summary>
        private void LoadWO(long wo_id)
        {
            this.wos = this.dal.Query("SELECT * FROM T_WO_PRIKAZ");
            this.woGrid.DataSource = this.wos;
            this.woGrid.Headers[0].AdjustColumns(true, false);

            foreach (Row woRow in this.woGrid.Rows)
            {
                var index = woRow.DataSourceIndex;

                if (wos.Rows[index]["ARCHIVE"] != DBNull.Value && (bool)wos.Rows[index]["ARCHIVE"])
                {
                    woRow.Appearance.BackColor = Color.Black;
                    woRow.Appearance.ForeColor = Color.White;
                }
                else if (wos.Rows[index]["LOCKED"] != DBNull.Value && (bool)wos.Rows[index]["LOCKED"])
                {
                    woRow.Appearance.BackColor = Color.LightSalmon;
                }

                if ((long)wos.Rows[index]["WO_ID"] == wo_id)
                {
                    woRow.Selected = true;
                }
            }
        }

        /// <summary>
        /// Fires once after Status reaches Maximum. It hides the bar and stops itself so it doesn't
        /// tick again.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            this.progressBar.Visible = false;
            this.timer.Stop();
        }

        private void newWOBTN_Click(object sender, EventArgs e)
        {
            WOeditForm weditForm = new WOeditForm();

            // The editor is modal, so the reload runs only after it closes. The full LoadWO
            // reselects the first row rather than the new order.
            weditForm.ShowDialog(this);

            LoadWO();
        }

        private void deleteWOBTN_Click(object sender, EventArgs e)
        {
            // Only acts when exactly one order is selected. The order and all of its job rows are
            // removed, then the list is reloaded.
            if (this.woGrid.Selection.Count == 1)
            {
                if (System.Windows.Forms.MessageBox.Show(String.Format(Resources.message34,
                    this.woGrid.Selection[0]["WORKSORDERNO"].Value.ToString()), Resources.question,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    var param = new Parameters("WO_ID", this.wos.Rows[this.woGrid.Selection[0].DataSourceIndex]["WO_ID"]);                    
                    this.dal.QueryNoResult("DELETE FROM T_WO_PRIKAZ WHERE WO_ID={0}", param);
                    this.dal.QueryNoResult("DELETE FROM T_WO_PRACE WHERE WO_ID={0}", param);
                    this.LoadWO();
                }
            }
        }

        /// <summary>
        /// Opens the editor for the selected order and passes its LOCKED flag, then reloads the
        /// list with that order selected again.
        /// </summary>
        private void editWOBTN_Click(object sender, EventArgs e)
        {
            if (this.woGrid.Selection.Count == 1)
            {
                bool locked = false;

                try
                {
                    // A DBNull LOCKED makes the bool cast throw, and the empty catch leaves locked
                    // false, so a null flag counts as unlocked.
                    locked = (bool)this.wos.Rows[this.woGrid.Selection[0].DataSourceIndex]["LOCKED"];
                }
                catch (Exception)
                { }

                long woid = (long)this.wos.Rows[this.woGrid.Selection[0].DataSourceIndex]["WO_ID"];

                var weditForm = new WOeditForm(woid, locked);

                weditForm.ShowDialog();

                LoadWO(woid);
            }
        }

        /// <summary>
        /// Loads the jobs of a newly selected order and sets the action buttons from its state.
        /// Archived: everything off and the job grid greyed. Locked: edit, archive and mark-done
        /// on, job deletion and drops off. Open: edit, archive, job deletion and drops on,
        /// mark-done off, and the job grid turns yellow. A null argument or a deselected row clears
        /// the job grid and disables all of these.
        /// </summary>
        private void woGrid_SelectionChanged(object sender, GridRowEventArgs e)
        {
            if (e != null && e.Row.Selected)
            {
                var index = e.Row.DataSourceIndex;
                LoadJobs((long)this.wos.Rows[index]["WO_ID"]);
                if (this.wos.Rows[index]["ARCHIVE"] != DBNull.Value && (bool)this.wos.Rows[index]["ARCHIVE"])
                {
                    this.editWOBTN.Enabled = false;
                    this.archiveWOBTN.Enabled = false;
                    this.finishedTrtBTN.Enabled = false;
                    this.deleteTrtBTN.Enabled = false;
                    this.jobGrid.AllowDrop = false;
                    this.jobGrid.BackColor = Color.Gainsboro;
                }
                else if (this.wos.Rows[index]["LOCKED"] != DBNull.Value && (bool)this.wos.Rows[index]["LOCKED"])
                {
                    this.editWOBTN.Enabled = true;
                    this.archiveWOBTN.Enabled = true;
                    this.finishedTrtBTN.Enabled = true;
                    this.deleteTrtBTN.Enabled = false;
                    this.jobGrid.AllowDrop = false;
                    this.jobGrid.BackColor = Color.Gainsboro;
                }
                else
                {
                    this.editWOBTN.Enabled = true;
                    this.archiveWOBTN.Enabled = true;
                    this.finishedTrtBTN.Enabled = false;
                    this.deleteTrtBTN.Enabled = true;
                    this.jobGrid.AllowDrop = true;
                    this.jobGrid.BackColor = Color.FromArgb(253, 253, 210);
                }
            }
            else
            {
                this.editWOBTN.Enabled = false;
                this.archiveWOBTN.Enabled = false;
                this.finishedTrtBTN.Enabled = false;
                this.deleteTrtBTN.Enabled = false;
                this.jobGrid.AllowDrop = false;
                this.jobGrid.BackColor = Color.Gainsboro;
                this.jobGrid.Rows.Clear();
                this.jobCntLabel.Text = null;
            }
        }
        
        /// <summary>
        /// Every drag over the job grid is offered as a copy appended after the target row. Whether
        /// the drop is allowed still depends on AllowDrop, which the selection handler sets.
        /// </summary>
        private void jobGrid_DragOverContent(object sender, DragContentEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
            e.TargetPosition = DropRowPosition.Next;
        }

        /// <summary>
        /// Adds the dropped treatment rows as jobs of the selected order on a BackgroundWorker.
        /// Each dropped row is checked and either inserted with the next JOBNO or counted in err.
        /// The completion handler then refreshes costs, jobs and the main form, and reports an
        /// exception or the number of rejected rows. e.Handled is set even when no order is
        /// selected and nothing is done.
        /// </summary>
        private void jobGrid_DragDropContent(object sender, DragDropContentEventArgs e)
        {
            int err = 0;
            bool reload = false;            

            if (this.woGrid.Selection.Count == 1)
            {
                long wo_id = (long)this.wos.Rows[this.woGrid.Selection[0].DataSourceIndex]["WO_ID"];

                var bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.DoWork += (s, args) =>
                {
                    try
                    {
                        // JOBNO continues from the order's current maximum, and a negative result
                        // is treated as 0. With an existing maximum of 5, dropped rows become 6, 7
                        // and so on.
                        long jobno = this.dal.Max("T_WO_PRACE", "JOBNO", "WO_ID=" + wo_id);
                        if (jobno < 0) jobno = 0;
                        int i = 0;                        
                        var content = (System.Collections.ICollection)e.Content;
                        // Progress is reported about every tenth of the rows. For 25 rows, whole
                        // is 2, giving reports at rows 2, 4, …, 24 (8% … 96%). For 7 rows, whole
                        // is 1, so every row reports (14%, 28%, …). The first ReportProgress(1)
                        // makes the bar visible.
                        int whole = (content.Count / 10 < 1) ? 1 : (content.Count / 10);
                        bw.ReportProgress(1);

                        foreach (Row row in e.Content)
                        {
                             // Dropped rows must be bound to DataRowView objects with OSETRENI_ID
                             // and STROM_ID columns. Any other content throws, and the outer catch
                             // stores the exception and ends the loop.
                             var data = (DataRowView)row.DataObject;

                            //query to get all records to prevent duplicates
                            var param = new Parameters("OSETRENI_ID", data.Row["OSETRENI_ID"]);
                            param.Add("STROM_ID", data.Row["STROM_ID"]);
                            //get all WO
                            DataTable dt = this.dal.Query("SELECT * FROM T_WO_PRIKAZ INNER JOIN T_WO_PRACE ON T_WO_PRIKAZ.WO_ID = T_WO_PRACE.WO_ID WHERE OSETRENI_ID={0} AND STROM_ID={1}", param);                            

                            // arch ends true only if every order already holding this treatment is
                            // archived. The first non-archived order resets it to false and stops
                            // the loop. With no matching orders it stays false, a case the insert
                            // check covers separately through dt.Rows.Count.
                            bool arch = false;
                            //check if pracovni prikazy are all archived
                            foreach (DataRow rw in dt.Rows)
                            {
                                bool archived = (rw["ARCHIVE"] != DBNull.Value && (bool) rw["ARCHIVE"]);
                                if (!archived)
                                {
                                    arch = false;
                                    break;
                                }
                                arch = true;                                
                            }
                            //get details about ID to be inserted
                            DataTable dVlozit = this.dal.Query("SELECT o.VYRAZENO_OSETRENI,o.SMAZAT,o.MATERIAL*t.KC as COST FROM T_OSETRENI o LEFT JOIN C_TECHNOL t ON t.CODE=o.TECHNOLOGIE WHERE OSETRENI_ID={0} AND STROM_ID={1}", param);
                            bool insert = false;

                            // A treatment is inserted only if it exists exactly once, has no
                            // VYRAZENO_OSETRENI date, has a SMAZAT other than "z" in either case,
                            // and is in no order or only in archived ones. Marking a job done sets
                            // VYRAZENO_OSETRENI, so finished treatments can't be dropped again.
                            if (dVlozit.Rows.Count == 1 && 
                                dVlozit.Rows[0]["VYRAZENO_OSETRENI"] == DBNull.Value &&
                                dVlozit.Rows[0]["SMAZAT"].ToString().ToLower() != "z")
                            {
                                if (dt.Rows.Count == 0 || arch)
                                {
                                    insert = true;
                                }                                
                            }

                            if (insert)
                            {
                                //insert into database
                                param = new Parameters("WO_ID", wo_id);
                                // JOBNO is pre-incremented, so each insert uses the next number
                                // and rejected rows leave no gaps.
                                param.Add("JOBNO", ++jobno);
                                param.Add("OSETRENI_ID", data.Row["OSETRENI_ID"]);
                                param.Add("STROM_ID", data.Row["STROM_ID"]);
                                param.Add("COST", dVlozit.Rows[0]["COST"]);
                                this.dal.QueryNoResult("INSERT INTO T_WO_PRACE (WO_ID,JOBNO,OSETRENI_ID,STROM_ID,COST) VALUES ({0},{1},{2},{3},{4})", param);
                                reload = true;
                            }
                            else
                            {                                
                                err++;
                            }

                            //update progress
                            i++;
                            if (i % whole == 0) bw.ReportProgress(100 * i / content.Count);
                        }
                    }
                    catch (Exception ex)
                    {
                        args.Result = ex;
                    }
                };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    // Setting 100 drives the bar to Maximum, which starts the hide timer even when
                    // the loop ended early.
                    this.Status = 100;
                    // Rows inserted before a failure count too, so costs and jobs are refreshed first.
                    if (reload)
                    {
                        UpdateCosts(wo_id);
                        LoadJobs(wo_id);
                        // aktualizace mainForm, aby se archivované WO vykreslovali černě a brali se v úvahu při dalších vkládání
                        Program.MainForm.Reload();
                    }
                    if (args.Result != null)
                    {
                        MessageBox.Show("Nastala chyba!" + Environment.NewLine + ((Exception)args.Result).Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        if (err > 0)
                         {
                            //pokud se nepodarilo ulozit nekterou p
                             MessageBox.Show(this, String.Format(Resources.message35, err), Resources.warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                         }
                    }
                };
                // ProgressChanged and RunWorkerCompleted both route their bar updates through
                // Status.
                bw.ProgressChanged += (s, args) => { this.Status = args.ProgressPercentage; };
                bw.RunWorkerAsync();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Deletes the selected jobs of the current order, then recomputes the order cost before
        /// reloading the jobs so the new sum is already stored. The JOBNO list is joined into the
        /// IN clause, e.g. "3, 5, 8".
        /// </summary>
        private void deleteTrtBTN_Click(object sender, EventArgs e)
        {
            if (this.jobGrid.Selection.Count > 0)
            {
                if (System.Windows.Forms.MessageBox.Show(Resources.message36,
                    Resources.question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    string joblist = "";
                    foreach (Row row in this.jobGrid.Selection)
                    {
                        if (joblist.Length > 0) joblist += ", ";
                        joblist += this.jobs.Rows[row.DataSourceIndex]["JOBNO"].ToString();
                    }
                    long wo_id = (long)this.wos.Rows[this.woGrid.Selection[0].DataSourceIndex]["WO_ID"];
                    var param = new Parameters("WO_ID", wo_id);
                    this.dal.QueryNoResult("DELETE FROM T_WO_PRACE WHERE WO_ID={0} AND JOBNO IN (" + joblist + ")", param);
                    UpdateCosts(wo_id);
                    this.LoadJobs(wo_id);
                }                
            }
        }

        /// <summary>
        /// Only shows the calendar. The work is done in doneDateCalendar_DateSelected, and moving
        /// the mouse off the calendar hides it without a change.
        /// </summary>
        private void finishedTrtBTN_Click(object sender, EventArgs e)
        {
            if (this.jobGrid.Selection.Count > 0)
            {   
                this.doneDateCalendar.Visible = true;
            }            
        }

        private void doneDateCalendar_MouseLeave(object sender, EventArgs e)
        {
            this.doneDateCalendar.Visible = false;
        }

        /// <summary>
        /// Marks the selected jobs done on the picked date after confirmation. Each job's in-memory
        /// DONEDATED is set and its row turns green at once. The same date is then written to
        /// T_WO_PRACE by JOBNO and to T_OSETRENI by OSETRENI_ID.
        /// </summary>
        private void doneDateCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            this.doneDateCalendar.Visible = false;

            if (this.jobGrid.Selection.Count > 0)
            {
                if (System.Windows.Forms.MessageBox.Show(String.Format(Resources.message37, e.Start.ToString("d")),
                    Resources.confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Yes)
                {                    
                    string joblist = "";
                    string osetreni = "";
                    foreach (Row row in this.jobGrid.Selection)
                    {
                        // joblist and osetreni are built side by side, so the two IN clauses cover
                        // the same selected jobs.
                        if (joblist.Length > 0) { joblist += ", "; osetreni+=", "; }
                        joblist += this.jobs.Rows[row.DataSourceIndex]["JOBNO"].ToString();
                        osetreni += this.jobs.Rows[row.DataSourceIndex]["OSETRENI_ID"].ToString();
                        this.jobs.Rows[row.DataSourceIndex]["DONEDATED"] = e.Start;
                        row.Appearance.BackColor = Color.LightGreen;
                    }
                    long wo_id = (long)this.wos.Rows[this.woGrid.Selection[0].DataSourceIndex]["WO_ID"];
                    var param = new Parameters("WO_ID", wo_id);
                    param.Add("DONEDATED", e.Start);
                    // REALIZOVAL takes the order's CONTRACTOR, so the treatment records who did
                    // the work.
                    param.Add("REALIZOVAL", this.wos.Rows[this.woGrid.Selection[0].DataSourceIndex]["CONTRACTOR"]);//REALIZOVAL
                    dal.QueryNoResult("UPDATE T_WO_PRACE SET DONEDATED={1} WHERE WO_ID={0} AND JOBNO IN (" + joblist + ")", param);
                    // Setting VYRAZENO_OSETRENI and SMAZAT='X' makes the drop check in
                    // jobGrid_DragDropContent reject these treatments for later orders.
                    dal.QueryNoResult("UPDATE T_OSETRENI SET VYRAZENO_OSETRENI={1}, SMAZAT='X', REALIZOVAL={2} WHERE OSETRENI_ID IN (" + osetreni + ")", param);

                    this.jobGrid.Headers[0].AdjustColumns(true, false);
                    this.jobGrid.Selection.Clear();
                }
            }
        }

        /// <summary>
        /// The main form reloads when this window closes, so changes made here show up there.
        /// </summary>
        private void WOmanagerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.MainForm.Reload();
        }

        /// <summary>
        /// Archives the selected order after confirmation, using a different prompt when any loaded
        /// job has no DONEDATED. Archiving also sets LOCKED, and the reload reselects the order so
        /// the selection handler greys it out.
        /// </summary>
        private void archiveWOBTN_Click(object sender, EventArgs e)
        {
            if (this.woGrid.Selection.Count == 1)
            {                
                bool unfinished = false;
                // jobs holds the selected order's jobs, because selecting an order calls LoadJobs.
                foreach (DataRow r in this.jobs.Rows)
                {
                    if (r["DONEDATED"] == DBNull.Value)
                    { 
                        unfinished = true;
                        break;
                    }
                }
                DialogResult dialResult;
                if (unfinished)
                {
                    dialResult = System.Windows.Forms.MessageBox.Show(String.Format(Resources.message40,
                    this.woGrid.Selection[0]["WORKSORDERNO"].Value.ToString()), Resources.question,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                else
                {
                    dialResult = System.Windows.Forms.MessageBox.Show(String.Format(Resources.message38,
                    this.woGrid.Selection[0]["WORKSORDERNO"].Value.ToString()), Resources.question,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }

                if (dialResult == System.Windows.Forms.DialogResult.Yes)
                {
                    long wo_id = (long)this.wos.Rows[this.woGrid.Selection[0].DataSourceIndex]["WO_ID"];
                    var param = new Parameters("WO_ID", wo_id);
                    this.dal.QueryNoResult("UPDATE T_WO_PRIKAZ SET LOCKED='true', ARCHIVE='true' WHERE WO_ID={0}", param);
                    this.LoadWO(wo_id);
                }
            }                
            
        }

       

        /// <summary>
        /// Prints the selected order. An unlocked order first gets an offer to lock it, and
        /// declining still prints. The report runs only when the order has jobs.
        /// </summary>
        private void printWOBTN_Click(object sender, EventArgs e)
        {
            if (this.woGrid.Selection.Count == 1)
            {
                int indx = this.woGrid.Selection[0].DataSourceIndex;

                if (this.wos.Rows[indx]["LOCKED"] == DBNull.Value || !(bool)this.wos.Rows[indx]["LOCKED"])
                {                    
                    if (System.Windows.Forms.MessageBox.Show(String.Format(Resources.message39,
                    this.woGrid.Selection[0]["WORKSORDERNO"].Value.ToString()), Resources.question,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        long wo_id = (long)this.wos.Rows[indx]["WO_ID"];
                        var param = new Parameters("WO_ID", wo_id);
                        this.dal.QueryNoResult("UPDATE T_WO_PRIKAZ SET LOCKED='true' WHERE WO_ID={0}", param);
                        this.LoadWO(wo_id);
                    }
                }                

                if (this.jobs.Rows.Count > 0)
                {
                    // The report file is chosen by Program.Ln2, falls back to the English file,
                    // and the method stops with an error message if neither exists.
                    string report = Application.StartupPath + @"\reports\workorder_" + Program.Ln2 + ".frx";
                    if (!System.IO.File.Exists(report)) report = Application.StartupPath + @"\reports\workorder_en.frx";
                    if (!System.IO.File.Exists(report))
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.message8, Resources.error,
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }

                    // OSETRENI_IDs of all loaded jobs, comma-joined for the IN clauses of both
                    // report queries.
                    string osetreni = "";
                    foreach(System.Data.DataRow row in this.jobs.Rows)
                    {
                        if (osetreni.Length > 0) osetreni += ", ";
                        osetreni += row["OSETRENI_ID"].ToString();
                    }

                    string sql = "SELECT s.*, m.MESTO, k.KU, t.POPIS as TYP, p.PLOCHA, sia.*, n.* ";
                    sql +="FROM T_MESTO m, T_KU k, T_TYP t, T_PLOCHA p, T_OSETRENI o, T_STROM s ";
                    sql += "LEFT OUTER JOIN T_SIA AS sia ON s.STROM_ID = sia.STROM_ID LEFT OUTER JOIN T_NEMECKA AS n ON s.STROM_ID = n.STROM_ID WHERE ";
                    
                    sql += " o.OSETRENI_ID IN (" + osetreni + ") ";
                    
                    sql += " AND s.STROM_ID = o.STROM_ID AND s.MESTO_ID=m.MESTO_ID AND s.KU_ID=k.KU_ID AND s.TYP_ID=t.TYP_ID AND s.PLOCHA_ID=p.PLOCHA_ID";
                    // Trees whose SMAZAT is 'X' or 'Y' are left out, while a NULL SMAZAT is kept
                    // by the explicit IS NULL test.
                    sql += " AND ((s.SMAZAT <> N'X' AND s.SMAZAT <> N'Y') OR s.SMAZAT IS NULL)";
                    sql += " ORDER BY s.MESTO_ID, s.KU_ID, s.TYP_ID, s.PLOCHA_ID, s.CISLO";

                    string sql2 = "SELECT * FROM T_OSETRENI WHERE OSETRENI_ID IN (" + osetreni + ") ";

                    var stvs = DbHandler.RunQuery(sql);
                    if (stvs.Tables.Count > 0) Taxon.Display(stvs.Tables[0], "TAXON");
                    var osets = DbHandler.RunQuery(sql2);
                    var lks = Program.MainForm.getLookupTable("C_TECHNOL");
                    Program.MainForm.getLookupTable("C_ZHUTNENI");
                    Program.MainForm.getLookupTable("C_ASFALT");
                    Program.MainForm.getLookupTable("C_KORENOVA_MISA");
                    Program.MainForm.getLookupTable("C_FYZ_STA");
                    Program.MainForm.getLookupTable("C_FYZ_STAA");
                    Program.MainForm.getLookupTable("S_LABELS");

                    // Rows are made distinct on ID before binding, because the outer joins to
                    // T_SIA and T_NEMECKA can return one tree more than once.
                    stvs = Program.MainForm.Distinct(stvs, "ID");
                    if (stvs != null && osets != null)
                    {                                                
                        var rpt = new FastReport.Report();
                        rpt.Load(report);
                        rpt.SetParameterValue("diameter", Program.MainForm.GetStemDiamLabel());
                        rpt.SetParameterValue("logo", Program.Logo);
                        // The names given to RegisterData and SetParameterValue must match the
                        // data sources and parameters defined in the .frx file.
                        rpt.RegisterData(stvs, "T_STROM");
                        rpt.RegisterData(osets, "T_OSETRENI");
                        rpt.RegisterData(lks, "C_TECHNOL");

                        // TopMost is cleared so the report preview can come in front of this form.
                        // Errors from the preview are shown, and TopMost is always restored.
                        this.TopMost = false;
                        try
                        {
                            rpt.Show(true);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        this.TopMost = true;
                    }

                }
            }
        }

        /// <summary>
        /// Sends the selected order's trees to the shared map form. It does nothing unless exactly
        /// one order is selected.
        /// </summary>
        private void mapBTN_Click(object sender, EventArgs e)
        {
            if (this.woGrid.Selection.Count != 1) return;

            var param = new Parameters("WO_ID", this.wos.Rows[this.woGrid.Selection[0].DataSourceIndex]["WO_ID"]);

            DataSet map_data = new DataSet();
            // Selects each distinct tree of the order with its location names, GPS_A and GPS_B,
            // height and diameter, which are the columns LoadTrees receives.
            map_data.Tables.Add(this.dal.Query(@"SELECT 
													m.MESTO, k.KU, t.POPIS as TYP, p.PLOCHA, s.KU_ID, s.TYP_ID, s.PLOCHA_ID, s.ID, STROM_ID, SKUPINA, CISLO, RFID, TAXON, 
													GPS_A, GPS_B, s.VYSKA, s.PRUMER1 
												FROM T_MESTO m, T_KU k, T_TYP t, T_PLOCHA p, T_STROM s
												WHERE STROM_ID IN (SELECT DISTINCT STROM_ID FROM T_WO_PRACE WHERE WO_ID={0}) AND 
													s.MESTO_ID=m.MESTO_ID AND s.KU_ID=k.KU_ID AND s.TYP_ID=t.TYP_ID AND s.PLOCHA_ID=p.PLOCHA_ID", param));

            // This form is TopMost from the designer, so the flag is cleared first or the map form
            // would stay behind it.
            this.TopMost = false;            
            Program.MapForm.Show();
            
            Program.MapForm.LoadTrees(map_data);        
        }

        /// <summary>
        /// Disposes the designer components container when the form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. woGrid allows one selected row at a time. jobGrid allows no dragging
        /// out and accepts only copy drops, and those go to jobGrid_DragOverContent and
        /// jobGrid_DragDropContent. The form starts TopMost, which the print and map actions clear.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WOmanagerForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newWOBTN = new System.Windows.Forms.ToolStripButton();
            this.editWOBTN = new System.Windows.Forms.ToolStripButton();
            this.deleteWOBTN = new System.Windows.Forms.ToolStripButton();
            this.printWOBTN = new System.Windows.Forms.ToolStripButton();
            this.archiveWOBTN = new System.Windows.Forms.ToolStripButton();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.woGrid = new Dapfor.Net.Ui.Grid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.doneDateCalendar = new System.Windows.Forms.MonthCalendar();
            this.jobGrid = new Dapfor.Net.Ui.Grid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.finishedTrtBTN = new System.Windows.Forms.ToolStripButton();
            this.deleteTrtBTN = new System.Windows.Forms.ToolStripButton();
            this.jobCntLabel = new System.Windows.Forms.ToolStripLabel();
            this.mapBTN = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.woGrid)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jobGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Gainsboro;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newWOBTN,
            this.editWOBTN,
            this.deleteWOBTN,
            this.printWOBTN,
            this.archiveWOBTN,
            this.progressBar});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // newWOBTN
            // 
            this.newWOBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.newWOBTN, "newWOBTN");
            this.newWOBTN.Name = "newWOBTN";
            this.newWOBTN.Click += new System.EventHandler(this.newWOBTN_Click);
            // 
            // editWOBTN
            // 
            this.editWOBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.editWOBTN, "editWOBTN");
            this.editWOBTN.Name = "editWOBTN";
            this.editWOBTN.Click += new System.EventHandler(this.editWOBTN_Click);
            // 
            // deleteWOBTN
            // 
            this.deleteWOBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.deleteWOBTN, "deleteWOBTN");
            this.deleteWOBTN.Name = "deleteWOBTN";
            this.deleteWOBTN.Click += new System.EventHandler(this.deleteWOBTN_Click);
            // 
            // printWOBTN
            // 
            this.printWOBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.printWOBTN, "printWOBTN");
            this.printWOBTN.Name = "printWOBTN";
            this.printWOBTN.Click += new System.EventHandler(this.printWOBTN_Click);
            // 
            // archiveWOBTN
            // 
            this.archiveWOBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.archiveWOBTN, "archiveWOBTN");
            this.archiveWOBTN.Name = "archiveWOBTN";
            this.archiveWOBTN.Click += new System.EventHandler(this.archiveWOBTN_Click);
            // 
            // progressBar
            // 
            this.progressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.woGrid);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            // 
            // woGrid
            // 
            this.woGrid.BackColor = System.Drawing.Color.FromArgb(253, 253, 210);
            this.woGrid.DataConnection.AllowNew = false;
            resources.ApplyResources(this.woGrid, "woGrid");
            this.woGrid.FocusSettings.Color = System.Drawing.Color.FromArgb(10, 51, 153, 255);
            this.woGrid.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(240, 240, 240), true, System.Drawing.Color.FromArgb(220, 220, 220), Dapfor.Net.Ui.GradientDirection.Vertical);
            this.woGrid.Hierarchy.ButtonBehaviour = Dapfor.Net.Ui.ExpansionButtonBehaviour.DisplayIfChildrenPresent;
            this.woGrid.Name = "woGrid";
            this.woGrid.Selection.Color = System.Drawing.Color.FromArgb(80, 51, 153, 255);
            this.woGrid.Selection.LassoSelectionEnabled = false;
            this.woGrid.Selection.MultipleEnabled = false;
            this.woGrid.SelectionChanged += new System.EventHandler<Dapfor.Net.Ui.GridRowEventArgs>(this.woGrid_SelectionChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.doneDateCalendar);
            this.panel2.Controls.Add(this.jobGrid);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // doneDateCalendar
            // 
            resources.ApplyResources(this.doneDateCalendar, "doneDateCalendar");
            this.doneDateCalendar.MaxSelectionCount = 1;
            this.doneDateCalendar.Name = "doneDateCalendar";
            this.doneDateCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.doneDateCalendar_DateSelected);
            this.doneDateCalendar.MouseLeave += new System.EventHandler(this.doneDateCalendar_MouseLeave);
            // 
            // jobGrid
            // 
            this.jobGrid.AllowDrop = true;
            this.jobGrid.BackColor = System.Drawing.Color.FromArgb(253, 253, 210);
            this.jobGrid.DataConnection.AllowEdit = false;
            this.jobGrid.DataConnection.AllowNew = false;
            resources.ApplyResources(this.jobGrid, "jobGrid");
            this.jobGrid.DragAndDrop.AllowedDragEffects = System.Windows.Forms.DragDropEffects.None;
            this.jobGrid.DragAndDrop.AllowedDropEffects = System.Windows.Forms.DragDropEffects.Copy;
            this.jobGrid.DragAndDrop.EnsureVisibleDroppingRow = false;
            this.jobGrid.DragAndDrop.ExpandTargetRowAfterDropping = false;
            this.jobGrid.DragAndDrop.LinkWithHierarchy = false;
            this.jobGrid.FocusSettings.Color = System.Drawing.Color.FromArgb(10, 51, 153, 255);
            this.jobGrid.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(240, 240, 240), true, System.Drawing.Color.FromArgb(220, 220, 220), Dapfor.Net.Ui.GradientDirection.Vertical);
            this.jobGrid.Hierarchy.ButtonBehaviour = Dapfor.Net.Ui.ExpansionButtonBehaviour.DisplayIfChildrenPresent;
            this.jobGrid.Name = "jobGrid";
            this.jobGrid.Selection.Color = System.Drawing.Color.FromArgb(80, 51, 153, 255);
            this.jobGrid.DragOverContent += new System.EventHandler<Dapfor.Net.Ui.DragContentEventArgs>(this.jobGrid_DragOverContent);
            this.jobGrid.DragDropContent += new System.EventHandler<Dapfor.Net.Ui.DragDropContentEventArgs>(this.jobGrid_DragDropContent);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.toolStrip2);
            this.panel1.Name = "panel1";
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this.toolStrip2, "toolStrip2");
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.finishedTrtBTN,
            this.deleteTrtBTN,
            this.jobCntLabel,
            this.mapBTN});
            this.toolStrip2.Name = "toolStrip2";
            // 
            // finishedTrtBTN
            // 
            this.finishedTrtBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.finishedTrtBTN.Image = Resources.imgValid;
            resources.ApplyResources(this.finishedTrtBTN, "finishedTrtBTN");
            this.finishedTrtBTN.Name = "finishedTrtBTN";
            this.finishedTrtBTN.Padding = new System.Windows.Forms.Padding(5);
            this.finishedTrtBTN.Click += new System.EventHandler(this.finishedTrtBTN_Click);
            // 
            // deleteTrtBTN
            // 
            this.deleteTrtBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteTrtBTN.Image = Resources.imgDelete;
            resources.ApplyResources(this.deleteTrtBTN, "deleteTrtBTN");
            this.deleteTrtBTN.Name = "deleteTrtBTN";
            this.deleteTrtBTN.Padding = new System.Windows.Forms.Padding(5);
            this.deleteTrtBTN.Click += new System.EventHandler(this.deleteTrtBTN_Click);
            // 
            // jobCntLabel
            // 
            this.jobCntLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.jobCntLabel.Name = "jobCntLabel";
            resources.ApplyResources(this.jobCntLabel, "jobCntLabel");
            // 
            // mapBTN
            // 
            this.mapBTN.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mapBTN.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mapBTN.Image = Resources.map1;
            resources.ApplyResources(this.mapBTN, "mapBTN");
            this.mapBTN.Name = "mapBTN";
            this.mapBTN.Padding = new System.Windows.Forms.Padding(5);
            this.mapBTN.Click += new System.EventHandler(this.mapBTN_Click);
            // 
            // WOmanagerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 233, 136);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "WOmanagerForm";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WOmanagerForm_FormClosed);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.woGrid)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.jobGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

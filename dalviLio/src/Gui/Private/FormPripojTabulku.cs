/*
 * Lets the user pick one database table or view, give it an alias and get it back as a new Tabulka
 * tied to the given desk and, when a parent is passed, to that parent. Showing the dialog checks
 * the tables radio button, whose handler calls ShowData(true) to query the DAL on a
 * BackgroundWorker behind a wait dialog. Checkbox changes call ShowData(false), which filters the
 * rows cached in data again without querying. Each load records itself in posledni, so rows from a
 * replaced load are not added. Saving checks the alias, builds the Tabulka and closes with OK,
 * after which the caller reads the Tabulka property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.Internal.Model;
using dalviLio.Properties;

namespace dalviLio.Gui.Private
{
    /// <summary>
    /// Dialog that picks one table or view and returns it as a new Tabulka with an alias,
    /// optionally attached under a parent table.
    /// </summary>
    internal class FormPripojTabulku : Form
    {
        /// <summary>
        /// Supplies the table and view lists and checks whether an alias is unique.
        /// </summary>
        private DAL DAL;

        /// <summary>
        /// Result of the dialog; it stays null unless saving succeeds.
        /// </summary>
        private Tabulka tabulka;

        private Plocha plocha;

        /// <summary>
        /// May be null; when set, the new table is attached as its child on save.
        /// </summary>
        private Tabulka otec;

        /// <summary>
        /// Rows from the last refreshing load, written on the worker thread and reused by
        /// filter-only passes.
        /// </summary>
        private DataTable data;

        /// <summary>
        /// The latest load; a load started before it no longer fills the list.
        /// </summary>
        private BackgroundWorker posledni;

        private IContainer components;
        private ListView LVTabulky;
        private TextBox TBAlias;
        private Button BtnZrusit;
        private Button BtnUlozit;
        private GroupBox groupBox1;
        private Label label2;
        private RadioButton RBPohledy;
        private RadioButton RBTabulky;
        private Label label1;
        private CheckBox CBt;
        private CheckBox CBc;
        private Label label3;
        private Label label4;
        private Panel panel2;
        private Panel panel1;
        private ColumnHeader columnHeader1;

        /// <summary>
        /// The constructor loads nothing; the first load starts from the Shown handler.
        /// </summary>
        public FormPripojTabulku(DAL DAL, Plocha plocha, Tabulka otec)
        {
            this.InitializeComponent();
            this.DAL = DAL;
            this.plocha = plocha;
            this.otec = otec;
        }

        /// <summary>
        /// Meant to be read after the dialog returns OK; after a cancel it is null.
        /// </summary>
        public Tabulka Tabulka
        {
            get
            {
                return this.tabulka;
            }
        }

        /// <summary>
        /// refresh true reloads the list from the database behind a modal wait dialog. refresh
        /// false only filters the rows already loaded again.
        /// </summary>
        private void ShowData(bool refresh)
        {
            // The radio state is read here on the UI thread, so the worker only sees the captured
            // flag.
            bool views = false;
            string message = "Hledám dostupné tabulky";
            if (RBPohledy.Checked)
            {
                views = true;
                message = "Hledám dostupné pohledy";
            }
            LVTabulky.Items.Clear();
            // The alias belongs to the previous selection, which the reload discards.
            TBAlias.Text = null;
            BackgroundWorker worker = new BackgroundWorker();
            // Recorded before the worker starts, so any older worker still adding rows fails the
            // worker == posledni check from now on.
            posledni = worker;
            // Only a refreshing load shows the wait dialog.
            PleaseWait pw = refresh ? new PleaseWait(message) : null;
            worker.DoWork += delegate (object s, DoWorkEventArgs args) 
            {
                try
                {
                    if (refresh)
                    {
                        if (views)
                        {
                            data = DAL.GetAllViews();
                        }
                        else
                        {
                            data = DAL.GetAllTables();
                        }
                    }
                    // Without refresh, the rows loaded by the last refreshing call are reused.
                    if (data.Rows.Count > 0)
                    {
                        // With neither checkbox checked, only names starting with ARZ are dropped.
                        string filter = "NAME not like 'ARZ%'";
                        // Checkbox state is read on the UI thread. The filter is chosen there and
                        // then used on the worker thread.
                        Invoke((MethodInvoker)delegate
                        {
                            if (CBc.Checked && CBt.Checked)
                            {
                                filter = "NAME not like 'ARZ%' AND NAME like 'C_%' OR NAME like 'T_%'";
                            }
                            else
                            {
                                if (CBc.Checked)
                                {
                                    // For example, with only the C_ box checked, C_ORDERS is kept
                                    // while T_ORDERS and ARZ_LOG are dropped.
                                    filter = "NAME not like 'ARZ%' AND NAME like 'C_%'";
                                }
                                else
                                {
                                    if (CBt.Checked)
                                    {
                                        filter = "NAME not like 'ARZ%' AND NAME like 'T_%'";
                                    }
                                }
                            }
                        }
                        );
                        // A match that returns no rows skips the loop and leaves the list empty.
                        var rows = data.Select(filter);
                        MethodInvoker action = null;
                        DataRow row = null;
                        foreach (var item in rows)
                        {
                            row = item;
                            // One delegate serves every row. Invoke waits until the UI thread has
                            // run it, so it always reads the current row before the loop moves on.
                            // Rows of a load that a later one replaced are dropped.
                            if (action == null)
                            {
                                action = delegate
                                {
                                    // Checked on the UI thread as each row is added, so a load
                                    // replaced in the middle of its loop stops adding rows at
                                    // once.
                                    if (worker == posledni)
                                        LVTabulky.Items.Add(row["NAME"].ToString());
                                };
                            }
                            Invoke(action);
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception is handed to RunWorkerCompleted through Result, which shows it
                    // in a message box.
                    args.Result = e;
                }
            };
            worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args) {
                // Result is set only by the catch in DoWork, so a non-null value is always an
                // Exception.
                if (args.Result != null)
                {
                    MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + (args.Result as Exception).Message, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                // The list repaints and the wait dialog closes after a failed load too.
                LVTabulky.EndUpdate();
                // The wait dialog exists only on refreshing passes, so this check keeps the
                // filter-only path from touching a null dialog.
                if (refresh)
                {
                    pw.Close();
                }
            };
            // Paired with EndUpdate in the completion handler, so the list repaints once after all
            // rows are added.
            LVTabulky.BeginUpdate();
            // The worker starts before ShowDialog, whose message loop then serves the worker's
            // Invoke calls and the completion handler.
            worker.RunWorkerAsync();
            if (refresh)
            {
                // Blocks until the completion handler closes the wait dialog. Filter-only passes
                // show no dialog.
                pw.ShowDialog(this);
                // A modal form is hidden rather than disposed when it closes, so it is disposed
                // here.
                pw.Dispose();
            }
        }

        private void BtnPrerus_Click(object sender, EventArgs e)
        {
            // The Tabulka property stays null on cancel.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void BtnVytvor_Click(object sender, EventArgs e)
        {
            // With no row selected the click does nothing and the dialog stays open.
            if (this.LVTabulky.SelectedItems.Count == 1)
            {
                // An empty alias is refused, and the dialog stays open with focus on the alias
                // box.
                if (this.TBAlias.Text.Length < 1)
                {
                    MessageBox.Show(Resources.message9, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    TBAlias.Focus();
                    return;
                }
                // The alias must be unique among those of the desk with this name. The name comes
                // from plocha.Nazev.
                if (!Tabulka.IsAliasUnique(DAL, plocha.Nazev, TBAlias.Text))
                {
                    MessageBox.Show(Resources.message10, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    TBAlias.Focus();
                    return;
                }

                // The table is created only after both alias checks pass, so a refused save leaves
                // no partly built table and no parent link.
                this.tabulka = new Tabulka(this.plocha, this.LVTabulky.SelectedItems[0].Text);
                // Parent and child are linked in both directions.
                if (otec != null)
                {
                    tabulka.Otec = otec;
                    otec.Deti.Add(tabulka);
                }
                this.tabulka.Alias = this.TBAlias.Text;

                if (this.tabulka.Alias.Length > 0)
                {
                    this.tabulka.Popis = this.tabulka.Alias;
                }
                else
                {
                    this.tabulka.Popis = this.tabulka.Nazev;
                }
                // OK tells the caller that Tabulka now holds the new table.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        private void FormPripojTabulku_Shown(object sender, EventArgs e)
        {
            // Checking this raises RBTabulky_CheckedChanged, which performs the first load. Both
            // radio buttons share a panel, so choosing views unchecks this one and reloads through
            // the same handler.
            this.RBTabulky.Checked = true;
        }

        /// <summary>
        /// Changing the selection replaces any alias already typed.
        /// </summary>
        private void LVTabulky_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.LVTabulky.SelectedItems.Count == 1)
            {
                // The alias defaults to the selected table's name.
                this.TBAlias.Text = this.LVTabulky.SelectedItems[0].Text;
            }
            else
            {
                this.TBAlias.Text = null;
            }
        }

        /// <summary>
        /// Switching between tables and views changes this button's state, so each switch reloads
        /// the list once from the database.
        /// </summary>
        private void RBTabulky_CheckedChanged(object sender, EventArgs e)
        {
            this.ShowData(true);
        }

        /// <summary>
        /// Only filters the cached rows again; the database is not queried.
        /// </summary>
        private void CBc_CheckedChanged(object sender, EventArgs e)
        {
            this.ShowData(false);
        }

        private void CBt_CheckedChanged(object sender, EventArgs e)
        {
            this.ShowData(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list shows one column with no header, and MultiSelect is off, so at most one table
        /// can be selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.LVTabulky = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.TBAlias = new TextBox();
            this.BtnZrusit = new Button();
            this.BtnUlozit = new Button();
            this.groupBox1 = new GroupBox();
            this.panel2 = new Panel();
            this.label2 = new Label();
            this.RBPohledy = new RadioButton();
            this.RBTabulky = new RadioButton();
            this.panel1 = new Panel();
            this.CBc = new CheckBox();
            this.CBt = new CheckBox();
            this.label1 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LVTabulky
            // 
            this.LVTabulky.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
            this.LVTabulky.FullRowSelect = true;
            this.LVTabulky.HeaderStyle = ColumnHeaderStyle.None;
            this.LVTabulky.HideSelection = false;
            this.LVTabulky.Location = new Point(12, 29);
            this.LVTabulky.MultiSelect = false;
            this.LVTabulky.Name = "LVTabulky";
            this.LVTabulky.Size = new Size(278, 119);
            this.LVTabulky.TabIndex = 0;
            this.LVTabulky.TileSize = new Size(278, 30);
            this.LVTabulky.UseCompatibleStateImageBehavior = false;
            this.LVTabulky.View = View.Details;
            this.LVTabulky.SelectedIndexChanged += new EventHandler(this.LVTabulky_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 255;
            // 
            // TBAlias
            // 
            this.TBAlias.Location = new Point(87, 265);
            this.TBAlias.Name = "TBAlias";
            this.TBAlias.Size = new Size(203, 20);
            this.TBAlias.TabIndex = 1;
            // 
            // BtnZrusit
            // 
            this.BtnZrusit.Location = new Point(216, 297);
            this.BtnZrusit.Name = "BtnZrusit";
            this.BtnZrusit.Size = new Size(75, 23);
            this.BtnZrusit.TabIndex = 7;
            this.BtnZrusit.Text = "Zrušit";
            this.BtnZrusit.UseVisualStyleBackColor = true;
            this.BtnZrusit.Click += new EventHandler(this.BtnPrerus_Click);
            // 
            // BtnUlozit
            // 
            this.BtnUlozit.Location = new Point(135, 297);
            this.BtnUlozit.Name = "BtnUlozit";
            this.BtnUlozit.Size = new Size(75, 23);
            this.BtnUlozit.TabIndex = 6;
            this.BtnUlozit.Text = "Uložit";
            this.BtnUlozit.UseVisualStyleBackColor = true;
            this.BtnUlozit.Click += new EventHandler(this.BtnVytvor_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Location = new Point(12, 154);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(278, 100);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Možnosti";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.RBPohledy);
            this.panel2.Controls.Add(this.RBTabulky);
            this.panel2.Location = new Point(135, 19);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(116, 75);
            this.panel2.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new Size(43, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Zobraz:";
            // 
            // RBPohledy
            // 
            this.RBPohledy.AutoSize = true;
            this.RBPohledy.Location = new Point(13, 45);
            this.RBPohledy.Name = "RBPohledy";
            this.RBPohledy.Size = new Size(95, 17);
            this.RBPohledy.TabIndex = 4;
            this.RBPohledy.Text = "Pohledy (View)";
            this.RBPohledy.UseVisualStyleBackColor = true;
            // 
            // RBTabulky
            // 
            this.RBTabulky.AutoSize = true;
            this.RBTabulky.Location = new Point(13, 22);
            this.RBTabulky.Name = "RBTabulky";
            this.RBTabulky.Size = new Size(63, 17);
            this.RBTabulky.TabIndex = 3;
            this.RBTabulky.Text = "Tabulky";
            this.RBTabulky.UseVisualStyleBackColor = true;
            this.RBTabulky.CheckedChanged += new EventHandler(this.RBTabulky_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CBc);
            this.panel1.Controls.Add(this.CBt);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new Point(13, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(116, 75);
            this.panel1.TabIndex = 6;
            // 
            // CBc
            // 
            this.CBc.AutoSize = true;
            this.CBc.Location = new Point(14, 22);
            this.CBc.Name = "CBc";
            this.CBc.Size = new Size(43, 17);
            this.CBc.TabIndex = 0;
            this.CBc.Text = "C_*";
            this.CBc.UseVisualStyleBackColor = true;
            this.CBc.CheckedChanged += new EventHandler(this.CBc_CheckedChanged);
            // 
            // CBt
            // 
            this.CBt.AutoSize = true;
            this.CBt.Location = new Point(14, 45);
            this.CBt.Name = "CBt";
            this.CBt.Size = new Size(43, 17);
            this.CBt.TabIndex = 1;
            this.CBt.Text = "T_*";
            this.CBt.UseVisualStyleBackColor = true;
            this.CBt.CheckedChanged += new EventHandler(this.CBt_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(58, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Filtr názvů:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 268);
            this.label3.Name = "label3";
            this.label3.Size = new Size(69, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Alias tabulky:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 13);
            this.label4.Name = "label4";
            this.label4.Size = new Size(90, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Dostupné tabulky";
            // 
            // FormPripojTabulku
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(304, 331);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.BtnZrusit);
            this.Controls.Add(this.BtnUlozit);
            this.Controls.Add(this.TBAlias);
            this.Controls.Add(this.LVTabulky);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPripojTabulku";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Připoj tabulku";
            this.Shown += new EventHandler(this.FormPripojTabulku_Shown);
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

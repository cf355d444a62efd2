/*
 * Provides a window for browsing, running and editing the stored kutils, grouped by plocha and by
 * category. When the form is first shown, the DAL is checked for the required tables and the
 * plochas are loaded on a background worker. Each visible plocha becomes a tab whose Tag holds the
 * Plocha. Selecting a tab builds the category tree, and selecting a tree node binds that
 * category's kutils to the grid. The toolbar buttons act on the single selected grid row, then
 * rebuild the tree through PopulateTreeView so the affected category and kutil are selected again.
 * Long work runs on BackgroundWorkers; exceptions are stored in args.Result and shown in the
 * completed handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using dalviLio.Internal.Model;
using dalviLio.Data;
using Dapfor.Net.Ui;
using dalviLio.General;
using dalviLio.Internal.Model.Kutil;
using dalviLio.Internal.Interfaces;
using System.Reflection;
using dalviLio.Gui.Private;
using dalviLio.Gui.Shared;
using Dapfor.Net.Filters;
using dalviLio.Internal.Model.Kutil.Akce;
using dalviLio.Properties;
using System.Drawing;
using Kutil = dalviLio.Internal.Model.Kutil;

namespace dalviLio.Gui {
    public class MachineGun : BaseForm {
        /// <summary>
        /// Table names passed to DAL.HasTables before any plocha is loaded; if any is missing,
        /// loading stops with Resources.message5 and the form closes.
        /// </summary>
        readonly string[] TABLES_NEEDED = { "ARZ_PLACE", "ARZ_TREE", "ARZ_QUERY", "ARZ_KUTIL" };

        private Form parent;
        /// <summary>
        /// Every plocha returned by Plocha.FindAll, including those with no tab; it is filled on
        /// the worker thread in initFormData.
        /// </summary>
        private List<Plocha> plochy;
        /// <summary>
        /// Current state of the "only mine" toggle, mirrored by the bulb image on BTNfiltrMoje and
        /// pushed to every tab's KategorieKutilu.
        /// </summary>
        private bool filtrujMoje;
        /// <summary>
        /// Names of the plochas to show as tabs; null means every plocha gets a tab.
        /// </summary>
        private List<string> visiblePlochas;
        private DAL _dal;

        public MachineGun(DAL dal) {
            // Security check
            Internal.Security.Test(Assembly.GetCallingAssembly().GetName().Name);
            // Panel2 needs at least 350 pixels because it hosts the grid. Column 1 is Majitel and
            // column 2 is Vytvoreno, per the header built in InitializeComponent.
            InitializeComponent();
            _dal = dal;
            this.Icon = Resources.norvatec32;
            splitContainer.Panel1MinSize = 150;
            splitContainer.Panel2MinSize = 350;
            splitContainer.SplitterDistance = 200;
            grid.Headers[0].Columns[1].Filter = new ValueEqualityCheckBoxFilter();
            grid.Headers[0].Columns[2].Filter = new DateFilter();
            toolStrip1.Renderer = new NorvatecToolStripRenderer();
        }

        public MachineGun(string connectionString, string providerName) : this(new DAL(connectionString, providerName)) {
        }

        /// <summary>
        /// Forms built with a parent become MDI children of that form.
        /// </summary>
        public MachineGun(DAL dal, Form parent) : this(dal) {
            this.parent = parent;
            this.MdiParent = parent;
        }

        public MachineGun(string connectionString, string providerName, Form parent)
            : this(connectionString, providerName) {
                this.parent = parent;
                this.MdiParent = parent;
        }

        internal Data.DAL DAL  {
            get {
                return _dal;
            }
        }

        /// <summary>
        /// Name of the tab to select once loading finishes; an unmatched or null name leaves the
        /// default tab selected.
        /// </summary>
        public string ActivePlocha {
            get;
            set;
        }

        public List<string> VisiblePlochas {
            get {
                return visiblePlochas;
            }
            // Setting a non-empty list also makes its first name the active plocha, so assign
            // ActivePlocha afterwards to choose another tab.
            set {
                visiblePlochas = value;
                if (value != null && value.Count > 0) {
                    ActivePlocha = value[0];
                }
            }
        }

        /// <summary>
        /// Runs once from Shown. The PleaseWait dialog is modal, so the form stays blocked until
        /// the completed handler closes it.
        /// </summary>
        private void initFormData() {
            BackgroundWorker bw = new BackgroundWorker();
            PleaseWait pw = new PleaseWait(Resources.pripojuji);
            TabPage toSelect = null;

            bw.DoWork += delegate(object s, DoWorkEventArgs args) {
                try {
                    if ( !DAL.HasTables(TABLES_NEEDED ) ) {
                        args.Result = new InvalidOperationException(Resources.message5);
                        return;
                    }
                    // Tabs are created on the worker thread, but adding them to zalozky goes
                    // through Invoke because controls belong to the UI thread.
                    plochy = Plocha.FindAll(DAL);
                    foreach (Plocha pl in plochy) {
                        if (visiblePlochas == null || visiblePlochas.Contains(pl.Nazev)) {
                            TabPage tp = new TabPage(pl.Nazev);
                            tp.Tag = pl;
                            this.Invoke(new MethodInvoker(delegate {
                                zalozky.TabPages.Add(tp);
                            }));
                            if (ActivePlocha != null && ActivePlocha.Equals(pl.Nazev)) {
                                toSelect = tp;
                            }
                        }
                    }
                } catch (Exception ex) {
                    args.Result = ex;
                }
            };
            // Runs on the UI thread after DoWork. A stored exception closes the whole form,
            // because nothing else can be shown without plochas.
            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args) {
                this.Cursor = Cursors.Default;
                pw.Close();
                if (args.Result != null) {
                    MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba,
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                } else {
                    // Setting SelectedTab raises Selected, which fills the tree. Without a match, or
                    // when the matching tab is already selected, the handler is called directly so
                    // the current tab's tree is still filled.
                    if (toSelect != null && toSelect != zalozky.SelectedTab) {
                        zalozky.SelectedTab = toSelect;
                    } else {
                        zalozky_Selected(this, null);
                    }
                }

            };

            this.Cursor = Cursors.WaitCursor;
            // Old tabs are removed before the worker starts adding new ones.
            zalozky.TabPages.Clear();
            bw.RunWorkerAsync();
            try {
                pw.ShowDialog(this);
            } catch ( Exception ) {
            }

        }

        /// <summary>
        /// Builds the category tree for one plocha off-screen, then swaps it into hierarchie. When
        /// refreshTree is true, the kutils are reloaded first; the caller passes true after the
        /// data changed. pathToSelect and kutilToSelect reselect an item after an edit.
        /// </summary>
        private void PopulateTreeView(Plocha plocha, bool refreshTree, string pathToSelect, string kutilToSelect) {
            TreeNode root = new TreeNode();

            BackgroundWorker bw = new BackgroundWorker();

            bw.DoWork += delegate(object s, DoWorkEventArgs args) {
                try {
                    if (plocha != null) {
                        TreeNode node = root;
                        if (refreshTree) {
                            plocha.KategorieKutilu.LoadKutily();
                        }
                        // Each category string is split on '/' into a chain of nodes keyed by
                        // segment text, and shared prefixes reuse existing nodes. For example,
                        // "A/B" and "A/C" give one node A with children B and C. Because
                        // hierarchie.PathSeparator is also "/", a node's FullPath equals the
                        // original category string.
                        foreach (string kategorie in plocha.KategorieKutilu.Kategorie) {
                            node = root;
                            foreach (string k in kategorie.Split('/')) {
                                if (node.Nodes.ContainsKey(k)) {
                                    node = node.Nodes[k];
                                } else {
                                    node = node.Nodes.Add(k, k);
                                }
                            }
                        }
                    }
                } catch (Exception ex) {
                    args.Result = ex;
                }
            };

            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args) {
                this.StatusMarquee = false;
                if (args.Result != null) {
                    MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba,
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // A failure while building the tree disposes the form rather than leaving an
                    // empty tree.
                    this.Dispose();
                } else {
                    hierarchie.BeginUpdate();
                    hierarchie.Nodes.Clear();
                    // The grid is unbound and its filters removed, so stale kutils from the old
                    // tree are not shown until a node is selected.
                    grid.DataSource = null;
                    grid.Headers[0].FilterRemove();
                    this.Text = Resources.kutil;
                    foreach (TreeNode node in root.Nodes) {
                        hierarchie.Nodes.Add(node);
                    }
                    hierarchie.ExpandAll();
                    hierarchie.EndUpdate();
                    if (hierarchie.Nodes.Count > 0) {
                        // Selecting a node raises AfterSelect synchronously, which rebinds the
                        // grid. The row search below therefore scans the kutils of the category
                        // just selected, matching by Nazev and stopping at the first hit.
                        if (pathToSelect != null) {
                            GUIHelper.SelectNodeByPath(hierarchie, pathToSelect);
                            if (kutilToSelect != null) {
                                grid.Selection.Clear();
                                foreach (Row r in grid.Rows) {
                                    Kutil.Kutil kt = (Kutil.Kutil)r.DataObject;
                                    if (kt.Nazev.Equals(kutilToSelect)) {
                                        r.Selected = true;
                                        break;
                                    }
                                }
                            }
                        } else {
                            // With no target path, the first root is selected, which also fills
                            // the grid through AfterSelect.
                            hierarchie.SelectedNode = hierarchie.Nodes[0];
                        }
                    }
                }
            };

            this.StatusMarquee = true;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs every action of a kutil in order and shows the collected results. Validation
        /// failure, or cancelling any parameter dialog, aborts before anything runs.
        /// </summary>
        private void Run(Kutil.Kutil kutil) {
            // validace
            if (kutil.ValidateAkce() != null) {
                MessageBox.Show(Resources.message50, Resources.chyba, MessageBoxButtons.OK,
                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // dotazy - parametry
            foreach (AKutilAkce akce in kutil.Akce) {
                // Only ArzenalDotaz actions whose query has parameters open a dialog. After OK,
                // each parameter's value is stored before execution starts.
                if (akce.Typ == Kutil.Kutil.TypAkce.ArzenalDotaz) {
                    Dotaz q = ((ArzenalAkce)akce).Dotaz;
                    if (q.Parametry.Count > 0) {
                        FormParametryDotazu f = new FormParametryDotazu();
                        f.Dotaz = q;
                        f.Text = f.Text + " " + akce.Nazev + " - " + q.Nazev;
                        if (f.ShowDialog() != DialogResult.OK) {
                            return;
                        }
                        foreach (ParametrDotazu p in q.Parametry) {
                            p.StoreValue();
                        }
                    }
                }
            }
            List<IKutilVysledek> results = new List<IKutilVysledek>();
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            PleaseWait pw = new PleaseWait("");
            pw.ProgressStyle = ProgressBarStyle.Blocks;

            bw.DoWork += delegate(object s, DoWorkEventArgs args) {
                try {
                    int count = kutil.Akce.Count;
                    // Integer division: with 3 actions, krok is 33, so progress goes 0, 33, 66, 99
                    // and then jumps to 100. With no actions, the division throws and the catch
                    // turns it into the error message.
                    double krok = 100 / count;
                    double pw_predchozi = 0;
                    foreach (AKutilAkce akce in kutil.Akce) {
                        bw.ReportProgress((int)Math.Ceiling(pw_predchozi), Resources.zpracovavam + ": " + akce.Nazev + " (" + (akce.Poradi + 1) + "/" + count + ")");
                        results.Add(akce.Run());
                        pw_predchozi += krok;
                        // This report carries no message, so the ProgressChanged handler keeps
                        // showing the current action's text.
                        bw.ReportProgress((int)Math.Ceiling(pw_predchozi));
                    }
                    bw.ReportProgress(100, Resources.hotovo);
                } catch (Exception ex) {
                    args.Result = ex;
                }
            };

            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args) {
                this.Cursor = Cursors.Default;
                pw.Close();
                if (args.Result != null) {
                    MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba,
                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                } else {
                    // otevřít okno s výsledky
                    FormKutilVysledek vf = new FormKutilVysledek(kutil, results);
                    // An empty result set shows message52 instead of an empty results window.
                    if (vf.ItemsCount > 0) {
                        vf.ShowDialog();
                    } else {
                        MessageBox.Show(Resources.message52, Resources.informace, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            };

            bw.ProgressChanged += delegate(object s, ProgressChangedEventArgs args) {
                pw.ProgressValue = args.ProgressPercentage;
                if (args.UserState != null) {
                    pw.Message = (string)args.UserState;
                }
            };

            this.Cursor = Cursors.WaitCursor;
            bw.RunWorkerAsync();
            pw.ShowDialog(this);
        }

        /// <summary>
        /// F5 runs the selected kutil like BTNspustit. The key is still passed to the base class
        /// afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            switch (keyData) {
                case Keys.F5:
                    BTNspustit_Click(null, null);
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void MachineGun_Shown(object sender, EventArgs e) {
            initFormData();
        }

        /// <summary>
        /// Also called directly from initFormData with a null e, so e must not be used here. The
        /// guard covers a load that produced no tabs.
        /// </summary>
        private void zalozky_Selected(object sender, TabControlEventArgs e) {
            if (zalozky.TabPages.Count > 0) {
                Plocha pl = (Plocha)zalozky.TabPages[zalozky.SelectedIndex].Tag;
                PopulateTreeView(pl, false, null, null);
            }
        }

        private void BTNspustit_Click(object sender, EventArgs e) {
            // The grid allows only single selection, so this runs exactly when one row is
            // selected.
            if (grid.Selection.Count == 1) {
                Kutil.Kutil k = (Kutil.Kutil)grid.Selection[0].DataObject;
                Run(k);
            }
        }

        /// <summary>
        /// Looks up kutils by the node's FullPath, which matches the category strings the tree was
        /// built from. The filter is removed before rebinding, and the first row is selected so the
        /// toolbar buttons have a target.
        /// </summary>
        private void hierarchie_AfterSelect(object sender, TreeViewEventArgs e) {
            Plocha pl = (Plocha)zalozky.TabPages[zalozky.SelectedIndex].Tag;
            List<Kutil.Kutil> kutily = pl.KategorieKutilu[hierarchie.SelectedNode.FullPath];
            grid.Headers[0].FilterRemove();
            grid.DataSource = kutily;
            grid.Headers[0].AdjustColumns(true, false);
            this.Text = Resources.kutiloveZkat + " " + hierarchie.SelectedNode.FullPath;
            if (grid.Rows.Count > 0) {
                grid.Rows[0].Selected = true;
            }
        }

        private void BTNfiltrMoje_Click(object sender, EventArgs e) {
            if (zalozky.TabPages.Count > 0) {
                // Flips the flag and swaps the bulb icon, then applies the flag to every tab on a
                // worker and rebuilds the current tab's tree.
                if (filtrujMoje) {
                    filtrujMoje = false;
                    BTNfiltrMoje.Image = Resources.imgBULBOFF;
                } else {
                    filtrujMoje = true;
                    BTNfiltrMoje.Image = Resources.imgBULBON;
                }
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += delegate(object s, DoWorkEventArgs args) {
                    try {
                        foreach (TabPage tp in zalozky.TabPages) {
                            ((Plocha)(tp.Tag)).KategorieKutilu.FiltrujMoje = filtrujMoje;
                        }
                    } catch (Exception ex) {
                        args.Result = ex;
                    }
                };

                bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args) {
                    if (args.Result != null) {
                        MessageBox.Show(Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message, Resources.chyba,
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } else {
                        Plocha pl = (Plocha)zalozky.TabPages[zalozky.SelectedIndex].Tag;
                        PopulateTreeView(pl, false, null, null);
                        this.StatusMarquee = false;
                    }
                };

                bw.RunWorkerAsync();
                this.StatusMarquee = true;
            }
        }

        private void BTNsmaz_Click(object sender, EventArgs e) {
            if (grid.Selection.Count == 1) {
                DialogResult dr;
                Kutil.Kutil kt = (Kutil.Kutil)grid.Selection[0].DataObject;
                // Only authorized users may delete; others get message44. After deletion, the tree
                // is reloaded with refresh and returned to the deleted kutil's category, with no
                // row to reselect.
                if (kt.AmIAuthorized()) {
                    dr = MessageBox.Show( string.Format( Resources.message43, kt.Nazev ), Resources.potvrzeni,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dr == DialogResult.Yes) {
                        kt.Delete();
                        Plocha pl = (Plocha)zalozky.TabPages[zalozky.SelectedIndex].Tag;
                        PopulateTreeView(pl, true, kt.Kategorie, null);
                    }
                } else {
                    MessageBox.Show(Resources.message44, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }

        private void BTNhledej_Click(object sender, EventArgs e) {
            List<IDotaz> dotazy = new List<IDotaz>();
            foreach (TabPage tp in this.zalozky.TabPages) {
                // Collects the kutils of every tab, not just the current one, so the search spans
                // all plochas.
                foreach (IDotaz k in ((Plocha)tp.Tag).KategorieKutilu.Kutilove) {
                    dotazy.Add(k);
                }
            }
            FormHledejDotaz f = new FormHledejDotaz(dotazy);
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                foreach (TabPage tp in this.zalozky.TabPages) {
                    // The tab whose Plocha equals the found kutil's Plocha is selected. Its tree
                    // is then rebuilt with the kutil's category and name so that row ends up
                    // selected.
                    if (tp.Tag.Equals(f.SelectedDotaz.Plocha)) {
                        zalozky.SelectedTab = tp;
                        PopulateTreeView((Plocha)tp.Tag, false, f.SelectedDotaz.Kategorie, f.SelectedDotaz.Nazev);
                    }
                }
            }
            f.Dispose();
        }

        private void BTNzmenaKategorie_Click(object sender, EventArgs e) {
            if (grid.Selection.Count == 1) {
                Kutil.Kutil kt = (Kutil.Kutil)grid.Selection[0].DataObject;
                // Same authorization rule as delete. On OK, the kutil is saved and the tree
                // reloaded at its current Kategorie, so it is reselected wherever it now sits.
                if (kt.AmIAuthorized()) {
                    FormZmenaKategorie f = new FormZmenaKategorie(kt);
                    if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                        kt.Save(DAL);
                        PopulateTreeView(kt.Plocha, true, kt.Kategorie, kt.Nazev);
                    }
                    f.Dispose();
                } else {
                    MessageBox.Show(Resources.message44, Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
        }

        private void BTNnovy_Click(object sender, EventArgs e) {
            if (zalozky.TabPages.Count > 0) {
                Plocha pl = (Plocha)zalozky.TabPages[zalozky.SelectedIndex].Tag;
                FormNovyKutil f = new FormNovyKutil( DAL,pl);
                // The new kutil defaults to the selected category, or to Resources.balast when no
                // node is selected.
                if (hierarchie.SelectedNode != null) {
                    f.Kategorie = hierarchie.SelectedNode.FullPath;
                } else {
                    f.Kategorie = Resources.balast;
                }
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    PopulateTreeView(f.Kutil.Plocha, true, f.Kutil.Kategorie, f.Kutil.Nazev);
                }
                f.Dispose();
            }
        }

        private void BTNoprava_Click(object sender, EventArgs e) {
            if (grid.Selection.Count == 1) {
                Plocha pl = (Plocha)zalozky.TabPages[zalozky.SelectedIndex].Tag;
                Kutil.Kutil eKutil = (Kutil.Kutil)grid.Selection[0].DataObject;
                // The dialog receives the result of Clone rather than the grid's own object. After
                // OK, the tree is rebuilt from f.Kutil, so the edited kutil is reselected by its
                // new category and name.
                FormNovyKutil f = new FormNovyKutil(DAL, pl, (Kutil.Kutil)eKutil.Clone());
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    PopulateTreeView(f.Kutil.Plocha, true, f.Kutil.Kategorie, f.Kutil.Nazev);
                }
                f.Dispose();
            }
        }

        /// <summary>
        /// Double-clicking a row opens the same edit dialog as BTNoprava.
        /// </summary>
        private void grid_DoubleClick(object sender, EventArgs e) {
            BTNoprava_Click(sender, e);
        }

        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton BTNnovy;
        private ToolStripButton BTNoprava;
        private ToolStripButton BTNsmaz;
        private ToolStripButton BTNspustit;
        private ToolStripButton BTNzmenaKategorie;
        private ToolStripButton BTNhledej;
        /// <summary>
        /// Each tab's Tag holds its Plocha, and most handlers read the current one through
        /// SelectedIndex.
        /// </summary>
        private TabControl zalozky;
        private SplitContainer splitContainer;
        private TreeView hierarchie;
        private Grid grid;
        private ToolStripButton BTNfiltrMoje;

        /// <summary>
        /// Disposes designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the toolbar, tabs and a split container with the tree on the left and
        /// the grid on the right. The tree uses "/" as its path separator. The grid has three
        /// columns (Nazev, Majitel, Vytvoreno) and multiple and lasso selection disabled.
        /// </summary>
        private void InitializeComponent() {
            Header header1 = new Header();
            Column nazevColumn = new Column();
            Column majitelColumn = new Column();
            Column vytvorenoColumn = new Column();
            this.toolStrip1 = new ToolStrip();
            this.BTNnovy = new ToolStripButton();
            this.BTNoprava = new ToolStripButton();
            this.BTNsmaz = new ToolStripButton();
            this.BTNspustit = new ToolStripButton();
            this.BTNzmenaKategorie = new ToolStripButton();
            this.BTNhledej = new ToolStripButton();
            this.BTNfiltrMoje = new ToolStripButton();
            this.zalozky = new TabControl();
            this.splitContainer = new SplitContainer();
            this.hierarchie = new TreeView();
            this.grid = new Grid();
            this.toolStrip1.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.BTNnovy,
            this.BTNoprava,
            this.BTNsmaz,
            this.BTNspustit,
            this.BTNzmenaKategorie,
            this.BTNhledej,
            this.BTNfiltrMoje});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(450, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // BTNnovy
            // 
            this.BTNnovy.Image = Resources.imgNovy;
            this.BTNnovy.ImageTransparentColor = Color.Magenta;
            this.BTNnovy.Name = "BTNnovy";
            this.BTNnovy.Size = new Size(55, 22);
            this.BTNnovy.Text = "Nový";
            this.BTNnovy.Click += new EventHandler(this.BTNnovy_Click);
            // 
            // BTNoprava
            // 
            this.BTNoprava.Image = Resources.imgEdit;
            this.BTNoprava.ImageTransparentColor = Color.Magenta;
            this.BTNoprava.Name = "BTNoprava";
            this.BTNoprava.Size = new Size(65, 22);
            this.BTNoprava.Text = "Oprava";
            this.BTNoprava.Click += new EventHandler(this.BTNoprava_Click);
            // 
            // BTNsmaz
            // 
            this.BTNsmaz.Image = Resources.imgSmaz;
            this.BTNsmaz.ImageTransparentColor = Color.Magenta;
            this.BTNsmaz.Name = "BTNsmaz";
            this.BTNsmaz.Size = new Size(55, 22);
            this.BTNsmaz.Text = "Smaž";
            this.BTNsmaz.Click += new EventHandler(this.BTNsmaz_Click);
            // 
            // BTNspustit
            // 
            this.BTNspustit.Image = Resources.imgPlayG;
            this.BTNspustit.ImageTransparentColor = Color.Magenta;
            this.BTNspustit.Name = "BTNspustit";
            this.BTNspustit.Size = new Size(63, 22);
            this.BTNspustit.Tag = "";
            this.BTNspustit.Text = "Spustit";
            this.BTNspustit.ToolTipText = "Spustit [F5]";
            this.BTNspustit.Click += new EventHandler(this.BTNspustit_Click);
            // 
            // BTNzmenaKategorie
            // 
            this.BTNzmenaKategorie.Image = Resources.imgChangeCat;
            this.BTNzmenaKategorie.ImageTransparentColor = Color.Magenta;
            this.BTNzmenaKategorie.Name = "BTNzmenaKategorie";
            this.BTNzmenaKategorie.Size = new Size(116, 22);
            this.BTNzmenaKategorie.Text = "Změna kategorie";
            this.BTNzmenaKategorie.Click += new EventHandler(this.BTNzmenaKategorie_Click);
            // 
            // BTNhledej
            // 
            this.BTNhledej.Image = Resources.imgHledani;
            this.BTNhledej.ImageTransparentColor = Color.Magenta;
            this.BTNhledej.Name = "BTNhledej";
            this.BTNhledej.Size = new Size(61, 22);
            this.BTNhledej.Text = "Hledej";
            this.BTNhledej.Click += new EventHandler(this.BTNhledej_Click);
            // 
            // BTNfiltrMoje
            // 
            this.BTNfiltrMoje.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.BTNfiltrMoje.Image = Resources.imgBULBOFF;
            this.BTNfiltrMoje.ImageTransparentColor = Color.Magenta;
            this.BTNfiltrMoje.Name = "BTNfiltrMoje";
            this.BTNfiltrMoje.Size = new Size(23, 22);
            this.BTNfiltrMoje.Text = "Zobrazit pouze moje kutily";
            this.BTNfiltrMoje.Click += new EventHandler(this.BTNfiltrMoje_Click);
            // 
            // zalozky
            // 
            this.zalozky.Dock = DockStyle.Top;
            this.zalozky.Location = new Point(0, 25);
            this.zalozky.Margin = new Padding(0);
            this.zalozky.Name = "zalozky";
            this.zalozky.SelectedIndex = 0;
            this.zalozky.Size = new Size(734, 20);
            this.zalozky.TabIndex = 3;
            this.zalozky.Selected += new TabControlEventHandler(this.zalozky_Selected);
            // 
            // splitContainer
            // 
            this.splitContainer.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(0, 45);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.hierarchie);
            this.splitContainer.Panel2.Controls.Add(this.grid);
            this.splitContainer.Size = new Size(734, 467);
            this.splitContainer.SplitterDistance = 198;
            this.splitContainer.TabIndex = 4;
            // 
            // hierarchie
            // 
            this.hierarchie.BorderStyle = BorderStyle.None;
            this.hierarchie.Dock = DockStyle.Fill;
            this.hierarchie.HideSelection = false;
            this.hierarchie.Location = new Point(0, 0);
            this.hierarchie.Name = "hierarchie";
            this.hierarchie.PathSeparator = "/";
            this.hierarchie.Size = new Size(196, 465);
            this.hierarchie.TabIndex = 0;
            this.hierarchie.AfterSelect += new TreeViewEventHandler(this.hierarchie_AfterSelect);
            // 
            // grid
            // 
            this.grid.Appearance.HorizontalLines = true;
            this.grid.Appearance.VerticalLines = true;
            this.grid.DataConnection.AllowNew = false;
            this.grid.Dock = DockStyle.Fill;
            this.grid.FocusSettings.Color = Color.FromArgb(10, 51, 153, 255);
            this.grid.FooterAppearance = new Dapfor.Net.Ui.Appearance(SystemColors.ControlText, Color.FromArgb(240, 240, 240), true, Color.FromArgb(220, 220, 220), GradientDirection.Vertical);
            nazevColumn.Id = "Nazev";
            nazevColumn.Name = "Název";
            nazevColumn.SummaryColor = SystemColors.ControlText;
            nazevColumn.Width = 60;
            majitelColumn.Id = "Majitel";
            majitelColumn.Name = "Kdo";
            majitelColumn.SummaryColor = SystemColors.ControlText;
            majitelColumn.Width = 60;
            vytvorenoColumn.Id = "Vytvoreno";
            vytvorenoColumn.Name = "Kdy";
            vytvorenoColumn.SummaryColor = SystemColors.ControlText;
            vytvorenoColumn.Width = 60;
            header1.Columns.Add(nazevColumn);
            header1.Columns.Add(majitelColumn);
            header1.Columns.Add(vytvorenoColumn);
            this.grid.Headers.Add(header1);
            this.grid.Hierarchy.ButtonBehaviour = ExpansionButtonBehaviour.HideAlways;
            this.grid.Hierarchy.EnableHierarchicalFields = false;
            this.grid.Hierarchy.EnableHierarchicalLines = false;
            this.grid.Location = new Point(0, 0);
            this.grid.Name = "grid";
            this.grid.RowSelector.Visible = true;
            this.grid.Selection.Color = Color.FromArgb(80, 51, 153, 255);
            this.grid.Selection.LassoSelectionEnabled = false;
            this.grid.Selection.MultipleEnabled = false;
            this.grid.Size = new Size(530, 465);
            this.grid.TabIndex = 0;
            this.grid.Text = "grid1";
            this.grid.DoubleClick += new EventHandler(this.grid_DoubleClick);
            // 
            // MachineGun
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(734, 512);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.zalozky);
            this.Controls.Add(this.toolStrip1);
            this.DoubleBuffered = true;
            this.MinimumSize = new Size(650, 400);
            this.Name = "MachineGun";
            this.Text = "Kutil";
            this.Shown += new EventHandler(this.MachineGun_Shown);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.zalozky, 0);
            this.Controls.SetChildIndex(this.splitContainer, 0);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

   }
}

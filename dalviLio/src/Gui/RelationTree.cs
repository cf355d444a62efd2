/*
 * Shows each Plocha as a tab, the selected tab's tables as a tree, and the selected table's items
 * in a grid. Loading runs on BackgroundWorker threads; controls are changed only through Invoke or
 * in RunWorkerCompleted, which runs on the UI thread. The chain starts at Shown: initFormData
 * builds the tabs, then calls zalozky_Selected, which calls PopulateTreeView, which selects the
 * first node, which raises treeView_AfterSelect to fill the grid. The Plocha in each tab's Tag and
 * the Tabulka in each node's Tag are shared state. The toolbar handlers edit those objects and
 * then re-enter part of that chain to refresh the view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using dalviLio.Internal.Model;
using dalviLio.Data;
using dalviLio.Properties;
using dalviLio.Gui.Private;

namespace dalviLio.Gui
{
	/// <summary>
	/// Description of RelationTree.
	/// </summary>
	public partial class RelationTree : dalviLio.Gui.Shared.BaseForm
	{
        /// <summary>
        /// Set only by the constructors that take a form; those constructors also make that form
        /// the MDI parent.
        /// </summary>
        Form parent;
        /// <summary>
        /// The Dispose override disposes this DAL together with the form, even when the caller
        /// passed it in. A caller must not use the DAL after the form is closed.
        /// </summary>
        DAL _dal;
        internal DAL DAL {
            get { return _dal; }
        }
        /// <summary>
        /// initFormData checks that both tables exist before it loads anything; if either is
        /// missing, the form reports message5 and closes.
        /// </summary>
        readonly string[] TABLES_NEEDED = new string[] { "ARZ_PLACE", "ARZ_TREE" };
        /// <summary>
        /// Assigned on the worker thread in initFormData, then read by the delegate that Invoke
        /// runs on the UI thread. Invoke blocks the worker until that delegate finishes, so the
        /// list is complete before it is read.
        /// </summary>
        List<Plocha> plochy;

        #region Konstruktory

        /// <summary>
        /// InitializeComponent must run before the renderer is assigned, because toolStrip1 is
        /// created there.
        /// </summary>
        public RelationTree(DAL dal)
		{
            // If this check throws, the constructor stops before any control is built.
            Internal.Security.Test(Assembly.GetCallingAssembly().GetName().Name); // Zde se ověřuje, odkud je voláno.

			InitializeComponent();

            this._dal = dal;

            // Uses the form icon from the project resources.
            Icon = Resources.norvatec32;

            // Způsob kreslení pásu lišty pro všechny ToolStrip
            this.toolStrip1.Renderer = new NorvatecToolStripRenderer();
        }

        /// <summary>
        /// Builds a new DAL from the given strings; that DAL then belongs to this form and is
        /// disposed with it.
        /// </summary>
        public RelationTree(string connectionString, string providerName)
            : this(new DAL(connectionString, providerName))
        {
        }

        /// <summary>
        /// Chains to the single-DAL constructor first, so the controls exist before the form
        /// becomes an MDI child of parent.
        /// </summary>
        public RelationTree(DAL dal, Form parent)
            : this(dal)
        {
            this.parent = parent;
            MdiParent = parent;
        }

        /// <summary>
        /// Same as the constructor above, but builds the DAL from a connection string and provider
        /// name.
        /// </summary>
        public RelationTree(string connectionString, string providerName, Form parent)
            : this(connectionString, providerName)
        {
            this.parent = parent;
            MdiParent = parent;
        }

        #endregion

        #region Funkce

        /// <summary>
        /// Rebuilds the tabs from the database behind a modal PleaseWait dialog. Errors are not
        /// thrown out of the worker; the exception is stored in args.Result instead. Any non-null
        /// Result therefore means failure, and the form shows the message and closes.
        /// </summary>
        void initFormData()
        {
            // Nejprve asynchronně načíst data a inicializovat pole plochy a odstranit existující záložky.

            BackgroundWorker bw = new BackgroundWorker();
            PleaseWait pw = new PleaseWait(Resources.pripojuji);

            bw.DoWork += (s, args) =>
            {
                MethodInvoker m = null;
                try {
                    // Ověř, zda jsou nějaké plochy k dispozici. Protože pokud ne, je tato databáze špatně připravena.
                    if (!DAL.HasTables(TABLES_NEEDED)) {
                        // Storing the exception as the result sends this case down the same
                        // report-and-close path as a caught exception.
                        args.Result = new InvalidOperationException(Resources.message5);
                        return;
                    }

                    // Najdi existující plochy
                    plochy = Plocha.FindAll(DAL);
                    // The delegate is built on the worker thread, but Invoke runs it on the UI
                    // thread, the only thread allowed to change TabPages.
                    m = () => {
                        // Odstranit existující záložky
                        zalozky.TabPages.Clear();
                        // Přidat nové záložky podle plochy
                        TabPage tp;
                        // One tab per Plocha, in list order, with the Plocha kept in Tag. For
                        // example, three Plocha objects give three tabs, and later handlers cast
                        // SelectedTab.Tag back to Plocha.
                        foreach (Plocha plocha in plochy) {
                            // Vytvoř novou plochu a přidej do připravených záložek
                            tp = new TabPage(plocha.Nazev);
                            tp.Tag = plocha;
                            zalozky.TabPages.Add(tp);
                        }
                    };
                    Invoke(m);
                } catch (Exception e) {
                    args.Result = e;
                }
            };
            // On failure this closes both the wait dialog and the form. On success it calls
            // zalozky_Selected with a null event argument; that handler reads only SelectedIndex,
            // so the tree is loaded for whichever tab is current.
            bw.RunWorkerCompleted += (s, args) =>
            {
                Cursor = Cursors.Default;
                if (args.Result != null) {
                    MessageBox.Show(
                        Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message,
                        Resources.chyba,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand
                    );
                    pw.Close();
                    Close();
                    return;
                }
                pw.Close();

                // Přenačti strom ploch
                this.zalozky_Selected(this, null);
            };
            // The completion handler runs through the UI message loop, which is pumped only once
            // ShowDialog starts. As a result, pw.Close cannot come before the dialog opens.
            Cursor = Cursors.WaitCursor;
            bw.RunWorkerAsync();
            try {
                // ShowDialog blocks until pw.Close runs in the completion handler. Any exception
                // it raises is discarded, so initFormData always returns normally.
                pw.ShowDialog(this);
            } catch (Exception) {}
        }

        /// <summary>
        /// Refills the tree with the root nodes cached in plocha.Tabulky. When refreshTree is true,
        /// the cache is first reloaded with RefreshTableTree; the detach handler passes true, tab
        /// switches pass false. A null plocha leaves the tree and grid untouched.
        /// </summary>
        void PopulateTreeView(Plocha plocha, bool refreshTree)
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += (s, args) =>
            {
                MethodInvoker m = null;
                try
                {
                    if (plocha != null) {

                        // Přenačíst danou plochu
                        if (refreshTree) plocha.RefreshTableTree();

                        // Vyčisti výstupní grid a strom
                        m = () => {
                            // This BeginUpdate is paired with the EndUpdate calls in both branches
                            // of the completion handler.
                            treeView.BeginUpdate();
                            treeView.Nodes.Clear();
                            // Clearing the rows here means an empty Plocha shows an empty grid,
                            // because no node gets selected to refill it.
                            Gpolozky.Rows.Clear();
                        };
                        Invoke(m);

                        // Projdi tabulky a postupně je přidej do konce.
                        foreach (TreeNode tn in plocha.Tabulky) {
                            m = () => {
                                // Each node is added through its own Invoke, so the tree is filled
                                // on the UI thread while the worker walks the list; BeginUpdate
                                // above holds off repainting until EndUpdate runs on completion.
                                // Mono raises Selected when the first tab is added, so two fills
                                // can run at once; a node already placed is not added twice.
                                if (tn.TreeView == null) treeView.Nodes.Add(tn);
                            };
                            Invoke(m);
                        }

                    }
                }
                catch (Exception e) { args.Result = e; }
            };
            // Runs on the UI thread after every node has been added.
            bw.RunWorkerCompleted += (s, args) =>
            {
                StatusMarquee = false;
                if (args.Result != null) {
                    MessageBox.Show(
                        Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message,
                        Resources.chyba,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand
                    );
                    // The tree repaints again after a failed fill too.
                    treeView.EndUpdate();
                    return;
                }
                // ExpandAll runs before EndUpdate, so the whole expanded tree is painted once.
                treeView.ExpandAll();
                treeView.EndUpdate();
                // Selecting the first root raises treeView_AfterSelect, which loads that table's
                // items into the grid.
                if (treeView.Nodes.Count > 0) treeView.SelectedNode = treeView.Nodes[0];
            };
            // Set while the worker runs and cleared first in the completion handler, whether or
            // not the fill failed.
            StatusMarquee = true;
            bw.RunWorkerAsync();
        }

        #endregion

        #region Proploužení událostí formuláře

        /// <summary>
        /// Shown is raised after the form is first displayed, so the wait dialog opens over a
        /// visible owner.
        /// </summary>
        void RelationTree_Shown(object sender, EventArgs e)
		{
            initFormData();
        }

        /// <summary>
        /// Uses neither sender nor e, which is why other methods call it with nulls to reload the
        /// current tab's tree from its cache. With no tabs, it does nothing.
        /// </summary>
        void zalozky_Selected(object sender, TabControlEventArgs e)
        {
            if (zalozky.TabPages.Count > 0) {
                Plocha plocha = (Plocha)zalozky.TabPages[zalozky.SelectedIndex].Tag;
                PopulateTreeView(plocha, false);
            }
        }

        /// <summary>
        /// Also called directly with nulls to reload the grid for the selected node, so a node must
        /// be selected when it is called.
        /// </summary>
        void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            BackgroundWorker bw = new BackgroundWorker();
            // The table is read here on the UI thread, before the worker starts. A selection
            // change during loading therefore does not change which table is loaded.
            Tabulka tabulka = ((Tabulka)treeView.SelectedNode.Tag);

            bw.DoWork += (s, args) =>
            {
                try {
                    // The result is either the item list or an exception, and the completion
                    // handler tells them apart with an is check.
                    args.Result = tabulka.Polozky;
                }
                catch (Exception ex) { args.Result = ex; }
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                StatusMarquee = false;
                if (args.Result != null && args.Result is Exception) {
                    MessageBox.Show(
                        Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message,
                        Resources.chyba,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand
                    );
                    // An error while loading items closes the whole form, not just the grid.
                    Close();
                    return;
                }
                // Zde mi nefunguje aktualizace zobrazovaného gridu v poli Gpolozky. Proto se tam stále
                // zobrazovaly starší data. Nakonec mi pomohlo vynulování celého datasource a následné opětovné dosazení.
                // Zdá se, že se Dapfor data nedokáže aktualizovat, pokud udělám aktuální datasource stejný s novým datasource.
                // co zde vyřešilo vše, je následné zrušení selection. A to vyřešeno na http://www.dapfor.net/forum/messages/63ca3a49b.xhtml?thread=tf5991e
                Gpolozky.DataSource = null;
                Gpolozky.Selection.Clear();
                Gpolozky.Rows.Clear();
                Gpolozky.DataSource = (List<Polozka>)args.Result;
                // Column widths are fitted to the new rows, then the first column is sorted
                // ascending and the header is locked against user configuration.
                Gpolozky.Headers[0].AdjustColumns(true, false);
                Gpolozky.Headers[0].Columns[0].SortDirection = Dapfor.Net.Ui.SortDirection.Ascending;
                Gpolozky.Headers[0].Configurable = false;
                // Selecting the first row gives the item buttons a selection to act on.
                if (Gpolozky.Rows.Count > 0) Gpolozky.Rows[0].Selected = true;
            };
            StatusMarquee = true;
            bw.RunWorkerAsync();
        }

        #endregion

        #region Proploužení událostí toolboxu

        /// <summary>
        /// FormNovaPlocha returns the new Plocha in its Tag. Selecting the new tab raises Selected,
        /// which loads its tree.
        /// </summary>
        void btnPlochaNova_Click(object sender, EventArgs e)
        {
            FormNovaPlocha fns = new FormNovaPlocha(this);
            if (fns.ShowDialog() == DialogResult.OK) {
                Plocha plocha = (Plocha)fns.Tag;
                if (plocha != null) {
                    // Vytvoř novou plochu a přidej do připravených záložek
                    TabPage tp = new TabPage(plocha.Nazev);
                    tp.Tag = plocha;
                    zalozky.TabPages.Add(tp);
                    zalozky.SelectedTab = tp;
                }
            }
            fns.Close();
        }

        /// <summary>
        /// A Plocha can be deleted only when it has no root tables. Any answer other than No
        /// removes it from the database and removes its tab.
        /// </summary>
        void btnPlochaSmaz_Click(object sender, EventArgs e)
        {
            // Musí být vybraná nějaká záložka
            if (zalozky.SelectedIndex >= 0) {
                Plocha plocha = (Plocha)zalozky.SelectedTab.Tag;
                // Tabulky holds the root tree nodes, so a count of zero means no tables are
                // attached.
                if (plocha.Tabulky.Count == 0) {
                    if (MessageBox.Show(
                        Resources.message4 + plocha.Nazev, 
                        Resources.potvrzeni, 
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Question, 
                        MessageBoxDefaultButton.Button1
                    ) != DialogResult.No) 
                    {
                        plocha.Delete();
                        zalozky.TabPages.Remove(zalozky.SelectedTab);
                    }
                }
                else {
                    MessageBox.Show(
                        Resources.message3,
                        Resources.chyba,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1
                    );
                }
            }
        }

        /// <summary>
        /// Reuses the dialog from btnPlochaNova_Click, this time given the current Plocha to edit;
        /// the dialog result is ignored.
        /// </summary>
        void btnPlochaOprav_Click(object sender, EventArgs e)
        {
            if (zalozky.SelectedIndex >= 0) {
                Plocha plocha = (Plocha)zalozky.SelectedTab.Tag;
                FormNovaPlocha fnp = new FormNovaPlocha(this, plocha);
                fnp.ShowDialog();
                fnp.Close();
            }
        }

        /// <summary>
        /// Builds the text on a worker thread, then shows it in a new TextWindow. That window is a
        /// sibling MDI child under this form's parent, and its title ends with the Plocha name.
        /// </summary>
        void btnPlochaVystup_Click(object sender, EventArgs e)
        {
            // Musí být vybraná nějaká záložka
            if (zalozky.SelectedIndex >= 0)
            {
                Plocha plocha = (Plocha)zalozky.SelectedTab.Tag;
                TextWindow tw = new TextWindow();
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += (s, args) =>
                {
                    try {
                        args.Result = plocha.ToText();
                    } catch (Exception ex) { args.Result = ex; }
                };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    StatusMarquee = false;
                    if (args.Result != null && args.Result is Exception) {
                        MessageBox.Show(
                            Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message,
                            Resources.chyba,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand
                        );
                        return;
                    }
                    tw.TextContent = plocha.ToText();
                    tw.Text += " " + plocha.Nazev;
                    tw.MdiParent = this.MdiParent;
                    tw.Show();
                };
                StatusMarquee = true;
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Acts only on a single selected row; the designer also turns off multiple selection. An
        /// empty description is refused by the dialog. After saving, the grid is reloaded from the
        /// selected node.
        /// </summary>
        void btnPolozkaVlastnosti_Click(object sender, EventArgs e)
        {
            if (Gpolozky.Selection.Count == 1) {
                Polozka polozka = (Polozka)Gpolozky.Selection[0].DataObject;
                TextBoxWindow tbw = new TextBoxWindow();
                tbw.WindowText = "Vlastnosti položky";
                tbw.Instructions = "Zadejte popis položky " + polozka.Jmeno;
                tbw.TextInput = polozka.Popis;
                tbw.AllowEmpty = false;
                if (tbw.ShowDialog() == DialogResult.OK) {
                    polozka.Popis = tbw.TextInput;
                    polozka.Save(DAL);
                    treeView_AfterSelect(null, null);
                }
                tbw.Close();
            }

        }

        /// <summary>
        /// The new description replaces both Tabulka.Popis and the node text. After saving, the
        /// current tab's tree is refilled from its cache, without reloading it from the database.
        /// </summary>
        void btnTabulkaVlastnostiTabulky_Click(object sender, EventArgs e)
        {
            if (treeView.SelectedNode != null) {
                Tabulka tabulka = (Tabulka)treeView.SelectedNode.Tag;
                TextBoxWindow tbw = new TextBoxWindow();
                tbw.WindowText = "Vlastnosti tabulky";
                tbw.Instructions = "Zadejte popis tabulky " + tabulka.Alias;
                tbw.TextInput = tabulka.Popis;
                tbw.AllowEmpty = false;
                if (tbw.ShowDialog() == DialogResult.OK) {
                    tabulka.Popis = tbw.TextInput;
                    treeView.SelectedNode.Text = tbw.TextInput;
                    tabulka.Save(DAL);
                    zalozky_Selected(null, null);
                }
                tbw.Close();
            }

        }

        /// <summary>
        /// Deletes the Polozka behind each selected row. It then rebinds the same DataSource
        /// object, using the same reset sequence as treeView_AfterSelect, so that the grid redraws.
        /// </summary>
        void btnPolozkaSmaz_Click(object sender, EventArgs e)
        {
            if (Gpolozky.Selection.Count > 0)
            {
                if (MessageBox.Show(
                    Resources.message6,
                    Resources.potvrzeni,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1
                ) != DialogResult.No) 
                {
                    // Jednotlivé položky
                    foreach (Dapfor.Net.Ui.Row gpr in Gpolozky.Selection) {
                        Polozka polozka = (Polozka)gpr.DataObject;
                        polozka.Delete();
                    }
                    // Aktualizuj grid
                    object o = Gpolozky.DataSource;
                    Gpolozky.DataSource = null;
                    Gpolozky.Selection.Clear();
                    Gpolozky.Rows.Clear();
                    Gpolozky.DataSource = o;
                }
            }
        }

        /// <summary>
        /// Only a table with no child tables can be detached. After the delete, the tree is
        /// reloaded with refreshTree true, so the removed node does not come back from the cache.
        /// </summary>
        void btnTabulkaOdpoj_Click(object sender, EventArgs e)
        {
            if (treeView.SelectedNode != null)
            {
                Tabulka tabulka = (Tabulka)treeView.SelectedNode.Tag;
                if (tabulka.Deti.Count == 0)
                {
                    if (MessageBox.Show(
                        Resources.message7 + tabulka.Popis, 
                        Resources.potvrzeni, 
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Question, 
                        MessageBoxDefaultButton.Button1
                    ) != DialogResult.No) 
                    {
                        tabulka.Delete();
                        PopulateTreeView(tabulka.Plocha, true);
                    }
                }
                else
                {
                    MessageBox.Show(
                        Resources.message8,
                        Resources.chyba,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1
                    );
                }
            }
        }

        /// <summary>
        /// Attaches a table under the selected node's table, or as a root table when nothing is
        /// selected. Saving and loading the items run on a worker thread, and the new node is
        /// inserted only after both succeed.
        /// </summary>
        void btnTabulkaPripoj_Click(object sender, EventArgs e)
        {
            // Musí být vybraná nějaká záložka (abychom věděli, jestli máme přidat plochu)
            if (zalozky.SelectedIndex >= 0)
            {
                Plocha plocha = (Plocha)zalozky.SelectedTab.Tag;
                Tabulka tabulkaRodic = null;
                // Pokud je vybrána nějaká tabulka (abychom věděli, jestli máme přidat rodiče)
                TreeNode uzelRodic = treeView.SelectedNode;
                if (uzelRodic != null) tabulkaRodic = (Tabulka)uzelRodic.Tag;
                FormPripojTabulku fpt = new FormPripojTabulku(DAL, plocha, tabulkaRodic);
                if (fpt.ShowDialog() == DialogResult.OK) {
                    // Do databáze je tabulka uložena na pozadí
                    Tabulka newTabulka = fpt.Tabulka;
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.DoWork += (s, args) =>
                    {
                        try {
                            // Nová tabulka je uložena
                            newTabulka.Save(DAL);
                            // Aktualizovat seznam položek pro aktuální tabulku
                            newTabulka.ObnovPolozky();
                        } catch (Exception ex) { args.Result = ex; }
                    };
                    bw.RunWorkerCompleted += (s, args) =>
                    {
                        StatusMarquee = false;
                        if (args.Result != null) {
                            MessageBox.Show(
                                Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message,
                                Resources.chyba,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand
                            );
                            return;
                        }
                        // Nová tabulka je přidána do stromu
                        TreeNode nnode = newTabulka.GetTablesHierarchy();
                        // The node goes under the parent that was selected when the table was
                        // attached, as it is stored, whatever is selected now.
                        if (uzelRodic == null) {
                            // Pro aktuální plochu (celou) na první uzel
                            plocha.Tabulky.Add(nnode);
                            treeView.Nodes.Add(nnode);
                        }
                        else {
                            // Nebo k rodiči
                            uzelRodic.Nodes.Add(nnode);
                        }
                        // Nová tabulka je vybraná
                        treeView.SelectedNode = nnode;
                        // Úspěšně na závěr formulář zavřít
                        fpt.Close();
                        // Aktualizuj strom
                        // Toto je nutné, aby se posledně přidaný uzel projevil ve stromu.
                        treeView.Refresh();
                    };
                    StatusMarquee = true;
                    bw.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Only an explicit Yes continues. After the worker reloads the items, the grid is
        /// refreshed for the selected node.
        /// </summary>
        void btnTabulkaObnovSeznamPolozek_Click(object sender, EventArgs e) {
            if (treeView.SelectedNode != null) {
                if (MessageBox.Show(
                    "Opravdu chcete obnovit seznam položek? Vaše úpravy v názvech budou ztraceny.",
                    Resources.potvrzeni,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1
                    ) != DialogResult.Yes) return;
                // Aktualizovat seznam položek pro aktuální tabulku
                Tabulka newTabulka = (Tabulka)treeView.SelectedNode.Tag;
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += (s, args) => {
                    try
                    {
                        newTabulka.ObnovPolozky();
                    }
                    catch (Exception ex) { args.Result = ex; }
                    };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    StatusMarquee = false;
                    if (args.Result != null) {
                        MessageBox.Show(
                            Resources.nastala_chyba + Environment.NewLine + ((Exception)args.Result).Message,
                            Resources.chyba,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand
                        );
                        return;
                    }
                    treeView_AfterSelect(null, null);
                };
                StatusMarquee = true;
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Opens the connection dialog for the selected table modally; neither the tree nor the
        /// grid is refreshed afterwards.
        /// </summary>
        void btnTabulkaNapojeniTabulky_Click(object sender, EventArgs e)
        {
            if (treeView.SelectedNode != null)
            {
                Tabulka tabulka = (Tabulka)treeView.SelectedNode.Tag;
                FormNapojeniTabulky fnp = new FormNapojeniTabulky(tabulka, DAL);
                fnp.ShowDialog();
                fnp.Close();
            }
        }

        #endregion
    }
}

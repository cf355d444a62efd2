using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Windows.Forms;
using dorneTix.Properties;

namespace dorneTix
{
    /// <summary>
    /// The main window: opens a database, shows its trees, or the treatments that the filter
    /// selects, in the FilterGrid, and the record of the selected tree beside it; its menu opens
    /// the other windows.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Code lists read once per database (and again after they were edited).
        /// </summary>
        static readonly string[] preloaded = { "C_NAL_ZAS", "C_TECHNOL", "C_ZHUTNENI", "C_ASFALT", "C_KORENOVA_MISA", "C_FYZ_STA", "C_FYZ_STAA", "C_TAXONY", "S_LABELS" };

        const string treeColumns = "SELECT s.ID, s.STROM_ID, s.SKUPINA, s.CISLO, s.RFID, s.TAXON, s.HODNOCENO, s.VYSKA, s.PRUMER1, s.GPS_A, s.GPS_B,"
            + " s.MESTO_ID, s.KU_ID, s.TYP_ID, s.PLOCHA_ID, m.MESTO, k.KU, t.POPIS as TYP, p.PLOCHA";
        const string treatmentColumns = ", o.OSETRENI_ID, o.NALEHAVOST, o.TECHNOLOGIE, o.OSETRENI_ZADANO, o.VYRAZENO_OSETRENI";
        const string places = " FROM T_MESTO m, T_KU k, T_TYP t, T_PLOCHA p, T_STROM s";
        const string placeJoin = " WHERE s.MESTO_ID=m.MESTO_ID AND s.KU_ID=k.KU_ID AND s.TYP_ID=t.TYP_ID AND s.PLOCHA_ID=p.PLOCHA_ID"
            + " AND ((s.SMAZAT <> N'X' AND s.SMAZAT <> N'Y') OR s.SMAZAT IS NULL)";
        const string order = " ORDER BY s.MESTO_ID, s.KU_ID, s.TYP_ID, s.PLOCHA_ID, s.CISLO";

        /// <summary>
        /// The record of the selected tree; Glosary also reads its rating texts.
        /// </summary>
        public Tree tree;
        private Group group;

        private readonly Dictionary<string, DataSet> lookupTables = new Dictionary<string, DataSet>();
        private FilterForm filterForm;
        private LookuptablesSettings lookupWnd;
        private WOmanagerForm woManager;
        private string shownStromId;

        // The query the grid shows now, run again by Reload.
        private string lastSql;
        private object[] lastValues;
        private bool lastTreatment;

        public Form1()
        {
            InitializeComponent();

            tree = new Tree();
            tree.Dock = DockStyle.Fill;
            tree.Visible = false;
            splitContainer1.Panel2.Controls.Add(tree);
            group = new Group();
            group.Dock = DockStyle.Fill;
            group.Visible = false;
            splitContainer1.Panel2.Controls.Add(group);

            EnableDbMenus(false);
        }

        /// <summary>
        /// Rows the grid shows now (trees, or treatments with their trees); null before a database
        /// is open.
        /// </summary>
        public DataSet GridData { get; private set; }

        private void EnableDbMenus(bool enabled)
        {
            filterMenu.Enabled = enabled;
            allTreesMenu.Enabled = enabled;
            mapMenu.Enabled = enabled;
            workOrdersMenu.Enabled = enabled;
            lookupTablesMenu.Enabled = enabled && lookupWnd == null;
        }

        /// <summary>
        /// Opens the database file: sets DbHandler's connection, reads the code lists and shows
        /// all trees. False when the file cannot be opened (DbHandler shows why).
        /// </summary>
        public bool OpenDatabase(string path)
        {
            DbHandler.ConnString = "Data Source=" + path;
            if (!DbHandler.Test())
            {
                EnableDbMenus(false);
                return false;
            }
            loadLookupTables();
            EnableDbMenus(true);
            ShowAllTrees();
            return true;
        }

        /// <summary>
        /// Reads the code lists again, e.g. after they were edited.
        /// </summary>
        public void loadLookupTables()
        {
            lock (lookupTables)
                lookupTables.Clear();
            foreach (string name in preloaded)
                getLookupTable(name);
            if (filterForm != null) filterForm.Load();
        }

        /// <summary>
        /// A code list (all columns of the table name, among them CODE and CAPTION); an empty
        /// DataSet when no database is open.
        /// </summary>
        public DataSet getLookupTable(string name)
        {
            lock (lookupTables)
            {
                DataSet ds;
                if (lookupTables.TryGetValue(name, out ds)) return ds;
                if (DbHandler.ConnString == null) return new DataSet();
                ds = DbHandler.RunQuery("SELECT * FROM " + name);
                if (ds.Tables.Count == 1) ds.Tables[0].TableName = name;
                lookupTables[name] = ds;
                return ds;
            }
        }

        /// <summary>
        /// Text of a tree work code (C_TECHNOL.CAPTION, else its SHORT_TEXT); empty when unknown.
        /// </summary>
        public string getTreeWorkDesc(string code)
        {
            DataSet lk = getLookupTable("C_TECHNOL");
            if (lk.Tables.Count != 1) return "";
            foreach (DataRow r in lk.Tables[0].Rows)
            {
                if (r["CODE"].ToString().Equals(code))
                {
                    string text = r["CAPTION"].ToString();
                    return text.Length > 0 ? text : r["SHORT_TEXT"].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Label of the stem measure in the reports.
        /// </summary>
        public object GetStemDiamLabel()
        {
            return Resources.stemDiam;
        }

        /// <summary>
        /// The rows of ds with the first of each value of column only.
        /// </summary>
        public DataSet Distinct(DataSet ds, string column)
        {
            if (ds == null || ds.Tables.Count == 0) return ds;
            DataSet ret = new DataSet(ds.DataSetName);
            DataTable src = ds.Tables[0];
            DataTable dst = src.Clone();
            HashSet<string> seen = new HashSet<string>();
            foreach (DataRow r in src.Rows)
                if (seen.Add(r[column].ToString())) dst.ImportRow(r);
            ret.Tables.Add(dst);
            return ret;
        }

        /// <summary>
        /// Shows every tree of the database.
        /// </summary>
        public void ShowAllTrees()
        {
            ShowQuery(treeColumns + places + placeJoin + order, new object[0], false);
        }

        /// <summary>
        /// Shows the treatments (with their trees) that the filter's choices select: priorities
        /// (NALEHAVOST) and tree works (TECHNOLOGIE) checked, both required (and) or either
        /// (or); only those in no work order; all, only due (not done) or only done ones.
        /// </summary>
        public void ApplyFilter(FilterForm f)
        {
            List<object> values = new List<object>();
            string sql = treeColumns + treatmentColumns + places + ", T_OSETRENI o" + placeJoin + " AND o.STROM_ID=s.STROM_ID";

            string prio = InList("o.NALEHAVOST", f.Priority, values);
            string work = InList("o.TECHNOLOGIE", f.TreeWork, values);
            if (prio != null && work != null)
                sql += " AND (" + prio + (f.And ? " AND " : " OR ") + work + ")";
            else if (prio != null || work != null)
                sql += " AND " + (prio ?? work);

            if (f.NotWO)
                sql += " AND o.OSETRENI_ID NOT IN (SELECT OSETRENI_ID FROM T_WO_PRACE)";
            if (f.Done == FilterForm.DoneTreatmentOptions.Due)
                sql += " AND o.VYRAZENO_OSETRENI IS NULL";
            else if (f.Done == FilterForm.DoneTreatmentOptions.Done)
                sql += " AND o.VYRAZENO_OSETRENI IS NOT NULL";

            ShowQuery(sql + order, values.ToArray(), true);
        }

        /// <summary>
        /// "column IN (@pN, ...)" for the checked codes (the "all" item is only a switch of the
        /// list); null when none is checked.
        /// </summary>
        private static string InList(string column, CheckedListBox.CheckedItemCollection items, List<object> values)
        {
            List<string> names = new List<string>();
            foreach (ListBoxItem item in items)
            {
                if (item.Val.Equals("all")) continue;
                names.Add("@p" + values.Count);
                values.Add(item.Val);
            }
            return names.Count == 0 ? null : column + " IN (" + string.Join(", ", names) + ")";
        }

        private void ShowQuery(string sql, object[] values, bool treatment)
        {
            lastSql = sql;
            lastValues = values;
            lastTreatment = treatment;

            DataTable t = Query(sql, values);
            if (t == null) return;
            DataSet ds = new DataSet();
            ds.Tables.Add(t);
            GridData = ds;
            shownStromId = null;
            tree.Visible = false;
            group.Visible = false;
            filterGrid.LoadData(ds, treatment);
            statusLabel.Text = DbHandler.ConnString.Substring("Data Source=".Length) + "  |  " + t.Rows.Count;
        }

        /// <summary>
        /// Runs the shown query again (after work orders or tree positions changed) and keeps the
        /// selected tree selected.
        /// </summary>
        public void Reload()
        {
            if (lastSql == null) return;
            DataRow sel = filterGrid.SelectedRow;
            string id = sel == null ? null : sel["ID"].ToString();
            ShowQuery(lastSql, lastValues, lastTreatment);
            if (id != null) SelectTree(id);
        }

        /// <summary>
        /// Selects the tree with this T_STROM.ID in the grid.
        /// </summary>
        public void SelectTree(string id)
        {
            if (GridData != null && GridData.Tables[0].Rows.Count > 0) filterGrid.SelectRow(id);
        }

        /// <summary>
        /// Told by the code-list window that it closed; a new one may be opened.
        /// </summary>
        public void LookSetWndClosed()
        {
            lookupWnd = null;
            lookupTablesMenu.Enabled = DbHandler.ConnString != null;
        }

        /// <summary>
        /// Opens (or reuses) the photo browser for a tree.
        /// </summary>
        public void ShowPhotos(string stromId, string rfid)
        {
            if (Program.photoBrowser == null) Program.photoBrowser = new PhotoBrowser();
            Program.photoBrowser.Load(stromId, rfid);
            Program.photoBrowser.Show();
        }

        /// <summary>
        /// Shows all trees on the map with this one in red.
        /// </summary>
        public void ShowTreeOnMap(string stromId)
        {
            try { MapTree(stromId); }
            catch (Exception ex) { ShowRefusal(ex); }
        }

        private DataSet AllTrees()
        {
            DataTable all = Query(treeColumns + places + placeJoin + order);
            if (all == null) return null;
            DataSet ds = new DataSet();
            ds.Tables.Add(all);
            return ds;
        }

        private void MapTree(string stromId)
        {
            DataSet all = AllTrees();
            if (all == null) return;
            Program.MapForm.Show();
            Program.MapForm.LoadTrees(all, stromId);
        }

        /// <summary>
        /// The map of all trees; those the grid shows (when filtered) in red.
        /// </summary>
        private void OpenMap()
        {
            DataSet all = AllTrees();
            if (all == null) return;
            Program.MapForm.Show();
            if (lastTreatment && GridData != null)
                Program.MapForm.LoadTrees(GridData, all);
            else
                Program.MapForm.LoadTrees(all);
        }

        /// <summary>
        /// The work-order manager, modeless; treatments are dragged into it from the grid.
        /// </summary>
        private void OpenWorkOrders()
        {
            if (woManager == null || woManager.IsDisposed) woManager = new WOmanagerForm();
            woManager.Show();
            woManager.Activate();
        }

        /// <summary>
        /// Downloads the demo database with its photos and opens it.
        /// </summary>
        private void OpenDemodata()
        {
            using (DemodataForm f = new DemodataForm())
            {
                if (f.ShowDialog(this) == DialogResult.OK && f.ToOpen != null && OpenDatabase(f.ToOpen))
                    Program.photoDir = f.Photos;
            }
        }

        /// <summary>
        /// A window that could not be opened (for example refused by the licence check of
        /// dalviLio) is reported, the main window stays.
        /// </summary>
        private void ShowRefusal(Exception ex)
        {
            MessageBox.Show(this, ex.Message, Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Runs a SELECT through DbHandler with the values as parameters @p0, @p1, ...; null
        /// (after DbHandler's error box) when it fails or no database is open. The rows are
        /// copied as a data adapter fills them: DataTable.Load would take the tables' keys,
        /// which the rows of a join break.
        /// </summary>
        internal static DataTable Query(string sql, params object[] values)
        {
            SqlCeCommand cmd = new SqlCeCommand(sql);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            SqlCeDataReader r = DbHandler.Query(cmd);
            DataTable t = null;
            if (r != null)
            {
                t = new DataTable();
                for (int i = 0; i < r.FieldCount; i++)
                    t.Columns.Add(r.GetName(i), r.GetFieldType(i));
                while (r.Read())
                    t.Rows.Add(Enumerable.Range(0, r.FieldCount).Select(r.GetValue).ToArray());
            }
            // DbHandler leaves its connection open for the reader.
            if (cmd.Connection != null) cmd.Connection.Close();
            return t;
        }

        private void filterGrid_SelectedRowChanged(object sender, EventArgs e)
        {
            DataRow r = filterGrid.SelectedRow;
            string id = r == null ? null : r["STROM_ID"].ToString();
            if (id == shownStromId) return;
            shownStromId = id;
            if (r == null)
            {
                tree.Visible = false;
                group.Visible = false;
            }
            else if ("X".Equals(r["SKUPINA"].ToString()))
            {
                tree.Visible = false;
                group.Visible = group.LoadData(id);
            }
            else
            {
                group.Visible = false;
                tree.Visible = tree.LoadData(id);
            }
        }

        private void openDbMenu_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog d = new OpenFileDialog())
            {
                d.Filter = "SQL Server Compact (*.sdf)|*.sdf|*.*|*.*";
                if (d.ShowDialog(this) == DialogResult.OK)
                    OpenDatabase(d.FileName);
            }
        }

        private void demoDataMenu_Click(object sender, EventArgs e)
        {
            try { OpenDemodata(); }
            catch (Exception ex) { ShowRefusal(ex); }
        }

        private void photoDirMenu_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog d = new FolderBrowserDialog())
            {
                if (Program.photoDir != null) d.SelectedPath = Program.photoDir;
                if (d.ShowDialog(this) == DialogResult.OK)
                    Program.photoDir = d.SelectedPath;
            }
        }

        private void exitMenu_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void filterMenu_Click(object sender, EventArgs e)
        {
            if (filterForm == null) filterForm = new FilterForm();
            if (filterForm.ShowDialog(this) == DialogResult.OK)
                ApplyFilter(filterForm);
        }

        private void allTreesMenu_Click(object sender, EventArgs e)
        {
            ShowAllTrees();
        }

        private void mapMenu_Click(object sender, EventArgs e)
        {
            try { OpenMap(); }
            catch (Exception ex) { ShowRefusal(ex); }
        }

        private void workOrdersMenu_Click(object sender, EventArgs e)
        {
            try { OpenWorkOrders(); }
            catch (Exception ex) { ShowRefusal(ex); }
        }

        private void lookupTablesMenu_Click(object sender, EventArgs e)
        {
            lookupWnd = new LookuptablesSettings(this);
            lookupTablesMenu.Enabled = false;
            lookupWnd.Show(this);
        }
    }
}

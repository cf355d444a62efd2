/*
 * Shows the rows of the first table of a tree DataSet in a Dapfor grid and reports which rows the
 * user has selected. The constructor sets localized column captions and forwards the grid's
 * selection changes as SelectedRowChanged. LoadData must run before SelectRow or a double-click,
 * since both read the stored trees field. Selected rows are turned back into table rows through
 * their DataRowView, and a double-click opens a TreeDetail window for the row clicked.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Dapfor.Net.Formats;
using Dapfor.Net.Ui;
using dalviLio.General;
using dorneTix.Properties;
using dorneTix.classes;
using System.Collections;
using System;
using System.Drawing;

namespace dorneTix
{
	public partial class FilterGrid : UserControl
	{
	    public FilterGrid()
		{
			InitializeComponent();
			// The header built in InitializeComponent is the only one, and every later column
			// lookup by Id goes through this field.
			header = grid.Headers[0];
            header["MESTO"].Name = Resources.project;
            header["KU"].Name = Resources.ward;
            header["TYP"].Name = Resources.type;
            header["PLOCHA"].Name = Resources.green_area;
            header["CISLO"].Name = Resources.number;
            header["RFID"].Name = Resources.arboTag;
            header["TAXON"].Name = Resources.tree_species;
            header["VYSKA"].Name = Resources.height;
            header["PRUMER1"].Name = Resources.diam1;
            header["TECHNOLOGIE"].Name = Resources.treework;
            // Both columns get the same caption. TECHNOLOGIE_W holds the description that LoadData
            // computes from TECHNOLOGIE.
            header["TECHNOLOGIE_W"].Name = Resources.treework;
            header["NALEHAVOST"].Name = Resources.priority;
            header["HODNOCENO"].Name = Resources.inspected;
            header["OSETRENI_ZADANO"].Name = Resources.orderDate;
            header["VYRAZENO_OSETRENI"].Name = Resources.doneDate;

            // The "d" format shows these dates in short date form.
            header["OSETRENI_ZADANO"].Format = new Dapfor.Net.Formats.StringFormat("d");
            header["VYRAZENO_OSETRENI"].Format = new Dapfor.Net.Formats.StringFormat("d");
            DapforHelper.SetGridCopy(grid);
            // The event is raised with this control as the sender, not the grid. It is skipped
            // when nobody is subscribed.
            grid.SelectionChanged += (s, e) => { if (SelectedRowChanged != null) SelectedRowChanged(this, EventArgs.Empty); };
		}

        /// <summary>
        /// Raised when the selection changes; SelectedRow gives the row now selected.
        /// </summary>
        public event EventHandler SelectedRowChanged;

        /// <summary>
        /// Data row behind the first selected grid row, or null.
        /// </summary>
        public DataRow SelectedRow
        {
            // The first selected row whose data object is a DataRowView wins, and rows without one
            // are skipped. An empty selection gives null.
            get
            {
                foreach (Row r in grid.Selection)
                {
                    DataRowView dr = r.DataObject as DataRowView;
                    if (dr != null) return dr.Row;
                }
                return null;
            }
        }

        public bool DragEnabled
        {
            get { return grid.DragAndDrop.Enabled; }
            set { grid.DragAndDrop.Enabled = value; }
        }

	    /// <summary>
	    /// The treatment columns and HODNOCENO are always set opposite to each other, so exactly
	    /// one of the two views is visible.
	    /// </summary>
	    public void ShowTreatmentColumns(bool state)
	    {
            if (state)
            {
                header["TECHNOLOGIE"].Visible = true;
                header["TECHNOLOGIE_W"].Visible = true;
                header["NALEHAVOST"].Visible = true;
                header["OSETRENI_ZADANO"].Visible = true;
                header["VYRAZENO_OSETRENI"].Visible = true;
                header["HODNOCENO"].Visible = false;
            }
            else
            {
                header["TECHNOLOGIE"].Visible = false;
                header["TECHNOLOGIE_W"].Visible = false;
                header["NALEHAVOST"].Visible = false;
                header["OSETRENI_ZADANO"].Visible = false;
                header["VYRAZENO_OSETRENI"].Visible = false;
                header["HODNOCENO"].Visible = true;
            }
	    }

	    /// <summary>
	    /// The columns are switched and the grid is cleared before binding. When the first table is
	    /// empty, DataSource is not assigned and the grid stays empty.
	    /// </summary>
	    public void LoadData(DataSet trees, bool showTreatment)
	    {
            ShowTreatmentColumns(showTreatment);
            this.trees = trees;
            inList = new ArrayList();
            grid.Rows.Clear();
			if (trees.Tables[0].Rows.Count > 0)
			{
                if (showTreatment)
                {
                    // The description column is added to the caller's own table and filled for
                    // every row before binding, so the grid can show it.
                    trees.Tables[0].Columns.Add("TECHNOLOGIE_W");
                    foreach (DataRow rr in trees.Tables[0].Rows)
                    {
                        rr["TECHNOLOGIE_W"]=Program.MainForm.getTreeWorkDesc(rr["TECHNOLOGIE"].ToString());
                    }
                }
                grid.DataSource = trees.Tables[0];
                header.AdjustColumns(true, true);
			}
            // The selection is cleared last so that no row comes up preselected after loading.
            grid.Selection.Clear();
        }

        private void grid_DoubleClick(object sender, EventArgs e)
        {
            // DoubleClick carries no position, so the row is found from the cursor. A double-click
            // outside a row gives null and is ignored, as is one on a group row, which has no
            // table row behind it.
            Point p = grid.PointToClient(Cursor.Position);
            Row r = grid.HitTests.RowTest(p);
            if (r != null && !r.IsGroup)
            {
                // DataSourceIndex points into trees.Tables[0] because that table is the grid's
                // data source. The window gets the row's STROM_ID and SKUPINA.
                TreeDetail t = new TreeDetail(trees.Tables[0].Rows[r.DataSourceIndex]["STROM_ID"].ToString(), trees.Tables[0].Rows[r.DataSourceIndex]["SKUPINA"].ToString());
                t.Show();
            }
        }

        private void grid_DragBegin(object sender, DragContentBeginEventArgs e)
        {
            foreach (Row r in e.Content)
            {
                // Each dragged row carries its data source in Tag from the moment the drag starts.
                r.Tag = r.DataSource;
            }
        }

        public void SelectRow(string id)
        {
            // The selection is cleared first, so an id that matches no row leaves nothing
            // selected.
            grid.Selection.Clear();
            // The filter text is "ID=" followed by the id, for example "ID=42". Only the first
            // match is used, mapped from its table position to the grid row through
            // DataSourceRows.
            DataRow[] ri = trees.Tables[0].Select("ID=" + id); 
            if (ri.Length>0)
            {
                Row r=grid.DataSourceRows[trees.Tables[0].Rows.IndexOf(ri[0])];
                r.Selected = true;
                r.EnsureVisible();
            }
        }

        /// <summary>
        /// Collects the OSETRENI_ID of each selected row that has a DataRowView, in the order of
        /// grid.Selection. An empty selection gives an empty list.
        /// </summary>
        public List<String> GetSelectedOsetreniIds()
        {
            List<String> ret = new List<string>();
            foreach(Row r in grid.Selection) {
                DataRowView dr = r.DataObject as DataRowView;
                if (dr != null)
                {
                    ret.Add(dr["OSETRENI_ID"].ToString());
                }
            }
            return ret;
        }
	}
}

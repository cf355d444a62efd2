using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using dorneTix.Properties;
using System.Data.SqlServerCe;

namespace dorneTix
{
	/// <summary>
	/// Window for editing the code lists. Each list item pairs a caption with a key naming what to
	/// load; the grid shows one list at a time, and its changes are written back when another list
	/// is picked or the window closes.
	/// </summary>
	public class LookuptablesSettings : System.Windows.Forms.Form
	{
        private Form1 parent;
        /// <summary>
        /// Key of the list now shown. Save reads it, so it must still hold the old list's key when
        /// Save runs.
        /// </summary>
        private string curLT;
        /// <summary>
        /// True only while the constructor runs, so the selection change it triggers loads without
        /// saving.
        /// </summary>
        private bool init;
        /// <summary>
        /// Adapter and data of the shown list. Load creates both and Save disposes both, so every
        /// Save must follow a Load.
        /// </summary>
        private SqlCeDataAdapter DataAdapter;
        private DataSet AdapterData;
		private System.ComponentModel.IContainer components;

		public LookuptablesSettings(Form1 parent)
		{
            init = true;
            this.parent = parent;

			InitializeComponent();

            // With auto-generation off, SELECT * may return columns such as ID or NUMBER without
            // showing them; only the columns added in Load appear.
            dataGridView1.AutoGenerateColumns = false;
            listBox1.Items.Clear();
            listBox1.Items.Add(new ListBoxItem(Resources.tree_species, "C_TAXONY"));
            listBox1.Items.Add(new ListBoxItem(Resources.age_class, "C_FYZ_STA"));
            listBox1.Items.Add(new ListBoxItem(Resources.expectancy, "C_FYZ_STAA"));
            listBox1.Items.Add(new ListBoxItem(Resources.priority, "C_NAL_ZAS"));
            listBox1.Items.Add(new ListBoxItem(Resources.pathogenes, "C_SKUDCI"));
            listBox1.Items.Add(new ListBoxItem(Resources.total_result, "C_SAD_HODNOTA"));
            listBox1.Items.Add(new ListBoxItem(Resources.compaction, "C_ZHUTNENI"));
            listBox1.Items.Add(new ListBoxItem(Resources.type_of_site, "C_KORENOVA_MISA"));
            listBox1.Items.Add(new ListBoxItem(Resources.surface_sealing, "C_ASFALT"));
            listBox1.Items.Add(new ListBoxItem(Resources.subcont, "C_CONTRACT"));
            listBox1.Items.Add(new ListBoxItem(Resources.qtyDeadwood, "C_SUCH_VYH"));
            listBox1.Items.Add(new ListBoxItem(Resources.codominants, "C_DEF_VETVENI"));
            listBox1.Items.Add(new ListBoxItem(Resources.UDF_t1, "C_UDF_T_1"));
            listBox1.Items.Add(new ListBoxItem(Resources.UDF_t2, "C_UDF_T_2"));
            listBox1.Items.Add(new ListBoxItem(Resources.UDF_t3, "C_UDF_T_3"));
            listBox1.Items.Add(new ListBoxItem(Resources.UDF_t4, "C_UDF_T_4"));
            listBox1.Items.Add(new ListBoxItem(Resources.UDF_t5, "C_UDF_T_5"));
            listBox1.Items.Add(new ListBoxItem(Resources.UDF_t6, "C_UDF_T_6"));
            listBox1.Items.Add(new ListBoxItem(Resources.udf, "UDF"));
            listBox1.Items.Add(new ListBoxItem(Resources.labels, "LABELS"));
            listBox1.Items.Add(new ListBoxItem(Resources.treework, "C_TECHNOL"));
            // Setting the index fires SelectedIndexChanged at once, which loads that list. The
            // list box is sorted, so index 0 is the alphabetically first caption in the current
            // resources, not necessarily the first one added.
            listBox1.SelectedIndex = 0;

            init = false;
        }

        private void LookuptablesSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs before the parent is told, so whatever the parent reloads already includes the
            // saved rows. If Save throws, the parent calls below are not reached.
            Save();

            parent.LookSetWndClosed();
            parent.loadLookupTables();
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing is loaded yet during construction, so there is no adapter to save with.
            if (!init)
                Save();

            // Save above must run before curLT is replaced, since it uses curLT to stamp
            // user-defined rows with their list number.
            ListBoxItem lbi = (ListBoxItem)listBox1.SelectedItem;
            curLT = lbi.Val;

            if (curLT != null)
                Load();
            // Under Mono the click that picked the list loses the keyboard focus when it ends an
            // edit in the grid; the list takes it back.
            listBox1.Focus();
        }

        private void Load()
        {
            // Unbind before clearing the columns. The Allow flags are reset here because the
            // contractor, label and UDF lists turn them off, and otherwise they would carry over
            // to the next list.
            dataGridView1.DataSource = null;
            dataGridView1.Columns.Clear();
            // Mono's grid cannot add rows to a bound table (it adds two and loses the typed values),
            // so its new row stays off; lists that take new rows get a blank row instead, see the end.
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = true;
            
            // The six user-defined lists share one table, C_UDF_T, told apart by NUMBER.
            if (curLT.StartsWith("C_UDF_T_")) //dynamic values
            {
                //Column "Text"
                DataGridViewColumn dgvc1 = new DataGridViewTextBoxColumn();
                dgvc1.HeaderText = Resources.text;
                dgvc1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc1.DataPropertyName = "TEXT";
                dataGridView1.Columns.Add(dgvc1);

                // The list number is the character after the 8-character prefix: "C_UDF_T_4" gives
                // "4". Only one character is taken, so list numbers run 1 to 9.
                DataAdapter = DbHandler.GetAdapter("SELECT * FROM C_UDF_T WHERE NUMBER=" + curLT.Substring(8, 1));
                AdapterData = new DataSet();
                DataAdapter.Fill(AdapterData);
                if (AdapterData.Tables.Count == 1)
                {
                    dataGridView1.DataSource = AdapterData.Tables[0];
                    // The table is named after the database table, not after the list key.
                    AdapterData.Tables[0].TableName = "C_UDF_T";
                }
            }
            else if (curLT.Equals("C_FYZ_STA") || curLT.Equals("C_FYZ_STAA") || curLT.Equals("C_NAL_ZAS")
                || curLT.Equals("C_SAD_HODNOTA") || curLT.Equals("C_ASFALT") || curLT.Equals("C_ZHUTNENI")
                || curLT.Equals("C_KORENOVA_MISA") || curLT.Equals("C_SUCH_VYH") || curLT.Equals("C_DEF_VETVENI"))
            {
                //Column "Code"
                DataGridViewColumn dgvc1 = new DataGridViewTextBoxColumn();
                dgvc1.HeaderText = Resources.code;
                dgvc1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc1.DataPropertyName = "CODE";
                dataGridView1.Columns.Add(dgvc1);

                //Column "Text"
                DataGridViewColumn dgvc2 = new DataGridViewTextBoxColumn();
                dgvc2.HeaderText = Resources.text;
                dgvc2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc2.DataPropertyName = "CAPTION";
                dataGridView1.Columns.Add(dgvc2);

                // curLT is used directly as the table name, so keys in this branch must equal
                // table names.
                DataAdapter = DbHandler.GetAdapter("SELECT * FROM " + curLT);
                AdapterData = new DataSet();
                DataAdapter.Fill(AdapterData);
                if (AdapterData.Tables.Count == 1)
                {
                    dataGridView1.DataSource = AdapterData.Tables[0];
                    AdapterData.Tables[0].TableName = curLT;
                }
            }
            else if (curLT.Equals("C_TECHNOL"))
            {
                //Column "Code"
                DataGridViewColumn dgvc1 = new DataGridViewTextBoxColumn();
                dgvc1.HeaderText = Resources.code;
                dgvc1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc1.DataPropertyName = "CODE";
                dataGridView1.Columns.Add(dgvc1);

                //Column "Text"
                DataGridViewColumn dgvc2 = new DataGridViewTextBoxColumn();
                dgvc2.HeaderText = Resources.text;
                dgvc2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc2.DataPropertyName = "CAPTION";

                //Column "Costs"
                DataGridViewColumn dgvc3 = new DataGridViewTextBoxColumn();
                dgvc3.HeaderText = Resources.costs;
                dgvc3.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc3.DataPropertyName = "KC";
                dataGridView1.Columns.Add(dgvc3);

                //Column "Short Text"
                DataGridViewColumn dgvc4 = new DataGridViewTextBoxColumn();
                dgvc4.HeaderText = Resources.short_text;
                dgvc4.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc4.DataPropertyName = "SHORT_TEXT";
                dataGridView1.Columns.Add(dgvc4);
                // The text column is added last, so it sits to the right of Short Text. Grid order
                // follows the order of Add calls, not the order the columns were created.
                dataGridView1.Columns.Add(dgvc2);

                DataAdapter = DbHandler.GetAdapter("SELECT * FROM " + curLT);
                AdapterData = new DataSet();
                DataAdapter.Fill(AdapterData);
                if (AdapterData.Tables.Count == 1)
                {
                    dataGridView1.DataSource = AdapterData.Tables[0];
                    AdapterData.Tables[0].TableName = curLT;
                }
            }
            else if (curLT.Equals("C_CONTRACT"))
            {
                // Fixed set of rows: no adding or deleting, and the code column is read-only, so
                // only the other fields can change.
                dataGridView1.AllowUserToAddRows = false;
                dataGridView1.AllowUserToDeleteRows = false;

                //Column "CNCode"
                DataGridViewColumn dgvc1 = new DataGridViewTextBoxColumn();
                dgvc1.HeaderText = Resources.code;
                dgvc1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc1.DataPropertyName = "CNCODE";
                dgvc1.ReadOnly = true;
                dataGridView1.Columns.Add(dgvc1);

                //Column "Name"
                DataGridViewColumn dgvc2 = new DataGridViewTextBoxColumn();
                dgvc2.HeaderText = Resources.name;
                dgvc2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc2.DataPropertyName = "NAME";
                dataGridView1.Columns.Add(dgvc2);

                //Column "Address 1"
                DataGridViewColumn dgvc3 = new DataGridViewTextBoxColumn();
                dgvc3.HeaderText = Resources.address + " 1";
                dgvc3.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc3.DataPropertyName = "ADDRESS1";
                dataGridView1.Columns.Add(dgvc3);

                //Column "Address 2"
                DataGridViewColumn dgvc4 = new DataGridViewTextBoxColumn();
                dgvc4.HeaderText = Resources.address + " 2";
                dgvc4.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc4.DataPropertyName = "ADDRESS2";
                dataGridView1.Columns.Add(dgvc4);

                //Column "Address 3"
                DataGridViewColumn dgvc5 = new DataGridViewTextBoxColumn();
                dgvc5.HeaderText = Resources.address + " 3";
                dgvc5.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc5.DataPropertyName = "ADDRESS3";
                dataGridView1.Columns.Add(dgvc5);

                //Column "Address 4"
                DataGridViewColumn dgvc6 = new DataGridViewTextBoxColumn();
                dgvc6.HeaderText = Resources.address + " 4";
                dgvc6.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc6.DataPropertyName = "ADDRESS4";
                dataGridView1.Columns.Add(dgvc6);

                //Column "Postcode"
                DataGridViewColumn dgvc7 = new DataGridViewTextBoxColumn();
                dgvc7.HeaderText = Resources.postcode;
                dgvc7.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc7.DataPropertyName = "POSTCODE";
                dataGridView1.Columns.Add(dgvc7);

                //Column "Phone"
                DataGridViewColumn dgvc8 = new DataGridViewTextBoxColumn();
                dgvc8.HeaderText = Resources.phone;
                dgvc8.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc8.DataPropertyName = "TEL";
                dataGridView1.Columns.Add(dgvc8);

                //Column "Fax"
                DataGridViewColumn dgvc9 = new DataGridViewTextBoxColumn();
                dgvc9.HeaderText = Resources.fax;
                dgvc9.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc9.DataPropertyName = "FAX";
                dataGridView1.Columns.Add(dgvc9);

                //Column "E-mail"
                DataGridViewColumn dgvc10 = new DataGridViewTextBoxColumn();
                dgvc10.HeaderText = Resources.email;
                dgvc10.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc10.DataPropertyName = "EMAIL";
                dataGridView1.Columns.Add(dgvc10);

                DataAdapter = DbHandler.GetAdapter("SELECT * FROM " + curLT);
                AdapterData = new DataSet();
                DataAdapter.Fill(AdapterData);
                if (AdapterData.Tables.Count == 1)
                {
                    dataGridView1.DataSource = AdapterData.Tables[0];
                    AdapterData.Tables[0].TableName = curLT;
                }
            }
            else if (curLT.Equals("LABELS")) //special values
            {
                // Same fixed-row rule as the contractor list: captions can be edited, codes
                // cannot.
                dataGridView1.AllowUserToAddRows = false;
                dataGridView1.AllowUserToDeleteRows = false;

                //Column "Button Name"
                DataGridViewColumn dgvc1 = new DataGridViewTextBoxColumn();
                dgvc1.HeaderText = Resources.button_value;
                dgvc1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc1.DataPropertyName = "CODE";
                dgvc1.ReadOnly = true;
                dataGridView1.Columns.Add(dgvc1);

                //Column "Button Caption"
                DataGridViewColumn dgvc2 = new DataGridViewTextBoxColumn();
                dgvc2.HeaderText = Resources.button_label;
                dgvc2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc2.DataPropertyName = "CAPTION";
                dataGridView1.Columns.Add(dgvc2);

                // Labels and UDF names share S_LABELS. One-character codes are labels and
                // two-character codes are UDF names; see the UDF branch below.
                DataAdapter = DbHandler.GetAdapter("SELECT * FROM S_LABELS WHERE LEN(CODE)=1");
                AdapterData = new DataSet();
                DataAdapter.Fill(AdapterData);
                if (AdapterData.Tables.Count == 1)
                {
                    dataGridView1.DataSource = AdapterData.Tables[0];
                    AdapterData.Tables[0].TableName = "S_LABELS";
                }
            }
            else if (curLT.Equals("UDF")) //user-defined values
            {
                dataGridView1.AllowUserToAddRows = false;
                dataGridView1.AllowUserToDeleteRows = false;

                //Column "UDF Name"
                DataGridViewColumn dgvc1 = new DataGridViewTextBoxColumn();
                dgvc1.HeaderText = Resources.UDF_value;
                dgvc1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc1.DataPropertyName = "CODE";
                dgvc1.ReadOnly = true;
                dataGridView1.Columns.Add(dgvc1);

                //Column "UDF Caption"
                DataGridViewColumn dgvc2 = new DataGridViewTextBoxColumn();
                dgvc2.HeaderText = Resources.UDF_label;
                dgvc2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc2.DataPropertyName = "CAPTION";
                dataGridView1.Columns.Add(dgvc2);

                // Two-character codes only; the LABELS branch takes the one-character ones from
                // the same table.
                DataAdapter = DbHandler.GetAdapter("SELECT * FROM S_LABELS WHERE LEN(CODE)=2");
                AdapterData = new DataSet();
                DataAdapter.Fill(AdapterData);
                if (AdapterData.Tables.Count == 1)
                {
                    dataGridView1.DataSource = AdapterData.Tables[0];
                    AdapterData.Tables[0].TableName = "S_LABELS";
                }
            }
            else if (curLT.Equals("C_SKUDCI"))
            {
                //Column "Code"
                DataGridViewColumn dgvc1 = new DataGridViewTextBoxColumn();
                dgvc1.HeaderText = Resources.code;
                dgvc1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc1.DataPropertyName = "CODE";
                dataGridView1.Columns.Add(dgvc1);

                //Column "Text"
                DataGridViewColumn dgvc2 = new DataGridViewTextBoxColumn();
                dgvc2.HeaderText = Resources.text;
                dgvc2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc2.DataPropertyName = "CAPTION";
                dataGridView1.Columns.Add(dgvc2);

                //Column "EN"
                DataGridViewColumn dgvc3 = new DataGridViewTextBoxColumn();
                dgvc3.HeaderText = Resources.en;
                dgvc3.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc3.DataPropertyName = "EN";
                dataGridView1.Columns.Add(dgvc3);

                //Column "DE"
                DataGridViewColumn dgvc4 = new DataGridViewTextBoxColumn();
                dgvc4.HeaderText = Resources.de;
                dgvc4.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc4.DataPropertyName = "DE";
                dataGridView1.Columns.Add(dgvc4);

                //Column "ES"
                DataGridViewColumn dgvc5 = new DataGridViewTextBoxColumn();
                dgvc5.HeaderText = Resources.es;
                dgvc5.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc5.DataPropertyName = "ES";
                dataGridView1.Columns.Add(dgvc5);

                //Column "IT"
                DataGridViewColumn dgvc6 = new DataGridViewTextBoxColumn();
                dgvc6.HeaderText = Resources.it;
                dgvc6.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc6.DataPropertyName = "IT";
                dataGridView1.Columns.Add(dgvc6);

                //Column "CS"
                DataGridViewColumn dgvc7 = new DataGridViewTextBoxColumn();
                dgvc7.HeaderText = Resources.cs;
                dgvc7.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc7.DataPropertyName = "CS";
                dataGridView1.Columns.Add(dgvc7);

                DataAdapter = DbHandler.GetAdapter("SELECT * FROM C_SKUDCI");
                AdapterData = new DataSet();
                DataAdapter.Fill(AdapterData);
                if (AdapterData.Tables.Count == 1)
                {
                    dataGridView1.DataSource = AdapterData.Tables[0];
                    AdapterData.Tables[0].TableName = "C_SKUDCI";
                }
            }
            else if (curLT.Equals("C_TAXONY"))
            {
                //Column "Tree species"
                DataGridViewColumn dgvc1 = new DataGridViewTextBoxColumn();
                dgvc1.HeaderText = Resources.tree_species;
                dgvc1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc1.DataPropertyName = "TAXON";
                dataGridView1.Columns.Add(dgvc1);

                //Column "Tree species - localized"
                DataGridViewColumn dgvc2 = new DataGridViewTextBoxColumn();
                dgvc2.HeaderText = Resources.tree_species + " - " + Resources.localized;
                dgvc2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dgvc2.DataPropertyName = "TAXON_LOCAL";
                dataGridView1.Columns.Add(dgvc2);

                DataAdapter = DbHandler.GetAdapter("SELECT * FROM C_TAXONY");
                AdapterData = new DataSet();
                DataAdapter.Fill(AdapterData);
                if (AdapterData.Tables.Count == 1)
                {
                    dataGridView1.DataSource = AdapterData.Tables[0];
                    AdapterData.Tables[0].TableName = "C_TAXONY";
                }
            }
            // The blank row to type a new one into; the next comes when it gets a value (see
            // dataGridView1_CellValueChanged), and Save drops the one still blank.
            if (dataGridView1.AllowUserToDeleteRows)
                AdapterData.Tables[0].Rows.Add();
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridView1.AllowUserToDeleteRows && e.RowIndex == dataGridView1.Rows.Count - 1)
                AdapterData.Tables[0].Rows.Add();
        }

        private void Save()
        {
            // The edit in progress is taken into the table, the row's own edit on the binding
            // ended too, and the blank row left for new rows is not saved.
            dataGridView1.EndEdit();
            dataGridView1.BindingContext[AdapterData.Tables[0]].EndCurrentEdit();
            foreach (DataRow row in AdapterData.Tables[0].Select("", "", DataViewRowState.Added))
                if (Array.TrueForAll(row.ItemArray, v => v == DBNull.Value))
                    AdapterData.Tables[0].Rows.Remove(row);
            // The NUMBER value comes from curLT, so this must run before curLT switches to the
            // next list.
            if (curLT.StartsWith("C_UDF_T_"))
            {
                // New grid rows get no NUMBER, since it has no column. Stamping every row ties
                // them to the current list, so the filtered query in Load finds them again.
                // Deleted rows are skipped because their fields cannot be read or written.
                foreach (DataRow row in AdapterData.Tables[0].Rows)
                    if (row.RowState != DataRowState.Deleted)
                        row["NUMBER"] = curLT.Substring(8, 1);
            }
            // Update writes the added, changed and deleted rows of the table back. The adapter and
            // data set are then disposed, and the next Load replaces them.
            DataAdapter.Update(DbHandler.CheckPrimaryKey(AdapterData.Tables[0], "ID"));
            DataAdapter.Dispose();
            AdapterData.Dispose();
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LookuptablesSettings));
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(210)))));
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.listBox1, "listBox1");
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Name = "listBox1";
            this.listBox1.Sorted = true;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // dataGridView1
            // 
            this.dataGridView1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(233)))), ((int)(((byte)(136)))));
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            // 
            // LookuptablesSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(233)))), ((int)(((byte)(136)))));
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.listBox1);
            this.Name = "LookuptablesSettings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LookuptablesSettings_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
    }
}

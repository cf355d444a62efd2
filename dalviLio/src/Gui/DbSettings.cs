/*
 * Shows a fixed dialog where the user picks an ADO.NET provider from DbProviderFactories and edits
 * a connection string that starts from DALHelper's template for that provider. The constructor
 * binds the provider combo to the provider table, and every selection change toggles the browse
 * button and rewrites the connection text. Callers can preselect through Provider, lock the choice
 * with ProviderChangeable and prefill ConnectionString after construction. Set Provider before
 * ConnectionString, because a selection change overwrites the text. OK can test the settings by
 * building a DAL before closing with DialogResult OK, and Cancel closes with Cancel.
 */
using System;
using System.ComponentModel;
using System.Data;
using dalviLio.Data;
namespace dalviLio.Gui
{
    /// <summary>
    /// Dialog for choosing an ADO.NET provider and a connection string. After DialogResult OK, the
    /// caller reads Provider and ConnectionString.
    /// </summary>
    public class DbSettings : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox CBposkytovatel;
        private System.Windows.Forms.TextBox TBconnection;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button BTNbrowse;
        private System.Windows.Forms.Button BTNrestore;

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent does not assign components, so the null check keeps Dispose from
            // throwing. The base call disposes the controls added to the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CBposkytovatel = new System.Windows.Forms.ComboBox();
            this.TBconnection = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.BTNbrowse = new System.Windows.Forms.Button();
            this.BTNrestore = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CBposkytovatel
            // 
            this.CBposkytovatel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBposkytovatel.FormattingEnabled = true;
            this.CBposkytovatel.Location = new System.Drawing.Point(136, 6);
            this.CBposkytovatel.Name = "CBposkytovatel";
            this.CBposkytovatel.Size = new System.Drawing.Size(281, 21);
            this.CBposkytovatel.TabIndex = 0;
            this.CBposkytovatel.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // TBconnection
            // 
            this.TBconnection.Location = new System.Drawing.Point(136, 45);
            this.TBconnection.Multiline = true;
            this.TBconnection.Name = "TBconnection";
            this.TBconnection.Size = new System.Drawing.Size(281, 157);
            this.TBconnection.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Poskytovatel databáze:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Connection string:";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(261, 208);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(342, 208);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // BTNbrowse
            // 
            this.BTNbrowse.Location = new System.Drawing.Point(136, 208);
            this.BTNbrowse.Name = "BTNbrowse";
            this.BTNbrowse.Size = new System.Drawing.Size(75, 23);
            this.BTNbrowse.TabIndex = 6;
            this.BTNbrowse.Text = "Procházet...";
            this.BTNbrowse.UseVisualStyleBackColor = true;
            this.BTNbrowse.Click += new System.EventHandler(this.button3_Click);
            // 
            // BTNrestore
            // 
            this.BTNrestore.BackColor = System.Drawing.Color.Red;
            this.BTNrestore.Location = new System.Drawing.Point(217, 208);
            this.BTNrestore.Name = "BTNrestore";
            this.BTNrestore.Size = new System.Drawing.Size(19, 23);
            this.BTNrestore.TabIndex = 7;
            this.BTNrestore.Text = "X";
            this.BTNrestore.UseVisualStyleBackColor = false;
            this.BTNrestore.Click += new System.EventHandler(this.button4_Click);
            // 
            // DbSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 240);
            this.Controls.Add(this.BTNrestore);
            this.Controls.Add(this.BTNbrowse);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TBconnection);
            this.Controls.Add(this.CBposkytovatel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmDbSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nastavení databáze";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public DbSettings()
        {
            dalviLio.Internal.Security.Test(System.Reflection.Assembly.GetCallingAssembly().GetName().Name);
            InitializeComponent();
            // Lists the providers from DbProviderFactories. ValueMember is the invariant name,
            // which Provider returns and which picks the connection-string template.
            CBposkytovatel.DataSource = dalviLio.Data.DALHelper.GetAvailableProviders();
            CBposkytovatel.DisplayMember = "Name";
            CBposkytovatel.ValueMember = "InvariantName";
            // On by default. A caller can turn it off after construction so that OK closes without
            // building a DAL.
            TestConnection = true;
            // Called directly so the browse button and the template match the provider selected at
            // start. The handler does not use its arguments.
            comboBox1_SelectedIndexChanged(null, null);
        }

        public string Provider
        {
            // Returns the InvariantName column of the selected row, because the constructor sets
            // ValueMember to it.
            get { return CBposkytovatel.SelectedValue.ToString(); }
            // A provider missing from the list is added as a row whose display name is its
            // invariant name. This lets the selection below find it.
            set
            {
                DataTable pa = ((DataTable)CBposkytovatel.DataSource);
                // DataTable.Select filter expression that matches rows whose InvariantName equals
                // the given value.
                if (pa.Select("InvariantName = '" + value + "'").Length == 0)
                {
                    DataRow newRow = pa.NewRow();
                    newRow["Name"] = value;
                    newRow["InvariantName"] = value;
                    // Adding the row to the bound table makes it appear in the combo's list.
                    pa.Rows.Add(newRow);
                }
                CBposkytovatel.SelectedValue = value;
            }
        }

        public bool ProviderChangeable
        {
            // A disabled combo still reports its selection through Provider, but the user cannot
            // change it.
            get { return CBposkytovatel.Enabled; }
            set { CBposkytovatel.Enabled = value; }
        }

        public string ConnectionString
        {
            get { return TBconnection.Text; }
            set { TBconnection.Text = value; }
        }

        public bool TestConnection
        {
            get;
            set;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// With TestConnection on, the DAL constructor must succeed first. Any exception it throws
        /// shows its message and keeps the dialog open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (TestConnection)
            {
                try
                {
                    // The DAL is built only to see whether its constructor throws, and the
                    // instance is then discarded.
                    new DAL(ConnectionString, Provider);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    return;
                }
            }
            // Reached when the test is off or passed. The caller then reads Provider and
            // ConnectionString.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Browse is offered only for providers whose invariant name contains "SqlServerCe" or
            // "OleDb". Their templates name a database file.
            if(CBposkytovatel.SelectedValue.ToString().Contains("SqlServerCe")
                || CBposkytovatel.SelectedValue.ToString().Contains("OleDb"))
            {
                BTNbrowse.Visible = true;
            }
            else
            {
                BTNbrowse.Visible = false;
            }

            // Overwrites anything typed, so switching provider discards the previous connection
            // string.
            TBconnection.Text = dalviLio.Data.DALHelper.GetConnectionStringSnippet(CBposkytovatel.SelectedValue.ToString());
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Cancelling the file dialog leaves the connection text unchanged.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Replaces the current selection, or inserts at the caret. The user can select a
                // placeholder such as mydatabase.mdb and have the chosen path replace it.
                TBconnection.SelectedText = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Restores the template for the current provider.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            // Discards every edit, including paths inserted by browse, but leaves the browse
            // button's visibility as it is.
            TBconnection.Text = dalviLio.Data.DALHelper.GetConnectionStringSnippet(CBposkytovatel.SelectedValue.ToString());
        }
    }
}

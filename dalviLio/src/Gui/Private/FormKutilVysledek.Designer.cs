using System.Windows.Forms;
namespace dalviLio.Gui.Private
{
    partial class FormKutilVysledek
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Dapfor.Net.Ui.Header header1 = new Dapfor.Net.Ui.Header();
            Dapfor.Net.Ui.Column column1 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Header header2 = new Dapfor.Net.Ui.Header();
            Dapfor.Net.Ui.Column column2 = new Dapfor.Net.Ui.Column();

            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();            
            this.PANtable = new System.Windows.Forms.Panel();

            this.Gtables = new Dapfor.Net.Ui.Grid();
            this.Greports = new Dapfor.Net.Ui.Grid();

            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Gtables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Greports)).BeginInit();

            this.SuspendLayout();

            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 77F));
            this.tableLayoutPanel1.Controls.Add(this.PANtable, 2, 0);            
            this.tableLayoutPanel1.Controls.Add(this.Gtables, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Greports, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(784, 562);
            this.tableLayoutPanel1.TabIndex = 0;
            
            this.PANtable.BackColor = System.Drawing.SystemColors.Control;
            this.PANtable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PANtable.Location = new System.Drawing.Point(184, 0);
            this.PANtable.Margin = new System.Windows.Forms.Padding(0);
            this.PANtable.Name = "PANtable";
            this.tableLayoutPanel1.SetRowSpan(this.PANtable, 2);
            this.PANtable.Size = new System.Drawing.Size(600, 562);
            this.PANtable.TabIndex = 0;

            this.Gtables.Appearance.HorizontalLines = true;
            this.Gtables.Appearance.OddRows = new Dapfor.Net.Ui.Appearance(System.Drawing.Color.Black, System.Drawing.SystemColors.ControlLight);
            this.Gtables.Appearance.VerticalLines = true;
            this.Gtables.BackColor = System.Drawing.SystemColors.Control;
            this.Gtables.DataConnection.AllowNew = false;
            this.Gtables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Gtables.FocusSettings.Color = System.Drawing.Color.FromArgb(10,51, 153, 255);
            this.Gtables.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(240, 240, 240), true, System.Drawing.Color.FromArgb(220, 220, 220), Dapfor.Net.Ui.GradientDirection.Horizontal);
            
            column1.Id = "Nazev";
            column1.Movable = false;
            column1.Name = "Tabulky k zobrazení";
            column1.SummaryColor = System.Drawing.SystemColors.ControlText;
            column1.Width = 60;
            header1.Columns.Add(column1);
            header1.StretchMode = Dapfor.Net.Ui.ColumnStretchMode.LastColumn;            
            this.Gtables.Headers.Add(header1);            
            this.Gtables.Hierarchy.ButtonBehaviour = Dapfor.Net.Ui.ExpansionButtonBehaviour.OnLayoutCollapse;
            this.Gtables.Location = new System.Drawing.Point(0, 0);
            this.Gtables.Margin = new System.Windows.Forms.Padding(0);
            this.Gtables.Name = "Gtables";
            this.Gtables.Selection.Color = System.Drawing.Color.FromArgb(80, 51, 153, 255);
            this.Gtables.Selection.LassoSelectionEnabled = false;
            this.Gtables.Selection.MultipleEnabled = false;            
            this.Gtables.Size = new System.Drawing.Size(179, 281);
            this.Gtables.TabIndex = 1;
            this.Gtables.Text = "grid1";
            this.Gtables.SelectionChanged += new System.EventHandler<Dapfor.Net.Ui.GridRowEventArgs>(this.Gtables_SelectionChanged);

            this.Greports.Appearance.HorizontalLines = true;
            this.Greports.Appearance.OddRows = new Dapfor.Net.Ui.Appearance(System.Drawing.Color.Black, System.Drawing.SystemColors.ControlLight);
            this.Greports.Appearance.VerticalLines = true;
            this.Greports.BackColor = System.Drawing.SystemColors.Control;
            this.Greports.DataConnection.AllowNew = false;
            this.Greports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Greports.FocusSettings.Color = System.Drawing.Color.FromArgb(10, 51, 153, 255);
            this.Greports.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(240, 240, 240), true, System.Drawing.Color.FromArgb(220, 220, 220), Dapfor.Net.Ui.GradientDirection.Horizontal);
            
            column2.Id = "Nazev";
            column2.Movable = false;
            column2.Name = "Tiskové sestavy";
            column2.SummaryColor = System.Drawing.SystemColors.ControlText;
            column2.Width = 60;
            header2.Columns.Add(column2);
            header2.StretchMode = Dapfor.Net.Ui.ColumnStretchMode.LastColumn;
            this.Greports.Headers.Add(header2);
            this.Greports.Hierarchy.ButtonBehaviour = Dapfor.Net.Ui.ExpansionButtonBehaviour.OnLayoutCollapse;
            this.Greports.Location = new System.Drawing.Point(0, 281);
            this.Greports.Margin = new System.Windows.Forms.Padding(0);
            this.Greports.Name = "Greports";
            this.Greports.Selection.Color = System.Drawing.Color.FromArgb(80, 51, 153, 255);
            this.Greports.Selection.LassoSelectionEnabled = false;
            this.Greports.Selection.MultipleEnabled = false;
            this.Greports.Size = new System.Drawing.Size(179, 281);
            this.Greports.TabIndex = 2;
            this.Greports.Text = "grid2";
            this.Greports.Tooltips.IsBalloon = false;
            this.Greports.CellEnter += new System.EventHandler<Dapfor.Net.Ui.GridCellEventArgs>(this.Greports_CellEnter);
            this.Greports.DoubleClick += new System.EventHandler(this.Greports_DoubleClick);
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FormKutilVysledek";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Výsledky kutila";
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Gtables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Greports)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private Panel PANtable;        
        private Dapfor.Net.Ui.Grid Gtables;
        private Dapfor.Net.Ui.Grid Greports;
    }
}

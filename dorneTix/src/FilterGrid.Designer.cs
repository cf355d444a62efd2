using System.Windows.Forms;

namespace dorneTix
{
    partial class FilterGrid
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterGrid));
            Dapfor.Net.Ui.Header header1 = new Dapfor.Net.Ui.Header();
            Dapfor.Net.Ui.Column column1 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column2 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column3 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column4 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column5 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column6 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column7 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column8 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column9 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column10 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column11 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column12 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column13 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column14 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column15 = new Dapfor.Net.Ui.Column();
            this.grid = new Dapfor.Net.Ui.Grid();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Appearance.EvenRows = new Dapfor.Net.Ui.Appearance(System.Drawing.Color.Black, System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(210))))));
            this.grid.Appearance.OddRows = new Dapfor.Net.Ui.Appearance(System.Drawing.Color.Black, System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(233)))), ((int)(((byte)(136))))));
            this.grid.Appearance.VerticalLines = true;
            this.grid.Appearance.VerticalLinesColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(233)))), ((int)(((byte)(136)))));
            this.grid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(233)))), ((int)(((byte)(136)))));
            this.grid.DataConnection.AllowNew = false;
            resources.ApplyResources(this.grid, "grid");
            this.grid.DragAndDrop.AllowedDragEffects = System.Windows.Forms.DragDropEffects.Copy;
            this.grid.DragAndDrop.AllowedDropEffects = System.Windows.Forms.DragDropEffects.None;
            this.grid.DragAndDrop.Enabled = true;
            this.grid.FocusSettings.Color = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.grid.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240))))));
            this.grid.FooterAppearance.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220)))));
            this.grid.FooterAppearance.GradientColorUsed = true;
            this.grid.FooterAppearance.GradientDirection = Dapfor.Net.Ui.GradientDirection.Vertical;
            column1.Id = "MESTO";
            column1.Name = "Project";
            column1.SummaryColor = System.Drawing.SystemColors.ControlText;
            column1.Width = 60;
            column2.Id = "KU";
            column2.Name = "Ward";
            column2.SummaryColor = System.Drawing.SystemColors.ControlText;
            column2.Width = 60;
            column3.Id = "TYP";
            column3.Name = "Type";
            column3.SummaryColor = System.Drawing.SystemColors.ControlText;
            column3.Width = 60;
            column4.Id = "PLOCHA";
            column4.Name = "Green area";
            column4.SummaryColor = System.Drawing.SystemColors.ControlText;
            column4.Width = 60;
            column5.Id = "CISLO";
            column5.Name = "Number";
            column5.SummaryColor = System.Drawing.SystemColors.ControlText;
            column5.Width = 60;
            column6.Id = "RFID";
            column6.Name = "Arbo Tag";
            column6.SummaryColor = System.Drawing.SystemColors.ControlText;
            column6.Width = 60;
            column7.Id = "TAXON";
            column7.Name = "Tree species";
            column7.SummaryColor = System.Drawing.SystemColors.ControlText;
            column7.Width = 60;
            column8.Id = "HODNOCENO";
            column8.Name = "Inspected";
            column8.SummaryColor = System.Drawing.SystemColors.ControlText;
            column8.Width = 60;
            column9.Id = "VYSKA";
            column9.Name = "Height";
            column9.SummaryColor = System.Drawing.SystemColors.ControlText;
            column9.Width = 60;
            column10.Id = "PRUMER1";
            column10.Name = "Diam1";
            column10.SummaryColor = System.Drawing.SystemColors.ControlText;
            column10.Width = 60;
            column11.Id = "NALEHAVOST";
            column11.Name = "Priority";
            column11.SummaryColor = System.Drawing.SystemColors.ControlText;
            column11.Width = 60;
            column12.Id = "TECHNOLOGIE";
            column12.Name = "Tree work";
            column12.SummaryColor = System.Drawing.SystemColors.ControlText;
            column12.Width = 60;
            column13.Id = "TECHNOLOGIE_W";
            column13.Name = "Tree work";
            column13.SummaryColor = System.Drawing.SystemColors.ControlText;
            column13.Width = 60;
            column14.Id = "OSETRENI_ZADANO";
            column14.Name = "Ordered date";
            column14.SummaryColor = System.Drawing.SystemColors.ControlText;
            column14.Width = 60;
            column15.Id = "VYRAZENO_OSETRENI";
            column15.Name = "Done date";
            column15.SummaryColor = System.Drawing.SystemColors.ControlText;
            column15.Width = 60;
            header1.Columns.Add(column1);
            header1.Columns.Add(column2);
            header1.Columns.Add(column3);
            header1.Columns.Add(column4);
            header1.Columns.Add(column5);
            header1.Columns.Add(column6);
            header1.Columns.Add(column7);
            header1.Columns.Add(column8);
            header1.Columns.Add(column9);
            header1.Columns.Add(column10);
            header1.Columns.Add(column11);
            header1.Columns.Add(column12);
            header1.Columns.Add(column13);
            header1.Columns.Add(column14);
            header1.Columns.Add(column15);
            header1.GroupingEnabled = true;
            this.grid.Headers.Add(header1);
            this.grid.Name = "grid";
            this.grid.Selection.Color = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.grid.DragBegin += new System.EventHandler<Dapfor.Net.Ui.DragContentBeginEventArgs>(this.grid_DragBegin);
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grid);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // FilterGrid
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(233)))), ((int)(((byte)(136)))));
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(750, 580);
            this.Name = "FilterGrid";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        #endregion

        private System.Data.DataSet trees;
        private System.Collections.ArrayList inList;
        private Dapfor.Net.Ui.Grid grid;
        private Panel panel1;
        private Dapfor.Net.Ui.Header header;



	}
}

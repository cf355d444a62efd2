/*
 * Modal picker that lists IDotaz items in a Dapfor grid and hands the chosen one back through
 * SelectedDotaz. Typing in TBSearch rebuilds the filter pattern, and FilterRefresh makes the grid
 * call OnFilterRow for each row, alongside the column filters set in the constructor. Vybrat or a
 * double-click stores the selected item and closes with DialogResult.OK. Zrušit, or Esc via
 * CancelButton, clears it and closes with Cancel.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections.Generic;
using dalviLio.Internal.Interfaces;
using Dapfor.Net.Data;
using Dapfor.Net.Ui;
using Dapfor.Net.Filters;
using System.Text.RegularExpressions;
using dalviLio.Data;
using dalviLio.Internal.Model;
using dalviLio.Internal;

namespace dalviLio.Gui.Private
{
	class FormHledejDotaz : Form
    {

        public IDotaz SelectedDotaz { get; set; }

        private System.ComponentModel.IContainer components;
        private Button BTNZrusit;
        private Button BTNVybrat;
        private Grid grid;
        private Label label1;
        private TextBox TBSearch;

        private string filter;


		#region Inicializace
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) { components.Dispose(); }
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			Dapfor.Net.Ui.Header header1 = new Dapfor.Net.Ui.Header();
			Dapfor.Net.Ui.Column column1 = new Dapfor.Net.Ui.Column();
			Dapfor.Net.Ui.Column column2 = new Dapfor.Net.Ui.Column();
			Dapfor.Net.Ui.Column column3 = new Dapfor.Net.Ui.Column();
			Dapfor.Net.Ui.Column column4 = new Dapfor.Net.Ui.Column();
			Dapfor.Net.Ui.Column column5 = new Dapfor.Net.Ui.Column();
			this.BTNZrusit = new System.Windows.Forms.Button();
			this.BTNVybrat = new System.Windows.Forms.Button();
			this.grid = new Dapfor.Net.Ui.Grid();
			this.label1 = new System.Windows.Forms.Label();
			this.TBSearch = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.SuspendLayout();
			// 
			// BTNZrusit
			// 
			this.BTNZrusit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BTNZrusit.Location = new System.Drawing.Point(610, 393);
			this.BTNZrusit.Name = "BTNZrusit";
			this.BTNZrusit.Size = new System.Drawing.Size(75, 23);
			this.BTNZrusit.TabIndex = 11;
			this.BTNZrusit.Text = "Zrušit";
			this.BTNZrusit.UseVisualStyleBackColor = true;
			this.BTNZrusit.Click += new System.EventHandler(this.BTNZrusit_Click);
			// 
			// BTNVybrat
			// 
			this.BTNVybrat.Location = new System.Drawing.Point(529, 393);
			this.BTNVybrat.Name = "BTNVybrat";
			this.BTNVybrat.Size = new System.Drawing.Size(75, 23);
			this.BTNVybrat.TabIndex = 10;
			this.BTNVybrat.Text = "Vybrat";
			this.BTNVybrat.UseVisualStyleBackColor = true;
			this.BTNVybrat.Click += new System.EventHandler(this.BTNVybrat_Click);
			// 
			// grid
			// 
			this.grid.Appearance.HorizontalLines = true;
			this.grid.Appearance.VerticalLines = true;
			this.grid.DataConnection.AllowNew = false;
			this.grid.FocusSettings.Color = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.grid.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240))))), true, System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))), Dapfor.Net.Ui.GradientDirection.Vertical);
			column1.Groupable = false;
			column1.Id = "Nazev";
			column1.Name = "Název";
			column1.SummaryColor = System.Drawing.SystemColors.ControlText;
			column1.Width = 60;
			column2.Id = "Majitel";
			column2.Name = "Kdo";
			column2.SummaryColor = System.Drawing.SystemColors.ControlText;
			column2.Width = 60;
			column3.Groupable = false;
			column3.Id = "Vytvoreno";
			column3.Name = "Kdy";
			column3.SummaryColor = System.Drawing.SystemColors.ControlText;
			column3.Width = 60;
			column4.Id = "Kategorie";
			column4.Name = "Kategorie";
			column4.SummaryColor = System.Drawing.SystemColors.ControlText;
			column4.Width = 60;
			column5.Id = "Plocha";
			column5.Name = "Téma";
			column5.SummaryColor = System.Drawing.SystemColors.ControlText;
			column5.Width = 60;
			header1.Columns.Add(column1);
			header1.Columns.Add(column2);
			header1.Columns.Add(column3);
			header1.Columns.Add(column4);
			header1.Columns.Add(column5);
			header1.GroupingEnabled = true;
			this.grid.Headers.Add(header1);
			this.grid.Hierarchy.EnableHierarchicalFields = false;
			this.grid.Hierarchy.EnableHierarchicalLines = false;
			this.grid.Location = new System.Drawing.Point(0, 45);
			this.grid.Name = "grid";
			this.grid.RowSelector.Visible = true;
			this.grid.Selection.Color = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.grid.Selection.LassoSelectionEnabled = false;
			this.grid.Selection.MultipleEnabled = false;
			this.grid.Size = new System.Drawing.Size(697, 336);
			this.grid.TabIndex = 12;
			this.grid.Text = "grid1";
			this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 13);
			this.label1.TabIndex = 13;
			this.label1.Text = "Hledaný výraz:";
			// 
			// TBSearch
			// 
			this.TBSearch.Location = new System.Drawing.Point(96, 10);
			this.TBSearch.Name = "TBSearch";
			this.TBSearch.Size = new System.Drawing.Size(305, 20);
			this.TBSearch.TabIndex = 14;
			this.TBSearch.TextChanged += new System.EventHandler(this.TBSearch_TextChanged);
			// 
			// FormHledejDotaz
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.BTNZrusit;
			this.ClientSize = new System.Drawing.Size(697, 432);
			this.Controls.Add(this.TBSearch);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.grid);
			this.Controls.Add(this.BTNZrusit);
			this.Controls.Add(this.BTNVybrat);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormHledejDotaz";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Hledej dotaz";
			this.Shown += new System.EventHandler(this.FormHledejDotaz_Shown);
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="dotazy"></param>
        public FormHledejDotaz(List<IDotaz> dotazy)
        {
			InitializeComponent();
			
			
			// Column 0 (Nazev) gets no column filter because the TBSearch text covers it.
			grid.Headers[0].Columns[1].Filter = new ValueEqualityCheckBoxFilter();
		    grid.Headers[0].Columns[2].Filter = new DateFilter();
		    grid.Headers[0].Columns[3].Filter = new ValueEqualityCheckBoxFilter();
		    grid.Headers[0].Columns[4].Filter = new ValueEqualityCheckBoxFilter();
		
		    grid.Filter = new Dapfor.Net.Ui.Filter(OnFilterRow);
		
		    grid.DataSource = dotazy;
		
		    grid.Headers[0].Columns[0].SortDirection = Dapfor.Net.Ui.SortDirection.Ascending;
		    grid.Headers[0].AdjustColumns(true, false);

        }
		#endregion


		/// <summary>
		/// zruší
		/// </summary>
		void BTNZrusit_Click(object sender, EventArgs e)
		{
			SelectedDotaz = null;
			this.Close();
		}

		/// <summary>
		/// vybrat
		/// </summary>
		void BTNVybrat_Click(object sender, EventArgs e)
		{
			// MultipleEnabled is off, so this means exactly one row. With no row selected an error
			// box appears. A selected row that is not an IDotaz leaves the dialog open without any
			// message.
			if (this.grid.Selection.Count == 1)
			{
				if (this.grid.Selection[0].DataObject is IDotaz)
				{
					SelectedDotaz = (IDotaz)this.grid.Selection[0].DataObject;
					
					DialogResult = DialogResult.OK;
					Close();
				}
			}
			else MessageBox.Show(Properties.Resources.message16, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}


		/// <summary>
		/// vyhledavani zmena textu
		/// </summary>
		void TBSearch_TextChanged(object sender, EventArgs e)
		{
			// Escaping makes regex characters match literally. The escaped * and ? are then turned
			// back into .* and ., so ab*c? becomes ab.*c.
			filter = Regex.Escape(TBSearch.Text);
			filter = filter.Replace("\\*", ".*");
			filter = filter.Replace("\\?", ".");

			this.grid.FilterRefresh();
		}

		/// <summary>
		/// Focus textboxu po vykresleni
		/// </summary>
		void FormHledejDotaz_Shown(object sender, EventArgs e)
		{
			TBSearch.Focus();
		}


		/// <summary>
		/// po poklepani na radek gridu zavola vyber
		/// </summary>
		void grid_DoubleClick(object sender, EventArgs e)
		{
			BTNVybrat_Click(null, null);
		}


		/// <summary>
		/// Check vyhledavani
		/// </summary>
		private bool OnFilterRow(Row row)
		{
		    // Return true if the row should be filtered.
			// Returning false keeps the row visible.
			var dotaz = row.DataObject as IDotaz;
			bool filtrovat = false;
		    if (dotaz != null)
		    {
		    	if (!string.IsNullOrEmpty(filter))
		    	{
		    		// The ^.* prefix lets the pattern match anywhere in Nazev, ignoring case, and
		    		// true hides the row. Rows that are not an IDotaz stay visible, and so do all
		    		// rows while filter is empty.
		    		filtrovat = (!Regex.IsMatch(dotaz.Nazev, "^.*" + filter, RegexOptions.IgnoreCase | RegexOptions.Singleline));
		    	} 
		    }
			return filtrovat;
		}
	}
}

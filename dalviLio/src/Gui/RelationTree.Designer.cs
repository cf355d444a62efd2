namespace dalviLio.Gui
{
    partial class RelationTree
	{

		/// <summary>
		/// Vyčistí všechny používané prostředky.
		/// </summary>
		/// <param name="disposing">Je-li true, spravované prostředky by se měly uvolnit; jinak false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			if (this.DAL != null) {
				this.DAL.Dispose();
			}
			base.Dispose(disposing);
		}
#region Windows Form Designer generated code

		/// <summary>
		/// Metoda vyžadovaná pro podporu Windows Forms Designeru. Není možné ji měnit v
		/// editoru kódu.
		/// </summary>
		private void InitializeComponent()
		{
            Dapfor.Net.Ui.Header header1 = new Dapfor.Net.Ui.Header();
            Dapfor.Net.Ui.Column column1 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column2 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column3 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column4 = new Dapfor.Net.Ui.Column();
            this.SplitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView = new System.Windows.Forms.TreeView();
            this.Gpolozky = new Dapfor.Net.Ui.Grid();
            this.zalozky = new System.Windows.Forms.TabControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnPlocha = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnPlochaNova = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPlochaSmaz = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPlochaOprav = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPlochaVystup = new System.Windows.Forms.ToolStripMenuItem();
            this.btnTabulka = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnTabulkaPripoj = new System.Windows.Forms.ToolStripMenuItem();
            this.btnTabulkaOdpoj = new System.Windows.Forms.ToolStripMenuItem();
            this.btnTabulkaNapojeniTabulky = new System.Windows.Forms.ToolStripMenuItem();
            this.btnTabulkaObnovSeznamPolozek = new System.Windows.Forms.ToolStripMenuItem();
            this.btnTabulkaVlastnostiTabulky = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPolozka = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnPolozkaSmaz = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPolozkaVlastnosti = new System.Windows.Forms.ToolStripMenuItem();
            this.SplitContainer1.Panel1.SuspendLayout();
            this.SplitContainer1.Panel2.SuspendLayout();
            this.SplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Gpolozky)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SplitContainer1
            // 
            this.SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer1.Location = new System.Drawing.Point(0, 45);
            this.SplitContainer1.Name = "SplitContainer1";
            this.SplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // SplitContainer1.Panel1
            // 
            this.SplitContainer1.Panel1.Controls.Add(this.treeView);
            this.SplitContainer1.Panel1MinSize = 200;
            // 
            // SplitContainer1.Panel2
            // 
            this.SplitContainer1.Panel2.Controls.Add(this.Gpolozky);
            this.SplitContainer1.Panel2MinSize = 100;
            this.SplitContainer1.Size = new System.Drawing.Size(684, 417);
            this.SplitContainer1.SplitterDistance = 207;
            this.SplitContainer1.TabIndex = 1;
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.PathSeparator = "/";
            this.treeView.Size = new System.Drawing.Size(684, 207);
            this.treeView.TabIndex = 2;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // Gpolozky
            // 
            this.Gpolozky.Appearance.HorizontalLines = true;
            this.Gpolozky.Appearance.VerticalLines = true;
            this.Gpolozky.DataConnection.AllowNew = false;
            this.Gpolozky.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Gpolozky.FocusSettings.Color = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Gpolozky.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240))))), true, System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))), Dapfor.Net.Ui.GradientDirection.Vertical);
            column1.Id = "Jmeno";
            column1.Name = "Položka";
            column1.SummaryColor = System.Drawing.SystemColors.ControlText;
            column1.Width = 60;
            column2.Id = "Popis";
            column2.Name = "Popis";
            column2.SummaryColor = System.Drawing.SystemColors.ControlText;
            column2.Width = 60;
            column3.Id = "Type";
            column3.Name = "Typ";
            column3.SummaryColor = System.Drawing.SystemColors.ControlText;
            column3.Width = 60;
            column4.Appearance.CellTextAlignment = new System.Nullable<System.Drawing.ContentAlignment>(System.Drawing.ContentAlignment.MiddleLeft);
            column4.Id = "DbSize";
            column4.Name = "Délka";
            column4.SummaryColor = System.Drawing.SystemColors.ControlText;
            column4.Width = 60;
            header1.Columns.Add(column1);
            header1.Columns.Add(column2);
            header1.Columns.Add(column3);
            header1.Columns.Add(column4);
            header1.StretchMode = Dapfor.Net.Ui.ColumnStretchMode.LastColumn;
            this.Gpolozky.Headers.Add(header1);
            this.Gpolozky.Hierarchy.ButtonBehaviour = Dapfor.Net.Ui.ExpansionButtonBehaviour.ExpandSubtree;
            this.Gpolozky.Location = new System.Drawing.Point(0, 0);
            this.Gpolozky.Name = "Gpolozky";
            this.Gpolozky.Selection.Color = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Gpolozky.Selection.LassoSelectionEnabled = false;
            this.Gpolozky.Selection.MultipleEnabled = false;
            this.Gpolozky.Size = new System.Drawing.Size(684, 206);
            this.Gpolozky.TabIndex = 1;
            this.Gpolozky.Text = "grid1";
            // 
            // zalozky
            // 
            this.zalozky.Dock = System.Windows.Forms.DockStyle.Top;
            this.zalozky.Location = new System.Drawing.Point(0, 25);
            this.zalozky.Margin = new System.Windows.Forms.Padding(0);
            this.zalozky.Name = "zalozky";
            this.zalozky.SelectedIndex = 0;
            this.zalozky.Size = new System.Drawing.Size(684, 20);
            this.zalozky.TabIndex = 2;
            this.zalozky.Selected += new System.Windows.Forms.TabControlEventHandler(this.zalozky_Selected);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPlocha,
            this.btnTabulka,
            this.btnPolozka});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.Size = new System.Drawing.Size(229, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "ToolStrip1";
            // 
            // btnPlocha
            // 
            this.btnPlocha.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPlochaNova,
            this.btnPlochaSmaz,
            this.btnPlochaOprav,
            this.ToolStripSeparator1,
            this.btnPlochaVystup});
            this.btnPlocha.Image = global::dalviLio.Properties.Resources.imgDatabaze;
            this.btnPlocha.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPlocha.Name = "btnPlocha";
            this.btnPlocha.Size = new System.Drawing.Size(72, 22);
            this.btnPlocha.Text = "Plocha";
            // 
            // btnPlochaNova
            // 
            this.btnPlochaNova.Image = global::dalviLio.Properties.Resources.imgNovy;
            this.btnPlochaNova.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPlochaNova.Name = "btnPlochaNova";
            this.btnPlochaNova.Size = new System.Drawing.Size(153, 22);
            this.btnPlochaNova.Text = "Vytvoř";
            this.btnPlochaNova.ToolTipText = "Vytvoř";
            this.btnPlochaNova.Click += new System.EventHandler(this.btnPlochaNova_Click);
            // 
            // btnPlochaSmaz
            // 
            this.btnPlochaSmaz.Image = global::dalviLio.Properties.Resources.imgSmaz;
            this.btnPlochaSmaz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPlochaSmaz.Name = "btnPlochaSmaz";
            this.btnPlochaSmaz.Size = new System.Drawing.Size(153, 22);
            this.btnPlochaSmaz.Text = "Smaž";
            this.btnPlochaSmaz.ToolTipText = "Smaž";
            this.btnPlochaSmaz.Click += new System.EventHandler(this.btnPlochaSmaz_Click);
            // 
            // btnPlochaOprav
            // 
            this.btnPlochaOprav.Image = global::dalviLio.Properties.Resources.imgSettings;
            this.btnPlochaOprav.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPlochaOprav.Name = "btnPlochaOprav";
            this.btnPlochaOprav.Size = new System.Drawing.Size(153, 22);
            this.btnPlochaOprav.Text = "Vlastnosti";
            this.btnPlochaOprav.ToolTipText = "Vlastnosti";
            this.btnPlochaOprav.Click += new System.EventHandler(this.btnPlochaOprav_Click);
            // 
            // ToolStripSeparator1
            // 
            this.ToolStripSeparator1.Name = "ToolStripSeparator1";
            this.ToolStripSeparator1.Size = new System.Drawing.Size(150, 6);
            // 
            // btnPlochaVystup
            // 
            this.btnPlochaVystup.Image = global::dalviLio.Properties.Resources.imgSoubor;
            this.btnPlochaVystup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPlochaVystup.Name = "btnPlochaVystup";
            this.btnPlochaVystup.Size = new System.Drawing.Size(153, 22);
            this.btnPlochaVystup.Text = "Textový výstup";
            this.btnPlochaVystup.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.btnPlochaVystup.ToolTipText = "Textový výstup";
            this.btnPlochaVystup.Click += new System.EventHandler(this.btnPlochaVystup_Click);
            // 
            // btnTabulka
            // 
            this.btnTabulka.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnTabulkaPripoj,
            this.btnTabulkaOdpoj,
            this.btnTabulkaNapojeniTabulky,
            this.btnTabulkaObnovSeznamPolozek,
            this.btnTabulkaVlastnostiTabulky});
            this.btnTabulka.Image = global::dalviLio.Properties.Resources.imgTabulka;
            this.btnTabulka.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabulka.Name = "btnTabulka";
            this.btnTabulka.Size = new System.Drawing.Size(78, 22);
            this.btnTabulka.Text = "Tabulka";
            // 
            // btnTabulkaPripoj
            // 
            this.btnTabulkaPripoj.Image = global::dalviLio.Properties.Resources.imgConnect;
            this.btnTabulkaPripoj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabulkaPripoj.Name = "btnTabulkaPripoj";
            this.btnTabulkaPripoj.Size = new System.Drawing.Size(197, 22);
            this.btnTabulkaPripoj.Text = "Připoj";
            this.btnTabulkaPripoj.ToolTipText = "Připoj";
            this.btnTabulkaPripoj.Click += new System.EventHandler(this.btnTabulkaPripoj_Click);
            // 
            // btnTabulkaOdpoj
            // 
            this.btnTabulkaOdpoj.Image = global::dalviLio.Properties.Resources.imgDisconnect;
            this.btnTabulkaOdpoj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabulkaOdpoj.Name = "btnTabulkaOdpoj";
            this.btnTabulkaOdpoj.Size = new System.Drawing.Size(197, 22);
            this.btnTabulkaOdpoj.Text = "Odpoj";
            this.btnTabulkaOdpoj.ToolTipText = "Odpoj";
            this.btnTabulkaOdpoj.Click += new System.EventHandler(this.btnTabulkaOdpoj_Click);
            // 
            // btnTabulkaNapojeniTabulky
            // 
            this.btnTabulkaNapojeniTabulky.Image = global::dalviLio.Properties.Resources.imgRelation;
            this.btnTabulkaNapojeniTabulky.ImageTransparentColor = System.Drawing.Color.White;
            this.btnTabulkaNapojeniTabulky.Name = "btnTabulkaNapojeniTabulky";
            this.btnTabulkaNapojeniTabulky.Size = new System.Drawing.Size(197, 22);
            this.btnTabulkaNapojeniTabulky.Text = "Napojení tabulky";
            this.btnTabulkaNapojeniTabulky.ToolTipText = "Napojení tabulky";
            this.btnTabulkaNapojeniTabulky.Click += new System.EventHandler(this.btnTabulkaNapojeniTabulky_Click);
            // 
            // btnTabulkaObnovSeznamPolozek
            // 
            this.btnTabulkaObnovSeznamPolozek.Image = global::dalviLio.Properties.Resources.imgObnov;
            this.btnTabulkaObnovSeznamPolozek.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabulkaObnovSeznamPolozek.Name = "btnTabulkaObnovSeznamPolozek";
            this.btnTabulkaObnovSeznamPolozek.Size = new System.Drawing.Size(197, 22);
            this.btnTabulkaObnovSeznamPolozek.Text = "Obnov seznam položek";
            this.btnTabulkaObnovSeznamPolozek.ToolTipText = "Obnov seznam položek";
            this.btnTabulkaObnovSeznamPolozek.Click += new System.EventHandler(this.btnTabulkaObnovSeznamPolozek_Click);
            // 
            // btnTabulkaVlastnostiTabulky
            // 
            this.btnTabulkaVlastnostiTabulky.Image = global::dalviLio.Properties.Resources.imgSettings;
            this.btnTabulkaVlastnostiTabulky.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabulkaVlastnostiTabulky.Name = "btnTabulkaVlastnostiTabulky";
            this.btnTabulkaVlastnostiTabulky.Size = new System.Drawing.Size(197, 22);
            this.btnTabulkaVlastnostiTabulky.Text = "Vlastnosti";
            this.btnTabulkaVlastnostiTabulky.ToolTipText = "Vlastnosti";
            this.btnTabulkaVlastnostiTabulky.Click += new System.EventHandler(this.btnTabulkaVlastnostiTabulky_Click);
            // 
            // btnPolozka
            // 
            this.btnPolozka.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPolozkaSmaz,
            this.btnPolozkaVlastnosti});
            this.btnPolozka.Image = global::dalviLio.Properties.Resources.imgVolby;
            this.btnPolozka.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPolozka.Name = "btnPolozka";
            this.btnPolozka.Size = new System.Drawing.Size(77, 22);
            this.btnPolozka.Text = "Položka";
            // 
            // btnPolozkaSmaz
            // 
            this.btnPolozkaSmaz.Image = global::dalviLio.Properties.Resources.imgSmaz;
            this.btnPolozkaSmaz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPolozkaSmaz.Name = "btnPolozkaSmaz";
            this.btnPolozkaSmaz.Size = new System.Drawing.Size(125, 22);
            this.btnPolozkaSmaz.Text = "Smaž";
            this.btnPolozkaSmaz.ToolTipText = "Smaž";
            this.btnPolozkaSmaz.Click += new System.EventHandler(this.btnPolozkaSmaz_Click);
            // 
            // btnPolozkaVlastnosti
            // 
            this.btnPolozkaVlastnosti.Image = global::dalviLio.Properties.Resources.imgSettings;
            this.btnPolozkaVlastnosti.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPolozkaVlastnosti.Name = "btnPolozkaVlastnosti";
            this.btnPolozkaVlastnosti.Size = new System.Drawing.Size(125, 22);
            this.btnPolozkaVlastnosti.Text = "Vlastnosti";
            this.btnPolozkaVlastnosti.ToolTipText = "Vlastnosti";
            this.btnPolozkaVlastnosti.Click += new System.EventHandler(this.btnPolozkaVlastnosti_Click);
            // 
            // RelationTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 462);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.SplitContainer1);
            this.Controls.Add(this.zalozky);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(550, 400);
            this.Name = "RelationTree";
            this.Text = "Relační strom";
            this.Shown += new System.EventHandler(this.RelationTree_Shown);
            
            this.Controls.SetChildIndex(this.zalozky, 0);
            this.Controls.SetChildIndex(this.SplitContainer1, 0);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.SplitContainer1.Panel1.ResumeLayout(false);
            this.SplitContainer1.Panel2.ResumeLayout(false);
            this.SplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Gpolozky)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
#endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer SplitContainer1;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.TabControl zalozky;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton btnPlocha;
        private System.Windows.Forms.ToolStripMenuItem btnPlochaNova;
        private System.Windows.Forms.ToolStripMenuItem btnPlochaSmaz;
        private System.Windows.Forms.ToolStripMenuItem btnPlochaOprav;
        private System.Windows.Forms.ToolStripSeparator ToolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem btnPlochaVystup;
        private System.Windows.Forms.ToolStripDropDownButton btnTabulka;
        private System.Windows.Forms.ToolStripMenuItem btnTabulkaPripoj;
        private System.Windows.Forms.ToolStripMenuItem btnTabulkaOdpoj;
        private System.Windows.Forms.ToolStripMenuItem btnTabulkaNapojeniTabulky;
        private System.Windows.Forms.ToolStripMenuItem btnTabulkaObnovSeznamPolozek;
        private System.Windows.Forms.ToolStripMenuItem btnTabulkaVlastnostiTabulky;
        private System.Windows.Forms.ToolStripDropDownButton btnPolozka;
        private System.Windows.Forms.ToolStripMenuItem btnPolozkaSmaz;
        private System.Windows.Forms.ToolStripMenuItem btnPolozkaVlastnosti;
        private Dapfor.Net.Ui.Grid Gpolozky;
	}
}

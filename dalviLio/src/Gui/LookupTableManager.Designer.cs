namespace dalviLio.Gui
{
    partial class LookupTableManager
    {
        /// <summary>
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Uvolněte všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">hodnota true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kód vygenerovaný pomocí Návrháře Windows Form

        /// <summary>
        /// Metoda vyžadovaná pro podporu Návrháře - neupravovat
        /// obsah této metody pomocí editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            Dapfor.Net.Ui.Header header1 = new Dapfor.Net.Ui.Header();
            Dapfor.Net.Ui.Column column1 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column2 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column3 = new Dapfor.Net.Ui.Column();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.BTNuloz = new dalviLio.Gui.Controls.ToolStripBindableButton();
            this.BTNUlozitJako = new System.Windows.Forms.ToolStripButton();
            this.BTNodeslat = new System.Windows.Forms.ToolStripButton();
            this.BTNTisk = new System.Windows.Forms.ToolStripButton();
            this.BTNexportImport = new System.Windows.Forms.ToolStripButton();
            this.BTNsmazat = new System.Windows.Forms.ToolStripButton();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.Gciselniky = new Dapfor.Net.Ui.Grid();
            this.Gdata = new Dapfor.Net.Ui.Grid();
            this.SFDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Gciselniky)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Gdata)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BTNuloz,
            this.BTNUlozitJako,
            this.BTNodeslat,
            this.BTNTisk,
            this.BTNexportImport,
            this.BTNsmazat});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(479, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // BTNuloz
            // 
            this.BTNuloz.Image = global::dalviLio.Properties.Resources.imgSave;
            this.BTNuloz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTNuloz.Name = "BTNuloz";
            this.BTNuloz.Size = new System.Drawing.Size(95, 22);
            this.BTNuloz.Text = "Uložit změny";
            this.BTNuloz.ToolTipText = "Uložit změny (Ctrl+S)";
            this.BTNuloz.Click += new System.EventHandler(this.BTNuloz_Click);
            // 
            // BTNUlozitJako
            // 
            this.BTNUlozitJako.Image = global::dalviLio.Properties.Resources.imgExcel32;
            this.BTNUlozitJako.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTNUlozitJako.Name = "BTNUlozitJako";
            this.BTNUlozitJako.Size = new System.Drawing.Size(91, 22);
            this.BTNUlozitJako.Text = "Uložit jako...";
            this.BTNUlozitJako.Click += new System.EventHandler(this.BTNUlozit_Click);
            // 
            // BTNodeslat
            // 
            this.BTNodeslat.Image = global::dalviLio.Properties.Resources.imgMail2;
            this.BTNodeslat.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTNodeslat.Name = "BTNodeslat";
            this.BTNodeslat.Size = new System.Drawing.Size(67, 22);
            this.BTNodeslat.Text = "Odeslat";
            this.BTNodeslat.Click += new System.EventHandler(this.BTNodeslat_Click);
            // 
            // BTNTisk
            // 
            this.BTNTisk.Image = global::dalviLio.Properties.Resources.imgPrint;
            this.BTNTisk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTNTisk.Name = "BTNTisk";
            this.BTNTisk.Size = new System.Drawing.Size(48, 22);
            this.BTNTisk.Text = "Tisk";
            this.BTNTisk.Click += new System.EventHandler(this.BTNTisk_Click);
            // 
            // BTNexportImport
            // 
            this.BTNexportImport.Image = global::dalviLio.Properties.Resources.imgExchange;
            this.BTNexportImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTNexportImport.Name = "BTNexportImport";
            this.BTNexportImport.Size = new System.Drawing.Size(101, 22);
            this.BTNexportImport.Text = "Export/Import";
            this.BTNexportImport.Click += new System.EventHandler(this.BTNexportImport_Click);
            // 
            // BTNsmazat
            // 
            this.BTNsmazat.Image = global::dalviLio.Properties.Resources.imgSmaz;
            this.BTNsmazat.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTNsmazat.Name = "BTNsmazat";
            this.BTNsmazat.Size = new System.Drawing.Size(65, 22);
            this.BTNsmazat.Text = "Smazat";
            this.BTNsmazat.Click += new System.EventHandler(this.BTNsmazat_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 25);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.Gciselniky);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.Gdata);
            this.splitContainer.Size = new System.Drawing.Size(984, 637);
            this.splitContainer.SplitterDistance = 290;
            this.splitContainer.TabIndex = 2;
            // 
            // Gciselniky
            // 
            this.Gciselniky.Appearance.HorizontalLines = true;
            this.Gciselniky.Appearance.VerticalLines = true;
            this.Gciselniky.DataConnection.AllowNew = false;
            this.Gciselniky.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Gciselniky.FocusSettings.Color = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Gciselniky.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))))
            , true, System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))), Dapfor.Net.Ui.GradientDirection.Horizontal);
            column1.Adjustable = false;
            column1.Configurable = false;
            column1.Groupable = false;
            column1.Id = "Caption";
            column1.Movable = false;
            column1.Name = "Číselník";
            column1.Resizable = false;
            column1.SummaryColor = System.Drawing.SystemColors.ControlText;
            column1.Width = 120;
            column2.Id = "RecordCount";
            column2.Name = "Počet záznamů";
            column2.SummaryColor = System.Drawing.SystemColors.ControlText;
            column2.Width = 60;
            column3.Id = "LastChange";
            column3.Name = "Poslední změna";
            column3.SummaryColor = System.Drawing.SystemColors.ControlText;
            column3.Width = 60;
            header1.Columns.Add(column1);
            header1.Columns.Add(column2);
            header1.Columns.Add(column3);
            header1.StretchMode = Dapfor.Net.Ui.ColumnStretchMode.Last;
            this.Gciselniky.Headers.Add(header1);
            this.Gciselniky.Hierarchy.ButtonBehaviour = Dapfor.Net.Ui.ExpansionButtonBehaviour.AlwaysVisible;
            this.Gciselniky.Location = new System.Drawing.Point(0, 0);
            this.Gciselniky.Name = "Gciselniky";
            this.Gciselniky.Selection.Color = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Gciselniky.Selection.LassoSelectionEnabled = false;
            this.Gciselniky.Selection.MultipleEnabled = false;
            this.Gciselniky.Size = new System.Drawing.Size(288, 635);
            this.Gciselniky.TabIndex = 0;
            this.Gciselniky.Text = "grid1";
            this.Gciselniky.SelectionChanged += new System.EventHandler<Dapfor.Net.Ui.GridRowEventArgs>(this.Gciselniky_SelectionChanged);
            // 
            // Gdata
            // 
            this.Gdata.Appearance.HorizontalFullSizeLines = false;
            this.Gdata.Appearance.HorizontalLines = true;
            this.Gdata.Appearance.VerticalLines = true;
            this.Gdata.Appearance.VerticalLinesColor = System.Drawing.Color.Silver;
            this.Gdata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Gdata.EditInPlace.AdjustAfterEdit = false;
            this.Gdata.EditInPlace.HotFrameColor = System.Drawing.Color.Green;
            this.Gdata.FocusSettings.Color = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Gdata.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))))
            , true, System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))), Dapfor.Net.Ui.GradientDirection.Horizontal);
            this.Gdata.Highlighting.Enabled = false;
            this.Gdata.Location = new System.Drawing.Point(0, 0);
            this.Gdata.Name = "Gdata";
            this.Gdata.RowSelector.Visible = true;
            this.Gdata.Selection.Color = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Gdata.Size = new System.Drawing.Size(688, 635);
            this.Gdata.TabIndex = 0;
            this.Gdata.Text = "grid1";
            this.Gdata.ValidateCell += new System.EventHandler<Dapfor.Net.Ui.ValidateCellEventArgs>(this.Gdata_ValidateCell);
            this.Gdata.CellEditor += new System.EventHandler<Dapfor.Net.Ui.GridCellEditableEventArgs>(this.Gdata_CellEditor);
            this.Gdata.CellEndEdit += new System.EventHandler<Dapfor.Net.Ui.GridCellEndEditEventArgs>(this.Gdata_CellEndEdit);
            this.Gdata.PaintCell += new System.EventHandler<Dapfor.Net.Ui.PaintCellEventArgs>(this.Gdata_PaintCell);
            this.Gdata.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Gdata_KeyDown);
            // 
            // SFDialog
            // 
            this.SFDialog.DefaultExt = "xls";
            this.SFDialog.FileName = "data.xls";
            this.SFDialog.Filter = "Sešit aplikace Excel|*.xls|Sešit aplikace Excel 2007|*.xlsx";
            this.SFDialog.RestoreDirectory = true;
            this.SFDialog.Title = "Uložit jako...";
            // 
            // LookupTableManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.toolStrip1);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "LookupTableManager";
            this.Text = "Správce číselníků";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LookupTableManager_FormClosing);
            this.Shown += new System.EventHandler(this.LookupTableManager_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LookupTableManager_KeyDown);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.splitContainer, 0);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Gciselniky)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Gdata)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton BTNTisk;
        private System.Windows.Forms.SplitContainer splitContainer;
        private Dapfor.Net.Ui.Grid Gciselniky;
        private Dapfor.Net.Ui.Grid Gdata;
        private System.Windows.Forms.ToolStripButton BTNUlozitJako;
        private System.Windows.Forms.SaveFileDialog SFDialog;
        private System.Windows.Forms.ToolStripButton BTNexportImport;
        private System.Windows.Forms.ToolStripButton BTNsmazat;
        private dalviLio.Gui.Controls.ToolStripBindableButton BTNuloz;
        private System.Windows.Forms.ToolStripButton BTNodeslat;
    }
}

namespace dalviLio.Gui
{
    using Dapfor.Net.Ui;
    partial class LookupTableViewer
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

        private void InitializeComponent()
        {
            Dapfor.Net.Ui.Header header1 = new Dapfor.Net.Ui.Header();
            Dapfor.Net.Ui.Column dataColumnRuntimeProperties1 = new Dapfor.Net.Ui.Column();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.BTNUlozit = new System.Windows.Forms.ToolStripButton();
            this.BTNodeslat = new System.Windows.Forms.ToolStripButton();
            this.BTNTisk = new System.Windows.Forms.ToolStripButton();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.Gciselniky = new Dapfor.Net.Ui.Grid();
            this.Gtable = new Dapfor.Net.Ui.Grid();
            this.SFDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Gciselniky)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Gtable)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BTNUlozit,
            this.BTNodeslat,
            this.BTNTisk});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(218, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // BTNUlozit
            // 
            this.BTNUlozit.Image = global::dalviLio.Properties.Resources.imgSave;
            this.BTNUlozit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BTNUlozit.Name = "BTNUlozit";
            this.BTNUlozit.Size = new System.Drawing.Size(91, 22);
            this.BTNUlozit.Text = "Uložit jako...";
            this.BTNUlozit.Click += new System.EventHandler(this.BTNUlozit_Click);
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
            this.splitContainer.Panel2.Controls.Add(this.Gtable);
            this.splitContainer.Size = new System.Drawing.Size(684, 437);
            this.splitContainer.SplitterDistance = 228;
            this.splitContainer.TabIndex = 2;
            // 
            // Gciselniky
            // 
            this.Gciselniky.Appearance.HorizontalLines = true;
            this.Gciselniky.Appearance.VerticalLines = true;
            this.Gciselniky.DataConnection.AllowNew = false;
            this.Gciselniky.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Gciselniky.FocusSettings.Color = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Gciselniky.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240))))), true, System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))), Dapfor.Net.Ui.GradientDirection.Vertical);
            dataColumnRuntimeProperties1.Adjustable = false;
            dataColumnRuntimeProperties1.Configurable = false;
            dataColumnRuntimeProperties1.Groupable = false;
            dataColumnRuntimeProperties1.Id = "Caption";
            dataColumnRuntimeProperties1.Movable = false;
            dataColumnRuntimeProperties1.Name = "Číselník";
            dataColumnRuntimeProperties1.Resizable = false;
            dataColumnRuntimeProperties1.SummaryColor = System.Drawing.SystemColors.ControlText;
            dataColumnRuntimeProperties1.Width = 60;
            header1.Columns.Add(dataColumnRuntimeProperties1);
            header1.StretchMode = Dapfor.Net.Ui.ColumnStretchMode.Column;
            this.Gciselniky.Headers.Add(header1);
            this.Gciselniky.Hierarchy.ButtonBehaviour = Dapfor.Net.Ui.ExpansionButtonBehaviour.DblClick;
            this.Gciselniky.Location = new System.Drawing.Point(0, 0);
            this.Gciselniky.Name = "Gciselniky";
            this.Gciselniky.Selection.Color = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Gciselniky.Selection.LassoSelectionEnabled = false;
            this.Gciselniky.Selection.MultipleEnabled = false;
            this.Gciselniky.Size = new System.Drawing.Size(226, 435);
            this.Gciselniky.TabIndex = 0;
            this.Gciselniky.Text = "grid1";
            this.Gciselniky.SelectionChanged += new System.EventHandler<Dapfor.Net.Ui.GridRowEventArgs>(this.Gciselniky_SelectionChanged);
            // 
            // Gtable
            // 
            this.Gtable.Appearance.HorizontalLines = true;
            this.Gtable.Appearance.VerticalLines = true;
            this.Gtable.DataConnection.AllowNew = false;
            this.Gtable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Gtable.EditInPlace.Enabled = false;
            this.Gtable.FocusSettings.Color = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Gtable.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240))))), true, System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))), Dapfor.Net.Ui.GradientDirection.Vertical);
            this.Gtable.Location = new System.Drawing.Point(0, 0);
            this.Gtable.Name = "Gtable";
            this.Gtable.RowSelector.Visible = true;
            this.Gtable.Selection.Color = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Gtable.Selection.LassoSelectionEnabled = false;
            this.Gtable.Selection.MultipleEnabled = false;
            this.Gtable.Size = new System.Drawing.Size(450, 435);
            this.Gtable.TabIndex = 0;
            this.Gtable.Text = "grid1";
            // 
            // SFDialog
            // 
            this.SFDialog.DefaultExt = "xls";
            this.SFDialog.FileName = "data.xls";
            this.SFDialog.Filter = "Sešit aplikace Excel|*.xls|Sešit aplikace Excel 2007|*.xlsx";
            this.SFDialog.RestoreDirectory = true;
            this.SFDialog.Title = "Uložit jako...";
            // 
            // LookupTableViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 462);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "LookupTableViewer";
            this.Text = "Číselníky";
            this.Shown += new System.EventHandler(this.LookupTableViewer_Shown);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.splitContainer, 0);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Gciselniky)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Gtable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton BTNTisk;
        private System.Windows.Forms.SplitContainer splitContainer;
        private Grid Gciselniky;
        private Grid Gtable;
        private System.Windows.Forms.ToolStripButton BTNUlozit;
        private System.Windows.Forms.SaveFileDialog SFDialog;
        private System.Windows.Forms.ToolStripButton BTNodeslat;

    }
}

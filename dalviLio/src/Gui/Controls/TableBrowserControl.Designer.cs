namespace dalviLio.Gui.Controls
{
  partial class TableBrowserControl
  {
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

    private void InitializeComponent()
    {
      Dapfor.Net.Ui.Header header1 = new Dapfor.Net.Ui.Header();
      this.TSLPopis = new System.Windows.Forms.ToolStripStatusLabel();
      this.TSLPocetVetCislo = new System.Windows.Forms.ToolStripStatusLabel();
      this.grid = new Dapfor.Net.Ui.Grid();
      this.TSLPocetVet = new System.Windows.Forms.ToolStripStatusLabel();
      this.BTNOprava = new System.Windows.Forms.ToolStripButton();
      this.SFDialog = new System.Windows.Forms.SaveFileDialog();
      this.BTNUlozit = new System.Windows.Forms.ToolStripButton();
      this.BTNTisk = new System.Windows.Forms.ToolStripButton();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.BTNodeslat = new System.Windows.Forms.ToolStripButton();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.btnZavri = new System.Windows.Forms.ToolStripButton();
      ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
      this.toolStrip1.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // TSLPopis
      // 
      this.TSLPopis.Name = "TSLPopis";
      this.TSLPopis.Size = new System.Drawing.Size(512, 17);
      this.TSLPopis.Spring = true;
      this.TSLPopis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TSLPocetVetCislo
      // 
      this.TSLPocetVetCislo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.TSLPocetVetCislo.ForeColor = System.Drawing.Color.Red;
      this.TSLPocetVetCislo.Name = "TSLPocetVetCislo";
      this.TSLPocetVetCislo.Size = new System.Drawing.Size(14, 17);
      this.TSLPocetVetCislo.Text = "0";
      // 
      // grid
      // 
      this.grid.Appearance.HorizontalLines = true;
      this.grid.Appearance.VerticalLines = true;
      this.grid.DataConnection.AllowNew = false;
      this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grid.FocusSettings.Color = System.Drawing.Color.FromArgb(10, 51, 153, 255);
      this.grid.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(240, 240, 240), true, System.Drawing.Color.FromArgb(220, 220, 220), Dapfor.Net.Ui.GradientDirection.Vertical);
      header1.GroupingEnabled = true;
      this.grid.Headers.Add(header1);
      this.grid.Hierarchy.EnableHierarchicalFields = false;
      this.grid.Hierarchy.EnableHierarchicalLines = false;
      this.grid.Location = new System.Drawing.Point(0, 25);
      this.grid.Name = "grid";
      this.grid.RowSelector.Visible = true;
      this.grid.Selection.Color = System.Drawing.Color.FromArgb(80, 51, 153, 255);
      this.grid.Selection.LassoSelectionEnabled = false;
      this.grid.Selection.MultipleEnabled = false;
      this.grid.Size = new System.Drawing.Size(600, 353);
      this.grid.TabIndex = 4;
      this.grid.Text = "grid1";
      // 
      // TSLPocetVet
      // 
      this.TSLPocetVet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.TSLPocetVet.Name = "TSLPocetVet";
      this.TSLPocetVet.Size = new System.Drawing.Size(59, 17);
      this.TSLPocetVet.Text = "Počet vět:";
      // 
      // BTNOprava
      // 
      this.BTNOprava.Image = global::dalviLio.Properties.Resources.imgOprava;
      this.BTNOprava.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BTNOprava.Name = "BTNOprava";
      this.BTNOprava.Size = new System.Drawing.Size(146, 22);
      this.BTNOprava.Text = "Oprava tiskové sestavy";
      this.BTNOprava.Click += new System.EventHandler(this.BTNOprava_Click);
      // 
      // SFDialog
      // 
      this.SFDialog.DefaultExt = "xls";
      this.SFDialog.FileName = "data.xls";
      this.SFDialog.Filter = "Sešit aplikace Excel|*.xls|Sešit aplikace Excel 2007|*.xlsx";
      this.SFDialog.RestoreDirectory = true;
      this.SFDialog.Title = "Uložit jako...";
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
      // BTNTisk
      // 
      this.BTNTisk.Image = global::dalviLio.Properties.Resources.imgPrint;
      this.BTNTisk.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.BTNTisk.Name = "BTNTisk";
      this.BTNTisk.Size = new System.Drawing.Size(48, 22);
      this.BTNTisk.Text = "Tisk";
      this.BTNTisk.Click += new System.EventHandler(this.BTNTisk_Click);
      // 
      // toolStrip1
      // 
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BTNUlozit,
            this.BTNodeslat,
            this.BTNTisk,
            this.BTNOprava,
            this.btnZavri});
      this.toolStrip1.Location = new System.Drawing.Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(600, 25);
      this.toolStrip1.TabIndex = 3;
      this.toolStrip1.Text = "toolStrip1";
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
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSLPopis,
            this.TSLPocetVet,
            this.TSLPocetVetCislo});
      this.statusStrip1.Location = new System.Drawing.Point(0, 378);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(600, 22);
      this.statusStrip1.SizingGrip = false;
      this.statusStrip1.TabIndex = 5;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // btnZavri
      // 
      this.btnZavri.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.btnZavri.Image = global::dalviLio.Properties.Resources.imgKonec;
      this.btnZavri.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnZavri.Name = "btnZavri";
      this.btnZavri.Size = new System.Drawing.Size(53, 22);
      this.btnZavri.Text = "Zavři";
      this.btnZavri.Visible = false;
      this.btnZavri.Click += new System.EventHandler(this.btnZavri_Click);
      // 
      // TableBrowserControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.grid);
      this.Controls.Add(this.toolStrip1);
      this.Controls.Add(this.statusStrip1);
      this.MinimumSize = new System.Drawing.Size(600, 400);
      this.Name = "TableBrowserControl";
      this.Size = new System.Drawing.Size(600, 400);
      ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.ToolStripStatusLabel TSLPopis;
    private System.Windows.Forms.ToolStripStatusLabel TSLPocetVetCislo;
    private Dapfor.Net.Ui.Grid grid;
    private System.Windows.Forms.ToolStripStatusLabel TSLPocetVet;
    private System.Windows.Forms.ToolStripButton BTNOprava;
    private System.Windows.Forms.SaveFileDialog SFDialog;
    private System.Windows.Forms.ToolStripButton BTNUlozit;
    private System.Windows.Forms.ToolStripButton BTNTisk;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripButton BTNodeslat;
    private System.Windows.Forms.ToolStripButton btnZavri;
  }
}

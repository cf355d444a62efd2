namespace dalviLio.Gui.Private
{
    partial class FormCiselnikExportImport
    {
        /// <summary>
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Uvolněte všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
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
        /// Metoda vyžadovaná pro podporu Návrháře - neupravujte
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.CLBciselniky = new System.Windows.Forms.CheckedListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TBadresar = new System.Windows.Forms.TextBox();
            this.BTNadresar = new System.Windows.Forms.Button();
            this.BTNexport = new System.Windows.Forms.Button();
            this.BTNimport = new System.Windows.Forms.Button();
            this.BTNzavrit = new System.Windows.Forms.Button();
            this.FBDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Číselníky";
            // 
            // CLBciselniky
            // 
            this.CLBciselniky.CheckOnClick = true;
            this.CLBciselniky.FormattingEnabled = true;
            this.CLBciselniky.Location = new System.Drawing.Point(15, 25);
            this.CLBciselniky.Name = "CLBciselniky";
            this.CLBciselniky.Size = new System.Drawing.Size(313, 184);
            this.CLBciselniky.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 218);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Adresář";
            // 
            // TBadresar
            // 
            this.TBadresar.Location = new System.Drawing.Point(15, 234);
            this.TBadresar.Name = "TBadresar";
            this.TBadresar.Size = new System.Drawing.Size(280, 20);
            this.TBadresar.TabIndex = 3;
            // 
            // BTNadresar
            // 
            this.BTNadresar.Location = new System.Drawing.Point(301, 232);
            this.BTNadresar.Name = "BTNadresar";
            this.BTNadresar.Size = new System.Drawing.Size(27, 23);
            this.BTNadresar.TabIndex = 4;
            this.BTNadresar.Text = "...";
            this.BTNadresar.UseVisualStyleBackColor = true;
            this.BTNadresar.Click += new System.EventHandler(this.BTNadresar_Click);
            // 
            // BTNexport
            // 
            this.BTNexport.Location = new System.Drawing.Point(15, 270);
            this.BTNexport.Name = "BTNexport";
            this.BTNexport.Size = new System.Drawing.Size(75, 23);
            this.BTNexport.TabIndex = 5;
            this.BTNexport.Text = "Export";
            this.BTNexport.UseVisualStyleBackColor = true;
            this.BTNexport.Click += new System.EventHandler(this.BTNexport_Click);
            // 
            // BTNimport
            // 
            this.BTNimport.Location = new System.Drawing.Point(96, 270);
            this.BTNimport.Name = "BTNimport";
            this.BTNimport.Size = new System.Drawing.Size(75, 23);
            this.BTNimport.TabIndex = 6;
            this.BTNimport.Text = "Import";
            this.BTNimport.UseVisualStyleBackColor = true;
            this.BTNimport.Click += new System.EventHandler(this.BTNimport_Click);
            // 
            // BTNzavrit
            // 
            this.BTNzavrit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BTNzavrit.Location = new System.Drawing.Point(253, 270);
            this.BTNzavrit.Name = "BTNzavrit";
            this.BTNzavrit.Size = new System.Drawing.Size(75, 23);
            this.BTNzavrit.TabIndex = 7;
            this.BTNzavrit.Text = "Zavřít";
            this.BTNzavrit.UseVisualStyleBackColor = true;
            this.BTNzavrit.Click += new System.EventHandler(this.BTNzavrit_Click);
            // 
            // FormCiselnikExportImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BTNzavrit;
            this.ClientSize = new System.Drawing.Size(340, 305);
            this.Controls.Add(this.BTNzavrit);
            this.Controls.Add(this.BTNimport);
            this.Controls.Add(this.BTNexport);
            this.Controls.Add(this.BTNadresar);
            this.Controls.Add(this.TBadresar);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CLBciselniky);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCiselnikExportImport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Export a import číselníků";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox CLBciselniky;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TBadresar;
        private System.Windows.Forms.Button BTNadresar;
        private System.Windows.Forms.Button BTNexport;
        private System.Windows.Forms.Button BTNimport;
        private System.Windows.Forms.Button BTNzavrit;
        private System.Windows.Forms.FolderBrowserDialog FBDialog;
    }
}

namespace dalviLio.Gui
{
    partial class TableBrowser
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
            this.tableBrowserControl = new dalviLio.Gui.Controls.TableBrowserControl();
            this.SuspendLayout();
            // 
            // tableBrowserControl
            // 
            this.tableBrowserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableBrowserControl.Location = new System.Drawing.Point(0, 0);
            this.tableBrowserControl.Name = "tableBrowserControl";
            this.tableBrowserControl.Size = new System.Drawing.Size(634, 412);
            this.tableBrowserControl.TabIndex = 0;
            // 
            // TableBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 412);
            this.Controls.Add(this.tableBrowserControl);
            this.Name = "TableBrowser";
            this.Text = "Tabulka";
            this.ResumeLayout(false);

        }

        #endregion

        private dalviLio.Gui.Controls.TableBrowserControl tableBrowserControl;
    }
}

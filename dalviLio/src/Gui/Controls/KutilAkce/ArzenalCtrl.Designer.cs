namespace dalviLio.Gui.Controls.KutilAkce
{
    internal class ArzenalCtrl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.TextBox TBNazev;
        internal System.Windows.Forms.TextBox TBNazevTabulky;
        private System.Windows.Forms.Label label4;
        internal System.Windows.Forms.ErrorProvider errorProvider;
        internal System.Windows.Forms.Label LBdotaz;
        internal System.Windows.Forms.TextBox TBdotaz;
        internal System.Windows.Forms.Button BTNfind;
        private System.Windows.Forms.ToolTip toolTip1;

        public ArzenalCtrl()
        {
            InitializeComponent();
        }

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

        /// <summary> 
        /// Metoda vyžadovaná pro podporu Návrháře - neupravujte
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.LBdotaz = new System.Windows.Forms.Label();
            this.TBNazev = new System.Windows.Forms.TextBox();
            this.TBNazevTabulky = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.TBdotaz = new System.Windows.Forms.TextBox();
            this.BTNfind = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Název akce";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(176, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Název tabulky pro uložení výsledku";
            // 
            // LBdotaz
            // 
            this.LBdotaz.AutoSize = true;
            this.LBdotaz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LBdotaz.Location = new System.Drawing.Point(4, 112);
            this.LBdotaz.Name = "LBdotaz";
            this.LBdotaz.Size = new System.Drawing.Size(128, 13);
            this.LBdotaz.TabIndex = 2;
            this.LBdotaz.Text = "Název dotazu z  Arzenálu";
            // 
            // TBNazev
            // 
            this.TBNazev.Location = new System.Drawing.Point(6, 44);
            this.TBNazev.Name = "TBNazev";
            this.TBNazev.Size = new System.Drawing.Size(250, 20);
            this.TBNazev.TabIndex = 3;
            // 
            // TBNazevTabulky
            // 
            this.TBNazevTabulky.Location = new System.Drawing.Point(6, 87);
            this.TBNazevTabulky.Name = "TBNazevTabulky";
            this.TBNazevTabulky.Size = new System.Drawing.Size(250, 20);
            this.TBNazevTabulky.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(500, 25);
            this.label4.TabIndex = 6;
            this.label4.Text = "Dotaz do hlavní databáze pomocí Arzenálu";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // TBdotaz
            // 
            this.TBdotaz.Location = new System.Drawing.Point(7, 129);
            this.TBdotaz.Name = "TBdotaz";
            this.TBdotaz.ReadOnly = true;
            this.TBdotaz.Size = new System.Drawing.Size(458, 20);
            this.TBdotaz.TabIndex = 7;
            // 
            // BTNfind
            // 
            this.BTNfind.FlatAppearance.BorderSize = 0;
            this.BTNfind.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.BTNfind.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.BTNfind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTNfind.Image = global::dalviLio.Properties.Resources.imgSearch;
            this.BTNfind.Location = new System.Drawing.Point(469, 128);
            this.BTNfind.Margin = new System.Windows.Forms.Padding(0);
            this.BTNfind.Name = "BTNfind";
            this.BTNfind.Size = new System.Drawing.Size(21, 21);
            this.BTNfind.TabIndex = 9;
            this.toolTip1.SetToolTip(this.BTNfind, "Vybrat dotaz");
            this.BTNfind.UseVisualStyleBackColor = true;
            // 
            // ArzenalCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BTNfind);
            this.Controls.Add(this.TBdotaz);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.TBNazevTabulky);
            this.Controls.Add(this.TBNazev);
            this.Controls.Add(this.LBdotaz);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "ArzenalCtrl";
            this.Size = new System.Drawing.Size(500, 400);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

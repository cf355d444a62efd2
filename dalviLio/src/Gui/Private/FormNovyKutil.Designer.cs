namespace dalviLio.Gui.Private
{
    partial class FormNovyKutil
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
            this.TBnazev = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TBkategorie = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LBakce = new System.Windows.Forms.ListBox();
            this.CBtyp = new System.Windows.Forms.ComboBox();
            this.BTNpridat = new System.Windows.Forms.Button();
            this.BTNodebrat = new System.Windows.Forms.Button();
            this.panelAkce = new System.Windows.Forms.Panel();
            this.BTNok = new System.Windows.Forms.Button();
            this.BTNcancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Název";
            // 
            // TBnazev
            // 
            this.TBnazev.Location = new System.Drawing.Point(70, 12);
            this.TBnazev.Name = "TBnazev";
            this.TBnazev.Size = new System.Drawing.Size(250, 20);
            this.TBnazev.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(340, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Kategorie";
            // 
            // TBkategorie
            // 
            this.TBkategorie.Location = new System.Drawing.Point(400, 12);
            this.TBkategorie.Name = "TBkategorie";
            this.TBkategorie.Size = new System.Drawing.Size(318, 20);
            this.TBkategorie.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Akce";
            // 
            // LBakce
            // 
            this.LBakce.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.LBakce.FormattingEnabled = true;
            this.LBakce.Location = new System.Drawing.Point(15, 61);
            this.LBakce.Name = "LBakce";
            this.LBakce.Size = new System.Drawing.Size(190, 316);
            this.LBakce.TabIndex = 5;
            this.LBakce.SelectedIndexChanged += new System.EventHandler(this.LBakce_SelectedIndexChanged);
            // 
            // CBtyp
            // 
            this.CBtyp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CBtyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBtyp.FormattingEnabled = true;
            this.CBtyp.Location = new System.Drawing.Point(15, 385);
            this.CBtyp.Name = "CBtyp";
            this.CBtyp.Size = new System.Drawing.Size(190, 21);
            this.CBtyp.TabIndex = 6;
            // 
            // BTNpridat
            // 
            this.BTNpridat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BTNpridat.Location = new System.Drawing.Point(15, 412);
            this.BTNpridat.Name = "BTNpridat";
            this.BTNpridat.Size = new System.Drawing.Size(60, 23);
            this.BTNpridat.TabIndex = 7;
            this.BTNpridat.Text = "Přidat";
            this.BTNpridat.UseVisualStyleBackColor = true;
            this.BTNpridat.Click += new System.EventHandler(this.BTNpridat_Click);
            // 
            // BTNodebrat
            // 
            this.BTNodebrat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BTNodebrat.Location = new System.Drawing.Point(79, 412);
            this.BTNodebrat.Name = "BTNodebrat";
            this.BTNodebrat.Size = new System.Drawing.Size(60, 23);
            this.BTNodebrat.TabIndex = 8;
            this.BTNodebrat.Text = "Odebrat";
            this.BTNodebrat.UseVisualStyleBackColor = true;
            this.BTNodebrat.Click += new System.EventHandler(this.BTNodebrat_Click);
            // 
            // panelAkce
            // 
            this.panelAkce.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAkce.AutoScroll = true;
            this.panelAkce.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAkce.Location = new System.Drawing.Point(215, 45);
            this.panelAkce.Name = "panelAkce";
            this.panelAkce.Size = new System.Drawing.Size(503, 390);
            this.panelAkce.TabIndex = 11;
            // 
            // BTNok
            // 
            this.BTNok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BTNok.Location = new System.Drawing.Point(562, 445);
            this.BTNok.Name = "BTNok";
            this.BTNok.Size = new System.Drawing.Size(75, 23);
            this.BTNok.TabIndex = 12;
            this.BTNok.Text = "Uložit";
            this.BTNok.UseVisualStyleBackColor = true;
            this.BTNok.Click += new System.EventHandler(this.BTNok_Click);
            // 
            // BTNcancel
            // 
            this.BTNcancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BTNcancel.Location = new System.Drawing.Point(643, 445);
            this.BTNcancel.Name = "BTNcancel";
            this.BTNcancel.Size = new System.Drawing.Size(75, 23);
            this.BTNcancel.TabIndex = 13;
            this.BTNcancel.Text = "Zrušit";
            this.BTNcancel.UseVisualStyleBackColor = true;
            this.BTNcancel.Click += new System.EventHandler(this.BTNcancel_Click);
            // 
            // FormNovyKutil
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BTNcancel;
            this.ClientSize = new System.Drawing.Size(730, 480);
            this.Controls.Add(this.BTNcancel);
            this.Controls.Add(this.BTNok);
            this.Controls.Add(this.panelAkce);
            this.Controls.Add(this.BTNodebrat);
            this.Controls.Add(this.BTNpridat);
            this.Controls.Add(this.CBtyp);
            this.Controls.Add(this.LBakce);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TBkategorie);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TBnazev);
            this.Controls.Add(this.label1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(746, 518);
            this.Name = "FormNovyKutil";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nový kutil";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TBnazev;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TBkategorie;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox LBakce;
        private System.Windows.Forms.ComboBox CBtyp;
        private System.Windows.Forms.Button BTNpridat;
        private System.Windows.Forms.Button BTNodebrat;
        private System.Windows.Forms.Panel panelAkce;
        private System.Windows.Forms.Button BTNok;
        private System.Windows.Forms.Button BTNcancel;
    }
}

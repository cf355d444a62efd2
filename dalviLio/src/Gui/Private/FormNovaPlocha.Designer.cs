namespace dalviLio.Gui.Private
{
    partial class FormNovaPlocha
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
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TBnazev = new System.Windows.Forms.TextBox();
            this.TBpopis = new System.Windows.Forms.TextBox();
            this.TBzdroj = new System.Windows.Forms.TextBox();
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
            this.TBnazev.Location = new System.Drawing.Point(80, 12);
            this.TBnazev.Name = "TBnazev";
            this.TBnazev.Size = new System.Drawing.Size(248, 20);
            this.TBnazev.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Popis";
            // 
            // TBpopis
            // 
            this.TBpopis.Location = new System.Drawing.Point(80, 38);
            this.TBpopis.Name = "TBpopis";
            this.TBpopis.Size = new System.Drawing.Size(248, 20);
            this.TBpopis.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Zdroj";
            // 
            // TBzdroj
            // 
            this.TBzdroj.Location = new System.Drawing.Point(80, 64);
            this.TBzdroj.Name = "TBzdroj";
            this.TBzdroj.Size = new System.Drawing.Size(248, 20);
            this.TBzdroj.TabIndex = 5;
            // 
            // BTNok
            // 
            this.BTNok.Location = new System.Drawing.Point(172, 100);
            this.BTNok.Name = "BTNok";
            this.BTNok.Size = new System.Drawing.Size(75, 23);
            this.BTNok.TabIndex = 6;
            this.BTNok.Text = "Uložit";
            this.BTNok.UseVisualStyleBackColor = true;
            this.BTNok.Click += new System.EventHandler(this.BTNok_Click);
            // 
            // BTNcancel
            // 
            this.BTNcancel.Location = new System.Drawing.Point(253, 100);
            this.BTNcancel.Name = "BTNcancel";
            this.BTNcancel.Size = new System.Drawing.Size(75, 23);
            this.BTNcancel.TabIndex = 7;
            this.BTNcancel.Text = "Zrušit";
            this.BTNcancel.UseVisualStyleBackColor = true;
            this.BTNcancel.Click += new System.EventHandler(this.BTNcancel_Click);
            // 
            // FormNovaPlocha
            // 
            this.AcceptButton = this.BTNok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BTNcancel;
            this.ClientSize = new System.Drawing.Size(340, 135);
            this.Controls.Add(this.BTNcancel);
            this.Controls.Add(this.BTNok);
            this.Controls.Add(this.TBzdroj);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TBpopis);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TBnazev);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNovaPlocha";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nová plocha";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TBnazev;
        private System.Windows.Forms.TextBox TBpopis;
        private System.Windows.Forms.TextBox TBzdroj;
        private System.Windows.Forms.Button BTNok;
        private System.Windows.Forms.Button BTNcancel;
    }
}

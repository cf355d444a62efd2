namespace dalviLio.Gui
{
    partial class MailForm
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
            this.label = new System.Windows.Forms.Label();
            this.TBmail = new System.Windows.Forms.TextBox();
            this.BTNok = new System.Windows.Forms.Button();
            this.BTNcancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(12, 15);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(180, 13);
            this.label.TabIndex = 0;
            this.label.Text = "E-mailová adresa pro odeslání dat:";
            // 
            // TBmail
            // 
            this.TBmail.Location = new System.Drawing.Point(15, 35);
            this.TBmail.Name = "TBmail";
            this.TBmail.Size = new System.Drawing.Size(313, 20);
            this.TBmail.TabIndex = 1;
            // 
            // BTNok
            // 
            this.BTNok.Location = new System.Drawing.Point(172, 70);
            this.BTNok.Name = "BTNok";
            this.BTNok.Size = new System.Drawing.Size(75, 23);
            this.BTNok.TabIndex = 2;
            this.BTNok.Text = "Odeslat";
            this.BTNok.UseVisualStyleBackColor = true;
            this.BTNok.Click += new System.EventHandler(this.BTNok_Click);
            // 
            // BTNcancel
            // 
            this.BTNcancel.Location = new System.Drawing.Point(253, 70);
            this.BTNcancel.Name = "BTNcancel";
            this.BTNcancel.Size = new System.Drawing.Size(75, 23);
            this.BTNcancel.TabIndex = 3;
            this.BTNcancel.Text = "Zrušit";
            this.BTNcancel.UseVisualStyleBackColor = true;
            this.BTNcancel.Click += new System.EventHandler(this.BTNcancel_Click);
            // 
            // MailForm
            // 
            this.AcceptButton = this.BTNok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BTNcancel;
            this.ClientSize = new System.Drawing.Size(340, 105);
            this.Controls.Add(this.BTNcancel);
            this.Controls.Add(this.BTNok);
            this.Controls.Add(this.TBmail);
            this.Controls.Add(this.label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Odeslání e-mailem";
            this.Shown += new System.EventHandler(this.MailForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label;
        private System.Windows.Forms.TextBox TBmail;
        private System.Windows.Forms.Button BTNok;
        private System.Windows.Forms.Button BTNcancel;
    }
}

using dorneTix.Properties;

namespace dorneTix
{
    partial class WOeditForm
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

        private void InitializeComponent()
        {
            this.woNumberLabel = new System.Windows.Forms.Label();
            this.woNumberTB = new System.Windows.Forms.TextBox();
            this.dateLabel = new System.Windows.Forms.Label();
            this.dateDTP = new System.Windows.Forms.DateTimePicker();
            this.contractorLabel = new System.Windows.Forms.Label();
            this.contractorCB = new System.Windows.Forms.ComboBox();
            this.accountLabel = new System.Windows.Forms.Label();
            this.accountTB = new System.Windows.Forms.TextBox();
            this.invoiceNrLabel = new System.Windows.Forms.Label();
            this.invoiceNrTB = new System.Windows.Forms.TextBox();
            this.invoiceAmountLabel = new System.Windows.Forms.Label();
            this.invoiceAmountTB = new System.Windows.Forms.TextBox();
            this.invoiceDateLabel = new System.Windows.Forms.Label();
            this.invoiceDateDTP = new System.Windows.Forms.DateTimePicker();
            this.okBTN = new System.Windows.Forms.Button();
            this.cancelBTN = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labels and fields, one row each
            // 
            this.woNumberLabel.Location = new System.Drawing.Point(12, 15);
            this.woNumberLabel.Size = new System.Drawing.Size(130, 20);
            this.woNumberLabel.Name = "woNumberLabel";
            this.woNumberLabel.Text = Resources.wonr;
            this.woNumberTB.Location = new System.Drawing.Point(150, 12);
            this.woNumberTB.Size = new System.Drawing.Size(220, 20);
            this.woNumberTB.Name = "woNumberTB";
            this.woNumberTB.TabIndex = 0;

            this.dateLabel.Location = new System.Drawing.Point(12, 45);
            this.dateLabel.Size = new System.Drawing.Size(130, 20);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Text = Resources.date;
            this.dateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateDTP.Location = new System.Drawing.Point(150, 42);
            this.dateDTP.Size = new System.Drawing.Size(220, 20);
            this.dateDTP.Name = "dateDTP";
            this.dateDTP.TabIndex = 1;

            this.contractorLabel.Location = new System.Drawing.Point(12, 75);
            this.contractorLabel.Size = new System.Drawing.Size(130, 20);
            this.contractorLabel.Name = "contractorLabel";
            this.contractorLabel.Text = Resources.company;
            this.contractorCB.Location = new System.Drawing.Point(150, 72);
            this.contractorCB.Size = new System.Drawing.Size(220, 21);
            this.contractorCB.Name = "contractorCB";
            this.contractorCB.TabIndex = 2;

            this.accountLabel.Location = new System.Drawing.Point(12, 105);
            this.accountLabel.Size = new System.Drawing.Size(130, 20);
            this.accountLabel.Name = "accountLabel";
            this.accountLabel.Text = Resources.account;
            this.accountTB.Location = new System.Drawing.Point(150, 102);
            this.accountTB.Size = new System.Drawing.Size(220, 20);
            this.accountTB.Name = "accountTB";
            this.accountTB.TabIndex = 3;

            this.invoiceNrLabel.Location = new System.Drawing.Point(12, 135);
            this.invoiceNrLabel.Size = new System.Drawing.Size(130, 20);
            this.invoiceNrLabel.Name = "invoiceNrLabel";
            this.invoiceNrLabel.Text = Resources.invoicenr;
            this.invoiceNrTB.Location = new System.Drawing.Point(150, 132);
            this.invoiceNrTB.Size = new System.Drawing.Size(220, 20);
            this.invoiceNrTB.Name = "invoiceNrTB";
            this.invoiceNrTB.TabIndex = 4;

            this.invoiceAmountLabel.Location = new System.Drawing.Point(12, 165);
            this.invoiceAmountLabel.Size = new System.Drawing.Size(130, 20);
            this.invoiceAmountLabel.Name = "invoiceAmountLabel";
            this.invoiceAmountLabel.Text = Resources.invoiceTotal;
            this.invoiceAmountTB.Location = new System.Drawing.Point(150, 162);
            this.invoiceAmountTB.Size = new System.Drawing.Size(220, 20);
            this.invoiceAmountTB.Name = "invoiceAmountTB";
            this.invoiceAmountTB.TabIndex = 5;

            this.invoiceDateLabel.Location = new System.Drawing.Point(12, 195);
            this.invoiceDateLabel.Size = new System.Drawing.Size(130, 20);
            this.invoiceDateLabel.Name = "invoiceDateLabel";
            this.invoiceDateLabel.Text = Resources.invoiceDate;
            this.invoiceDateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.invoiceDateDTP.ShowCheckBox = true;
            this.invoiceDateDTP.Location = new System.Drawing.Point(150, 192);
            this.invoiceDateDTP.Size = new System.Drawing.Size(220, 20);
            this.invoiceDateDTP.Name = "invoiceDateDTP";
            this.invoiceDateDTP.TabIndex = 6;
            // 
            // okBTN
            // 
            this.okBTN.Location = new System.Drawing.Point(214, 230);
            this.okBTN.Size = new System.Drawing.Size(75, 25);
            this.okBTN.Name = "okBTN";
            this.okBTN.TabIndex = 7;
            this.okBTN.Text = Resources.ok;
            this.okBTN.Click += new System.EventHandler(this.okBTN_Click);
            // 
            // cancelBTN
            // 
            this.cancelBTN.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBTN.Location = new System.Drawing.Point(295, 230);
            this.cancelBTN.Size = new System.Drawing.Size(75, 25);
            this.cancelBTN.Name = "cancelBTN";
            this.cancelBTN.TabIndex = 8;
            this.cancelBTN.Text = Resources.cancel;
            // 
            // WOeditForm
            // 
            this.AcceptButton = this.okBTN;
            this.CancelButton = this.cancelBTN;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 233, 136);
            this.ClientSize = new System.Drawing.Size(384, 267);
            this.Controls.Add(this.woNumberLabel);
            this.Controls.Add(this.woNumberTB);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.dateDTP);
            this.Controls.Add(this.contractorLabel);
            this.Controls.Add(this.contractorCB);
            this.Controls.Add(this.accountLabel);
            this.Controls.Add(this.accountTB);
            this.Controls.Add(this.invoiceNrLabel);
            this.Controls.Add(this.invoiceNrTB);
            this.Controls.Add(this.invoiceAmountLabel);
            this.Controls.Add(this.invoiceAmountTB);
            this.Controls.Add(this.invoiceDateLabel);
            this.Controls.Add(this.invoiceDateDTP);
            this.Controls.Add(this.okBTN);
            this.Controls.Add(this.cancelBTN);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WOeditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Resources.wonr;
            // The work-order manager is TopMost; the dialog must come above it.
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label woNumberLabel;
        private System.Windows.Forms.TextBox woNumberTB;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.DateTimePicker dateDTP;
        private System.Windows.Forms.Label contractorLabel;
        private System.Windows.Forms.ComboBox contractorCB;
        private System.Windows.Forms.Label accountLabel;
        private System.Windows.Forms.TextBox accountTB;
        private System.Windows.Forms.Label invoiceNrLabel;
        private System.Windows.Forms.TextBox invoiceNrTB;
        private System.Windows.Forms.Label invoiceAmountLabel;
        private System.Windows.Forms.TextBox invoiceAmountTB;
        private System.Windows.Forms.Label invoiceDateLabel;
        private System.Windows.Forms.DateTimePicker invoiceDateDTP;
        private System.Windows.Forms.Button okBTN;
        private System.Windows.Forms.Button cancelBTN;
    }
}

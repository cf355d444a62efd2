namespace dalviLio.Gui
{
    partial class TextBoxWindow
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BTNcancel = new System.Windows.Forms.Button();
            this.BTNok = new System.Windows.Forms.Button();
            this.TB = new System.Windows.Forms.TextBox();
            this.label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // BTNcancel
            // 
            this.BTNcancel.Location = new System.Drawing.Point(239, 88);
            this.BTNcancel.Name = "BTNcancel";
            this.BTNcancel.Size = new System.Drawing.Size(75, 23);
            this.BTNcancel.TabIndex = 0;
            this.BTNcancel.Text = "Zrušit";
            this.BTNcancel.UseVisualStyleBackColor = true;
            this.BTNcancel.Click += new System.EventHandler(this.BTNcancel_Click);
            // 
            // BTNok
            // 
            this.BTNok.Location = new System.Drawing.Point(158, 88);
            this.BTNok.Name = "BTNok";
            this.BTNok.Size = new System.Drawing.Size(75, 23);
            this.BTNok.TabIndex = 1;
            this.BTNok.Text = "Uložit";
            this.BTNok.UseVisualStyleBackColor = true;
            this.BTNok.Click += new System.EventHandler(this.BTNok_Click);
            // 
            // TB
            // 
            this.TB.Location = new System.Drawing.Point(15, 50);
            this.TB.Name = "TB";
            this.TB.Size = new System.Drawing.Size(313, 20);
            this.TB.TabIndex = 2;
            // 
            // label
            // 
            this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label.Location = new System.Drawing.Point(12, 13);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(316, 34);
            this.label.TabIndex = 3;
            this.label.Text = "Zadejte text:";
            // 
            // TextBoxWindow
            // 
            this.AcceptButton = this.BTNok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.BTNcancel;
            this.ClientSize = new System.Drawing.Size(335, 119);
            this.Controls.Add(this.label);
            this.Controls.Add(this.TB);
            this.Controls.Add(this.BTNok);
            this.Controls.Add(this.BTNcancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextBoxWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TextBox Window";
            this.Shown += new System.EventHandler(this.TextBoxWindow_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button BTNcancel;
        private System.Windows.Forms.Button BTNok;
        private System.Windows.Forms.TextBox TB;
        private System.Windows.Forms.Label label;
    }
}

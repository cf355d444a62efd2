namespace dalviLio.Gui.Private
{
    partial class FormNapojeniTabulky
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
            this.LVNapojeni = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.BTNnoveN = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CBnapol = new System.Windows.Forms.ComboBox();
            this.CBzpolN = new System.Windows.Forms.ComboBox();
            this.CBztabN = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.BTNnoveK = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.TBkonstanta = new System.Windows.Forms.TextBox();
            this.CBzpolK = new System.Windows.Forms.ComboBox();
            this.CBztabK = new System.Windows.Forms.ComboBox();
            this.BTNZrusit = new System.Windows.Forms.Button();
            this.BTNUlozit = new System.Windows.Forms.Button();
            this.BTNsmaz = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // LVNapojeni
            // 
            this.LVNapojeni.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.LVNapojeni.Dock = System.Windows.Forms.DockStyle.Top;
            this.LVNapojeni.FullRowSelect = true;
            this.LVNapojeni.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.LVNapojeni.HideSelection = false;
            this.LVNapojeni.Location = new System.Drawing.Point(0, 0);
            this.LVNapojeni.MultiSelect = false;
            this.LVNapojeni.Name = "LVNapojeni";
            this.LVNapojeni.Size = new System.Drawing.Size(483, 126);
            this.LVNapojeni.TabIndex = 0;
            this.LVNapojeni.UseCompatibleStateImageBehavior = false;
            this.LVNapojeni.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 1000;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.BTNnoveN);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.CBnapol);
            this.groupBox1.Controls.Add(this.CBzpolN);
            this.groupBox1.Controls.Add(this.CBztabN);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 126);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(483, 65);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Nové napojení";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(264, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Na položku";
            // 
            // BTNnoveN
            // 
            this.BTNnoveN.Location = new System.Drawing.Point(394, 14);
            this.BTNnoveN.Name = "BTNnoveN";
            this.BTNnoveN.Size = new System.Drawing.Size(75, 43);
            this.BTNnoveN.TabIndex = 10;
            this.BTNnoveN.Text = "Přidat nové napojení";
            this.BTNnoveN.UseVisualStyleBackColor = true;
            this.BTNnoveN.Click += new System.EventHandler(this.BTNnoveN_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(136, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Z položky";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Z tabulky";
            // 
            // CBnapol
            // 
            this.CBnapol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBnapol.FormattingEnabled = true;
            this.CBnapol.Location = new System.Drawing.Point(267, 34);
            this.CBnapol.Name = "CBnapol";
            this.CBnapol.Size = new System.Drawing.Size(121, 21);
            this.CBnapol.TabIndex = 2;
            // 
            // CBzpolN
            // 
            this.CBzpolN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBzpolN.FormattingEnabled = true;
            this.CBzpolN.Location = new System.Drawing.Point(139, 34);
            this.CBzpolN.Name = "CBzpolN";
            this.CBzpolN.Size = new System.Drawing.Size(121, 21);
            this.CBzpolN.TabIndex = 1;
            // 
            // CBztabN
            // 
            this.CBztabN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBztabN.FormattingEnabled = true;
            this.CBztabN.Location = new System.Drawing.Point(12, 34);
            this.CBztabN.Name = "CBztabN";
            this.CBztabN.Size = new System.Drawing.Size(121, 21);
            this.CBztabN.TabIndex = 0;
            this.CBztabN.SelectionChangeCommitted += new System.EventHandler(this.CBztabN_SelectionChangeCommitted);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.BTNnoveK);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.TBkonstanta);
            this.groupBox2.Controls.Add(this.CBzpolK);
            this.groupBox2.Controls.Add(this.CBztabK);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 191);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(483, 65);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Nové napojení - konstanta";
            // 
            // BTNnoveK
            // 
            this.BTNnoveK.Location = new System.Drawing.Point(394, 14);
            this.BTNnoveK.Name = "BTNnoveK";
            this.BTNnoveK.Size = new System.Drawing.Size(75, 43);
            this.BTNnoveK.TabIndex = 11;
            this.BTNnoveK.Text = "Přidat nové napojení";
            this.BTNnoveK.UseVisualStyleBackColor = true;
            this.BTNnoveK.Click += new System.EventHandler(this.BTNnoveK_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Z tabulky";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(136, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Z položky";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(264, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Konstanta";
            // 
            // TBkonstanta
            // 
            this.TBkonstanta.Location = new System.Drawing.Point(267, 34);
            this.TBkonstanta.Name = "TBkonstanta";
            this.TBkonstanta.Size = new System.Drawing.Size(121, 20);
            this.TBkonstanta.TabIndex = 5;
            // 
            // CBzpolK
            // 
            this.CBzpolK.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBzpolK.FormattingEnabled = true;
            this.CBzpolK.Location = new System.Drawing.Point(139, 34);
            this.CBzpolK.Name = "CBzpolK";
            this.CBzpolK.Size = new System.Drawing.Size(121, 21);
            this.CBzpolK.TabIndex = 4;
            // 
            // CBztabK
            // 
            this.CBztabK.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBztabK.FormattingEnabled = true;
            this.CBztabK.Location = new System.Drawing.Point(12, 34);
            this.CBztabK.Name = "CBztabK";
            this.CBztabK.Size = new System.Drawing.Size(121, 21);
            this.CBztabK.TabIndex = 3;
            this.CBztabK.SelectionChangeCommitted += new System.EventHandler(this.CBztabK_SelectionChangeCommitted);
            // 
            // BTNZrusit
            // 
            this.BTNZrusit.Location = new System.Drawing.Point(394, 281);
            this.BTNZrusit.Name = "BTNZrusit";
            this.BTNZrusit.Size = new System.Drawing.Size(75, 23);
            this.BTNZrusit.TabIndex = 9;
            this.BTNZrusit.Text = "Zrušit";
            this.BTNZrusit.UseVisualStyleBackColor = true;
            this.BTNZrusit.Click += new System.EventHandler(this.BTNZrusit_Click);
            // 
            // BTNUlozit
            // 
            this.BTNUlozit.Location = new System.Drawing.Point(313, 281);
            this.BTNUlozit.Name = "BTNUlozit";
            this.BTNUlozit.Size = new System.Drawing.Size(75, 23);
            this.BTNUlozit.TabIndex = 8;
            this.BTNUlozit.Text = "Uložit";
            this.BTNUlozit.UseVisualStyleBackColor = true;
            this.BTNUlozit.Click += new System.EventHandler(this.BTNUlozit_Click);
            // 
            // BTNsmaz
            // 
            this.BTNsmaz.Location = new System.Drawing.Point(12, 281);
            this.BTNsmaz.Name = "BTNsmaz";
            this.BTNsmaz.Size = new System.Drawing.Size(136, 23);
            this.BTNsmaz.TabIndex = 11;
            this.BTNsmaz.Text = "Smazat vybrané napojení";
            this.BTNsmaz.UseVisualStyleBackColor = true;
            this.BTNsmaz.Click += new System.EventHandler(this.BTNsmaz_Click);
            // 
            // FormNapojeniTabulky
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 315);
            this.Controls.Add(this.BTNsmaz);
            this.Controls.Add(this.BTNZrusit);
            this.Controls.Add(this.BTNUlozit);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.LVNapojeni);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNapojeniTabulky";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Napojení tabulky";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView LVNapojeni;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox CBztabN;
        private System.Windows.Forms.Button BTNZrusit;
        private System.Windows.Forms.Button BTNUlozit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button BTNnoveN;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CBnapol;
        private System.Windows.Forms.ComboBox CBzpolN;
        private System.Windows.Forms.Button BTNnoveK;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox TBkonstanta;
        private System.Windows.Forms.ComboBox CBzpolK;
        private System.Windows.Forms.ComboBox CBztabK;
        private System.Windows.Forms.Button BTNsmaz;
    }
}

namespace dorneTix
{
    partial class FilterForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.CBLpriority = new System.Windows.Forms.CheckedListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.CBLtreework = new System.Windows.Forms.CheckedListBox();
            this.RBand = new System.Windows.Forms.RadioButton();
            this.RBor = new System.Windows.Forms.RadioButton();
            this.ApplyBTN = new System.Windows.Forms.Button();
            this.notWOCHB = new System.Windows.Forms.CheckBox();
            this.RBall = new System.Windows.Forms.RadioButton();
            this.RBdue = new System.Windows.Forms.RadioButton();
            this.RBdone = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.CBLpriority);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // CBLpriority
            // 
            this.CBLpriority.BackColor = System.Drawing.SystemColors.Control;
            this.CBLpriority.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CBLpriority.CheckOnClick = true;
            resources.ApplyResources(this.CBLpriority, "CBLpriority");
            this.CBLpriority.FormattingEnabled = true;
            this.CBLpriority.Name = "CBLpriority";
            this.CBLpriority.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.CBLpriority_ItemCheck);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.CBLtreework);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // CBLtreework
            // 
            this.CBLtreework.BackColor = System.Drawing.SystemColors.Control;
            this.CBLtreework.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CBLtreework.CheckOnClick = true;
            resources.ApplyResources(this.CBLtreework, "CBLtreework");
            this.CBLtreework.FormattingEnabled = true;
            this.CBLtreework.Name = "CBLtreework";
            this.CBLtreework.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.CBLpriority_ItemCheck);
            // 
            // RBand
            // 
            resources.ApplyResources(this.RBand, "RBand");
            this.RBand.Checked = true;
            this.RBand.Name = "RBand";
            this.RBand.TabStop = true;
            this.RBand.UseVisualStyleBackColor = true;
            // 
            // RBor
            // 
            resources.ApplyResources(this.RBor, "RBor");
            this.RBor.Name = "RBor";
            this.RBor.UseVisualStyleBackColor = true;
            // 
            // ApplyBTN
            // 
            resources.ApplyResources(this.ApplyBTN, "ApplyBTN");
            this.ApplyBTN.Name = "ApplyBTN";
            this.ApplyBTN.UseVisualStyleBackColor = true;
            this.ApplyBTN.Click += new System.EventHandler(this.ApplyBTN_Click);
            // 
            // notWOCHB
            // 
            resources.ApplyResources(this.notWOCHB, "notWOCHB");
            this.notWOCHB.Name = "notWOCHB";
            this.notWOCHB.UseVisualStyleBackColor = true;
            // 
            // RBall
            // 
            resources.ApplyResources(this.RBall, "RBall");
            this.RBall.Checked = true;
            this.RBall.Name = "RBall";
            this.RBall.TabStop = true;
            this.RBall.UseVisualStyleBackColor = true;
            // 
            // RBdue
            // 
            resources.ApplyResources(this.RBdue, "RBdue");
            this.RBdue.Name = "RBdue";
            this.RBdue.UseVisualStyleBackColor = true;
            // 
            // RBdone
            // 
            resources.ApplyResources(this.RBdone, "RBdone");
            this.RBdone.Name = "RBdone";
            this.RBdone.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.RBdone);
            this.groupBox3.Controls.Add(this.RBall);
            this.groupBox3.Controls.Add(this.RBdue);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // FilterForm
            // 
            this.AcceptButton = this.ApplyBTN;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.notWOCHB);
            this.Controls.Add(this.ApplyBTN);
            this.Controls.Add(this.RBor);
            this.Controls.Add(this.RBand);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckedListBox CBLpriority;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckedListBox CBLtreework;
        private System.Windows.Forms.RadioButton RBand;
        private System.Windows.Forms.RadioButton RBor;
        private System.Windows.Forms.Button ApplyBTN;
        private System.Windows.Forms.CheckBox notWOCHB;
        private System.Windows.Forms.RadioButton RBdone;
        private System.Windows.Forms.RadioButton RBdue;
        private System.Windows.Forms.RadioButton RBall;
        private System.Windows.Forms.GroupBox groupBox3;
    }
}

using System.Windows.Forms;

namespace dorneTix
{
    partial class PhotoBrowser
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhotoBrowser));
            this.buttonR = new System.Windows.Forms.Button();
            this.buttonL = new System.Windows.Forms.Button();
            this.photoCountLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.pictureBox1 = new ZoomPicBox();
            this.LLOpenExternal = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonR
            // 
            this.buttonR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(210)))));
            resources.ApplyResources(this.buttonR, "buttonR");
            this.buttonR.Name = "buttonR";
            this.buttonR.UseVisualStyleBackColor = false;
            this.buttonR.Click += new System.EventHandler(this.buttonR_Click);
            // 
            // buttonL
            // 
            this.buttonL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(210)))));
            resources.ApplyResources(this.buttonL, "buttonL");
            this.buttonL.Name = "buttonL";
            this.buttonL.UseVisualStyleBackColor = false;
            this.buttonL.Click += new System.EventHandler(this.buttonL_Click);
            // 
            // photoCountLabel
            // 
            resources.ApplyResources(this.photoCountLabel, "photoCountLabel");
            this.photoCountLabel.Name = "photoCountLabel";
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.photoCountLabel);
            this.panel1.Controls.Add(this.buttonL);
            this.panel1.Controls.Add(this.descriptionLabel);
            this.panel1.Controls.Add(this.buttonR);
            this.panel1.Controls.Add(this.statusLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = null;
            this.pictureBox1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Zoom = 4F;
            // 
            // LLOpenExternal
            // 
            resources.ApplyResources(this.LLOpenExternal, "LLOpenExternal");
            this.LLOpenExternal.Name = "LLOpenExternal";
            this.LLOpenExternal.VisitedLinkColor = System.Drawing.Color.Blue;
            this.LLOpenExternal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LLOpenExternal_LinkClicked);
            // 
            // PhotoBrowser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(233)))), ((int)(((byte)(136)))));
            this.Controls.Add(this.LLOpenExternal);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "PhotoBrowser";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PhotoBrowser_FormClosed);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Button buttonR;
        private Button buttonL;
        private Label photoCountLabel;
        private Label statusLabel;
        private Label descriptionLabel;
        private ZoomPicBox pictureBox1;
        private Panel panel1;
        private Button button1;
        private LinkLabel LLOpenExternal;
    }
}

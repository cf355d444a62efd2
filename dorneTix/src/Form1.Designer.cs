namespace dorneTix
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.openDbMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.demoDataMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.photoDirMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.filterMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.allTreesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mapMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.workOrdersMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.lookupTablesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.filterGrid = new dorneTix.FilterGrid();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.viewMenu,
            this.toolsMenu});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openDbMenu,
            this.demoDataMenu,
            this.photoDirMenu,
            this.exitMenu});
            this.fileMenu.Name = "fileMenu";
            resources.ApplyResources(this.fileMenu, "fileMenu");
            // 
            // openDbMenu
            // 
            this.openDbMenu.Name = "openDbMenu";
            resources.ApplyResources(this.openDbMenu, "openDbMenu");
            this.openDbMenu.Click += new System.EventHandler(this.openDbMenu_Click);
            // 
            // demoDataMenu
            // 
            this.demoDataMenu.Name = "demoDataMenu";
            resources.ApplyResources(this.demoDataMenu, "demoDataMenu");
            this.demoDataMenu.Click += new System.EventHandler(this.demoDataMenu_Click);
            // 
            // photoDirMenu
            // 
            this.photoDirMenu.Name = "photoDirMenu";
            resources.ApplyResources(this.photoDirMenu, "photoDirMenu");
            this.photoDirMenu.Click += new System.EventHandler(this.photoDirMenu_Click);
            // 
            // exitMenu
            // 
            this.exitMenu.Name = "exitMenu";
            resources.ApplyResources(this.exitMenu, "exitMenu");
            this.exitMenu.Click += new System.EventHandler(this.exitMenu_Click);
            // 
            // viewMenu
            // 
            this.viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterMenu,
            this.allTreesMenu,
            this.mapMenu});
            this.viewMenu.Name = "viewMenu";
            resources.ApplyResources(this.viewMenu, "viewMenu");
            // 
            // filterMenu
            // 
            this.filterMenu.Name = "filterMenu";
            resources.ApplyResources(this.filterMenu, "filterMenu");
            this.filterMenu.Click += new System.EventHandler(this.filterMenu_Click);
            // 
            // allTreesMenu
            // 
            this.allTreesMenu.Name = "allTreesMenu";
            resources.ApplyResources(this.allTreesMenu, "allTreesMenu");
            this.allTreesMenu.Click += new System.EventHandler(this.allTreesMenu_Click);
            // 
            // mapMenu
            // 
            this.mapMenu.Name = "mapMenu";
            resources.ApplyResources(this.mapMenu, "mapMenu");
            this.mapMenu.Click += new System.EventHandler(this.mapMenu_Click);
            // 
            // toolsMenu
            // 
            this.toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.workOrdersMenu,
            this.lookupTablesMenu});
            this.toolsMenu.Name = "toolsMenu";
            resources.ApplyResources(this.toolsMenu, "toolsMenu");
            // 
            // workOrdersMenu
            // 
            this.workOrdersMenu.Name = "workOrdersMenu";
            resources.ApplyResources(this.workOrdersMenu, "workOrdersMenu");
            this.workOrdersMenu.Click += new System.EventHandler(this.workOrdersMenu_Click);
            // 
            // lookupTablesMenu
            // 
            this.lookupTablesMenu.Name = "lookupTablesMenu";
            resources.ApplyResources(this.lookupTablesMenu, "lookupTablesMenu");
            this.lookupTablesMenu.Click += new System.EventHandler(this.lookupTablesMenu_Click);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.filterGrid);
            // 
            // filterGrid
            // 
            resources.ApplyResources(this.filterGrid, "filterGrid");
            this.filterGrid.Name = "filterGrid";
            this.filterGrid.SelectedRowChanged += new System.EventHandler(this.filterGrid_SelectedRowChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            resources.ApplyResources(this.statusLabel, "statusLabel");
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(233)))), ((int)(((byte)(136)))));
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem openDbMenu;
        private System.Windows.Forms.ToolStripMenuItem demoDataMenu;
        private System.Windows.Forms.ToolStripMenuItem photoDirMenu;
        private System.Windows.Forms.ToolStripMenuItem exitMenu;
        private System.Windows.Forms.ToolStripMenuItem viewMenu;
        private System.Windows.Forms.ToolStripMenuItem filterMenu;
        private System.Windows.Forms.ToolStripMenuItem allTreesMenu;
        private System.Windows.Forms.ToolStripMenuItem mapMenu;
        private System.Windows.Forms.ToolStripMenuItem toolsMenu;
        private System.Windows.Forms.ToolStripMenuItem workOrdersMenu;
        private System.Windows.Forms.ToolStripMenuItem lookupTablesMenu;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private FilterGrid filterGrid;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
    }
}

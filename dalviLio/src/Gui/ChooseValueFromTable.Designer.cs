namespace dalviLio.Gui
{
    partial class ChooseValueFromTable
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
            Dapfor.Net.Ui.Header header1 = new Dapfor.Net.Ui.Header();
            this.grid = new Dapfor.Net.Ui.Grid();
            this.BTNZrusit = new System.Windows.Forms.Button();
            this.BTNVybrat = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TBHodnota = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.Appearance.EvenRows = new Dapfor.Net.Ui.Appearance(System.Drawing.Color.Black, System.Drawing.Color.White);
            this.grid.Appearance.HorizontalLines = true;
            this.grid.Appearance.VerticalLines = true;
            this.grid.DataConnection.AllowNew = false;
            this.grid.EditInPlace.Enabled = false;
            this.grid.FocusSettings.Color = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.grid.FocusSettings.Mode = Dapfor.Net.Ui.FocusMode.Cell;
            this.grid.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240))))), true, System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))), Dapfor.Net.Ui.GradientDirection.Vertical);
            this.grid.Headers.Add(header1);
            this.grid.Hierarchy.ButtonBehaviour = Dapfor.Net.Ui.ExpansionButtonBehaviour.Control;
            this.grid.Location = new System.Drawing.Point(0, -2);
            this.grid.Name = "grid";
            this.grid.Selection.Color = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.grid.Selection.Enabled = false;
            this.grid.Selection.LassoSelectionEnabled = false;
            this.grid.Selection.MultipleEnabled = false;
            this.grid.Size = new System.Drawing.Size(486, 381);
            this.grid.TabIndex = 0;
            this.grid.Text = "grid1";
            this.grid.CellClicked += new System.EventHandler<Dapfor.Net.Ui.GridCellEventArgs>(this.grid_CellClicked);
            this.grid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDoubleClick);
            // 
            // BTNZrusit
            // 
            this.BTNZrusit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BTNZrusit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BTNZrusit.Location = new System.Drawing.Point(395, 42);
            this.BTNZrusit.Name = "BTNZrusit";
            this.BTNZrusit.Size = new System.Drawing.Size(75, 23);
            this.BTNZrusit.TabIndex = 15;
            this.BTNZrusit.Text = "Zrušit";
            this.BTNZrusit.UseVisualStyleBackColor = true;
            this.BTNZrusit.Click += new System.EventHandler(this.BTNZrusit_Click);
            // 
            // BTNVybrat
            // 
            this.BTNVybrat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BTNVybrat.Location = new System.Drawing.Point(314, 42);
            this.BTNVybrat.Name = "BTNVybrat";
            this.BTNVybrat.Size = new System.Drawing.Size(75, 23);
            this.BTNVybrat.TabIndex = 14;
            this.BTNVybrat.Text = "OK";
            this.BTNVybrat.UseVisualStyleBackColor = true;
            this.BTNVybrat.Click += new System.EventHandler(this.BTNVybrat_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBHodnota);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.BTNVybrat);
            this.panel1.Controls.Add(this.BTNZrusit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 385);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(484, 77);
            this.panel1.TabIndex = 16;
            // 
            // TBHodnota
            // 
            this.TBHodnota.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TBHodnota.Location = new System.Drawing.Point(69, 11);
            this.TBHodnota.Name = "TBHodnota";
            this.TBHodnota.Size = new System.Drawing.Size(401, 20);
            this.TBHodnota.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Hodnota:";
            // 
            // ChooseValueFromTable
            // 
            this.AcceptButton = this.BTNVybrat;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BTNZrusit;
            this.ClientSize = new System.Drawing.Size(484, 462);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.grid);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "ChooseValueFromTable";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Vyberte hodnotu";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Dapfor.Net.Ui.Grid grid;
        private System.Windows.Forms.Button BTNZrusit;
        private System.Windows.Forms.Button BTNVybrat;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox TBHodnota;
        private System.Windows.Forms.Label label1;
    }
}

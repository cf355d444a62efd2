/*
 * Builds the panel for showing a query result: a bold header, an action-name box, a drop-down list
 * of tables with a refresh button beside it, and a multiline SELECT box anchored on all sides.
 */
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using dalviLio.General;
using dalviLio.Internal.Model;
using dalviLio.Internal.Model.Kutil.Vysledky;

namespace dalviLio.Gui.Controls.KutilAkce {
    /// <summary>
    /// Editing panel for an action that shows a SELECT result in a table. Its fields are internal
    /// so code elsewhere in the assembly can bind to them and attach errors.
    /// </summary>
    internal class ShowTableCtrl : UserControl {
        private IContainer components = null;
        private Label label1;
        internal Label label2;
        internal TextBox TBNazev;
        internal TextBox TBSelect;
        internal Label label4;
        internal ErrorProvider errorProvider;
        internal Label LBselect;
        /// <summary>
        /// DropDownList style lets the user pick only a listed table, never type one.
        /// </summary>
        internal ComboBox CBtabulky;
        /// <summary>
        /// Hover and press colours match the control colour, so the flat button shows no highlight.
        /// </summary>
        internal Button BTNrefresh;
        internal ToolTip toolTip1;

        public ShowTableCtrl() {
            InitializeComponent();

        }

        /// <summary>
        /// components owns errorProvider and toolTip1, so disposing it releases both.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new Container();
            this.label1 = new Label();
            this.label2 = new Label();
            this.LBselect = new Label();
            this.TBNazev = new TextBox();
            this.TBSelect = new TextBox();
            this.label4 = new Label();
            this.errorProvider = new ErrorProvider(this.components);
            this.CBtabulky = new ComboBox();
            this.BTNrefresh = new Button();
            this.toolTip1 = new ToolTip(this.components);
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(4, 27);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Název akce";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(4, 69);
            this.label2.Name = "label2";
            this.label2.Size = new Size(191, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Generovat dotaz pro zobrazení tabulky";
            // 
            // LBselect
            // 
            this.LBselect.AutoSize = true;
            this.LBselect.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.LBselect.Location = new Point(4, 112);
            this.LBselect.Name = "LBselect";
            this.LBselect.Size = new Size(393, 13);
            this.LBselect.TabIndex = 2;
            this.LBselect.Text = "SQL dotaz do pracovní databáze jehož výsledek bude zobrazen (pouze SELECT)";
            // 
            // TBNazev
            // 
            this.TBNazev.Location = new Point(6, 44);
            this.TBNazev.Name = "TBNazev";
            this.TBNazev.Size = new Size(250, 20);
            this.TBNazev.TabIndex = 3;
            // 
            // TBSelect
            // 
            this.TBSelect.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.TBSelect.Location = new Point(6, 131);
            this.TBSelect.Multiline = true;
            this.TBSelect.Name = "TBSelect";
            this.TBSelect.ScrollBars = ScrollBars.Vertical;
            this.TBSelect.Size = new Size(491, 266);
            this.TBSelect.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.Dock = DockStyle.Top;
            this.label4.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label4.Location = new Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(500, 25);
            this.label4.TabIndex = 6;
            this.label4.Text = "Zobrazení výsledku dotazu v tabulce";
            this.label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // CBtabulky
            // 
            this.CBtabulky.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBtabulky.FormattingEnabled = true;
            this.CBtabulky.Location = new Point(6, 86);
            this.CBtabulky.Name = "CBtabulky";
            this.CBtabulky.Size = new Size(250, 21);
            this.CBtabulky.TabIndex = 7;
            // 
            // BTNrefresh
            // 
            this.BTNrefresh.FlatAppearance.BorderSize = 0;
            this.BTNrefresh.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            this.BTNrefresh.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            this.BTNrefresh.FlatStyle = FlatStyle.Flat;
            this.BTNrefresh.Image = global::dalviLio.Properties.Resources.imgRefresh2;
            this.BTNrefresh.Location = new Point(263, 86);
            this.BTNrefresh.Margin = new Padding(0);
            this.BTNrefresh.Name = "BTNrefresh";
            this.BTNrefresh.Size = new Size(21, 21);
            this.BTNrefresh.TabIndex = 8;
            this.toolTip1.SetToolTip(this.BTNrefresh, "Obnovit seznam tabulek");
            this.BTNrefresh.UseVisualStyleBackColor = true;
            // 
            // ShowTableCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.BTNrefresh);
            this.Controls.Add(this.CBtabulky);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.TBSelect);
            this.Controls.Add(this.TBNazev);
            this.Controls.Add(this.LBselect);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MinimumSize = new Size(500, 400);
            this.Name = "ShowTableCtrl";
            this.Size = new Size(500, 400);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Builds a fixed editing panel: a bold header docked on top, text boxes for the action name and
 * the result table name, and a multiline SELECT box anchored on all four sides so it grows with
 * the panel.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace dalviLio.Gui.Controls.KutilAkce {
    /// <summary>
    /// Editační panel akce, která výsledek SELECT dotazu do hlavní databáze uloží do tabulky pracovní databáze. Pole jsou internal, aby se na ně
    /// mohla akce navázat a značit chyby.
    /// </summary>
    internal class SQLmainCtrl : UserControl {
        private IContainer components = null;
        private Label label1;
        private Label label2;
        internal TextBox TBNazev;
        internal TextBox TBNazevTabulky;
        internal TextBox TBSelect;
        internal Label label4;
        internal ErrorProvider errorProvider;
        internal Label LBselect;

        public SQLmainCtrl() {
            InitializeComponent();
        }

        /// <summary>
        /// components vlastní errorProvider, jeho uvolněním se uvolní i on.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// MinimumSize equals the initial 500x400 size, so the anchored query box never shrinks
        /// below its starting 491x266.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.label1 = new Label();
            this.label2 = new Label();
            this.LBselect = new Label();
            this.TBNazev = new TextBox();
            this.TBNazevTabulky = new TextBox();
            this.TBSelect = new TextBox();
            this.label4 = new Label();
            this.errorProvider = new ErrorProvider(this.components);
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
            this.label2.Size = new Size(176, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Název tabulky pro uložení výsledku";
            // 
            // LBselect
            // 
            this.LBselect.AutoSize = true;
            this.LBselect.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.LBselect.Location = new Point(4, 112);
            this.LBselect.Name = "LBselect";
            this.LBselect.Size = new Size(393, 13);
            this.LBselect.TabIndex = 2;
            this.LBselect.Text = "SQL dotaz do hlavní databáze jehož výsledek bude uložen do pracovní databáze (pouze SELECT)";
            // 
            // TBNazev
            // 
            this.TBNazev.Location = new Point(6, 44);
            this.TBNazev.Name = "TBNazev";
            this.TBNazev.Size = new Size(250, 20);
            this.TBNazev.TabIndex = 3;
            // 
            // TBNazevTabulky
            // 
            this.TBNazevTabulky.Location = new Point(6, 86);
            this.TBNazevTabulky.Name = "TBNazevTabulky";
            this.TBNazevTabulky.Size = new Size(250, 20);
            this.TBNazevTabulky.TabIndex = 4;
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
            this.label4.Text = "Dotaz do hlavní databáze";
            this.label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // SQLmainCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.TBSelect);
            this.Controls.Add(this.TBNazevTabulky);
            this.Controls.Add(this.TBNazev);
            this.Controls.Add(this.LBselect);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MinimumSize = new Size(500, 400);
            this.Name = "SQLmainCtrl";
            this.Size = new Size(500, 400);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

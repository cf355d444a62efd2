/*
 * Lays out a fixed editing panel for a contingency-table action. It has text boxes for the name
 * and the output table, and a source-table combo with a refresh button. A source-item list has
 * buttons that add an item to the row list or clear it. Further combos choose the counting item,
 * the column item, the operation and the rounding, and an error provider and tooltips complete the
 * panel. No event handlers are wired here: the internal fields let outside code fill the lists and
 * react to the buttons.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace dalviLio.Gui.Controls.KutilAkce {
    /// <summary>
    /// Editační panel akce kontingenční tabulky: zdrojová tabulka, položky v řádcích, početní
    /// položka, položka ve sloupci, operace a zaokrouhlení. Pole jsou internal, aby se na ně mohla
    /// akce navázat a značit chyby (chyby se značí u popisků).
    /// </summary>
    internal class KontTabCtrl : UserControl {
        private IContainer components = null;
        private Label label4;
        internal Label label1;
        internal Label label9;
        private Label label2;
        private Label label10;
        internal Label label5;
        internal Label label6;
        internal Label label3;
        private Label label7;
        private Label label8;
        internal TextBox TBNazev;
        internal TextBox TBvystupniTabulka;
        internal ComboBox CBsource;
        internal Button BTNrefresh;
        internal ListBox LBpolozky;
        internal Button BTNradekAdd;
        internal Button BTNclearRadky;
        internal ListBox LBradky;
        internal ComboBox CBpocetniPolozka;
        internal ComboBox CBsloupec;
        internal ComboBox CBoperace;
        internal ComboBox CBzaokrouhleni;
        internal ErrorProvider errorProvider;
        private ToolTip toolTip1;

        /// <summary>
        /// InitializeComponent creates every control, so no field may be used before this call
        /// returns.
        /// </summary>
        public KontTabCtrl() {
            InitializeComponent();
        }

        /// <summary>
        /// components vlastní errorProvider a toolTip1, jeho uvolněním se uvolní oba.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new Container();
            this.label4 = new Label();
            this.label1 = new Label();
            this.label9 = new Label();
            this.label2 = new Label();
            this.label10 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label3 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.TBNazev = new TextBox();
            this.TBvystupniTabulka = new TextBox();
            this.CBsource = new ComboBox();
            this.BTNrefresh = new Button();
            this.LBpolozky = new ListBox();
            this.BTNradekAdd = new Button();
            this.BTNclearRadky = new Button();
            this.LBradky = new ListBox();
            this.CBpocetniPolozka = new ComboBox();
            this.CBsloupec = new ComboBox();
            this.CBoperace = new ComboBox();
            this.CBzaokrouhleni = new ComboBox();
            this.errorProvider = new ErrorProvider(this.components);
            this.toolTip1 = new ToolTip(this.components);
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.Dock = DockStyle.Top;
            this.label4.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label4.Location = new Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(500, 25);
            this.label4.TabIndex = 0;
            this.label4.Text = "Kontingenční tabulka";
            this.label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(4, 27);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Název akce";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(260, 27);
            this.label9.Name = "label9";
            this.label9.Size = new Size(120, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Název výstupní tabulky";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(4, 69);
            this.label2.Name = "label2";
            this.label2.Size = new Size(90, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Zdrojová tabulka";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(4, 112);
            this.label10.Name = "label10";
            this.label10.Size = new Size(130, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Položky zdrojové tabulky";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(260, 112);
            this.label5.Name = "label5";
            this.label5.Size = new Size(95, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Položky v řádcích";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(4, 292);
            this.label6.Name = "label6";
            this.label6.Size = new Size(85, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Početní položka";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(170, 292);
            this.label3.Name = "label3";
            this.label3.Size = new Size(95, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Položka ve sloupci";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(336, 292);
            this.label7.Name = "label7";
            this.label7.Size = new Size(50, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Operace";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(4, 337);
            this.label8.Name = "label8";
            this.label8.Size = new Size(160, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "Zaokrouhlení (desetinná místa)";
            // 
            // TBNazev
            // 
            this.TBNazev.Location = new Point(6, 44);
            this.TBNazev.Name = "TBNazev";
            this.TBNazev.Size = new Size(250, 20);
            this.TBNazev.TabIndex = 10;
            // 
            // TBvystupniTabulka
            // 
            this.TBvystupniTabulka.Location = new Point(262, 44);
            this.TBvystupniTabulka.Name = "TBvystupniTabulka";
            this.TBvystupniTabulka.Size = new Size(235, 20);
            this.TBvystupniTabulka.TabIndex = 11;
            // 
            // CBsource
            // 
            this.CBsource.DropDownStyle = ComboBoxStyle.DropDown;
            this.CBsource.FormattingEnabled = true;
            this.CBsource.Location = new Point(6, 86);
            this.CBsource.Name = "CBsource";
            this.CBsource.Size = new Size(250, 21);
            this.CBsource.TabIndex = 12;
            // 
            // BTNrefresh
            // 
            this.BTNrefresh.FlatAppearance.BorderSize = 0;
            this.BTNrefresh.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            this.BTNrefresh.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            this.BTNrefresh.FlatStyle = FlatStyle.Flat;
            this.BTNrefresh.Image = global::dalviLio.Properties.Resources.imgRefresh2;
            this.BTNrefresh.Margin = new Padding(0);
            this.BTNrefresh.Location = new Point(263, 86);
            this.BTNrefresh.Name = "BTNrefresh";
            this.BTNrefresh.Size = new Size(21, 21);
            this.BTNrefresh.TabIndex = 13;
            this.toolTip1.SetToolTip(this.BTNrefresh, "Obnovit seznam tabulek");
            this.BTNrefresh.UseVisualStyleBackColor = true;
            // 
            // LBpolozky
            // 
            this.LBpolozky.FormattingEnabled = true;
            this.LBpolozky.Location = new Point(6, 129);
            this.LBpolozky.Name = "LBpolozky";
            this.LBpolozky.Size = new Size(200, 160);
            this.LBpolozky.TabIndex = 14;
            // 
            // BTNradekAdd
            // 
            this.BTNradekAdd.Location = new Point(214, 160);
            this.BTNradekAdd.Name = "BTNradekAdd";
            this.BTNradekAdd.Size = new Size(36, 23);
            this.BTNradekAdd.TabIndex = 15;
            this.BTNradekAdd.Text = ">";
            this.toolTip1.SetToolTip(this.BTNradekAdd, "Přidat vybranou položku do řádků");
            this.BTNradekAdd.UseVisualStyleBackColor = true;
            // 
            // BTNclearRadky
            // 
            this.BTNclearRadky.Location = new Point(214, 190);
            this.BTNclearRadky.Name = "BTNclearRadky";
            this.BTNclearRadky.Size = new Size(36, 23);
            this.BTNclearRadky.TabIndex = 16;
            this.BTNclearRadky.Text = "X";
            this.toolTip1.SetToolTip(this.BTNclearRadky, "Vymazat položky v řádcích");
            this.BTNclearRadky.UseVisualStyleBackColor = true;
            // 
            // LBradky
            // 
            this.LBradky.FormattingEnabled = true;
            this.LBradky.Location = new Point(262, 129);
            this.LBradky.Name = "LBradky";
            this.LBradky.Size = new Size(235, 160);
            this.LBradky.TabIndex = 17;
            // 
            // CBpocetniPolozka
            // 
            this.CBpocetniPolozka.DropDownStyle = ComboBoxStyle.DropDown;
            this.CBpocetniPolozka.FormattingEnabled = true;
            this.CBpocetniPolozka.Location = new Point(6, 308);
            this.CBpocetniPolozka.Name = "CBpocetniPolozka";
            this.CBpocetniPolozka.Size = new Size(160, 21);
            this.CBpocetniPolozka.TabIndex = 18;
            // 
            // CBsloupec
            // 
            this.CBsloupec.DropDownStyle = ComboBoxStyle.DropDown;
            this.CBsloupec.FormattingEnabled = true;
            this.CBsloupec.Location = new Point(172, 308);
            this.CBsloupec.Name = "CBsloupec";
            this.CBsloupec.Size = new Size(160, 21);
            this.CBsloupec.TabIndex = 19;
            // 
            // CBoperace
            // 
            this.CBoperace.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBoperace.FormattingEnabled = true;
            this.CBoperace.Location = new Point(338, 308);
            this.CBoperace.Name = "CBoperace";
            this.CBoperace.Size = new Size(159, 21);
            this.CBoperace.TabIndex = 20;
            // 
            // CBzaokrouhleni
            // 
            this.CBzaokrouhleni.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBzaokrouhleni.FormattingEnabled = true;
            this.CBzaokrouhleni.Location = new Point(6, 353);
            this.CBzaokrouhleni.Name = "CBzaokrouhleni";
            this.CBzaokrouhleni.Size = new Size(160, 21);
            this.CBzaokrouhleni.TabIndex = 21;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // KontTabCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.CBzaokrouhleni);
            this.Controls.Add(this.CBoperace);
            this.Controls.Add(this.CBsloupec);
            this.Controls.Add(this.CBpocetniPolozka);
            this.Controls.Add(this.LBradky);
            this.Controls.Add(this.BTNclearRadky);
            this.Controls.Add(this.BTNradekAdd);
            this.Controls.Add(this.LBpolozky);
            this.Controls.Add(this.BTNrefresh);
            this.Controls.Add(this.CBsource);
            this.Controls.Add(this.TBvystupniTabulka);
            this.Controls.Add(this.TBNazev);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label4);
            this.MinimumSize = new Size(500, 400);
            this.Name = "KontTabCtrl";
            this.Size = new Size(500, 400);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Extends the ShowTableCtrl panel for printing. After the base constructor has built the inherited
 * controls, this one relabels some of them and moves the SQL label and text box down to make room.
 * It then adds a "Sestava" group holding radio buttons for an automatic or a user report, plus a
 * button that edits the user report. No handlers are attached here, so choosing a report and
 * opening the designer depend on outside code using the internal fields.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dalviLio.Gui.Controls.KutilAkce {
    /// <summary>
    /// Editační panel tiskové akce: panel ShowTableCtrl (SELECT do pracovní databáze) s volbou sestavy
    /// (vestavěná nebo uživatelská upravená v návrháři). Pole jsou internal, aby se na ně mohla akce
    /// navázat a značit chyby.
    /// </summary>
    internal class ReportCtrl : ShowTableCtrl {
        private GroupBox GBsestava;
        internal RadioButton RBauto;
        internal RadioButton RBuser;
        internal Button BTNuprav;

        /// <summary>
        /// The base constructor runs first, so label2, LBselect, TBSelect, label4 and toolTip1 from
        /// ShowTableCtrl already exist and are only changed here.
        /// </summary>
        public ReportCtrl() {
            this.GBsestava = new GroupBox();
            this.RBauto = new RadioButton();
            this.RBuser = new RadioButton();
            this.BTNuprav = new Button();
            // Layout is suspended on the group and on the panel while controls are added. The
            // group is resumed before the panel at the end, so the group has its children in place
            // when the panel lays out.
            this.GBsestava.SuspendLayout();
            this.SuspendLayout();
            this.label2.Size = new Size(170, 13);
            this.label2.Text = "Generovat dotaz pro tisk tabulky";
            // The group spans y 115 to 165 (115 plus its height of 50). Moving the query label to
            // y 175 and the text box to y 194 keeps them below it.
            this.LBselect.Location = new Point(4, 175);
            this.LBselect.Text = "SQL dotaz do pracovní databáze jehož výsledek bude vytištěn (pouze SELECT)";
            this.TBSelect.Location = new Point(6, 194);
            this.TBSelect.Size = new Size(491, 203);
            this.label4.Text = "Tisk výsledku dotazu";
            // 
            // GBsestava
            // 
            this.GBsestava.Controls.Add(this.RBauto);
            // RBauto and RBuser share this group box as their container, so checking one unchecks
            // the other.
            this.GBsestava.Controls.Add(this.RBuser);
            this.GBsestava.Controls.Add(this.BTNuprav);
            this.GBsestava.Location = new Point(6, 115);
            this.GBsestava.Name = "GBsestava";
            this.GBsestava.Size = new Size(491, 50);
            this.GBsestava.TabIndex = 9;
            this.GBsestava.TabStop = false;
            this.GBsestava.Text = "Sestava";
            // 
            // RBauto
            // 
            this.RBauto.AutoSize = true;
            this.RBauto.Location = new Point(10, 20);
            this.RBauto.Name = "RBauto";
            this.RBauto.Size = new Size(85, 17);
            this.RBauto.TabIndex = 0;
            // Neither radio button is set as checked here, so the report choice starts unset until
            // outside code sets Checked on one of them.
            this.RBauto.TabStop = true;
            this.RBauto.Text = "Automatická";
            this.RBauto.UseVisualStyleBackColor = true;
            // 
            // RBuser
            // 
            this.RBuser.AutoSize = true;
            this.RBuser.Location = new Point(120, 20);
            this.RBuser.Name = "RBuser";
            this.RBuser.Size = new Size(90, 17);
            this.RBuser.TabIndex = 1;
            this.RBuser.Text = "Uživatelská";
            this.RBuser.UseVisualStyleBackColor = true;
            // 
            // BTNuprav
            // 
            this.BTNuprav.Location = new Point(230, 16);
            this.BTNuprav.Name = "BTNuprav";
            this.BTNuprav.Size = new Size(110, 23);
            this.BTNuprav.TabIndex = 2;
            this.BTNuprav.Text = "Upravit sestavu";
            this.toolTip1.SetToolTip(this.BTNuprav, "Otevře návrhář uživatelské sestavy");
            this.BTNuprav.UseVisualStyleBackColor = true;
            // 
            // ReportCtrl
            // 
            this.Controls.Add(this.GBsestava);
            this.Name = "ReportCtrl";
            this.GBsestava.ResumeLayout(false);
            this.GBsestava.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

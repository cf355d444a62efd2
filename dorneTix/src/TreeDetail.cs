/*
 * Shows one tree or group record in a dialog. The constructor adds both a Tree and a Group
 * control, docks each to fill the form, hides both and calls DisableButtons on each, then loads
 * the record into one of them based on the second argument. Only a control whose LoadData returns
 * true is made visible; otherwise an error message box appears and both stay hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace dorneTix
{
    /// <summary>
    /// Okno zobrazujíci tree a group celek
    /// </summary>
    public class TreeDetail : Form
    {

        private Tree   tree;
        /// <summary>
        /// skupina
        /// </summary>
        private Group group;



        /// <summary>
        /// Konstruktor okna
        /// </summary>
        /// <param name="strom_id">ID stromu</param>
        public TreeDetail(string strom_id, string skupina)
        {
            InitializeComponent();

            tree            = new Tree();
            this.Controls.Add(tree);
            tree.Dock       = DockStyle.Fill;
            tree.Visible    = false;

     

            group           = new Group();
            this.Controls.Add(group);
            group.Dock      = DockStyle.Fill;
            group.Visible = false;


            tree.DisableButtons();
            group.DisableButtons();

                

            // Only "X" selects the group view; any other value, including an empty string, loads a
            // tree, and a null skupina throws here.
            if (skupina.Equals("X"))
            {
                if (group.LoadData(strom_id))
                {
                    group.Visible = true;
                    tree.Visible = false;
                }
                else
                    MessageBox.Show(Properties.Resources.message2, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // strom_id is passed unchanged to whichever control is chosen.
                if (tree.LoadData(strom_id))
                {
                    tree.Visible = true;
                    group.Visible = false;
                }
                else
                    MessageBox.Show(Properties.Resources.message3, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }


            
        }

        #region designove generovane

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Form text, size and layout come from the TreeDetail resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeDetail));
            this.SuspendLayout();
            // 
            // TreeDetail
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(233)))), ((int)(((byte)(136)))));
            this.Name = "TreeDetail";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion
    }
}

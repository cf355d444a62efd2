/*
 * A modal dialog for changing the category path of a query object. The constructor picks the
 * category list that matches the query's concrete type, splits each entry on "/" and builds a tree
 * in which shared prefixes are merged. Typing in the text box selects the matching node, or adds
 * temporary placeholder nodes for the missing segments; the next edit removes them. Picking a node
 * writes its full path into the text box. Saving trims trailing slashes and stores the path only
 * if something remains.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using dalviLio.General;
using dalviLio.Internal.Interfaces;

namespace dalviLio.Gui.Private
{
    class FormZmenaKategorie : Form
    {
        private IContainer components;
        private Button BTNZrusit;
        private Button BTNUlozit;
        private TreeView hierarchie;
        private Label label1;
        private TextBox TBKategorie;
        private Label label2;

        private IDotaz dotaz;
        /// <summary>
        /// Placeholder nodes added for typed segments that are not in the tree. It is null when
        /// there are none, and they are removed on the next text change.
        /// </summary>
        private List<TreeNode> tempNodes;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BTNZrusit = new Button();
            this.BTNUlozit = new Button();
            this.hierarchie = new TreeView();
            this.label1 = new Label();
            this.TBKategorie = new TextBox();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // BTNZrusit
            // 
            this.BTNZrusit.DialogResult = DialogResult.Cancel;
            this.BTNZrusit.Location = new Point(340, 332);
            this.BTNZrusit.Name = "BTNZrusit";
            this.BTNZrusit.Size = new Size(75, 23);
            this.BTNZrusit.TabIndex = 11;
            this.BTNZrusit.Text = "Zrušit";
            this.BTNZrusit.UseVisualStyleBackColor = true;
            this.BTNZrusit.Click += new EventHandler(this.BTNZrusit_Click);
            // 
            // BTNUlozit
            // 
            this.BTNUlozit.Location = new Point(259, 332);
            this.BTNUlozit.Name = "BTNUlozit";
            this.BTNUlozit.Size = new Size(75, 23);
            this.BTNUlozit.TabIndex = 10;
            this.BTNUlozit.Text = "Uložit";
            this.BTNUlozit.UseVisualStyleBackColor = true;
            this.BTNUlozit.Click += new EventHandler(this.BTNUlozit_Click);
            // 
            // hierarchie
            // 
            this.hierarchie.BackColor = SystemColors.Control;
            this.hierarchie.BorderStyle = BorderStyle.FixedSingle;
            this.hierarchie.Dock = DockStyle.Top;
            this.hierarchie.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.hierarchie.HideSelection = false;
            this.hierarchie.Location = new Point(0, 0);
            this.hierarchie.Name = "hierarchie";
            this.hierarchie.PathSeparator = "/";
            this.hierarchie.Size = new Size(427, 286);
            this.hierarchie.TabIndex = 12;
            this.hierarchie.DrawNode += new DrawTreeNodeEventHandler(this.hierarchie_DrawNode);
            this.hierarchie.AfterSelect += new TreeViewEventHandler(this.hierarchie_AfterSelect);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 309);
            this.label1.Name = "label1";
            this.label1.Size = new Size(55, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Kategorie:";
            // 
            // TBKategorie
            // 
            this.TBKategorie.Location = new Point(74, 306);
            this.TBKategorie.Name = "TBKategorie";
            this.TBKategorie.Size = new Size(341, 20);
            this.TBKategorie.TabIndex = 14;
            this.TBKategorie.TextChanged += new EventHandler(this.TBKategorie_TextChanged);
            // 
            // label2
            // 
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new Point(171, 292);
            this.label2.Name = "label2";
            this.label2.Size = new Size(239, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Oddělovač úrovní je \"/\"";
            this.label2.TextAlign = ContentAlignment.TopRight;
            // 
            // FormZmenaKategorie
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.BTNZrusit;
            this.ClientSize = new Size(427, 363);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TBKategorie);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.hierarchie);
            this.Controls.Add(this.BTNZrusit);
            this.Controls.Add(this.BTNUlozit);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormZmenaKategorie";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Změna kategorie dotazu";
            this.Shown += new EventHandler(this.FormZmenaKategorie_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FormZmenaKategorie(IDotaz dotaz)
        {
            InitializeComponent();

            this.dotaz = dotaz;
            this.Text += ' ' + dotaz.Nazev;

            // A detached root that only collects the top-level nodes, which are then added to the
            // tree view.
            TreeNode tree = new TreeNode();
            TreeNode node = tree;

            // If the query is none of the three types, the list stays empty, the tree stays empty
            // and the selection step below is skipped.
            string[] cat = new string[0];
            if (dotaz is Internal.Model.Dotaz)
            {
                cat = dotaz.Plocha.Kategorie.Kategorie;
            }
            else if (dotaz is Internal.Model.SQLDotaz)
            {
                cat = dotaz.Plocha.SQLKategorie.Kategorie;
            }
            else if (dotaz is Internal.Model.Kutil.Kutil)
            {
                cat = dotaz.Plocha.KategorieKutilu.Kategorie;
            }

            foreach (string k in cat)
            {
                node = tree;

                // Nodes are keyed by segment text, so "A/B" and "A/C" give one node A with the
                // children B and C.
                string[] categories = k.Split(new char[] { '/' });

                foreach (string c in categories)
                {
                    if (node.Nodes.ContainsKey(c))
                    {
                        node = node.Nodes[c];
                    }
                    else
                    {
                        node = node.Nodes.Add(c, c);
                    }
                }
            }

            hierarchie.BeginUpdate();
            hierarchie.Nodes.Clear();

            foreach (TreeNode node1 in tree.Nodes)
            {
                hierarchie.Nodes.Add(node1);
            }

            hierarchie.ExpandAll();
            hierarchie.EndUpdate();

            if (hierarchie.Nodes.Count > 0)
            {
                GUIHelper.SelectNodeByPath(hierarchie, dotaz.Kategorie);
            }
        }

        private void FormZmenaKategorie_Shown(object sender, EventArgs e)
        {
            TBKategorie.Focus();
        }

        private void BTNZrusit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BTNUlozit_Click(object sender, EventArgs e)
        {
            // "A/B//" is stored as "A/B". "///" trims to an empty string, so an error message is
            // shown and the dialog stays open.
            if (TBKategorie.Text.TrimEnd(new char[] { '/' }).Length > 0)
            {
                dotaz.Kategorie = TBKategorie.Text.TrimEnd(new char[] { '/' });
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show(Properties.Resources.message17, Properties.Resources.chyba, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Cleared while TextChanged selects nodes from code, so AfterSelect does not overwrite the
        /// text the user is typing.
        /// </summary>
        private bool nodeSelect = true;

        private void hierarchie_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (nodeSelect)
            {
                this.TBKategorie.Text = hierarchie.SelectedNode.FullPath;
            }
        }

        private void TBKategorie_TextChanged(object sender, EventArgs e)
        {
            this.nodeSelect = false;
            if (tempNodes != null)
            {
                // The selection is cleared first so that no placeholder being removed stays
                // selected.
                this.hierarchie.SelectedNode = null;
                foreach (TreeNode node in tempNodes)
                {
                    node.Remove();
                }
                tempNodes = null;
            }

            if (GUIHelper.NodeExistsByPath(hierarchie, this.TBKategorie.Text))
            {
                GUIHelper.SelectNodeByPath(hierarchie, this.TBKategorie.Text);
            }
            else
            {
                tempNodes = new List<TreeNode>();
                TreeNodeCollection nodeCollection = hierarchie.Nodes;
                TreeNode newNode = null;
                // Empty segments are dropped. For example, with only A in the tree, "A/X/Y" finds
                // A, then adds X with key "A/X" and Y with key "A/X/Y". Both go into tempNodes,
                // and Y is selected.
                foreach (string item in this.TBKategorie.Text.Split(new string[] { this.hierarchie.PathSeparator }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Matches keys on this level only, without searching deeper.
                    TreeNode[] nodes = nodeCollection.Find(item, false);
                    if (nodes.Length > 0)
                    {
                        newNode = nodes[0];
                        nodeCollection = newNode.Nodes;
                    }
                    else
                    {
                        if (newNode != null)
                        {
                            // A placeholder under an existing node is keyed by its full path. A
                            // top-level placeholder is keyed by its own text.
                            newNode = newNode.Nodes.Add(newNode.FullPath + '/' + item, item);
                        }
                        else
                        {
                            newNode = this.hierarchie.Nodes.Add(item, item);
                        }

                        this.tempNodes.Add(newNode);
                        // The following segments go under the new placeholder.
                        nodeCollection = newNode.Nodes;
                    }
                }

                // newNode stays null only when the text has no segments, such as "" or "//".
                if (newNode != null)
                {
                    this.hierarchie.SelectedNode = newNode;
                }
            }
            this.nodeSelect = true;
        }

        private void hierarchie_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The node is filled, then framed, then its text is drawn. Unselected nodes use the
            // tree's back colour for both fill and border, so the frame is invisible and only the
            // selected node shows a blue box.
            Font nodeFont = e.Node.NodeFont != null ? e.Node.NodeFont : e.Node.TreeView.Font;
            Rectangle rect = e.Bounds;

            Color textColor = Color.Black;
            Color backColor = e.Node.TreeView.BackColor;
            Color borderColor = e.Node.TreeView.BackColor;

            if (e.Node == e.Node.TreeView.SelectedNode)
            {
                backColor = Color.FromArgb(185, 220, 255);
                borderColor = Color.FromArgb(51, 153, 255);
            }

            SolidBrush brush = new SolidBrush(backColor);
            e.Graphics.FillRectangle(brush, rect);

            // The rectangle shrinks by one pixel so the right and bottom border lines fall inside
            // the node bounds.
            rect.Width -= 1;
            rect.Height -= 1;
            Pen pen = new Pen(borderColor);
            e.Graphics.DrawRectangle(pen, rect);

            TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont,
                                      rect, textColor, TextFormatFlags.Default);

            // The brush and pen are created on every paint and disposed here.
            brush.Dispose();
            pen.Dispose();
        }
    }
}

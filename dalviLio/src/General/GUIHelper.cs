using System;
using System.Drawing;
using System.Windows.Forms;

namespace dalviLio.General
{
    /// <summary>
    /// Pomocné funkce pro okna a stromy
    /// </summary>
    public static class GUIHelper
    {
        /// <summary>
        /// Umístí okno child doprostřed okna parent
        /// </summary>
        public static void CenterForm(Form parent, Form child)
        {
            child.StartPosition = FormStartPosition.Manual;
            child.Location = new Point(parent.Left + (parent.Width - child.Width) / 2, parent.Top + (parent.Height - child.Height) / 2);
        }

        /// <summary>
        /// Vybere uzel stromu podle cesty (klíče uzlů oddělené PathSeparator); neexistující část
        /// cesty se přeskočí a vybere se poslední nalezený uzel
        /// </summary>
        public static void SelectNodeByPath(TreeView tree, string path)
        {
            TreeNode node = FindNodeByPath(tree, path, false);
            if (node != null)
                tree.SelectedNode = node;
        }

        /// <summary>
        /// Zjistí, zda uzel s danou cestou existuje
        /// </summary>
        public static bool NodeExistsByPath(TreeView tree, string path)
        {
            return FindNodeByPath(tree, path, true) != null;
        }

        private static TreeNode FindNodeByPath(TreeView tree, string path, bool whole)
        {
            if (String.IsNullOrEmpty(path))
                return null;
            TreeNodeCollection nodes = tree.Nodes;
            TreeNode node = null;
            foreach (string part in path.Split(new string[] { tree.PathSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                TreeNode next = nodes.ContainsKey(part) ? nodes[part] : null;
                if (next == null)
                    return whole ? null : node;
                node = next;
                nodes = node.Nodes;
            }
            return node;
        }
    }
}

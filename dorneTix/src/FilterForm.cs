using System;
using System.Linq;
using System.Windows.Forms;

namespace dorneTix
{
    /// <summary>
    /// Formular pro filtrování stromů nebo skupin
    /// </summary>
    public partial class FilterForm : Form
    {
        public enum DoneTreatmentOptions { All, Due, Done };

        // Preventive double-handling of event CBLpriority_ItemCheck()
        bool skipEvent = false;

        public FilterForm()
        {
            InitializeComponent();
            // The lists are filled in the constructor from Program.MainForm lookup tables, so the
            // main form must exist before this dialog does.
            Load();
        }

        /// <summary>
        /// Confirms the dialog
        /// </summary>
        private void ApplyBTN_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Resets the dialog both visually and internally
        /// </summary>
        public void Load()
        {
            RBand.Checked = true;

            // Priority codes
            CBLpriority.Items.Clear();
            // "all" must stay at index 0 because the ItemCheck handler reads it by position.
            CBLpriority.Items.Add(new ListBoxItem(dorneTix.Properties.Resources.all, "all"));

            CBLtreework.Items.Clear();
            CBLtreework.Items.Add(new ListBoxItem(dorneTix.Properties.Resources.allExceptTechnical, "all"));

            foreach (System.Data.DataRow row in Program.MainForm.getLookupTable("C_NAL_ZAS").Tables[0].Select("", "CODE ASC"))
            {
                CBLpriority.Items.Add(new ListBoxItem(row["CAPTION"].ToString(), row["CODE"].ToString()));
            }

            // Sorting by SHORT_TEXT puts rows with an empty SHORT_TEXT first, even though they are
            // shown by CAPTION.
            foreach (System.Data.DataRow row in Program.MainForm.getLookupTable("C_TECHNOL").Tables[0].Select("", "SHORT_TEXT ASC, CAPTION ASC"))
            {
                string text = row["SHORT_TEXT"].ToString();
                if (text.Length < 1)
                {
                    text = row["CAPTION"].ToString();
                }
                CBLtreework.Items.Add(new ListBoxItem(text, row["CODE"].ToString()));
            }
        }

        /// <summary>
        /// Gets list of priority checked items.
        /// </summary>
        public System.Windows.Forms.CheckedListBox.CheckedItemCollection Priority
        {
            // This is the live collection, so it follows later checks. It can include the "all"
            // item, whose Val is "all".
            get { return CBLpriority.CheckedItems; }
        }

        /// <summary>
        /// Gets list of tree work (tree work type / CISELNIKY_TECHNOLOGIE) checked items.
        /// </summary>
        public System.Windows.Forms.CheckedListBox.CheckedItemCollection TreeWork
        {
            get { return CBLtreework.CheckedItems; }
        }

        /// <summary>
        /// Gets value indicating wheter checked options are in <b>and</b> mode.
        /// Otherwise "or" mode is indicated.
        /// </summary>
        public bool And
        {
            get { return RBand.Checked; }
        }

        /// <summary>
        /// Gets value indicating wheter only trees without work order should be considered.
        /// </summary>
        public bool NotWO
        {
            get { return notWOCHB.Checked; }
        }

        /// <summary>
        /// Gets value indicating whether only options <b>All</b>, <b>Due</b> or <b>Done</b>
        /// treatments are considered.
        /// </summary>
        public DoneTreatmentOptions Done
        {
            // If neither All nor Due is checked, Done is assumed.
            get
            {
                if (RBall.Checked)
                {
                    return DoneTreatmentOptions.All;
                }
                else if (RBdue.Checked)
                {
                    return DoneTreatmentOptions.Due;
                }
                else
                {
                    return DoneTreatmentOptions.Done;
                }
            }
        }      

        /// <summary>
        /// Pokud je vybráno "Vše" umožnit vybrat pouze položky které začínají na 111
        /// </summary>
        private void CBLpriority_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // SetItemChecked(0, false) below raises ItemCheck again for index 0. This flag makes
            // that nested call return at once, so clearing "all" does not also uncheck every other
            // non-111 item.
            if (skipEvent)
            {
                skipEvent = false;
                return;
            }

            ListBoxItem item = (ListBoxItem)((CheckedListBox)sender).Items[e.Index];
            // ItemCheck fires before the state changes, so e.NewValue is used rather than the
            // current check state. Toggling "all" sets every other item to the same state, except
            // items whose code starts with 111.
            if (item.Val.Equals("all"))
            {
                for (int i = 0; i < ((CheckedListBox)sender).Items.Count; i++)
                {
                    if (e.Index != i && !((ListBoxItem)((CheckedListBox)sender).Items[i]).Val.StartsWith("111"))
                    {
                        ((CheckedListBox)sender).SetItemChecked(i, e.NewValue == CheckState.Checked);
                    }
                }
            }
            else // Pokud byl vybrán jiný než element než začínající na 111(Závažné bezprostřední ohrožení zdraví a života)
            {
                // Index 0 is the "all" item, which Load always adds first to both lists. This
                // handler serves both lists. Changing any non-111 item while "all" is checked
                // clears "all".
                if (((CheckedListBox)sender).GetItemChecked(0) && !item.Val.StartsWith("111"))
                {
                    skipEvent = true;
                    ((CheckedListBox)sender).SetItemChecked(0, false);
                }
            }
        }

        /// <summary>
        /// Clears all checked items values.
        /// </summary>
        public void Clear()
        {
            RBand.Checked = true;

            // Unchecking index 0 first raises ItemCheck, which already clears the non-111 items.
            // The rest of the loop then covers the 111 items and the tree work list.
            for (int i = 0; i < CBLpriority.Items.Count; i++)
            {
                CBLpriority.SetItemChecked(i, false);
            }
            for (int i = 0; i < CBLtreework.Items.Count; i++)
            {
                CBLtreework.SetItemChecked(i, false);
            }
        }
    }
}

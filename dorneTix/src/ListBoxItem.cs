/*
 * Pairs a display text with a stored value for list controls, which show items through ToString,
 * so only the display text appears.
 */
using System;
using System.Windows.Forms;

namespace dorneTix
{
    class ListBoxItem
    {
        String displ;
        String val;

        public ListBoxItem(string displ, string val)
        {
            this.displ = displ;
            this.val = val;
        }

        public string Displ
        {
            get { return displ; }
        }

        public string Val
        {
            get { return val; }
        }

        public override string ToString()
        {
            return displ;
        }

    }
}

// Stand-in for BSE.Windows.Forms.Splitter: the splitter beside a caption panel (a Windows Forms
// splitter that may be transparent; the panel disables it while collapsed).
using System.Windows.Forms;

namespace BSE.Windows.Forms
{
    public class Splitter : System.Windows.Forms.Splitter
    {
        public Splitter()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}

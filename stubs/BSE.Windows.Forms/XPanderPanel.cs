// Stand-in for BSE.Windows.Forms.XPanderPanel: a caption panel of an XPanderPanelList; clicking
// a collapsed caption expands it, and the list then collapses the others.
using System.Drawing;
using System.Windows.Forms;

namespace BSE.Windows.Forms
{
    public class XPanderPanel : BasePanel
    {
        private readonly CustomXPanderPanelColors customColors = new CustomXPanderPanelColors();
        private static readonly PanelColors defaultColors = new PanelColors();

        public XPanderPanel()
        {
            Expand = false;
        }

        public CustomXPanderPanelColors CustomColors
        {
            get { return customColors; }
        }

        public bool IsClosable { get; set; }

        protected override PanelColors CaptionColors
        {
            get
            {
                if (ColorScheme == ColorScheme.Custom)
                    return customColors;
                XPanderPanelList list = Parent as XPanderPanelList;
                return list != null && list.PanelColors != null ? list.PanelColors : defaultColors;
            }
        }

        protected override Color CaptionTextColor
        {
            get { return Expand && ColorScheme == ColorScheme.Custom ? customColors.CaptionSelectedText : CaptionColors.CaptionText; }
        }

        protected override void OnCaptionClick(bool onIcon)
        {
            Expand = onIcon ? !Expand : true;
        }

        protected override void OnExpandChanged()
        {
            XPanderPanelList list = Parent as XPanderPanelList;
            if (Expand && list != null)
                list.CollapseOthers(this);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (ColorScheme == ColorScheme.Custom && customColors.BackColor.A > 0)
            {
                using (SolidBrush b = new SolidBrush(customColors.BackColor))
                    e.Graphics.FillRectangle(b, DisplayRectangle);
            }
        }
    }
}

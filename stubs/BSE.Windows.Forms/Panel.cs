// Stand-in for BSE.Windows.Forms.Panel: a caption panel that collapses to its caption by the
// expand icon; a docked panel collapses to the caption height across, and its associated
// splitter is disabled meanwhile.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BSE.Windows.Forms
{
    public class Panel : BasePanel
    {
        private readonly CustomPanelColors customColors = new CustomPanelColors();
        private Size expandedSize;

        public Panel()
        {
            CaptionHeight = 25;
        }

        public Splitter AssociatedSplitter { get; set; }

        public CustomPanelColors CustomColors
        {
            get { return customColors; }
        }

        protected override PanelColors CaptionColors
        {
            get { return customColors; }
        }

        protected override Color CaptionTextColor
        {
            get { return Expand ? customColors.CaptionText : customColors.CollapsedCaptionText; }
        }

        protected override void OnCaptionClick(bool onIcon)
        {
            if (onIcon)
                Expand = !Expand;
        }

        protected override void OnExpandChanged()
        {
            if (!Expand)
            {
                expandedSize = Size;
                if (Dock == DockStyle.Left || Dock == DockStyle.Right)
                    Width = CaptionHeight;
                else
                    Height = CaptionHeight;
            }
            else if (!expandedSize.IsEmpty)
            {
                if (Dock == DockStyle.Left || Dock == DockStyle.Right)
                    Width = expandedSize.Width;
                else
                    Height = expandedSize.Height;
            }
            foreach (Control c in Controls)
                c.Visible = Expand;
            if (AssociatedSplitter != null)
                AssociatedSplitter.Enabled = Expand;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Rectangle r = DisplayRectangle;
            if (r.Width > 0 && r.Height > 0 && PanelStyle == PanelStyle.Office2007)
            {
                using (LinearGradientBrush b = new LinearGradientBrush(r, customColors.ContentGradientBegin, customColors.ContentGradientEnd, LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(b, r);
            }
        }
    }
}

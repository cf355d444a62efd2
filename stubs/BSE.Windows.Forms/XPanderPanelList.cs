// Stand-in for BSE.Windows.Forms.XPanderPanelList: stacks its XPanderPanels top down; collapsed
// ones show only their caption, the expanded one takes the remaining height. One is expanded at
// a time.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BSE.Windows.Forms
{
    public class XPanderPanelList : ScrollableControl
    {
        public XPanderPanelList()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
        }

        public CaptionStyle CaptionStyle { get; set; }

        public Color GradientBackground { get; set; }

        public PanelColors PanelColors { get; set; }

        public PanelStyle PanelStyle { get; set; }

        public bool ShowExpandIcon { get; set; }

        internal void CollapseOthers(XPanderPanel expanded)
        {
            foreach (Control c in Controls)
            {
                XPanderPanel p = c as XPanderPanel;
                if (p != null && p != expanded)
                    p.Expand = false;
            }
            PerformLayout();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            XPanderPanel p = e.Control as XPanderPanel;
            if (p != null)
            {
                p.Dock = DockStyle.None;
                if (p.Expand)
                    CollapseOthers(p);
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            Rectangle r = DisplayRectangle;
            int captions = 0;
            foreach (Control c in Controls)
            {
                XPanderPanel p = c as XPanderPanel;
                if (p != null && p.Visible && !p.Expand)
                    captions += p.CaptionHeight;
            }
            int y = r.Top;
            foreach (Control c in Controls)
            {
                XPanderPanel p = c as XPanderPanel;
                if (p == null || !p.Visible)
                    continue;
                int h = p.Expand ? Math.Max(p.CaptionHeight, r.Height - captions) : p.CaptionHeight;
                p.SetBounds(r.Left, y, r.Width, h);
                y += h;
            }
            base.OnLayout(levent);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (GradientBackground != Color.Empty && GradientBackground.A > 0)
            {
                using (SolidBrush b = new SolidBrush(GradientBackground))
                    e.Graphics.FillRectangle(b, ClientRectangle);
            }
        }
    }
}

// Stand-in for the BSE.Windows.Forms caption panels: a panel with a caption bar on top that
// expands and collapses; the content is laid out below the caption.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BSE.Windows.Forms
{
    public abstract class BasePanel : ScrollableControl
    {
        private bool expand = true;
        private int captionHeight = 25;
        private Font captionFont = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
        private bool hover;

        protected BasePanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public event EventHandler ExpandChanged;

        public Font CaptionFont
        {
            get { return captionFont; }
            set { captionFont = value; Invalidate(); }
        }

        public int CaptionHeight
        {
            get { return captionHeight; }
            set { captionHeight = value; PerformLayout(); Invalidate(); }
        }

        public Image Image { get; set; }

        public PanelStyle PanelStyle { get; set; }

        public ColorScheme ColorScheme { get; set; }

        public bool ShowBorder { get; set; } = true;

        public bool ShowExpandIcon { get; set; } = true;

        public string ToolTipTextCloseIcon { get; set; }

        public string ToolTipTextExpandIconPanelCollapsed { get; set; }

        public string ToolTipTextExpandIconPanelExpanded { get; set; }

        [DefaultValue(true)]
        public virtual bool Expand
        {
            get { return expand; }
            set
            {
                if (expand == value)
                    return;
                expand = value;
                OnExpandChanged();
                if (ExpandChanged != null)
                    ExpandChanged(this, EventArgs.Empty);
                if (Parent != null)
                    Parent.PerformLayout();
                PerformLayout();
                Invalidate();
            }
        }

        protected virtual void OnExpandChanged()
        {
        }

        /// <summary>The colours the caption is drawn with.</summary>
        protected abstract PanelColors CaptionColors { get; }

        protected Rectangle CaptionRectangle
        {
            get { return new Rectangle(0, 0, Width, CaptionHeight); }
        }

        protected Rectangle ExpandIconRectangle
        {
            get { return new Rectangle(Width - CaptionHeight + 4, 4, CaptionHeight - 8, CaptionHeight - 8); }
        }

        /// <summary>The content lies below the caption (docked children are laid out in it).</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = ClientRectangle;
                int top = Math.Min(CaptionHeight, r.Height);
                return new Rectangle(r.X + 1, r.Y + top, Math.Max(0, r.Width - 2), Math.Max(0, r.Height - top - 1));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            bool h = CaptionRectangle.Contains(e.Location);
            if (h != hover)
            {
                hover = h;
                Invalidate(CaptionRectangle);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hover = false;
            Invalidate(CaptionRectangle);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left && CaptionRectangle.Contains(e.Location))
                OnCaptionClick(ShowExpandIcon && ExpandIconRectangle.Contains(e.Location));
        }

        /// <summary>A click on the caption (onIcon: on the expand icon).</summary>
        protected abstract void OnCaptionClick(bool onIcon);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PanelColors c = CaptionColors;
            Rectangle cap = CaptionRectangle;
            if (cap.Width <= 0 || cap.Height <= 0)
                return;
            Color begin = hover ? c.CaptionSelectedGradientBegin : c.CaptionGradientBegin;
            Color end = hover ? c.CaptionSelectedGradientEnd : c.CaptionGradientEnd;
            using (LinearGradientBrush b = new LinearGradientBrush(cap, begin, end, LinearGradientMode.Vertical))
            {
                if (!hover)
                {
                    ColorBlend blend = new ColorBlend(3);
                    blend.Colors = new Color[] { c.CaptionGradientBegin, c.CaptionGradientMiddle, c.CaptionGradientEnd };
                    blend.Positions = new float[] { 0f, 0.5f, 1f };
                    b.InterpolationColors = blend;
                }
                e.Graphics.FillRectangle(b, cap);
            }
            int x = 4;
            if (Image != null)
            {
                e.Graphics.DrawImage(Image, x, (cap.Height - 16) / 2, 16, 16);
                x += 20;
            }
            TextRenderer.DrawText(e.Graphics, Text, CaptionFont, new Rectangle(x, 0, cap.Width - x - (ShowExpandIcon ? cap.Height : 0), cap.Height),
                CaptionTextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
            if (ShowExpandIcon)
                DrawExpandIcon(e.Graphics, ExpandIconRectangle, c.CaptionExpandIcon);
            if (ShowBorder)
            {
                using (Pen p = new Pen(c.BorderColor))
                    e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
                using (Pen p = new Pen(c.InnerBorderColor))
                    e.Graphics.DrawLine(p, 1, cap.Height, Width - 2, cap.Height);
            }
        }

        protected virtual Color CaptionTextColor
        {
            get { return CaptionColors.CaptionText; }
        }

        /// <summary>A chevron: pointing up while expanded, down while collapsed.</summary>
        private void DrawExpandIcon(Graphics g, Rectangle r, Color color)
        {
            int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2, d = Math.Max(2, r.Width / 4);
            using (Pen p = new Pen(color, 2))
            {
                if (Expand)
                    g.DrawLines(p, new Point[] { new Point(cx - d, cy + d / 2), new Point(cx, cy - d / 2), new Point(cx + d, cy + d / 2) });
                else
                    g.DrawLines(p, new Point[] { new Point(cx - d, cy - d / 2), new Point(cx, cy + d / 2), new Point(cx + d, cy - d / 2) });
            }
        }
    }
}

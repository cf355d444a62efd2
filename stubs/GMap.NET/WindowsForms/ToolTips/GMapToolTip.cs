// Stand-in for GMap.NET's marker tooltips: a framed text beside the marker.
using System.Drawing;
using System.Windows.Forms;

namespace GMap.NET.WindowsForms.ToolTips
{
    public class GMapToolTip
    {
        public Font Font { get; set; } = SystemFonts.DefaultFont;

        public Color Fill { get; set; } = Color.FromArgb(230, Color.White);

        public Color Stroke { get; set; } = Color.FromArgb(140, Color.MidnightBlue);

        /// <summary>Draws the marker's tooltip text to the upper right of its area.</summary>
        public virtual void OnRender(Graphics g, GMapMarker marker, Rectangle markerArea)
        {
            if (string.IsNullOrEmpty(marker.ToolTipText))
                return;
            Size s = TextRenderer.MeasureText(marker.ToolTipText, Font);
            Rectangle r = new Rectangle(markerArea.Right, markerArea.Top - s.Height / 2, s.Width + 4, s.Height + 2);
            using (SolidBrush b = new SolidBrush(Fill))
                g.FillRectangle(b, r);
            using (Pen p = new Pen(Stroke))
                g.DrawRectangle(p, r);
            TextRenderer.DrawText(g, marker.ToolTipText, Font, r, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}

// Stand-in for GMap.NET's pin marker: a coloured pin whose tip lies on the position.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GMap.NET.WindowsForms.Markers
{
    public enum GMarkerGoogleType
    {
        green,
        red
    }

    public class GMarkerGoogle : GMapMarker
    {
        private readonly GMarkerGoogleType type;

        public GMarkerGoogle(PointLatLng p, GMarkerGoogleType type) : base(p)
        {
            this.type = type;
            Size = new Size(20, 32);
            Offset = new Point(-10, -32);
        }

        /// <summary>
        /// This stub draws the pin as a filled path with a white dot. GMap.NET's marker draws a
        /// bitmap picture for the chosen type instead.
        /// </summary>
        public override void OnRender(Graphics g, Point local)
        {
            Rectangle r = AreaAt(local);
            Color color = type == GMarkerGoogleType.red ? Color.FromArgb(230, 40, 40) : Color.FromArgb(40, 170, 60);
            using (GraphicsPath pin = new GraphicsPath())
            {
                pin.AddArc(r.X, r.Y, r.Width, r.Width, 150, 240);
                pin.AddLine(r.X + r.Width * 0.93f, r.Y + r.Width * 0.75f, local.X, local.Y);
                pin.CloseFigure();
                SmoothingMode old = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                using (SolidBrush b = new SolidBrush(color))
                    g.FillPath(b, pin);
                g.DrawPath(Pens.Black, pin);
                int d = r.Width / 3;
                g.FillEllipse(Brushes.White, r.X + r.Width / 2 - d / 2, r.Y + r.Width / 2 - d / 2, d, d);
                g.SmoothingMode = old;
            }
        }
    }
}

// Stand-in for GMap.NET's map control (GMapControl). A plain replacement: it keeps the centre
// position, zoom and bearing, overlays and markers; converts between coordinates and pixels by
// the Mercator projection; lets the map be dragged and zoomed by the wheel; raises the position,
// zoom, map type and marker events; and draws the markers on a blank ground. It fetches no tiles
// and has no geocoder.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GMap.NET.Internals;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms.ToolTips;

namespace GMap.NET.WindowsForms
{
    public class GMapControl : UserControl
    {
        private PointLatLng position;
        private double zoom;
        private int minZoom = 2;
        private int maxZoom = 17;
        private float bearing;
        private GMapProvider mapProvider;
        private GMapMarker hovered;
        private bool dragPending;
        private Point dragStart;
        private double dragCenterX, dragCenterY;
        private readonly GMapToolTip toolTip = new GMapToolTip();

        public GMapControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Overlays = new GMapOverlayCollection(this);
            zoom = minZoom;
            CenterPen = new Pen(Color.Red, 1);
            DragButton = MouseButtons.Right;
            EmptyTileColor = Color.Navy;
            MarkersEnabled = true;
            CanDragMap = true;
            MouseWheelZoomEnabled = true;
        }

        public event PositionChanged OnPositionChanged;
        public event MapZoomChanged OnMapZoomChanged;
        public event MapTypeChanged OnMapTypeChanged;
        public event MarkerClick OnMarkerClick;
        public event MarkerEnter OnMarkerEnter;
        public event MarkerLeave OnMarkerLeave;

        public GMapOverlayCollection Overlays { get; private set; }

        /// <summary>The process-wide manager (its Mode is GMaps.Instance.Mode).</summary>
        public GMaps Manager
        {
            get { return GMaps.Instance; }
        }

        public bool CanDragMap { get; set; }
        public MouseButtons DragButton { get; set; }
        public Pen CenterPen { get; set; }
        public Color EmptyTileColor { get; set; }
        public bool MarkersEnabled { get; set; }
        public bool MouseWheelZoomEnabled { get; set; }
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        public ScaleModes ScaleMode { get; set; }
        public bool ShowTileGridLines { get; set; }
        // Kept for the designer; without tiles, routes and polygons they change nothing drawn.
        public bool GrayScaleMode { get; set; }
        public bool NegativeMode { get; set; }
        public bool PolygonsEnabled { get; set; }
        public bool RoutesEnabled { get; set; }
        public HelperLineOptions HelperLineOption { get; set; }
        /// <summary>
        /// LevelsKeepInMemmory and RetryLoadTile are only stored and change nothing here, because
        /// no tiles are fetched. In GMap.NET, they set how many zoom levels of tiles stay in memory
        /// and how often a failed tile load is retried.
        /// </summary>
        public int LevelsKeepInMemmory { get; set; }
        public int RetryLoadTile { get; set; }
        public Color SelectedAreaFillColor { get; set; }

        /// <summary>True while the map is being dragged with the drag button.</summary>
        public bool IsDragging { get; private set; }

        public int MinZoom
        {
            get { return minZoom; }
            set { minZoom = value; }
        }

        public int MaxZoom
        {
            get { return maxZoom; }
            set { maxZoom = value; }
        }

        /// <summary>Zoom level, kept within MinZoom..MaxZoom (whole levels in ScaleModes.Integer).</summary>
        public double Zoom
        {
            get { return zoom; }
            set
            {
                double z = Math.Max(minZoom, Math.Min(maxZoom, value));
                if (ScaleMode == ScaleModes.Integer)
                    z = Math.Round(z);
                if (z == zoom)
                    return;
                zoom = z;
                InvalidateSafe();
                if (OnMapZoomChanged != null)
                    OnMapZoomChanged();
            }
        }

        /// <summary>The map's rotation in degrees, clockwise.</summary>
        public float Bearing
        {
            get { return bearing; }
            set
            {
                bearing = value;
                InvalidateSafe();
            }
        }

        /// <summary>The point in the centre of the control.</summary>
        public PointLatLng Position
        {
            get { return position; }
            set
            {
                if (value == position)
                    return;
                position = value;
                InvalidateSafe();
                if (OnPositionChanged != null)
                    OnPositionChanged(value);
            }
        }

        public GMapProvider MapProvider
        {
            get { return mapProvider; }
            set
            {
                if (value == mapProvider)
                    return;
                // Only the provider is stored and its Name drawn. Coordinates always use the fixed
                // Mercator Projection, whatever the provider. In GMap.NET, the provider also
                // supplies the projection and the tiles that are loaded.
                mapProvider = value;
                InvalidateSafe();
                if (OnMapTypeChanged != null)
                    OnMapTypeChanged(value);
            }
        }

        /// <summary>Turns an offset from the centre in control pixels into map pixels (undoing the bearing).</summary>
        private void ToMapOffset(double dx, double dy, out double mx, out double my)
        {
            double a = -bearing * Math.PI / 180;
            mx = dx * Math.Cos(a) - dy * Math.Sin(a);
            my = dx * Math.Sin(a) + dy * Math.Cos(a);
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            double cx, cy, mx, my;
            Projection.ToPixel(position, zoom, out cx, out cy);
            ToMapOffset(x - Width / 2.0, y - Height / 2.0, out mx, out my);
            return Projection.FromPixel(cx + mx, cy + my, zoom);
        }

        public Point FromLatLngToLocal(PointLatLng point)
        {
            double cx, cy, px, py;
            Projection.ToPixel(position, zoom, out cx, out cy);
            Projection.ToPixel(point, zoom, out px, out py);
            double a = bearing * Math.PI / 180, dx = px - cx, dy = py - cy;
            double lx = dx * Math.Cos(a) - dy * Math.Sin(a);
            double ly = dx * Math.Sin(a) + dy * Math.Cos(a);
            return new Point((int)Math.Round(Width / 2.0 + lx), (int)Math.Round(Height / 2.0 + ly));
        }

        /// <summary>Moves the map's content by x, y pixels (the centre moves the other way).</summary>
        public void Offset(int x, int y)
        {
            double cx, cy, mx, my;
            Projection.ToPixel(position, zoom, out cx, out cy);
            ToMapOffset(x, y, out mx, out my);
            Position = Projection.FromPixel(cx - mx, cy - my, zoom);
        }

        /// <summary>Nothing is cached, so reloading only redraws.</summary>
        public void ReloadMap()
        {
            InvalidateSafe();
        }

        /// <summary>
        /// There is no geocoding service in the stand-in: only keywords that are coordinates
        /// ("lat, lng" or "lat lng" with decimal points) are found.
        /// </summary>
        public GeoCoderStatusCode SetPositionByKeywords(string keys)
        {
            Match m = Regex.Match(keys ?? "", @"^\s*(-?\d+(?:\.\d+)?)\s*[,;\s]\s*(-?\d+(?:\.\d+)?)\s*$");
            if (!m.Success)
                return GeoCoderStatusCode.G_GEO_UNKNOWN_ADDRESS;
            double lat = double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            double lng = double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
            if (Math.Abs(lat) > 90 || Math.Abs(lng) > 180)
                return GeoCoderStatusCode.G_GEO_UNKNOWN_ADDRESS;
            Position = new PointLatLng(lat, lng);
            return GeoCoderStatusCode.G_GEO_SUCCESS;
        }

        /// <summary>Sets the largest zoom that shows all visible markers of the overlay (null: all overlays) and centres them.</summary>
        public bool ZoomAndCenterMarkers(string overlayId)
        {
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            bool any = false;
            foreach (GMapOverlay o in Overlays)
            {
                if (overlayId != null && o.Id != overlayId)
                    continue;
                foreach (GMapMarker mk in o.Markers.Snapshot())
                {
                    if (!mk.IsVisible)
                        continue;
                    double x, y;
                    Projection.ToPixel(mk.Position, 0, out x, out y);
                    minX = Math.Min(minX, x); maxX = Math.Max(maxX, x);
                    minY = Math.Min(minY, y); maxY = Math.Max(maxY, y);
                    any = true;
                }
            }
            if (!any)
                return false;
            int z = maxZoom;
            while (z > minZoom && ((maxX - minX) * Math.Pow(2, z) > Width || (maxY - minY) * Math.Pow(2, z) > Height))
                z--;
            Zoom = z;
            Position = Projection.FromPixel((minX + maxX) / 2, (minY + maxY) / 2, 0);
            return true;
        }

        /// <summary>The map as drawn, or null when it cannot be drawn.</summary>
        public Image ToImage()
        {
            try
            {
                Bitmap bmp = new Bitmap(Width, Height);
                using (Graphics g = Graphics.FromImage(bmp))
                    Render(g);
                return bmp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal void InvalidateSafe()
        {
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(new MethodInvoker(Invalidate));
            else if (!InvokeRequired)
                Invalidate();
        }

        /// <summary>The topmost visible marker under the pixel.</summary>
        private GMapMarker MarkerAt(Point p)
        {
            if (!MarkersEnabled)
                return null;
            for (int i = Overlays.Count - 1; i >= 0; i--)
            {
                if (!Overlays[i].IsVisibile)
                    continue;
                GMapMarker[] markers = Overlays[i].Markers.Snapshot();
                for (int j = markers.Length - 1; j >= 0; j--)
                {
                    if (markers[j].IsVisible && markers[j].AreaAt(FromLatLngToLocal(markers[j].Position)).Contains(p))
                        return markers[j];
                }
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused)
                Focus();
            // A press on a marker leaves the map in place, so the marker can be dragged instead.
            if (e.Button == DragButton && CanDragMap && MarkerAt(e.Location) == null)
            {
                dragPending = true;
                dragStart = e.Location;
                Projection.ToPixel(position, zoom, out dragCenterX, out dragCenterY);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragPending && (e.Button & DragButton) != 0)
            {
                int dx = e.X - dragStart.X, dy = e.Y - dragStart.Y;
                if (!IsDragging && (Math.Abs(dx) > SystemInformation.DragSize.Width / 2 || Math.Abs(dy) > SystemInformation.DragSize.Height / 2))
                    IsDragging = true;
                if (IsDragging)
                {
                    double mx, my;
                    ToMapOffset(dx, dy, out mx, out my);
                    Position = Projection.FromPixel(dragCenterX - mx, dragCenterY - my, zoom);
                }
            }
            else
            {
                GMapMarker m = MarkerAt(e.Location);
                if (m != hovered)
                {
                    GMapMarker old = hovered;
                    hovered = m;
                    if (old != null && OnMarkerLeave != null)
                        OnMarkerLeave(old);
                    if (m != null && OnMarkerEnter != null)
                        OnMarkerEnter(m);
                    Invalidate();
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (!IsDragging)
            {
                GMapMarker m = MarkerAt(e.Location);
                if (m != null && OnMarkerClick != null)
                    OnMarkerClick(m, e);
            }
            base.OnMouseClick(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == DragButton)
            {
                dragPending = false;
                IsDragging = false;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (hovered != null)
            {
                GMapMarker old = hovered;
                hovered = null;
                if (OnMarkerLeave != null)
                    OnMarkerLeave(old);
                Invalidate();
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!MouseWheelZoomEnabled || e.Delta == 0)
                return;
            PointLatLng under = FromLocalToLatLng(e.X, e.Y);
            Zoom = zoom + (e.Delta > 0 ? 1 : -1);
            if (MouseWheelZoomType == MouseWheelZoomType.MousePositionAndCenter)
            {
                Position = under;
            }
            else if (MouseWheelZoomType == MouseWheelZoomType.MousePositionWithoutCenter)
            {
                // Keep the point under the mouse where it is.
                double px, py, mx, my;
                Projection.ToPixel(under, zoom, out px, out py);
                ToMapOffset(e.X - Width / 2.0, e.Y - Height / 2.0, out mx, out my);
                Position = Projection.FromPixel(px - mx, py - my, zoom);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics);
        }

        /// <summary>Blank ground, grid lines on request, markers with their tooltips, the centre cross and the provider.</summary>
        private void Render(Graphics g)
        {
            g.Clear(EmptyTileColor);
            if (ShowTileGridLines)
            {
                double cx, cy;
                Projection.ToPixel(position, zoom, out cx, out cy);
                GraphicsState st = g.Save();
                g.TranslateTransform(Width / 2f, Height / 2f);
                g.RotateTransform(bearing);
                int reach = Width + Height;
                double x0 = Math.Floor((cx - reach) / Projection.TileSize) * Projection.TileSize;
                double y0 = Math.Floor((cy - reach) / Projection.TileSize) * Projection.TileSize;
                for (double x = x0; x < cx + reach; x += Projection.TileSize)
                    g.DrawLine(Pens.Gray, (float)(x - cx), -reach, (float)(x - cx), reach);
                for (double y = y0; y < cy + reach; y += Projection.TileSize)
                    g.DrawLine(Pens.Gray, -reach, (float)(y - cy), reach, (float)(y - cy));
                g.Restore(st);
            }
            if (MarkersEnabled)
            {
                foreach (GMapOverlay o in Overlays)
                {
                    if (!o.IsVisibile)
                        continue;
                    foreach (GMapMarker m in o.Markers.Snapshot())
                    {
                        if (!m.IsVisible)
                            continue;
                        Point p = FromLatLngToLocal(m.Position);
                        m.OnRender(g, p);
                        if (m.ToolTipMode == MarkerTooltipMode.Always || (m.ToolTipMode == MarkerTooltipMode.OnMouseOver && m == hovered))
                            toolTip.OnRender(g, m, m.AreaAt(p));
                    }
                }
            }
            if (CenterPen != null)
            {
                int x = Width / 2, y = Height / 2;
                g.DrawLine(CenterPen, x - 5, y, x + 5, y);
                g.DrawLine(CenterPen, x, y - 5, x, y + 5);
            }
            if (mapProvider != null)
                TextRenderer.DrawText(g, mapProvider.Name, Font, new Point(2, Height - Font.Height - 2), Color.DimGray);
        }
    }
}

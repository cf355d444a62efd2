// Stand-in for GMap.NET's markers and overlays: an overlay holds markers (the collection may be
// changed from a worker thread); a marker has a position, a size and offset around it, a tag and
// a tooltip, and draws itself.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GMap.NET.WindowsForms
{
    public enum MarkerTooltipMode
    {
        OnMouseOver,
        Never,
        Always
    }

    public enum HelperLineOptions
    {
        DontShow,
        ShowAlways
    }

    public enum ScaleModes
    {
        Integer,
        Fractional
    }

    public delegate void MarkerClick(GMapMarker item, System.Windows.Forms.MouseEventArgs e);

    public delegate void MarkerEnter(GMapMarker item);

    public delegate void MarkerLeave(GMapMarker item);

    public abstract class GMapMarker
    {
        private PointLatLng position;

        protected GMapMarker(PointLatLng position)
        {
            this.position = position;
            ToolTipMode = MarkerTooltipMode.OnMouseOver;
            IsVisible = true;
        }

        public GMapOverlay Overlay { get; internal set; }

        public PointLatLng Position
        {
            get { return position; }
            set
            {
                position = value;
                if (Overlay != null)
                    Overlay.Changed();
            }
        }

        public object Tag { get; set; }

        public MarkerTooltipMode ToolTipMode { get; set; }

        public string ToolTipText { get; set; }

        public bool IsVisible { get; set; }

        /// <summary>Size of the drawn marker.</summary>
        public Size Size { get; set; }

        /// <summary>Where the drawn marker starts, relative to the position's pixel.</summary>
        public Point Offset { get; set; }

        /// <summary>The area the marker covers when its position lies at the pixel.</summary>
        public Rectangle AreaAt(Point local)
        {
            return new Rectangle(local.X + Offset.X, local.Y + Offset.Y, Size.Width, Size.Height);
        }

        /// <summary>Draws the marker with its position at the pixel.</summary>
        public abstract void OnRender(Graphics g, Point local);
    }

    public class GMapOverlay
    {
        public GMapOverlay(string id)
        {
            Id = id;
            IsVisibile = true;
            Markers = new GMapMarkerCollection(this);
        }

        public string Id { get; private set; }

        public GMapControl Control { get; internal set; }

        private bool visible;

        /// <summary>Whether the overlay's markers are drawn (spelled as callers write it).</summary>
        public bool IsVisibile
        {
            get { return visible; }
            set
            {
                visible = value;
                Changed();
            }
        }

        public GMapMarkerCollection Markers { get; private set; }

        internal void Changed()
        {
            if (Control != null)
                Control.InvalidateSafe();
        }
    }

    /// <summary>The markers of an overlay; changes are locked, so a worker thread may make them.</summary>
    public class GMapMarkerCollection : Collection<GMapMarker>
    {
        private readonly GMapOverlay overlay;
        private readonly object sync = new object();

        internal GMapMarkerCollection(GMapOverlay overlay)
        {
            this.overlay = overlay;
        }

        internal GMapMarker[] Snapshot()
        {
            lock (sync)
            {
                GMapMarker[] a = new GMapMarker[Count];
                CopyTo(a, 0);
                return a;
            }
        }

        protected override void InsertItem(int index, GMapMarker item)
        {
            lock (sync)
            {
                item.Overlay = overlay;
                base.InsertItem(index, item);
            }
            overlay.Changed();
        }

        protected override void SetItem(int index, GMapMarker item)
        {
            lock (sync)
            {
                this[index].Overlay = null;
                item.Overlay = overlay;
                base.SetItem(index, item);
            }
            overlay.Changed();
        }

        protected override void RemoveItem(int index)
        {
            lock (sync)
            {
                this[index].Overlay = null;
                base.RemoveItem(index);
            }
            overlay.Changed();
        }

        protected override void ClearItems()
        {
            lock (sync)
            {
                foreach (GMapMarker m in this)
                    m.Overlay = null;
                base.ClearItems();
            }
            overlay.Changed();
        }
    }

    public class GMapOverlayCollection : Collection<GMapOverlay>
    {
        private readonly GMapControl control;

        internal GMapOverlayCollection(GMapControl control)
        {
            this.control = control;
        }

        protected override void InsertItem(int index, GMapOverlay item)
        {
            item.Control = control;
            base.InsertItem(index, item);
            control.InvalidateSafe();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Control = null;
            base.RemoveItem(index);
            control.InvalidateSafe();
        }
    }
}

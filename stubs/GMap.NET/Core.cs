// Stand-in for GMap.NET (a map control over tile servers): the core types. A plain replacement
// that keeps positions and zoom, converts coordinates and draws markers; it fetches no tiles.
using System;
using System.Globalization;
using GMap.NET.MapProviders;

namespace GMap.NET
{
    /// <summary>A geographic point in degrees; Empty is (0, 0).</summary>
    public struct PointLatLng
    {
        public static readonly PointLatLng Empty = new PointLatLng();

        private readonly double lat;
        private readonly double lng;

        public PointLatLng(double lat, double lng)
        {
            this.lat = lat;
            this.lng = lng;
        }

        public double Lat
        {
            get { return lat; }
        }

        public double Lng
        {
            get { return lng; }
        }

        public static bool operator ==(PointLatLng a, PointLatLng b)
        {
            return a.lat == b.lat && a.lng == b.lng;
        }

        public static bool operator !=(PointLatLng a, PointLatLng b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is PointLatLng && this == (PointLatLng)obj;
        }

        public override int GetHashCode()
        {
            return lat.GetHashCode() ^ (lng.GetHashCode() * 31);
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "{{Lat={0}, Lng={1}}}", lat, lng);
        }
    }

    /// <summary>Where tiles would come from; the stand-in fetches none in any mode.</summary>
    public enum AccessMode
    {
        ServerOnly,
        ServerAndCache,
        CacheOnly
    }

    public enum GeoCoderStatusCode
    {
        G_GEO_SUCCESS,
        G_GEO_UNKNOWN_ADDRESS
    }

    public enum MouseWheelZoomType
    {
        MousePositionAndCenter,
        MousePositionWithoutCenter,
        ViewCenter
    }

    /// <summary>The process-wide map manager.</summary>
    public class GMaps
    {
        private static readonly GMaps instance = new GMaps();

        public static GMaps Instance
        {
            get { return instance; }
        }

        public AccessMode Mode { get; set; } = AccessMode.ServerAndCache;
    }

    public delegate void PositionChanged(PointLatLng point);

    public delegate void MapZoomChanged();

    public delegate void MapTypeChanged(GMapProvider type);
}

// Stand-in for GMap.NET's internals: the spherical Mercator projection of 256-pixel tiles, by
// which the control converts between coordinates and pixels.
using System;

namespace GMap.NET.Internals
{
    internal static class Projection
    {
        public const int TileSize = 256;
        public const double MaxLat = 85.05112878;

        public static double MapSize(double zoom)
        {
            return TileSize * Math.Pow(2, zoom);
        }

        /// <summary>Pixel of the point in the whole map at this zoom (origin top left).</summary>
        public static void ToPixel(PointLatLng p, double zoom, out double x, out double y)
        {
            double size = MapSize(zoom);
            double lat = Math.Max(-MaxLat, Math.Min(MaxLat, p.Lat));
            double sin = Math.Sin(lat * Math.PI / 180);
            x = (p.Lng + 180) / 360 * size;
            y = (0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * size;
        }

        public static PointLatLng FromPixel(double x, double y, double zoom)
        {
            double size = MapSize(zoom);
            y = Math.Max(0, Math.Min(size, y));
            double lng = x / size * 360 - 180;
            double n = Math.PI * (1 - 2 * y / size);
            double lat = 180 / Math.PI * Math.Atan(Math.Sinh(n));
            return new PointLatLng(lat, lng);
        }
    }
}

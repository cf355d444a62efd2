using System;
using System.Globalization;
using GMap.NET.MapProviders;

namespace dorneTix.map
{
    /// <summary>
    /// Aerial images of North Rhine-Westphalia (Geobasis NRW), requested from its WMS one tile at a
    /// time by the tile's Web Mercator bounds.
    /// </summary>
    public class NrwProvider : GMapProvider
    {
        public static readonly NrwProvider Instance = new NrwProvider();

        // Half the extent of the Web Mercator plane in metres.
        private const double Extent = 20037508.342789244;

        private NrwProvider()
        {
        }

        public override string Name
        {
            get { return "NRW DOP"; }
        }

        public override string GetTileUrl(long x, long y, int zoom)
        {
            double size = 2 * Extent / Math.Pow(2, zoom);
            double minX = -Extent + x * size;
            double maxY = Extent - y * size;
            return string.Format(CultureInfo.InvariantCulture,
                "https://www.wms.nrw.de/geobasis/wms_nw_dop?SERVICE=WMS&VERSION=1.3.0&REQUEST=GetMap&LAYERS=nw_dop_rgb&STYLES=&CRS=EPSG:3857&BBOX={0},{1},{2},{3}&WIDTH=256&HEIGHT=256&FORMAT=image/jpeg",
                minX, maxY - size, minX + size, maxY);
        }
    }
}

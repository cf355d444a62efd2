using GMap.NET.MapProviders;

namespace dorneTix.map
{
    /// <summary>
    /// The open topographic map of the German federal geodata centre (BKG, TopPlusOpen), served
    /// as Web Mercator tiles.
    /// </summary>
    public class GeodatenzentrumProvider : GMapProvider
    {
        public static readonly GeodatenzentrumProvider Instance = new GeodatenzentrumProvider();

        private GeodatenzentrumProvider()
        {
            MaxZoom = 18;
        }

        public override string Name
        {
            get { return "Geodatenzentrum TopPlusOpen"; }
        }

        public override string GetTileUrl(long x, long y, int zoom)
        {
            return string.Format("https://sgx.geodatenzentrum.de/wmts_topplus_open/tile/1.0.0/web/default/WEBMERCATOR/{0}/{1}/{2}.png", zoom, y, x);
        }
    }
}

using GMap.NET.MapProviders;

namespace dorneTix.map
{
    /// <summary>
    /// OpenStreetMap's standard map (Mercator tiles from tile.openstreetmap.org), with the zoom
    /// limit of its tile server.
    /// </summary>
    public class OpenStreetMapProviderModified : GMapProvider
    {
        public static readonly OpenStreetMapProviderModified Instance = new OpenStreetMapProviderModified();

        private OpenStreetMapProviderModified()
        {
            MaxZoom = 19;
        }

        public override string Name
        {
            get { return "OpenStreetMap"; }
        }
    }
}

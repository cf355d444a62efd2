// Stand-in for GMap.NET's map providers: a provider names a tile source and its zoom limit. The
// stand-in fetches no tiles; the control only writes the provider's name.
using System.Net;

namespace GMap.NET.MapProviders
{
    public abstract class GMapProvider
    {
        /// <summary>User agent sent with tile requests.</summary>
        public static string UserAgent;

        /// <summary>Proxy for tile requests (null: none).</summary>
        public static IWebProxy WebProxy;

        public abstract string Name { get; }

        /// <summary>The provider's own zoom limit, if it has one.</summary>
        public int? MaxZoom { get; protected set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>The built-in providers the program offers.</summary>
    public static class GMapProviders
    {
        public static readonly GMapProvider GoogleMap = new NamedProvider("GoogleMap");
        public static readonly GMapProvider GoogleSatelliteMap = new NamedProvider("GoogleSatelliteMap");
        public static readonly GMapProvider GoogleTerrainMap = new NamedProvider("GoogleTerrainMap");
        public static readonly GMapProvider GoogleHybridMap = new NamedProvider("GoogleHybridMap");
        public static readonly GMapProvider BingMap = new NamedProvider("BingMap");
        public static readonly GMapProvider BingSatelliteMap = new NamedProvider("BingSatelliteMap");
        public static readonly GMapProvider BingHybridMap = new NamedProvider("BingHybridMap");
        public static readonly GMapProvider ArcGIS_StreetMap_World_2D_Map = new NamedProvider("ArcGIS_StreetMap_World_2D_Map");
        public static readonly GMapProvider ArcGIS_Imagery_World_2D_Map = new NamedProvider("ArcGIS_Imagery_World_2D_Map");
        public static readonly GMapProvider ArcGIS_Topo_US_2D_Map = new NamedProvider("ArcGIS_Topo_US_2D_Map");

        private sealed class NamedProvider : GMapProvider
        {
            private readonly string name;

            public NamedProvider(string name)
            {
                this.name = name;
            }

            public override string Name
            {
                get { return name; }
            }
        }
    }
}

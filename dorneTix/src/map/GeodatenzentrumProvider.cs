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
    }
}

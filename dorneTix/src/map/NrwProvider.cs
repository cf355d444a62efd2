using GMap.NET.MapProviders;

namespace dorneTix.map
{
    /// <summary>
    /// Aerial images of North Rhine-Westphalia (Geobasis NRW).
    /// </summary>
    public class NrwProvider : GMapProvider
    {
        public static readonly NrwProvider Instance = new NrwProvider();

        private NrwProvider()
        {
        }

        public override string Name
        {
            get { return "NRW DOP"; }
        }
    }
}

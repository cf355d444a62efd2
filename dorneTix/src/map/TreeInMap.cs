/*
 * Holds one tree record for a GMap.NET map, with its marker, position and flags, and writes its
 * coordinates back to the T_STROM row whose ID matches.
 */
using System.Globalization;

namespace dorneTix.map
{
    class TreeInMap
    {
        public TreeInMap()
        {
            // Starting at Empty lets Save tell a tree with no position from one that has
            // coordinates.
            Point = GMap.NET.PointLatLng.Empty;
        }

        public int ID { get; set; }
        public int STROM_ID { get; set; }
        public int CISLO { get; set; }
        public string RFID { get; set; }
        public string TAXON { get; set; }
        public string Mesto { get; set; }
        public string Ku { get; set; }
        public string Typ { get; set; }
        public string Plocha { get; set; }
        public GMap.NET.WindowsForms.GMapMarker Marker {get;set;}
        public GMap.NET.PointLatLng Point { get; set; }
        public bool CHECK { get; set; }
        public bool Filtered { get; set; }

        public void Save()
        {
            string latStr = "";
            string lngStr = "";
            // A tree with no position stores empty strings in both GPS columns. Invariant culture
            // keeps a dot as the decimal separator, so 49.5 is written as "49.5", not "49,5".
            if (Point != GMap.NET.PointLatLng.Empty)
            {
                latStr = Point.Lat.ToString(CultureInfo.InvariantCulture);
                lngStr = Point.Lng.ToString(CultureInfo.InvariantCulture);
            }
            // The row is matched by ID, not by STROM_ID.
            DbHandler.RunNonQuery("UPDATE T_STROM SET GPS_A='" + latStr + "', GPS_B='" + lngStr + "' WHERE ID=" + ID.ToString());
        }
    }
}

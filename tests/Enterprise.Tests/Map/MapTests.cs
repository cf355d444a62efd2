/*
 * Checks the map window that the main window opens for tree 11, on a database seeded with three
 * trees of which only 11 and 12 have GPS positions. xUnit builds a new instance for every test.
 * The constructor opens the database, asks the main window to show tree 11 and waits until the
 * objects overlay is visible; Dispose closes the map and then the main window. Tests reach the
 * map's private fields and handlers by reflection and call GMapControl's protected mouse methods
 * directly. They compare positions read back from T_STROM with the control's pixel-to-coordinate
 * conversion.
 */
using System;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dorneTix;
using Enterprise.Tests.Common;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using Xunit;

namespace Enterprise.Tests.Map
{
    /// <summary>
    /// The map window as the main window opens it (one tree highlighted among all), on a database
    /// made with ConverterLib's schema; clicks go through the stand-in's coordinate conversion.
    /// </summary>
    public class MapTests : IDisposable
    {
        // Tree 11 and 12 have positions, 13 has none.
        const string Seed = "<TABLES>"
            + "<T_MESTO><ROW MESTO_ID=\"1\" MESTO=\"Town\"/></T_MESTO><T_KU><ROW KU_ID=\"1\" KU=\"North\"/></T_KU>"
            + "<T_TYP><ROW TYP_ID=\"1\" POPIS=\"Street\"/></T_TYP><T_PLOCHA><ROW PLOCHA_ID=\"1\" PLOCHA=\"Park\"/></T_PLOCHA>"
            + "<T_STROM><ROW ID=\"1\" STROM_ID=\"11\" CISLO=\"1\" RFID=\"A1\" TAXON=\"Tilia\" GPS_A=\"48.1\" GPS_B=\"11.5\" MESTO_ID=\"1\" KU_ID=\"1\" TYP_ID=\"1\" PLOCHA_ID=\"1\"/>"
            + "<ROW ID=\"2\" STROM_ID=\"12\" CISLO=\"2\" RFID=\"A2\" TAXON=\"Acer\" GPS_A=\"48.2\" GPS_B=\"11.7\" MESTO_ID=\"1\" KU_ID=\"1\" TYP_ID=\"1\" PLOCHA_ID=\"1\"/>"
            + "<ROW ID=\"3\" STROM_ID=\"13\" CISLO=\"3\" RFID=\"A3\" TAXON=\"Acer\" MESTO_ID=\"1\" KU_ID=\"1\" TYP_ID=\"1\" PLOCHA_ID=\"1\"/></T_STROM>"
            + "</TABLES>";

        readonly Form1 main;
        readonly dorneTix.map.MapForm map;
        readonly GMapControl gmap;
        /// <summary>
        /// This overlay holds the tree markers. Tests wait for its IsVisibile flag after each
        /// change before reading Markers.
        /// </summary>
        readonly GMapOverlay objects;

        public MapTests()
        {
            Licence.Lift();
            Ui.Reset(DialogResult.Yes);
            main = new Form1();
            // Program.MainForm is set before the database is opened and the tree is shown.
            // ShowTreeOnMap leaves the map window in Program.MapForm, which is read right after.
            Program.MainForm = main;
            Assert.True(main.OpenDatabase(TestDb.Create(Seed)));
            main.ShowTreeOnMap("11");
            map = Program.MapForm;
            gmap = Field<GMapControl>(map, "MainMap");
            objects = Field<GMapOverlay>(map, "objects");
            Assert.True(Ui.PumpUntil(() => objects.IsVisibile));
        }

        public void Dispose()
        {
            map.Close();
            main.Dispose();
        }

        static T Field<T>(object o, string name)
        {
            // Finds a non-public instance field declared on the object's runtime type. A wrong
            // name makes GetField return null, so the call fails here with a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static object Prop(object o, string name)
        {
            return o.GetType().GetProperty(name).GetValue(o);
        }

        /// <summary>Raises a mouse event of the map control as Windows Forms would.</summary>
        void Mouse(string on, MouseButtons button, System.Drawing.Point p)
        {
            // The protected handler is looked up on GMapControl and called with one click and no
            // wheel delta at the given client point.
            typeof(GMapControl).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(gmap, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });
        }

        static string Gps(int id)
        {
            // Selects by ID, not STROM_ID: IDs 1, 2 and 3 are trees 11, 12 and 13. A missing
            // position is DBNull, whose text is empty, so a tree without one reads as ";".
            using (var conn = new SqlCeConnection(DbHandler.ConnString))
            using (var cmd = new SqlCeCommand("SELECT GPS_A, GPS_B FROM T_STROM WHERE ID=@id", conn))
            {
                cmd.Parameters.AddWithValue("@id", id);
                conn.Open();
                using (var r = cmd.ExecuteReader())
                {
                    r.Read();
                    return r[0] + ";" + r[1];
                }
            }
        }

        static string Gps(PointLatLng p)
        {
            // Invariant culture always writes the decimal point as a dot.
            return p.Lat.ToString(CultureInfo.InvariantCulture) + ";" + p.Lng.ToString(CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ShowsTreesWithPositionsAndTheChosenOneInRedOnTop()
        {
            var markers = objects.Markers.ToList();
            // Tree 13 has no position and gets no marker. Tree 11, the one asked for, comes last
            // among the markers and keeps its seeded coordinates.
            Assert.Equal(new[] { 12, 11 }, markers.Select(m => (int)Prop(m.Tag, "STROM_ID")));
            Assert.Equal(new PointLatLng(48.1, 11.5), markers[1].Position);
            // Centred between the two trees, both inside the control.
            Assert.All(markers, m => Assert.True(gmap.ClientRectangle.Contains(gmap.FromLatLngToLocal(m.Position))));
        }

        [Fact]
        public void OnlyTheFilteredTreesAreShownWhenAsked()
        {
            Field<CheckBox>(map, "CBshowOnlyFilteredTrees").Checked = true;
            Assert.True(Ui.PumpUntil(() => objects.IsVisibile));
            var all = Field<System.Data.DataSet>(map, "trees");
            var filtered = all.Clone();
            // Clone copies only the schema, so filtered holds just tree 12 while all still has
            // every tree.
            filtered.Tables[0].ImportRow(all.Tables[0].Select("STROM_ID=12")[0]);
            map.LoadTrees(filtered, all);
            Assert.True(Ui.PumpUntil(() => objects.IsVisibile));
            Assert.Equal(new[] { 12 }, objects.Markers.Select(m => (int)Prop(m.Tag, "STROM_ID")));
        }

        [Fact]
        public void DisplayOptionsChangeTheTooltips()
        {
            Field<CheckBox>(map, "CBShowArboTags").Checked = true;
            Assert.True(Ui.PumpUntil(() => objects.IsVisibile));
            // The tooltips show the RFID values in marker order: A2 for tree 12, A1 for tree 11.
            Assert.Equal(new[] { "A2", "A1" }, objects.Markers.Select(m => m.ToolTipText));
            Assert.All(objects.Markers, m => Assert.Equal(MarkerTooltipMode.OnMouseOver, m.ToolTipMode));
            Field<RadioButton>(map, "RBShowTreeNumbers").Checked = true;
            Assert.True(Ui.PumpUntil(() => objects.IsVisibile));
            Assert.All(objects.Markers, m => Assert.Equal(MarkerTooltipMode.Always, m.ToolTipMode));
        }

        [Fact]
        public void AClickPlacesTheTickedTreeAndSavesItsPosition()
        {
            Field<BSE.Windows.Forms.XPanderPanel>(map, "manageTreesMenu").Expand = true;
            var at = new System.Drawing.Point(40, 50);
            // The expected coordinates come from the same conversion the click goes through. The
            // position lands on ID 3, tree 13, the only tree without one, and its marker is added.
            PointLatLng expected = gmap.FromLocalToLatLng(at.X, at.Y);
            Mouse("OnMouseClick", MouseButtons.Left, at);
            Assert.Equal(Gps(expected), Gps(3));
            Assert.Equal(3, objects.Markers.Count);
            // Nothing else is ticked: a further click places nothing.
            Mouse("OnMouseClick", MouseButtons.Left, new System.Drawing.Point(60, 60));
            Assert.Equal(Gps(expected), Gps(3));
        }

        [Fact]
        public void DraggingAMarkerMovesTheTreeAndRightClickRemovesIt()
        {
            Field<BSE.Windows.Forms.XPanderPanel>(map, "manageTreesMenu").Expand = true;
            GMapMarker green = objects.Markers[0];
            var from = gmap.FromLatLngToLocal(green.Position);
            // Markers[0] is tree 12 (ID 2). The press is 20 pixels above its point, yet the
            // position saved and shown afterwards is the drop point itself, not shifted by those
            // 20 pixels.
            var grip = new System.Drawing.Point(from.X, from.Y - 20);
            var to = new System.Drawing.Point(from.X + 30, from.Y + 25);
            Mouse("OnMouseMove", MouseButtons.None, grip);
            Mouse("OnMouseDown", MouseButtons.Left, grip);
            Mouse("OnMouseMove", MouseButtons.Left, to);
            Mouse("OnMouseUp", MouseButtons.Left, to);
            Assert.False(gmap.IsDragging);
            Assert.Equal(Gps(gmap.FromLocalToLatLng(to.X, to.Y)), Gps(2));
            Assert.Equal(gmap.FromLocalToLatLng(to.X, to.Y), green.Position);

            var onMarker = new System.Drawing.Point(to.X, to.Y - 20);
            Mouse("OnMouseClick", MouseButtons.Right, onMarker);
            // Right-clicking 20 pixels above the moved marker clears both GPS columns of ID 2 and
            // removes the marker.
            Assert.Equal(";", Gps(2));
            Assert.DoesNotContain(green, objects.Markers);
        }

        [Fact]
        public void GoesToCoordinatesAndZooms()
        {
            Field<TextBox>(map, "textBoxLat").Text = "50.5";
            Field<TextBox>(map, "textBoxLng").Text = "7.25";
            map.GetType().GetMethod("button8_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(map, new object[] { null, EventArgs.Empty });
            Assert.Equal(new PointLatLng(50.5, 7.25), gmap.Position);
            // Setting TrackBar.Value raises its change event at once, so the zoom follows without
            // any handler being called by hand.
            Field<TrackBar>(map, "trackBar1").Value = 9;
            Assert.Equal(9, gmap.Zoom);
            // A place name needs a geocoder, which the stand-in has not: the program says so.
            var geo = Field<TextBox>(map, "textBoxGeo");
            geo.Text = "Mnichov";
            // A carriage return is passed as the pressed key, and that is what starts the
            // place-name search.
            map.GetType().GetMethod("textBoxGeo_KeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(map, new object[] { geo, new KeyPressEventArgs('\r') });
            Assert.Contains(Ui.Shown, s => s != null && s.EndsWith("Mnichov"));
        }

        [Fact]
        public void TheLastMapTypeCanBeChosen()
        {
            var types = Field<ComboBox>(map, "comboBoxMapType");
            types.SelectedIndex = types.Items.Count - 1;
            // DropDownClosed is invoked by hand after the index is chosen. The selected item then
            // becomes the provider object itself.
            map.GetType().GetMethod("comboBoxMapType_DropDownClosed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(map, new object[] { types, EventArgs.Empty });
            Assert.NotNull(gmap.MapProvider);
            Assert.Same(types.SelectedItem, gmap.MapProvider);
        }

        [Fact]
        public void SavesTheMapAsPng()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "map-" + Guid.NewGuid().ToString("N") + ".png");
            Dialogs.Choose(file);
            Ui.Reset();
            try
            {
                map.GetType().GetMethod("button3_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(map, new object[] { null, EventArgs.Empty });
                byte[] png = System.IO.File.ReadAllBytes(file);
                // The file must start with the PNG signature, and the bitmap must have the
                // control's size.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
                using (var image = new System.Drawing.Bitmap(file))
                    Assert.Equal(gmap.Size, image.Size);
                Assert.Equal(new[] { Ui.Text("message14") + ": " + file }, Ui.Shown);
            }
            finally
            {
                Dialogs.End();
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void PrintsTheMapOnOnePageInItsOrientation()
        {
            // This machine has no printer: the settings are taken as valid and pages go to a preview.
            MethodInfo valid = typeof(System.Drawing.Printing.PrinterSettings).GetProperty("IsValid").GetGetMethod();
            // The Harmony prefix Valid sets __result and returns false, so the original getter is
            // skipped and IsValid always reads true while patched.
            printers.Patch(valid, prefix: new HarmonyLib.HarmonyMethod(typeof(MapTests).GetMethod("Valid", BindingFlags.Static | BindingFlags.NonPublic)));
            var preview = new System.Drawing.Printing.PreviewPrintController();
            // The print dialog is answered by giving the document the preview controller, so pages
            // are rendered in memory. There they can be counted: one page, whose orientation
            // follows the control's width and height.
            Dialogs.Answer(d => { ((PrintDialog)d).Document.PrintController = preview; return DialogResult.OK; });
            Ui.Reset();
            try
            {
                Field<TextBox>(map, "TBmapTitle").Text = "Park";
                map.GetType().GetMethod("button2_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(map, new object[] { null, EventArgs.Empty });
                var page = preview.GetPreviewPageInfo().Single();
                Assert.Equal(gmap.Width > gmap.Height, page.PhysicalSize.Width > page.PhysicalSize.Height);
                // The page handler drew the map's image and disposed of it.
                Assert.Throws<ArgumentException>(() => Field<System.Drawing.Image>(map, "printImage").Width);
                Assert.Empty(Ui.Shown);
            }
            finally
            {
                Dialogs.End();
                // UnpatchAll with this instance's own Id removes only the patches it made, so
                // IsValid is restored for other tests.
                printers.UnpatchAll(printers.Id);
            }
        }

        static readonly HarmonyLib.Harmony printers = new HarmonyLib.Harmony("Enterprise.Tests.Map.Printers");

        static bool Valid(ref bool __result)
        {
            __result = true;
            return false;
        }

        [Fact]
        public void ProxySettingsAreKeptAndApplied()
        {
            Field<TextBox>(map, "proxyAddress").Text = "localhost";
            // A port that is not a number is saved as 8080, and 8080 also appears in the proxy
            // address built from localhost.
            Field<TextBox>(map, "proxyPort").Text = "port";
            Field<TextBox>(map, "proxyUsername").Text = "me";
            Field<Button>(map, "proxySaveBtn").PerformClick();
            Assert.Equal(8080, Convert.ToInt32(Program.settings.GetValue("proxyPort", "")));
            Assert.Equal("me", Program.settings.GetValue("proxyUsername", ""));
            Assert.Equal(new Uri("http://localhost:8080/"), ((System.Net.WebProxy)GMapProvider.WebProxy).Address);

            Field<TextBox>(map, "proxyAddress").Text = "";
            // Saving with an empty address removes the provider's proxy and stores an empty
            // address.
            Field<Button>(map, "proxySaveBtn").PerformClick();
            Assert.Null(GMapProvider.WebProxy);
            Assert.Equal("", Program.settings.GetValue("proxyAddress", null));
        }
    }
}

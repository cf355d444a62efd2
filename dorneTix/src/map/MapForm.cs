/*
 * Shows trees from a DataSet as markers on a GMap.NET map, lists the same trees in a grid, and
 * lets the user place, drag or remove a tree's position, each change being stored through
 * TreeInMap.Save. The constructor picks the tile access mode, applies a proxy from the settings,
 * fills the provider list and sets the zoom range. The public LoadTrees overloads record which
 * trees to show, which are filtered and which single tree to highlight, then the private LoadTrees
 * builds the TreeInMap list, rebuilds the markers and rebinds the grid. The mouse handlers share
 * currentMarker, mouseDown, movingMarker and markerClicked, so that a drag, a marker click and a
 * plain map click each trigger only their own action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms.ToolTips;
using System.Globalization;
using GMap.NET.MapProviders;
using GMap.NET.Internals;
using System.Net;
using System.Drawing.Printing;
using dalviLio.General;
using Dapfor.Net.Ui;
using System.Drawing;
using BSE.Windows.Forms;
using dorneTix.classes;

namespace dorneTix.map
{
    public partial class MapForm : Form
    {
        /// <summary>
        /// The marker the pointer entered first; it is kept while the button is down or a drag is
        /// running, so MouseMove can move it and MouseUp can save it.
        /// </summary>
        GMapMarker currentMarker;
        /// <summary>
        /// True between a left button press and release on the map.
        /// </summary>
        bool mouseDown;
        /// <summary>
        /// Set by MouseMove while a marker is being dragged; MouseClick skips tree placement while
        /// it is set, and MouseUp saves the tree when it is set.
        /// </summary>
        bool movingMarker;
        /// <summary>
        /// Set at the end of every marker click so the next map MouseClick returns at once and
        /// clears it, instead of also placing a ticked tree.
        /// </summary>
        bool markerClicked = false;

        /// <summary>
        /// The one overlay holding every tree marker; ZoomAndCenterMarkers looks it up by the name
        /// "objects".
        /// </summary>
        internal GMapOverlay objects;

        /// <summary>
        /// One TreeInMap per row of trees; it is also the grid's DataSource, so the grid rows and
        /// the markers share the same objects.
        /// </summary>
        List<TreeInMap> treeList = new List<TreeInMap>();

        /// <summary>
        /// Every tree whose row becomes a TreeInMap entry.
        /// </summary>
        DataSet trees;
        /// <summary>
        /// A copy of the subset whose trees get red markers and the Filtered flag; null when no
        /// filter applies.
        /// </summary>
        DataSet filteredTrees;

        /// <summary>
        /// When set, the tree with this STROM_ID gets a red marker that is added to the overlay
        /// last.
        /// </summary>
        string StromID;

        public MapForm()
        {
            // Must run first, since everything below configures controls it creates.
            InitializeComponent();

            this.mapOtionsMenu.ShowExpandIcon = false;
            this.mapOtionsMenu.ShowBorder = false;
            this.mapOtionsMenu.Expand = true;
            this.mapOtionsMenu.ColorScheme = ColorScheme.Custom;
            this.manageTreesMenu.ShowExpandIcon = false;
            this.manageTreesMenu.ShowBorder = false;
            this.manageTreesMenu.ColorScheme = ColorScheme.Custom;
            this.proxySettingsMenu.ShowExpandIcon = false;
            this.proxySettingsMenu.ShowBorder = false;
            this.proxySettingsMenu.ColorScheme = ColorScheme.Custom;

            // Indexes 1 to 7 are the CISLO, RFID, TAXON, Mesto, Ku, Typ and Plocha columns in the
            // order the header was built; index 0, the CHECK box column, keeps its empty name.
            treeGrid.Headers[0][1].Name = Properties.Resources.treeNr;
            treeGrid.Headers[0][2].Name = Properties.Resources.arboTag;
            treeGrid.Headers[0][3].Name = Properties.Resources.tree_species;
            treeGrid.Headers[0][4].Name = Properties.Resources.project;
            treeGrid.Headers[0][5].Name = Properties.Resources.ward;
            treeGrid.Headers[0][6].Name = Properties.Resources.type;
            treeGrid.Headers[0][7].Name = Properties.Resources.green_area;

            DapforHelper.SetGridCopy(treeGrid);

            try
            {
                // A name lookup serves as a connectivity test: if it throws, tiles come only from
                // the cache and the user is warned.
                System.Net.Dns.GetHostEntry("www.google.com");
                this.MainMap.Manager.Mode = AccessMode.ServerAndCache;
            }
            catch
            {
                this.MainMap.Manager.Mode = AccessMode.CacheOnly;
                MessageBox.Show(Properties.Resources.message12, Properties.Resources.warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            proxyAddress.Text = (string) Program.settings.GetValue("proxyAddress", "");
            object tmpPort = Program.settings.GetValue("proxyPort", "");
            // A stored port that is null or "0" is shown as an empty box.
            proxyPort.Text = (tmpPort == null || tmpPort.ToString()=="0" ? "" : tmpPort.ToString());
            proxyUsername.Text = (string)Program.settings.GetValue("proxyUsername", "");
            proxyPassword.Text = (string)Program.settings.GetValue("proxyPassword", "");

            // A proxy is applied only when both address and port are filled in; a non-numeric port
            // makes Convert.ToInt32 throw, which is reported, and credentials are attached only
            // when a user name or a password is given.
            if (proxyAddress.Text.Length > 0 && proxyPort.Text.Length > 0)
            {
                try
                {
                    GMapProvider.WebProxy = new WebProxy(proxyAddress.Text, Convert.ToInt32(proxyPort.Text));
                    if (proxyUsername.Text.Length > 0 || proxyPassword.Text.Length > 0)
                    {
                        GMapProvider.WebProxy.Credentials = new NetworkCredential(proxyUsername.Text, proxyPassword.Text);
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(Properties.Resources.message18 + Environment.NewLine + e.Message, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }           

            // The overlay exists before any LoadTrees call, since marker loading and ClearMap use
            // it.
            objects = new GMapOverlay("objects");
            this.MainMap.Overlays.Add(objects);

            // These keep the zoom bar, the coordinate boxes and the provider box in step with the
            // map.
            this.MainMap.OnPositionChanged += new PositionChanged(MainMap_OnCurrentPositionChanged);
            this.MainMap.OnMapZoomChanged += new MapZoomChanged(MainMap_OnMapZoomChanged);
            this.MainMap.OnMapTypeChanged += new MapTypeChanged(MainMap_OnMapTypeChanged);

            // config map         
            GMapProvider.UserAgent = Guid.NewGuid().ToString("n");
            this.MainMap.EmptyTileColor = System.Drawing.Color.WhiteSmoke;

            // Gives the map a first position by geocoding a keyword; the status result is not
            // checked here.
            MainMap.SetPositionByKeywords("Mnichov");

            System.Array providers;

            // The array order is the order shown in the provider box; open maps only gives 3
            // providers capped at zoom 19, otherwise 13 providers with the Google map as default,
            // capped at 22.
            if (Program.OpenMapsOnly)
            {
                this.MainMap.MapProvider = OpenStreetMapProviderModified.Instance;
                
                providers = Array.CreateInstance(typeof(GMapProvider), 3);
                providers.SetValue(OpenStreetMapProviderModified.Instance, 0);
                providers.SetValue(GeodatenzentrumProvider.Instance, 1);
                providers.SetValue(NrwProvider.Instance, 2);

                MainMap.MinZoom = 1;
                MainMap.MaxZoom = 19;
            }
            else
            {
                this.MainMap.MapProvider = GMapProviders.GoogleMap;
                providers = Array.CreateInstance(typeof(GMapProvider), 13);
                providers.SetValue(GMapProviders.GoogleMap, 0);
                providers.SetValue(GMapProviders.GoogleSatelliteMap, 1);
                providers.SetValue(GMapProviders.GoogleTerrainMap, 2);
                providers.SetValue(GMapProviders.GoogleHybridMap, 3);
                providers.SetValue(OpenStreetMapProviderModified.Instance, 4);
                providers.SetValue(GeodatenzentrumProvider.Instance, 5);
                providers.SetValue(GMapProviders.BingMap, 6);
                providers.SetValue(GMapProviders.BingSatelliteMap, 7);
                providers.SetValue(GMapProviders.BingHybridMap, 8);
                providers.SetValue(GMapProviders.ArcGIS_StreetMap_World_2D_Map, 9);
                providers.SetValue(GMapProviders.ArcGIS_Imagery_World_2D_Map, 10);
                providers.SetValue(GMapProviders.ArcGIS_Topo_US_2D_Map, 11);
                providers.SetValue(NrwProvider.Instance, 12);

                MainMap.MinZoom = 1;
                MainMap.MaxZoom = 22;   
            }

            // Zoom 7 lies inside both ranges set above, 1–19 and 1–22.
            this.MainMap.Zoom = 7;

            comboBoxMapType.DataSource = providers;
            // Selects the same provider instance assigned above, so the box shows the active map.
            comboBoxMapType.SelectedItem = this.MainMap.MapProvider;

            comboBoxMode.DataSource = Enum.GetValues(typeof(AccessMode));
            comboBoxMode.SelectedItem = this.MainMap.Manager.Mode;

            textBoxLat.Text = MainMap.Position.Lat.ToString(CultureInfo.InvariantCulture);
            textBoxLng.Text = MainMap.Position.Lng.ToString(CultureInfo.InvariantCulture);

            // Replaces the 1–28 range set in the designer with the map's own range; Minimum and
            // Maximum are set before Value so the value 7 is inside the range.
            trackBar1.Minimum = MainMap.MinZoom;
            trackBar1.Maximum = MainMap.MaxZoom;
            trackBar1.Value = (int)MainMap.Zoom;               

            ToolStripManager.Renderer = new Office2007Renderer();

            MainMap.CenterPen = new Pen(Color.Red, 3);
            MainMap.DragButton = MouseButtons.Left;
        }
        
        /// <summary>
        /// Shows all trees with none highlighted; a fresh treeList makes the private LoadTrees
        /// rebuild the entries from the DataSet.
        /// </summary>
        public void LoadTrees(DataSet trees)
        {
            this.trees = trees;
            this.filteredTrees = null;
            this.StromID = null;
            treeList = new List<TreeInMap>();
            LoadTrees();
        }

        /// <summary>
        /// Shows all trees, with the tree whose STROM_ID equals StromID drawn red.
        /// </summary>
        public void LoadTrees(DataSet trees, string StromID)
        {
            this.trees = trees;
            this.filteredTrees = null;
            this.StromID = StromID;
            treeList = new List<TreeInMap>();
            LoadTrees();
        }

        /// <summary>
        /// The first argument is the subset and the second the full set; the subset is copied, so
        /// the RowFilter set in CreateMarker changes the copy's view and not the caller's.
        /// </summary>
        public void LoadTrees(DataSet trees, DataSet allTrees)
        {
            this.trees = allTrees;
            this.filteredTrees = trees.Copy();
            this.StromID = null;
            treeList = new List<TreeInMap>();
            LoadTrees();
        }

        /// <summary>
        /// After this, the next private LoadTrees rebuilds treeList from trees, because the list is
        /// empty.
        /// </summary>
        public void ClearMap()
        {
            objects.Markers.Clear();
            treeList.Clear();
        }

        /// <summary>
        /// The default load zooms the map to fit the markers.
        /// </summary>
        private void LoadTrees()
        {
            LoadTrees(true);
        }

        /// <summary>
        /// centerMarkers is false for redraws after a display option changes, so the current view
        /// is kept.
        /// </summary>
        private void LoadTrees(bool centerMarkers)
        {
            BackgroundWorker BW = new BackgroundWorker();
            // The overlay stays hidden while markers are rebuilt and is shown again only in
            // RunWorkerCompleted after success.
            objects.IsVisibile = false;

            // The work runs on the UI thread, which owns the display options, the overlay and the
            // list: a second load started meanwhile waits until this one is done.
            BW.DoWork += (s, args) => Invoke((MethodInvoker)delegate
            {
                try
                {
                    // The list is built only when empty, so redraws reuse the existing TreeInMap
                    // objects with their CHECK, Point and Marker state.
                    if (treeList.Count < 1)
                    {
                        TreeInMap tim;
                        // Stromy
                        foreach (DataRow row in trees.Tables[0].Rows)
                        {
                            tim = new TreeInMap();
                            // These casts expect int columns; any other value throws and is caught
                            // below, ending the whole load with a message.
                            tim.ID = (int)row["ID"];
                            tim.STROM_ID = (int)row["STROM_ID"];
                            tim.CISLO = (int)row["CISLO"];
                            tim.RFID = row["RFID"].ToString();
                            tim.TAXON = classes.Taxon.Display(row["TAXON"].ToString());
                            tim.Mesto = row["MESTO"].ToString();
                            tim.Ku = row["KU"].ToString();
                            tim.Typ = row["TYP"].ToString();
                            tim.Plocha = row["PLOCHA"].ToString();
                            // A tree with an empty or unparsable coordinate gets no new Point and
                            // starts with CHECK ticked, so a click on the map can place it.
                            if (row["GPS_A"].ToString().Length > 0 && row["GPS_B"].ToString().Length > 0)
                            {
                                try
                                {
                                    double latitude, longitude;
                                    // Commas become points, so "48,15" and "48.15" both parse as
                                    // 48.15 under the invariant culture.
                                    latitude = Convert.ToDouble(
                                        row["GPS_A"].ToString()
                                        .Replace(',', '.')
                                        , CultureInfo.InvariantCulture
                                        );
                                    longitude = Convert.ToDouble(row["GPS_B"].ToString()
                                        .Replace(',', '.')
                                        , CultureInfo.InvariantCulture
                                        );
                                    tim.Point = new PointLatLng(latitude, longitude);
                                }
                                catch (Exception)
                                {
                                    tim.CHECK = true;
                                }
                            }
                            else
                            {
                                tim.CHECK = true;
                            }

                            treeList.Add(tim);
                        }                       
                    }

                    // All markers are removed and new ones made below; CreateMarker replaces each
                    // tree's Marker reference.
                    objects.Markers.Clear();

                    GMapMarker selectedMarker = null;
                    GMapMarker newMarker;
                    // Markers are added from the highest latitude to the lowest.
                    foreach (TreeInMap x in treeList.OrderByDescending(x => x.Point.Lat))
                    {
                        if (x.Point != PointLatLng.Empty)
                        {
                            // Filtered is set inside CreateMarker, so the marker is made before
                            // this test.
                            newMarker = CreateMarker(x);
                            // With "only filtered" ticked, a tree outside the filter still gets a
                            // marker object and tim.Marker, but it is not added to the overlay.
                            if (CBshowOnlyFilteredTrees.Checked==false || x.Filtered==true) 
                            {
                                // The highlighted tree is held back and added after the loop, so
                                // it is the last marker in the overlay.
                                if (StromID != null) // single tree map
                                {
                                    if (StromID.Equals(x.STROM_ID.ToString()))
                                    {
                                        selectedMarker = newMarker;
                                        continue;
                                    }
                                }
                                objects.Markers.Add(newMarker);
                            }
                        }
                    }
                    if (selectedMarker != null)
                    {
                        objects.Markers.Add(selectedMarker);
                    }
                }
                catch (Exception e)
                {
                    // The exception is handed to RunWorkerCompleted through Result, which shows
                    // its message.
                    args.Result = e;
                }                
            });

            BW.RunWorkerCompleted += (s, args) =>
            {
                // A non-null Result marks a failed load.
                if (args.Result != null)
                {
                    MessageBox.Show(Properties.Resources.error + System.Environment.NewLine + ((Exception)args.Result).Message, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    LoadTreeList();
                    objects.IsVisibile = true;
                    if (centerMarkers)
                    {                        
                        // Fits all markers of the "objects" overlay, then zooms out one more
                        // level; the direct call then moves the zoom bar to the final level.
                        MainMap.ZoomAndCenterMarkers("objects");
                        MainMap.Zoom -= 1;
                        MainMap_OnMapZoomChanged(); //needed if Google map gets zoomed too much and is useless
                    }
                }
            };

            BW.RunWorkerAsync();
        }       

        private void LoadTreeList()
        {
            // The grid is unbound and emptied before treeList is bound again, so it drops its old
            // rows first.
            treeGrid.DataSource = null;
            treeGrid.Rows.Clear();

            treeGrid.DataSource = treeList;
            treeGrid.Headers[0].Configurable = false;
            // Indexes 5, 6 and 7 are the Ku, Typ and Plocha columns in the header's build order,
            // so rows are grouped by those three.
            treeGrid.Headers[0][5].Grouped = true; // Mesto
            treeGrid.Headers[0][6].Grouped = true; // Ku
            treeGrid.Headers[0][7].Grouped = true; // Typ
            treeGrid.Headers[0].AdjustColumns(true, false);
        }

        /// <summary>
        /// Returns null for a tree with an empty Point; otherwise the marker is red for the StromID
        /// tree or a tree in filteredTrees and green for the rest, and marker and tree are linked
        /// both ways through Marker and Tag.
        /// </summary>
        private GMapMarker CreateMarker(TreeInMap tim)
        {
            GMapMarker marker = null;
            if (tim.Point != PointLatLng.Empty)
            {
                if (StromID != null) 
                {
                    if (StromID.Equals(tim.STROM_ID.ToString()))
                        marker = new GMarkerGoogle(tim.Point, GMarkerGoogleType.red);
                }
                if (marker == null && filteredTrees != null)
                {
                    DataView dv = filteredTrees.Tables[0].DefaultView;
                    // For tree 42 the filter is STROM_ID='42'; any matching row in the copied
                    // subset marks the tree as filtered. Filtered is only ever set to true here,
                    // never cleared.
                    dv.RowFilter = "STROM_ID='" + tim.STROM_ID.ToString() + "'";
                    if (dv.Count > 0)
                    {
                        marker = new GMarkerGoogle(tim.Point, GMarkerGoogleType.red);
                        tim.Filtered = true;
                    }
                }

                if (marker==null) 
                {
                    marker = new GMarkerGoogle(tim.Point, GMarkerGoogleType.green);
                }

                // Tooltips stay visible when all numbers are shown, or when the tree is filtered
                // and filtered numbers are shown; otherwise they appear on hover.
                if (RBShowTreeNumbers.Checked || (tim.Filtered==true && RBShowFilteredTreeNumbers.Checked)) 
                {
                    marker.ToolTipMode = MarkerTooltipMode.Always;
                } else {
                    marker.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                }

                // The tooltip shows the ArboTag when that box is ticked, else the tree number.
                if (CBShowArboTags.Checked)
                    marker.ToolTipText = tim.RFID;
                else
                    marker.ToolTipText = tim.CISLO.ToString(); 

                tim.Marker = marker;
                marker.Tag = tim;
            }
            return marker;
        }

        /// <summary>
        /// Works as a toggle: if any tree is ticked, all are cleared; otherwise all are ticked.
        /// With 3 of 10 ticked, one call clears all 10.
        /// </summary>
        private void CheckAll()
        {
            if (treeList != null && treeList.Count > 0)
            {
                if (treeList.Exists(tim => tim.CHECK == true))
                {
                    treeList.ForEach(tim => { tim.CHECK = false; });
                }
                else
                {
                    treeList.ForEach(tim => { tim.CHECK = true; });
                }
                treeGrid.Refresh();
            }
        }

        /// <summary>
        /// Highlights the tree's row, passes its ID to the main form, and opens only the tree
        /// panel, which also turns on placing and dragging on the map.
        /// </summary>
        private void SelectTree(TreeInMap tim)
        {
            treeGrid.Selection.Clear();
            Row row = treeGrid.DataObjects.FindFirstRow(tim);
            row.Selected = true;
            row.EnsureVisible();

            Program.MainForm.SelectTree(tim.ID.ToString());

            this.manageTreesMenu.Expand = true;
            this.mapOtionsMenu.Expand = false;
            this.proxySettingsMenu.Expand = false;
        }

        /// <summary>
        /// Uses the provider's own maximum zoom if it has one, else 19 or 22; a map at zoom 21
        /// switched to a provider capped at 18 is clamped to 18.
        /// </summary>
        void MainMap_OnMapTypeChanged(GMapProvider type)
        {
            comboBoxMapType.SelectedItem = type;

            if (type.MaxZoom.HasValue)
            {
                MainMap.MaxZoom = type.MaxZoom.Value;
            }
            else if (Program.OpenMapsOnly) {
                MainMap.MaxZoom = 19;
            }
            else
            {
                MainMap.MaxZoom = 22;
            }

            trackBar1.Minimum = MainMap.MinZoom;
            trackBar1.Maximum = MainMap.MaxZoom;
            MainMap.Zoom = Math.Min(MainMap.MaxZoom, MainMap.Zoom);
        }

        void MainMap_OnMapZoomChanged()
        {
            // Setting the bar raises trackBar1_ValueChanged, which writes the same zoom back to
            // the map, so the two settle at once.
            trackBar1.Value = (int) (MainMap.Zoom);
        }

        void MainMap_OnCurrentPositionChanged(PointLatLng point)
        {
            textBoxLat.Text = MainMap.Position.Lat.ToString(CultureInfo.InvariantCulture);
            textBoxLng.Text = MainMap.Position.Lng.ToString(CultureInfo.InvariantCulture);
        }

        private void MainMap_MouseEnter(object sender, EventArgs e)
        {
            // Gives the map focus so the key handlers act on it.
            this.MainMap.Focus();
        }

        private void MainMap_MouseClick(object sender, MouseEventArgs e)
        {
            // Swallows the click that belongs to a marker click already handled.
            if (markerClicked)
            {
                markerClicked = false;
                return;
            }

            // Placing runs only with the tree panel open, a left click, and no map drag or marker
            // drag in progress.
            if (this.manageTreesMenu.Expand && e.Button == MouseButtons.Left && !MainMap.IsDragging && !movingMarker)
            {
                // Only the first ticked tree row is placed per click; group rows are skipped
                // because they carry no tree.
                foreach (Row row in this.treeGrid.Rows) {
                    if (!row.IsGroup)
                    {
                        if ((bool)(row["CHECK"].Value) == true)
                        {
                            TreeInMap tim = (TreeInMap)(row.DataObject);
                            // A tree without a marker gets a new one; a tree that has one has its
                            // marker moved to the click point.
                            if (tim.Marker == null)
                            {
                                tim.Point = MainMap.FromLocalToLatLng(e.X, e.Y);
                                GMapMarker marker = CreateMarker(tim);
                                this.objects.Markers.Add(marker);
                                tim.CHECK = false;
                                this.treeGrid.Invalidate();
                            }
                            else
                            {
                                tim.Point = MainMap.FromLocalToLatLng(e.X, e.Y);
                                tim.Marker.Position = tim.Point;
                                tim.CHECK = false;
                                this.treeGrid.Invalidate();
                            }
                            // Saving and selecting follow the position change, and break stops
                            // after the one tree.
                            tim.Save();
                            SelectTree(tim);
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// A right click with the tree panel open asks first, then clears the tree's Point and
        /// Marker, removes the marker and saves; a left click selects the tree.
        /// </summary>
        private void MainMap_OnMarkerClick(GMapMarker item, MouseEventArgs e)
        {
            if (this.manageTreesMenu.Expand && e.Button == MouseButtons.Right)
            {
                TreeInMap tim = (TreeInMap)(item.Tag);
                if (MessageBox.Show(string.Format(Properties.Resources.message28, tim.CISLO, tim.RFID, tim.TAXON), Properties.Resources.question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.objects.Markers.Remove(item);
                    tim.Point = PointLatLng.Empty;
                    tim.Marker = null;
                    this.treeGrid.Invalidate();
                    tim.Save();
                }
            } else if (e.Button == MouseButtons.Left)
            {
                TreeInMap tim = (TreeInMap)(item.Tag);
                SelectTree(tim);
            }

            // Set for every button, so the map's MouseClick for this click is skipped.
            this.markerClicked = true;
        }

        private void MainMap_OnMarkerEnter(GMapMarker item)
        {
            // The first marker entered is kept; entering another marker does not replace it.
            if (currentMarker == null)
            {
                currentMarker = item;
            }
        }

        private void MainMap_OnMarkerLeave(GMapMarker item)
        {
            // The marker is kept while the button is down or a drag runs, so a pointer that moves
            // off it during a drag keeps dragging it.
            if (!mouseDown && !movingMarker)
            {
                currentMarker = null;
            }
        }

        private void MainMap_MouseMove(object sender, MouseEventArgs e) 
        {
            if (MainMap.IsDragging == false) // prevents selection while map is dragging
            {
                // Each move with the left button down over a held marker, in tree mode, moves its
                // tree to the pointer; any other move clears movingMarker.
                if (mouseDown && this.manageTreesMenu.Expand && e.Button == MouseButtons.Left && currentMarker != null)
                {                    
                    TreeInMap tim = (TreeInMap)(currentMarker.Tag);

                    // This code moves markers together with mouse movement
                    tim.Point = MainMap.FromLocalToLatLng(e.X, e.Y);
                    tim.Marker.Position = tim.Point;
                    this.MainMap.Refresh();
                    movingMarker = true;
                }
                else
                {
                    movingMarker = false;
                }
            }

      }
        private void MainMap_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                mouseDown = true;
        }

        private void MainMap_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseDown = false;

                // A finished drag saves and selects the dragged tree once; a plain release just
                // lets go of the held marker.
                if (movingMarker)
                {
                    if (currentMarker != null)
                    {
                        TreeInMap tim = (TreeInMap)(currentMarker.Tag);
                        tim.Save();
                        SelectTree(tim);
                        currentMarker = null;
                    }
                    movingMarker = false;
                }
                else
                {
                    currentMarker = null;
                }
            }
        }

        private void comboBoxMapType_DropDownClosed(object sender, EventArgs e)
        {
            // The box is bound to the provider array, so SelectedValue is the provider itself; the
            // change raises MainMap_OnMapTypeChanged.
            MainMap.MapProvider = (GMapProvider)comboBoxMapType.SelectedValue;
        }

        private void comboBoxMode_DropDownClosed(object sender, EventArgs e)
        {
            // Sets the tile access mode on the shared GMaps instance, then reloads the tiles under
            // the new mode.
            GMaps.Instance.Mode = (AccessMode)comboBoxMode.SelectedValue;
            MainMap.ReloadMap();
        }

        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            // Zoom bar moves set the map zoom; the echo from MainMap_OnMapZoomChanged carries the
            // same value.
            MainMap.Zoom = trackBar1.Value;
        }

        private void button8_Click(object sender, EventArgs e)
        {
            // Commas become points, as for the stored positions, so both decimal styles parse under
            // the invariant culture; a value that still does not parse leaves the map where it is.
            double lat, lng;
            if (double.TryParse(textBoxLat.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                && double.TryParse(textBoxLng.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out lng))
                MainMap.Position = new PointLatLng(lat, lng);
        }

        private void textBoxGeo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter starts geocoding; a failed lookup shows the searched text in the warning.
            if (e.KeyChar == '\r')
            {
                GeoCoderStatusCode status = MainMap.SetPositionByKeywords(textBoxGeo.Text);
                if (status != GeoCoderStatusCode.G_GEO_SUCCESS)
                {
                    MessageBox.Show(Properties.Resources.message13 + textBoxGeo.Text, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Reloads the tiles.
            MainMap.ReloadMap();
        }

        private void MapForm_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview sends keys to the form first, but they act only while the map has focus.
            if (MainMap.Focused)
            {
                // With offSet at -22, Left calls Offset(22, 0), Right Offset(-22, 0), Up Offset(0,
                // 22) and Down Offset(0, -22); Escape resets the rotation.
                int offSet = -22;

                if (e.KeyCode == Keys.Left)
                {
                    MainMap.Offset(-offSet, 0);
                }
                else if (e.KeyCode == Keys.Right)
                {
                    MainMap.Offset(offSet, 0);
                }
                else if (e.KeyCode == Keys.Up)
                {
                    MainMap.Offset(0, -offSet);
                }
                else if (e.KeyCode == Keys.Down)
                {
                    MainMap.Offset(0, offSet);
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    MainMap.Bearing = 0;
                }
                MainMap.Position = new PointLatLng(MainMap.Position.Lat, MainMap.Position.Lng);
            }
        }

        private void MapForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (MainMap.Focused)
            {
                // Plus and minus change the zoom by one level, which also moves the zoom bar; 'a'
                // and 'z' turn the map by one degree.
                if (e.KeyChar == '+')
                {
                    MainMap.Zoom = MainMap.Zoom + 1;
                }
                else if (e.KeyChar == '-')
                {
                    MainMap.Zoom = MainMap.Zoom - 1;
                }
                else if (e.KeyChar == 'a')
                {
                    MainMap.Bearing = MainMap.Bearing - 1;
                }
                else if (e.KeyChar == 'z')
                {
                    MainMap.Bearing = MainMap.Bearing + 1;
                }
            }
        }

        private void MapForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears the program's reference to this form and has the main form reload.
            Program.MapForm = null;
            Program.MainForm.Reload();
        }
        /// <summary>
        /// A switch between radio buttons raises CheckedChanged on both the old and new button, so
        /// only the newly checked one triggers a redraw; the check boxes redraw on either state.
        /// The redraw keeps the current view.
        /// </summary>
        private void treeNrVisibilityChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton!=null)
            {
                if (radioButton.Checked==true)
                    LoadTrees(false);
            }
            else
                LoadTrees(false);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Kept in a field for printDocument1_PrintPage, which draws it and disposes it on the only page printed.
            printImage = MainMap.ToImage();
            // A null image shows the same error as a failed save.
            if (printImage != null)
            {
                //Open print dialog
                PrintDialog printDialog1 = new System.Windows.Forms.PrintDialog();
                PrintDocument printDocument1 = new System.Drawing.Printing.PrintDocument();

                printDocument1.DocumentName = "iSiLite map";
                printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
                // Margins are set to 10 hundredths of an inch on each side; a map wider than tall
                // prints in landscape.
                printDocument1.DefaultPageSettings.Margins.Top = 10;
                printDocument1.DefaultPageSettings.Margins.Bottom = 10;
                printDocument1.DefaultPageSettings.Margins.Left = 10;
                printDocument1.DefaultPageSettings.Margins.Right = 10;
                if (printImage.Width > printImage.Height)
                {
                    printDocument1.DefaultPageSettings.Landscape = true;
                }
                printDialog1.Document = printDocument1;
                printDialog1.AllowSelection = false;
                printDialog1.AllowSomePages = false;

                if (printDialog1.ShowDialog() == DialogResult.OK)
                {
                    printDocument1.Print();
                }
            }
            else
                MessageBox.Show(Properties.Resources.message15, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The map image waiting to be printed.
        /// </summary>
        Image printImage;

        private void printDocument1_PrintPage(object o, PrintPageEventArgs e)
        {            
            // Without a title the image fills the margin area; with one, the title is drawn at the
            // top left in 14pt bold and the image starts 30 units lower and is 30 units shorter.
            Rectangle r = new Rectangle(e.MarginBounds.Location.X, e.MarginBounds.Location.Y,
                    e.MarginBounds.Width, e.MarginBounds.Height);
            if (!string.IsNullOrEmpty(TBmapTitle.Text))
            {
                r = new Rectangle(e.MarginBounds.Location.X, e.MarginBounds.Location.Y + 30,
                    e.MarginBounds.Width, e.MarginBounds.Height - 30);
                Font printFont = new Font("Arial", 14, FontStyle.Bold);
                e.Graphics.DrawString(TBmapTitle.Text, printFont, new SolidBrush(Color.Black), e.MarginBounds.Location);
            }
            using (Image scaled = Program.ScaleImage(printImage, r.Size))
                e.Graphics.DrawImage(scaled, r.Location);
            printImage.Dispose();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // The image is disposed in finally, whether it was saved, cancelled or failed.
            Image map = MainMap.ToImage();
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "PNG (*.png)|*.png";
                sfd.FileName = "map";
                if (map != null)
                {
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        map.Save(sfd.FileName);
                        MessageBox.Show(Properties.Resources.message14 + ": " + sfd.FileName, Properties.Resources.information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Properties.Resources.message15 + "\n" + ex.Message, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (map != null)
                    map.Dispose();
            }

        }

        /// <summary>
        /// An empty address clears every stored proxy value, removes the proxy and reloads the
        /// tiles; otherwise the values are stored and the proxy is rebuilt.
        /// </summary>
        private void proxySaveBtn_Click(object sender, EventArgs e)
        {
            if (proxyAddress.Text.Length > 0)
            {
                Program.settings.SetValue("proxyAddress", proxyAddress.Text);
                try
                {
                    // A positive port is stored as a number, zero or a negative port as an empty
                    // value, and text that does not parse is replaced by 8080, so "abc" becomes
                    // 8080.
                    int port = Convert.ToInt32(proxyPort.Text);
                    if (port > 0)
                        Program.settings.SetValue("proxyPort", port);
                    else
                        Program.settings.SetValue("proxyPort", "");
                }
                catch (Exception)
                {
                    proxyPort.Text = "8080";
                    Program.settings.SetValue("proxyPort", 8080);
                }
                Program.settings.SetValue("proxyUsername", proxyUsername.Text);
                Program.settings.SetValue("proxyPassword", proxyPassword.Text);

                if (proxyAddress.Text.Length > 0 && proxyPort.Text.Length > 0)
                {
                    try
                    {
                        GMapProvider.WebProxy = new WebProxy(proxyAddress.Text, Convert.ToInt32(proxyPort.Text));
                        if (proxyUsername.Text.Length > 0 || proxyPassword.Text.Length > 0)
                        {
                            GMapProvider.WebProxy.Credentials = new NetworkCredential(proxyUsername.Text, proxyPassword.Text);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(Properties.Resources.message18 + Environment.NewLine + ex.Message, Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                GMapProvider.WebProxy = null;
                Program.settings.SetValue("proxyAddress", "");
                Program.settings.SetValue("proxyPort", "");
                Program.settings.SetValue("proxyUsername", "");
                Program.settings.SetValue("proxyPassword", "");
                MainMap.ReloadMap();
            }
        }

        private void MapForm_Activated(object sender, EventArgs e)
        {
            // Each activation returns focus to the map so its keys keep working.
            MainMap.Focus();
        }

        /// <summary>
        /// A selected row's tooltip is always shown; on deselection it returns to the rule used in
        /// CreateMarker.
        /// </summary>
        private void treeGrid_SelectionChanging(object sender, GridRowSelectionEventArgs e)
        {
            TreeInMap tim = (TreeInMap)(e.Row.DataObject);
            if (tim != null && tim.Marker != null)
            {
                if (e.NewSelectionState == true) //isSelected
                {
                    tim.Marker.ToolTipMode = MarkerTooltipMode.Always;
                }
                else
                {
                    if (RBShowTreeNumbers.Checked || (tim.Filtered == true && RBShowFilteredTreeNumbers.Checked)) 
                    {
                        tim.Marker.ToolTipMode = MarkerTooltipMode.Always;
                    }
                    else
                    {                        
                        tim.Marker.ToolTipMode = MarkerTooltipMode.OnMouseOver;
                    }
                }
                MainMap.Invalidate();
            }
        }

        private void treeGrid_PaintRow(object sender, Dapfor.Net.Ui.PaintRowEventArgs e)
        {
            TreeInMap tim = (TreeInMap)(e.Row.DataObject);
            // Group rows have no tree behind them and keep their own colour.
            if (tim == null) return;
            // Rows of placed trees get a light green tint, unplaced ones a light salmon tint,
            // blended at alpha 60.
            if (tim.Marker!=null)
            {
                e.Appearance.BackColor = Dapfor.Net.Ui.PaintHelper.AlphaBlend(e.Appearance.BackColor, Color.FromArgb(60, Color.LightGreen));
            } else
            {
                e.Appearance.BackColor = Dapfor.Net.Ui.PaintHelper.AlphaBlend(e.Appearance.BackColor, Color.FromArgb(60, Color.LightSalmon));
            }              
        }
        
        private void treeGrid_MouseClick(object sender, MouseEventArgs e)
        {
            Column col = this.treeGrid.HitTests.ColumnTest(e.Location);
            if (col != null)
            {
                // A click that hits the CHECK column toggles all boxes through CheckAll.
                if (col.Id.Equals("CHECK")) CheckAll();
            }
        }
    }
    
}

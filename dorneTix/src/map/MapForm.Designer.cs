namespace dorneTix.map
{
    partial class MapForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapForm));
            Dapfor.Net.Ui.Header header1 = new Dapfor.Net.Ui.Header();
            Dapfor.Net.Ui.Column column1 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Editors.CheckBoxEditor checkBoxEditor1 = new Dapfor.Net.Editors.CheckBoxEditor();
            Dapfor.Net.Ui.Column column2 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column3 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column4 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column5 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column6 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column7 = new Dapfor.Net.Ui.Column();
            Dapfor.Net.Ui.Column column8 = new Dapfor.Net.Ui.Column();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxMapType = new System.Windows.Forms.ComboBox();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.CBshowOnlyFilteredTrees = new System.Windows.Forms.CheckBox();
            this.RBHideTreeNr = new System.Windows.Forms.RadioButton();
            this.RBShowFilteredTreeNumbers = new System.Windows.Forms.RadioButton();
            this.RBShowTreeNumbers = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.TBmapTitle = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.CBShowArboTags = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxMode = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.splitter1 = new BSE.Windows.Forms.Splitter();
            this.mapOtionsMenu = new BSE.Windows.Forms.XPanderPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxGeo = new System.Windows.Forms.TextBox();
            this.button8 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxLng = new System.Windows.Forms.TextBox();
            this.textBoxLat = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.MainMap = new GMap.NET.WindowsForms.GMapControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panelMenu = new BSE.Windows.Forms.Panel();
            this.xPanderPanelList1 = new BSE.Windows.Forms.XPanderPanelList();
            this.manageTreesMenu = new BSE.Windows.Forms.XPanderPanel();
            this.treeGrid = new Dapfor.Net.Ui.Grid();
            this.proxySettingsMenu = new BSE.Windows.Forms.XPanderPanel();
            this.proxySaveBtn = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.proxyPassword = new System.Windows.Forms.TextBox();
            this.proxyUsername = new System.Windows.Forms.TextBox();
            this.proxyPort = new System.Windows.Forms.TextBox();
            this.proxyAddress = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.mapOtionsMenu.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelMenu.SuspendLayout();
            this.xPanderPanelList1.SuspendLayout();
            this.manageTreesMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeGrid)).BeginInit();
            this.proxySettingsMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // comboBoxMapType
            // 
            this.comboBoxMapType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMapType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxMapType, "comboBoxMapType");
            this.comboBoxMapType.Name = "comboBoxMapType";
            this.comboBoxMapType.DropDownClosed += new System.EventHandler(this.comboBoxMapType_DropDownClosed);
            // 
            // trackBar1
            // 
            this.trackBar1.BackColor = System.Drawing.Color.FromArgb(243, 233, 136);
            resources.ApplyResources(this.trackBar1, "trackBar1");
            this.trackBar1.LargeChange = 1;
            this.trackBar1.Maximum = 28;
            this.trackBar1.Minimum = 1;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBar1.Value = 12;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.CBshowOnlyFilteredTrees);
            this.groupBox5.Controls.Add(this.RBHideTreeNr);
            this.groupBox5.Controls.Add(this.RBShowFilteredTreeNumbers);
            this.groupBox5.Controls.Add(this.RBShowTreeNumbers);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.TBmapTitle);
            this.groupBox5.Controls.Add(this.button3);
            this.groupBox5.Controls.Add(this.button2);
            this.groupBox5.Controls.Add(this.CBShowArboTags);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.comboBoxMode);
            this.groupBox5.Controls.Add(this.button1);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Controls.Add(this.comboBoxMapType);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // CBshowOnlyFilteredTrees
            // 
            resources.ApplyResources(this.CBshowOnlyFilteredTrees, "CBshowOnlyFilteredTrees");
            this.CBshowOnlyFilteredTrees.Name = "CBshowOnlyFilteredTrees";
            this.CBshowOnlyFilteredTrees.UseVisualStyleBackColor = true;
            this.CBshowOnlyFilteredTrees.CheckedChanged += new System.EventHandler(this.treeNrVisibilityChanged);
            // 
            // RBHideTreeNr
            // 
            resources.ApplyResources(this.RBHideTreeNr, "RBHideTreeNr");
            this.RBHideTreeNr.Checked = true;
            this.RBHideTreeNr.Name = "RBHideTreeNr";
            this.RBHideTreeNr.TabStop = true;
            this.RBHideTreeNr.UseVisualStyleBackColor = true;
            this.RBHideTreeNr.CheckedChanged += new System.EventHandler(this.treeNrVisibilityChanged);
            // 
            // RBShowFilteredTreeNumbers
            // 
            resources.ApplyResources(this.RBShowFilteredTreeNumbers, "RBShowFilteredTreeNumbers");
            this.RBShowFilteredTreeNumbers.Name = "RBShowFilteredTreeNumbers";
            this.RBShowFilteredTreeNumbers.UseVisualStyleBackColor = true;
            this.RBShowFilteredTreeNumbers.CheckedChanged += new System.EventHandler(this.treeNrVisibilityChanged);
            // 
            // RBShowTreeNumbers
            // 
            resources.ApplyResources(this.RBShowTreeNumbers, "RBShowTreeNumbers");
            this.RBShowTreeNumbers.Name = "RBShowTreeNumbers";
            this.RBShowTreeNumbers.UseVisualStyleBackColor = true;
            this.RBShowTreeNumbers.CheckedChanged += new System.EventHandler(this.treeNrVisibilityChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // TBmapTitle
            // 
            resources.ApplyResources(this.TBmapTitle, "TBmapTitle");
            this.TBmapTitle.Name = "TBmapTitle";
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.BackColor = System.Drawing.Color.FromArgb(253, 253, 210);
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.BackColor = System.Drawing.Color.FromArgb(253, 253, 210);
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // CBShowArboTags
            // 
            resources.ApplyResources(this.CBShowArboTags, "CBShowArboTags");
            this.CBShowArboTags.Name = "CBShowArboTags";
            this.CBShowArboTags.UseVisualStyleBackColor = true;
            this.CBShowArboTags.CheckedChanged += new System.EventHandler(this.treeNrVisibilityChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMode.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxMode, "comboBoxMode");
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.DropDownClosed += new System.EventHandler(this.comboBoxMode_DropDownClosed);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.BackColor = System.Drawing.Color.FromArgb(253, 253, 210);
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // mapOtionsMenu
            // 
            this.mapOtionsMenu.CaptionFont = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.mapOtionsMenu.Controls.Add(this.tableLayoutPanel4);
            this.mapOtionsMenu.CustomColors.BackColor = System.Drawing.Color.Transparent;
            this.mapOtionsMenu.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.mapOtionsMenu.CustomColors.CaptionCheckedGradientBegin = System.Drawing.Color.FromArgb(221, 235, 255);
            this.mapOtionsMenu.CustomColors.CaptionCheckedGradientEnd = System.Drawing.Color.FromArgb(175, 210, 255);
            this.mapOtionsMenu.CustomColors.CaptionCheckedGradientMiddle = System.Drawing.Color.FromArgb(198, 220, 255);
            this.mapOtionsMenu.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.mapOtionsMenu.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.mapOtionsMenu.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(253, 253, 210);
            this.mapOtionsMenu.CustomColors.CaptionGradientEnd = System.Drawing.Color.FromArgb(253, 253, 170);
            this.mapOtionsMenu.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(253, 253, 190);
            this.mapOtionsMenu.CustomColors.CaptionPressedGradientBegin = System.Drawing.Color.FromArgb(221, 235, 255);
            this.mapOtionsMenu.CustomColors.CaptionPressedGradientEnd = System.Drawing.Color.FromArgb(175, 210, 255);
            this.mapOtionsMenu.CustomColors.CaptionPressedGradientMiddle = System.Drawing.Color.FromArgb(198, 220, 255);
            this.mapOtionsMenu.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(221, 235, 255);
            this.mapOtionsMenu.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(175, 210, 255);
            this.mapOtionsMenu.CustomColors.CaptionSelectedGradientMiddle = System.Drawing.Color.FromArgb(198, 220, 255);
            this.mapOtionsMenu.CustomColors.CaptionSelectedText = System.Drawing.SystemColors.ControlText;
            this.mapOtionsMenu.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.mapOtionsMenu.CustomColors.FlatCaptionGradientBegin = System.Drawing.Color.FromArgb(248, 248, 248);
            this.mapOtionsMenu.CustomColors.FlatCaptionGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.mapOtionsMenu.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.mapOtionsMenu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mapOtionsMenu.Image = null;
            this.mapOtionsMenu.IsClosable = false;
            resources.ApplyResources(this.mapOtionsMenu, "mapOtionsMenu");
            this.mapOtionsMenu.Name = "mapOtionsMenu";
            this.mapOtionsMenu.PanelStyle = BSE.Windows.Forms.PanelStyle.Office2007;
            this.mapOtionsMenu.ToolTipTextCloseIcon = null;
            this.mapOtionsMenu.ToolTipTextExpandIconPanelCollapsed = null;
            this.mapOtionsMenu.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel5, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.BackColor = System.Drawing.Color.FromArgb(243, 233, 136);
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.groupBox3, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.groupBox5, 0, 4);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.textBoxGeo);
            this.groupBox3.Controls.Add(this.button8);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.textBoxLng);
            this.groupBox3.Controls.Add(this.textBoxLat);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // textBoxGeo
            // 
            resources.ApplyResources(this.textBoxGeo, "textBoxGeo");
            this.textBoxGeo.Name = "textBoxGeo";
            this.textBoxGeo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxGeo_KeyPress);
            // 
            // button8
            // 
            resources.ApplyResources(this.button8, "button8");
            this.button8.BackColor = System.Drawing.Color.FromArgb(253, 253, 210);
            this.button8.Name = "button8";
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxLng
            // 
            resources.ApplyResources(this.textBoxLng, "textBoxLng");
            this.textBoxLng.Name = "textBoxLng";
            // 
            // textBoxLat
            // 
            resources.ApplyResources(this.textBoxLat, "textBoxLat");
            this.textBoxLat.Name = "textBoxLat";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.MainMap);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // MainMap
            // 
            this.MainMap.Bearing = 0F;
            this.MainMap.CanDragMap = true;
            resources.ApplyResources(this.MainMap, "MainMap");
            this.MainMap.EmptyTileColor = System.Drawing.Color.Navy;
            this.MainMap.GrayScaleMode = false;
            this.MainMap.HelperLineOption = GMap.NET.WindowsForms.HelperLineOptions.DontShow;
            this.MainMap.LevelsKeepInMemmory = 5;
            this.MainMap.MarkersEnabled = true;
            this.MainMap.MaxZoom = 22;
            this.MainMap.MinZoom = 2;
            this.MainMap.MouseWheelZoomEnabled = true;
            this.MainMap.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionAndCenter;
            this.MainMap.Name = "MainMap";
            this.MainMap.NegativeMode = false;
            this.MainMap.PolygonsEnabled = false;
            this.MainMap.RetryLoadTile = 0;
            this.MainMap.RoutesEnabled = false;
            this.MainMap.ScaleMode = GMap.NET.WindowsForms.ScaleModes.Integer;
            this.MainMap.SelectedAreaFillColor = System.Drawing.Color.FromArgb(33, 65, 105, 225);
            this.MainMap.ShowTileGridLines = false;
            this.MainMap.Zoom = 0D;
            this.MainMap.OnMarkerClick += new GMap.NET.WindowsForms.MarkerClick(this.MainMap_OnMarkerClick);
            this.MainMap.OnMarkerEnter += new GMap.NET.WindowsForms.MarkerEnter(this.MainMap_OnMarkerEnter);
            this.MainMap.OnMarkerLeave += new GMap.NET.WindowsForms.MarkerLeave(this.MainMap_OnMarkerLeave);
            this.MainMap.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MainMap_MouseClick);
            this.MainMap.MouseEnter += new System.EventHandler(this.MainMap_MouseEnter);
            this.MainMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainMap_MouseDown);
            this.MainMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainMap_MouseMove);
            this.MainMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainMap_MouseUp);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel2);
            this.panel4.Controls.Add(this.splitter1);
            this.panel4.Controls.Add(this.panelMenu);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // panelMenu
            // 
            this.panelMenu.AssociatedSplitter = this.splitter1;
            this.panelMenu.BackColor = System.Drawing.Color.Transparent;
            this.panelMenu.CaptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelMenu.CaptionHeight = 27;
            this.panelMenu.Controls.Add(this.xPanderPanelList1);
            this.panelMenu.Controls.Add(this.trackBar1);
            this.panelMenu.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.panelMenu.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.panelMenu.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.panelMenu.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.panelMenu.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.panelMenu.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.panelMenu.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(179, 255, 255);
            this.panelMenu.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(179, 255, 255);
            this.panelMenu.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.panelMenu.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.panelMenu.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.panelMenu.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.panelMenu.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.panelMenu, "panelMenu");
            this.panelMenu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelMenu.Image = null;
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.PanelStyle = BSE.Windows.Forms.PanelStyle.Office2007;
            this.panelMenu.ToolTipTextCloseIcon = null;
            this.panelMenu.ToolTipTextExpandIconPanelCollapsed = "maximize";
            this.panelMenu.ToolTipTextExpandIconPanelExpanded = "minimize";
            // 
            // xPanderPanelList1
            // 
            this.xPanderPanelList1.CaptionStyle = BSE.Windows.Forms.CaptionStyle.Normal;
            this.xPanderPanelList1.Controls.Add(this.mapOtionsMenu);
            this.xPanderPanelList1.Controls.Add(this.manageTreesMenu);
            this.xPanderPanelList1.Controls.Add(this.proxySettingsMenu);
            resources.ApplyResources(this.xPanderPanelList1, "xPanderPanelList1");
            this.xPanderPanelList1.GradientBackground = System.Drawing.Color.Empty;
            this.xPanderPanelList1.Name = "xPanderPanelList1";
            this.xPanderPanelList1.PanelColors = null;
            this.xPanderPanelList1.PanelStyle = BSE.Windows.Forms.PanelStyle.Office2007;
            this.xPanderPanelList1.ShowExpandIcon = true;
            // 
            // manageTreesMenu
            // 
            this.manageTreesMenu.CaptionFont = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.manageTreesMenu.Controls.Add(this.treeGrid);
            this.manageTreesMenu.CustomColors.BackColor = System.Drawing.SystemColors.Control;
            this.manageTreesMenu.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.manageTreesMenu.CustomColors.CaptionCheckedGradientBegin = System.Drawing.Color.FromArgb(221, 235, 255);
            this.manageTreesMenu.CustomColors.CaptionCheckedGradientEnd = System.Drawing.Color.FromArgb(175, 210, 255);
            this.manageTreesMenu.CustomColors.CaptionCheckedGradientMiddle = System.Drawing.Color.FromArgb(198, 220, 255);
            this.manageTreesMenu.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.manageTreesMenu.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.manageTreesMenu.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(253, 253, 210);
            this.manageTreesMenu.CustomColors.CaptionGradientEnd = System.Drawing.Color.FromArgb(253, 253, 170);
            this.manageTreesMenu.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(253, 253, 190);
            this.manageTreesMenu.CustomColors.CaptionPressedGradientBegin = System.Drawing.Color.FromArgb(221, 235, 255);
            this.manageTreesMenu.CustomColors.CaptionPressedGradientEnd = System.Drawing.Color.FromArgb(175, 210, 255);
            this.manageTreesMenu.CustomColors.CaptionPressedGradientMiddle = System.Drawing.Color.FromArgb(198, 220, 255);
            this.manageTreesMenu.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(221, 235, 255);
            this.manageTreesMenu.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(175, 210, 255);
            this.manageTreesMenu.CustomColors.CaptionSelectedGradientMiddle = System.Drawing.Color.FromArgb(198, 220, 255);
            this.manageTreesMenu.CustomColors.CaptionSelectedText = System.Drawing.SystemColors.ControlText;
            this.manageTreesMenu.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.manageTreesMenu.CustomColors.FlatCaptionGradientBegin = System.Drawing.Color.FromArgb(248, 248, 248);
            this.manageTreesMenu.CustomColors.FlatCaptionGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.manageTreesMenu.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.manageTreesMenu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.manageTreesMenu.Image = null;
            this.manageTreesMenu.IsClosable = false;
            resources.ApplyResources(this.manageTreesMenu, "manageTreesMenu");
            this.manageTreesMenu.Name = "manageTreesMenu";
            this.manageTreesMenu.PanelStyle = BSE.Windows.Forms.PanelStyle.Office2007;
            this.manageTreesMenu.ToolTipTextCloseIcon = null;
            this.manageTreesMenu.ToolTipTextExpandIconPanelCollapsed = null;
            this.manageTreesMenu.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // treeGrid
            // 
            this.treeGrid.BackColor = System.Drawing.Color.FromArgb(243, 233, 136);
            this.treeGrid.DataConnection.AllowNew = false;
            resources.ApplyResources(this.treeGrid, "treeGrid");
            this.treeGrid.FocusSettings.Color = System.Drawing.Color.FromArgb(10, 51, 153, 255);
            this.treeGrid.FooterAppearance = new Dapfor.Net.Ui.Appearance(System.Drawing.SystemColors.ControlText, System.Drawing.Color.FromArgb(240, 240, 240), true, System.Drawing.Color.FromArgb(220, 220, 220), Dapfor.Net.Ui.GradientDirection.Vertical);
            column1.Adjustable = false;
            column1.Editable = true;
            column1.Editor = checkBoxEditor1;
            column1.Groupable = false;
            column1.Id = "CHECK";
            column1.Movable = false;
            column1.Name = "";
            column1.Resizable = false;
            column1.Sortable = false;
            column1.SummaryColor = System.Drawing.SystemColors.ControlText;
            column1.Width = 45;
            column2.Id = "CISLO";
            column2.Name = "Tree #";
            column2.SummaryColor = System.Drawing.SystemColors.ControlText;
            column2.Width = 60;
            column3.Id = "RFID";
            column3.Name = "ArboTag";
            column3.SummaryColor = System.Drawing.SystemColors.ControlText;
            column3.Width = 60;
            column4.Id = "TAXON";
            column4.Name = "Tree species";
            column4.SummaryColor = System.Drawing.SystemColors.ControlText;
            column4.Width = 60;
            column5.Id = "Mesto";
            column5.Name = "Project";
            column5.SummaryColor = System.Drawing.SystemColors.ControlText;
            column5.Visible = false;
            column5.Width = 60;
            column6.Id = "Ku";
            column6.Name = "Ward";
            column6.SummaryColor = System.Drawing.SystemColors.ControlText;
            column6.Visible = false;
            column6.Width = 60;
            column7.Id = "Typ";
            column7.Name = "Type";
            column7.SummaryColor = System.Drawing.SystemColors.ControlText;
            column7.Visible = false;
            column7.Width = 60;
            column8.Id = "Plocha";
            column8.Name = "Green area";
            column8.SummaryColor = System.Drawing.SystemColors.ControlText;
            column8.Visible = false;
            column8.Width = 60;
            header1.Columns.Add(column1);
            header1.Columns.Add(column2);
            header1.Columns.Add(column3);
            header1.Columns.Add(column4);
            header1.Columns.Add(column5);
            header1.Columns.Add(column6);
            header1.Columns.Add(column7);
            header1.Columns.Add(column8);
            this.treeGrid.Headers.Add(header1);
            this.treeGrid.Hierarchy.ButtonWidth = 10;
            this.treeGrid.Name = "treeGrid";
            this.treeGrid.Selection.Color = System.Drawing.Color.FromArgb(80, 51, 153, 255);
            this.treeGrid.Selection.LassoSelectionEnabled = false;
            this.treeGrid.Selection.MultipleEnabled = false;
            this.treeGrid.Sort.MultipleEnabled = false;
            this.treeGrid.SelectionChanging += new System.EventHandler<Dapfor.Net.Ui.GridRowSelectionEventArgs>(this.treeGrid_SelectionChanging);
            this.treeGrid.PaintRow += new System.EventHandler<Dapfor.Net.Ui.PaintRowEventArgs>(this.treeGrid_PaintRow);
            this.treeGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeGrid_MouseClick);
            // 
            // proxySettingsMenu
            // 
            this.proxySettingsMenu.CaptionFont = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.proxySettingsMenu.Controls.Add(this.proxySaveBtn);
            this.proxySettingsMenu.Controls.Add(this.label9);
            this.proxySettingsMenu.Controls.Add(this.label5);
            this.proxySettingsMenu.Controls.Add(this.label4);
            this.proxySettingsMenu.Controls.Add(this.label3);
            this.proxySettingsMenu.Controls.Add(this.proxyPassword);
            this.proxySettingsMenu.Controls.Add(this.proxyUsername);
            this.proxySettingsMenu.Controls.Add(this.proxyPort);
            this.proxySettingsMenu.Controls.Add(this.proxyAddress);
            this.proxySettingsMenu.CustomColors.BackColor = System.Drawing.Color.Transparent;
            this.proxySettingsMenu.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.proxySettingsMenu.CustomColors.CaptionCheckedGradientBegin = System.Drawing.Color.FromArgb(221, 235, 255);
            this.proxySettingsMenu.CustomColors.CaptionCheckedGradientEnd = System.Drawing.Color.FromArgb(175, 210, 255);
            this.proxySettingsMenu.CustomColors.CaptionCheckedGradientMiddle = System.Drawing.Color.FromArgb(198, 220, 255);
            this.proxySettingsMenu.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.proxySettingsMenu.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.proxySettingsMenu.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(253, 253, 210);
            this.proxySettingsMenu.CustomColors.CaptionGradientEnd = System.Drawing.Color.FromArgb(253, 253, 170);
            this.proxySettingsMenu.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(253, 253, 190);
            this.proxySettingsMenu.CustomColors.CaptionPressedGradientBegin = System.Drawing.Color.FromArgb(221, 235, 255);
            this.proxySettingsMenu.CustomColors.CaptionPressedGradientEnd = System.Drawing.Color.FromArgb(175, 210, 255);
            this.proxySettingsMenu.CustomColors.CaptionPressedGradientMiddle = System.Drawing.Color.FromArgb(198, 220, 255);
            this.proxySettingsMenu.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(221, 235, 255);
            this.proxySettingsMenu.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(175, 210, 255);
            this.proxySettingsMenu.CustomColors.CaptionSelectedGradientMiddle = System.Drawing.Color.FromArgb(198, 220, 255);
            this.proxySettingsMenu.CustomColors.CaptionSelectedText = System.Drawing.SystemColors.ControlText;
            this.proxySettingsMenu.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.proxySettingsMenu.CustomColors.FlatCaptionGradientBegin = System.Drawing.Color.FromArgb(248, 248, 248);
            this.proxySettingsMenu.CustomColors.FlatCaptionGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.proxySettingsMenu.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            this.proxySettingsMenu.Expand = true;
            this.proxySettingsMenu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.proxySettingsMenu.Image = null;
            this.proxySettingsMenu.IsClosable = false;
            resources.ApplyResources(this.proxySettingsMenu, "proxySettingsMenu");
            this.proxySettingsMenu.Name = "proxySettingsMenu";
            this.proxySettingsMenu.PanelStyle = BSE.Windows.Forms.PanelStyle.Office2007;
            this.proxySettingsMenu.ToolTipTextCloseIcon = null;
            this.proxySettingsMenu.ToolTipTextExpandIconPanelCollapsed = null;
            this.proxySettingsMenu.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // proxySaveBtn
            // 
            this.proxySaveBtn.BackColor = System.Drawing.Color.FromArgb(253, 253, 210);
            resources.ApplyResources(this.proxySaveBtn, "proxySaveBtn");
            this.proxySaveBtn.Name = "proxySaveBtn";
            this.proxySaveBtn.UseVisualStyleBackColor = false;
            this.proxySaveBtn.Click += new System.EventHandler(this.proxySaveBtn_Click);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // proxyPassword
            // 
            resources.ApplyResources(this.proxyPassword, "proxyPassword");
            this.proxyPassword.Name = "proxyPassword";
            this.proxyPassword.UseSystemPasswordChar = true;
            // 
            // proxyUsername
            // 
            resources.ApplyResources(this.proxyUsername, "proxyUsername");
            this.proxyUsername.Name = "proxyUsername";
            // 
            // proxyPort
            // 
            resources.ApplyResources(this.proxyPort, "proxyPort");
            this.proxyPort.Name = "proxyPort";
            // 
            // proxyAddress
            // 
            resources.ApplyResources(this.proxyAddress, "proxyAddress");
            this.proxyAddress.Name = "proxyAddress";
            // 
            // MapForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(243, 233, 136);
            this.Controls.Add(this.panel4);
            this.KeyPreview = true;
            this.Name = "MapForm";
            this.Activated += new System.EventHandler(this.MapForm_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MapForm_FormClosed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MapForm_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MapForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.mapOtionsMenu.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panelMenu.ResumeLayout(false);
            this.panelMenu.PerformLayout();
            this.xPanderPanelList1.ResumeLayout(false);
            this.manageTreesMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeGrid)).EndInit();
            this.proxySettingsMenu.ResumeLayout(false);
            this.proxySettingsMenu.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ComboBox comboBoxMapType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxMode;
        private GMap.NET.WindowsForms.GMapControl MainMap;
        private BSE.Windows.Forms.XPanderPanel mapOtionsMenu;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private BSE.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private BSE.Windows.Forms.Panel panelMenu;
        private BSE.Windows.Forms.XPanderPanelList xPanderPanelList1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxGeo;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxLng;
        private System.Windows.Forms.TextBox textBoxLat;
        private System.Windows.Forms.CheckBox CBShowArboTags;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private BSE.Windows.Forms.XPanderPanel proxySettingsMenu;
        private System.Windows.Forms.Button proxySaveBtn;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox proxyPassword;
        private System.Windows.Forms.TextBox proxyUsername;
        private System.Windows.Forms.TextBox proxyPort;
        private System.Windows.Forms.TextBox proxyAddress;
        private BSE.Windows.Forms.XPanderPanel manageTreesMenu;
        private Dapfor.Net.Ui.Grid treeGrid;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox TBmapTitle;
        private System.Windows.Forms.RadioButton RBShowFilteredTreeNumbers;
        private System.Windows.Forms.RadioButton RBShowTreeNumbers;
        private System.Windows.Forms.RadioButton RBHideTreeNr;
        private System.Windows.Forms.CheckBox CBshowOnlyFilteredTrees;
    }
}

using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using dorneTix.classes;

namespace dorneTix
{
    /// <summary>
    /// Start of the program and the things every window shares: the main window, the open photo
    /// browser and map, the settings, the UI language and the photo folder.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The main window. It is created before any other window, because FilterForm and the
        /// grids read their code lists from it.
        /// </summary>
        public static Form1 MainForm { get; set; }

        /// <summary>
        /// Two-letter UI language; it picks the report and glossary files (English is the
        /// fallback).
        /// </summary>
        public static string Ln2 = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

        /// <summary>
        /// Folder with the tree photos (files named "&lt;arbo tag&gt;-*"); null when none is set.
        /// </summary>
        public static string photoDir = null;

        /// <summary>
        /// The one open photo browser; it clears this itself when closed.
        /// </summary>
        public static PhotoBrowser photoBrowser = null;

        /// <summary>
        /// True: the map offers only the open map providers (appSettings key OpenMapsOnly).
        /// </summary>
        public static bool OpenMapsOnly = "true".Equals(ConfigurationManager.AppSettings["OpenMapsOnly"], StringComparison.OrdinalIgnoreCase);

        private static map.MapForm mapForm;

        /// <summary>
        /// The map window; a new one is made when the last one was closed (it sets this to null).
        /// </summary>
        public static map.MapForm MapForm
        {
            get
            {
                if (mapForm == null || mapForm.IsDisposed)
                    mapForm = new map.MapForm();
                return mapForm;
            }
            set { mapForm = value; }
        }

        private static dalviLio.General.Settings _settings;

        /// <summary>
        /// User settings (proxy of the map and the demo data download). Created when first read,
        /// so the main window opens without them.
        /// </summary>
        public static dalviLio.General.Settings settings
        {
            get
            {
                if (_settings == null)
                    _settings = new dalviLio.General.Settings("dorneTix.settings", dalviLio.General.WinFormsHelper.GetUserDataDir());
                return _settings;
            }
        }

        /// <summary>
        /// Logo given to the printed reports.
        /// </summary>
        public static Image Logo
        {
            get { return Properties.Resources.logo; }
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Must run before any grid is built.
            DapforHelper.LocalizeGrid();

            MainForm = new Form1();
            Application.Run(MainForm);
        }

        /// <summary>
        /// File name of a stored path; stored paths may come from Windows, so both separators
        /// count.
        /// </summary>
        public static string ExtractFilename(string path)
        {
            if (path == null) return "";
            int i = path.LastIndexOfAny(new char[] { '\\', '/' });
            return i < 0 ? path : path.Substring(i + 1);
        }

        /// <summary>
        /// A copy of the image scaled to fit into size, keeping its proportions.
        /// </summary>
        public static Image ScaleImage(Image img, Size size)
        {
            double ratio = Math.Min((double)size.Width / img.Width, (double)size.Height / img.Height);
            int w = Math.Max(1, (int)(img.Width * ratio));
            int h = Math.Max(1, (int)(img.Height * ratio));
            Bitmap ret = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(ret))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(img, 0, 0, w, h);
            }
            return ret;
        }
    }
}

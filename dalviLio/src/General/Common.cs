/*
 * Lazily creates one shared Settings object, stored as dalviLio.xml, and one Log, written to
 * dalviLio.log, both in the user data directory. A static facade forwards setting reads and writes
 * to that shared instance.
 */
namespace dalviLio
{
    /// <summary>
    /// Společné nastavení a log knihovny (v adresáři uživatelských dat)
    /// </summary>
    internal static class Common
    {
        private static General.Settings settings;
        private static General.Log log;

        public static General.Settings Settings
        {
            // The ?? assignment builds the instance on the first read only, and later reads return
            // that same object.
            get { return settings ?? (settings = new General.Settings("dalviLio.xml", General.WinFormsHelper.GetUserDataDir())); }
        }

        public static General.Log Log
        {
            get { return log ?? (log = new General.Log(System.IO.Path.Combine(General.WinFormsHelper.GetUserDataDir(), "dalviLio.log"), 1000)); }
        }
    }
}

namespace dalviLio.General.Common
{
    /// <summary>
    /// Statický přístup ke společnému nastavení
    /// </summary>
    internal static class Settings
    {
        /// <summary>
        /// Each member forwards to dalviLio.Common.Settings, so the first call here also creates
        /// the shared settings.
        /// </summary>
        public static bool HasValue(string name) { return dalviLio.Common.Settings.HasValue(name); }
        public static object GetValue(string name) { return dalviLio.Common.Settings.GetValue(name); }
        public static void SetValue(string name, object value) { dalviLio.Common.Settings.SetValue(name, value); }
    }
}

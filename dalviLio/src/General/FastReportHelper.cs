using FastReport;

namespace dalviLio.General
{
    /// <summary>
    /// Nastavení prostředí FastReportu
    /// </summary>
    public static class FastReportHelper
    {
        private static EnvironmentSettings settings;

        /// <summary>
        /// Vrátí sdílené nastavení prostředí FastReportu (náhrada FastReportu má jediný jazyk,
        /// culture se proto jen předává)
        /// </summary>
        public static EnvironmentSettings InitFR(string culture)
        {
            if (settings == null)
                settings = new EnvironmentSettings();
            return settings;
        }
    }
}

namespace dalviLio.Gui
{
    /// <summary>
    /// Nese výčet způsobů tisku tabulky (TableBrowserControl).
    /// </summary>
    public static class TableBrowser
    {
        /// <summary>
        /// Způsob tisku tabulky: Auto - vestavěná sestava, Manual - uživatelská sestava
        /// s možností opravy, None - tisk ani oprava se nenabízí.
        /// </summary>
        public enum PrintTypes
        {
            Auto,
            Manual,
            None
        }
    }
}

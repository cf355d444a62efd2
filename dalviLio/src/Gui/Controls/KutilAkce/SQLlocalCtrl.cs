namespace dalviLio.Gui.Controls.KutilAkce {
    /// <summary>
    /// Editační panel akce, která spustí libovolný SQL příkaz nad pracovní databází. Má stejná pole jako
    /// SQLmainCtrl, liší se jen popisky.
    /// </summary>
    internal class SQLlocalCtrl : SQLmainCtrl {
        public SQLlocalCtrl() {
            this.LBselect.Text = "SQL příkaz do pracovní databáze (výsledek SELECT dotazu se uloží do tabulky)";
            this.label4.Text = "Příkaz do pracovní databáze";
            this.Name = "SQLlocalCtrl";
        }
    }
}

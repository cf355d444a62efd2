/*
 * Result that carries a DataTable produced by an action, reported with Typ Tabulka and with the
 * table as Data.
 */
using System;
using System.Data;
using dalviLio.Internal.Model.Kutil.Akce;
using dalviLio.Internal.Interfaces;

namespace dalviLio.Internal.Model.Kutil.Vysledky {
  /// <summary>
  /// Tabulka - výsledek
  /// </summary>
  internal class ZobrazTabulkuVysledek : IKutilVysledek {

    private AKutilAkce akce;
    private DataTable tabulka;
    private string nazev;

    public ZobrazTabulkuVysledek(AKutilAkce akce, DataTable tabulka) {
      this.akce = akce;
      this.tabulka = tabulka;
    }

    public Kutil.TypVysledku Typ {
      get { return Kutil.TypVysledku.Tabulka; }
    }

    public object Data {
      // Returns the same table object that was passed to the constructor.
      get { return tabulka; }
    }

    public AKutilAkce Akce {
      get { return akce; }
    }

    public String Nazev {
      // Until a name is set, the result is named after the action's current Nazev.
      get { return nazev == null ? akce.Nazev : nazev; }
      set { nazev = value; }
    }
  }
}

/*
 * Result of an action that produces no data: Typ is Nic, Data is always null, and the name falls
 * back to the action's name.
 */
using System;
using dalviLio.Internal.Model.Kutil.Akce;
using dalviLio.Internal.Interfaces;

namespace dalviLio.Internal.Model.Kutil.Vysledky {
  /// <summary>
  /// Akce bez výsledku
  /// </summary>
  internal class NicVysledek : IKutilVysledek {

    private AKutilAkce akce;
    private string nazev;

    public NicVysledek(AKutilAkce akce) {
      this.akce = akce;
    }

    public Kutil.TypVysledku Typ {
      get { return Kutil.TypVysledku.Nic; }
    }

    public object Data {
      get { return null; }
    }

    public AKutilAkce Akce {
      get { return akce; }
    }

    public String Nazev {
      // Follows the action's current Nazev until a name is set; setting null brings that fallback
      // back.
      get { return nazev == null ? akce.Nazev : nazev; }
      set { nazev = value; }
    }
  }
}

/*
 * Wraps a FastReport report produced by an action as that action's result, of type Sestava; Data
 * returns the report itself.
 */
using System;
using dalviLio.Internal.Model.Kutil.Akce;
using dalviLio.Internal.Interfaces;

namespace dalviLio.Internal.Model.Kutil.Vysledky {
  /// <summary>
  /// Sestava - výsledek
  /// </summary>
  internal class SestavaVysledek : IKutilVysledek {

    private AKutilAkce akce;
    private FastReport.Report report;
    private string nazev;

    public SestavaVysledek(AKutilAkce akce, FastReport.Report report) {
      this.akce = akce;
      this.report = report;
    }

    public Kutil.TypVysledku Typ {
      get { return Kutil.TypVysledku.Sestava; }
    }

    public object Data {
      get { return report; }
    }

    public AKutilAkce Akce {
      get { return akce; }
    }

    public String Nazev {
      // Until a name is set, the result follows the action's current name, so renaming the action
      // renames the result.
      get { return nazev == null ? akce.Nazev : nazev; }
      set { nazev = value; }
    }
  }
}

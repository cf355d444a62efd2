/*
 * Describes one query parameter and remembers its last entered value per user in the
 * ParameterHistory.xml settings file. The value is stored under a key made from the owning query's
 * category, name and owner plus the parameter name. The definition round-trips through a
 * pipe-separated text built by ToString and parsed by the text constructor; ID and the entered
 * value are not part of it.
 */
using System;
using System.Windows.Forms;

namespace dalviLio.Internal.Model {
  /// <summary>
  /// Parametr dotazu
  /// </summary>
  public class ParametrDotazu {

    private string hodnota;
    private Dotaz dotaz;

    private General.Settings settings = new General.Settings("ParameterHistory.xml", General.WinFormsHelper.GetUserDataDir());

    public ParametrDotazu(Dotaz dotaz) {
      this.dotaz = dotaz;
    }

    /// <summary>
    /// Identifikátor parametru
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// Název parametru
    /// </summary>
    public string Nazev { get; set; }

    /// <summary>
    /// Popis parametru
    /// </summary>
    public string Popis { get; set; }

    /// <summary>
    /// Zdroj parametru
    /// </summary>
    public string Zdroj { get; set; }

    /// <summary>
    /// Položka parametru
    /// </summary>
    public string Polozka { get; set; }

    /// <summary>
    /// Aktuální zadaná hodnota parametru
    /// </summary>
    public string Hodnota {
      // Reads the stored value once and caches it. When nothing is stored it returns
      // VychoziHodnota without caching, so a later change to the default still shows.
      get { 
        if (hodnota == null) {
          string key = GetSettingsName();
          if (settings.HasValue(key)) {
            hodnota = settings.GetValue(key).ToString();
          } else {
            return VychoziHodnota;
          }
        }
        return hodnota;
      }
      set { hodnota = value; }
    }

    /// <summary>
    /// Výchozí hodnota
    /// </summary>
    public string VychoziHodnota { get; set; }

    /// <summary>
    /// Vypisuje parametr do textové reprezentace (oddělovač je |)
    /// </summary>
    public override string ToString() {
      return Nazev + "|" + Popis + "|" + Zdroj + "|" + Polozka + "|" + VychoziHodnota;
    }

    public ParametrDotazu(Dotaz dotaz, string fromText)
      : this(dotaz) {

      ID = -1;

      string[] parts = fromText.Split('|');

      // Parts are taken by position: missing trailing parts stay null and parts beyond the fifth
      // are ignored, so "A|B" sets only Nazev and Popis.
      for (int i = 0; i < parts.Length; i++) {
        switch(i) {
          case 0:
            Nazev = parts[i];
            break;
          case 1:
            Popis = parts[i];
            break;
          case 2:
            Zdroj = parts[i];
            break;
          case 3:
            Polozka = parts[i];
            break;
          case 4:
            VychoziHodnota = parts[i];
            break;
        }
      }
    }

    /// <summary>
    /// Saves Hodnota under the same key the getter reads, so a parameter never set stores its
    /// default.
    /// </summary>
    public void StoreValue() {
      string key = GetSettingsName();
      settings.SetValue(key, Hodnota);
    }

    private string GetSettingsName() {
      return dotaz.Kategorie + "_" + dotaz.Nazev + "_" + dotaz.Majitel + "_" + Nazev;
    }
  }
}

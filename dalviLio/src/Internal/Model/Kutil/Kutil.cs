using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.General;
using dalviLio.Internal.Interfaces;
using dalviLio.Internal.Model.Kutil.Akce;

namespace dalviLio.Internal.Model.Kutil {

	/// <summary>
	/// Kutil plochy
	/// </summary>
	public class Kutil : IDotaz, ICloneable, IDisposable {

    /// <summary>
    /// Enumerátor typu akce
    /// </summary>
    public enum TypAkce {
      ArzenalDotaz,
      SQLmain,
      SQLlocal,
      ZobrazeniTabulky,
      Tisk,
      KontingencniTabulka,
      VlozeniTabulkyDoDruhe
    }

    /// <summary>
    /// Enumerátor typu výsledku
    /// </summary>
    public enum TypVysledku {
      Tabulka,
      Sestava,
      Nic
    }

    private Plocha plocha;

    private string majitel;

    /// <summary>
    /// Step order in this list is the execution order. Steps are bound to this instance through
    /// Clone(k).
    /// </summary>
    private BindingList<AKutilAkce> akce = new BindingList<AKutilAkce>();
    private DAL dal;
    private DAL dalLocal;

    private string localDBpath;

    private bool disposed = false;

    /// <summary>
    /// konstruktor
    /// </summary>
    public Kutil(Plocha plocha) {
      this.plocha = plocha;
      this.Vytvoreno = DateTime.Now;
      this.majitel = Environment.UserName;
    }

    /// <summary>
    /// konstruktor
    /// </summary>
    public Kutil(Plocha plocha, string nazev)
      : this(plocha) {

      this.Nazev = nazev;
    }

    /// <summary>
    /// The finalizer still deletes the temporary database file. Only an explicit Dispose also
    /// disposes the local DAL.
    /// </summary>
    ~Kutil() {
      Dispose(false);
    }

    /// <summary>
    /// Plocha
    /// </summary>
    public Plocha Plocha { get { return plocha; } }

    /// <summary>
    /// Název
    /// </summary>
    public string Nazev { get; set; }

    /// <summary>
    /// Kategorie
    /// </summary>
    public string Kategorie { get; set; }

    /// <summary>
    /// Majitel (uživatel, na kterého je dotaz právě autorizován) (teoreticky možno vytvářet dotazy, které jsou pro libovolného uživatele)
    /// </summary>
    public string Majitel {
      get { return majitel; }
    }

    /// <summary>
    /// Akce v dotazu
    /// </summary>
    public BindingList<AKutilAkce> Akce {
      get { return akce; }
    }

    /// <summary>
    /// Datum a čas vytvoření dotazu
    /// </summary>
    public DateTime Vytvoreno { get; set; }

    /// <summary>
    /// Připojení k databázi, ze které dotaz pochází
    /// </summary>
    public DAL DAL {
      get { return dal; }
      set { dal = value; }
    }

    /// <summary>
    /// Lokální databáze parametru
    /// </summary>
    public DAL DALlocal {
      get {
        // The local database is created on first access. After Clone the copy opens its copy of
        // the file instead of creating a new one.
        if (dalLocal == null) {
          CreateLocalDatabase();
        }
        return dalLocal;
      }
    }

    /// <summary>
    /// Vytvoří kutil z DB řádky
    /// </summary>
    private static Kutil GetFromRow(DataRow row, Plocha plocha) {
      Kutil k = new Kutil(plocha, row["NAZEV"].ToString());
      k.Kategorie = row["KATEGORIE"].ToString();
      // Owner comes from the stored row, overriding the current user set by the constructor, so
      // AmIAuthorized checks the real owner.
      k.majitel = row["KDO"].ToString();
      k.Vytvoreno = Convert.ToDateTime(row["KDY"]);

      // A null or empty AKCE column gives a workflow with no steps.
      if (row["AKCE"] != DBNull.Value && row["AKCE"].ToString().Length > 0) {
        BindingList<AKutilAkce> akce = Serialization.DCDeserialize<BindingList<AKutilAkce>>(row["AKCE"].ToString());
        if (akce != null) {
          foreach (AKutilAkce akceEl in akce) {
            // Each step is rebound to k, so it runs against this workflow's databases.
            k.Akce.Add((AKutilAkce)akceEl.Clone(k));
          }
        }
      }
      return k;
    }

    /// <summary>
    /// Zkusí načíst kutil ze zadané plochy/jména
    /// </summary>
    public static Kutil Get(DAL DAL, Plocha plocha, string nazev) {
      Kutil k = null;

      Parameters p = new Parameters("plocha", plocha.Nazev);
      p.Add("nazev", nazev);
      DataTable t = DAL.Query("SELECT * FROM ARZ_KUTIL WHERE PLOCHA={0} AND NAZEV={1}", p);
      // Returns null both when no row matches and when several rows match.
      if (t.Rows.Count == 1) {
        DataRow row = t.Rows[0];
        k = GetFromRow(row, plocha);
        k.dal = DAL;
      }

      return k;
    }

    /// <summary>
    /// Vrací všechny kutily pro plochu
    /// </summary>
    public static List<Kutil> GetAll(DAL DAL, Plocha plocha) {
      var res = new List<Kutil>();

      Parameters p = new Parameters("plocha", plocha.Nazev);
      DataTable t = DAL.Query("SELECT * FROM ARZ_KUTIL WHERE PLOCHA={0} ORDER BY KATEGORIE, NAZEV", p);
      foreach (DataRow row in t.Rows) {
        Kutil k = GetFromRow(row, plocha);
        k.dal = DAL;
        res.Add(k);
      }

      return res;
    }

    /// <summary>
    /// Zkontroluje, jestli je kutil na dané ploše unikátní
    /// </summary>
    public static bool IsUnique(DAL DAL, Plocha plocha, string nazev) {
      // Without a connection the name is reported as not unique.
      if (DAL != null) {
        Parameters p = new Parameters("PLOCHA", plocha.Nazev);
        p.Add("NAZEV", nazev);
        int i = Convert.ToInt32(DAL.QueryScalar("SELECT COUNT(*) FROM ARZ_KUTIL WHERE PLOCHA={0} AND NAZEV={1}", p));
        if (i == 0) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Otestuje, jestli je uživatel autorizován pro editaci dotazu
    /// </summary>
    public bool AmIAuthorized() {
      return Majitel.Equals(Environment.UserName);
    }

    /// <summary>
    /// Smaže dotaz ze sdílené DB
    /// </summary>
    public void Delete() {
      if (DAL != null) {
        Parameters p = new Parameters("PLOCHA", this.Plocha.Nazev);
        p.Add("NAZEV", Nazev);
        DAL.QueryNoResult("DELETE FROM ARZ_KUTIL WHERE PLOCHA={0} AND NAZEV={1}", p);
      }
    }

    /// <summary>
    /// Uloží dotaz do sdílené DB
    /// </summary>
    public void Save(DAL DAL) {

      // Saving takes ownership: the current user and time replace the stored KDO and KDY.
      majitel = Environment.UserName;
      Vytvoreno = DateTime.Now;

      // Inserts when no row with this workspace and name exists; otherwise it updates that row.
      if (IsUnique(DAL, Plocha, Nazev)) {
        Parameters p = new Parameters("PLOCHA", this.Plocha.Nazev);
        p.Add("NAZEV", Nazev);
        p.Add("KATEGORIE", Kategorie);
        p.Add("KDO", Majitel);
        p.Add("KDY", Vytvoreno);
        p.Add("AKCE", Serialization.DCSerialize<BindingList<AKutilAkce>>(akce));
        DAL.QueryNoResult("INSERT INTO ARZ_KUTIL (PLOCHA, NAZEV, KATEGORIE, KDO, KDY, AKCE) VALUES ({0}, {1}, {2}, {3}, {4}, {5})", p);
        this.dal = DAL;
      } else {
        // Parameters are added in the order of the {0}..{5} placeholders; keep the two in step.
        Parameters p = new Parameters("KATEGORIE", Kategorie);
        p.Add("KDO", Majitel);
        p.Add("KDY", Vytvoreno);
        p.Add("AKCE", Serialization.DCSerialize<BindingList<AKutilAkce>>(akce));

        p.Add("PLOCHA", Plocha.Nazev);
        p.Add("POPIS", Nazev);
        DAL.QueryNoResult("UPDATE ARZ_KUTIL SET KATEGORIE={0}, KDO={1}, KDY={2}, AKCE={3} WHERE PLOCHA={4} AND NAZEV={5}", p);
        this.dal = DAL;
      }
    }

    /// <summary>
    /// Vytvoří akci zadaného typu
    /// </summary>
    public AKutilAkce VytvorAkci(TypAkce typ) {

      AKutilAkce akce = null;

      // A TypAkce value missing here leaves akce null, and the next line then throws.
      switch (typ) {
        case TypAkce.ArzenalDotaz:
          akce = new ArzenalAkce(this);
          break;
        case TypAkce.SQLmain:
          akce = new SQLmainAkce(this);
          break;
        case TypAkce.SQLlocal:
          akce = new SQLlocalAkce(this);
          break;
        case TypAkce.ZobrazeniTabulky:
          akce = new ShowTableAkce(this);
          break;
        case TypAkce.Tisk:
          akce = new ReportAkce(this);
          break;
        case TypAkce.KontingencniTabulka:
          akce = new KontTabAkce(this);
          break;
        case TypAkce.VlozeniTabulkyDoDruhe:
          akce = new VlozeniTabulekAkce(this);
          break;
      }

      // The name is chosen before the step is added, so the new step never collides with itself.
      akce.Nazev = GetDefaultAkceName();
      this.akce.Add(akce);

      return akce;
    }

    /// <summary>
    /// Projde vytvořené akce a najde první, která nebyla ještě inicializována
    /// </summary>
    public AKutilAkce ValidateAkce() {
      return ValidateAkce(akce.Count - 1);
    }

    /// <summary>
    /// Projde vytvořené akce a najde první, která nebyla ještě inicializována, ale končí kontrola vždy na konci tohoto řádku
    /// </summary>
    public AKutilAkce ValidateAkce(int last) {
      // Returns the first invalid step up to and including the first step whose Poradi reaches
      // last, or null when none is invalid.
      foreach (AKutilAkce akce in this.akce) {
        if (!akce.Valid) {
          return akce;
        }
        else if (akce.Poradi >= last) {
          // konec testování na aktuální řádek
          return null;
        }
      }
      return null;
    }

    /// <summary>
    /// Metoda vrací výchozí jméno akce
    /// </summary>
    private string GetDefaultAkceName() {

      // Example: with steps named bezNazvu and bezNazvu 1, counter is 2 and the name is bezNazvu
      // 2.
      int counter = 0;

      // najdeme kolik akcí má název "Bez názvu X"
      foreach (AKutilAkce akce in this.akce) {
        if (akce.Nazev.StartsWith(Properties.Resources.bezNazvu)) {
          counter++;
        }
      }

      string akceName = Properties.Resources.bezNazvu + (counter > 0 ? " " + counter : "");

      bool ok = false;

      // After each bump the whole list is scanned again, because the new name may match a step
      // that was already passed.
      while (!ok) {
        ok = true;
        // ještě jednou projdeme na případný duplicitní název
        foreach (AKutilAkce akce in this.akce) {
          if (akce.Nazev.Equals(akceName)) {
            ok = false;
            counter++;
            akceName = Properties.Resources.bezNazvu + (counter > 0 ? " " + counter : "");
          }
        }
      }

      return akceName;
    }

    /// <summary>
    /// Vytvoří a inicializuje lokální databázi
    /// </summary>
    private void CreateLocalDatabase() {
      if (localDBpath == null) {
        // The first call creates a new temporary .sdf file. Later calls, e.g. in a clone, open the
        // existing file.
        localDBpath = WinFormsHelper.GetTempFilePath("sdf");
        dalLocal = DAL.CreateMSSQLCeDB(localDBpath);
      } else {
        dalLocal = new DAL("Data Source=\"" + localDBpath + "\";");
      }
    }

    #region ICloneable Members

    /// <summary>
    /// Vytvoří hlubokou kopii
    /// </summary>
    public object Clone() {
      Kutil k = new Kutil(plocha, Nazev);
      k.Kategorie = Kategorie;
      k.Vytvoreno = Vytvoreno;
      k.majitel = majitel;
      // The main connection is shared with the copy, not duplicated.
      k.dal = dal;
      // The copy gets its own copy of the local database file, so disposing either one leaves
      // the other's file in place.
      if (localDBpath != null) {
        k.localDBpath = WinFormsHelper.GetTempFilePath("sdf");
        File.Copy(localDBpath, k.localDBpath);
      }

      foreach (AKutilAkce akce in this.akce) {
        k.akce.Add((AKutilAkce)akce.Clone(k));
      }

      return k;
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    ///  Zneplatní objekt a uvolní zdroje
    /// </summary>
    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Zneplatní objekt a uvolní zdroje
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      if (!disposed) {
        if (disposing) {
          if (dalLocal != null) {
            dalLocal.Dispose();
          }
        }

        if ((localDBpath != null) && File.Exists(localDBpath)) {
          // Deletion failures are ignored, so a locked file simply stays on disk.
          try {
            File.Delete(localDBpath);
          }
          catch (Exception) {
          }
        }

        disposed = true;
      }
    }

    #endregion
	}
}

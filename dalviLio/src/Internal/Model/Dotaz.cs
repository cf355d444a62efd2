/*
 * Holds one saved query definition of a Plocha and turns it into SQL text. Items and parameters
 * are kept as semicolon-joined strings, loaded from ARZ_QUERY through a DAL and parsed lazily into
 * lists; Save joins them back and inserts or updates the row. GenerateSQL builds the SELECT from
 * the items, collecting tables and their joins through VyberTabulky/VyberTabulku, and the result
 * is cached in SQL until Save or ClearSQL resets it. Parameter references written as %%NAME%% are
 * resolved by ZabudujParametry, either into numbered placeholders that SQLparametry fills in the
 * same order, or into quoted literals.
 */
using System;
using System.Collections.Generic;
using System.Text;
using dalviLio.Internal.Interfaces;
using dalviLio.Data;
using System.Data;
using System.Text.RegularExpressions;
using dalviLio.Gui;
using System.Windows.Forms;
using dalviLio.General;

namespace dalviLio.Internal.Model
{
  public class Dotaz : IDotaz, ICloneable
  {
    /// <summary>
    /// Captures the word just before a dot, so "a.KOD = b.KOD" yields "a" and "b"; ParseTables
    /// treats these captures as table aliases.
    /// </summary>
    private const string TABLE_REGX = @"\b([a-zA-Z0-9_]*)\.";
    /// <summary>
    /// Matches a parameter reference such as %%MINCENA%% and captures MINCENA.
    /// </summary>
    private const string PARAM_REGX = @"%%([a-zA-Z0-9_]*)%%";

    private Plocha plocha;
    private string polozky;
    /// <summary>
    /// Starts as "" because GenerateSQL reads its Length and CheckParams scans it with a regex
    /// without a null check.
    /// </summary>
    private string podminky = "";
    private string having = "";
    /// <summary>
    /// Semicolon-joined parameter text; Parametry parses it on first read and Save rebuilds it from
    /// the list.
    /// </summary>
    private string parametry;
    private string majitel;
    private string zamek;
    private DAL dal;

    /// <summary>
    /// Cached output of GenerateSQL; null means it is regenerated on next read. Setting items,
    /// Podminky or Having does not clear it, so ClearSQL must be called for such edits to show.
    /// </summary>
    private string SQL;
    private List<PolozkaDotazu> SQLpolozky;
    /// <summary>
    /// Tables reached during the last GenerateSQL, in order of first reach; they form the FROM
    /// list.
    /// </summary>
    private List<Tabulka> SQLtabulky;
    private List<ParametrDotazu> parametryDotazu;
    /// <summary>
    /// Join conditions gathered by VyberTabulku while tables are added, later ANDed into WHERE.
    /// </summary>
    private string sqlWhereNapojeni = "";

    /// <summary>
    /// Owner and creation time default to the current OS user and now; Get overwrites both from the
    /// stored row.
    /// </summary>
    public Dotaz(Plocha plocha)
    {
      this.plocha = plocha;
      this.Vytvoreno = DateTime.Now;
      this.majitel = Environment.UserName;
    }
    public Dotaz(Plocha plocha, string nazev)
      : this(plocha)
    {
      this.Nazev = nazev;
      this.Vytvoreno = DateTime.Now;
      this.majitel = Environment.UserName;
    }

    #region Gettery & Settery

    /// <summary>
    /// Plocha, do jaké Dotaz patří
    /// </summary>
    public Plocha Plocha
    {
      get { return this.plocha; }
    }

    public string Nazev
    {
      get;
      set;
    }
    public string Popis
    {
      get;
      set;
    }
    public string Kategorie
    {
      get;
      set;
    }
    public string Majitel
    {
      get { return this.majitel; }
    }
    public DateTime Vytvoreno
    {
      get;
      set;
    }
    public string Sestava
    {
      get;
      set;
    }

    public string Podminky
    {
      get { return this.podminky; }
      set { this.podminky = value; }
    }
    public string Having
    {
      get { return this.having; }
      set { this.having = value; }
    }

    /// <summary>
    /// Returns the SQL with %%NAME%% references still in place.
    /// </summary>
    public string SQLdotaz
    {
      get
      {
        if (SQL == null)
          SQL = GenerateSQL();

        return SQL;
      }
    }
    /// <summary>
    /// Replaces references with {n} placeholders and sets each parameter's ID, so SQLparametry read
    /// afterwards lines up with them.
    /// </summary>
    public string SQLdotazExec
    {
      get 
      {
        if (SQL == null)
          SQL = GenerateSQL();

        return ZabudujParametry(SQL, false);
      }
    }
    /// <summary>
    /// With parameters, shows the parameter dialog modally first; cancelling returns null. It opens
    /// the dialog directly, so it has to run on the UI thread.
    /// </summary>
    public string SQLdotazExecInclParams
    {
      get
      {
        if (Parametry.Count > 0)
        {
          FormParametryDotazu f = new FormParametryDotazu();
          f.Dotaz = this;
          using (f)
            if (f.ShowDialog() != DialogResult.OK)
              return null;
        }
        return SQLdotazExec;
      }
    }
    /// <summary>
    /// Shows the dialog through Invoke on the active form, so it can be read from another thread.
    /// Values are inlined as literals with quotes doubled: O'Neil becomes 'O''Neil'.
    /// </summary>
    public string SQLdotazExecInclParamsInSQL
    {
      get
      {
        if (Parametry.Count > 0)
        {
          Form formRoot = WinFormsHelper.GetActiveForm();

          DialogResult dg = DialogResult.Cancel;

          formRoot.Invoke((MethodInvoker)delegate
          {
            FormParametryDotazu f = new FormParametryDotazu();
            f.Dotaz = this;
            dg = f.ShowDialog(WinFormsHelper.GetActiveForm());
            f.Dispose();
          });
          
          if (dg != DialogResult.OK)
            return null;

          if (SQL == null)
            SQL = GenerateSQL();

          return ZabudujParametry(SQL, true);
        }
        return SQLdotazExec;
      }
    }

    /// <summary>
    /// The list is parsed from the saved text once, on first read. After CheckParams replaces
    /// the list, this getter never reparses.
    /// </summary>
    public List<ParametrDotazu> Parametry
    {
      // Prefixing "" turns a null text into an empty string, so an unloaded query gets an empty
      // list.
      get
      {
        if (parametryDotazu == null)
        {
          parametryDotazu = new List<ParametrDotazu>();
          string[] ps = ("" + parametry).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
          foreach (string s in ps)
          {
            parametryDotazu.Add(new ParametrDotazu(this, s));
          }
        }
        return parametryDotazu;
      }
    }

    /// <summary>
    /// Parametry vygenerované SQL dotazu. Pro použití ve funkci SQL.Query()
    /// </summary>
    public Parameters SQLparametry
    {
      // Sorts the list in place by ID so the values are added in the same order as the {n}
      // placeholders, which are positional as in Get. Parameters with ID -1 were not found in the
      // last ZabudujParametry pass and are skipped. Returns null when there are no parameters.
      get
      {
        if (Parametry.Count > 0)
        {
          Parameters sqlp = new Parameters();

          Parametry.Sort(delegate(ParametrDotazu p1, ParametrDotazu p2)
          {
            return p1.ID.CompareTo(p2.ID);
          });

          foreach (ParametrDotazu p in Parametry)
            if (p.ID > -1)
              sqlp.Add(p.Nazev, p.Hodnota);
          
          return sqlp;
        }
        else
          return null;
      }
    }

    public DAL DAL
    {
      get { return this.dal; }
      set { this.dal = value; }
    }

    /// <summary>
    /// Parsed once from the stored item text; the setter replaces the list without touching that
    /// text or the SQL cache, and Save writes the list back.
    /// </summary>
    public List<PolozkaDotazu> PolozkyDotazu
    {
      get
      { 
        if (SQLpolozky == null)
        {
          SQLpolozky = new List<PolozkaDotazu>();
          if (polozky != null)
          {
            foreach (string s in polozky.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
              SQLpolozky.Add(new PolozkaDotazu(s));
            }
          }
        }

        return SQLpolozky;
      }
      set
      {
        SQLpolozky = value;
      }
    }

    /// <summary>
    /// Extra condition ANDed into WHERE ahead of Podminky; Save does not store it, Clone copies it.
    /// </summary>
    public string DodatecnePodminky
    {
      get;
      set;
    }
    /// <summary>
    /// Aliases the extra condition needs; if any of them is not found on the Plocha, the extra
    /// condition is left out entirely.
    /// </summary>
    public List<string> DodatecneTabulky
    {
      get;
      set;
    }
    #endregion

    #region CRUD functions
    /// <summary>
    /// Returns null unless exactly one row matches. The query name is stored in column POPIS, while
    /// the Popis property comes from ULOZDO. The DAL is kept because GenerateSQL and Delete use it.
    /// </summary>
    public static Dotaz Get(DAL DAL, Plocha plocha, string nazev)
    {
      Dotaz result = null;

      Parameters param = new Parameters("plocha", plocha.Nazev);
      param.Add("nazev", nazev);
      DataTable dt = DAL.Query("SELECT * FROM ARZ_QUERY WHERE PLOCHA={0} AND POPIS={1}", param);
      if (dt.Rows.Count == 1)
      {
        DataRow dr = dt.Rows[0];
        result = new Dotaz(plocha, dr["POPIS"].ToString());
        result.Kategorie = dr["KATEGORIE"].ToString();
        result.polozky = dr["POLOZKY"].ToString();
        result.podminky = dr["PODMINKY"].ToString();
        result.having = dr["HAVING"].ToString();
        result.Popis = dr["ULOZDO"].ToString();
        result.parametry = dr["PARAMETRY"].ToString();
        result.majitel = dr["KDO"].ToString();
        result.Vytvoreno = Convert.ToDateTime(dr["KDY"]);
        result.Sestava = dr["SESTAVA"].ToString();
        result.zamek = dr["ZAMEK"].ToString();
        result.dal = DAL;
      }

      return result;
    }

    /// <summary>
    /// Fills each query the same way as Get, ordered by category and then name.
    /// </summary>
    public static List<Dotaz> GetAll(DAL DAL, Plocha plocha)
    {
      List<Dotaz> dotazy = new List<Dotaz>();

      Parameters param = new Parameters("plocha", plocha.Nazev);
      DataTable dt = DAL.Query("SELECT * FROM ARZ_QUERY WHERE PLOCHA={0} ORDER BY KATEGORIE, POPIS", param);
      foreach (DataRow dr in dt.Rows)
      {
        Dotaz result = new Dotaz(plocha, dr["POPIS"].ToString());
        result.Kategorie = dr["KATEGORIE"].ToString();
        result.polozky = dr["POLOZKY"].ToString();
        result.podminky = dr["PODMINKY"].ToString();
        result.having = dr["HAVING"].ToString();
        result.Popis = dr["ULOZDO"].ToString();
        result.parametry = dr["PARAMETRY"].ToString();
        result.majitel = dr["KDO"].ToString();
        result.Vytvoreno = Convert.ToDateTime(dr["KDY"]);
        result.Sestava = dr["SESTAVA"].ToString();
        result.zamek = dr["ZAMEK"].ToString();
        result.dal = DAL;

        dotazy.Add(result);
      }

      return dotazy;
    }
    /// <summary>
    /// Returns true only when a DAL is given and no row has this Plocha and name; a null DAL gives
    /// false.
    /// </summary>
    public static bool IsUnique(DAL DAL, Plocha plocha, string nazev)
    {
      if (DAL != null)
      {
        Parameters param = new Parameters("PLOCHA", plocha.Nazev);
        param.Add("NAZEV", nazev);
        int result = Convert.ToInt32(DAL.QueryScalar("SELECT COUNT(*) FROM ARZ_QUERY WHERE PLOCHA={0} AND POPIS={1}", param));
        if (result == 0)
          return true;
      }
      return false;
    }
    /// <summary>
    /// Returns distinct captured aliases in order of first appearance: "a.X = b.Y AND a.Z &gt; 0"
    /// gives ["a", "b"].
    /// </summary>
    public static List<string> ParseTables(string input)
    {
      List<string> tabulky = new List<string>();

      Regex regex = new Regex(TABLE_REGX);
      foreach (Match m in regex.Matches(input))
      {
        if (m.Success && m.Groups.Count > 1 && m.Groups[1].Success)
        {
          string tabulka = m.Groups[1].Value;
          if (!tabulky.Contains(tabulka))
            tabulky.Add(tabulka);
        }
      }
      return tabulky;
    }

    /// <summary>
    /// Ordinal, case-sensitive comparison of the stored owner with the current OS user name.
    /// </summary>
    public bool AmIAuthorized()
    {
      return this.Majitel.Equals(Environment.UserName);
    }

    /// <summary>
    /// Does nothing when no DAL has been set by Get or Save.
    /// </summary>
    public void Delete()
    {
      if (DAL != null)
      {
        Parameters param = new Parameters("PLOCHA", this.Plocha.Nazev);
        param.Add("NAZEV", this.Nazev);
        DAL.QueryNoResult("DELETE FROM ARZ_QUERY WHERE PLOCHA={0} AND POPIS={1}", param);
      }
    }
    /// <summary>
    /// Writes the query under the given DAL, inserting when the Plocha and name pair is new and
    /// updating it otherwise.
    /// </summary>
    public void Save(DAL DAL)
    {
      // Clears the cache so the next SQL read reflects what is being saved.
      SQL = null;

      // Saving makes the current user the owner and stamps the current time.
      majitel = Environment.UserName;
      this.Vytvoreno = DateTime.Now;
      string polozky = "";
      // Rebuilds the stored text from the parsed lists, so edits made to the list objects are what
      // gets saved.
      foreach (PolozkaDotazu pd in PolozkyDotazu)
      {
        if (polozky.Length > 0)
          polozky += ";";
        polozky += pd.ToString();
      }
      this.polozky = polozky;

      string parametry = "";
      foreach (ParametrDotazu p in Parametry)
      {
        if (parametry.Length > 0)
          parametry += ";";
        parametry += p.ToString();
      }
      this.parametry = parametry;

      if (IsUnique(DAL, this.Plocha, this.Nazev))
      {
        Parameters param = new Parameters("PLOCHA", this.Plocha.Nazev);
        param.Add("POPIS", this.Nazev);
        param.Add("KATEGORIE", this.Kategorie);
        param.Add("POLOZKY", this.polozky);
        param.Add("PODMINKY", this.podminky);
        param.Add("HAVIN", this.having);
        param.Add("ULOZDO", this.Popis);
        param.Add("PARAMETRY", this.parametry);
        param.Add("KDO", this.Majitel);
        param.Add("KDY", this.Vytvoreno);
        param.Add("SESTAVA", this.Sestava);
        param.Add("ZAMEK", zamek);

        // HAVING is an SQL keyword, so the column name is wrapped in the DAL's column quotes.
        DAL.QueryNoResult("INSERT INTO ARZ_QUERY (PLOCHA, POPIS, KATEGORIE, POLOZKY, PODMINKY, " + DAL.ColumnQuotesStart + "HAVING" + DAL.ColumnQuotesEnd + ", ULOZDO, PARAMETRY, KDO, KDY, SESTAVA, ZAMEK) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11})", param);
        this.dal = DAL;
      }
      else
      {
        Parameters param = new Parameters("KATEGORIE", this.Kategorie);
        param.Add("POLOZKY", this.polozky);
        param.Add("PODMINKY", this.podminky);
        param.Add("HAVIN", this.having);
        param.Add("ULOZDO", this.Popis);
        param.Add("PARAMETRY", this.parametry);
        param.Add("KDO", this.Majitel);
        param.Add("KDY", this.Vytvoreno);
        param.Add("SESTAVA", this.Sestava);
        param.Add("ZAMEK", zamek);

        // The key values are added last to match {10} and {11} in the WHERE clause.
        param.Add("PLOCHA", this.Plocha.Nazev);
        param.Add("POPIS", Nazev);
        DAL.QueryNoResult("UPDATE ARZ_QUERY SET KATEGORIE={0}, POLOZKY={1}, PODMINKY={2}, " + DAL.ColumnQuotesStart + "HAVING" + DAL.ColumnQuotesEnd + "={3}, ULOZDO={4}, PARAMETRY={5}, KDO={6}, KDY={7}, SESTAVA={8}, ZAMEK={9} WHERE PLOCHA={10} AND POPIS={11}", param);
        this.dal = DAL;
      }
    }

    public void ClearSQL()
    {
      SQL = null;
    }

    /// <summary>
    /// Rebuilds the parameter list to exactly the names referenced in Podminky, in first-appearance
    /// order. Existing objects are kept along with their values, and unknown names get a new
    /// parameter whose description is its name. Names no longer referenced are dropped. Having and
    /// the extra condition are not scanned. Example: Podminky "A=%%X%% OR B=%%X%% AND C=%%Y%%" with
    /// list [Z, X] gives [X, new Y].
    /// </summary>
    public void CheckParams()
    {
      List<ParametrDotazu> onlyRealParams = new List<ParametrDotazu>();
      Regex regex = new Regex(PARAM_REGX);

      foreach (Match m in regex.Matches(this.podminky))
      {
        if (m.Success && m.Groups.Count > 1 && m.Groups[1].Success)
        {
          string pm = m.Groups[1].Value;
          ParametrDotazu p = this.Parametry.Find(delegate(ParametrDotazu x)
          {
            return x.Nazev.Equals(pm);
          });
          if (p != null)
          {
            if (!onlyRealParams.Contains(p))
              onlyRealParams.Add(p);
          }
          else
          {
            p = new ParametrDotazu(this);
            p.Nazev = pm;
            p.Popis = pm;
            onlyRealParams.Add(p);
          }
        }
      }

      this.parametryDotazu = onlyRealParams;
    }
    #endregion
    #region Private functions
    /// <summary>
    /// Assembles SELECT [DISTINCT] items FROM tables, plus WHERE, GROUP BY, HAVING and ORDER BY
    /// when they have content. Returns an empty string when no table could be resolved.
    /// </summary>
    private string GenerateSQL()
    {
      SQLtabulky = new List<Tabulka>();
      sqlWhereNapojeni = "";
      StringBuilder sbSQL = new StringBuilder();
      StringBuilder sbSQLselect = new StringBuilder("SELECT ");
      StringBuilder sbSQLpolozky = new StringBuilder();
      StringBuilder sbSQLfrom = new StringBuilder();
      StringBuilder sbSQLwhere = new StringBuilder();
      StringBuilder sbSQLgroup = new StringBuilder();
      StringBuilder sbSQLhaving = new StringBuilder();
      StringBuilder sbSQLorder = new StringBuilder();
      // DISTINCT stays on only while no plain item uses NeRadit, SestupneVsechny or
      // VzestupneVsechny.
      bool distinct = true;
      bool bylAgregacni = false;

      foreach(PolozkaDotazu p in this.PolozkyDotazu)
      {
        switch(p.Typ)
        {
          case PolozkaDotazu.TypPolozky.Položka:
            if(p.Razeni == PolozkaDotazu.RazeniPolozky.NeRadit || 
              p.Razeni == PolozkaDotazu.RazeniPolozky.SestupneVsechny ||
              p.Razeni == PolozkaDotazu.RazeniPolozky.VzestupneVsechny)
          distinct = false;
            break;
          case PolozkaDotazu.TypPolozky.Funkce:
          case PolozkaDotazu.TypPolozky.Výpočet:
            if(p.IsAggregation())
              bylAgregacni = true;
            break;
        }
              

        if (sbSQLpolozky.Length > 0)
          sbSQLpolozky.Append(", ");

        // The item text may contain {0} and {1}, which String.Format fills with the DAL's column
        // quotes; OleDb gets the extra character arrays passed to ToSQL.
        if (DAL.IsOleDb)
          sbSQLpolozky.Append(String.Format(p.ToSQL(new char[] {'.'}, new char[] { ',' }, DAL), DAL.ColumnQuotesStart, DAL.ColumnQuotesEnd));
        else
          sbSQLpolozky.Append(String.Format(p.ToSQL(DAL), DAL.ColumnQuotesStart, DAL.ColumnQuotesEnd));

        // Adds the tables the item uses, along with the tables their joins reach.
        this.VyberTabulky(p.Tabulky);
      }

      if (!String.IsNullOrEmpty(this.DodatecnePodminky))
      {
        if (this.DodatecneTabulky != null)
        {
          if (this.DodatecneTabulky.TrueForAll(delegate(string x) { return this.Plocha.FindTable(x) != null; }))
          {
            this.VyberTabulky(this.DodatecneTabulky);
            if (sbSQLwhere.Length > 0)
              sbSQLwhere.Append(" AND ");
            sbSQLwhere.Append("(");
            sbSQLwhere.Append(this.DodatecnePodminky);
            sbSQLwhere.Append(")");
          }
        }
        else
        {
          if (sbSQLwhere.Length > 0)
            sbSQLwhere.Append(" AND ");
          sbSQLwhere.Append("(");
          sbSQLwhere.Append(this.DodatecnePodminky);
          sbSQLwhere.Append(")");
        }
      }

      // Tables named in the condition text are added too, so the conditions can refer to tables
      // that no item selects.
      if (this.podminky.Length > 0)
      {
        this.VyberTabulky(ParseTables(this.podminky));
        if (sbSQLwhere.Length > 0)
          sbSQLwhere.Append(" AND ");
        sbSQLwhere.Append("(");
        sbSQLwhere.Append(this.podminky);
        sbSQLwhere.Append(")");
      }
      // Join conditions come last because they are collected by the VyberTabulky calls above.
      if (sqlWhereNapojeni.Length > 0)
      {
        if (sbSQLwhere.Length > 0)
          sbSQLwhere.Append(" AND ");
        sbSQLwhere.Append(sqlWhereNapojeni);
      }
      // Any aggregate item or a HAVING text triggers grouping by every non-aggregate item;
      // non-plain items are wrapped in parentheses.
      if (bylAgregacni || this.having.Length > 0)
      {
        foreach (PolozkaDotazu p in this.SQLpolozky)
        {
          if (!p.IsAggregation())
          {
            if (sbSQLgroup.Length > 0)
              sbSQLgroup.Append(", ");
            if (p.Typ == PolozkaDotazu.TypPolozky.Položka)
              sbSQLgroup.Append(p.Nazev);
            else
            {
              sbSQLgroup.Append("(");
              sbSQLgroup.Append(p.Nazev);
              sbSQLgroup.Append(")");
            }
          }
        }
      }
      
      // HAVING is emitted only when there is a GROUP BY to attach it to.
      if (this.having.Length > 0 && sbSQLgroup.Length > 0)
        sbSQLhaving.Append(this.having);

      // Only plain items are sorted, in list order; Sestupne and SestupneVsechny sort descending,
      // the other non-NeRadit values ascending.
      foreach (PolozkaDotazu p in this.SQLpolozky)
      {
        if ((p.Typ == PolozkaDotazu.TypPolozky.Položka) && (p.Razeni != PolozkaDotazu.RazeniPolozky.NeRadit))
        {
          if (sbSQLorder.Length > 0)
            sbSQLorder.Append(", ");
          if (p.Razeni == PolozkaDotazu.RazeniPolozky.Sestupne || p.Razeni == PolozkaDotazu.RazeniPolozky.SestupneVsechny)
          {
            sbSQLorder.Append(p.Nazev);
            sbSQLorder.Append(" DESC");
          }
          else
          {
            sbSQLorder.Append(p.Nazev);
          }
        }
      }

      // Tables are listed as "name alias" separated by commas; their joins are expressed in WHERE.
      foreach (Tabulka t in this.SQLtabulky)
      {
        if (t != null)
        {
          if (sbSQLfrom.Length > 0)
            sbSQLfrom.Append(", ");
          sbSQLfrom.Append(t.Nazev);
          sbSQLfrom.Append(" ");
          sbSQLfrom.Append(t.Alias);
        }
      }

      if (sbSQLfrom.Length > 0)
      {
        if (distinct)
          sbSQLselect.Append("DISTINCT ");

        sbSQL.Append(sbSQLselect);
        sbSQL.Append(" ");
        sbSQL.Append(sbSQLpolozky);
        sbSQL.Append(" FROM ");
        sbSQL.Append(sbSQLfrom);

        if (sbSQLwhere.Length > 0)
        {
          sbSQL.Append(" WHERE ");
          sbSQL.Append(sbSQLwhere);
        }
        if (sbSQLgroup.Length > 0)
        {
          sbSQL.Append(" GROUP BY ");
          sbSQL.Append(sbSQLgroup);
        }
        if (sbSQLhaving.Length > 0)
        {
          sbSQL.Append(" HAVING ");
          sbSQL.Append(sbSQLhaving);
        }
        if (sbSQLorder.Length > 0)
        {
          sbSQL.Append(" ORDER BY ");
          sbSQL.Append(sbSQLorder);
        }
      }

      return sbSQL.ToString();
    }

    /// <summary>
    /// Adds the table for an alias once, then turns each of its join strings into an equality by
    /// replacing the first "-&gt;" with "=" followed by this alias and a dot. For table alias "a",
    /// "x.KOD-&gt;KOD" becomes "x.KOD=a.KOD". When a join names exactly one alias, that table is
    /// added recursively; the Contains check stops cycles.
    /// </summary>
    private void VyberTabulku(string alias)
    {
      Regex regex;
      string sqlNapojeni;
      List<string> tabulkyNapojeni;

      Tabulka t = this.plocha.FindTable(alias);
      if (t != null && !this.SQLtabulky.Contains(t))
      {
        this.SQLtabulky.Add(t);
        foreach (string s in t.SeznamNapojeni())
        {
          regex = new Regex("->");
          sqlNapojeni = regex.Replace(s, "=" + t.Alias + ".", 1);
          if (this.sqlWhereNapojeni.Length > 0)
            this.sqlWhereNapojeni += " AND ";
          this.sqlWhereNapojeni += sqlNapojeni;

          tabulkyNapojeni = ParseTables(s);
          if (tabulkyNapojeni.Count == 1)
            this.VyberTabulku(tabulkyNapojeni[0]);
        }
      }
    }

    /// <summary>
    /// Adds each alias in the list, together with the tables their joins reach.
    /// </summary>
    private void VyberTabulky(List<string> tabulky)
    {
      foreach (string tabulka in tabulky)
        this.VyberTabulku(tabulka);
    }

    /// <summary>
    /// Resets every ID to -1, then numbers parameters in order of first occurrence and replaces all
    /// occurrences of each at once. "A=%%X%% AND B=%%Y%% OR C=%%X%%" becomes "A={0} AND B={1} OR
    /// C={0}", or with inline values, quoted literals. Names with no matching parameter are left in
    /// the text.
    /// </summary>
    private string ZabudujParametry(string sql, bool inline)
    {
      if (this.Parametry.Count > 0)
      {
        foreach(ParametrDotazu p in Parametry)
          p.ID = -1;

        int i = 0;

        Regex regex = new Regex(PARAM_REGX);
        foreach (Match m in regex.Matches(sql))
        {
          if (m.Success && m.Groups.Count > 1 && m.Groups[1].Success)
          {
            string pm = m.Groups[1].Value;
            ParametrDotazu p = this.Parametry.Find(delegate(ParametrDotazu x)
            {
              return x.Nazev.Equals(pm);
            });
            if (p != null)
            {
              if (p.ID < 0)
                p.ID = i++;
              if (inline)
                sql = sql.Replace("%%" + pm + "%%", "'" + ("" + p.Hodnota).Replace("'", "''") + "'");
              else
                sql = sql.Replace("%%" + pm + "%%", "{" + p.ID.ToString() + "}");
            }
          }
        }
      }
      return sql;
    }
    #endregion
    #region ICloneable Members

    /// <summary>
    /// Copies the stored text rather than the parsed lists, so the clone reparses items and
    /// parameters from the last loaded or saved state and regenerates its own SQL.
    /// </summary>
    public object Clone()
    {
      Dotaz d = new Dotaz(this.plocha, this.Nazev);
      d.Popis = this.Popis;
      d.Kategorie = this.Kategorie;
      d.Vytvoreno = this.Vytvoreno;
      d.Sestava = this.Sestava;
      d.polozky = this.polozky;
      d.podminky = this.podminky;
      d.having = this.having;
      d.parametry = this.parametry;
      d.majitel = this.majitel;
      d.zamek = this.zamek;
      d.dal = this.dal;
      d.DodatecnePodminky = this.DodatecnePodminky;
      if (this.DodatecneTabulky != null)
        d.DodatecneTabulky = (List<string>)this.DodatecneTabulky.Clone<string>();
      return d;
    }

    #endregion
  }
}

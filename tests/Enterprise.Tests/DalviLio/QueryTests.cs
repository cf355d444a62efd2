/*
 * Tests saved queries on a workspace from WorkspaceTests.MakeWorkspace. Dotaz is built from items,
 * conditions with parameter markers and a HAVING clause. SQLDotaz holds raw SELECT text, and
 * KategorieSQLDotazu groups it. SaveQuery creates and stores the parameterised Dotaz that the
 * first test reads back, runs with a value, inlines through a dialog and deletes. The result
 * counts depend on the trees MakeWorkspace stores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.Internal.Model;
using Enterprise.Tests.Common;
using Xunit;

namespace Enterprise.Tests.DalviLio
{
  public class QueryTests
  {
    static Dotaz SaveQuery(DAL dal, Plocha plocha)
    {
      Dotaz dotaz = new Dotaz(plocha, "Vysoke stromy") { Kategorie = "Stromy/Druhy", Popis = "počet vysokých stromů podle druhu" };
      // As the asserted SQL shows, the first item gives DRUH from d.NAZEV, grouped and ordered by
      // it. The second gives POCET from COUNT(s.ID).
      dotaz.PolozkyDotazu = new List<PolozkaDotazu> {
        new PolozkaDotazu("Položka|Vzestupne|d|DRUH|NAZEV"),
        new PolozkaDotazu("Funkce|NeRadit||POCET|COUNT(s.ID)")
      };
      dotaz.Podminky = "s.VYSKA > %%min%%";
      dotaz.Having = "COUNT(s.ID) > 0";
      // CheckParams builds Parametry from the %%min%% marker, so the description can only be set
      // after it.
      dotaz.CheckParams();
      dotaz.Parametry[0].Popis = "Nejmenší výška";
      dotaz.Save(dal);
      return dotaz;
    }

    [Fact]
    public void Saved_query_is_read_back_and_its_sql_runs_with_parameter_values()
    {
      Licence.Lift();
      string path = ArzDb.TempPath("sdf");
      DAL dal = ArzDb.Create(path, true);
      try
      {
        Plocha plocha = WorkspaceTests.MakeWorkspace(dal);
        SaveQuery(dal, plocha);

        Dotaz dotaz = Dotaz.Get(dal, plocha, "Vysoke stromy");
        Assert.Equal("Stromy/Druhy", dotaz.Kategorie);
        Assert.Equal(2, dotaz.PolozkyDotazu.Count);
        Assert.Equal("COUNT(s.ID) > 0", dotaz.Having);
        ParametrDotazu min = Assert.Single(dotaz.Parametry);
        Assert.Equal("Nejmenší výška", min.Popis);
        min.Hodnota = "10";

        string sql = dotaz.SQLdotazExec;
        // The marker becomes the {0} placeholder. The FROM list and the join d.ID=s.DRUH_ID are
        // added by SQLdotazExec, not taken from the saved parts.
        Assert.Contains("FROM DRUH d, STROM s WHERE (s.VYSKA > {0}) AND d.ID=s.DRUH_ID", sql);
        Assert.Contains("GROUP BY d.NAZEV HAVING COUNT(s.ID) > 0 ORDER BY d.NAZEV", sql);
        // SQLparametry supplies the Hodnota "10" for {0}.
        DataTable result = dal.Query(sql, dotaz.SQLparametry);
        Assert.Equal(2, result.Rows.Count);
        Assert.Equal("Dub", result.Rows[0]["DRUH"]);
        Assert.Equal(2, Convert.ToInt32(result.Rows[0]["POCET"]));
        Assert.Equal(1, Convert.ToInt32(result.Rows[1]["POCET"]));

        // The values built into the SQL, confirmed in the parameter dialog.
        string inline;
        // Idle fires inside the modal dialog's own message loop, so this handler closes the dialog
        // as if OK were pressed. Removing it in finally keeps it from closing later forms.
        EventHandler confirm = (s, e) => { Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal); if (f != null) f.DialogResult = DialogResult.OK; };
        using (Form host = new Form())
        {
          host.Show();
          Application.Idle += confirm;
          try { inline = dotaz.SQLdotazExecInclParamsInSQL; }
          finally { Application.Idle -= confirm; }
        }
        // The value is inlined as quoted text.
        Assert.Contains("s.VYSKA > '10'", inline);
        Assert.Equal(2, dal.Query(inline).Rows.Count);

        Assert.Equal(new[] { "Stromy/Druhy" }, plocha.Kategorie.Kategorie);

        // Conditions left without markers leave the query without parameters, saved so too.
        dotaz.Podminky = "s.VYSKA > 5";
        dotaz.CheckParams();
        Assert.Empty(dotaz.Parametry);
        dotaz.Save(dal);
        Assert.Empty(Dotaz.Get(dal, plocha, "Vysoke stromy").Parametry);

        dotaz.Delete();
        Assert.True(Dotaz.IsUnique(dal, plocha, "Vysoke stromy"));
      }
      finally
      {
        ArzDb.Delete(dal, path);
      }
    }

    [Fact]
    public void Raw_sql_queries_are_saved_and_grouped_by_category()
    {
      Licence.Lift();
      string path = ArzDb.TempPath("sdf");
      DAL dal = ArzDb.Create(path, true);
      try
      {
        Plocha plocha = WorkspaceTests.MakeWorkspace(dal);
        new SQLDotaz(plocha, "Vsechny druhy") { Kategorie = "Druhy", Select = "SELECT * FROM DRUH" }.Save(dal);
        new SQLDotaz(plocha, "Vsechny stromy") { Kategorie = "Stromy", Select = "SELECT * FROM STROM" }.Save(dal);
        // Assigns the "Vsechny druhy" row to another user, so that FiltrujMoje later leaves only
        // the "Stromy" category.
        dal.QueryNoResult("UPDATE ARZ_KECAL SET KDO={0} WHERE POPIS={1}", new Parameters(new Parameters.Parameter("KDO", "kolega"), new Parameters.Parameter("POPIS", "Vsechny druhy")));

        SQLDotaz dotaz = SQLDotaz.Get(dal, plocha, "Vsechny stromy");
        Assert.Equal(4, dal.Query(dotaz.Select).Rows.Count);
        // The name is already taken on this workspace.
        Assert.False(SQLDotaz.IsUnique(dal, plocha, "Vsechny stromy"));

        KategorieSQLDotazu kategorie = new KategorieSQLDotazu(plocha, dal);
        Assert.Equal(2, kategorie.Dotazy.Count);
        Assert.Equal("Vsechny druhy", Assert.Single(kategorie["Druhy"]).Nazev);
        kategorie.FiltrujMoje = true;
        Assert.Equal(new[] { "Stromy" }, kategorie.Kategorie);

        dotaz.Select = "SELECT ID FROM STROM";
        dotaz.Save(dal);
        Assert.Equal("SELECT ID FROM STROM", SQLDotaz.Get(dal, plocha, "Vsechny stromy").Select);
        dotaz.Delete();
        // The reload is needed to see the deletion, and an emptied category then yields an empty
        // list.
        kategorie.LoadDotazy();
        Assert.Empty(kategorie["Stromy"]);
      }
      finally
      {
        ArzDb.Delete(dal, path);
      }
    }
  }
}

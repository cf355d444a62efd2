/*
 * Tests the dalviLio model of a Plocha holding a tree of Tabulka records, stored through a DAL in
 * a temporary file. MakeWorkspace creates two plain tables, DRUH and STROM, and fills them with
 * rows. It then saves a Plocha, a parent Tabulka and a child Tabulka linked under the parent.
 * Finally it reloads the Plocha by name, so the tests see the tree rebuilt from the store rather
 * than the objects they built. Each test lifts the licence, creates the file, and deletes it in a
 * finally block even when an assertion fails.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using dalviLio.Data;
using dalviLio.Internal.Model;
using Enterprise.Tests.Common;
using Xunit;

namespace Enterprise.Tests.DalviLio
{
  public class WorkspaceTests
  {
    internal static Plocha MakeWorkspace(DAL dal)
    {
      // STROM gets three columns, ID, DRUH_ID and VYSKA; the field count checked later depends on
      // that.
      dal.QueryNoResult("CREATE TABLE DRUH (ID INT NOT NULL, NAZEV NVARCHAR(50), CONSTRAINT PK_DRUH PRIMARY KEY (ID))");
      dal.QueryNoResult("CREATE TABLE STROM (ID INT NOT NULL, DRUH_ID INT, VYSKA INT, CONSTRAINT PK_STROM PRIMARY KEY (ID))");
      dal.QueryNoResult("INSERT INTO DRUH VALUES (1, 'Lípa')");
      dal.QueryNoResult("INSERT INTO DRUH VALUES (2, 'Dub')");
      dal.QueryNoResult("INSERT INTO STROM VALUES (1, 1, 5)");
      dal.QueryNoResult("INSERT INTO STROM VALUES (2, 1, 20)");
      dal.QueryNoResult("INSERT INTO STROM VALUES (3, 2, 30)");
      dal.QueryNoResult("INSERT INTO STROM VALUES (4, 2, 40)");

      Plocha plocha = new Plocha("Zelen") { Popis = "Městská zeleň" };
      plocha.Save(dal);
      Tabulka druh = new Tabulka(plocha, "DRUH", "d") { Popis = "Druhy" };
      druh.Save(dal);
      // The last constructor argument makes strom a child of druh. Napojeni holds a single link
      // string, which SeznamNapojeni later returns as a one-element array.
      Tabulka strom = new Tabulka(plocha, "STROM", "s", druh) { Popis = "Stromy", Napojeni = "d.ID->DRUH_ID" };
      strom.Save(dal);
      // Returns a fresh instance from Find, not the object built above, so Tabulky is the tree
      // read back from the saved records.
      return Plocha.Find(dal, "Zelen");
    }

    /// <summary>The first table of an empty workspace gets id 1, not the 0 that marks "no parent".</summary>
    [Fact]
    public void Workspace_keeps_its_relation_tree_of_tables_and_fields()
    {
      Licence.Lift();
      string path = ArzDb.TempPath("sdf");
      DAL dal = ArzDb.Create(path, true);
      try
      {
        Plocha plocha = MakeWorkspace(dal);
        // IsUnique is false because a Plocha named Zelen now exists.
        Assert.False(Plocha.IsUnique(dal, "Zelen"));
        Assert.Equal("Městská zeleň", plocha.Popis);

        TreeNode root = Assert.Single(plocha.Tabulky);
        Tabulka druh = (Tabulka)root.Tag;
        Assert.Equal(1L, druh.ID);
        Tabulka strom = (Tabulka)Assert.Single(root.Nodes.Cast<TreeNode>()).Tag;
        Assert.Equal("s", strom.Alias);
        Assert.Equal(new[] { "d.ID->DRUH_ID" }, strom.SeznamNapojeni());
        // FindTable looks a table up by alias and returns the same instance that sits in the tree
        // node's Tag.
        Assert.Same(strom, plocha.FindTable("s"));

        // ObnovPolozky reloads the field list of STROM from the database. After the tree refresh,
        // FindTable still yields a table with three fields, one per STROM column.
        strom.ObnovPolozky();
        plocha.RefreshTableTree();
        Assert.Equal(3, plocha.FindTable("s").Polozky.Count);
        Assert.Contains("Tabulka: STROM", plocha.ToText());

        // The child is deleted before its parent, and the Plocha last, once no table is left in
        // it.
        plocha.FindTable("s").Delete();
        // After the child is gone, no ARZ_TREE row is counted by PORADI against strom's ID.
        Assert.Equal(0, dal.Count("ARZ_TREE", "PORADI", strom.ID));
        plocha.FindTable("d").Delete();
        plocha.Delete();
        // Both tables and the Plocha are gone, so both stores are empty and the sum is 0.
        Assert.Equal(0, dal.Count("ARZ_TREE") + dal.Count("ARZ_PLACE"));
      }
      finally
      {
        ArzDb.Delete(dal, path);
      }
    }

    [Fact]
    public void A_second_table_with_the_same_alias_is_refused()
    {
      Licence.Lift();
      string path = ArzDb.TempPath("sdf");
      DAL dal = ArzDb.Create(path, true);
      try
      {
        Plocha plocha = MakeWorkspace(dal);
        // Save of a second Tabulka with alias s in the same Plocha throws FormatException. It
        // throws even though this one has no parent.
        FormatException e = Assert.Throws<FormatException>(() => new Tabulka(plocha, "STROM", "s").Save(dal));
        Assert.Equal("Alias není unikátní", e.Message);
        // The refused save wrote nothing: there are still only the two T rows of DRUH and STROM.
        Assert.Equal(2, dal.Count("ARZ_TREE", "TYP", "T"));
      }
      finally
      {
        ArzDb.Delete(dal, path);
      }
    }
  }
}

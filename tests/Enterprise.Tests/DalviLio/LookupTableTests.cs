/*
 * Tests Ciselnik against a temporary database where C_DRUH refers to C_SKUPINA. Load validates the
 * inline Config against the schema in the library's Ciselniky resource and builds the model from
 * its first TABLE element. Create makes both tables with two C_DRUH rows. One table is followed
 * through editing, saving with login stamps, export and import. The other tests show that an
 * import with different columns, or with rows repeating a key, leaves the database unchanged.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using dalviLio.Data;
using dalviLio.Internal.Model;
using Enterprise.Tests.Common;
using Xunit;

namespace Enterprise.Tests.DalviLio
{
  public class LookupTableTests
  {
    /// <summary>
    /// The RELATION on SKUPINA names the value and description columns in C_SKUPINA that its
    /// suggestions are loaded from.
    /// </summary>
    const string Config =
      "<TABLES><TABLE NAME=\"C_DRUH\" CAPTION=\"Druhy\" REPORT=\"druhy.frx\">" +
      "<FIELD NAME=\"KOD\" CAPTION=\"Kód\"/><FIELD NAME=\"INS_LOGIN\" HIDDEN=\"true\"/>" +
      "<FIELD NAME=\"SKUPINA\" EDITABLE=\"true\"><RELATION VALUE_COL_NAME=\"KOD\" DESC_COL_NAME=\"NAZEV\" TABLE=\"C_SKUPINA\"/></FIELD>" +
      "</TABLE></TABLES>";

    static Ciselnik Load(DAL dal)
    {
      XmlDocument config = new XmlDocument();
      config.LoadXml(Config);
      config.Schemas.Add(XmlSchema.Read(new StringReader(dalviLio.Properties.Resources.Ciselniky), null));
      // With no handler, Validate throws on the first schema error, so a Config that breaks the
      // schema fails the test here.
      config.Validate(null);
      return Ciselnik.FromXML(config.GetElementsByTagName("TABLE")[0], dal);
    }

    static DAL Create(string path)
    {
      DAL dal = ArzDb.Create(path, false);
      dal.QueryNoResult("CREATE TABLE C_SKUPINA (KOD NVARCHAR(5) NOT NULL, NAZEV NVARCHAR(50), CONSTRAINT PK_C_SKUPINA PRIMARY KEY (KOD))");
      dal.QueryNoResult("INSERT INTO C_SKUPINA VALUES ('L', 'Listnáče')");
      // The INS_ and EDI_ date and login columns are the stamps that SaveData must fill.
      dal.QueryNoResult("CREATE TABLE C_DRUH (KOD NVARCHAR(5) NOT NULL, NAZEV NVARCHAR(50), SKUPINA NVARCHAR(5), INS_DATE DATETIME, INS_LOGIN NVARCHAR(50), EDI_DATE DATETIME, EDI_LOGIN NVARCHAR(50), CONSTRAINT PK_C_DRUH PRIMARY KEY (KOD))");
      dal.QueryNoResult("INSERT INTO C_DRUH (KOD, NAZEV, SKUPINA) VALUES ('TI', 'Lípa', 'L')");
      dal.QueryNoResult("INSERT INTO C_DRUH (KOD, NAZEV, SKUPINA) VALUES ('QU', 'Dub', 'L')");
      return dal;
    }

    [Fact]
    public void Lookup_table_is_edited_saved_with_stamps_exported_and_imported()
    {
      Licence.Lift();
      string path = ArzDb.TempPath("sdf"), dir = ArzDb.TempPath("dir");
      DAL dal = Create(path);
      Directory.CreateDirectory(dir);
      try
      {
        Ciselnik druhy = Load(dal);
        Assert.Equal("Druhy", druhy.Caption);
        Assert.Equal("druhy.frx", druhy.ReportFile);
        Assert.Equal("Kód", druhy.Fields["KOD"].Caption);
        Assert.True(druhy.Fields["INS_LOGIN"].Hidden);
        Assert.True(druhy.Fields["SKUPINA"].LoadSuggestions(dal));
        // A suggestion is shown as the description followed by the value in parentheses.
        Assert.Equal("Listnáče (L)", Assert.Single(druhy.Fields["SKUPINA"].Suggestions).Display);
        Assert.Equal(2, druhy.RecordCount);

        DataTable data = druhy.Data;
        Assert.True(druhy.IsPrimary("KOD") && !druhy.IsEditable("KOD") && druhy.IsEditable("NAZEV") && !druhy.IsEditable("EDI_DATE"));
        data.Rows.Find("TI")["NAZEV"] = "Lípa srdčitá";
        data.Rows.Find("QU").Delete();
        // Values go in column order KOD, NAZEV, SKUPINA, and the stamp columns stay null.
        data.Rows.Add("AC", "Javor", "L");
        Assert.True(druhy.HasChange);
        druhy.SaveData();

        // Traced: QU is deleted, and AC is new, so it has INS_LOGIN and no EDI_LOGIN. TI was
        // edited, so it gets EDI_LOGIN. Two rows remain, AC before TI.
        DataTable saved = dal.Query("SELECT * FROM C_DRUH ORDER BY KOD");
        Assert.Equal(2, saved.Rows.Count);
        Assert.Equal(Environment.UserName, saved.Rows[0]["INS_LOGIN"]);
        Assert.Equal(DBNull.Value, saved.Rows[0]["EDI_LOGIN"]);
        Assert.Equal("Lípa srdčitá", saved.Rows[1]["NAZEV"]);
        Assert.Equal(Environment.UserName, saved.Rows[1]["EDI_LOGIN"]);
        Assert.NotNull(druhy.LastChange);

        Assert.True(druhy.Export(dir));
        dal.QueryNoResult("DELETE FROM C_DRUH");
        Ciselnik znovu = Load(dal);
        // A fresh instance imports into the emptied table what the first one exported.
        Assert.True(znovu.Import(dir));
        DataTable imported = dal.Query("SELECT * FROM C_DRUH ORDER BY KOD");
        Assert.Equal(2, imported.Rows.Count);
        Assert.Equal("Javor", imported.Rows[0]["NAZEV"]);
        Assert.Equal(Environment.UserName, imported.Rows[1]["EDI_LOGIN"]);
      }
      finally
      {
        ArzDb.Delete(dal, path);
        Directory.Delete(dir, true);
      }
    }

    /// <summary>An .ltb file whose columns differ from the table is refused and the table stays as it was.</summary>
    [Fact]
    public void An_import_file_with_other_columns_is_refused()
    {
      Licence.Lift();
      string path = ArzDb.TempPath("sdf"), dir = ArzDb.TempPath("dir");
      DAL dal = Create(path);
      Directory.CreateDirectory(dir);
      try
      {
        DataTable other = new DataTable("C_DRUH");
        other.Columns.Add("KOD", typeof(string));
        other.Columns.Add("JINY", typeof(string));
        other.Rows.Add("X", "Y");
        // Written with its schema under the table's name and the .ltb extension, the form Import
        // reads from the folder.
        other.WriteXml(Path.Combine(dir, "C_DRUH.ltb"), XmlWriteMode.WriteSchema);

        Assert.False(Load(dal).Import(dir));
        Assert.Equal(2, dal.Count("C_DRUH"));
      }
      finally
      {
        ArzDb.Delete(dal, path);
        Directory.Delete(dir, true);
      }
    }

    /// <summary>A file whose rows share a key fails on saving: its rows are left as unsaved changes and later saves still stamp.</summary>
    [Fact]
    public void A_failed_import_leaves_its_rows_as_changes_and_stamping_on()
    {
      Licence.Lift();
      string path = ArzDb.TempPath("sdf"), dir = ArzDb.TempPath("dir");
      DAL dal = Create(path);
      Directory.CreateDirectory(dir);
      try
      {
        Ciselnik druhy = Load(dal);
        DataTable file = druhy.Data.Clone();
        // Clone copies the key, so it is dropped to let both rows keep KOD "AC". They then clash
        // with C_DRUH's key when saved.
        file.PrimaryKey = null;
        file.Rows.Add("AC", "Javor", "L");
        file.Rows.Add("AC", "Jasan", "L");
        file.WriteXml(Path.Combine(dir, "C_DRUH.ltb"), XmlWriteMode.WriteSchema);

        Assert.False(druhy.Import(dir));
        Assert.True(druhy.HasChange);
        Assert.Equal(2, dal.Count("C_DRUH"));

        // RejectChanges discards the failed import's rows, so the next save holds only the TI
        // edit.
        druhy.Data.RejectChanges();
        druhy.Data.Rows.Find("TI")["NAZEV"] = "Lípa srdčitá";
        druhy.SaveData();
        Assert.Equal(Environment.UserName, dal.QueryScalar("SELECT EDI_LOGIN FROM C_DRUH WHERE KOD = 'TI'"));
      }
      finally
      {
        ArzDb.Delete(dal, path);
        Directory.Delete(dir, true);
      }
    }
  }
}

/*
 * Runs the DAL data-access class against temporary SDF files from ArzDb, then SQLTableCreator and
 * the Export writers for xls and xlsx. Each test calls Licence.Lift first and removes its files in
 * finally, even when an assert fails. The first test is one long sequence in which every step
 * relies on the rows left by the one before. Inserts, adapter edits and deletes set the counts
 * that the catalogue, clone, transaction and copy checks expect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using dalviLio.Data;
using Enterprise.Tests.Common;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using OfficeOpenXml;
using Xunit;

namespace Enterprise.Tests.DalviLio
{
  public class DataAccessTests
  {
    [Fact]
    public void Dal_runs_queries_adapters_transactions_catalogue_copy_and_clone()
    {
      Licence.Lift();
      string path = ArzDb.TempPath("sdf"), path2 = ArzDb.TempPath("sdf");
      DAL dal = ArzDb.Create(path, false), dest = null, open = null;
      try
      {
        dal.QueryNoResult("CREATE TABLE T (ID INT NOT NULL, NAZEV NVARCHAR(50), CONSTRAINT PK_T PRIMARY KEY (ID))");
        // The {0} and {1} placeholders take the Parameters values in order, and the returned 1 is
        // the affected row count.
        Assert.Equal(1, dal.QueryNoResult("INSERT INTO T (ID, NAZEV) VALUES ({0}, {1})", new Parameters(new Parameters.Parameter("id", 1), new Parameters.Parameter("nazev", "jedna"))));
        DataTable t = dal.Query("SELECT * FROM T WHERE NAZEV={0}", new Parameters("nazev", "jedna"));
        // The returned table carries the database table's primary key.
        Assert.Equal("ID", t.PrimaryKey[0].ColumnName);
        Assert.Equal("jedna", dal.QueryScalar("SELECT NAZEV FROM T WHERE ID={0}", new Parameters("id", 1)));

        // The adapter from GetAdapter must be able to write back inserts, updates and deletes as
        // well as read.
        DbDataAdapter adapter = dal.GetAdapter("SELECT * FROM T");
        DataTable data = new DataTable();
        adapter.Fill(data);
        data.Rows[0]["NAZEV"] = "prvni";
        data.Rows.Add(2, "dva");
        data.Rows.Add(3, "tri");
        adapter.Update(data);
        // Rows.Find needs a primary key on the filled table, so the adapter must load key
        // information; without it Find throws. After this Update, T holds 1 "prvni" and 2 "dva".
        data.Rows.Find(3).Delete();
        adapter.Update(data);
        using (DbDataReader reader = dal.GetReader("SELECT NAZEV FROM T ORDER BY ID"))
        {
          Assert.True(reader.Read());
          Assert.Equal("prvni", reader.GetString(0));
        }

        // GetAllTables returns one row per table, with the table name in a NAME column.
        Assert.Single(dal.GetAllTables().Select("NAME = 'T'"));
        Assert.Equal(0, dal.GetAllViews().Rows.Count);
        Assert.True(dal.HasTables(new[] { "T" }));
        Assert.False(dal.HasTable("NENI"));
        // GetSchema gives one row per column, so ID and NAZEV make 2.
        Assert.Equal(2, dal.GetSchema("T").Rows.Count);
        Assert.Equal(2, dal.GetEmptyTable("T").Columns.Count);
        // With rows 1 and 2, Count is 2, the NAZEV match "dva" counts 1 and Max is 2. When the
        // filter ID > 5 matches nothing, Max returns -1.
        Assert.Equal(2, dal.Count("T"));
        Assert.Equal(1, dal.Count("T", "NAZEV", "dva"));
        Assert.Equal(2, dal.Max("T", "ID"));
        Assert.Equal(-1, dal.Max("T", "ID", "ID > 5"));

        // The clone works as a separate DAL and is disposed in finally. Its delete inside the
        // transaction sees 0 rows, and the rollback restores both.
        open = (DAL)dal.Clone();
        DbTransaction tx = open.BeginTransaction();
        open.QueryNoResult("DELETE FROM T", tx);
        Assert.Equal(0, Convert.ToInt32(open.QueryScalar("SELECT COUNT(*) FROM T", tx)));
        tx.Rollback();
        Assert.Equal(2, open.Count("T"));

        dest = ArzDb.Create(path2, false);
        // T2 has a BIGINT key and an extra JINY column. CopyData still copies both int rows by
        // column name and returns the number copied.
        dest.QueryNoResult("CREATE TABLE T2 (ID BIGINT NOT NULL, NAZEV NVARCHAR(50), JINY NVARCHAR(10), CONSTRAINT PK_T2 PRIMARY KEY (ID))");
        Assert.Equal(2, DAL.CopyData(dal, "SELECT * FROM T", dest, "SELECT * FROM T2"));
        Assert.Equal("dva", dest.QueryScalar("SELECT NAZEV FROM T2 WHERE ID=2"));

        // The instance that closes its connection after each query keeps it open for a transaction.
        DbTransaction own = dal.BeginTransaction();
        dal.QueryNoResult("DELETE FROM T WHERE ID=1", own);
        own.Commit();
        // Only row 2 is left after the committed delete.
        Assert.Equal(1, dal.Count("T"));
      }
      finally
      {
        if (open != null) open.Dispose();
        ArzDb.Delete(dest, path2);
        ArzDb.Delete(dal, path);
      }
    }

    [Fact]
    public void SqlTableCreator_creates_a_table_from_a_datatable_and_copies_its_rows()
    {
      Licence.Lift();
      string path = ArzDb.TempPath("sdf");
      DAL dal = ArzDb.Create(path, false);
      try
      {
        DataTable source = new DataTable();
        source.Columns.Add("KOD", typeof(string)).MaxLength = 10;
        source.Columns.Add("POCET", typeof(int));
        source.Columns.Add("KDY", typeof(DateTime));
        source.PrimaryKey = new[] { source.Columns[0] };
        source.Rows.Add("A", 3, new DateTime(2020, 5, 1));
        source.Rows.Add("B", 4, new DateTime(2021, 6, 2));
        // AcceptChanges marks the rows Unchanged before the first copy.
        source.AcceptChanges();

        SQLTableCreator creator = new SQLTableCreator(dal);
        creator.Create("VYSLEDEK", source);
        dal.QueryNoResult("INSERT INTO VYSLEDEK (KOD, POCET) VALUES ('X', 1)");
        // Copy replaces what the target holds: the row X inserted just before is gone, leaving
        // only A and B.
        creator.Copy("VYSLEDEK", source);

        DataTable copy = dal.Query("SELECT * FROM VYSLEDEK ORDER BY KOD");
        Assert.Equal(2, copy.Rows.Count);
        Assert.Equal("KOD", copy.PrimaryKey[0].ColumnName);
        Assert.Equal(4, copy.Rows[1]["POCET"]);
        Assert.Equal(new DateTime(2020, 5, 1), copy.Rows[0]["KDY"]);

        // Rows still added or modified in the source table are copied as they are now.
        source.AcceptChanges();
        source.Rows[1]["POCET"] = 5;
        source.Rows.Add("C", 6, new DateTime(2022, 7, 3));
        creator.Copy("VYSLEDEK", source);
        copy = dal.Query("SELECT * FROM VYSLEDEK ORDER BY KOD");
        Assert.Equal(3, copy.Rows.Count);
        // Three rows, A, B with its new 5, and C, show that the target was replaced again rather
        // than added to.
        Assert.Equal(5, copy.Rows[1]["POCET"]);
      }
      finally
      {
        ArzDb.Delete(dal, path);
      }
    }

    [Fact]
    public void Export_writes_a_sheet_per_table_to_xls_and_xlsx()
    {
      Licence.Lift();
      string xls = ArzDb.TempPath("xls"), xlsx = ArzDb.TempPath("xlsx");
      DataTable stromy = new DataTable();
      stromy.Columns.Add("CISLO", typeof(int));
      stromy.Columns.Add("VYSKA", typeof(double));
      stromy.Columns.Add("SUCHY", typeof(bool));
      stromy.Columns.Add("DRUH", typeof(string));
      stromy.Rows.Add(1, 12.5, true, "Lípa");
      // The DBNull in VYSKA checks that empty cells do not break the export.
      stromy.Rows.Add(2, DBNull.Value, false, "Dub");
      DataTable velka = new DataTable();
      velka.Columns.Add("N", typeof(int));
      // An xls sheet holds 65536 rows. With the header, values 0 to 65534 fill rows 1 to 65535 of
      // "Velka", so value 65535 spills to row 1 of "Velka2", which gets its own header row.
      for (int i = 0; i < 65536; i++)
        velka.Rows.Add(i);
      List<int> progress = new List<int>();
      try
      {
        // The third argument maps column names to header captions, so CISLO is written as "Číslo".
        // The callback gets progress values whose last one must be 100.
        Export.ToXLS(xls, new Dictionary<string, DataTable> { { "Stromy", stromy }, { "Velka", velka } },
          new Dictionary<string, string> { { "CISLO", "Číslo" } }, (state, o) => progress.Add(state));
        using (FileStream fs = File.OpenRead(xls))
        {
          HSSFWorkbook book = new HSSFWorkbook(fs);
          ISheet sheet = book.GetSheet("Stromy");
          Assert.Equal("Číslo", sheet.GetRow(0).GetCell(0).StringCellValue);
          // Doubles are written as numeric cells and bools as boolean cells, not as text.
          Assert.Equal(CellType.Numeric, sheet.GetRow(1).GetCell(1).CellType);
          Assert.Equal(12.5, sheet.GetRow(1).GetCell(1).NumericCellValue);
          Assert.True(sheet.GetRow(1).GetCell(2).BooleanCellValue);
          Assert.Equal("Dub", sheet.GetRow(2).GetCell(3).StringCellValue);
          Assert.Equal(65535, book.GetSheet("Velka").LastRowNum);
          Assert.Equal(65535.0, book.GetSheet("Velka2").GetRow(1).GetCell(0).NumericCellValue);
          Assert.Equal("N", book.GetSheet("Velka2").GetRow(0).GetCell(0).StringCellValue);
        }
        Assert.Equal(100, progress[progress.Count - 1]);

        // ToXLSX writes one table to a sheet named "Data" with the raw column names as headers.
        // EPPlus cells are 1-based.
        Export.ToXLSX(xlsx, stromy);
        using (ExcelPackage package = new ExcelPackage(new FileInfo(xlsx)))
        {
          ExcelWorksheet sheet = package.Workbook.Worksheets["Data"];
          Assert.Equal("CISLO", sheet.Cells[1, 1].Value);
          Assert.Equal(12.5, sheet.Cells[2, 2].Value);
          Assert.Equal("Dub", sheet.Cells[3, 4].Value);
        }
      }
      finally
      {
        File.Delete(xls);
        File.Delete(xlsx);
      }
    }
  }
}

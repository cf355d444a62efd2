using System;
using System.IO;

namespace Enterprise.Tests.Common
{
  /// <summary>
  /// A fresh .sdf with the program's schema in a new temp folder, made the way ConverterLib makes
  /// a new database (Converter.ToSDF of a TABLES document, which also writes the version row).
  /// </summary>
  public static class TestDb
  {
    /// <param name="tablesXml">optional rows as ToXML writes them: &lt;TABLES&gt;&lt;T_STROM&gt;&lt;ROW ID="1" .../&gt;...</param>
    /// <returns>path of the new .sdf</returns>
    public static string Create(string tablesXml = null)
    {
      string dir = Path.Combine(Path.GetTempPath(), "Enterprise.Tests", Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      string xml = Path.Combine(dir, "seed.xml");
      File.WriteAllText(xml, tablesXml ?? "<TABLES/>");
      string sdf = Path.Combine(dir, "test.sdf");
      global::ConverterLib.Converter.ToSDF(xml, sdf);
      return sdf;
    }

    public static string ConnectionString(string path)
    {
      return "Data Source=" + path;
    }
  }
}

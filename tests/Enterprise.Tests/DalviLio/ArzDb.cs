using System;
using System.Collections.Generic;
using System.IO;
using dalviLio.Data;

namespace Enterprise.Tests.DalviLio
{
  /// <summary>A fresh SQL CE file (the SQLite replacement); with arz, the ARZ_* tables from the script that ships with dalviLio.</summary>
  static class ArzDb
  {
    public static string TempPath(string extension)
    {
      return Path.Combine(Path.GetTempPath(), "dalvilio-" + Guid.NewGuid().ToString("N") + "." + extension);
    }

    public static DAL Create(string path, bool arz)
    {
      DAL dal = DAL.CreateMSSQLCeDB(path);
      if (arz)
        foreach (string sql in Statements())
          dal.QueryNoResult(sql);
      return dal;
    }

    /// <summary>The statements of the ARZ_* script that ships with dalviLio, its comment lines left out.</summary>
    public static IEnumerable<string> Statements()
    {
      string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "ARZ.sql"));
      foreach (string command in script.Split(';'))
      {
        string sql = string.Join("\n", Array.FindAll(command.Split('\n'), l => !l.TrimStart().StartsWith("--"))).Trim();
        if (sql.Length > 0)
          yield return sql;
      }
    }

    public static void Delete(DAL dal, string path)
    {
      if (dal != null)
        dal.Dispose();
      if (File.Exists(path))
        File.Delete(path);
    }
  }
}

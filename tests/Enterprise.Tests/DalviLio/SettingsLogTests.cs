/*
 * Tests the Settings store, the Log file and two extension methods. Settings instances on the same
 * file name and directory share data only through that file. Each change is written at once, so a
 * new instance reads what earlier ones left. Log is checked for line count, exception text and
 * trimming when it is reopened with a limit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using dalviLio.General;
using Enterprise.Tests.Common;
using Xunit;

namespace Enterprise.Tests.DalviLio
{
  public class SettingsLogTests
  {
    [Fact]
    public void Settings_are_kept_in_a_file_and_the_log_trims_to_its_limit()
    {
      Licence.Lift();
      string dir = ArzDb.TempPath("dir");
      Directory.CreateDirectory(dir);
      try
      {
        Settings settings = new Settings("nastaveni.xml", dir);
        settings.SetValue("pocet", 5);
        settings.SetValue("adresar", "/tmp/export");
        settings.SetValue("prazdne", "");

        Settings reloaded = new Settings("nastaveni.xml", dir);
        // The boxed int 5 survives the round trip through the file as an int.
        Assert.Equal(5, reloaded.GetValue("pocet"));
        Assert.Equal("/tmp/export", reloaded.GetValue("adresar", "jinak"));
        Assert.Equal("jinak", reloaded.GetValue("neni", "jinak"));
        // "" counts as an empty value and 5 does not.
        Assert.True(reloaded.HasEmptyValue("prazdne") && !reloaded.HasEmptyValue("pocet"));
        Assert.True(reloaded.DeleteValue("pocet"));
        Assert.False(new Settings("nastaveni.xml", dir).HasValue("pocet"));
        reloaded.Clear();
        Assert.False(new Settings("nastaveni.xml", dir).HasValue("adresar"));

        string logPath = Path.Combine(dir, "log.txt");
        Log log = new Log(logPath);
        for (int i = 0; i < 10; i++)
          log.Write("radek " + i);
        log.Write("chyba", new InvalidOperationException("spatne"));
        // Ten lines plus one for the error. The exception message is joined to the text with ">>"
        // on the same line.
        Assert.Equal(11, File.ReadAllLines(logPath).Length);
        Assert.Contains("chyba>>spatne", File.ReadAllText(logPath));

        // Reopening with a limit of 4 trims the file at once. Of the 11 lines the last 3 remain,
        // so kept[0] ends "radek 8", kept[1] ends "radek 9" and kept[2] is the error line.
        new Log(logPath, 4);
        string[] kept = File.ReadAllLines(logPath);
        Assert.Equal(3, kept.Length);
        Assert.EndsWith("radek 9", kept[1]);
      }
      finally
      {
        Directory.Delete(dir, true);
      }
    }

    [Fact]
    public void A_missing_setting_is_refused()
    {
      Licence.Lift();
      string dir = ArzDb.TempPath("dir");
      Directory.CreateDirectory(dir);
      try
      {
        Settings settings = new Settings("nastaveni.xml", dir);
        InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => settings.GetValue("neni"));
        // The message names the missing key.
        Assert.Contains("neni", e.Message);
      }
      finally
      {
        Directory.Delete(dir, true);
      }
    }

    [Fact]
    public void A_value_that_cannot_be_stored_leaves_the_file_and_a_text_map_is_read_back()
    {
      Licence.Lift();
      string dir = ArzDb.TempPath("dir");
      Directory.CreateDirectory(dir);
      try
      {
        Settings settings = new Settings("nastaveni.xml", dir);
        settings.SetValue("pocet", 5);
        settings.SetValue("popisky", new Dictionary<string, string> { { "KOD", "Kód" } });
        // A font cannot be serialized. The earlier values must still load from the file
        // afterwards.
        Assert.Throws<SerializationException>(() => settings.SetValue("pismo", System.Drawing.SystemFonts.DefaultFont));

        Settings reloaded = new Settings("nastaveni.xml", dir);
        Assert.Equal(5, reloaded.GetValue("pocet"));
        // The map comes back as a Dictionary<string, string>.
        Assert.Equal("Kód", ((Dictionary<string, string>)reloaded.GetValue("popisky"))["KOD"]);
      }
      finally
      {
        Directory.Delete(dir, true);
      }
    }

    [Fact]
    public void Text_wraps_under_a_prefix_longer_than_the_line_and_nullable_types_are_told()
    {
      // With width 1, each line holds one character, and the "--" prefix goes before every
      // continuation line even though it is longer than the width.
      Assert.Equal("a" + Environment.NewLine + "--b", "ab".Wrap(1, "--"));
      Assert.True(typeof(int?).IsNullableType());
      // Reference types such as string count as nullable too, not only Nullable<T>.
      Assert.True(typeof(string).IsNullableType());
      Assert.False(typeof(int).IsNullableType());
    }
  }
}

using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Threading.Tasks;
using InstallCustomAction;
using Microsoft.Win32;
using Xunit;

namespace Enterprise.Tests.Installer
{
  public class CustomInstallerTests
  {
    const string AppPaths = @"Software\microsoft\windows\currentversion\app paths\ceappmgr.exe";
    static readonly string Registry = Path.Combine(Path.GetTempPath(), "enterprise-tests-registry-" + Guid.NewGuid().ToString("N"));

    static CustomInstallerTests()
    {
      // Mono keeps HKLM in a folder: this process gets its own.
      Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
    }

    static void Commit(string targetDir)
    {
      var installer = new CustomInstaller();
      installer.Context = new InstallContext();
      installer.Context.Parameters["targetdir"] = targetDir;
      var state = new Hashtable();
      installer.Install(state);
      installer.Commit(state);
    }

    static void SetKey(bool withValue)
    {
      Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(AppPaths, false);
      using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(AppPaths))
        if (withValue)
          key.SetValue("", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ceappmgr.exe"));
    }

    static string Log { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ceappmgr.log"); } }

    [Fact]
    public void Commit_StartsAppManagerWithTheIniFilesAndWaitsForIt()
    {
      SetKey(true);
      File.Delete(Log);
      var target = Path.Combine(Path.GetTempPath(), "Target Dir " + Guid.NewGuid().ToString("N"));

      Commit(target);

      // Written before the stand-in exits, so present only if Commit waited for it.
      var dir = Path.Combine(target, "iSiMobile");
      Assert.Equal(new[] { Path.Combine(dir, "NETCFv35.ini"), Path.Combine(dir, "SQL.ini"), Path.Combine(dir, "iSiMobile.ini") },
        File.ReadAllLines(Log));
    }

    [Fact]
    public void Commit_WithoutKey_ThrowsAndStartsNothing()
    {
      Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(AppPaths, false);
      File.Delete(Log);

      // Windows opens the download page and throws InstallException; Mono fails to open the address first.
      Assert.ThrowsAny<Exception>(() => Commit(Path.GetTempPath()));
      Assert.False(File.Exists(Log));
    }

    [Fact]
    public void Commit_WithAStaleAppManagerPath_Throws()
    {
      SetKey(false);
      using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(AppPaths))
        key.SetValue("", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "missing", "ceappmgr.exe"));

      // Commit runs beside the test, so a Commit that never returns fails the test instead of hanging the run.
      Task commit = Task.Run(() => Commit(Path.GetTempPath()));
      Assert.IsType<InstallException>(Assert.Throws<AggregateException>(() => commit.Wait(TimeSpan.FromSeconds(30))).InnerException);
    }

    [Fact]
    public void Commit_KeyWithoutValue_StartsNothing()
    {
      SetKey(false);
      File.Delete(Log);

      Commit(Path.GetTempPath());

      Assert.False(File.Exists(Log));
    }
  }
}

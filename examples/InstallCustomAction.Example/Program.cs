using System;
using System.Collections;
using System.Configuration.Install;

namespace InstallCustomAction.Example
{
  /// <summary>
  /// Does the setup host's part: the installation folder as Context parameter "targetdir",
  /// then Install and Commit of the custom action.
  /// </summary>
  static class Program
  {
    static int Main(string[] args)
    {
      if (args.Length != 1)
      {
        Console.Error.WriteLine("usage: InstallCustomAction.Example.exe <target folder>");
        return 1;
      }
      var installer = new CustomInstaller();
      installer.Context = new InstallContext();
      installer.Context.Parameters["targetdir"] = args[0];
      var state = new Hashtable();
      installer.Install(state);
      installer.Commit(state);
      Console.WriteLine("Commit done.");
      return 0;
    }
  }
}

// Stand-in for the device application manager (ceappmgr.exe) that the installer's commit
// action starts. It installs nothing: it writes down the arguments it was given, one a line,
// into ceappmgr.log beside itself, and exits.
using System;
using System.IO;

namespace ceappmgr
{
  static class Program
  {
    static void Main(string[] args)
    {
      File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ceappmgr.log"), args);
    }
  }
}

using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HarmonyLib;

namespace Enterprise.Tests.Common
{
  /// <summary>
  /// From Answer until End, common dialogs (file, print) are not shown: the answer gets the
  /// dialog (to fill in, e.g. the file chosen) and gives its result.
  /// </summary>
  public static class Dialogs
  {
    static readonly Harmony harmony = new Harmony("Enterprise.Tests.Common.Dialogs");
    static Func<CommonDialog, DialogResult> answer;

    public static void Answer(Func<CommonDialog, DialogResult> how)
    {
      if (answer == null)
        foreach (MethodInfo m in typeof(CommonDialog).GetMethods().Where(x => x.Name == "ShowDialog"))
          harmony.Patch(m, prefix: new HarmonyMethod(typeof(Dialogs).GetMethod("Show", BindingFlags.Static | BindingFlags.NonPublic)));
      answer = how;
    }

    /// <summary>A file dialog answers OK with this file chosen.</summary>
    public static void Choose(string file)
    {
      Answer(d => { ((FileDialog)d).FileName = file; return DialogResult.OK; });
    }

    public static void End()
    {
      harmony.UnpatchAll(harmony.Id);
      answer = null;
    }

    static bool Show(CommonDialog __instance, ref DialogResult __result)
    {
      __result = answer(__instance);
      return false;
    }
  }
}

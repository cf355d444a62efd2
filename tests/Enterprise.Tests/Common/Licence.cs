using System;
using System.Reflection;
using HarmonyLib;

namespace Enterprise.Tests.Common
{
  /// <summary>
  /// Tests begin behind dalviLio's licence check: one Harmony prefix skips
  /// dalviLio.Internal.Security.Test for this test process only.
  /// </summary>
  public static class Licence
  {
    static readonly Harmony harmony = new Harmony("Enterprise.Tests.Licence");
    static bool lifted;

    static MethodBase Check
    {
      get { return Type.GetType("dalviLio.Internal.Security, dalviLio", true).GetMethod("Test", BindingFlags.Static | BindingFlags.NonPublic); }
    }

    public static void Lift()
    {
      if (lifted) return;
      harmony.Patch(Check, prefix: new HarmonyMethod(typeof(Licence).GetMethod("Skip", BindingFlags.Static | BindingFlags.NonPublic)));
      lifted = true;
    }

    /// <summary>Puts the check back in force (the lift is applied again by the next Lift()).</summary>
    public static void Restore()
    {
      harmony.Unpatch(Check, HarmonyPatchType.Prefix, harmony.Id);
      lifted = false;
    }

    static bool Skip()
    {
      return false;
    }
  }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HarmonyLib;

namespace Enterprise.Tests.DalviLioGui
{
    /// <summary>
    /// Answers the message boxes of the library's windows while a test of this area runs
    /// (recording their texts) and pumps window messages until a condition holds.
    /// </summary>
    internal static class Ui
    {
        static readonly Harmony harmony = new Harmony("Enterprise.Tests.DalviLioGui.Ui");
        static bool patched;
        static bool active;
        static DialogResult answer;

        /// <summary>Texts of the message boxes shown since the last Reset.</summary>
        public static readonly List<string> Shown = new List<string>();

        /// <summary>From now on every message box is answered with the given result, until End.</summary>
        public static void Reset(DialogResult result)
        {
            if (!patched)
            {
                var prefix = new HarmonyMethod(typeof(Ui).GetMethod("Skip", BindingFlags.Static | BindingFlags.NonPublic));
                var postfix = new HarmonyMethod(typeof(Ui).GetMethod("Answer", BindingFlags.Static | BindingFlags.NonPublic));
                foreach (MethodInfo m in typeof(MessageBox).GetMethods(BindingFlags.Static | BindingFlags.Public).Where(x => x.Name == "Show"))
                    harmony.Patch(m, prefix: prefix, postfix: postfix);
                patched = true;
            }
            answer = result;
            active = true;
            lock (Shown) Shown.Clear();
        }

        /// <summary>Message boxes are left to other patches or shown again.</summary>
        public static void End()
        {
            active = false;
        }

        static bool Skip()
        {
            return !active;
        }

        static void Answer(object[] __args, ref DialogResult __result)
        {
            if (!active) return;
            lock (Shown) Shown.Add(__args.OfType<string>().FirstOrDefault());
            __result = answer;
        }

        /// <summary>Processes window messages until the condition holds (or 20 s pass).</summary>
        public static bool PumpUntil(Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.Elapsed.TotalSeconds > 20) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dapfor.Net.Ui;
using HarmonyLib;

namespace Enterprise.Tests.Common
{
    /// <summary>
    /// Drives the windows of the program and the library in tests: from the first Reset on,
    /// answers message boxes (recording their texts); acts on a modal window once it is open,
    /// pumps messages until a condition holds.
    /// </summary>
    internal static class Ui
    {
        static readonly Harmony harmony = new Harmony("Enterprise.Tests.Common.Ui");
        static bool patched;

        /// <summary>Answer given to every message box.</summary>
        public static DialogResult Answer = DialogResult.Yes;
        /// <summary>Texts of the message boxes shown since the last Reset.</summary>
        public static readonly List<string> Shown = new List<string>();

        public static void Reset(DialogResult answer = DialogResult.Yes)
        {
            if (!patched)
            {
                var prefix = new HarmonyMethod(typeof(Ui).GetMethod("ShowPrefix", BindingFlags.Static | BindingFlags.NonPublic));
                foreach (MethodInfo m in typeof(MessageBox).GetMethods(BindingFlags.Static | BindingFlags.Public).Where(x => x.Name == "Show"))
                    harmony.Patch(m, prefix: prefix);
                patched = true;
            }
            Answer = answer;
            lock (Shown) Shown.Clear();
        }

        static bool ShowPrefix(object[] __args, ref DialogResult __result)
        {
            string text = __args.OfType<string>().FirstOrDefault();
            lock (Shown) Shown.Add(text);
            __result = Answer;
            return false;
        }

        /// <summary>Runs the action on the first open form of type T (once ready) while a modal loop runs.</summary>
        public static void OnModal<T>(Action<T> action, Func<T, bool> ready = null) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null || (ready != null && !ready(form))) return;
                timer.Stop();
                timer.Dispose();
                action(form);
            };
            timer.Start();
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

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>A menu item of the form, by name, at any depth.</summary>
        public static ToolStripMenuItem MenuItem(Control form, string name)
        {
            return Strips(form).SelectMany(m => Items(m.Items)).OfType<ToolStripMenuItem>().First(i => i.Name == name);
        }

        static IEnumerable<ToolStrip> Strips(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => x is ToolStrip ? new[] { (ToolStrip)x } : Strips(x));
        }

        static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem i in items)
            {
                yield return i;
                var d = i as ToolStripDropDownItem;
                if (d != null) foreach (ToolStripItem j in Items(d.DropDownItems)) yield return j;
            }
        }

        /// <summary>A text of the program's resources, formatted.</summary>
        public static string Text(string name, params object[] args)
        {
            var rm = new System.Resources.ResourceManager("dorneTix.Properties.Resources", typeof(dorneTix.Program).Assembly);
            return string.Format(rm.GetString(name), args);
        }

        static Grid dropTarget;
        static bool dragPatched;

        /// <summary>
        /// Drags all rows of the source grid with the mouse and drops them on the target grid: the
        /// system drag loop is replaced by delivering the dragged data to the target.
        /// </summary>
        public static void Drag(Grid source, Grid target)
        {
            if (!dragPatched)
                harmony.Patch(typeof(Control).GetMethod("DoDragDrop", new[] { typeof(object), typeof(DragDropEffects) }),
                    prefix: new HarmonyMethod(typeof(Ui).GetMethod("DoDragDropPrefix", BindingFlags.Static | BindingFlags.NonPublic)));
            dragPatched = true;
            dropTarget = target;
            foreach (Row r in source.Rows) r.Selected = true;
            int y = Enumerable.Range(0, source.Height).First(i => source.HitTests.RowTest(new System.Drawing.Point(10, i)) != null);
            Invoke(source, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, y, 0));
            Invoke(source, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 40, y + 40, 0));
            Assert(dropTarget == null, "no drag started");
        }

        static void Assert(bool ok, string what)
        {
            if (!ok) throw new InvalidOperationException(what);
        }

        static void Invoke(Control c, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        static bool DoDragDropPrefix(object data, ref DragDropEffects __result)
        {
            Grid t = dropTarget;
            if (t == null) return true;
            dropTarget = null;
            System.Drawing.Point p = t.PointToScreen(new System.Drawing.Point(10, t.Height - 5));
            var e = new DragEventArgs(data as IDataObject, 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.None);
            Invoke(t, "OnDragOver", e);
            Invoke(t, "OnDragDrop", e);
            __result = e.Effect;
            return false;
        }

        /// <summary>
        /// Runs the action with Application.StartupPath giving the test's folder: the program's
        /// data files (reports, glossary) are copied there, beside dorneTix.exe.
        /// </summary>
        public static void BesideTheProgram(Action action)
        {
            MethodInfo getter = typeof(Application).GetProperty("StartupPath").GetGetMethod();
            harmony.Patch(getter, prefix: new HarmonyMethod(typeof(Ui).GetMethod("StartupPath", BindingFlags.Static | BindingFlags.NonPublic)));
            try { action(); }
            finally { harmony.Unpatch(getter, HarmonyPatchType.Prefix, harmony.Id); }
        }

        static bool StartupPath(ref string __result)
        {
            __result = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            return false;
        }

        /// <summary>A toolbar button of the form, by name.</summary>
        public static ToolStripItem Button(Control form, string toolStrip, string name)
        {
            return Find<ToolStrip>(form, toolStrip).Items[name];
        }
    }
}

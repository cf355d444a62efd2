// Stand-in for FastReport's EnvironmentSettings: designer and preview settings and the designer's
// open/save events. As in the settings of a report environment, they are shared by all reports of
// the process, whichever instance they are set on (kept in FastReport.Utils.Config).
using System;
using FastReport.Design;
using FastReport.Preview;
using FastReport.Utils;

namespace FastReport
{
    public class EnvironmentSettings
    {
        public event OpenSaveReportEventHandler CustomSaveReport
        {
            add { Config.CustomSaveReport += value; }
            remove { Config.CustomSaveReport -= value; }
        }

        public event OpenSaveDialogEventHandler CustomSaveDialog
        {
            add { Config.CustomSaveDialog += value; }
            remove { Config.CustomSaveDialog -= value; }
        }

        public event OpenSaveDialogEventHandler CustomOpenDialog
        {
            add { Config.CustomOpenDialog += value; }
            remove { Config.CustomOpenDialog -= value; }
        }

        public DesignerSettings DesignerSettings
        {
            get { return Config.DesignerSettings; }
        }

        public PreviewSettings PreviewSettings
        {
            get { return Config.PreviewSettings; }
        }

        /// <summary>Raises CustomSaveDialog; false when nobody handles it.</summary>
        internal static bool RaiseSaveDialog(object sender, OpenSaveDialogEventArgs e)
        {
            OpenSaveDialogEventHandler h = Config.CustomSaveDialog;
            if (h == null)
                return false;
            h(sender, e);
            return true;
        }

        internal static bool RaiseOpenDialog(object sender, OpenSaveDialogEventArgs e)
        {
            OpenSaveDialogEventHandler h = Config.CustomOpenDialog;
            if (h == null)
                return false;
            h(sender, e);
            return true;
        }

        internal static bool RaiseSaveReport(object sender, OpenSaveReportEventArgs e)
        {
            OpenSaveReportEventHandler h = Config.CustomSaveReport;
            if (h == null)
                return false;
            h(sender, e);
            return true;
        }
    }
}

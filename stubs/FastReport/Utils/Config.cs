// Stand-in for FastReport's process-wide configuration: the shared environment settings.
using FastReport.Design;
using FastReport.Preview;

namespace FastReport.Utils
{
    public static class Config
    {
        internal static OpenSaveReportEventHandler CustomSaveReport;
        internal static OpenSaveDialogEventHandler CustomSaveDialog;
        internal static OpenSaveDialogEventHandler CustomOpenDialog;
        internal static readonly DesignerSettings DesignerSettings = new DesignerSettings();
        internal static readonly PreviewSettings PreviewSettings = new PreviewSettings();
    }
}

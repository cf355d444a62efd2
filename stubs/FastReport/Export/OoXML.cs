// Stand-in for FastReport's Office Open XML export namespace (FastReport.Export.OoXML): it is
// imported by the callers, nothing of it is used.
namespace FastReport.Export.OoXML
{
    internal static class Namespace
    {
    }
}

/*
 * Static, writable strings that give a base location, initially empty, and a fixed folder name for
 * diagnostics-view image files.
 */
namespace Honeywell.WirelessTool.WirelessInterfaces
{
    //Bitmaps for Diagnostics View
    public static class DiagnosticsViewImagesLocation
    {
        public static string strLocationOfFiles = string.Empty;
        public static string strFolderNameForFiles = "GeneratedImagesTempStorage";
    }
}

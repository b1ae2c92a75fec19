using ToolFramework;

namespace Honeywell.WirelessTool.DiagnosticView.Common
{
    /// <summary>
    /// Log categories of the diagnostic view, as the exception types WirelessPlugin.Log takes.
    /// </summary>
    public static class CommonDefines
    {
        public static class WIRELESS_DIAGNOSTIC_VIEW
        {
            public static class TCTYPE
            {
                public const enmExceptionType T_SYSTEM_DEBUG = enmExceptionType.Debug;
            }
        }
    }
}

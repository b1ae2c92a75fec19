#region Import region


#endregion

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Constants for the network topology for a new entity types
    /// </summary>
      internal static class DiagnosticViewEntityTypeCode
      {
          /// <summary>
          /// Kept as int constants rather than as members of the entity type-code enum.
          /// </summary>
          internal const int DownloadedNodesList = 39;
          internal const int DownloadedNodes = 40;
      }
}

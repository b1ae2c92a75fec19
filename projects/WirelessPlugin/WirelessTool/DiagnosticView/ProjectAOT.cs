namespace ToolFramework
{
    /// <summary>
    /// Entity type codes of the project objects the diagnostic view creates (DiagnosticsGlobal):
    /// the downloaded-nodes list and its node entries have the codes the pre-commissioning view
    /// gives them (PreComEntityTypeCode.DownloadedNodesList 39, DownloadedNodes 40); the
    /// modification records take the next code.
    /// </summary>
    public enum ProjectAOT
    {
        DOWNLOADEDNODESLIST = 39,
        SENDNODESLIST = 40,
        MODIFICATIONRECORDS = 58
    }
}

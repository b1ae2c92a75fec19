namespace ToolFramework
{
    /// <summary>
    /// One report definition file from the configuration: its path and type.
    /// </summary>
    public struct RDLFiles
    {
        public string strFilePath;
        public string strFileType;
    }
}

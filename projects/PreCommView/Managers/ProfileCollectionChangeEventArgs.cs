namespace Honeywell.WirelessTool.PreCommView.Managers
{
    /// <summary>
    /// Profile CollectionChange event handler
    /// </summary>
    public delegate void ProfileCollectionChangeEventHandler(object sender, ProfileCollectionChangeEventArgs e);

    /// <summary>
    /// Profile Status enum
    /// </summary>
    public enum ProfileStatus
    {
        /// <summary>
        /// Added profile
        /// </summary>
        Added,

        /// <summary>
        /// Removed profile
        /// </summary>
        Removed,

        /// <summary>
        /// unknown
        /// </summary>
        Unknown,
    }
}

namespace ToolFramework
{
    /// <summary>
    /// Answer of IRuleMgr.CanAddTypeCode: whether one more child of a type may be added.
    /// </summary>
    public struct MaxChild
    {
        public bool CanAdd;
    }
}

namespace ToolFramework
{
    /// <summary>
    /// Event codes the memory manager tells paste operations by: the Paste menu event (as
    /// ToolEventMgr numbers it) and the entity-level "entity pasted" framework event.
    /// </summary>
    public enum Events
    {
        EntityPasted = 10,
        Paste = 186
    }
}

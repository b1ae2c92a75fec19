namespace ToolFramework
{
    /// <summary>
    /// Origin of a TDL, entity, property collection or event: the framework's own, or the plug-in's. The menu and toolbar managers spell the framework TDL FRAMEWORK and the plug-in TDL TDL/Standard; the entity's plug-in collection is Custom.
    /// </summary>
    public enum enmType
    {
        Framework,
        Plugin,
        ToolMenu,
        ItemLeaf,
        Mnuitem,
        FRAMEWORK = Framework,
        TDL = Plugin,
        Standard = Plugin,
        Custom = Plugin
    }
}

namespace ToolFramework
{
    /// <summary>
    /// Event codes the editor puts on the framework events it raises and on its undo entries: the
    /// menu codes of add child, cut and delete, and each one's "completed" code right after it
    /// (as with undo 208/209 and redo 191/192).
    /// </summary>
    internal enum FrameworkEventCode
    {
        ADDCHILD = Constants.MENU_CODE_ADDCHILD,
        ADDCHILD_COMPLETED = Constants.MENU_CODE_ADDCHILD + 1,
        CUT_COMPLETED = Constants.MENU_CODE_CUT + 1,
        DELETE_COMPLETED = Constants.MENU_CODE_DELETE + 1
    }

    /// <summary>
    /// Menu codes the editor handles from the framework's menus.
    /// </summary>
    internal enum enmMenuType
    {
        UNDO = Constants.MENU_CODE_UNDO,
        REDO = Constants.MENU_CODE_REDO
    }

    /// <summary>
    /// The DataType attribute of an entity's EntityImage property: ImageType keeps the picture's
    /// bytes in the entity, customReference keeps a reference (a path) to it.
    /// </summary>
    internal enum enmDataTypes
    {
        ImageType,
        customReference
    }
}

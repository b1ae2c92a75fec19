namespace ToolFramework
{
    /// <summary>
    /// Memory manager for the clipboard, undo and redo stacks, and the event and select contexts.
    /// </summary>
    public interface IMemoryMgr : IMgr, ILocalizable, IHandler
    {
        #region Methods

        /// <summary>
        /// For Cut and Copy Operations
        /// </summary>
        /// <param name="objData"></param>
        /// <returns></returns>
        bool SetClipBoardData(ClipBoardData objData);

        /// <summary>
        /// For Paste Operation
        /// </summary>
        /// <returns></returns>
        ClipBoardData GetClipBoardData();

        /// <summary>
        /// To Connect with Tool infrastructure.
        /// </summary>
        /// <param name="objIToolInfrastructure"></param>
        void Connect(IToolInfrastructure objIToolInfrastructure);

        /// <summary>
        /// During Undo Operation, it automatically sets the current event context to top of the event stack.
        /// SelectContext is then reset to the poped event context!.
        /// </summary>
        /// <param name="strViewName"></param>
        /// <param name="strWindowName"></param>
        /// <returns></returns>
        EntityEventArgs PopUndoFromStack(string strViewName, string strWindowName);

        /// <summary>
        /// Undo and redo stacks are addressed by view and window name.
        /// </summary>
        EntityEventArgs PopRedoFromStack(string strViewName, string strWindowName);

        /// <summary>
        /// clearRedo empties the redo stack when a new action is pushed.
        /// </summary>
        bool PushToUndoStack(EntityEventArgs objData, bool clearRedo = false);

        /// <summary>
        /// Pushes an entry onto the redo stack.
        /// </summary>
        bool PushToRedoStack(EntityEventArgs objData);

        /// <summary>
        /// This is a setter for EntityEventArgs object which is used to initiate code for 
        /// hightlighting purpse.
        /// </summary>
        /// <param name="EntityEventArgs"></param>
        /// <returns></returns>
        bool SetSelectContext(EntityEventArgs e);

        /// <summary>
        /// Event context is the current entry in the undo flow.
        /// </summary>
        EntityEventArgs GetEventContext();

        /// <summary>
        /// Sets the event context.
        /// </summary>
        bool SetEventContext(EntityEventArgs e);

        /// <summary>
        /// Select context is the entry used for highlighting.
        /// </summary>
        EntityEventArgs GetSelectContext();

        /// <summary>
        /// Clears the stored memory.
        /// </summary>
        void ClearMemory();

        /// <summary>
        /// To check whether data is present in clipboard.
        /// </summary>
        /// <returns></returns>
        bool IsAnyClipDataPresent();

        /// <summary>
        /// Empties the clipboard.
        /// </summary>
        bool ClearClipBoard();

        /// <summary>
        /// Tells whether clipboard data has the given parent type code.
        /// </summary>
        bool IsClipDataPresentWhoseParentTypeCode(string strParentTypeCode);

        /// <summary>
        /// Resets the select context.
        /// </summary>
        bool ResetSelectContext();

        /// <summary>
        /// Checks are per view and window name, like the stacks.
        /// </summary>
        bool CanRedo(string strViewName, string strWindowName);

        /// <summary>
        /// Tells whether an undo is possible for the view and window.
        /// </summary>
        bool CanUndo(string strViewName, string strWindowName);

        #endregion
    }
}

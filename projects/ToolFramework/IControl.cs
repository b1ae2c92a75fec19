namespace ToolFramework
{
    /// <summary>
    /// All control interface should expose members for Show, Enable, Hide, Disable, ShowItem, HideItem, EnableItem, DisableItem, IsExist, DeleteItem
    /// </summary>
    public interface IControl
    {
        #region Methods
        
        /// <summary>
        /// Each member returns true when the action succeeds.
        /// </summary>
        bool Show();

        /// <summary>
        /// Hides the whole control.
        /// </summary>
        bool Hide();

        /// <summary>
        /// Item members act on a single named entry.
        /// </summary>
        bool ShowItem(string strItemName);

        /// <summary>
        /// Hides one named item.
        /// </summary>
        bool HideItem(string strItemName);

        /// <summary>
        /// Enables the whole control.
        /// </summary>
        bool Enable();

        /// <summary>
        /// Disables the whole control.
        /// </summary>
        bool Disable();

        /// <summary>
        /// Items can be addressed by name or by integer code.
        /// </summary>
        bool EnableItem(string strItemName);
        
        /// <summary>
        /// Code-based form of EnableItem.
        /// </summary>
        bool EnableItem(int iItemCode);

        /// <summary>
        /// Disables one item by name.
        /// </summary>
        bool DisableItem(string strItemName);
        
        /// <summary>
        /// Code-based form of DisableItem.
        /// </summary>
        bool DisableItem(int iItemCode);

        /// <summary>
        /// Removes one named item.
        /// </summary>
        bool DeleteItem(string strItemName);

        /// <summary>
        /// Tells whether an item with this name exists.
        /// </summary>
        bool IsExist(string strItemName);
        #endregion
    }
}

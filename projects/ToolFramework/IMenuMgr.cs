namespace ToolFramework
{
    using System.Collections;
    using System.Drawing;

    /// <summary>
    /// Menu manager; items are found by name or by integer code.
    /// </summary>
    public interface IMenuMgr : IMgr, ILocalizable, IHandler, IControl
    {
        #region Methods

        /// <summary>
        /// Raised so that menu items can be enabled or disabled.
        /// </summary>
        event PropertyValueChangedDelegate eventMenuEnabler;

        /// <summary>
        /// Links the manager to the tool infrastructure.
        /// </summary>
        void Connect(IToolInfrastructure objIToolInfrastructure);

        /// <summary>
        /// nPosition sets the place of the new item under its parent.
        /// </summary>
        bool AddMenuItem(string strParentItemName, string strItemName, int intItemCode, string strShortcutKey, string strControlKey, string strImageName, bool blnEnabled, int nPosition);

        /// <summary>
        /// Overload that takes the item details as one object.
        /// </summary>
        bool AddMenuItem(string strParentItemName, MenuDetails objMenuDetails, string strShortcutKey, bool bEnabled, int nPosition);

        /// <summary>
        /// Bulk forms take arrays of names or codes.
        /// </summary>
        bool EnableMenuItems(string[] strItemNames);

        /// <summary>
        /// Enables items by code.
        /// </summary>
        bool EnableMenuItems(int[] iItemCodes);

        /// <summary>
        /// Disables items by name.
        /// </summary>
        bool DisableMenuItems(string[] strItemNames);

        /// <summary>
        /// Disables items by code.
        /// </summary>
        bool DisableMenuItems(int[] iItemCodes);

        /// <summary>
        /// Shows items by name.
        /// </summary>
        bool ShowMenuItems(string[] strItemNames);

        /// <summary>
        /// Hides items by name.
        /// </summary>
        bool HideMenuItems(string[] strItemNames);

        /// <summary>
        /// This method hides all the menus in the tool's menu strip except the "file" - "Exit" menu
        /// </summary>
        /// <returns></returns>
        bool HideAllMenuItems();

        /// <summary>
        /// Shows all menu items.
        /// </summary>
        bool ShowAllMenuItems();

        /// <summary>
        /// Item found by code.
        /// </summary>
        CustomMenuItem FindMenuItemByCode(int MenuCode);

        /// <summary>
        /// Overloads that take a menu item search under it.
        /// </summary>
        CustomMenuItem FindMenuItemByName(CustomMenuItem menuItem, string strMenuName);

        /// <summary>
        /// Item found by name.
        /// </summary>
        CustomMenuItem FindMenuItemByName(string strMenuName);

        /// <summary>
        /// Parent menu of the named item.
        /// </summary>
        CustomMenuItem FindParentMenuByName(string strMenuName);

        /// <summary>
        /// Menus whose named property has the given state.
        /// </summary>
        Hashtable GetMenusWithProperty(string strPropertyName, bool bState);
        
        /// <summary>
        /// Checks or clears the check mark of the item.
        /// </summary>
        bool UpdateMenuItemCheck(string strMenuItem, bool bCheck);
        
        /// <summary>
        /// Renames a menu item.
        /// </summary>
        bool UpdateMenuItemName(string strOldName, string strNewName);

        /// <summary>
        /// This method hides the 'parent menus' (eg: file, edit, insert, Tools, Help), if there is no visible child menus under that parent
        /// </summary>
        void HideParentMenuIfNoChildMenu();

        /// <summary>
        /// This function updates the ArrayList with the tool functionalities currently present in the Tool Menu
        /// </summary>
        /// <param name="objList"></param>
        /// <returns></returns>
        bool FindToolFunctionalities(ref ArrayList objList);

        /// <summary>
        /// if the Parent menu is absent, it returns null
        /// </summary>
        /// <param name="strMenuText"></param>
        /// <returns></returns>
        CustomMenuItem FindParentMenuPresence(string strMenuText);

        /// <summary>
        /// Sets the entity context for the menus.
        /// </summary>
        void SetContext(Entity objEntity);

        /// <summary>
        /// Image found by code under the item.
        /// </summary>
        Image FindMenuImage(CustomMenuItem menuItem, int nMenuCode);

        /// <summary>
        /// Image found by name under the item.
        /// </summary>
        Image FindMenuImage(CustomMenuItem menuItem, string strMenuName);

        /// <summary>
        /// Code search under the given item.
        /// </summary>
        CustomMenuItem FindMenuItemByCode(CustomMenuItem menuItem, int MenuCode);

        /// <summary>
        /// Back color of the menus.
        /// </summary>
        System.Drawing.Color BackColor { get; set; }

        /// <summary>
        /// Background image of the menus.
        /// </summary>
        System.Drawing.Image BackGroundImage { get; set; }

        #endregion 
    }
}

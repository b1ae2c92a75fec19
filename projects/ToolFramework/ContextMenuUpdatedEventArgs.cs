using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace ToolFramework
{
    /// <summary>
    /// Event argument class to allow users of ContextMenuUpdated ToolFramework event/>
    /// to change the ContextMenu contents as required.
    /// The clients can update the ContextMenuItems and return.
    /// 
    /// Context menu contents could be created by the clients themselves or
    /// could return the same instance received in IToolFramework.ContextMenuUpdated event.
    /// </summary>
    public sealed class ContextMenuUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// View name and selection are fixed once raised; handlers may replace ContextMenuItems or
        /// set Cancel.
        /// </summary>
        public ContextMenuUpdatedEventArgs(
            IView currentView,
            string viewName,
            EntityCollection selectedEntityList,
            IEnumerable<MenuItem> contextMenuItems)
        {
            CurrentView = currentView;
            ViewName = viewName;
            SelectedEntityList = selectedEntityList;
            ContextMenuItems = contextMenuItems;
        }

        /// <summary>
        /// Currently displayed Tool View (could be of type IGridView or ITreeView)
        /// </summary>
        public IView CurrentView { get; private set; }

        /// <summary>
        /// Name of the currently displayed tool's view
        /// </summary>
        public string ViewName { get; private set; }

        /// <summary>
        /// Entities currently selected within the view, will be null if there are no selections
        /// </summary>
        public EntityCollection SelectedEntityList { get; private set; }

        /// <summary>
        /// Collection of MenuItems to be used as the context menu.
        /// Additional menu items could be added by the client, to allow menu item
        /// customization from the client.
        /// </summary>
        public IEnumerable<MenuItem> ContextMenuItems { get; set; }

        /// <summary>
        /// Cancel context menu popup
        /// </summary>
        public bool Cancel { get; set; }
    }
}

/*
 * Exposes the planning editor's toolbar to the plug-in through IToolBar. Each member fetches the
 * toolbar control afresh from the stored editor handler on every access, so the adapter caches no
 * toolbar state.
 */
using System.Windows;
using System.Windows.Controls;
using PlanningEditor;

namespace ToolFramework
{
    /// <summary>
    /// The plug-in's view of the editor's toolbar: shown or hidden, and its tray and toolbar so
    /// it can add or hide buttons.
    /// </summary>
    internal class ToolbarAdapter : IToolBar
    {
        private IPlanningEditor planningEditorHandler;

        public ToolbarAdapter(IPlanningEditor planningEditorHandler)
        {
            this.planningEditorHandler = planningEditorHandler;
        }

        public bool IsVisible
        {
            get { return this.planningEditorHandler.GetToolBarControl().Visibility == Visibility.Visible; }
            // Showing goes through the control's Show method, while hiding sets Collapsed
            // directly; the getter reads false for Hidden as well as for Collapsed.
            set
            {
                if (value)
                {
                    this.planningEditorHandler.GetToolBarControl().Show();
                }
                else
                {
                    this.planningEditorHandler.GetToolBarControl().Visibility = Visibility.Collapsed;
                }
            }
        }

        public ToolBarTray PlanToolBarTray
        {
            get { return this.planningEditorHandler.GetToolBarControl().MainToolBarTray; }
        }

        public ToolBar DefaultToolBar
        {
            get { return this.planningEditorHandler.GetToolBarControl().DefaultToolBar; }
        }
    }
}

/*
 * Passes the plug-in's status bar requests to the control returned by the editor handler, fetching
 * it again on every call and keeping no state of its own.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using PlanningEditor;

namespace ToolFramework
{
    /// <summary>
    /// The plug-in's view of the editor's status bar.
    /// </summary>
    internal class InfobarAdapter : IInfoBar
    {
        private IPlanningEditor planningEditorHandler;

        public InfobarAdapter(IPlanningEditor planningEditorHandler)
        {
            this.planningEditorHandler = planningEditorHandler;
        }

        public bool IsVisible
        {
            // Only Visible counts as shown; Hidden and Collapsed both read as false.
            get { return this.planningEditorHandler.GetStatusBarControl().Visibility == Visibility.Visible; }
            set
            {
                if (value)
                {
                    this.planningEditorHandler.GetStatusBarControl().Show();
                }
                else
                {
                    this.planningEditorHandler.GetStatusBarControl().Hide();
                }
            }
        }

        public StatusBar PlanInfoBar
        {
            // Hands out the live status bar, so callers change the editor's own bar directly.
            get { return this.planningEditorHandler.GetStatusBarControl().MainStatusBar; }
        }
    }
}

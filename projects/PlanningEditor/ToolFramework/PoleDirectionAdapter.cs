/*
 * Forwards the plug-in's north arrow requests to the indicator returned by the editor handler,
 * fetched again on each call. Setters go through the indicator's own members, so each change also
 * rewrites the canvas's pole direction info.
 */
using System.Windows;
using PlanningEditor;
using PlanningEditor.DrawLib.Globals;

namespace ToolFramework
{
    /// <summary>
    /// The plug-in's view of the north arrow; each change is kept in the canvas's pole direction
    /// and so stored on the editor entity.
    /// </summary>
    internal class PoleDirectionAdapter : IPoleDirection
    {
        private IPlanningEditor planningEditorHandler;

        public PoleDirectionAdapter(IPlanningEditor planningEditorHandler)
        {
            this.planningEditorHandler = planningEditorHandler;
        }

        public bool IsVisible
        {
            get { return this.planningEditorHandler.GetPoleDirectionIndicator().Visibility == Visibility.Visible; }
            set
            {
                if (value)
                {
                    this.planningEditorHandler.GetPoleDirectionIndicator().Show();
                }
                else
                {
                    this.planningEditorHandler.GetPoleDirectionIndicator().Hide();
                }
            }
        }

        public double Angle
        {
            get { return this.planningEditorHandler.GetPoleDirectionIndicator().Angle; }
            // No range is applied here: 400 is stored as 400 and drawn like 40.
            set { this.planningEditorHandler.GetPoleDirectionIndicator().Angle = value; }
        }

        public PolePlacementPosition Position
        {
            get { return this.planningEditorHandler.GetPoleDirectionIndicator().Position; }
            // Goes through SetPosition rather than a property, so the arrow moves to the new
            // corner at once.
            set { this.planningEditorHandler.GetPoleDirectionIndicator().SetPosition(value); }
        }
    }
}

/*
 * Passes plug-in ruler requests on to both the horizontal and the vertical ruler from the editor
 * handler. Every setter gives both rulers the same value, while every getter reads only the
 * horizontal one, so the two are assumed to stay in step; a change made to the vertical ruler
 * alone would not show in any getter. Units and the info box brush belong to the editor control
 * rather than to either ruler.
 */
using System.Windows;
using System.Windows.Media;
using PlanningEditor;

namespace ToolFramework
{
    /// <summary>
    /// The plug-in's view of the two rulers: shown or hidden together, their brushes, and the
    /// units the calibration dialog offers.
    /// </summary>
    internal class RulerAdapter : IRuler
    {
        private IPlanningEditor planningEditorHandler;

        public RulerAdapter(IPlanningEditor planningEditorHandler)
        {
            this.planningEditorHandler = planningEditorHandler;
        }

        public bool IsVisible
        {
            // The vertical ruler's visibility is not checked; after Show or Hide through this
            // adapter, both match.
            get { return this.planningEditorHandler.GetHorizontalRuler().Visibility == Visibility.Visible; }
            set
            {
                if (value)
                {
                    this.planningEditorHandler.GetHorizontalRuler().Show();
                    this.planningEditorHandler.GetVerticalRuler().Show();
                }
                else
                {
                    this.planningEditorHandler.GetHorizontalRuler().Hide();
                    this.planningEditorHandler.GetVerticalRuler().Hide();
                }
            }
        }

        /// <summary>
        /// Comma-separated unit names (Inch, Cm, Meter, Feet, Yard) offered when calibrating.
        /// </summary>
        public string Units
        {
            // Stored on the editor control as one string, so a caller setting it must keep the
            // comma-separated form.
            get { return this.planningEditorHandler.GetPlanningEditorControl().RulerUnits; }
            set { this.planningEditorHandler.GetPlanningEditorControl().RulerUnits = value; }
        }

        public Brush BackBrush
        {
            // Both rulers receive the same Brush instance, so a later change to a mutable brush
            // shows on both.
            get { return this.planningEditorHandler.GetHorizontalRuler().Background; }
            set
            {
                this.planningEditorHandler.GetHorizontalRuler().Background = value;
                this.planningEditorHandler.GetVerticalRuler().Background = value;
            }
        }

        public Brush ForeBrush
        {
            get { return this.planningEditorHandler.GetHorizontalRuler().ForeBrush; }
            set
            {
                this.planningEditorHandler.GetHorizontalRuler().ForeBrush = value;
                this.planningEditorHandler.GetVerticalRuler().ForeBrush = value;
            }
        }

        public Brush BorderBrush
        {
            get { return this.planningEditorHandler.GetHorizontalRuler().BorderBrush; }
            set
            {
                this.planningEditorHandler.GetHorizontalRuler().BorderBrush = value;
                this.planningEditorHandler.GetVerticalRuler().BorderBrush = value;
            }
        }

        public Brush FontBrush
        {
            get { return this.planningEditorHandler.GetHorizontalRuler().FontBrush; }
            set
            {
                this.planningEditorHandler.GetHorizontalRuler().FontBrush = value;
                this.planningEditorHandler.GetVerticalRuler().FontBrush = value;
            }
        }

        public Brush ChipBrush
        {
            get { return this.planningEditorHandler.GetHorizontalRuler().ChipBrush; }
            set
            {
                this.planningEditorHandler.GetHorizontalRuler().ChipBrush = value;
                this.planningEditorHandler.GetVerticalRuler().ChipBrush = value;
            }
        }

        /// <summary>
        /// The box where the two rulers meet.
        /// </summary>
        public Brush RulerInfoBoxBackBrush
        {
            // Not a ruler member: the getter and setter go to the btnBirdsViewVisiblity button on
            // the editor control, so a style change on that button also changes this brush.
            get { return this.planningEditorHandler.GetPlanningEditorControl().btnBirdsViewVisiblity.Background; }
            set { this.planningEditorHandler.GetPlanningEditorControl().btnBirdsViewVisiblity.Background = value; }
        }

        /// <summary>
        /// Redraws both rulers, so brushes set since the last drawing show.
        /// </summary>
        public void Refresh()
        {
            // InvalidateVisual only queues a new render pass for each ruler; the drawing happens
            // later in the UI thread's layout cycle, not within this call.
            this.planningEditorHandler.GetHorizontalRuler().InvalidateVisual();
            this.planningEditorHandler.GetVerticalRuler().InvalidateVisual();
        }
    }
}

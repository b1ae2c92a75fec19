/*
 * Wraps one PlanningEditorControl, made in the constructor, and exposes it through the
 * IPlanningEditor interface. Most members either forward a call to that control or return one of
 * its child parts: the active canvas, bird's-eye view, both rulers, toolbar tray, pole indicator
 * or status bar. Callers call Initialize before use and UnInitialize afterwards to shut those
 * child parts down.
 */
using System.Windows.Media;
using PlanningEditor.RulerComponent;
using System.Windows.Controls;
using System.Globalization;
using System.Resources;
using CADWPFAdapter;

namespace PlanningEditor
{
    public class PlanningEditorHandler : IPlanningEditor
    {
        /// <summary>
        /// The one control every member uses; each constructor sets it, so it is not null after
        /// construction.
        /// </summary>
        PlanningEditorControl planningEditorControl;

        public PlanningEditorHandler()
        {
            planningEditorControl = new PlanningEditorControl();
        }

        /// <summary>
        /// Passes the culture and resource manager on to the control's own constructor; nothing
        /// else is kept here.
        /// </summary>
        public PlanningEditorHandler(CultureInfo cultureInfo, ResourceManager resourceManager)
        {
            planningEditorControl = new PlanningEditorControl(cultureInfo, resourceManager);
        }

        #region IPlanningEditor Members
        public bool Initialize()
        {
            // Returns the control's own result unchanged.
            return planningEditorControl.Initialize(); ;
        }

        /// <summary>
        /// Always returns true, since no step is checked; a failure shows only as an exception from
        /// one of the six Uninitialize calls, which skips the ones after it.
        /// </summary>
        public bool UnInitialize()
        {
            planningEditorControl.birdsEyeView.Uninitialize();
            planningEditorControl.hRuler.Uninitialize();
            planningEditorControl.vRuler.Uninitialize();
            planningEditorControl.poleDirection.Uninitialize();
            planningEditorControl.planStatusBar.Uninitialize();
            planningEditorControl.planToolBarTray.Uninitialize();
            return true;
        }

        public EditorCanvas GetActiveEditorCanvas()
        {
            return planningEditorControl.activeCanvas;
        }

        public BirdsEyeView GetBirdEyeView()
        {
            return planningEditorControl.birdsEyeView;
        }

        public Ruler GetHorizontalRuler()
        {
            return planningEditorControl.hRuler;
        }

        public Ruler GetVerticalRuler()
        {
            return planningEditorControl.vRuler;
        }

        public PlanToolBarTray GetToolBarControl()
        {
            return planningEditorControl.planToolBarTray;
        }

        public PlanningEditorControl GetPlanningEditorControl()
        {
            return planningEditorControl;
        }

        public void SetScrollBarVisibility(bool visible)
        {
            // Both bars always change together. In WPF, Hidden hides a bar but still lets the
            // content scroll, unlike Disabled.
            if (visible)
            {
                planningEditorControl.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                planningEditorControl.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
            else
            {
                planningEditorControl.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                planningEditorControl.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            }
        }

        /// <summary>
        /// Reads and writes the scroll viewer's Background directly, so no copy of the brush is
        /// kept here.
        /// </summary>
        public Brush DrawpadBrush
        {
            get
            {
                return planningEditorControl.scrollViewer.Background;
            }
            set
            {
                planningEditorControl.scrollViewer.Background = value;
            }
        }

        public void AutoFit()
        {
            planningEditorControl.AutoFit();
        }

        public void AutoFitToWidth()
        {
            planningEditorControl.AutoFitToWidth();
        }

        public void AutoFitToHeight()
        {
            planningEditorControl.AutoFitToHeight();
        }

        public PoleDirectionIndicator GetPoleDirectionIndicator()
        {
            return planningEditorControl.poleDirection;
        }

        public PlanStatusBar GetStatusBarControl()
        {
            return planningEditorControl.planStatusBar;
        }
        #endregion
    }
}

/*
 * Declares what the framework adapter needs from the planning editor: setting it up and tearing it
 * down, reaching its canvas and parts, and zooming to fit. CanvasAdapter asks for the canvas
 * through GetActiveEditorCanvas each time it uses it, instead of keeping a copy.
 */
using System.Windows.Media;
using PlanningEditor.RulerComponent;

namespace PlanningEditor
{
    /// <summary>
    /// The planning editor as the framework adapter sees it: one PlanningEditorControl and its parts.
    /// </summary>
    public interface IPlanningEditor
    {
        bool Initialize();

        bool UnInitialize();

        EditorCanvas GetActiveEditorCanvas();

        BirdsEyeView GetBirdEyeView();

        Ruler GetHorizontalRuler();

        Ruler GetVerticalRuler();

        PlanToolBarTray GetToolBarControl();

        PlanningEditorControl GetPlanningEditorControl();

        void SetScrollBarVisibility(bool visible);

        Brush DrawpadBrush { get; set; }

        void AutoFit();

        void AutoFitToWidth();

        void AutoFitToHeight();

        PoleDirectionIndicator GetPoleDirectionIndicator();

        PlanStatusBar GetStatusBarControl();
    }
}

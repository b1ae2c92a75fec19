/*
 * Defines what a drawable shape in the WPF editor must offer: its DrawingVisual, brushes, line
 * thickness, scale, caption, visibility and bounds. It also declares hit testing, rectangle
 * intersection, resizing by selection handle and handle cursors. Because it extends ISelectable
 * and IGroupable, an implementer must also meet those contracts.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor.DrawLib
{
    public interface IShape : ISelectable, IGroupable
    {
        string ID { get; }

        DrawingVisual Visual { get; }

        Brush BorderBrush { get; set; }

        Brush ForeBrush { get; set; }

        Brush BackBrush { get; set; }

        Brush SelectionHandleBrush { get; set; }

        void ResizeSelectionHandleTo(Point point, int handleNumber);

        void Normalize();

        ShapeKind ShapeKind { get; }

        bool Visible { get; set; }

        int MakeHitTest(Point point, out HitInfo hitInfo);

        Cursor GetSelectionHandleCursor(int handleNUmber);

        Cursor DefaultCursor { get; }

        double LineThickness { get; set; }

        double ActualScale { get; set; }

        string CaptionText { get; set; }

        Rect CaptionRect { get; }

        bool IntersectsWith(Rect rectangle);

        Rect Bounds { get; }

        void Refresh();

        object ToolTip { get; set; }

        ShapeArgs GetArgs();

        bool AllowCaptionDisplay { get; set; }

        bool AllowInfoOnSelection { get; set; }

        Geometry GetClonedGeometry();

        /// <summary>
        /// Takes a WPF AnimationClock, so visibility is driven over time by a clock made from a
        /// timeline rather than set once.
        /// </summary>
        void AnimateVisibility(AnimationClock animationClock); 
    }
}

/*
 * Lets the user drag the plan around with the mouse. A left press on the canvas starts a pan, but
 * only when the canvas's parent is a ScrollViewer. Each move then shifts the scroll offsets by how
 * far the mouse went since the previous move, and a release or Escape ends the pan. The flag and
 * the last point are shared by the mouse handlers, so a move scrolls only between a press and a
 * release.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor.DrawLib.Controls
{
    /// <summary>
    /// Hand tool: dragging with the left button scrolls the plan in the scroll viewer that holds
    /// the canvas.
    /// </summary>
    public class PanControl : DrawingControl
    {
        /// <summary>
        /// Measured in the viewer's coordinates, and replaced after every move so that each step
        /// scrolls only by the latest movement.
        /// </summary>
        private Point lastPoint;
        private bool panning;

        public override void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            ScrollViewer viewer = drawingCanvas.Parent as ScrollViewer;
            if (viewer == null)
            {
                return;
            }

            // Points are taken relative to the viewer, not the canvas, because the canvas shifts
            // under the mouse as it scrolls while the viewer stays put.
            this.lastPoint = e.GetPosition(viewer);
            this.panning = true;
            // Capture keeps the moves and the release arriving even when the pointer leaves the
            // canvas mid-drag.
            drawingCanvas.CaptureMouse();
        }

        public override void OnMouseMove(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)
        {
            ScrollViewer viewer = drawingCanvas.Parent as ScrollViewer;
            if (!this.panning || viewer == null)
            {
                return;
            }

            Point point = e.GetPosition(viewer);
            // Offsets move opposite to the mouse so the content follows it: dragging from X 100 to
            // X 130 lowers the horizontal offset by 30.
            viewer.ScrollToHorizontalOffset(viewer.HorizontalOffset - (point.X - this.lastPoint.X));
            viewer.ScrollToVerticalOffset(viewer.VerticalOffset - (point.Y - this.lastPoint.Y));
            this.lastPoint = point;
        }

        public override void OnMouseUp(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            // A release of any button ends the pan, not only the left one.
            this.panning = false;
            drawingCanvas.ReleaseMouseCapture();
        }

        public override void OnMouseLeave(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)
        {
        }

        public override void SetCursor(DrawingEditorCanvas drawingCanvas)
        {
            drawingCanvas.Cursor = Cursors.Hand;
        }

        public override void SetShapeArgs(ShapeArgs shapeArgs)
        {
        }

        public override void OnEscapeKeyPress(DrawingEditorCanvas drawingCanvas)
        {
            this.panning = false;
            drawingCanvas.ReleaseMouseCapture();
            // Escape also leaves the hand tool and returns to the Normal tool.
            drawingCanvas.ActiveDrawingMode = DrawingMode.Normal;
        }
    }
}

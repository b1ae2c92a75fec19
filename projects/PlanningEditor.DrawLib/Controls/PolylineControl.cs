/*
 * Drives interactive polyline drawing. The first mouse-down creates a two-point PolyLineShape from
 * the canvas's PolylineShapeArgs and adds it to the canvas. While the mouse is captured, moves
 * drag the line's last point, and every mouse-up appends the release point, so each click fixes a
 * vertex and starts a new rubber-band segment. The newPolyLine field carries the line across calls
 * and is reset only by SetCursor.
 */
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;
using System.Windows;
using System.Windows.Input;

namespace PlanningEditor.DrawLib.Controls
{
    public class PolylineControl : DrawingControlObject
    {
        #region Data

        const double minDistance = 15;
        double lastX;
        double lastY;

        PolyLineShape newPolyLine;
        PolylineShapeArgs drawingShapeArgs;

        #endregion

        #region DrawingControlObject Overrides
        /// <summary>
        /// Switching to this tool forgets any line in progress, so the next press starts a new
        /// polyline.
        /// </summary>
        public override void SetCursor(DrawingEditorCanvas drawingCanvas)
        {
            this.newPolyLine = null;
            base.SetCursor(drawingCanvas);
        }

        public override void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            // Later presses do nothing here; vertices are added on mouse-up.
            if (newPolyLine == null)
            {
                Point start = e.GetPosition(drawingCanvas);

                if (drawingCanvas.ShapeArgs != null && drawingCanvas.ShapeArgs is PolylineShapeArgs)
                {
                    drawingShapeArgs = (PolylineShapeArgs)drawingCanvas.ShapeArgs;

                    // The collection initializer adds to the Points list that the new args object
                    // already holds. The second point sits one unit down and right, so a press at
                    // (10,20) gives (10,20) and (11,21), a first segment whose end can be dragged.
                    var greArgs = new PolylineShapeArgs(drawingCanvas.ShapeArgs.ShapeID)
                    {
                        Points = 
                                { 
                                        start, 
                                        new Point(start.X + 1, start.Y + 1) 
                                },
                        ActualScale = drawingCanvas.Scale,
                        AdditionalInfo = drawingShapeArgs.AdditionalInfo,
                        AllowMove = drawingShapeArgs.AllowMove,
                        AllowResize = drawingShapeArgs.AllowResize,
                        Caption = drawingShapeArgs.Caption,
                        DrawingArgs = drawingShapeArgs.DrawingArgs,
                        IsSelected = drawingShapeArgs.IsSelected,
                        ToolTip = drawingShapeArgs.ToolTip,
                        Visible = drawingShapeArgs.Visible
                    };

                    newPolyLine = new PolyLineShape(greArgs);
                    DrawingControlObject.AddNewObject(drawingCanvas, newPolyLine);

                    lastX = start.X;
                    lastY = start.Y;
                }
            }
        }

        /// <summary>
        /// Called when [mouse move].
        /// </summary>
        /// <param name="drawingCanvas">The graphics drawing canvas.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        public override void OnMouseMove(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)
        {
             drawingCanvas.Cursor = Cursors.Cross;

            // This method never captures the mouse itself; without capture, a move only sets the
            // cursor.
            if (!drawingCanvas.IsMouseCaptured)
            {
                return;
            }
            
            if (this.newPolyLine == null)
            {
                return;
            }

            Point pt = e.GetPosition(drawingCanvas);

            // PolyLineShape reports one handle per point, so this drags the last point.
            this.newPolyLine.ResizeSelectionHandleTo(pt, this.newPolyLine.SelectionHandleCount);
        }

        public override void OnMouseUp(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            Point pt = e.GetPosition(drawingCanvas);

            // The appended point becomes the highest-numbered handle, so later moves drag it while
            // the earlier points stay fixed.
            this.newPolyLine.AddPoint(pt);
            lastX = pt.X;
            lastY = pt.Y;
        }

        /// <summary>
        /// Presses the escape key.
        /// </summary>
        /// <param name="drawingCanvas">The graphics drawing canvas.</param>
        public override void OnEscapeKeyPress(DrawingEditorCanvas drawingCanvas)
        {
        }
        #endregion

    }
}

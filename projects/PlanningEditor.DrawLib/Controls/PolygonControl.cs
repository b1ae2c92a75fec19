/*
 * Drives interactive polygon drawing on a DrawingEditorCanvas. A left mouse-down with no polygon
 * in progress creates a one-point PolygonShape from the canvas's PolygonShapeArgs and adds it to
 * the canvas. Mouse moves then drag the highest-numbered selection handle to the pointer, and each
 * mouse-up appends the release point as a vertex. The polygonShape field holds the shape between
 * these calls and is cleared once the shape reports PolygonComplete or Escape discards it.
 */
using System.Linq;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;
using System.Windows;
using System.Windows.Input;

namespace PlanningEditor.DrawLib.Controls
{
    class PolygonControl : DrawingControlObject
    {
        #region Data

        double previousX;
        double previousY;
        /// <summary>
        /// The polygon in progress; null means the next left mouse-down starts a new one.
        /// </summary>
        PolygonShape  polygonShape;
        PolygonShapeArgs drawingShapeArgs;

        #endregion

        #region DrawingControlObject Overrides

        public override void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            // Right-button presses never start or extend a polygon.
            if (e.ChangedButton == MouseButton.Right)
            {
                return;
            }


            // A press while a polygon is already in progress adds nothing here; vertices are only
            // added on mouse-up.
            if (polygonShape == null)
            {
                var point = e.GetPosition(drawingCanvas);

                //Create initial polygon object with one point.
                polygonShape = CreatePolygonShapeObject(new Point[] { point }, drawingCanvas);

                // If the canvas holds no PolygonShapeArgs the factory returns null, so
                // polygonShape stays null and the next press tries again.
                AddNewObject(drawingCanvas, polygonShape);
                previousX = point.X;
                previousY = point.Y;
            }
        }


        /// <summary>
        /// Creates the polygon shape object.
        /// </summary>
        /// <param name="points">The points.</param>
        private PolygonShape CreatePolygonShapeObject(Point[] points, DrawingEditorCanvas drawingCanvas)
        {
            // Copies the display and permission settings of the canvas's current PolygonShapeArgs
            // into a new args object that also carries the given points and the canvas scale, so
            // the shape gets its own args rather than the canvas template.
            if (drawingCanvas.ShapeArgs != null && drawingCanvas.ShapeArgs is PolygonShapeArgs)
            {
                // Kept in a field and overwritten on every creation.
                drawingShapeArgs = (PolygonShapeArgs)drawingCanvas.ShapeArgs;
                var polygonShapeArgs = new PolygonShapeArgs(drawingCanvas.ShapeArgs.ShapeID)
                {
                    Points = points.ToList(),
                    ActualScale = drawingCanvas.Scale,
                    AdditionalInfo = drawingShapeArgs.AdditionalInfo,
                    AllowMove = drawingShapeArgs.AllowMove,
                    AllowResize = drawingShapeArgs.AllowResize,
                    Caption = drawingShapeArgs.Caption,
                    DrawingArgs = drawingShapeArgs.DrawingArgs,
                    IsSelected = drawingShapeArgs.IsSelected,
                    ToolTip = drawingShapeArgs.ToolTip,
                    Visible = drawingShapeArgs.Visible,
                    AllowCloseFromUI =drawingShapeArgs.AllowCloseFromUI
                };

                return new PolygonShape(polygonShapeArgs);
            }
            else
            {
                return null;
            }
        }

        public override void OnMouseMove(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)
        {
            drawingCanvas.Cursor = Cursors.Cross;
            // Without capture, capture starts only when a polygon is in progress; otherwise the
            // move does nothing beyond setting the cross cursor above.
            if (!drawingCanvas.IsMouseCaptured)
            {
                if (polygonShape != null)
                {

                    drawingCanvas.CaptureMouse();
                }
                else
                {
                    return;
                }
            }

            var pt = e.GetPosition(drawingCanvas);
            // Inside the visible bounds the highest-numbered handle follows the pointer. Outside
            // them, capture is released and the cursor reset, and the next move back inside
            // recaptures because polygonShape is still set.
            if (drawingCanvas.GetUserVisibleBounds().Contains(pt))
            {
                polygonShape.ResizeSelectionHandleTo(pt, polygonShape.SelectionHandleCount);
            }
            else
            {
                drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
                if (drawingCanvas.IsMouseCaptured)
                {
                    drawingCanvas.ReleaseMouseCapture();
                }
            }
        }

        /// <summary>
        /// Adds a point to the polygon in progress; a mouse-up without a prior mouse-down that created
        /// one is ignored.
        /// </summary>
        public override void OnMouseUp(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            if (polygonShape == null)
            {
                return;
            }

            var pt = e.GetPosition(drawingCanvas);
            polygonShape.AddPoint(pt);
            previousX = pt.X;
            previousY = pt.Y;

            // Only a completed polygon ends the session: base.OnMouseUp runs and the field is
            // cleared so the next press starts a new shape.
            if (polygonShape.PolygonComplete)
            {
                base.OnMouseUp(drawingCanvas, e);
                polygonShape = null;
            }
        }


        public override void OnEscapeKeyPress(DrawingEditorCanvas drawingCanvas)
        {
            if (polygonShape != null)
            {
                // Removes the unfinished shape from the canvas's visual list before forgetting it.
                drawingCanvas.ShapeVisualList.RemoveItem(polygonShape.ID, polygonShape);
                polygonShape = null;
            }

            // Escape also returns the canvas to Normal mode, whether or not a shape was in
            // progress.
            drawingCanvas.ActiveDrawingMode = DrawingMode.Normal;
            drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
            if (drawingCanvas.IsMouseCaptured)
            {
                drawingCanvas.ReleaseMouseCapture();
            }
       }
        #endregion

    }
}

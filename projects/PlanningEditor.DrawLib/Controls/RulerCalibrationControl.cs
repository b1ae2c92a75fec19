/*
 * Draws a straight line by press, drag and release. In Ruler mode it stores the line's end points
 * as the canvas's ruler calibration, and in Measurement mode it removes the line again.
 * OnMouseDown builds a two-point RulerLineShape from the canvas's PolylineShapeArgs template and
 * sets isMouseDownWithinCanvas; OnMouseMove drags its second handle; OnMouseUp reads the line back
 * as the canvas's last shape. Moves drag and releases act only after a press inside the canvas
 * bounds.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;

namespace PlanningEditor.DrawLib.Controls
{
    internal class RulerCalibrationControl : DrawingControlObject
    {
        /// <summary>
        /// Template from the last press; OnMouseUp reads its Mode.
        /// </summary>
        PolylineShapeArgs drawingShapeArgs;
        private bool isMouseDownWithinCanvas;

        public override void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            Point currentPoint = e.GetPosition(drawingCanvas);

            if (drawingCanvas.GetBounds().Contains(currentPoint))
            {
                // AddNewObject skips a null shape, but the flag is still set, so the release then
                // inspects whatever shape is last on the canvas.
                AddNewObject(drawingCanvas, CreateLineShapeOject(currentPoint, drawingCanvas));
                isMouseDownWithinCanvas = true;
            }
        }

        private RulerLineShape CreateLineShapeOject(Point point, DrawingEditorCanvas drawingCanvas)
        {
            if (drawingCanvas.ShapeArgs != null && drawingCanvas.ShapeArgs is PolylineShapeArgs)
            {
                drawingShapeArgs = (PolylineShapeArgs)drawingCanvas.ShapeArgs;
                // The contrasting colour is written into the template's DrawingArgs, which the new
                // line then shares.
                SolidColorBrush IdealColor = IdealBackColor(drawingCanvas);
                if (IdealColor != null)
                {
                    drawingShapeArgs.DrawingArgs.BackBrush = IdealColor;
                    drawingShapeArgs.DrawingArgs.BorderBrush = IdealColor;
                }

                var shapeArgs = new PolylineShapeArgs(drawingCanvas.ShapeArgs.ShapeID)
                                    {
                                        Points = { point, new Point(point.X + 1, point.Y + 1) },
                                        ActualScale = drawingCanvas.Scale,
                                        AdditionalInfo = drawingShapeArgs.AdditionalInfo,
                                        AllowMove = drawingShapeArgs.AllowMove,
                                        AllowResize = drawingShapeArgs.AllowResize,
                                        Caption = drawingShapeArgs.Caption,
                                        DrawingArgs = drawingShapeArgs.DrawingArgs,
                                        IsSelected = drawingShapeArgs.IsSelected,
                                        IsAttached = true,
                                        ToolTip = drawingShapeArgs.ToolTip,
                                        Visible = drawingShapeArgs.Visible,
                                        Mode = drawingShapeArgs.Mode,
                                        RulerData = drawingCanvas.RulerMeasurement
                                    };

                return new RulerLineShape(shapeArgs);
            }

            return null;
        }

        private SolidColorBrush IdealBackColor(DrawingEditorCanvas canvas)
        {
            if (canvas.Background is SolidColorBrush)
            {
                var Solidcolorval = (canvas.Background as SolidColorBrush).Color;
                int IdealVal = 105;
                // Perceived brightness uses the 0.299/0.587/0.114 weights. White (255,255,255)
                // gives 255, and 255 − 255 = 0 < 105 picks black; black gives 0, and 255 < 105
                // fails, so white is picked. Any brightness above 150 picks black.
                var backColor = Convert.ToInt32(Solidcolorval.R * 0.299 + Solidcolorval.G * 0.587 + Solidcolorval.B * 0.114);
                var idealColor = 255 - backColor < IdealVal ? Colors.Black : Colors.White;
                return new SolidColorBrush(idealColor);
            }

            // A non-solid background gives null, and the template brushes stay as they are.
            return null;
        }

        public override void OnMouseMove(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)
        {
            Point currentPoint = e.GetPosition(drawingCanvas);
            if (drawingCanvas.GetBounds().Contains(currentPoint) && isMouseDownWithinCanvas)
            {
                if (drawingCanvas.Cursor != Cursors.Cross)
                    drawingCanvas.Cursor = Cursors.Cross;

                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    // Handle 2 is the line's second point.
                    drawingCanvas[drawingCanvas.ShapeCount - 1].ResizeSelectionHandleTo(currentPoint, 2);
                }
            }
            else
            {
                drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
            }
        }

        public override void OnMouseUp(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            bool wasMouseDownWithinCanvas = isMouseDownWithinCanvas;
            // The flag is cleared first, so each press leads to at most one release action.
            isMouseDownWithinCanvas = false;

            if (!wasMouseDownWithinCanvas || drawingCanvas.ShapeCount == 0)
            {
                return;
            }

            RulerLineShape line = drawingCanvas[drawingCanvas.ShapeCount - 1] as RulerLineShape;
            double distance;

            if (line == null)
            {
                return;
            }
            var end = line.End;
            // Plain Euclidean length: from (0,0) to (3,4) it is 5.
            distance = Math.Sqrt((Math.Pow(Math.Abs(end.X - line.Start.X), 2) + Math.Pow(Math.Abs(line.End.Y - line.Start.Y), 2)));
            // Lines shorter than one unit are removed, yet in Ruler mode the branch below still
            // records their end points.
            if (distance < 1)
            {
                drawingCanvas.ShapeVisualList.RemoveItem(line.ID, line);
            }
            // Ruler mode leaves the line, saves its points and returns to Normal mode; Measurement
            // mode removes the line and stays in the tool.
            if (drawingShapeArgs.Mode == PolylineShapeArgs.LineMode.Ruler)
            {
                drawingCanvas.RulerCalibrationInfo = new RulerCalibrationData()
                                                         {
                                                             StartPoint = line.Start,
                                                             EndPoint = line.End
                                                         };
                drawingCanvas.ActiveDrawingMode = DrawingMode.Normal;
                drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
            }
            else if (drawingShapeArgs.Mode == PolylineShapeArgs.LineMode.Measurement)
            {
                drawingCanvas.ShapeVisualList.RemoveItem(line.ID, line);

            }
            // AddNewObject took this capture at the press.
            drawingCanvas.ReleaseMouseCapture();
        }

        public override void OnEscapeKeyPress(DrawingEditorCanvas drawingCanvas)
        {
            // Escape removes the newest shape only if it is a ruler line, then leaves the tool.
            RulerLineShape line = drawingCanvas.ShapeCount > 0 ? drawingCanvas[drawingCanvas.ShapeCount - 1] as RulerLineShape : null;

            if (line != null)
            {
                drawingCanvas.ShapeVisualList.RemoveItem(line.ID, line);
            }

            drawingCanvas.ActiveDrawingMode = DrawingMode.Normal;
            drawingCanvas.Cursor = CanvasUtils.DefaultCursor;

            if (drawingCanvas.IsMouseCaptured)
                drawingCanvas.ReleaseMouseCapture();
        }
    }
}

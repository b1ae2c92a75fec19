/*
 * Starts a rectangle on the drawing canvas. Each left mouse-down builds a 1 by 1 RectangleShape at
 * the press point from the canvas's RectShapeArgs and adds it to the canvas. Only the press is
 * overridden here; all other mouse handling is inherited from RectangleControlBase.
 */
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;
using System.Windows;
using System.Windows.Input;

namespace PlanningEditor.DrawLib.Controls
{
    public class RectangleControl : RectangleControlBase
    {
        /// <summary>
        /// The last template args read from the canvas; overwritten on every press.
        /// </summary>
        private RectShapeArgs drawingShapeArgs;

        #region DrawingControlObject Overrides

        public override void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {

            // Right-button presses create nothing.
            if (e.ChangedButton == MouseButton.Right)
            {
                return;
            }

            Point start = e.GetPosition(drawingCanvas);
            // Every left press adds a new shape; no check is made for a shape already being drawn.
            DrawingControlObject.AddNewObject(drawingCanvas, CreateGraphicsRectangleObject(start, drawingCanvas));
        }

        #endregion

        /// <summary>
        /// Creates the graphics rectangle object.
        /// </summary>
        /// <param name="point">The start.</param>
        private RectangleShape CreateGraphicsRectangleObject(Point point, DrawingEditorCanvas drawingCanvas)
        {
            // Returns null unless the canvas's current ShapeArgs is a RectShapeArgs.
            if (drawingCanvas.ShapeArgs != null && drawingCanvas.ShapeArgs is RectShapeArgs)
            {
                drawingShapeArgs = (RectShapeArgs)drawingCanvas.ShapeArgs;
                // The new shape takes its ID from the canvas args and starts with its top-left
                // corner at the press point and a size of 1 by 1. For example, a press at (40,60)
                // gives Left 40, Top 60, Width 1, Height 1. Rotation, connection, scale and
                // display settings are copied from the template.
                var rectShapeArgs = new RectShapeArgs(drawingCanvas.ShapeArgs.ShapeID)
                {
                    Left = point.X,
                    Top = point.Y,
                    Width = 1,
                    Height = 1,
                    ActualScale = drawingCanvas.Scale,
                    AdditionalInfo = drawingShapeArgs.AdditionalInfo,
                    AllowConnection = drawingShapeArgs.AllowConnection,
                    AllowMove = drawingShapeArgs.AllowMove,
                    AllowResize = drawingShapeArgs.AllowResize,
                    AllowRotate = drawingShapeArgs.AllowRotate,
                    AllowScale = drawingShapeArgs.AllowScale,
                    Angle = drawingShapeArgs.Angle,
                    Caption = drawingShapeArgs.Caption,
                    DrawingArgs = drawingShapeArgs.DrawingArgs,
                    IsSelected = drawingShapeArgs.IsSelected,
                    SupportsSubLevel = drawingShapeArgs.SupportsSubLevel,
                    ToolTip = drawingShapeArgs.ToolTip,
                    Visible = drawingShapeArgs.Visible,
                    AllowCloseFromUI=drawingShapeArgs.AllowCloseFromUI
                };

                return new RectangleShape(rectShapeArgs);
            }
            else
            {
                return null;
            }
        }

    }
}

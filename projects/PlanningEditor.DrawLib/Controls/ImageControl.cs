/*
 * Starts an image shape at a mouse press by copying the canvas's ImageShapeArgs template into a
 * 1×1 shape at the pointer and adding it to the canvas. Resizing during the drag comes from the
 * inherited RectangleControlBase.OnMouseMove, and finishing on release from
 * DrawingControlObject.OnMouseUp.
 */
using System.Windows;
using System.Windows.Input;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;

namespace PlanningEditor.DrawLib.Controls
{
    internal class ImageControl : RectangleControlBase
    {
        /// <summary>
        /// Template read at the last press.
        /// </summary>
        ImageShapeArgs drawingShapeArgs;

        public ImageControl()
        {
        }

        /// <summary>
        /// Arguments passed in are ignored; the template is read from the canvas at each press
        /// instead.
        /// </summary>
        public override void SetShapeArgs(ShapeArgs shapeArgs)
        { }

        public override void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            // Right-button presses start nothing; any other button does.
            if (e.ChangedButton == MouseButton.Right)
                return;

            Point startPoint = e.GetPosition(drawingCanvas);

            // No shape is made unless the canvas's current arguments are ImageShapeArgs.
            if (drawingCanvas.ShapeArgs != null && drawingCanvas.ShapeArgs is ImageShapeArgs)
            {
                drawingShapeArgs = (ImageShapeArgs)drawingCanvas.ShapeArgs;

                // A width and height of 1 place the shape as a point at the press, which the drag
                // then stretches; the image source and permissions are copied from the template.
                ImageShapeArgs shapeArgs = new ImageShapeArgs(drawingCanvas.ShapeArgs.ShapeID)
                                               {
                                                   Left = startPoint.X,
                                                   Top = startPoint.Y,
                                                   Width = 1,
                                                   Height = 1,
                                                   ImageShapeSource = drawingShapeArgs.ImageShapeSource,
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
                                                   Visible = drawingShapeArgs.Visible
                                               };

                // AddNewObject captures the mouse, which the inherited move handler needs before
                // it resizes.
                AddNewObject(drawingCanvas, new ImageShape(shapeArgs));
            }
        }
    }
}

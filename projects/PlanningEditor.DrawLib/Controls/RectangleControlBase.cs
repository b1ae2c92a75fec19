/*
 * Shared drag step for rectangle-style tools: while the left button is down and the canvas holds
 * the mouse, handle 5 of the newest canvas shape follows the pointer, if that shape is IResizable
 * with AllowResize set.
 */
using System.Windows;
using System.Windows.Input;
using PlanningEditor.DrawLib.Shapes;

namespace PlanningEditor.DrawLib.Controls
{
    public abstract class RectangleControlBase : DrawingControlObject
    {
        #region DrawingControl Members

        public override void OnMouseMove(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)
        {
            drawingCanvas.Cursor = ControlCursor;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // AddNewObject takes this capture when the shape is created.
                if (drawingCanvas.IsMouseCaptured && drawingCanvas.ShapeCount > 0)
                {
                    IResizable resizeItem = drawingCanvas[drawingCanvas.ShapeCount - 1] as IResizable;
                    if (resizeItem != null && resizeItem.AllowResize)
                    {
                        drawingCanvas[drawingCanvas.ShapeCount - 1].ResizeSelectionHandleTo(e.GetPosition(drawingCanvas), 5);
                    }
                }
            }
        }

        public override void OnEscapeKeyPress(DrawingEditorCanvas drawingCanvas)
        { }
        #endregion
    }
}

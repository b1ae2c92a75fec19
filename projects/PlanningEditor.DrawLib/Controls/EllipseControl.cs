/*
 * Supplies the ellipse steps to RectangleControlBase: OnMouseDown builds an EllipseShape from the
 * canvas's current ShapeArgs and passes it to DrawingControlObject.AddNewObject, and SetCursor
 * sets a cross before the base runs.
 */
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;
using System.Windows;
using System.Windows.Input;

namespace PlanningEditor.DrawLib.Controls
{
    /// <summary>
    /// Ellipse drawing tool: a left click adds a 1 by 1 ellipse at the click point, which the drag
    /// then sizes, as the rectangle tool does.
    /// </summary>
    public class EllipseControl : RectangleControlBase
    {
        public override void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            // Right clicks add nothing; any other button, including the middle one, starts a
            // shape.
            if (e.ChangedButton == MouseButton.Right)
            {
                return;
            }

            // Canvas coordinates, used as the new ellipse's top-left corner.
            Point start = e.GetPosition(drawingCanvas);
            DrawingControlObject.AddNewObject(drawingCanvas, CreateEllipseObject(start, drawingCanvas));
        }

        private EllipseShape CreateEllipseObject(Point point, DrawingEditorCanvas drawingCanvas)
        {
            // The canvas's ShapeArgs act as a template; when they are not EllipseShapeArgs, no
            // shape is built and null is returned.
            EllipseShapeArgs templateArgs = drawingCanvas.ShapeArgs as EllipseShapeArgs;
            if (templateArgs == null)
            {
                return null;
            }

            // A new args object under the template's ShapeID copies every setting except position
            // and size, which start at the click point as 1 by 1; ActualScale is the canvas's
            // current Scale.
            var ellipseShapeArgs = new EllipseShapeArgs(templateArgs.ShapeID)
            {
                Left = point.X,
                Top = point.Y,
                Width = 1,
                Height = 1,
                ActualScale = drawingCanvas.Scale,
                AdditionalInfo = templateArgs.AdditionalInfo,
                AllowConnection = templateArgs.AllowConnection,
                AllowMove = templateArgs.AllowMove,
                AllowResize = templateArgs.AllowResize,
                AllowRotate = templateArgs.AllowRotate,
                AllowScale = templateArgs.AllowScale,
                Angle = templateArgs.Angle,
                Caption = templateArgs.Caption,
                DrawingArgs = templateArgs.DrawingArgs,
                IsSelected = templateArgs.IsSelected,
                ToolTip = templateArgs.ToolTip,
                Visible = templateArgs.Visible,
                AllowCloseFromUI = templateArgs.AllowCloseFromUI
            };

            return new EllipseShape(ellipseShapeArgs);
        }

        public override void SetCursor(DrawingEditorCanvas drawingCanvas)
        {
            // Set before the base SetCursor runs, so the base sees the cross.
            ControlCursor = Cursors.Cross;
            base.SetCursor(drawingCanvas);
        }
    }
}

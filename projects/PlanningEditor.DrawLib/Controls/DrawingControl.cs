#region Namespaces
using System.Windows;
using System.Windows.Input;
using PlanningEditor.DrawLib.Controls;
using PlanningEditor.DrawLib.Shapes;
using PlanningEditor.DrawLib.Globals;

#endregion

namespace PlanningEditor.DrawLib.Controls
{
    /// <summary>
    /// Base class for the drawing controls to handle mouse events & provide utility methods to derived classes to act as drawing controls
    /// </summary>
    public abstract class DrawingControl
    {

        #region Protected Instance
        /// <summary>
        /// Holds the shape settings given through SetShapeArgs, and is shared with derived drawing
        /// tools.
        /// </summary>
        protected ShapeArgs drawShapeArgs;
        #endregion

        #region Abstract Methods
        /// <summary>
        /// Functionality that needs to be performed at MouseDown event
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas Instance</param>
        /// <param name="e">MouseButtonEventArgs to caputre events such as button pressed, mouse position</param>
        public abstract void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e);

        /// <summary>
        /// Functionality that needs to be performed at MouseMove event
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas Instance</param>
        /// <param name="e">MouseEventArgs to caputre events</param>
        public abstract void OnMouseMove(DrawingEditorCanvas drawingCanvas, MouseEventArgs e);

        /// <summary>
        /// Functionality that needs to be performed at MouseLeave event
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvasInstance</param>
        /// <param name="e">MouseEventArgs to capture the events</param>
        public abstract void OnMouseLeave(DrawingEditorCanvas drawingCanvas, MouseEventArgs e);
        /// <summary>
        /// Functionality that needs to be performed at MouseUp event
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas Instance</param>
        /// <param name="e">MouseEventArgs to caputre events such as button pressed, mouse position</param>
        public abstract void OnMouseUp(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e);

        /// <summary>
        /// Set the drawing cursor for the corresponding control
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas Instance</param>
        public abstract void SetCursor(DrawingEditorCanvas drawingCanvas);

        /// <summary>
        /// Set the ShapeArgs instance with which the shape has to be drawn
        /// </summary>
        /// <param name="shapeArgs">ShapeArgs</param>
        public abstract void SetShapeArgs(ShapeArgs shapeArgs);

        /// <summary>
        /// Method that needs to be called when the escape key press event occurs
        /// </summary>
        /// <param name="drawingCanvas">PlanningEditor.DrawLib.DrawingEditorCanvas object</param>
        public abstract void OnEscapeKeyPress(DrawingEditorCanvas drawingCanvas);
        #endregion

    }
}

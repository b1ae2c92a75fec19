#region Namespaces
using System.Windows;
using PlanningEditor.DrawLib.Globals;
#endregion

namespace PlanningEditor.DrawLib.Controls
{
    /// <summary>
    /// Base class for static drawing controls which would not have mouse events
    /// </summary>
    public abstract class StaticDrawingControl
    {
        /// <summary>
        /// Pure virtual method providing implementation to initialize a static drawing control
        /// This would be implemented by the derived class class for corresponding Static drawingcontrols
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas Instance</param>
        /// <param name="backgroundDrawingArgs">Reference instance of BackGroundDrawingArgs</param>
        public abstract void InitializeControl(DrawingEditorCanvas drawingCanvas, ref BackGroundDrawingArgs backgroundDrawingArgs);

        /// <summary>
        /// Pure virtual method to set the cursor for the static drawing control.
        /// This would be implemented by the derived class class for corresponding Static drawingcontrols
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas Instance</param>
        public abstract void SetCursor(DrawingEditorCanvas drawingCanvas);
    }
}

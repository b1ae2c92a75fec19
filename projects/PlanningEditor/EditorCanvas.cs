using System;
using System.Windows;
using System.Windows.Input;
using PlanningEditor.DrawLib;

namespace PlanningEditor
{
    /// <summary>
    /// The editor's canvas: the drawing canvas plus the point where the context menu was last
    /// opened and the Alt+Enter request for the selected shape's properties.
    /// </summary>
    public class EditorCanvas : DrawingEditorCanvas
    {
        /// <summary>
        /// Canvas point of the last right-button press; any other press sets it back to (0,0),
        /// which the framework adapter reads as "no context point".
        /// </summary>
        public Point ContextPoint { get; set; }

        /// <summary>
        /// Raised when Alt+Enter is pressed on the canvas.
        /// </summary>
        public event Action AltEnterHandler;

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            this.ContextPoint = e.ChangedButton == MouseButton.Right ? e.GetPosition(this) : new Point();
            base.OnMouseDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // With Alt held WPF reports the key as Key.System and the real key in SystemKey.
            if (e.Key == Key.System && e.SystemKey == Key.Enter)
            {
                if (this.AltEnterHandler != null)
                {
                    this.AltEnterHandler();
                }
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}

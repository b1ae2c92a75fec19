using System;

namespace PlanningEditor.DrawLib.Exceptions
{
    /// <summary>
    /// Thrown by ShapeFactory when it is used before SetCanvasContext gave it a canvas.
    /// </summary>
    public class CanvasContextNotSetException : Exception
    {
        public CanvasContextNotSetException(string message)
            : base(message)
        {
        }
    }
}

using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// A small drawing attached to a shape or a connection at a DecoratePosition or
    /// LineDecoratorPosition. The shape moves Rect to the position on every draw and sets Scale
    /// to its own scale; GetDrawing then gives the drawing in Rect.
    /// </summary>
    public abstract class Decorator
    {
        protected Decorator()
        {
            this.IsVisible = true;
            this.Scale = 1;
        }

        public bool IsVisible { get; set; }

        /// <summary>
        /// Drawn after the shape, on top of it, when set; before it otherwise.
        /// </summary>
        public bool DecorateOnTop { get; set; }

        /// <summary>
        /// Grows and shrinks with the canvas zoom when set; keeps its size on screen otherwise.
        /// </summary>
        public bool AllowScale { get; set; }

        public double Scale { get; set; }

        public Rect Rect { get; set; }

        public double OffsetX { get; set; }

        public double OffsetY { get; set; }

        public abstract DrawingGroup GetDrawing();

        /// <summary>
        /// The area drawn into: Rect, or Rect shrunk by the zoom when the decorator does not scale.
        /// </summary>
        protected Rect DrawingArea
        {
            get
            {
                Rect rect = this.Rect;
                if (rect.IsEmpty)
                {
                    return new Rect();
                }

                if (this.AllowScale || this.Scale <= 0)
                {
                    return rect;
                }

                return new Rect(rect.X, rect.Y, rect.Width / this.Scale, rect.Height / this.Scale);
            }
        }
    }
}

using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// A decorator that fills its rectangle with a brush (a DrawingBrush with the caller's drawing).
    /// </summary>
    public class DrawDecorator : Decorator
    {
        public DrawDecorator(Rect rect)
        {
            this.Rect = rect;
        }

        public Brush DrawingBrush { get; set; }

        public override DrawingGroup GetDrawing()
        {
            DrawingGroup group = new DrawingGroup();
            if (this.DrawingBrush != null)
            {
                using (DrawingContext context = group.Open())
                {
                    context.DrawRectangle(this.DrawingBrush, null, this.DrawingArea);
                }
            }

            return group;
        }
    }
}

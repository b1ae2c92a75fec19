using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// A decorator that shows a picture; its rectangle takes the picture's size.
    /// </summary>
    public class ImageDecorator : Decorator
    {
        private ImageDrawing image;

        public ImageDrawing Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
                if (value == null)
                {
                    return;
                }

                Size size = value.Rect.IsEmpty ? new Size() : value.Rect.Size;
                if ((size.Width <= 0 || size.Height <= 0) && value.ImageSource != null)
                {
                    size = new Size(value.ImageSource.Width, value.ImageSource.Height);
                }

                this.Rect = new Rect(this.Rect.Location, size);
            }
        }

        public override DrawingGroup GetDrawing()
        {
            DrawingGroup group = new DrawingGroup();
            if (this.image != null && this.image.ImageSource != null)
            {
                using (DrawingContext context = group.Open())
                {
                    context.DrawImage(this.image.ImageSource, this.DrawingArea);
                }
            }

            return group;
        }
    }
}

using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// A decorator that shows a line of text; its rectangle is the size of the text.
    /// </summary>
    public class TextDecorator : Decorator
    {
        private readonly string text;
        private readonly Typeface typeface;
        private readonly double fontSize;
        private readonly Brush foreground;

        public TextDecorator(string text, Typeface typeface, double fontSize, Brush foreground)
        {
            this.text = text ?? string.Empty;
            this.typeface = typeface;
            this.fontSize = fontSize;
            this.foreground = foreground;
            FormattedText formattedText = this.CreateText(this.fontSize);
            this.Rect = new Rect(0, 0, formattedText.WidthIncludingTrailingWhitespace, formattedText.Height);
        }

        public override DrawingGroup GetDrawing()
        {
            DrawingGroup group = new DrawingGroup();
            Rect area = this.DrawingArea;
            double size = (this.AllowScale || this.Scale <= 0) ? this.fontSize : this.fontSize / this.Scale;
            using (DrawingContext context = group.Open())
            {
                context.DrawText(this.CreateText(size), area.TopLeft);
            }

            return group;
        }

        private FormattedText CreateText(double size)
        {
            return new FormattedText(this.text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, this.typeface, size, this.foreground);
        }
    }
}

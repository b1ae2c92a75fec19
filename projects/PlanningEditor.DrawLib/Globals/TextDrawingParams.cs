using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// The font, colours, border, angle and size of a text shape, as the text property editor
    /// and the entity's "TextParams" property hold them.
    /// </summary>
    public class TextDrawingParams
    {
        public TextDrawingParams(string fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStrech,
            FlowDirection flowDirection, double fontSize, CultureInfo cultureInfo, Brush foreground, Brush background,
            Brush borderbrush, bool allowBorder, double borderThickness, double rotatedAngle, double maxWidth, double maxHeight)
        {
            this.FontFamily = fontFamily;
            this.FontStyle = fontStyle;
            this.FontWeight = fontWeight;
            this.FontStrech = fontStrech;
            this.FlowDirection = flowDirection;
            this.FontSize = fontSize;
            this.CultureInfo = cultureInfo;
            this.Foreground = foreground;
            this.Background = background;
            this.Borderbrush = borderbrush;
            this.AllowBorder = allowBorder;
            this.BorderThickness = borderThickness;
            this.RotatedAngle = rotatedAngle;
            this.MaxWidth = maxWidth;
            this.MaxHeight = maxHeight;
        }

        public string FontFamily { get; set; }

        public FontStyle FontStyle { get; set; }

        public FontWeight FontWeight { get; set; }

        public FontStretch FontStrech { get; set; }

        public FlowDirection FlowDirection { get; set; }

        public double FontSize { get; set; }

        public CultureInfo CultureInfo { get; set; }

        public Brush Foreground { get; set; }

        public Brush Background { get; set; }

        public Brush Borderbrush { get; set; }

        public bool AllowBorder { get; set; }

        public double BorderThickness { get; set; }

        public double RotatedAngle { get; set; }

        public double MaxWidth { get; set; }

        public double MaxHeight { get; set; }
    }
}

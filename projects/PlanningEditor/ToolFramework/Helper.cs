using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using PlanningEditor.DrawLib;
using PlanningEditor.DrawLib.Globals;

namespace ToolFramework
{
    /// <summary>
    /// Conversions between the editor's shapes and the strings stored in entity properties:
    /// "x,y" for a point or a size, "x1,y1;x2,y2;..." for a list of points, and the connection
    /// style string "LineStyles!0,1,Solid,1,#FF000000|ArrowStyles!0,1,Unidirectional,End|ArrowWidth!5".
    /// Numbers are written and read in the invariant culture so a stored plan opens the same in any
    /// culture.
    /// </summary>
    internal static class Helper
    {
        private const char ValueSeparator = ',';
        private const char PointSeparator = ';';

        internal static T[] ConcatArrays<T>(T[] first, T[] second)
        {
            T[] result = new T[first.Length + second.Length];
            first.CopyTo(result, 0);
            second.CopyTo(result, first.Length);
            return result;
        }

        internal static string FormStringFromCoordinates(double x, double y, CultureInfo culture)
        {
            return x.ToString(CultureInfo.InvariantCulture) + ValueSeparator + y.ToString(CultureInfo.InvariantCulture);
        }

        internal static string FormStringfromPoint(Point point, CultureInfo culture)
        {
            return FormStringFromCoordinates(point.X, point.Y, culture);
        }

        internal static string FormStringFromListOfPoints(IEnumerable<Point> points, CultureInfo culture)
        {
            return string.Join(PointSeparator.ToString(), points.Select(point => FormStringfromPoint(point, culture)));
        }

        /// <summary>
        /// Reads "x,y"; throws FormatException for anything else.
        /// </summary>
        internal static Point PointParse(string value, CultureInfo culture)
        {
            double[] numbers = ParsePair(value, culture);
            return new Point(numbers[0], numbers[1]);
        }

        internal static Size SizeParse(string value, CultureInfo culture)
        {
            double[] numbers = ParsePair(value, culture);
            return new Size(numbers[0], numbers[1]);
        }

        /// <summary>
        /// Reads "width,height" whatever the culture; throws FormatException for anything else.
        /// </summary>
        internal static Size CultureInvariantSizeParse(this string value, CultureInfo culture)
        {
            return SizeParse(value, culture);
        }

        internal static IList<Point> GetPointsFromString(string value)
        {
            List<Point> points = new List<Point>();
            if (string.IsNullOrWhiteSpace(value))
            {
                return points;
            }
            foreach (string pointText in value.Split(new[] { PointSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                points.Add(PointParse(pointText, CultureInfo.InvariantCulture));
            }
            return points;
        }

        internal static string FormConnectionCoordinatesFromPoint(IEnumerable<Point> points)
        {
            return FormStringFromListOfPoints(points, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The connection's route points, and for each the byte 1 when it is an end point and 0
        /// when it is a bend.
        /// </summary>
        internal static void FormConnectionPointsFromString(string value, out IList<Point> coordinates, out IList<byte> points, CultureInfo culture)
        {
            coordinates = GetPointsFromString(value);
            int count = coordinates.Count;
            points = coordinates.Select((point, index) => (byte)(index == 0 || index == count - 1 ? 1 : 0)).ToList();
        }

        /// <summary>
        /// The connection's line style, thickness, colour and arrow in the stored style string.
        /// </summary>
        internal static string FormConnectionSizeFromPoint(ConnectionShapeArgs connectionArgs)
        {
            StringBuilder styleString = new StringBuilder();
            styleString.Append("LineStyles!0,1,");
            styleString.Append(GetDashStyleName(connectionArgs.LineStyle));
            styleString.Append(ValueSeparator);
            styleString.Append(connectionArgs.DrawingArgs.BorderThickness.ToString(CultureInfo.InvariantCulture));
            styleString.Append(ValueSeparator);
            SolidColorBrush lineBrush = connectionArgs.DrawingArgs.BorderBrush as SolidColorBrush;
            styleString.Append((lineBrush != null ? lineBrush.Color : Colors.Black).ToString());
            styleString.Append("|ArrowStyles!0,1,");
            styleString.Append(connectionArgs.ArrowStyle.ToString());
            styleString.Append(ValueSeparator);
            styleString.Append(connectionArgs.ArrowAlignment.ToString());
            styleString.Append("|ArrowWidth!5");
            return styleString.ToString();
        }

        /// <summary>
        /// A brush from a colour name, "#AARRGGBB", or a brush written as XAML; null when the text
        /// is none of these.
        /// </summary>
        internal static void ToBrush(this string value, out Brush brush)
        {
            brush = null;
            try
            {
                if (value.TrimStart().StartsWith("<"))
                {
                    brush = XamlReader.Parse(value) as Brush;
                }
                else
                {
                    brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(value));
                }
            }
            catch (Exception)
            {
                brush = null;
            }
        }

        /// <summary>
        /// The brush written as XAML, which ToBrush reads back.
        /// </summary>
        internal static void ToXamlString(this Brush brush, out string xamlString)
        {
            xamlString = XamlWriter.Save(brush);
        }

        /// <summary>
        /// The name the connection style string uses for a dash style; anything not one of the
        /// named styles is written as Solid.
        /// </summary>
        private static string GetDashStyleName(DashStyle style)
        {
            if (style == DashStyles.Dash) return "Dash";
            if (style == DashStyles.DashDot) return "DashDot";
            if (style == DashStyles.DashDotDot) return "DashDotDot";
            if (style == DashStyles.Dot) return "Dot";
            return "Solid";
        }

        /// <summary>
        /// Reads "x,y" in the invariant culture; a value with ';' between the numbers (as
        /// Point.ToString writes under a culture whose decimal separator is ',') is read in the
        /// given culture.
        /// </summary>
        private static double[] ParsePair(string value, CultureInfo culture)
        {
            if (value == null)
            {
                throw new FormatException("No value");
            }
            bool listSeparated = value.Contains(';');
            IFormatProvider numberFormat = listSeparated ? (IFormatProvider)(culture ?? CultureInfo.CurrentCulture) : CultureInfo.InvariantCulture;
            string[] parts = value.Split(listSeparated ? ';' : ValueSeparator);
            if (parts.Length != 2)
            {
                throw new FormatException("Expected two values: " + value);
            }
            return new[]
            {
                double.Parse(parts[0].Trim(), NumberStyles.Float, numberFormat),
                double.Parse(parts[1].Trim(), NumberStyles.Float, numberFormat)
            };
        }
    }
}

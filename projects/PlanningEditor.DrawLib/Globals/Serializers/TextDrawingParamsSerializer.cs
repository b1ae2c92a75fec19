using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib.Globals.Serializers
{
    /// <summary>
    /// Turns TextDrawingParams into bytes for the entity's "TextParams" property and back.
    /// Brushes are kept as their colour; a brush that is not a single colour, or none, comes back
    /// as null.
    /// </summary>
    public static class TextDrawingParamsSerializer
    {
        public static byte[] SerializeToByteArray(TextDrawingParams textDrawingParams)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(textDrawingParams.FontFamily ?? string.Empty);
                writer.Write(new FontStyleConverter().ConvertToInvariantString(textDrawingParams.FontStyle));
                writer.Write(textDrawingParams.FontWeight.ToOpenTypeWeight());
                writer.Write(textDrawingParams.FontStrech.ToOpenTypeStretch());
                writer.Write((int)textDrawingParams.FlowDirection);
                writer.Write(textDrawingParams.FontSize);
                writer.Write(textDrawingParams.CultureInfo == null ? string.Empty : textDrawingParams.CultureInfo.Name);
                writer.Write(ColorOf(textDrawingParams.Foreground));
                writer.Write(ColorOf(textDrawingParams.Background));
                writer.Write(ColorOf(textDrawingParams.Borderbrush));
                writer.Write(textDrawingParams.AllowBorder);
                writer.Write(textDrawingParams.BorderThickness);
                writer.Write(textDrawingParams.RotatedAngle);
                writer.Write(textDrawingParams.MaxWidth);
                writer.Write(textDrawingParams.MaxHeight);
                writer.Flush();
                return stream.ToArray();
            }
        }

        public static TextDrawingParams Deserialize(byte[] buffer)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(buffer)))
            {
                string fontFamily = reader.ReadString();
                FontStyle fontStyle = (FontStyle)new FontStyleConverter().ConvertFromInvariantString(reader.ReadString());
                FontWeight fontWeight = FontWeight.FromOpenTypeWeight(reader.ReadInt32());
                FontStretch fontStretch = FontStretch.FromOpenTypeStretch(reader.ReadInt32());
                FlowDirection flowDirection = (FlowDirection)reader.ReadInt32();
                double fontSize = reader.ReadDouble();
                CultureInfo cultureInfo = CultureInfo.GetCultureInfo(reader.ReadString());
                Brush foreground = BrushOf(reader.ReadString());
                Brush background = BrushOf(reader.ReadString());
                Brush borderBrush = BrushOf(reader.ReadString());
                bool allowBorder = reader.ReadBoolean();
                double borderThickness = reader.ReadDouble();
                double rotatedAngle = reader.ReadDouble();
                double maxWidth = reader.ReadDouble();
                double maxHeight = reader.ReadDouble();
                return new TextDrawingParams(fontFamily, fontStyle, fontWeight, fontStretch, flowDirection, fontSize, cultureInfo,
                    foreground, background, borderBrush, allowBorder, borderThickness, rotatedAngle, maxWidth, maxHeight);
            }
        }

        private static string ColorOf(Brush brush)
        {
            SolidColorBrush solidBrush = brush as SolidColorBrush;
            if (solidBrush == null)
            {
                return string.Empty;
            }

            return solidBrush.Color.ToString(CultureInfo.InvariantCulture);
        }

        private static Brush BrushOf(string color)
        {
            if (string.IsNullOrEmpty(color))
            {
                return null;
            }

            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
        }
    }
}

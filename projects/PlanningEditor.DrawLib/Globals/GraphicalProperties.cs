/*
 * Holds string constants that name graphical properties, plus one dot character. Each value
 * matches its field name except Bodycolor. Being const, the values are copied into every assembly
 * that uses them when it is compiled, so changing one needs those assemblies rebuilt.
 */
namespace PlanningEditor.DrawLib.Globals
{
    public static class GraphicalProperties
    {
        public const string BackColor = "BackColor";
        public const string ForeColor = "ForeColor";
        public const string BorderColor = "BorderColor";
        public const string EditorSize = "EditorSize";
        public const string Scale = "Scale";
        public const string BackGroundDrawing = "BackGroundDrawing";
        public const string RulerMeasurement = "RulerMeasurement";
        public const string PoleDirectionInfo = "PoleDirectionInfo";
        public const string ToolTipObj = "ToolTipObj";
        public const string SelectionHandleColor = "SelectionHandleColor";
        public const string Coordinates = "Coordinates";
        public const string Size = "Size";
        /// <summary>
        /// The value is spelled BodyColor with a capital C, so code keyed by the string sees that
        /// spelling, not the field name.
        /// </summary>
        public const string Bodycolor = "BodyColor";
        public const string BodyTextColor = "BodyTextColor";
        public const string Source = "Source";
        public const string Destination = "Destination";

        /// <summary>
        /// This is the only char member; all the others are strings.
        /// </summary>
        public const char CharDot = '.';
        public const string DXFLayerInfo = "DXFLayerInfo";

        public const string Text = "Text";
        public const string BackBrush = "BackBrush";
        public const string GroupId = "GroupId";
        public const string CaptionText = "CaptionText";
    }
}

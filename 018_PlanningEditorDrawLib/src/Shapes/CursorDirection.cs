namespace PlanningEditor.DrawLib.Shapes
{
    internal enum CursorDirection
    {
        /// <summary>
        /// Numbering starts at 1, so zero has no name in this enumeration.
        /// </summary>
        TopLeft = 1,
        TopCenter,
        TopRight,
        RightCenter,
        BottomRight,
        BottomCenter,
        BottomLeft,
        LeftCenter,
        RotateTopCenter
    }
}

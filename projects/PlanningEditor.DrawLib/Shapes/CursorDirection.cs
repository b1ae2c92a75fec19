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
        RotateTopCenter,

        /// <summary>
        /// Drags the far corner from the press point, as a new rubber band or shape is sized.
        /// </summary>
        MoveInterior = BottomRight
    }
}

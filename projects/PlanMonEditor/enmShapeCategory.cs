namespace ToolFramework
{
    /// <summary>
    /// Outline of a zone (partition). The editor's parts name the same three outlines in several
    /// spellings; each spelling has the value of its outline.
    /// </summary>
    public enum enmShapeCategory
    {
        Unknown = 0,

        RECTANGLE = 1,
        Rectangle = RECTANGLE,
        Square = RECTANGLE,
        REGULAR = RECTANGLE,

        CIRCLE = 2,
        Circle = CIRCLE,
        ELLIPSE = CIRCLE,
        Round = CIRCLE,

        FREE_HAND_DRAWING = 3,
        FREEHAND_DRAWING = FREE_HAND_DRAWING,
        FreeHand = FREE_HAND_DRAWING,
        FreeHandDrawing = FREE_HAND_DRAWING,
        POLYGON = FREE_HAND_DRAWING,
        Polygon = FREE_HAND_DRAWING,
        Other = FREE_HAND_DRAWING,
        IRREGULAR = FREE_HAND_DRAWING,

        InvertedHandle = 4
    }
}

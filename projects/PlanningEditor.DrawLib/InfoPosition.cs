namespace PlanningEditor.DrawLib
{
    /// <summary>
    /// Values are explicit at 5 and 12, so numbers 3, 4, 10 and 11 have no name; keep these values
    /// fixed when adding entries.
    /// </summary>
    public enum InfoPosition
    {
        Default,
        TopLeftAbove,
        TopLeftBelow,
        TopCenterAbove = 5,
        TopCenterBelow,
        LeftCenter,
        Center,
        RightCenter,
        /// <summary>
        /// Set explicitly to 12, which makes BottomCenterBelow equal to 15.
        /// </summary>
        BottomRightAbove = 12,
        BottomRightBelow,
        BottomCenterAbove,
        BottomCenterBelow,

        /// <summary>
        /// The names the framework places captions and area labels by: TopLeft is above the
        /// top-left corner, BottomLeft inside the bottom-left corner, AreaCaption in the middle,
        /// Partition (the area label) inside the bottom-right corner; NotAllowed is for shapes
        /// that show no such label.
        /// </summary>
        TopLeft = TopLeftAbove,
        BottomLeft = 10,
        AreaCaption = Center,
        Partition = BottomRightAbove,
        NotAllowed = 16
    }
}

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
    }
}

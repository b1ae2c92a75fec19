namespace ToolFramework
{
    /// <summary>
    /// Where a device's display text is written: above, across the middle or below the device.
    /// </summary>
    public enum enmDisplaySection
    {
        NO_DISPLAY_SELECTED,
        Top,
        Middle,
        Bottom
    }
}

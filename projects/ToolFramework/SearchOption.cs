namespace ToolFramework
{
    /// <summary>
    /// How a canvas search compares texts.
    /// </summary>
    public enum SearchOption
    {
        Exact,
        CaseInsensitive,
        CaseSensetiveWholeWord,
        WildCard
    }
}

namespace ToolFramework
{
    /// <summary>
    /// Scale category of a trend display axis.
    /// </summary>
    public enum enmTrendCategory
    {
        Number,
        Number_10Pow4,
        Number_10Pow5,
        Number_10Pow6,
        Number_10Pow7,
        Number_10Pow8,
        Number_10Pow9,
        Number_10Pow10,
        Percent,
        DateTime
    }
}

namespace ToolFramework
{
    /// <summary>
    /// How a form is added to the main frame.
    /// </summary>
    public enum enmFormStyle
    {
        Floating
    }
}

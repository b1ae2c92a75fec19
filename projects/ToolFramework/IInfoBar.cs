namespace ToolFramework
{
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// This interface is to be implemented by \Framework\ValidationFramework\InfoBar.cs.
    /// Here, the Info Bar will display the validation performed as required for the Planning Editor(CE) tool
    /// </summary>
    public interface IInfoBar
    {
        /// <summary>
        /// Gets or sets a value indicating whether this Info Bar is visible or hidden.
        /// </summary>
        /// <value>
        /// Flag indicating whether visible.
        /// </value>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets the Plan Info Bar
        /// </summary>
        /// <value>
        /// The PlanInfoBar.
        /// </value>
        StatusBar PlanInfoBar { get; }
    }
}

namespace ToolFramework
{
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// This interface defines the methods available for the BirdsEyeView control.
    /// </summary>
    public interface IBirdsEyeView
    {
        /// <summary>
        /// Gets or sets a value indicating whether this control is visible or hidden.
        /// </summary>
        /// <value>
        /// Flag indicating whether visible.
        /// </value>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets the zoom percentage.
        /// </summary>
        /// <value>
        /// The Zoom percentage value.
        /// </value>
        double ZoomPercentage { get; set; }

        /// <summary>
        /// Gets or sets the back brush.
        /// </summary>
        /// <value>
        /// The Back brush.
        /// </value>
        Brush BackBrush { get; set; }

        /// <summary>
        /// Gets or sets the fore brush.
        /// </summary>
        /// <value>
        /// The Fore brush.
        /// </value>
        Brush ForeBrush { get; set; }

        /// <summary>
        /// Gets or sets the body back brush.
        /// </summary>
        /// <value>
        /// The Body Back brush.
        /// </value>
        Brush BodyBackBrush { get; set; }

        /// <summary>
        /// Gets or sets the mouse hover back brush.
        /// </summary>
        /// <value>
        /// The Mouse Hover Back brush.
        /// </value>
        Brush MouseHoverBackBrush { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this window should always be maximized when visible.
        /// </summary>
        /// <value>
        /// Flag indicating maximize always.
        /// </value>
        bool MaximizeAlways { get; set; }

        /// <summary>
        /// Gets the zoom in button.
        /// </summary>
        /// <value>
        /// The zoom in button.
        /// </value>
        Button ZoomInButton { get; }

        /// <summary>
        /// Gets the zoom out button.
        /// </summary>
        /// <value>
        /// The zoom out button.
        /// </value>
        Button ZoomOutButton { get; }

        /// <summary>
        /// Gets the zoom slider.
        /// </summary>
        /// <value>
        /// The zoom slider.
        /// </value>
        Slider ZoomSlider { get; }

        /// <summary>
        /// Gets the zoom text box.
        /// </summary>
        /// <value>
        /// The zoom text box.
        /// </value>
        TextBox ZoomTextBox { get; }

        /// <summary>
        /// Gets the zoom percentage label.
        /// </summary>
        /// <value>
        /// The zoom percentage label.
        /// </value>
        Label ZoomPercentageLabel { get; }

        /// <summary>
        /// Gets the toggle visibility button.
        /// </summary>
        /// <value>
        /// The toggle visibility button.
        /// </value>
        Button ToggleVisibilityButton { get; }
    }
}

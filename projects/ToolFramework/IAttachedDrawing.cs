namespace ToolFramework
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using PlanningEditor.DrawLib.Globals;

    /// <summary>
    /// Defines the methods for drawing attached shapes at the canvas level
    /// </summary>
    public interface IAttachedDrawing
    {
        /// <summary>
        /// Adds a ellipse shape onto the graphics canvas
        /// </summary>
        /// <param name="rectangle">The Coordinates to locate the ellipse</param>
        /// <param name="backBrush">The brush to fill the ellipse.</param>
        /// <returns>Uinque shape id.</returns>
        string AddEllipseShape(Rect rectangle, Brush backBrush);

        /// <summary>
        /// Adds a ellipse shape onto the graphics canvas
        /// </summary>
        /// <param name="rectangle">The Coordinates to locate the ellipse</param>
        /// <param name="drawingParams">Drawing parameters</param>
        /// <param name="allowScale">Flag to indicate whether scaling is allowed or not</param>
        /// <returns>Uinque shape id.</returns>
        string AddEllipseShape(Rect rectangle, DrawingParams drawingParams, bool allowScale);

        /// <summary>
        /// Adds an image shape onto the graphics canvas
        /// </summary>
        /// <param name="rectangle">A rectangle defining the shape co-ordinates</param>
        /// <param name="imagePath">The path of the image file</param>
        /// <param name="allowScale">Flag to indicate whether scaling is allowed or not</param>
        /// <returns>Unique id for the added entity on the canvas</returns>
        string AddImageShape(Rect rectangle, Uri imagePath, bool allowScale);

        /// <summary>
        /// Adds an image shape onto the graphics canvas
        /// </summary>
        /// <param name="location">A point defining the top left corner of the shape co-ordinates</param>
        /// <param name="imagePath">The path of the image file</param>
        /// <param name="allowScale">Flag to indicate whether scaling is allowed or not</param>
        /// <returns>Unique id for the added entity on the canvas</returns>
        string AddImageShape(Point location, Uri imagePath, bool allowScale);

        /// <summary>
        /// To add a rectangle shape
        /// </summary>
        /// <param name="rectangle">The Coordinates to locate the Rectangle</param>
        /// <param name="backBrush">The brush to fill the rectangle</param>
        /// <returns>Unique Id to identify the shape.</returns>
        string AddRectShape(Rect rectangle, Brush backBrush);

        /// <summary>
        /// To add a rectangle shape
        /// </summary>
        /// <param name="rectangle">The Coordinates to locate the Rectangle</param>
        /// <param name="drawingParams">Drawing parameters</param>
        /// <param name="allowScale">Flag to indicate whether scaling is allowed or not</param>
        /// <returns>Unique Id to identify the shape.</returns>
        string AddRectShape(Rect rectangle, DrawingParams drawingParams, bool allowScale);

        /// <summary>
        /// To add a Text Shape on the canvas
        /// </summary>
        /// <param name="location">The Coordinates to locate the Text</param>
        /// <param name="Text">The text to display</param>
        /// <param name="drawingParams">The DrawingParams object holding the visual properties </param>
        /// <param name="allowScale">Flag to indicate whether scaling is allowed or not</param>
        /// <returns>uniqueShapeID</returns>
        string AddTextShape(Point location, string Text, TextDrawingParams drawingParams, bool allowScale);

        /// <summary>
        /// Deletes the graphical shape from the canvas based on its unique ID
        /// </summary>
        /// <param name="uniqueShapeID"> Unique ID of the shape.</param>
        void DeleteShape(string uniqueShapeID);

        /// <summary>
        /// Add the window control
        /// </summary>
        /// <param name="wpfControl">The control to add</param>
        /// <param name="location">The location of the control</param>
        /// <param name="size">The size of the control</param>
        /// <param name="allowScale">Whether the control can be scaled or not</param>
        /// <returns>Whether the control is added or not</returns>
        bool AddControl(UIElement wpfControl, Point location, Size size, bool allowScale = true);

        /// <summary>
        /// Deletes the specified control from the canvas
        /// </summary>
        /// <param name="wpfControl">The control to delete</param>
        /// <returns>true if the control is found and removed else false</returns>
        bool DeleteControl(UIElement wpfControl);

        /// <summary>
        /// Updates the control's location and size on the canvas
        /// </summary>
        /// <param name="wpfControl">The control to update</param>
        /// <param name="location">The location of the control</param>
        /// <param name="size">The size of the control</param>
        /// <param name="allowScale">Whether the control can be scaled or not</param>
        /// <returns>Whether the control is updated or not</returns>
        bool UpdateControl(UIElement wpfControl, Point location, Size size, bool allowScale = true);

        /// <summary>
        /// Deletes all the controls on the canvas
        /// </summary>
        void DeleteAllControls();

        /// <summary>
        /// To add a free form shape
        /// </summary>
        /// <param name="drawingData">The Coordinates to draw the free form drawing</param>
        /// <param name="backBrush">The brush to fill the polygon</param>
        /// <param name="drawingParamters">Drawing parameters</param>
        /// <returns>Unique Id to identify the shape.</returns>
        string AddFreeFormShape(string drawingData, Brush backBrush, DrawingParams drawingParamters = null);
    }
}

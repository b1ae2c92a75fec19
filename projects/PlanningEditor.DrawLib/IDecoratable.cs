using PlanningEditor.DrawLib.Globals;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib
{
    /// <summary>
    /// Exposes the common elements of a decoratable shape.
    /// A decorator may be a simple pen class object or a text object located either on a line or on a rectangle.
    /// </summary>
    public interface IDecoratable
    {
        /// <summary>
        /// Set or retrieve the property that allows or prevents decoration on a said rectangle.
        /// </summary>
        bool AllowDecorate { get; set; }

        /// <summary>
        /// Removes all the decorator drawings from the display.
        /// </summary>
        void ClearDecorators();

        /// <summary>
        /// Provides the list of decorations to the shape.
        /// </summary>
        /// <returns>A list of rectgangular bounds representing possible locations for decoration on a shape.</returns>
        IList<Rect> GetAllDecoratorBounds();

        /// <summary>
        /// Draws the decorators before the shape is drawn in case the shape has been set to transparent.
        /// </summary>
        /// <param name="drawingContext">The context of the drawing canvas object.</param>
        void DecorateBeforeShapeDrawing(DrawingContext drawingContext);

        /// <summary>
        /// Draws the decorators after the shape is drawn.
        /// </summary>
        /// <param name="drawingContext">The context of the drawing canvas object.</param>
        void DecorateAfterShapeDrawing(DrawingContext drawingContext);
    }

    /// <summary>
    /// Exposes the elements of any groupable shape.
    /// </summary>
    public interface IGroupable
    {
        /// <summary>
        /// The boolean property that allows or prevents grouping of the said shape.
        /// </summary>
        bool IsGrouped { get; set; }

        /// <summary>
        /// The unique identifier of the group.
        /// </summary>
        string GroupId { get; set; }
    }

    /// <summary>
    /// Exposes the special properties of a line decorator.
    /// A line decorator might be a simple line which can be decorated with any text stating associated info.
    /// </summary>
    public interface ILineDecoratable : IDecoratable
    {
        /// <summary>
        /// Records whether the automatic decorator placement has already been done, and
        /// AutoDecoratorRect holds where it placed it.
        /// </summary>
        bool AutoDecoratorPlacementDone { get; set; }

        Rect AutoDecoratorRect { get; set; }

        /// <summary>
        /// List of all possible decorator locations on the shape.
        /// </summary>
        /// <returns>List of decoration bounds on the line.</returns>
        IList<Rect> GetPossibleDecoratorLocationBounds();

        /// <summary>
        /// Holds at most one decorator per position, since positions are the dictionary keys.
        /// </summary>
        IDictionary<LineDecoratorPosition, Decorator> Decorators { get; }

        //Draws a decoratation on the specified position
        /// <summary>
        /// Draws a line as a line/text decoration at the position specified in LineDecoratorPosition enum.
        /// </summary>
        /// <param name="position">The location on the shape.</param>
        /// <param name="drawing">The display object as decoration.</param>
        void Decorate(LineDecoratorPosition position, Decorator drawing);
    }

    /// <summary>
    /// Exposes all the methods and properties of a movable shape.
    /// </summary>
    public interface IMovable
    {
        /// <summary>
        /// Get or set the boolean property which allows or prevents the movement of a selected shape.
        /// </summary>
        bool AllowMove { get; set; }

        /// <summary>
        /// Moves the selected shape by the distance in deltaX and deltaY from its initial point.
        /// </summary>
        /// <param name="deltaX">The number of pixels in X-direction from its initial position.</param>
        /// <param name="deltaY">The number of pixels in Y-direction from its initial position.</param>
        void Move(double deltaX, double deltaY);

        /// <summary>
        /// targetPoint is used as a delta in PolyLineShape. Returns true when the moved shape stays
        /// within targetBounds.
        /// </summary>
        bool CanMove(Rect targetBounds, Point targetPoint);
    }

    /// <summary>
    /// Exposes all the elements of a shape that can be decorated with text or images.
    /// A RectDecoratable is typically a Rectange/RotateRectangle Shape object.
    /// </summary>
    public interface IRectDecoratable : IDecoratable
    {
        /// <summary>
        /// Provides a dictionary of decorator objects and its decoration position on the shape.
        /// </summary>
        IDictionary<DecoratePosition, Decorator> Decorators { get; }

        /// <summary>
        /// Draws a rectanle as a line/text decoration at the position specified in DecoratePosition enum.
        /// </summary>
        /// <param name="position">The location on the shape.</param>
        /// <param name="drawing">The display object as decoration.</param>
        void Decorate(DecoratePosition position, Decorator drawing);
    }

    /// <summary>
    /// Rectangle shape described by its four edges, as used for RectangleShape and similar shapes.
    /// </summary>
    public interface IRectangleShape
    {
        /// <summary>
        /// Gets or sets the left most point of the rectangle.
        /// </summary>
        /// <value>The left.</value>
        double Left
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the right most point of the rectangle.
        /// </summary>
        /// <value>The right.</value>
        double Right
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the top most point of the rectangle.
        /// </summary>
        /// <value>The top.</value>
        double Top
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the bottom most point of the rectangle.
        /// </summary>
        /// <value>The bottom.</value>
        double Bottom
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the rectangle formed based on the left, right, top and bottom most points of the rectangle.
        /// </summary>
        /// <value>The rectangle.</value>
        Rect Rectangle
        {
            get;
        }

        /// <summary>
        /// Gets or sets a value indicating whether allow close from UI to the rectangle.
        /// </summary>
        /// <value><c>true</c> if [visible close]; otherwise, <c>false</c>.</value>
        bool AllowClose
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the delete icon rectangle bound based on its location on the rectangle.
        /// </summary>
        /// <returns></returns>
        Rect GetDeleteIconBounds();
    }

    /// <summary>
    /// Exposes the elements of a shape that can be resized.
    /// The resizing involves changing the dimension of the shape but not with reference to scaling.
    /// </summary>
    public interface IResizable
    {
        /// <summary>
        /// Allows or prevents resizing through the selection handles.
        /// </summary>
        bool AllowResize { get; set; }

        /// <summary>
        /// Resizes the shape to the new description provided by the point on the specified handle.
        /// </summary>
        /// <param name="point">The new co-ordinates of the handle.</param>
        /// <param name="handleNumber">The specified handle.</param>
        void ResizeSelectionHandleTo(Point point, int handleNumber);
    }

    /// <summary>
    /// Exposes all the elements of a shape that can be resized based on angles.
    /// </summary>
    public interface IRotatable
    {
        /// <summary>
        /// Gets or sets the boolean property that allows or disallows rotation of the shape.
        /// </summary>
        bool AllowRotate { get; set; }

        /// <summary>
        /// Rotation in degrees about CenterPoint, as used by RectangleShape in its RotateTransform.
        /// </summary>
        double Angle { get; set; }

        /// <summary>
        /// Gets the centre location of the shape.
        /// </summary>
        Point CenterPoint { get; }

        /// <summary>
        /// Rotates the shape based on the new angle value provided from the specified handle.
        /// </summary>
        /// <param name="angle">The new angle value.</param>
        /// <param name="handleNumber">The specified handle.</param>
        void RotateHandleTo(double angle, int handleNumber);

        /// <summary>
        /// Reports whether rotating to the given angle keeps the shape within targetBounds.
        /// </summary>
        bool CanRotate(Rect targetBounds, double angle);
    }

    /// <summary>
    /// Exposes a common element for ccalculating a scale action on any gven shape object.
    /// </summary>
    public interface IScaleConfigurable
    {
        /// <summary>
        /// Allows or prevents scaling of the shape.
        /// </summary>
        bool AllowScale { get; set; }
    }

    /// <summary>
    /// Exposed the basic elements of a shape that can be selected by mouse interactions.
    /// </summary>
    public interface ISelectable
    {
        /// <summary>
        /// Indicates if a shape object supports mouse interactions that causes selection of the object.
        /// </summary>
        bool SupportsSelection { get; }

        /// <summary>
        /// Indicates if a shape is selected as result of mouse interaction.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Lock state of the shape, separate from whether it is selected.
        /// </summary>
        LockMode LockMode { get; set; }
    }
}

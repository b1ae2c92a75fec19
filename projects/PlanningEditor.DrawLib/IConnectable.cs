using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib
{
    /// <summary>
    /// Exposes the common properties of all connectable shape.
    /// </summary>
    public interface IConnectable
    {
        //The id of the shape that offers the connection points.
        string ID { get; }

        //Gets the number of connection points on the shape.
        int ConnectionHandleCount { get; }

        //Allows or prevents the connection transaction of the shape.
        bool AllowConnection { get; set; }

        //Indicates if any object is already connected to this shape.
        bool IsConnectionSet { get; set; }

        //Retrieves or sets the brush used to draw the connection hooks or handles.
        Brush ConnectionHandleBrush { get; set; }

        //Retrieves the dictionary of shape-corner connection hook pair.
        IDictionary<ConnectionShape, ConnectionCorner> ConnectionHooks { get; set; }

        //Provides a generic list of connection shapes close to the currently selected shape on a given connection point.
        IList<ConnectionShape> GetConnectionShapeList { get; }

        /// <summary>
        /// Finds and returns the hooking connection point handle at the particular hit test point provided by mouse click.
        /// </summary>
        /// <param name="point">Provides the hit test point of the mouse click.</param>
        /// <returns>The integer value of the connection point or connection point handle number.</returns>
        int FindConnectionPoint(Point point);

        /// <summary>
        /// For the particular conneciton point-handle, provides the connection point cubical rectangular bounds.
        /// </summary>
        /// <param name="handleNumber">The identifying number of the connection point handle.</param>
        /// <returns>The rectangular bounds surrounding the connection point.</returns>
        Rect GetConnectionHandleRectangle(int handleNumber);

        /// <summary>
        /// Draws the connection handles or hooks to any connectable shape.
        /// </summary>
        /// <param name="drawingContext">The blank canvas object or context on which to draw the object.</param>
        void DrawConnectionPoints(DrawingContext drawingContext);

        /// <summary>
        /// Draws the highlight around the given connection handle within the given rectangle.
        /// </summary>
        void DrawConnectionSelectionRectangle(DrawingContext drawingContext, Rect rectangle, int handleNumber);

        /// <summary>
        /// Provides the point value of the connection point handle.
        /// </summary>
        /// <param name="handleNumber">The identifying number of the connection point handle.</param>
        /// <returns>The connection point as (X, Y) co-ordinates on the canvas.</returns>
        Point GetConnectionPointFromHandle(int handleNumber);

        /// <summary>
        /// Provides the point value of the connection point handle.
        /// </summary>
        /// <param name="Corner">Indicating the position of the connection corner on the shape to provide the co-ordinates.</param>
        /// <returns>The connection point as (X, Y) co-ordinates on the canvas.</returns>
        Point GetConnectionPoint(ConnectionCorner Corner);

        /// <summary>
        /// Maps a handle number to the corner it stands for, which is the key type used in
        /// ConnectionHooks.
        /// </summary>
        ConnectionCorner GetConnectionCornerFromHandle(int handleNumber);
    }
}

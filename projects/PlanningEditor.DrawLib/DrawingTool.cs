using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PlanningEditor.DrawLib.Shapes;
using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor.DrawLib
{
    internal enum CanvasContextMenuCommand
    {
        None,

        SelectAll,

        UnselectAll,

        Delete,

        DeleteAll,

        MoveToFront,

        MoveToBack,

        Lock,

        UnLock,

        Group,

        Ungroup
    }

    /// <summary>
    /// Specifies the current state of the mouse handling tool in diagraming canvas.
    /// </summary>
    public enum DrawingMode
    {
        None,

        Normal,

        Rectangle,

        Ellipse,

        Polygon,

        Polyline,

        Image,

        Pan,

        RulerCalibration,

        Connection,

        AutoConnection,

        Text,

        /// <summary>
        /// The names the toolbar uses: Select is the pointer (Normal), Panning is Pan, Calibration
        /// is RulerCalibration, FreeHand draws a polygon, ConnectionShape is Connection.
        /// </summary>
        Select = Normal,
        Panning = Pan,
        Calibration = RulerCalibration,
        FreeHand = Polygon,
        ConnectionShape = Connection
    }

    /// <summary>
    /// Lets the host change the default context menu items, adding to them or replacing them.
    /// </summary>
    public delegate IEnumerable<MenuItem> ContextMenuItemSource(IEnumerable<MenuItem> basicCanvasContextMenuItems);

    /// <summary>
    /// Represents the location of hit test information involing a shape.
    /// </summary>
    public enum HitInfo
    {
        /// <summary>
        /// Indicates if the mouse click point is outside the shape.
        /// </summary>
        None,

        /// <summary>
        /// Indicates that the click point contains the shape.
        /// </summary>
        Shape,

        /// <summary>
        /// Indicates that the click point contains the caption.
        /// </summary>
        Caption,

        /// <summary>
        /// Indicates that the click point contains the caption and the shape.
        /// </summary>
        ShapeAndCaption,

        /// <summary>
        /// Indicates that the click point contains a handle of the selected shape.
        /// </summary>
        Handle,

        /// <summary>
        /// The names the shapes use for a hit on their body (Shape) or on body and caption
        /// (ShapeAndCaption); Shape | Caption is ShapeAndCaption.
        /// </summary>
        Body = Shape,
        Fill = Shape,
        Stroke = Shape,
        Full = ShapeAndCaption,
        FillCaption = ShapeAndCaption,
        CaptionAndBounds = ShapeAndCaption
    }
}

/*
 * Lets the user join two connectable shapes with two mouse releases, then takes the connection's
 * path from the canvas's AutoConnect helper instead of the clicked points. OnMouseMove keeps
 * connectableObject pointing at the shape whose connection point is under the pointer, and drags
 * the pending connection's free end. OnMouseUp uses that shape first as the source, creating and
 * adding a ConnectionShape, and on a later release as the destination. A release therefore acts
 * only after a hover has found a shape, and DeInitialize resets the fields after completion,
 * Escape or reactivation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;
using ConnectionShape = PlanningEditor.DrawLib.Shapes.ConnectionShape;

namespace PlanningEditor.DrawLib.Controls
{
    public class AutoConnectionControl : DrawingControlObject
    {
        /// <summary>
        /// Connection being drawn; it is non-null from the release that starts it until it
        /// completes or is cancelled.
        /// </summary>
        ConnectionShape newConnection;

        /// <summary>
        /// OnMouseMove sets this to the first connection-enabled shape whose FindConnectionPoint
        /// returns zero or more. It becomes null when the last shape checked misses, and keeps its
        /// old value when no visible shape allows connection.
        /// </summary>
        IConnectable connectableObject;
        IConnectable sourceObject;
        IConnectable destinationObject;
        ConnectionShapeArgs drawingShapeArgs;
        ConnectionShapeArgs shapeArgs;
        /// <summary>
        /// Pointer position saved together with a hover hit, and null after a miss;
        /// OnEscapeKeyPress replays it.
        /// </summary>
        private Point? escPoint = null;

        public override void SetCursor(DrawingEditorCanvas drawingCanvas)
        {
            // Reactivating the tool drops a half-built connection: it is unhooked from its source,
            // the source's IsConnectionSet is cleared, and its visual is removed by ID.
            if (newConnection != null && sourceObject != null)
            {
                sourceObject.ConnectionHooks.Remove(newConnection);
                sourceObject.IsConnectionSet = false;
                drawingCanvas.ShapeVisualList.RemoveItem(newConnection.ID, newConnection);
            }
            DeInitialize();
            base.SetCursor(drawingCanvas);
        }

        public override void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {

        }

        public override void OnMouseMove(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)
        {
            Point currentPoint = e.GetPosition(drawingCanvas);
            if (drawingCanvas.GetUserVisibleBounds().Contains(currentPoint))
            {
                // Once a source is chosen the canvas keeps the mouse, so moves and the finishing
                // release still arrive here.
                if (sourceObject != null && !drawingCanvas.IsMouseCaptured)
                    drawingCanvas.CaptureMouse();

                drawingCanvas.Cursor = Cursors.Cross;

                int cpoint = -1;

                List<IConnectable> connectableObjects = drawingCanvas.VisibleShapeList.OfType<IConnectable>().ToList();
                foreach (IConnectable item in connectableObjects)
                {
                    if (item.AllowConnection)
                    {
                        //Retrieve the connectable object over which the mouse is traveling
                        cpoint = item.FindConnectionPoint(currentPoint);
                        connectableObject = cpoint >= 0 ? item : null;
                        escPoint = cpoint < 0 ? (Point?)null : currentPoint;
                        if (cpoint >= 0)
                            break;
                    }
                }
                

                if (newConnection == null)
                    return;

                // Passing SelectionHandleCount as the handle number moves the last handle, so the
                // loose end follows the pointer.
                newConnection.ResizeSelectionHandleTo(currentPoint, newConnection.SelectionHandleCount);

            }
            else
            {
                drawingCanvas.Cursor = CanvasUtils.DefaultCursor;

                //Make sure the mouse isnt captured
                if (drawingCanvas.IsMouseCaptured)
                    drawingCanvas.ReleaseMouseCapture();
            }
        }

        public override void OnMouseUp(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            Point currentPoint = e.GetPosition(drawingCanvas);
            if (connectableObject != null)
            {
                int cpoint = connectableObject.FindConnectionPoint(currentPoint);

                if (sourceObject == null)
                {
                    // A connection starts only while the canvas's current shape arguments are
                    // ConnectionShapeArgs, which serve as the style template.
                    if (drawingCanvas.ShapeArgs != null && drawingCanvas.ShapeArgs is ConnectionShapeArgs)
                    {
                        drawingShapeArgs = drawingCanvas.ShapeArgs as ConnectionShapeArgs;

                        // Accepted handles run from 1 to ConnectionHandleCount. With four handles,
                        // 1–4 start a connection, while 0 or a miss (-1) do not.
                        if (drawingShapeArgs!=null && cpoint > 0 && cpoint <= connectableObject.ConnectionHandleCount)
                        {
                            // The first point is the handle's own position, not the pointer, and
                            // moving is switched off; the style fields are copied from the
                            // template.
                            shapeArgs = new ConnectionShapeArgs(drawingCanvas.ShapeArgs.ShapeID)
                                            {
                                                Points = { connectableObject.GetConnectionPointFromHandle(cpoint) },
                                                ActualScale = drawingCanvas.Scale,
                                                AdditionalInfo = drawingShapeArgs.AdditionalInfo,
                                                AllowMove = false,
                                                AllowResize = drawingShapeArgs.AllowResize,
                                                ArrowStyle = drawingShapeArgs.ArrowStyle,
                                                ArrowAlignment = drawingShapeArgs.ArrowAlignment,
                                                Caption = drawingShapeArgs.Caption,
                                                DrawingArgs = drawingShapeArgs.DrawingArgs,
                                                IsSelected = drawingShapeArgs.IsSelected,
                                                ToolTip = drawingShapeArgs.ToolTip,
                                                Visible = drawingShapeArgs.Visible,
                                                LineStyle = drawingShapeArgs.LineStyle,
                                                Source = (connectableObject as IShape).ID,
                                                SourceCorner = connectableObject.GetConnectionCornerFromHandle(cpoint)
                                            };

                            //throw the connection object into the list of shapes on the canvas
                            newConnection = new ConnectionShape(shapeArgs);
                            newConnection.SourceShape = connectableObject;
                            AddNewObject(drawingCanvas, newConnection);

                            //make a record that connection has started
                            sourceObject = connectableObject;

                            sourceObject.ConnectionHooks.Add(newConnection, shapeArgs.SourceCorner);

                            //set the active status to indicate connection has begun
                            sourceObject.IsConnectionSet = true;
                        }
                    }
                }
                else
                {
                    // The destination must also be hit on a handle from 1 to
                    // ConnectionHandleCount; any other release falls through to the bend-point
                    // step below.
                    if (cpoint > 0 && cpoint <= connectableObject.ConnectionHandleCount)
                    {
                        //record that connection has ended and set the necessary properties
                        destinationObject = connectableObject;
                        newConnection.DestinationShape = connectableObject;
                        IShape dest = connectableObject as IShape;
                        // A destination that is not an IShape ends the method here with
                        // destinationObject already set, skipping the hook, the routing and the
                        // reset below.
                        if (dest == null)
                        {
                            return;
                        }

                        newConnection.DestinationID = dest.ID;
                        newConnection.DestinationCorner = connectableObject.GetConnectionCornerFromHandle(cpoint);
                        destinationObject.ConnectionHooks.Add(newConnection, newConnection.DestinationCorner);

                        //end connection process
                        destinationObject.IsConnectionSet = true;

                        // This call runs while the destination's IsConnectionSet is still true;
                        // both flags are cleared only afterwards.
                        destinationObject.FindConnectionPoint( connectableObject.GetConnectionPointFromHandle( cpoint ));
                        sourceObject.IsConnectionSet = false;
                        destinationObject.IsConnectionSet = false;

                        ////////// Finding Auto connect point./////////////////
                        var curArgs = (ConnectionShapeArgs)newConnection.GetArgs();
                        // The completed arguments go to AutoConnect, and the returned points
                        // replace every point collected so far, including bend points from earlier
                        // releases.
                        ConnectionShapeArgs connectionShapeArg = drawingCanvas.AutoConnect.GetConnectionArgs(curArgs);
                        newConnection.Points = connectionShapeArg.Points.ToArray();

                        newConnection.ConnectionComplete = true;

                        // The base handler acts on the canvas's last shape: it normalizes it,
                        // returns to Normal mode, releases capture, reports the new shape and
                        // rearranges the z-order.
                        base.OnMouseUp(drawingCanvas, e);
                        // This runs after the base handler's z-order pass, so the send-to-back is
                        // the last change to the order.
                        CanvasUtils.SendToBack(drawingCanvas, newConnection.ID);
                        // Resetting here leaves newConnection null, so the bend-point step below
                        // does nothing for this release.
                        DeInitialize();
                    }
                }
            }

            // While a connection is pending, a release off any valid handle adds a bend point if
            // it is inside GetBounds. This also runs on the starting release, so a start at handle
            // point H with the pointer at P gives [H, P].
            if (sourceObject == null || destinationObject == null)
            {
                if (newConnection != null)
                {
                    if (drawingCanvas.GetBounds().Contains(currentPoint))
                    {
                        newConnection.AddPoint(currentPoint);
                    }
                }
            }
        }

        private void DeInitialize()
        {
            newConnection = null;
            connectableObject = null;
            sourceObject = null;
            destinationObject = null;
        }

        public override void OnEscapeKeyPress(DrawingEditorCanvas drawingCanvas)
        {
            drawingCanvas.ActiveDrawingMode = DrawingMode.Normal;
            drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
            if (connectableObject != null)
            {
                // FindConnectionPoint is called at the last hover position, between setting and
                // clearing IsConnectionSet on the hovered shape.
                connectableObject.IsConnectionSet = true;
                connectableObject.FindConnectionPoint(escPoint.Value);
                connectableObject.IsConnectionSet = false;
            }

            if (newConnection != null)
            {
                sourceObject.ConnectionHooks.Remove(newConnection);
                sourceObject.IsConnectionSet = false;

                // The visual is removed only when the canvas's last shape is this connection,
                // matched by ID.
                ConnectionShape shape = drawingCanvas[drawingCanvas.ShapeCount - 1] as ConnectionShape;
                if (shape != null && newConnection != null)
                {
                    if (shape.ID == newConnection.ID)
                        drawingCanvas.ShapeVisualList.RemoveItem(shape.ID, shape);
                }

                DeInitialize();
            }
        }
    }
}

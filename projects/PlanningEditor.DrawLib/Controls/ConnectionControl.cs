/*
 * Lets the user draw a connection between connectable shapes. A release on a connection handle
 * starts it, releases elsewhere add bend points, and a release on a handle completes it with the
 * collected points as its path. OnMouseMove finds the shape under the pointer and drags the
 * connection's free end. OnMouseUp reads that result from connectableObject, so a hover must come
 * before the release. sourceObject and destinationObject mark the phase; DeInitialize clears them
 * after completion or Escape, and SetCursor discards any half-built connection.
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
    internal class ConnectionControl : DrawingControlObject
    {
        /// <summary>
        /// Pending connection; it is added to the canvas on the starting release.
        /// </summary>
        ConnectionShape newConnection;

        /// <summary>
        /// Hover result: the first connection-enabled visible shape with a hit, or null. It is left
        /// unchanged when no visible shape allows connection.
        /// </summary>
        IConnectable connectableObject;
        IConnectable sourceObject;
        IConnectable destinationObject;
        ConnectionShapeArgs drawingShapeArgs;
        ConnectionShapeArgs shapeArgs;
        /// <summary>
        /// Hover position saved with a hit; null after a miss.
        /// </summary>
        private Point? escPoint = null;

        public override void SetCursor(DrawingEditorCanvas drawingCanvas)
        {
            // Any half-built connection is unhooked, removed from the canvas and dropped from this
            // tool's state when the tool is activated again.
            if (newConnection != null && sourceObject != null)
            {
                sourceObject.ConnectionHooks.Remove(newConnection);
                sourceObject.IsConnectionSet = false;

                // The canvas's last shape is taken as the pending connection and removed only when
                // its ID matches; an empty canvas yields null.
                ConnectionShape shape = drawingCanvas.ShapeCount > 0 ? drawingCanvas[drawingCanvas.ShapeCount - 1] as ConnectionShape : null;
                if (shape != null && shape.ID == newConnection.ID)
                    drawingCanvas.ShapeVisualList.RemoveItem(shape.ID, shape);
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
                // Capturing the mouse once a source exists keeps events arriving while the
                // connection is stretched towards a destination.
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
                        // Both values are overwritten for each connection-enabled shape until one
                        // hits, so a miss on the last shape checked leaves them null.
                        connectableObject = cpoint >= 0 ? item : null;
                        escPoint = cpoint < 0 ? (Point?)null : currentPoint;
                        if (cpoint >= 0)
                            break;
                    }
                }
                

                if (newConnection == null)
                    return;

                // The connection's last handle, numbered SelectionHandleCount, tracks the pointer.
                newConnection.ResizeSelectionHandleTo(currentPoint, newConnection.SelectionHandleCount);

            }
            else
            {
                // Leaving the visible area resets the cursor and releases capture without touching
                // the pending connection.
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
                    // Without ConnectionShapeArgs on the canvas no connection can start.
                    if (drawingCanvas.ShapeArgs != null && drawingCanvas.ShapeArgs is ConnectionShapeArgs)
                    {
                        drawingShapeArgs = (ConnectionShapeArgs)drawingCanvas.ShapeArgs;

                        // Handle 0 and misses are rejected; valid handles are 1 through
                        // ConnectionHandleCount.
                        if (cpoint > 0 && cpoint <= connectableObject.ConnectionHandleCount)
                        {
                            // The connection starts from the handle's position with moving
                            // disabled; caption, styles and arrows come from the canvas template.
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

                            // Adding also makes the connection the only selected shape and
                            // captures the mouse.
                            AddNewObject(drawingCanvas, newConnection);

                            //make a record that connection has started
                            sourceObject = connectableObject;

                            // Hooking at the source corner registers the connection with the
                            // starting shape.
                            sourceObject.ConnectionHooks.Add(newConnection, shapeArgs.SourceCorner);

                            //set the active status to indicate connection has begun
                            sourceObject.IsConnectionSet = true;
                        }
                    }
                }
                else
                {
                    // A release that is not on a valid handle becomes a bend point in the step
                    // below.
                    if (cpoint > 0 && cpoint <= connectableObject.ConnectionHandleCount)
                    {
                        //record that connection has ended and set the necessary properties
                        destinationObject = connectableObject;
                        newConnection.DestinationShape = connectableObject;
                        IShape dest = connectableObject as IShape;
                        // A destination that is not an IShape gets DestinationShape set but no ID,
                        // corner or hook, and the state is not reset.
                        if (dest != null)
                        {
                            newConnection.DestinationID = dest.ID;
                            newConnection.DestinationCorner = connectableObject.GetConnectionCornerFromHandle(cpoint);
                            destinationObject.ConnectionHooks.Add(newConnection, newConnection.DestinationCorner);

                            //end connection process
                            destinationObject.IsConnectionSet = true;

                            // This runs with the destination's IsConnectionSet still true; both
                            // flags are cleared afterwards.
                            destinationObject.FindConnectionPoint( connectableObject.GetConnectionPointFromHandle( cpoint ));
                            sourceObject.IsConnectionSet = false;
                            destinationObject.IsConnectionSet = false;
                            newConnection.ConnectionComplete = true;
                            // The reset comes before the base call, so the bend-point step below
                            // finds no pending connection.
                            DeInitialize();
                        }

                        // This runs even when the destination is not an IShape: it finalises
                        // whatever shape is last on the canvas and returns to Normal mode.
                        base.OnMouseUp(drawingCanvas, e);
                    }
                }
            }

            // Example: a start on handle point H with the release at P gives [H, P]. Each later
            // release at Q off a handle appends Q, if Q is inside GetBounds.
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
            // The hover lookup is replayed at escPoint on the hovered shape, with IsConnectionSet
            // set around the call.
            if (connectableObject != null)
            {
                connectableObject.IsConnectionSet = true;
                connectableObject.FindConnectionPoint(escPoint.Value);
                connectableObject.IsConnectionSet = false;
            }

            if (newConnection != null)
            {
                // Cancelling unhooks the connection from its source before the visual is removed.
                sourceObject.ConnectionHooks.Remove(newConnection);
                sourceObject.IsConnectionSet = false;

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

/*
 * Turns mouse input on the drawing canvas into selecting, moving, resizing, rotating and deleting
 * shapes, rubber-band selection, and delayed tooltips. OnMouseDown hit-tests the pointer, chooses
 * a UserAction, remembers the target shape and captures the mouse. OnMouseMove then applies the
 * pointer delta according to that mode, and scrolls the enclosing ScrollViewer when a moved shape
 * nears a viewport edge. OnMouseUp finishes the shape, releases capture, resets the mode to None
 * and raises either a shape-event or a selection-changed notification on the canvas. The mode, the
 * target shapes, previousPoint and movedShapeList carry state from one call to the next, so the
 * three handlers must run in down, move, up order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace PlanningEditor.DrawLib.Controls
{
    using Globals;
    using Shapes;
    using System.Timers;

    /// <summary>
    /// This event handler tries to handle all the user interaction with the 
    /// shapes on the drawing canvas:
    ///     - Allow the user to selection shapes
    ///     - Allow the user to move shapes around the canvas
    ///     - Allow the user to resize the selected shapes
    ///     - Etc.
    /// </summary>
    internal class CanvasEventHandler : DrawingControl
    {
        #region enum UserAction : int

        /// <summary>
        /// The gesture in progress between a left mouse down and its mouse up; None means no
        /// gesture is active.
        /// </summary>
        private enum UserAction : int
        {
            None = 0,
            Move = 1,
            Resize = 2,
            Rotate = 3,
            Selection = 4,
            MultipleSelection = 5,
            DoubleClick = 6,
            Delete=7
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Set by OnMouseDown, read by OnMouseMove to choose what a drag does, and reset to None by
        /// OnMouseUp or by a mouse up without capture.
        /// </summary>
        private UserAction userActionMode;
        /// <summary>
        /// Handle number hit at mouse down; it is passed back to ResizeSelectionHandleTo on every
        /// drag step, so the same handle is dragged for the whole gesture.
        /// </summary>
        private int resizeHandleNumber = -1;
        private IResizable resizeShapeObject;
        private IRotatable rotateShapeObject;
        private IShape moveShapeObject;
        /// <summary>
        /// Pointer position from the previous mouse event; OnMouseMove overwrites it each step, so
        /// moves are applied as small increments, not as offsets from the press point.
        /// </summary>
        private Point previousPoint = new Point(0, 0);
        /// <summary>
        /// Vector from the rotated shape's center to the press point; each drag step measures its
        /// angle against the current pointer vector.
        /// </summary>
        private Vector rotateStartVector = new Vector();
        /// <summary>
        /// The shape's angle at mouse down; the rotation angle is always this base plus the
        /// measured turn, so rounding does not accumulate across steps.
        /// </summary>
        double initialAngle = 0;
        /// <summary>
        /// Shapes that actually moved during the current drag, keyed by ID so each is reported
        /// once; cleared at mouse down and after reporting at mouse up.
        /// </summary>
        private IDictionary<string, IShape> movedShapeList = new Dictionary<string, IShape>();
        /// <summary>
        /// Connections attached to the moved shape, read at mouse up so each can be refreshed and
        /// reported.
        /// </summary>
        private IList<ConnectionShape> connectionShapeList;
        private readonly DrawingEditorCanvas drawCanvas;
        /// <summary>
        /// Snapshot of shape arguments taken at each left mouse down, keyed by shape ID;
        /// Dictionary.Add throws on a repeated key, so the selection is expected to hold distinct
        /// IDs.
        /// </summary>
        private IDictionary<string, ShapeArgs> OldPropertiesTracker = new Dictionary<string, ShapeArgs>();

        #endregion

        #region Constructors

        #region Public CanvasEventHandler(DrawingEditorCanvas canvas)

        /// <summary>
        /// Subscribes to the canvas's two System.Timers timers; their Elapsed events arrive on a
        /// thread-pool thread, which is why both handlers hand their work to the canvas Dispatcher.
        /// </summary>
        public CanvasEventHandler(DrawingEditorCanvas canvas)
        {
            drawCanvas = canvas;
            
            drawCanvas.ToolTipShowDelayTimer.Elapsed += new System.Timers.ElapsedEventHandler(toolTipShowDelayTimer_Elapsed);
            drawCanvas.ToolTipShowDurationTimer.Elapsed += new System.Timers.ElapsedEventHandler(toolTipShowDurationTimer_Elapsed);
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes the text only when the shared tooltip border holds a TextBlock; any other child
        /// is left as it is.
        /// </summary>
        private void UpdateToolTipBorder(string toolTipText)
        {
            if (drawCanvas.DefaultToolTipBorder.Child is TextBlock)
            {
                (drawCanvas.DefaultToolTipBorder.Child as TextBlock).Text = toolTipText;
            }
        }

        /// <summary>
        /// Closes the tooltip once the show duration runs out and stops the timer so it fires only
        /// once per start; the UI work is queued with BeginInvoke because WPF objects may only be
        /// changed on their own thread.
        /// </summary>
        void toolTipShowDurationTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Action toolTipShowDurationTimerAction = () =>
            {
                drawCanvas.CustomToolTip.IsOpen = false;
                drawCanvas.ToolTipShowDurationTimer.Stop();
            };

            drawCanvas.Dispatcher.BeginInvoke(toolTipShowDurationTimerAction);
        }

        /// <summary>
        /// Opens the tooltip after the delay and stops the timer. Both timers start together, so
        /// the tooltip stays visible from the end of the delay until the end of the duration, and
        /// only when the duration is the longer of the two.
        /// </summary>
        void toolTipShowDelayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Action toolTipShowDurationTimerAction = () =>
            {
                drawCanvas.CustomToolTip.IsOpen = true;
                drawCanvas.ToolTipShowDelayTimer.Stop();
            };

            drawCanvas.Dispatcher.BeginInvoke(toolTipShowDurationTimerAction);
        }

        #endregion

        #region Public Override DrawingControl Methods

        #region public override void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)

        /// <summary>
        /// Decides the gesture for a press. Handles of already selected shapes are checked first,
        /// then the close icon, then shapes under the pointer topmost first, and finally an empty
        /// area starts a rubber band. The canvas captures the mouse in every left-button case,
        /// including delete.
        /// </summary>
        public override void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            // Any press hides a pending or open tooltip so it cannot appear during a drag.
            drawCanvas.ToolTipShowDelayTimer.Stop();
            drawCanvas.ToolTipShowDurationTimer.Stop();
            drawCanvas.CustomToolTip.IsOpen = false;

            // The right button only changes the selection and starts no gesture.
            if (e.ChangedButton == MouseButton.Right)
            {
                OnMouseDown_Right(drawingCanvas, e);
                return;
            }
            Point point = e.GetPosition(drawingCanvas);
            // The mode starts at None; each later branch runs only if no earlier check has claimed
            // the press.
            userActionMode = UserAction.None;

            IShape newShapeObj = null;
            OldPropertiesTracker.Clear();

            foreach (IShape shape in drawingCanvas.Selection)
            {
                OldPropertiesTracker.Add(shape.ID, shape.GetArgs());

                HitInfo hitTestResult;

                // A hit test result above zero is a handle number; zero or below is treated as no
                // handle for this shape.
                int handleNum = shape.MakeHitTest(point, out hitTestResult);

                if (handleNum <= 0)
                { //The handles of resizing and rotation start from 1.
                    // The delete icon exists only on rectangle shapes that allow closing. The loop
                    // does not stop here, so a handle hit on a later selected shape still replaces
                    // Delete with Resize or Rotate.
                    if (shape is IRectangleShape && (shape as IRectangleShape).AllowClose == true)
                    {
                        if ((shape as IRectangleShape).GetDeleteIconBounds().Contains(point) == true)
                        { //If we are going to delete the shape
                            userActionMode = UserAction.Delete;
                            newShapeObj = shape;
                        }
                    }

                }
                else
                {
                    // For these kinds the handle number is converted to a CursorDirection through
                    // its decimal string; a failed parse skips the shape instead of starting a
                    // gesture.
                    if (shape.ShapeKind == ShapeKind.Rectangle || shape.ShapeKind == ShapeKind.Ellipse || shape.ShapeKind == ShapeKind.Text)
                    {
                        CursorDirection cursorDirection;
                        var parseResult=Enum.TryParse(handleNum.ToString(), out cursorDirection);
                        if (parseResult == false)
                            continue;

                        newShapeObj = shape;

                        if (cursorDirection == CursorDirection.RotateTopCenter)
                        {
                            userActionMode = UserAction.Rotate;
                            rotateShapeObject = newShapeObj as IRotatable;
                            if (rotateShapeObject != null)
                            {
                                // Example: center (100,100) and press at (100,60) give a start
                                // vector of (0,-40).
                                rotateStartVector = Point.Subtract(point, rotateShapeObject.CenterPoint);
                                initialAngle = rotateShapeObject.Angle;

                            }
                            // Only the group of the handled shape stays selected, so the drag
                            // affects that group alone.
                            CanvasUtils.DeselectAll(drawingCanvas);
                            CanvasUtils.SelectGroup(drawingCanvas, newShapeObj);
                        }
                        else
                        {
                            userActionMode = UserAction.Resize;
                            resizeShapeObject = newShapeObj as IResizable;
                            resizeHandleNumber = handleNum;
                            CanvasUtils.DeselectAll(drawingCanvas);
                            CanvasUtils.SelectGroup(drawingCanvas, newShapeObj);
                        }
                        // The first selected shape whose handle is hit wins; the other selected
                        // shapes are not examined.
                        break;
                    }
                    else if (shape is IResizable)
                    {
                        newShapeObj = shape;
                        userActionMode = UserAction.Resize;
                        resizeShapeObject = newShapeObj as IResizable;
                        resizeHandleNumber = handleNum;
                        CanvasUtils.DeselectAll(drawingCanvas);
                        CanvasUtils.SelectGroup(drawingCanvas, newShapeObj);
                        break;
                    }
                }
            }
            // Deletion happens at once on the press through the shape factory. The mode stays
            // Delete, so the selection and rubber-band branches below are skipped.
            if (userActionMode == UserAction.Delete && newShapeObj != null)
            { //User is going to delete the selected shape
                ShapeFactory.Instance.DeleteShape(newShapeObj.ID);
            }


            // Starts a fresh record for this gesture; OnMouseMove fills it again during a move.
            movedShapeList.Clear();

            HitInfo lastHitTestResult = HitInfo.None;
            IShape selectedShape = null;
            if (userActionMode == UserAction.None)
            { //Case if its still in selecting mode
                // Reversing the visible list walks shapes from topmost to bottommost, so the first
                // interior hit is the shape the user sees on top.
                foreach (IShape curShape in drawingCanvas.VisibleShapeList.Reverse())
                {
                    newShapeObj = curShape;
                    if (newShapeObj.MakeHitTest(point, out lastHitTestResult) == 0)
                    {
                        // The tracker is empty only when nothing was selected before the press.
                        if (OldPropertiesTracker.Count == 0)
                        { //Store the shape data so that we can undo the action later
                            OldPropertiesTracker.Add(curShape.ID, curShape.GetArgs());
                        }
                        moveShapeObject = newShapeObj;
                        selectedShape = newShapeObj;
                        break;
                    }
                    else if (lastHitTestResult == HitInfo.Caption || lastHitTestResult == HitInfo.ShapeAndCaption)
                    { //If we hit the caption
                        selectedShape = newShapeObj;  //Take note that we hit the caption!
                    }
                }

                // A double click on a shape or on its caption starts caption editing, even when
                // the interior of the shape was not hit.
                if (selectedShape != null && e.ClickCount >= 2)
                { //User has double-clicked ..

                    drawingCanvas.EditCaptionText(selectedShape);  //Enter the caption editting mode!
                }

                if (moveShapeObject != null)
                {
                    // One click starts a move; a second click of a double click is recorded as
                    // DoubleClick, which moves nothing.
                    userActionMode = e.ClickCount == 1 ? UserAction.Move : UserAction.DoubleClick;

                    // A plain click on an unselected shape replaces the selection, while a click
                    // on an already selected shape keeps the whole selection so it can be dragged
                    // together.
                    if (Keyboard.Modifiers != ModifierKeys.Control && !moveShapeObject.IsSelected)
                    {
                        CanvasUtils.DeselectAll(drawingCanvas);
                    }

                    if (Keyboard.Modifiers == ModifierKeys.Control && moveShapeObject.IsSelected == true)
                    { //If we Ctrl-Click on a selected shape, then we should Unselect it!
                        moveShapeObject.IsSelected = false;
                    }
                    else
                    {
                        CanvasUtils.SelectGroup(drawingCanvas, moveShapeObject);
                    }

                    drawingCanvas.Cursor = Cursors.SizeAll;

                    if (drawingCanvas.SelectionCount == 1)
                    { //Set Left,Top for the new Path Marker if single shape is selected 
                        IRectangleShape singleRect = drawingCanvas.Selection.Single() as IRectangleShape;
                        if (singleRect != null)
                        {
                            // The top-left of the single selected rectangle becomes the canvas
                            // context point; OnMouseMove keeps it updated and OnMouseUp resets it.
                            drawingCanvas.CurrentContextPoint = new Point(singleRect.Left, singleRect.Top);
                        }
                    }

                    // The clicked shape is moved to the front of the ID list, or left out if
                    // Ctrl-click deselected it. Example: selection A, B, C with B clicked gives B,
                    // A, C.
                    var allShapeIDs = drawingCanvas.Selection.Select(shape => shape.ID);
                    var convertToList = allShapeIDs.ToList();
                    convertToList.Remove(moveShapeObject.ID);
                    if (moveShapeObject.IsSelected)
                        convertToList.Insert(0, moveShapeObject.ID);

                    drawingCanvas.NotifyCanvasOnSelectionChanged(convertToList);
                }
            }

            // Nothing was hit, so a rubber band starts; holding Ctrl keeps the current selection
            // so the band adds to it.
            if (userActionMode == UserAction.None)
            { //Still in selection mode
                if (Keyboard.Modifiers != ModifierKeys.Control)
                {
                    CanvasUtils.DeselectAll(drawingCanvas);
                }

                // A 1 by 1 rectangle at the press point with caption and info hidden; OnMouseMove
                // stretches it as the pointer moves.
                var rectargs = new RectShapeArgs(null) {Left = point.X, Top = point.Y, Height = 1, Width = 1, ActualScale = drawingCanvas.Scale, Caption=new Caption(){Visible=false}, AdditionalInfo=new Info(){Visible=false}};
                var shape = new RubberBandSelection(rectargs);
                // Added as the last visual; OnMouseMove and OnMouseUp find the band as the last
                // shape of the canvas.
                drawingCanvas.ShapeVisualList.AddItem(shape.ID, shape);

                userActionMode = UserAction.Selection;
            }
            // The first drag step measures its delta from the press point.
            previousPoint = point;

            // With capture, move and up events still arrive when the pointer leaves the canvas;
            // without capture OnMouseMove ignores drags and OnMouseUp only resets the mode.
            drawingCanvas.CaptureMouse();
        }

        /// <summary>
        /// Removes a leftover rubber band, finds the topmost shape under the pointer and adjusts
        /// the selection so it contains that shape, then reports the selection.
        /// </summary>
        private void OnMouseDown_Right(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            // Only the last shape can be a rubber band, because OnMouseDown appends it at the end.
            RubberBandSelection rbs = drawingCanvas[drawingCanvas.ShapeCount - 1] as RubberBandSelection;
            if (rbs != null)
            {
                drawCanvas.ShapeVisualList.RemoveItem(rbs.ID, rbs);
            }

            Point location = e.GetPosition(drawingCanvas);
            IShape curShape = null;
            HitInfo lastHitTestResult;

            foreach (IShape shape in drawingCanvas.VisibleShapeList.Reverse())
            {
                if (shape.MakeHitTest(location, out lastHitTestResult) == 0)
                {
                    curShape = shape;
                    break;
                }
            }

            // The selection is kept only when a shape was hit that is already part of a selection
            // of two or more shapes; otherwise it is cleared.
            if (curShape == null || !curShape.IsSelected || drawingCanvas.SelectionCount <= 1)
                CanvasUtils.DeselectAll(drawingCanvas);

            // A hit shape that is not selected becomes selected together with its group; a miss
            // leaves the selection empty.
            if (curShape != null && !curShape.IsSelected)
                CanvasUtils.SelectGroup(drawingCanvas, curShape);

            var allShapeIDs = drawingCanvas.Selection.Select(shape => shape.ID);
            drawingCanvas.NotifyCanvasOnSelectionChanged(allShapeIDs);
        }

        #endregion

        #region public override void OnMouseMove(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)

        /// <summary>
        /// Stops both timers and closes the tooltip so it cannot open after the pointer has left
        /// the canvas.
        /// </summary>
        public override void OnMouseLeave(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)
        {
            drawCanvas.ToolTipShowDelayTimer.Stop();
            drawCanvas.ToolTipShowDurationTimer.Stop();
            drawCanvas.CustomToolTip.IsOpen = false;
        }

        /// <summary>
        /// Updates the tooltip and hover cursor when no gesture is active, and otherwise applies
        /// the current drag step for the gesture that OnMouseDown chose.
        /// </summary>
        public override void OnMouseMove(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)
        {
            // Middle or right drags only reset the cursor.
            if (e.MiddleButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed)
            {
                drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
                return;
            }

            Rect canvasBounds = drawingCanvas.GetBounds();

            Point point = e.GetPosition((drawingCanvas));
            Cursor newCursor = null;

            HitInfo hitTestResult;

            #region Show proper tooltip

            // Every move restarts both timers, so a tooltip appears only after the pointer rests
            // on a shape for the full delay.
            if (drawCanvas.ToolTipConfig.IsEnable)
            {
                drawCanvas.ToolTipShowDelayTimer.Stop();
                drawCanvas.ToolTipShowDurationTimer.Stop();

                if (drawingCanvas.CustomToolTip.IsOpen)
                    drawingCanvas.CustomToolTip.IsOpen = false;

                // Tooltips and shape cursors are looked up only when no gesture is active.
                if (userActionMode == UserAction.None)
                {
                    // The topmost interior hit decides the tooltip; a shape's own cursor is kept
                    // only when it differs from the default.
                    foreach (IShape curShape in drawingCanvas.VisibleShapeList.Reverse())
                    {
                        if (curShape.MakeHitTest(point, out hitTestResult) == 0)
                        {
                            if (curShape.DefaultCursor != CanvasUtils.DefaultCursor)
                            {
                                newCursor = curShape.DefaultCursor;
                            }

                            // A shape without a tooltip closes the tooltip and ends the search, so
                            // shapes underneath are not used.
                            if (curShape.ToolTip == null)
                            {
                                drawingCanvas.CustomToolTip.IsOpen = false;
                                break;
                            }

                            // Text tooltips go into the shared border's TextBlock; a blank string
                            // shows nothing. Any other tooltip object becomes the content as it
                            // is.
                            if (curShape.ToolTip is string)
                            {
                                var toolTipText = curShape.ToolTip.ToString();

                                if (String.IsNullOrWhiteSpace(toolTipText))
                                {
                                    drawingCanvas.CustomToolTip.IsOpen = false;
                                    break;
                                }

                                UpdateToolTipBorder(toolTipText);
                                
                                drawingCanvas.CustomToolTip.Content = drawCanvas.DefaultToolTipBorder;
                                drawCanvas.ToolTipShowDelayTimer.Start();
                                drawCanvas.ToolTipShowDurationTimer.Start();
                                break;
                            }

                            drawingCanvas.CustomToolTip.Content = curShape.ToolTip;
                            drawCanvas.ToolTipShowDelayTimer.Start();
                            drawCanvas.ToolTipShowDurationTimer.Start();
                            break;
                        }
                    }
                }
            }

            #endregion

            // With the button released this is a hover; a handle of a selected shape sets the
            // cursor and the method returns before any drag logic.
            if (e.LeftButton == MouseButtonState.Released)
            { //Only cares if we release the left mouse button
                //Check whether the mouse hits the resize handle
                for (int i = 0; i < drawingCanvas.SelectionCount; i++)
                {
                    IShape curShape = drawingCanvas.Selection.ElementAt(i);
                    int handleNum = curShape.MakeHitTest(point, out hitTestResult);

                    if (handleNum > 0)
                    { //Get the default cursor for the shape 
                        newCursor = curShape.GetSelectionHandleCursor(handleNum);
                        break;
                    }
                }

                // The fallback applies only when neither the hovered shape nor a handle supplied a
                // cursor.
                if (newCursor == null)
                {
                    //If the mouse doesn't hit a resize handle of the shapes, use the default cursor
                    newCursor = CanvasUtils.DefaultCursor;
                }

                drawingCanvas.Cursor = newCursor;
                return;
            }

            // A pressed button without capture belongs to no gesture started here, so nothing is
            // changed.
            if (drawingCanvas.IsMouseCaptured == false)
                return;

            // Example: previous (100,50) and current (104,47) give dx 4 and dy -3.
            double dx = point.X - previousPoint.X;
            double dy = point.Y - previousPoint.Y;
            previousPoint = point;

            if (userActionMode == UserAction.Resize && resizeShapeObject != null)
            {
                if (resizeShapeObject is ConnectionShape)
                {
                    // For a connection, handle 1 and the last handle are its end points, and
                    // dragging them is ignored.
                    if (resizeHandleNumber == 1 || resizeHandleNumber == (resizeShapeObject as ConnectionShape).GetHandleCount())
                        // Don't allow 1st and last point + handles to be resized!
                        return;
                }

                // Steps with the pointer outside the canvas bounds are skipped, so the shape keeps
                // its last size inside the canvas.
                if (canvasBounds.Contains(point))
                {
                    resizeShapeObject.ResizeSelectionHandleTo(point, resizeHandleNumber);
                }

            }
            else if (userActionMode == UserAction.Rotate && rotateShapeObject != null)
            {
                Vector currentRotateVector = Point.Subtract(point, rotateShapeObject.CenterPoint);
                // Vector.AngleBetween gives signed degrees from -180 to 180. Example: start
                // (0,-40) and current (40,0) give 90, so a base angle of 10 becomes 100 after
                // rounding to whole degrees.
                double rotateAngle = Vector.AngleBetween(rotateStartVector, currentRotateVector);

                double rotateDegree = initialAngle + Math.Round(rotateAngle, 0);

                // An angle that CanRotate rejects for the canvas bounds is skipped, and the shape
                // keeps its last accepted angle.
                if (rotateShapeObject.CanRotate(drawingCanvas.GetBounds(), rotateDegree) == true)
                {
                    rotateShapeObject.RotateHandleTo(rotateDegree, (int)CursorDirection.RotateTopCenter);
                }
            }
            else if (userActionMode == UserAction.Move)
            {
                // First pass: any non-connection shape that may not move, or would leave the
                // canvas, blocks the whole step, so a group keeps its layout. A connection that
                // cannot move never blocks the others.
                bool canAllMove = true;

                foreach (IShape shapeObj in drawingCanvas.Selection)
                {
                    if (shapeObj is IMovable)
                    {
                        IMovable movableObj = (IMovable)shapeObj;

                        if (movableObj.AllowMove == true && movableObj.CanMove(canvasBounds, new Point(dx, dy)) == true)
                        {
                            if (!movedShapeList.ContainsKey(shapeObj.ID))
                            {
                                movedShapeList.Add(shapeObj.ID, shapeObj);
                            }

                            canAllMove &= canAllMove;
                        }
                        else if (movableObj is ConnectionShape == false)
                        {
                            canAllMove = false;
                        }
                    }
                }

                #region Move the shapes

                // Second pass repeats the per-shape check, so a connection that failed it stays in
                // place while the other shapes move by the delta.
                if (canAllMove == true)
                { //If all of the selected shapes are able to move within the drawing canvas
                    foreach (IShape shapeObj in drawingCanvas.Selection)
                    {
                        if (shapeObj is IMovable)
                        {
                            IMovable movableObj = (IMovable)shapeObj;

                            if (movableObj.AllowMove == true && movableObj.CanMove(canvasBounds, new Point(dx, dy)) == true)
                                movableObj.Move(dx, dy);
                        }
                    }
                }

                #endregion

                #region Scroll the canvas if shape is too close to the edge
                if (drawingCanvas.SelectionCount == 0)
                {
                    return;
                }
                else if (drawingCanvas.SelectionCount == 1)
                {
                    // Coordinates are multiplied by the canvas Scale before they are compared with
                    // the ScrollViewer's viewport and offsets. Example: Left 100 at scale 1.5
                    // becomes 150.
                    IShape singleShape = drawingCanvas.Selection.Single();
                    Rect shapeRect = Rect.Empty;

                    if (singleShape is IRectangleShape)
                    {
                        IRectangleShape singleRect = (IRectangleShape)singleShape;
                        drawingCanvas.CurrentContextPoint = new Point(singleRect.Left, singleRect.Top);
                        shapeRect = new Rect(singleRect.Left * drawingCanvas.Scale, singleRect.Top * drawingCanvas.Scale,
                                                (singleRect.Right - singleRect.Left) * drawingCanvas.Scale,
                                                (singleRect.Bottom - singleRect.Top) * drawingCanvas.Scale);
                        MonitorShapeMovementAndScrollCanvas(shapeRect, drawingCanvas);
                    }
                    else if ((singleShape.ShapeKind == ShapeKind.Polygon))
                    {
                        shapeRect = singleShape.Bounds;
                        shapeRect = new Rect(shapeRect.Left * drawingCanvas.Scale, shapeRect.Top * drawingCanvas.Scale, shapeRect.Width * drawingCanvas.Scale,
                                                                shapeRect.Height * drawingCanvas.Scale);

                        MonitorShapeMovementAndScrollCanvas(shapeRect, drawingCanvas);
                    }
                }
                else
                {
                    // Empty bounds are dropped. X comes from the rect with the smallest Left, Y
                    // from the Top of the rect with the smallest Bottom, and width and height from
                    // the gaps between those and the rects at the other end of each ordering.
                    IEnumerable<Rect> shapeRectCollection = drawingCanvas.Selection.Select(shapeItem => shapeItem.Bounds);
                    shapeRectCollection = shapeRectCollection.Where(rect => !rect.IsEmpty);

                    var boundRect = new
                    {
                        minX = shapeRectCollection.OrderBy(p => p.Left).First(),
                        maxX = shapeRectCollection.OrderBy(p => p.Left).Last(),
                        minY = shapeRectCollection.OrderBy(p => p.Bottom).First(),
                        maxY = shapeRectCollection.OrderBy(p => p.Bottom).Last()
                    };

                    Rect shapeRect = new Rect();


                    shapeRect.X = boundRect.minX.X;
                    shapeRect.Y = boundRect.minY.Y;
                    shapeRect.Width = Math.Abs(boundRect.maxX.X - boundRect.minX.X);
                    shapeRect.Height = Math.Abs(boundRect.maxY.Y - boundRect.minY.Y);
                    // Rect.Scale multiplies position and size, so the combined rect is in the same
                    // scaled units as the single-shape cases.
                    shapeRect.Scale(drawingCanvas.Scale, drawingCanvas.Scale);

                    MonitorShapeMovementAndScrollCanvas(shapeRect, drawingCanvas);
                }

                #endregion
            }
            else if (userActionMode == UserAction.Selection)
            { //Whilst we are doing a rubber band selection
                // The last shape is the rubber band added at mouse down; the pointer is passed to
                // it with MoveInterior as the handle number.
                drawingCanvas[drawingCanvas.ShapeCount - 1].ResizeSelectionHandleTo(point, (int)CursorDirection.MoveInterior);
            }
        }

        /// <summary>
        /// Hit-test callback with the same tooltip rules as OnMouseMove. It returns Continue only
        /// after starting a text tooltip, and Stop in every other case, including hits that are not
        /// shapes.
        /// </summary>
        public HitTestResultBehavior HitCallback(HitTestResult result)
        {
            if (result.VisualHit is IShape)
            {
                IShape curShape = (result.VisualHit as IShape);

                if (drawCanvas.CustomToolTip.IsOpen)
                {
                    drawCanvas.CustomToolTip.IsOpen = false;
                }

                if (userActionMode == UserAction.None)
                {
                    if (curShape.ToolTip == null)
                    {
                        drawCanvas.CustomToolTip.IsOpen = false;
                        return HitTestResultBehavior.Stop;
                    }

                    if (curShape.ToolTip is string)
                    {
                        string toolTipText = curShape.ToolTip.ToString();
                        if (String.IsNullOrWhiteSpace(toolTipText))
                        {
                            drawCanvas.CustomToolTip.IsOpen = false;
                            return HitTestResultBehavior.Stop;
                        }

                        UpdateToolTipBorder(toolTipText);
                        drawCanvas.CustomToolTip.Content = drawCanvas.DefaultToolTipBorder;
                        drawCanvas.ToolTipShowDelayTimer.Start();
                        drawCanvas.ToolTipShowDurationTimer.Start();
                        return HitTestResultBehavior.Continue;
                    }

                    drawCanvas.CustomToolTip.Content = curShape.ToolTip;
                    drawCanvas.ToolTipShowDelayTimer.Start();
                    drawCanvas.ToolTipShowDurationTimer.Start();

                    return HitTestResultBehavior.Stop;

                }
            }
            return HitTestResultBehavior.Stop;
        }

        /// <summary>
        /// Predicts from the shape's arguments whether moving it by dx and dy keeps it inside the
        /// canvas. Example: Left 10, Width 40 and dx -15 give left -5, which fails when the bounds
        /// start at 0.
        /// </summary>
        private bool CanExecuteMove(Rect canvasBounds, IShape shapeObj, double dx, double dy)
        {
            bool retVal = false;
            ShapeArgs shapeArgs = shapeObj.GetArgs();

            switch (shapeArgs.ShapeKind)
            {
                case ShapeKind.Rectangle:
                case ShapeKind.Ellipse:
                case ShapeKind.Image:
                case ShapeKind.Text:
                    RectShapeArgs rectArgs = (RectShapeArgs)shapeArgs;

                    var left = rectArgs.Left + dx;
                    var right = left + rectArgs.Width;
                    var top = rectArgs.Top + dy;
                    var bottom = top + rectArgs.Height;

                    var compositeRect = new Rect(left, top, Math.Abs(right - left), Math.Abs(bottom - top));
                    retVal = canvasBounds.Contains(compositeRect);
                    break;
                case ShapeKind.Polygon:
                    PolygonShapeArgs polygonArgs = (PolygonShapeArgs)shapeArgs;

                    // Polygons and connections pass only if every translated point stays inside
                    // the bounds; one outside point fails the check.
                    var pointsOutsideBorder = polygonArgs.Points.Where(point => !canvasBounds.Contains(point.X + dx, point.Y + dy));
                    retVal = pointsOutsideBorder.Count() == 0;
                    break;
                case ShapeKind.Connection:
                    ConnectionShapeArgs connectionShapeArgs = (ConnectionShapeArgs)shapeArgs;

                    pointsOutsideBorder = connectionShapeArgs.Points.Where(point => !canvasBounds.Contains(point.X + dx, point.Y + dy));
                    retVal = pointsOutsideBorder.Count() == 0;
                    break;
                // Kinds that are not listed are always allowed to move.
                default:
                    retVal = true;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Works only when the canvas sits directly in a Border inside a ScrollViewer; any other
        /// parent chain returns without scrolling.
        /// </summary>
        private void MonitorShapeMovementAndScrollCanvas(Rect shapeRect, DrawingEditorCanvas drawingCanvas)
        {
            if (drawingCanvas == null) return;
            if (drawingCanvas.Parent == null) return;
            var drawingCanvasBorder = drawingCanvas.Parent as Border;
            if (drawingCanvasBorder == null) return;
            if (drawingCanvasBorder.Parent == null) return;
            var drawingCanvasParentScrollViewer = drawingCanvasBorder.Parent as ScrollViewer;

            if (drawingCanvasParentScrollViewer != null)
            {
                // End of the visible area in scaled units. Example: viewport 800 and offset 200
                // give 1000, and the visible left edge is 200, which is treated as 0 when the view
                // is not scrolled.
                double endOfX = drawingCanvasParentScrollViewer.ViewportWidth + Math.Abs(drawingCanvasParentScrollViewer.HorizontalOffset);
                double endOfY = drawingCanvasParentScrollViewer.ViewportHeight + Math.Abs(drawingCanvasParentScrollViewer.VerticalOffset);
                double shapeLeftBoundary = Math.Abs(drawingCanvasParentScrollViewer.HorizontalOffset) > 0 ? endOfX - drawingCanvasParentScrollViewer.ViewportWidth : 0;
                double shapeTopBoundary = Math.Abs(drawingCanvasParentScrollViewer.VerticalOffset) > 0 ? endOfY - drawingCanvasParentScrollViewer.ViewportHeight : 0;

                //If shape extends to right edge or bottom
                bool isPastBoundary = false;
                double scrollToX = 0;
                double scrollToY = 0;
                double additioalScroll = 50;

                // Overshoot past the visible right edge. Example: Right 1030 with endOfX 1000
                // gives 30.
                if (shapeRect.Right > endOfX)
                {
                    scrollToX = shapeRect.Right - endOfX;
                    isPastBoundary = shapeRect.Right < additioalScroll;
                    additioalScroll = Math.Abs(additioalScroll);
                }

                if (shapeRect.Bottom > endOfY)
                {
                    scrollToY = shapeRect.Bottom - endOfY;
                    isPastBoundary = shapeRect.Bottom < additioalScroll;
                    additioalScroll = Math.Abs(additioalScroll);
                }

                //If shape extends to left edge or top
                if (shapeLeftBoundary > 0 && shapeRect.Left < shapeLeftBoundary)
                {

                    scrollToX = shapeLeftBoundary - shapeRect.Left;
                    isPastBoundary = shapeRect.Left < additioalScroll;
                    additioalScroll = -additioalScroll;
                }

                if (shapeTopBoundary > 0 && shapeRect.Top < shapeTopBoundary)
                {
                    scrollToY = shapeTopBoundary - shapeRect.Top;
                    isPastBoundary = shapeRect.Top < additioalScroll;
                    additioalScroll = -additioalScroll;
                }

                // isPastBoundary is overwritten by each matching edge check, so the last one
                // decides. Here the overshoot is used as the new offset, an axis without overshoot
                // keeps its visible edge, and an overshoot from 1 to 8 scrolls that axis to 0.
                if (isPastBoundary)
                {
                    double defaultScrollToX = scrollToX;
                    double defaultScrollToY = scrollToY;

                    scrollToX = scrollToX == 0 ? shapeLeftBoundary : scrollToX;
                    scrollToY = scrollToY == 0 ? shapeTopBoundary : scrollToY;

                    scrollToX = defaultScrollToX != 0 && defaultScrollToX <= 8 ? 0 : scrollToX;
                    scrollToY = defaultScrollToY != 0 && defaultScrollToY <= 8 ? 0 : scrollToY;

                    drawingCanvasParentScrollViewer.ScrollToHorizontalOffset(scrollToX);
                    drawingCanvasParentScrollViewer.ScrollToVerticalOffset(scrollToY);
                }
                else
                {
                    // An axis with at least 5 of overshoot moves from its offset by 50, with the
                    // sign flipped by each matching left or top check. Example: offset 200 and a
                    // right overshoot of 30 scroll to 250. Values below 5 are not applied.
                    scrollToX = scrollToX >= 5 ? Math.Abs(drawingCanvasParentScrollViewer.HorizontalOffset) + additioalScroll : 0;
                    scrollToX = scrollToX == 0 ? shapeLeftBoundary : scrollToX;

                    scrollToY = scrollToY >= 5 ? Math.Abs(drawingCanvasParentScrollViewer.VerticalOffset) + additioalScroll : 0;
                    scrollToY = scrollToY == 0 ? shapeTopBoundary : scrollToY;

                    if (scrollToX >= 5)
                    {
                        drawingCanvasParentScrollViewer.ScrollToHorizontalOffset(scrollToX);
                    }

                    if (scrollToY >= 5)
                    {
                        drawingCanvasParentScrollViewer.ScrollToVerticalOffset(scrollToY);
                    }
                }
            }
        }


        #endregion

        #region public override void OnMouseUp(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)

        /// <summary>
        /// Ends the current gesture: finishes the affected shape, releases capture, resets the
        /// mode, and raises one notification per moved shape, one shape event, or one selection
        /// change.
        /// </summary>
        public override void OnMouseUp(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            // Right-button work is all done on the press.
            if (e.ChangedButton == MouseButton.Right)
                return;

            // Without capture no gesture is active, so only the cursor and mode are reset.
            if (drawingCanvas.IsMouseCaptured == false)
            {
                drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
                userActionMode = UserAction.None;
                return;
            }

            drawingCanvas.CurrentContextPoint = new Point();
            ShapeEventMode? shapeEventCompleted = null;
            IShape curShape = null;


            // The resized shape becomes the subject of the ResizeShape event and is normalized and
            // refreshed before it is reported.
            if (resizeShapeObject != null)
            {
                shapeEventCompleted = ShapeEventMode.ResizeShape;
                curShape = (IShape)resizeShapeObject;

                curShape.Normalize();
                curShape.Refresh();

                resizeShapeObject = null;
            }

            if (rotateShapeObject != null)
            {
                shapeEventCompleted = ShapeEventMode.RotateShape;
                curShape = (IShape)rotateShapeObject;

                rotateShapeObject = null;
                rotateStartVector = new Vector();
            }

            // When the moved shape has connections, each one is normalized, refreshed and reported
            // as its own ResizeShape event before the move itself is recorded as MoveShape.
            if (userActionMode == UserAction.Move)
            {
                var connectionObj = moveShapeObject as IConnectable;
                if (connectionObj != null)
                {
                    connectionShapeList = connectionObj.GetConnectionShapeList;
                    foreach (ConnectionShape connListItem in connectionShapeList)
                    {
                        connListItem.AutoDecoratorPlacementDone = false;

                        shapeEventCompleted = ShapeEventMode.ResizeShape;
                        curShape = connListItem;
                        curShape.Normalize();
                        curShape.Refresh();

                        drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
                        drawingCanvas.ReleaseMouseCapture();
                        userActionMode = UserAction.None;

                        if (shapeEventCompleted.HasValue)
                        {
                            drawingCanvas.NotifyCanvasOnShapeEventChanged(shapeEventCompleted.Value, curShape);
                        }
                        else
                        {
                            var allShapeIDs = drawingCanvas.Selection.Select(shape => shape.ID);
                            drawingCanvas.NotifyCanvasOnSelectionChanged(allShapeIDs);
                        }
                    }
                    connectionObj = null;
                }

                shapeEventCompleted = ShapeEventMode.MoveShape;
                curShape = moveShapeObject;

                if (curShape != null)
                {
                    curShape.Normalize();
                    curShape.Refresh();
                }

                moveShapeObject = null;
            }

            // A double click reports its shape as DoubleClick; the shape did not move, because
            // OnMouseMove acts only in Move mode.
            if (userActionMode == UserAction.DoubleClick)
            {
                shapeEventCompleted = ShapeEventMode.DoubleClick;
                curShape = moveShapeObject;

                if (curShape != null)
                {
                    curShape.Normalize();
                    curShape.Refresh();
                }

                moveShapeObject = null;
            }

            // The band's rectangle is read before it is removed; every visible shape that
            // intersects it is added with its group to the current selection.
            if (userActionMode == UserAction.Selection)
            {
                RubberBandSelection rbs = drawingCanvas[drawingCanvas.ShapeCount - 1] as RubberBandSelection;
                if (rbs != null)
                {

                    Rect rect = rbs.Rectangle;
                    drawingCanvas.ShapeVisualList.RemoveItem(rbs.ID, rbs);

                    foreach (IShape curShape2 in drawingCanvas.VisibleShapeList)
                    {
                        if (curShape2.IntersectsWith(rect))
                        {
                            CanvasUtils.SelectGroup(drawingCanvas, curShape2);
                        }
                    }
                }
            }

            // Cursor, capture and mode are reset in every captured case before any notification is
            // raised.
            drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
            drawingCanvas.ReleaseMouseCapture();
            userActionMode = UserAction.None;


            // When shapes moved, each one is reported with the completed mode. With auto
            // connection on, selected connections are deselected during the reports and selected
            // again afterwards.
            if (shapeEventCompleted.HasValue)
            {
                if (movedShapeList.Count > 0)
                { //If we have moved any shape around.

                    List<IShape> selectedConnections = new List<IShape>();
                    if (drawCanvas.AllowAutoConnection)
                    {
                        foreach (IShape selShape in drawingCanvas.Selection)
                        {
                            if (selShape is ConnectionShape)
                            {
                                selectedConnections.Add(selShape);
                                selShape.IsSelected = false;
                            }
                        }
                    }
                    movedShapeList.Values.ToList().ForEach((shapeObject) =>
                    {
                        drawingCanvas.NotifyCanvasOnShapeEventChanged(shapeEventCompleted.Value, shapeObject);
                    });

                    if (drawingCanvas.AllowAutoConnection)
                    {
                        drawingCanvas.isLayoutChanged = true; //Specify that curve decorator needs redrawn!

                        var imageRects = new List<Rect>();
                        // Example: images at (0,0,100,100) and (200,50,50,50) join into
                        // (0,0,250,100), which the 15 inflation turns into (-15,-15,280,130) for
                        // rearranging connections.
                        imageRects = movedShapeList.Values.Where(item => item.ShapeKind == ShapeKind.Image).Select(item => ((IRectangleShape)item).Rectangle).ToList();

                        if (imageRects.Count > 0)
                        {
                            Rect unionRect = imageRects[0];
                            imageRects.ForEach(rect => unionRect = Rect.Union(unionRect, rect));

                            unionRect.Inflate(15, 15);
                            CanvasUtils.ArrangeConnections(drawingCanvas, unionRect);
                        }

                        selectedConnections.ForEach((selConnection) =>
                        {
                            selConnection.IsSelected = true;
                        });
                    }

                    movedShapeList.Clear();
                }
                else
                {
                    // A move that changed nothing is a plain click and is not reported as
                    // MoveShape; resize, rotate and double click are reported for their shape.
                    if (shapeEventCompleted.Value != ShapeEventMode.MoveShape)
                        drawingCanvas.NotifyCanvasOnShapeEventChanged(shapeEventCompleted.Value, curShape);
                }
            }
            else
            {
                // Without a shape event, such as a rubber band or a press on an empty area, only
                // the new selection is reported.
                var allShapeIDs = drawingCanvas.Selection.Select(shape => shape.ID);
                drawingCanvas.NotifyCanvasOnSelectionChanged(allShapeIDs);
            }
        }

        #endregion

        #region public override void SetCursor(DrawingEditorCanvas drawingCanvas)

        /// <summary>
        /// This handler always shows the default cursor when it becomes active; OnMouseMove changes
        /// it later.
        /// </summary>
        public override void SetCursor(DrawingEditorCanvas drawingCanvas)
        {
            drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
        }

        #endregion

        #region public override void SetShapeArgs(PlanningEditor.DrawLib.Globals.ShapeArgs shapeArgs)

        /// <summary>
        /// Shape arguments are not used by this handler, so this override does nothing.
        /// </summary>
        public override void SetShapeArgs(PlanningEditor.DrawLib.Globals.ShapeArgs shapeArgs)
        {
        }

        #endregion

        #region public override void OnEscapeKeyPress(DrawingEditorCanvas drawingCanvas)

        /// <summary>
        /// Escape does nothing here; a gesture that has started continues until the mouse button is
        /// released.
        /// </summary>
        public override void OnEscapeKeyPress(DrawingEditorCanvas drawingCanvas)
        { }

        #endregion

        #endregion
    }
}

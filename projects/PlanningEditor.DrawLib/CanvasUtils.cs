/*
 * Static helpers that edit a DrawingEditorCanvas and its shapes: fixed 5-unit nudges, resizes and
 * rotations; setting size, position, text, images and colours; selecting, grouping, locking and
 * deleting; and reordering the canvas's ShapeVisualList. Most edit methods cast the shape to a
 * capability interface and return quietly when the cast fails or the capability is switched off.
 * Otherwise they apply the change and call NotifyCanvasOnShapeEventChanged. Z-order methods first
 * move items within ShapeVisualList and then call ArrangeZOrder, which rebuilds the list bucket by
 * bucket in the order of the canvas's ZOrderList and keeps a background visual at index 0.
 * Connection helpers collect line geometry, parse a packed style string into the nested
 * ConnectionLineInfo and ArrowStyleInfo structs, reroute paths through the canvas's AutoConnect,
 * and move outer labels to spots that no other shape or label blocks.
 */
namespace PlanningEditor.DrawLib
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using PlanningEditor.DrawLib.Globals;
    using PlanningEditor.DrawLib.Shapes;

    #endregion

    /// <summary>
    ///     This class provides static methods for editing an instance of the DrawingEditorCanvas control.
    /// </summary>
    internal static class CanvasUtils
    {
        #region Public Properties

        /// <summary>
        ///     Get Default Cursor
        /// </summary>
        public static Cursor DefaultCursor
        {
            get
            {
                // Returns the stock WPF arrow cursor on every read; no field stores it.
                return Cursors.Arrow;
            }
        }

        #endregion

        #region Resize Members

        /// <summary>
        ///     Resize the shape on the left side.
        /// </summary>
        /// <param name="flag">
        ///     The flag.
        /// </param>
        public static void ResizeRectToleft(DrawingEditorCanvas drawingCanvas, IShape shapeObject, bool flag)
        {
            // Both casts must succeed: IRectangleShape supplies the edges used to build the target
            // point, and IResizable supplies the AllowResize switch checked below.
            var selected = shapeObject as IRectangleShape;
            var resizable = shapeObject as IResizable;
            if (resizable == null || selected == null)
            {
                return;
            }
            if (!resizable.AllowResize)
            {
                return;
            }
            // flag true moves the left edge 5 units further left, which widens the shape; false
            // moves it 5 units right, which narrows it. Example: Left 100 with flag true gives a
            // target X of 95.
            var dx = flag ? -5 : 5;
            double tempX = 0;
            double tempY = 0;
            tempX = selected.Left + dx;
            // Top is kept, so the tested point is the new top-left corner and only the horizontal
            // edge changes.
            tempY = selected.Top;
            // GetBounds gives the area the target point must stay inside. For rectangle-like kinds
            // CanExecute rejects a point outside it, and then nothing is resized and no event is
            // raised.
            var rect = drawingCanvas.GetBounds();
            if (CanvasUtils.CanExecute(rect, shapeObject, tempX, tempY))
            {
                // The point is applied only after the bounds check passes, so the notification
                // that follows always reports a change that was made.
                shapeObject.ResizeSelectionHandleTo(new Point(tempX, tempY), 8);
                drawingCanvas.NotifyCanvasOnShapeEventChanged(ShapeEventMode.ResizeShape, shapeObject);
            }
        }

        /// <summary>
        ///     Resize the shape on the right side.
        /// </summary>
        /// <param name="flag">
        ///     The flag.
        /// </param>
        public static void ResizeRectToRight(DrawingEditorCanvas drawingCanvas, IShape shapeObject, bool flag)
        {
            var selected = shapeObject as IRectangleShape;
            var resizable = shapeObject as IResizable;
            if (resizable == null || selected == null)
            {
                return;
            }
            if (!resizable.AllowResize)
            {
                return;
            }
            // flag true pushes the right edge 5 units outward and false pulls it in. Example:
            // Right 300 with flag true gives target X 305, tested with Y at Top, so the tested
            // point is the new top-right corner.
            var dx = flag ? 5 : -5;
            double tempX = 0;
            double tempY = 0;
            tempX = selected.Right + dx;
            tempY = selected.Top;
            var rect = drawingCanvas.GetBounds();
            // With a canvas 800 wide, a Right of 798 and flag true gives 803, which lies outside,
            // so the step is dropped rather than clipped to 800.
            if (CanvasUtils.CanExecute(rect, shapeObject, tempX, tempY))
            {
                shapeObject.ResizeSelectionHandleTo(new Point(tempX, tempY), 4);
                drawingCanvas.NotifyCanvasOnShapeEventChanged(ShapeEventMode.ResizeShape, shapeObject);
            }
        }

        /// <summary>
        ///     Resize the shape on the top.
        /// </summary>
        /// <param name="flag">
        ///     The flag.
        /// </param>
        public static void ResizeRectToTop(DrawingEditorCanvas drawingCanvas, IShape shapeObject, bool flag)
        {
            var selected = shapeObject as IRectangleShape;
            var resizable = shapeObject as IResizable;
            if (resizable == null || selected == null)
            {
                return;
            }
            if (!resizable.AllowResize)
            {
                return;
            }
            // flag true raises the top edge by 5 (dy is -5, since WPF's Y grows downward). X stays
            // at Left, so the tested point is the new top-left corner. Example: Top 0 with flag
            // true gives -5, which CanExecute refuses for rectangle-like kinds.
            var dy = flag ? -5 : 5;
            double tempX = 0;
            double tempY = 0;
            tempX = selected.Left;
            tempY = selected.Top + dy;
            var rect = drawingCanvas.GetBounds();
            if (CanvasUtils.CanExecute(rect, shapeObject, tempX, tempY))
            {
                shapeObject.ResizeSelectionHandleTo(new Point(tempX, tempY), 2);
                drawingCanvas.NotifyCanvasOnShapeEventChanged(ShapeEventMode.ResizeShape, shapeObject);
            }
        }

        /// <summary>
        ///     Resize the shape on the bottom.
        /// </summary>
        /// <param name="flag">
        ///     The flag.
        /// </param>
        public static void ResizeRectToBottom(DrawingEditorCanvas drawingCanvas, IShape shapeObject, bool flag)
        {
            var selected = shapeObject as IRectangleShape;
            var resizable = shapeObject as IResizable;
            if (resizable == null || selected == null)
            {
                return;
            }
            if (!resizable.AllowResize)
            {
                return;
            }
            // flag true lowers the bottom edge by 5. The tested point is (Left, Bottom + 5), the
            // new bottom-left corner.
            var dy = flag ? 5 : -5;
            double tempX = 0;
            double tempY = 0;
            tempX = selected.Left;
            tempY = selected.Bottom + dy;
            var rect = drawingCanvas.GetBounds();
            if (CanvasUtils.CanExecute(rect, shapeObject, tempX, tempY))
            {
                shapeObject.ResizeSelectionHandleTo(new Point(tempX, tempY), 6);
                drawingCanvas.NotifyCanvasOnShapeEventChanged(ShapeEventMode.ResizeShape, shapeObject);
            }
        }

        #endregion

        #region Rotate Memeber

        /// <summary>
        ///     Rotates the shape.
        /// </summary>
        /// <param name="flag">
        ///     The flag.
        /// </param>
        public static void RotateShape(
            DrawingEditorCanvas drawingCanvas, 
            IShape shapeObject, 
            bool flag, 
            Rect targetBounds)
        {
            // Only IRotatable shapes with AllowRotate set are turned; the method ignores any other
            // shape and sends no notification for it.
            var rotatable = shapeObject as IRotatable;
            if (rotatable == null)
            {
                return;
            }
            if (!rotatable.AllowRotate)
            {
                return;
            }
            // The step is relative: 5 degrees are added to the current Angle when flag is true and
            // subtracted otherwise. Example: Angle 30 becomes 35 or 25. This method does not wrap
            // the result into 0..360.
            double angle = flag ? 5 : -5;
            angle = rotatable.Angle + angle;
            // CanRotate judges the turned shape against the caller's targetBounds, not the canvas
            // bounds. When it refuses, the angle stays unchanged and no event is raised.
            if (rotatable.CanRotate(targetBounds, angle))
            {
                rotatable.RotateHandleTo(angle, 9);
                drawingCanvas.NotifyCanvasOnShapeEventChanged(ShapeEventMode.RotateShape, shapeObject);
            }
        }

        #endregion

        #region Edit Public Methods

        /// <summary>
        ///     Clear background
        /// </summary>
        public static void ClearBackground(DrawingEditorCanvas drawingCanvas)
        {
            // Only an item at index 0 that is a BackGroundVisual is removed. Any other first item,
            // such as a shape, is left in place, so this never deletes a shape.
            if (drawingCanvas.ShapeVisualList.Count > 0)
            {
                var background = drawingCanvas.ShapeVisualList[0] as BackGroundVisual;
                if (background != null)
                {
                    drawingCanvas.ShapeVisualList.RemoveItemAt(0);
                }
            }
            // The drawing setting is reset to None in every case, whether or not a visual was
            // removed above.
            drawingCanvas.BackGroundDrawing = new BackGroundDrawingArgs()
                                                  {
                                                      DrawingType =
                                                          BackGroundDrawingArgs.BackGroundType
                                                          .None
                                                  };
        }

        /// <summary>
        ///     Rotate a shape to the specified angle.
        /// </summary>
        /// <param name="angle">
        ///     The angle.
        /// </param>
        public static void RotateShape(
            DrawingEditorCanvas drawingCanvas, 
            IShape shapeObject, 
            double angle, 
            bool callback)
        {
            // Unlike the stepped overload, the angle here is absolute and is applied without a
            // CanRotate check.
            var rotatable = shapeObject as IRotatable;
            if (rotatable == null)
            {
                return;
            }
            if (!rotatable.AllowRotate)
            {
                return;
            }
            rotatable.RotateHandleTo(angle, 9);
            // With callback false the canvas is not told about the rotation, so a caller that
            // passes false must raise any notification it needs itself.
            if (callback)
            {
                drawingCanvas.NotifyCanvasOnShapeEventChanged(ShapeEventMode.RotateShape, shapeObject);
            }
        }

        /// <summary>
        ///     Update a shape with the specified size
        /// </summary>
        /// <param name="size">
        ///     The size.
        /// </param>
        public static void UpdateShapeSize(IShape shapeObject, Size size)
        {
            // Image shapes keep their size. For every other IRectangleShape, Left and Top stay
            // fixed and only Right and Bottom move.
            if (shapeObject.ShapeKind == ShapeKind.Image)
            {
                return;
            }
            var rect = shapeObject as IRectangleShape;
            if (rect == null)
            {
                return;
            }
            // Example: Left 10, Top 20 and size 50×30 give Right 60 and Bottom 50.
            rect.Right = rect.Left + size.Width;
            rect.Bottom = rect.Top + size.Height;
            // Refresh runs once, after both edges are set.
            shapeObject.Refresh();
        }

        /// <summary>
        ///     Update a shape's co-ordinates with the specified point.
        /// </summary>
        /// <param name="point">
        ///     The point.
        /// </param>
        public static void UpdateShapeCoordinates(IShape shapeObject, Point point)
        {
            var rect = shapeObject as IRectangleShape;
            if (rect == null)
            {
                return;
            }
            // Width and height must be captured before Left and Top change, because computing them
            // afterwards would use the new Left and Top and change the size. Example: bounds
            // 10,20–60,70 moved to (100,100) become 100,100–150,150.
            double width = rect.Right - rect.Left;
            double height = rect.Bottom - rect.Top;
            rect.Left = point.X;
            rect.Top = point.Y;
            rect.Right = rect.Left + width;
            rect.Bottom = rect.Top + height;
            shapeObject.Refresh();
        }

        /// <summary>
        ///     Update a text shape with the specified text.
        /// </summary>
        /// <param name="text">
        ///     The text.
        /// </param>
        public static void UpdateTextShape(IShape shapeObject, string text)
        {
            // Shapes that are not ITextShape are ignored; for text shapes the string replaces
            // EditableText.
            var textShape = shapeObject as ITextShape;
            if (textShape == null)
            {
                return;
            }
            textShape.EditableText = text;
        }

        /// <summary>
        /// Update shape text params
        /// </summary>
        /// <param name="shapeObject"></param>
        /// <param name="textDrawingParams"></param>
        public static void UpdateTextShape(IShape shapeObject, TextDrawingParams textDrawingParams)
        {
            // Uses the same filter as the string overload; the whole parameter set is handed to
            // the shape to apply.
            var textShape = shapeObject as ITextShape;
            if(textShape == null)
            {
                return;
            }
            textShape.UpdateTextParams(textDrawingParams);
        }

        /// <summary>
        ///     Update a shape's caption with the specified text.
        /// </summary>
        /// <param name="captionText">
        ///     The caption text.
        /// </param>
        public static void UpdateShapeCaptionText(IShape shapeObject, string captionText)
        {
            // No capability check is made; any IShape takes the caption.
            shapeObject.CaptionText = captionText;
        }

        /// <summary>
        ///     Update shape image
        /// </summary>
        /// <param name="imagePath">
        ///     The image path.
        /// </param>
        public static void UpdateShapeImage(IShape shapeObject, Uri imagePath)
        {
            // Each hard cast assumes that its kind always belongs to the one concrete class named.
            // A shape reporting Rectangle, Ellipse or Polygon that is some other class would throw
            // InvalidCastException. Shapes of every other kind are left unchanged.
            if (shapeObject.ShapeKind == ShapeKind.Rectangle)
            {
                ((RectangleShapeBase<RectShapeArgs>)shapeObject).CaptionImageIconSource = imagePath;
            }
            else if (shapeObject.ShapeKind == ShapeKind.Ellipse)
            {
                ((RectangleShapeBase<EllipseShapeArgs>)shapeObject).CaptionImageIconSource = imagePath;
            }
            else if (shapeObject.ShapeKind == ShapeKind.Polygon)
            {
                ((PolygonShape)shapeObject).CaptionImageIconSource = imagePath;
            }
        }

        /// <summary>
        ///     Update Image Source
        /// </summary>
        /// <param name="imageSource">
        ///     The image source.
        /// </param>
        public static void UpdateImageSource(IShape shapeObject, Uri imageSource)
        {
            // Only Image shapes take a new source, and the cast assumes that kind is always an
            // ImageShape.
            if (shapeObject.ShapeKind == ShapeKind.Image)
            {
                ((ImageShape)shapeObject).ImageShapeSource = imageSource;
            }
        }

        #endregion

        #region Edit Members

        /// <summary>
        ///     Move Rectangle(S) shape(s) to the down
        /// </summary>
        /// <param name="flag"></param>
        public static void MoveRectToDown(DrawingEditorCanvas drawingCanvas, IShape shapeObject, bool flag)
        {
            // CanMove checks the offset before Move is called, so a shape that would leave the
            // allowed area stays put and no MoveShape event is raised.
            var movable = shapeObject as IMovable;
            if (movable == null)
            {
                return;
            }
            if (!movable.AllowMove)
            {
                return;
            }
            // flag true gives dy +5, which is 5 units down in WPF coordinates; false gives -5.
            var dy = flag ? 5 : -5;
            var point = new Point(0, dy);
            // Unlike the resize methods, which use GetBounds, the allowed area here is built from
            // the canvas Width and Height with its origin at 0,0.
            var rect = new Rect(0, 0, drawingCanvas.Width, drawingCanvas.Height);
            // CanMove receives the offset packed in a Point (X = dx, Y = dy), not a target
            // position.
            if (movable.CanMove(rect, point))
            {
                movable.Move(0, dy);
                drawingCanvas.NotifyCanvasOnShapeEventChanged(ShapeEventMode.MoveShape, shapeObject);
            }
        }

        /// <summary>
        ///     Move Rectangle(S) shape(s) to the up
        /// </summary>
        /// <param name="flag"></param>
        public static void MoveRectToUp(DrawingEditorCanvas drawingCanvas, IShape shapeObject, bool flag)
        {
            var movable = shapeObject as IMovable;
            if (movable == null)
            {
                return;
            }
            if (!movable.AllowMove)
            {
                return;
            }
            var dy = flag ? 5 : -5;
            var point = new Point(0, dy);
            var rect = new Rect(0, 0, drawingCanvas.Width, drawingCanvas.Height);
            // Same check-then-move order as MoveRectToDown: the offset goes to CanMove and, only
            // if accepted, on to Move and the notification.
            if (movable.CanMove(rect, point))
            {
                movable.Move(0, dy);
                drawingCanvas.NotifyCanvasOnShapeEventChanged(ShapeEventMode.MoveShape, shapeObject);
            }
        }

        /// <summary>
        ///     Move Rectangle(S) shape(s) to the left
        /// </summary>
        /// <param name="flag"></param>
        public static void MoveRectToLeft(DrawingEditorCanvas drawingCanvas, IShape shapeObject, bool flag)
        {
            var movable = shapeObject as IMovable;
            if (movable == null)
            {
                return;
            }
            if (!movable.AllowMove)
            {
                return;
            }
            var dx = flag ? 5 : -5;
            var point = new Point(dx, 0);
            // The allowed area is again the canvas Width and Height from origin 0,0, and only the
            // X part of the offset is non-zero.
            var rect = new Rect(0, 0, drawingCanvas.Width, drawingCanvas.Height);
            if (movable.CanMove(rect, point))
            {
                movable.Move(dx, 0);
                drawingCanvas.NotifyCanvasOnShapeEventChanged(ShapeEventMode.MoveShape, shapeObject);
            }
        }

        /// <summary>
        ///     Move Rectangle(S) shape(s) to the right
        /// </summary>
        /// <param name="flag"></param>
        public static void MoveRectToRight(DrawingEditorCanvas drawingCanvas, IShape shapeObject, bool flag)
        {
            var movable = shapeObject as IMovable;
            if (movable == null)
            {
                return;
            }
            if (!movable.AllowMove)
            {
                return;
            }
            var dx = flag ? -5 : 5;
            var point = new Point(dx, 0);
            var rect = new Rect(0, 0, drawingCanvas.Width, drawingCanvas.Height);
            // A refused move leaves the shape unchanged and raises nothing.
            if (movable.CanMove(rect, point))
            {
                movable.Move(dx, 0);
                drawingCanvas.NotifyCanvasOnShapeEventChanged(ShapeEventMode.MoveShape, shapeObject);
            }
        }

        #endregion

        #region Selection Public Methods

        /// <summary>
        ///     Select all the shapes in canvas.
        /// </summary>
        public static void SelectAll(DrawingEditorCanvas drawingCanvas)
        {
            // ToList takes a snapshot, so changes that setting IsSelected makes to the canvas
            // lists cannot disturb the loop. Hidden shapes are not selected.
            var shapeList = drawingCanvas.VisibleShapeList.ToList();
            shapeList.ForEach(
                shapeItem =>
                    {
                        shapeItem.IsSelected = true;
                    });
        }

        /// <summary>
        ///     Deselect all the shapes in canvas(ie. Make them UnSelected).
        /// </summary>
        public static void DeselectAll(DrawingEditorCanvas drawingCanvas)
        {
            // The count check only skips work; an empty selection would give an empty loop anyway.
            if (drawingCanvas.SelectionCount > 0)
            {
                // The copy keeps the loop independent of Selection, which the IsSelected changes
                // may affect.
                var shapeList = drawingCanvas.Selection.ToList();
                shapeList.ForEach(
                    shapeItem =>
                        {
                            shapeItem.IsSelected = false;
                        });
            }
        }

        /// <summary>
        ///     Rubber band selection.
        /// </summary>
        /// <param name="rubberBandRect">
        /// </param>
        public static void RubberbandSelection(DrawingEditorCanvas drawingCanvas, Rect rubberBandRect)
        {
            // This only adds to the selection: shapes already selected stay selected, and nothing
            // outside the rectangle is deselected.
            foreach (IShape shapeItem in drawingCanvas.VisibleShapeList)
            {
                if (shapeItem.IntersectsWith(rubberBandRect))
                {
                    // A grouped shape that touches the rectangle pulls in every visible member of
                    // its group, even members that lie wholly outside the rectangle.
                    if (shapeItem.IsGrouped)
                    {
                        var selectedGroupedShapes =
                            drawingCanvas.VisibleShapeList.Where(item => item.IsGrouped && item.GroupId.Equals(shapeItem.GroupId));
                        selectedGroupedShapes.ToList().ForEach(shapeItem1 => shapeItem1.IsSelected = true);
                    }
                    else
                    {
                        shapeItem.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        ///     Gets shapes in rect
        /// </summary>
        /// <param name="canvasArea">
        ///     The canvas area.
        /// </param>
        /// <param name="ignoreGroup">
        ///     flag, which decides to ignore group or not.
        /// </param>
        /// <param name="includeHiddenShapes">
        ///     flag, which decides to include hidden shapes or not.
        /// </param>
        /// <returns>
        ///     It returns set of shapes in the specified co-ordinates area.
        /// </returns>
        public static IList<IShape> GetShapesInRect(
            DrawingEditorCanvas drawingCanvas, 
            Rect canvasArea, 
            bool ignoreGroup = true, 
            bool includeHiddenShapes = true)
        {
            // Shapes are collected in the order they are hit.
            IList<IShape> shapes = new List<IShape>();
            IEnumerable<IShape> shapeSet = null;
            // includeHiddenShapes true searches ShapeList and false searches only
            // VisibleShapeList. Group expansion below draws from the same set, so hidden group
            // members are added only when hidden shapes are included.
            if (includeHiddenShapes)
            {
                shapeSet = drawingCanvas.ShapeList;
            }
            else
            {
                shapeSet = drawingCanvas.VisibleShapeList;
            }

            foreach (IShape shapeItem in shapeSet)
            {
                if (shapeItem.IntersectsWith(canvasArea))
                {
                    shapes.Add(shapeItem);
                    // With ignoreGroup false, a grouped hit also adds every member of its group
                    // from the search set, whether or not the members intersect the area. With the
                    // default true, only intersecting shapes are returned.
                    if (shapeItem.IsGrouped && !ignoreGroup)
                    {
                        var groupedShapes = shapeSet.Where(item => item.IsGrouped && item.GroupId.Equals(shapeItem.GroupId));
                        if (groupedShapes != null)
                        {
                            groupedShapes.ToList().ForEach(item => shapes.Add(item));
                        }
                    }
                }
            }

            return shapes;
        }

        /// <summary>
        ///     Select the specified shape together with its group.
        /// </summary>
        public static void SelectGroup(DrawingEditorCanvas drawingCanvas, IShape shape)
        {
            // A grouped shape selects all visible shapes that share its GroupId, itself included
            // if it is visible; an ungrouped shape selects just itself.
            if (shape.IsGrouped)
            {
                var selectedGroupedShapes =
                    drawingCanvas.VisibleShapeList.Where(item => item.IsGrouped && item.GroupId.Equals(shape.GroupId));
                selectedGroupedShapes.ToList().ForEach(shapeItem => { shapeItem.IsSelected = true; });
            }
            else
            {
                shape.IsSelected = true;
            }
        }

        /// <summary>
        ///     Group Selected Shapes
        /// </summary>
        public static string GroupSelectedShapes(DrawingEditorCanvas drawingCanvas)
        {
            // Returns null, meaning no group was made, when grouping is turned off or fewer than
            // two shapes are selected.
            if (!drawingCanvas.AllowGroup)
            {
                return null;
            }
            if (drawingCanvas.Selection.Count() < 2)
            {
                return null;
            }
            // These LINQ queries are deferred, so each Count() below runs them again against
            // Selection.
            var selectedGroupedShapes = drawingCanvas.Selection.ToList().Where(shapeItem => shapeItem.IsGrouped);
            var selectedGroupIds = from shapeItem in selectedGroupedShapes select shapeItem.GroupId;
            var groupedIds = selectedGroupIds.Distinct();
            // If every selected shape is already grouped and they all share one GroupId, that id
            // is returned and nothing is changed or notified. Example: A and B in group g, with
            // only A and B selected, returns g.
            if (drawingCanvas.Selection.Count() == selectedGroupedShapes.Count()
                && groupedIds.Count() == 1)
            {
                return groupedIds.Single();
            }

            // Otherwise a new GUID string becomes the group id and replaces any earlier ids.
            // Example: A and B in group g plus ungrouped C all move to the new id, while members
            // of g that were not selected keep g.
            var groupId = Guid.NewGuid().ToString();

            drawingCanvas.Selection.ToList().ForEach(
                delegate(IShape shapeItem)
                    {
                        shapeItem.IsGrouped = true;
                        shapeItem.GroupId = groupId;
                    });
            // The listener receives the new id, whereas the ungroup methods send an empty string.
            drawingCanvas.NotifyGroupAction(groupId);
            return groupId;
        }

        /// <summary>
        /// Groups the shapes.
        /// </summary>
        /// <param name="canvasArea">The canvas area.</param>
        public static string GroupShapes(DrawingEditorCanvas drawingCanvas, Rect canvasArea)
        {
            // The area must be non-empty and lie wholly inside the canvas bounds; a rectangle that
            // crosses any edge returns null without selecting anything.
            if (canvasArea.IsEmpty)
            {
                return null;
            }

            if (!drawingCanvas.GetBounds().Contains(canvasArea))
            {
                return null;
            }
            if (!drawingCanvas.AllowGroup)
            {
                return null;
            }
            // RubberbandSelection only adds to the selection, so shapes selected before the call
            // are grouped along with those in the area, and each grouped hit brings its whole
            // visible group.
            RubberbandSelection(drawingCanvas, canvasArea);
            return GroupSelectedShapes(drawingCanvas);
        }

        /// <summary>
        ///     Ungroup Selected Shapes
        /// </summary>
        public static void UngroupSelectedShapes(DrawingEditorCanvas drawingCanvas)
        {
            // Every selected shape loses its group flag and id, while members of the same groups
            // that are not selected keep theirs.
            if (!drawingCanvas.AllowGroup)
            {
                return;
            }
            drawingCanvas.Selection.ToList().ForEach(
                delegate(IShape shapeItem)
                    {
                        shapeItem.IsGrouped = false;
                        shapeItem.GroupId = null;
                    });
            // An empty string is passed to report ungrouping, in contrast to the id passed after
            // grouping.
            drawingCanvas.NotifyGroupAction(string.Empty);
        }

        /// <summary>
        /// Ungroups the shapes.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        public static void UngroupShapes(DrawingEditorCanvas drawingCanvas, string groupId)
        {
            // Null, empty or whitespace ids are ignored, so shapes whose GroupId was cleared to
            // null are never matched here.
            if (string.IsNullOrWhiteSpace(groupId))
            {
                return;
            }
            // ShapeList is searched, so hidden members are ungrouped too, and ids are matched by
            // ordinal string equality. The notification below is raised even when no shape carried
            // the id.
            var groupedShapeSet =
                drawingCanvas.ShapeList.ToList().Where(shapeItem => shapeItem.IsGrouped && shapeItem.GroupId == groupId).ToList();
            
            groupedShapeSet.ForEach(
                shapeItem =>
                    {
                        shapeItem.IsGrouped = false;
                        shapeItem.GroupId = null;
                    });
            drawingCanvas.NotifyGroupAction(string.Empty);
        }

        /// <summary>
        /// Ungroups the shapes.
        /// </summary>
        /// <param name="canvasArea">The canvas area.</param>
        public static void UngroupShapes(DrawingEditorCanvas drawingCanvas, Rect canvasArea)
        {
            // Uses the same guards as GroupShapes: the area must be non-empty, lie inside the
            // canvas bounds, and grouping must be allowed.
            if (canvasArea.IsEmpty)
            {
                return;
            }

            if (!drawingCanvas.GetBounds().Contains(canvasArea))
            {
                return;
            }
            if (!drawingCanvas.AllowGroup)
            {
                return;
            }
            // The rubber band adds to the existing selection, so shapes that were already selected
            // outside the area are ungrouped as well.
            RubberbandSelection(drawingCanvas, canvasArea);
            UngroupSelectedShapes(drawingCanvas);

        }
        #endregion

        #region Lock Public Methods

        /// <summary>
        ///     Lock all shapes
        /// </summary>
        public static void LockAll(DrawingEditorCanvas drawingCanvas)
        {
            // Every shape, hidden or not, gets all three stop flags combined. Unlike LockShape, no
            // per-shape notification is raised.
            if (drawingCanvas.ShapeList != null)
            {
                drawingCanvas.ShapeList.ToList().ForEach(
                    shapeItem =>
                        {
                            shapeItem.LockMode = LockMode.StopSizing | LockMode.StopMoving | LockMode.StopRotating;
                        });
            }
        }

        /// <summary>
        /// Locks shape
        /// </summary>
        /// <param name="shapeObject">Shape object to lock</param>
        /// <param name="lockMode">Lock mode</param>
        /// <param name="drawingCanvas">The drawing canvas.</param>
        public static void LockShape(IShape shapeObject, LockMode lockMode, DrawingEditorCanvas drawingCanvas)
        {
            // The given mode replaces the previous one outright; flags are not merged with the old
            // value.
            shapeObject.LockMode = lockMode;
            drawingCanvas.NotifyCanvasOnShapeEventChanged(ShapeEventMode.Lock, shapeObject);
        }

        /// <summary>
        ///     UnLock all shapes
        /// </summary>
        public static void UnLockAll(DrawingEditorCanvas drawingCanvas)
        {
            // Every shape is reset to LockMode.None, with no notification per shape.
            if (drawingCanvas.ShapeList != null)
            {
                drawingCanvas.ShapeList.ToList().ForEach(
                    shapeItem =>
                        {
                            shapeItem.LockMode = LockMode.None;
                        });
            }
        }

        #endregion

        #region Delete Public Methods

        /// <summary>
        ///     Delete an Item from the Canvas
        /// </summary>
        public static void DeleteItem(DrawingEditorCanvas drawingCanvas, IShape shapeItem)
        {
            // The shape leaves ShapeVisualList by its ID together with its visual.
            drawingCanvas.ShapeVisualList.RemoveItem(shapeItem.ID, shapeItem.Visual as Visual);
        }

        /// <summary>
        ///     Delete Selected Items from the Canvas
        /// </summary>
        public static void DeleteSelection(DrawingEditorCanvas drawingCanvas)
        {
            // The selection is copied first, so removals from ShapeVisualList cannot disturb the
            // enumeration.
            var selectedItems = drawingCanvas.Selection.ToList();
            selectedItems.ForEach(
                shapeItem =>
                    {
                        drawingCanvas.ShapeVisualList.RemoveItem(shapeItem.ID, shapeItem.Visual as Visual);
                    });
        }

        /// <summary>
        ///     Delete all items from Canvas
        /// </summary>
        public static void DeleteAll(DrawingEditorCanvas drawingCanvas)
        {
            // Clear removes everything, including a background visual at index 0, unlike
            // ClearBackground, which removes only that visual.
            if (drawingCanvas.ShapeVisualList.Count > 0)
            {
               drawingCanvas.ShapeVisualList.Clear();
            }
        }

        #endregion

        #region ZOrder Public Methods

        /// <summary>
        ///     Bring shape to front
        /// </summary>
        public static void MoveSelectionToFront(DrawingEditorCanvas drawingCanvas)
        {
            // Selected shapes are removed and then appended to the end of ShapeVisualList in
            // selection order.
            IList<IShape> items = new List<IShape>();
            drawingCanvas.Selection.ToList().ForEach(
                delegate(IShape shapeItem)
                    {
                        items.Add(shapeItem);
                        drawingCanvas.ShapeVisualList.RemoveItem(shapeItem.ID, shapeItem.Visual as Visual);
                    });
            foreach (IShape item in items)
            {
                drawingCanvas.ShapeVisualList.AddItem(item.ID, item.Visual);
            }

            // When z-order setting is enabled, ArrangeZOrder regroups the list by category but
            // keeps list order within each category, so the moved shapes end up last within their
            // own category.
            ArrangeZOrder(drawingCanvas);
        }

        /// <summary>
        ///     Arranges Z order.
        /// </summary>
        public static void ArrangeZOrder(DrawingEditorCanvas drawingCanvas)
        {
            // With z-order setting disabled, the list is left exactly as the caller arranged it.
            if (!drawingCanvas.EnableZOrderSetting)
            {
                return;
            }
            IList<IShape> connectionShapes = new List<IShape>();
            IList<IShape> viewObjectShapes = new List<IShape>();
            IList<IShape> imageShapes = new List<IShape>();
            IList<IShape> attachedShapes = new List<IShape>();

            // Every UIElement in the list is captured before the list is cleared; these are
            // re-added under the ConnectionDecorator group with new GUID ids.
            var connectionList =
                drawingCanvas.ShapeVisualList.OfType<UIElement>().ToList();

            // Set when index 0 holds a BackGroundVisual; the rebuild below then keeps that visual
            // first.
            bool isBackgroundRemoved = false;
            if (drawingCanvas.ShapeVisualList.Count > 0)
            {
                if (drawingCanvas.ShapeVisualList[0] is BackGroundVisual)
                {
                    isBackgroundRemoved = true;
                }
            }

            // Shapes are sorted into buckets in their current list order, which is also the order
            // they are re-added, so relative order within a bucket survives the rebuild.
            var shapeList = drawingCanvas.ShapeVisualList.OfType<IShape>().ToList();
            foreach (var shapeItem in shapeList)
            {
                var shapeType = shapeItem.ShapeKind;
                var shapeArgs = shapeItem.GetArgs();
                // Attached shapes go into their own bucket whatever their kind, so an attached
                // image is placed with AttachedShapes, not ImageShapes.
                if (shapeArgs.IsAttached)
                {
                    attachedShapes.Add(shapeItem);
                    continue;
                }

                switch (shapeType)
                {
                    case ShapeKind.Image:
                    {
                        imageShapes.Add(shapeItem);
                        break;
                    }

                    // Rectangles, ellipses, polygons, closed free-form shapes and text all share
                    // one bucket and keep their mutual order.
                    case ShapeKind.Rectangle:
                    case ShapeKind.Ellipse:
                    case ShapeKind.Polygon:
                    case ShapeKind.ClosedFreeFormShape:
                    case ShapeKind.Text:
                    {
                        viewObjectShapes.Add(shapeItem);
                        break;
                    }

                    case ShapeKind.Connection:
                    {
                        connectionShapes.Add(shapeItem);
                        break;
                    }

                    default:
                    {
                        break;
                    }
                }
            }

            // The background is read before Clear and added back first, so it stays at index 0
            // beneath everything rebuilt after it.
            if (isBackgroundRemoved)
            {
                if (drawingCanvas.ShapeVisualList.Count > 0)
                {
                    var background = drawingCanvas.ShapeVisualList[0] as BackGroundVisual;
                    drawingCanvas.ShapeVisualList.Clear();
                    if (background != null)
                    {
                        drawingCanvas.ShapeVisualList.AddItem(background.ID, background);
                    }
                }
            }
            else
            {
                drawingCanvas.ShapeVisualList.Clear();
            }
            
            // Buckets are written in ZOrderList order, so the first group lands earliest in the
            // list. Example: ZOrderList [ImageShapes, ViewObjectShapes, ConnectionShapes] gives
            // the background, then images, then view objects, then connections.
            foreach (var zOrderDrawingGroup in drawingCanvas.ZOrderList)
            {
                switch (zOrderDrawingGroup)
                {
                    case ZOrderDrawingGroup.ConnectionShapes:
                    {
                        foreach (var connectionShape in connectionShapes)
                        {
                            drawingCanvas.ShapeVisualList.AddItem(connectionShape.ID, (Visual)connectionShape);
                        }
                        break;
                    }
                    case ZOrderDrawingGroup.ConnectionDecorator:
                    {
                        // The count is read once because each pass removes element 0. A loop test
                        // on connectionList.Count against a rising index would stop after half the
                        // items. Example: 4 items give 4 passes, each taking the current first
                        // item.
                        var shapeCount = connectionList.Count;
                        for (int index = 0; index < shapeCount; index++)
                        {
                            var item = connectionList[0];
                            connectionList.Remove(item);
                            drawingCanvas.ShapeVisualList.AddItem(Guid.NewGuid().ToString(), item);
                        }

                        break;
                    }
                    case ZOrderDrawingGroup.ViewObjectShapes:
                    {
                        foreach (var viewObject in viewObjectShapes)
                        {
                            drawingCanvas.ShapeVisualList.AddItem(viewObject.ID, (Visual)viewObject);
                        }
                        break;
                    }
                    case ZOrderDrawingGroup.AttachedShapes:
                    {
                        foreach (var attachedShape in attachedShapes)
                        {
                            drawingCanvas.ShapeVisualList.AddItem(attachedShape.ID, (Visual)attachedShape);
                        }
                        break;
                    }
                    case ZOrderDrawingGroup.ImageShapes:
                    {
                        foreach (var imageShape in imageShapes)
                        {
                            drawingCanvas.ShapeVisualList.AddItem(imageShape.ID, (Visual)imageShape);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Bring shape to front for the specified shapeId.
        /// </summary>
        /// <param name="shapeId">
        /// The shape id.
        /// </param>
        public static bool BringToFront(DrawingEditorCanvas drawingCanvas, string shapeId)
        {
            IList<IShape> items = new List<IShape>();
            // The shape is looked up by id through the list indexer; a missing id or a non-shape
            // item gives null, and the method returns false.
            var shapeItem = drawingCanvas.ShapeVisualList[shapeId] as IShape;
            if (shapeItem == null)
            {
                return false;
            }
            items.Add(shapeItem);
            // Removed and appended, so the shape becomes last in the list; ArrangeZOrder then
            // keeps it last within its category when enabled.
            drawingCanvas.ShapeVisualList.RemoveItem(shapeItem.ID, shapeItem.Visual as Visual);
            drawingCanvas.ShapeVisualList.AddItem(items[0].ID, items[0].Visual);
            ArrangeZOrder(drawingCanvas);
            return true;
        }

        /// <summary>
        ///     Send shape to back
        /// </summary>
        public static void MoveSelectionToBack(DrawingEditorCanvas drawingCanvas)
        {
            IList<IShape> items = new List<IShape>();
            drawingCanvas.Selection.ToList().ForEach(
                delegate(IShape shapeItem)
                    {
                        items.Add(shapeItem);
                        drawingCanvas.ShapeVisualList.RemoveItem(shapeItem.ID, shapeItem.Visual as Visual);
                    });

            // If removing the selection emptied the list, the shapes are re-inserted from index 0
            // before ArrangeZOrder runs.
            if (items.Count > 0)
            {
                // Index 0 is used unless the first item is not a shape, such as the background
                // visual; insertion then starts at 1 so the shapes stay above that item.
                int index = 0;
                if (drawingCanvas.ShapeVisualList.Count > 0 && !(drawingCanvas.ShapeVisualList[0] is IShape))
                {
                    index = 1;
                }

                foreach (IShape item in items)
                {
                    // index++ keeps selection order. Example: [background, A, B, C] with selection
                    // C, B becomes [background, A] after removal; C goes in at 1 and B at 2,
                    // giving [background, C, B, A].
                    drawingCanvas.ShapeVisualList.InsertItem(item.ID, index++, item.Visual);
                }
            }
            ArrangeZOrder(drawingCanvas);
        }

        /// <summary>
        ///     Bring shape to back for the specified shapeId.
        /// </summary>
        /// <param name="shapeId">
        /// The shape id.
        /// </param>
        public static bool SendToBack(DrawingEditorCanvas drawingCanvas, string shapeId)
        {
            IList<IShape> items = new List<IShape>();
            var shapeItem = drawingCanvas.ShapeVisualList[shapeId] as IShape;
            if (shapeItem == null)
            {
                return false;
            }
            items.Add(shapeItem);
            drawingCanvas.ShapeVisualList.RemoveItem(shapeItem.ID, shapeItem.Visual as Visual);

            // When the removed shape was the only item, the list is empty and the shape is
            // re-inserted at index 0.
            if (items.Count > 0)
            {
                int index = 0;
                // As in MoveSelectionToBack, a non-shape first item such as a background visual
                // pushes the insertion point to 1.
                if (drawingCanvas.ShapeVisualList.Count > 0 && !(drawingCanvas.ShapeVisualList[0] is IShape))
                {
                    index = 1;
                }

                // Example: sending B in [background, A, B] gives [background, B, A] before
                // ArrangeZOrder runs.
                drawingCanvas.ShapeVisualList.InsertItem(items[0].ID, index, items[0].Visual);
            }
            ArrangeZOrder(drawingCanvas);
            return true;
        }

        #endregion

        #region Colour Internal Methods

        /// <summary>
        ///     Apply border colour to  shape
        /// </summary>
        /// <param name="borderColor"></param>
        public static void ApplyBorderColor(IShape shapeItem, Color borderColor)
        {
            // A new solid brush is created on each call and replaces the shape's border brush,
            // together with any opacity the old brush had.
            shapeItem.BorderBrush = new SolidColorBrush(borderColor);
        }

        /// <summary>
        ///     Apply fore colour to a shape
        /// </summary>
        /// <param name="foreColor"></param>
        public static void ApplyForeColor(IShape shapeItem, Color foreColor)
        {
            shapeItem.ForeBrush = new SolidColorBrush(foreColor);
        }

        /// <summary>
        ///     Apply fore colour to a shape with Gradient brush
        /// </summary>
        /// <param name="gradientBrush"></param>
        public static void ApplyForeColor(IShape shapeItem, Brush gradientBrush)
        {
            shapeItem.ForeBrush = gradientBrush;
        }

        /// <summary>
        ///     Apply back colour to a shape
        /// </summary>
        /// <param name="backColor"></param>
        /// <param name="opacity"></param>
        public static void ApplyBackColor(IShape shapeItem, Color backColor, double opacity)
        {
            // Opacity is set on the brush itself, not on the shape. Example: opacity 0.5 gives a
            // half-transparent fill.
            Brush brush = new SolidColorBrush(backColor);
            brush.Opacity = opacity;
            shapeItem.BackBrush = brush;
        }

        /// <summary>
        ///     Apply back colour to a shape with specified Gradient brush
        /// </summary>
        /// <param name="gradientBrush"></param>
        /// <param name="opacity"></param>
        public static void ApplyBackColor(IShape shapeItem, Brush gradientBrush, double opacity)
        {
            shapeItem.BackBrush = gradientBrush;
        }

        /// <summary>
        ///     Apply border colour to Selected Shapes
        /// </summary>
        /// <param name="borderColor"></param>
        public static void ApplyBorderColor(DrawingEditorCanvas drawingCanvas, Color borderColor)
        {
            // Each selected shape receives its own new brush.
            var shapeList = drawingCanvas.Selection.ToList();
            shapeList.ForEach(
                shapeItem =>
                    {
                        shapeItem.BorderBrush = new SolidColorBrush(borderColor);
                    });
        }

        /// <summary>
        ///     Apply back colour to Selected Shapes
        /// </summary>
        /// <param name="backColor"></param>
        public static void ApplyBackColor(DrawingEditorCanvas drawingCanvas, Color backColor)
        {
            // With nothing selected, the colour goes to the canvas background, but only in Normal
            // drawing mode; in any other mode the call does nothing.
            if (drawingCanvas.SelectionCount <= 0)
            {
                if (drawingCanvas.ActiveDrawingMode == DrawingMode.Normal)
                {
                    drawingCanvas.Background = new SolidColorBrush(backColor);
                }
            }
            else
            {
                // One brush object, carrying the canvas's ActiveShapeBackOpacity, is created and
                // assigned to every selected shape.
                var solidBackBrush = new SolidColorBrush(backColor) { Opacity = drawingCanvas.ActiveShapeBackOpacity };
                var shapeList = drawingCanvas.Selection.ToList();
                shapeList.ForEach(
                    shapeItem =>
                        {
                            shapeItem.BackBrush = solidBackBrush;
                        });
            }
        }

        /// <summary>
        ///     Apply fore colour to Selected Shapes
        /// </summary>
        /// <param name="foreColor"></param>
        public static void ApplyForeColor(DrawingEditorCanvas drawingCanvas, Color foreColor)
        {
            // One brush object is assigned to all selected shapes, and its opacity is not changed.
            var solidForeBrush = new SolidColorBrush(foreColor);
            var shapeList = drawingCanvas.Selection.ToList();
            shapeList.ForEach(
                shapeItem =>
                    {
                        shapeItem.ForeBrush = solidForeBrush;
                    });
        }

        /// <summary>
        ///     Apply selection handle colour to Selected Shapes
        /// </summary>
        /// <param name="selectionColor"></param>
        public static void ApplySelectionHandleColor(DrawingEditorCanvas drawingCanvas, Color selectionColor)
        {
            var shapeList = drawingCanvas.Selection.ToList();
            shapeList.ForEach(
                shapeItem =>
                    {
                        // A new brush is created for each selected shape.
                        shapeItem.SelectionHandleBrush = new SolidColorBrush(selectionColor);
                    });
        }

        #endregion

        #region Opacity Public Methods

        /// <summary>
        ///     Apply border  opacity to Selected Shapes
        /// </summary>
        /// <param name="opacity"></param>
        public static void ApplyBorderOpacity(DrawingEditorCanvas drawingCanvas, double opacity)
        {
            var shapeList = drawingCanvas.Selection.ToList();
            shapeList.ForEach(
                shapeItem =>
                    {
                        // The shape's current brush is changed in place and then assigned back.
                        // Shapes without a brush are skipped rather than given one, and the
                        // opacity is stored exactly as given.
                        var brush = shapeItem.BorderBrush;
                        if (brush != null)
                        {
                            brush.Opacity = opacity;
                            shapeItem.BorderBrush = brush;
                        }
                    });
        }

        /// <summary>
        ///     Apply back opacity to Selected Shapes
        /// </summary>
        /// <param name="opacity"></param>
        public static void ApplyBackOpacity(DrawingEditorCanvas drawingCanvas, double opacity)
        {
            var shapeList = drawingCanvas.Selection.ToList();
            shapeList.ForEach(
                shapeItem =>
                    {
                        // Uses the same in-place pattern as ApplyBorderOpacity, applied to the
                        // fill brush.
                        var brush = shapeItem.BackBrush;
                        if (brush != null)
                        {
                            brush.Opacity = opacity;
                            shapeItem.BackBrush = brush;
                        }
                    });
        }

        /// <summary>
        ///     Apply fore opacity to Selected Shapes
        /// </summary>
        /// <param name="opacity"></param>
        public static void ApplyForeOpacity(DrawingEditorCanvas drawingCanvas, double opacity)
        {
            var shapeList = drawingCanvas.Selection.ToList();
            shapeList.ForEach(
                shapeItem =>
                    {
                        // Uses the same in-place pattern, applied to the fore brush.
                        var brush = shapeItem.ForeBrush;
                        if (brush != null)
                        {
                            brush.Opacity = opacity;
                            shapeItem.ForeBrush = brush;
                        }
                    });
        }

        #endregion

        #region Connection Shape Methods

        /// <summary>
        /// Gets the horizontal lines.
        /// </summary>
        /// <param name="includeHiddenConnections">
        /// if set to <c>true</c> [include hidden connections].
        /// </param>
        internal static IList<LineGeometry> GetHorizontalLines(DrawingEditorCanvas drawingCanvas, bool includeHiddenConnections = true)
        {
            IList<LineGeometry> lines = new List<LineGeometry>();
            IList<IShape> shapeList = new List<IShape>();
            if (includeHiddenConnections)
            {
                // includeHiddenConnections picks ShapeList or VisibleShapeList, and only shapes of
                // the Connection kind are kept.
                shapeList =
               drawingCanvas.ShapeList.Where((IShape shape) => shape.ShapeKind == ShapeKind.Connection).ToList();
            }
            else
            {
                shapeList =
                    drawingCanvas.VisibleShapeList.Where((IShape shape) => shape.ShapeKind == ShapeKind.Connection).ToList();
            }

            foreach (var shape in shapeList)
            {
                // The as-cast skips any Connection-kind shape that is not a ConnectionShape.
                var connectionShape = shape as ConnectionShape;
                if (connectionShape != null)
                {
                    foreach (var line in connectionShape.HorizontalLines)
                    {
                        // Contains compares LineGeometry objects by reference, because
                        // DependencyObject's Equals is reference equality. Two separate geometries
                        // with the same end points are therefore both kept.
                        if (!lines.Contains(line))
                        {
                            lines.Add(line);
                        }
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Gets the vertical lines.
        /// </summary>
        /// <param name="includeHiddenConnections">
        /// if set to <c>true</c> [include hidden connections].
        /// </param>
        internal static IList<LineGeometry> GetVerticalLines(DrawingEditorCanvas drawingCanvas, bool includeHiddenConnections = true)
        {
            IList<LineGeometry> lines = new List<LineGeometry>();
            IList<IShape> shapeList = new List<IShape>();
            if (includeHiddenConnections)
            {
                shapeList =
               drawingCanvas.ShapeList.Where((IShape shape) => shape.ShapeKind == ShapeKind.Connection).ToList();
            }
            else
            {
                shapeList =
                    drawingCanvas.VisibleShapeList.Where((IShape shape) => shape.ShapeKind == ShapeKind.Connection).ToList();
            }
            foreach (var shape in shapeList)
            {
                var connectionShape = shape as ConnectionShape;
                if (connectionShape != null)
                {
                    // Mirrors GetHorizontalLines but reads VerticalLines, with the same
                    // reference-based duplicate check.
                    foreach (var line in connectionShape.VerticalLines)
                    {
                        if (!lines.Contains(line))
                        {
                            lines.Add(line);
                        }
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Gets the horizontal lines except selected.
        /// </summary>
        /// <param name="includeHiddenConnections">
        /// if set to <c>true</c> [include hidden connections].
        /// </param>
        internal static IList<LineGeometry> GetHorizontalLinesExceptSelected(DrawingEditorCanvas drawingCanvas, bool includeHiddenConnections = true)
        {
            IList<LineGeometry> lines = new List<LineGeometry>();
            IList<IShape> shapeList = new List<IShape>();
            if (includeHiddenConnections)
            {
                shapeList =
               drawingCanvas.ShapeList.Where((IShape shape) => shape.ShapeKind == ShapeKind.Connection).ToList();
            }
            else
            {
                shapeList =
                    drawingCanvas.VisibleShapeList.Where((IShape shape) => shape.ShapeKind == ShapeKind.Connection).ToList();
            }
            foreach (var shape in shapeList)
            {
                // Selected connections are skipped, so their own lines are left out of the result.
                if (!drawingCanvas.Selection.Contains(shape))
                {
                    var connectionShape = shape as ConnectionShape;
                    if (connectionShape != null)
                    {
                        foreach (var line in connectionShape.HorizontalLines)
                        {
                            if (!lines.Contains(line))
                            {
                                lines.Add(line);
                            }
                        }
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Gets the vertical lines except selected.
        /// </summary>
        /// <param name="includeHiddenConnections">
        /// if set to <c>true</c> [include hidden connections].
        /// </param>
        internal static IList<LineGeometry> GetVerticalLinesExceptSelected(DrawingEditorCanvas drawingCanvas, bool includeHiddenConnections = true)
        {
            IList<LineGeometry> lines = new List<LineGeometry>();
            IList<IShape> shapeList = new List<IShape>();
            if (includeHiddenConnections)
            {
                shapeList =
               drawingCanvas.ShapeList.Where((IShape shape) => shape.ShapeKind == ShapeKind.Connection).ToList();
            }
            else
            {
                shapeList =
                    drawingCanvas.VisibleShapeList.Where((IShape shape) => shape.ShapeKind == ShapeKind.Connection).ToList();
            }
            foreach (var shape in shapeList)
            {
                // Mirrors GetHorizontalLinesExceptSelected: selected connections contribute no
                // vertical lines.
                if(!drawingCanvas.Selection.Contains(shape))
                {
                    var connectionShape = shape as ConnectionShape;
                    if (connectionShape != null)
                    {
                        foreach (var line in connectionShape.VerticalLines)
                        {
                            if (!lines.Contains(line))
                            {
                                lines.Add(line);
                            }
                        }
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Update Connection
        /// </summary>
        /// <param name="type"></param>
        /// <param name="typeValue"></param>
        internal static void UpdateConnectionObject(DrawingEditorCanvas drawingCanvas, IShape shapeItem, string type, object typeValue)
        {
            // type is a fixed key, and an unknown key or a null value does nothing. Each case
            // hard-casts shapeItem to ConnectionShape and typeValue to the type that case expects,
            // so a mismatch throws InvalidCastException.
            if (string.IsNullOrEmpty(type) || typeValue == null)
            {
                return;
            }

            switch (type)
            {
                case "Coordinates":
                {
                    // Coordinates expects an IList<Point>; the path is replaced with the points in
                    // array form.
                    var points = (IList<Point>)typeValue;
                    ((ConnectionShape)shapeItem).Points = points.ToArray();
                    break;
                }
 
                case "Size":
                {
                    IList<ConnectionLineInfo> connectionLineInfos;
                    IList<ArrowStyleInfo> arrowStyleInfos;
                    // Size carries a packed style string in the format read by
                    // GetConnectionStyleFromString. Only the first line entry and the first arrow
                    // entry are applied, and a string that does not parse leaves both lists empty
                    // and the shape unchanged.
                    GetConnectionStyleFromString((string)typeValue, out connectionLineInfos, out arrowStyleInfos);
                    if (connectionLineInfos.Count > 0)
                    {
                        var lineInfo = connectionLineInfos[0];
                        // The parser always sets LineStyle, falling back to Solid for an unknown
                        // name. brushColor is null when the colour field was blank or unreadable,
                        // and then the current border brush is kept.
                        if (lineInfo.LineStyle != null)
                        {
                            ((ConnectionShape)shapeItem).LineStyles = lineInfo.LineStyle;
                        }
                        ((ConnectionShape)shapeItem).LineThickness = lineInfo.lineThickness;
                        if (lineInfo.brushColor != null)
                        {
                            ((ConnectionShape)shapeItem).BorderBrush = lineInfo.brushColor;
                        }
                    }

                    if (arrowStyleInfos.Count > 0)
                    {
                        var arrowInfo = arrowStyleInfos[0];
                        ((ConnectionShape)shapeItem).ArrowStyle = arrowInfo.arrowStyle;
                        ((ConnectionShape)shapeItem).ArrowAligment = arrowInfo.arrowAlignment;
                    }
                    break;
                }
 
                case "BodyColor":
                {
                    var value = (string)typeValue;
                    // ColorConverter throws FormatException for a string it cannot read, and
                    // nothing here catches it.
                    var bodyColor = (System.Windows.Media.Color)(ColorConverter.ConvertFromString(value));
                    var finalBodyColor = new SolidColorBrush(bodyColor);
                    ((ConnectionShape)shapeItem).BorderBrush = finalBodyColor;
                    break;
                }

                case "BodyTextColor":
                {
                    var value = (string)typeValue;
                    var textColor = (System.Windows.Media.Color)(ColorConverter.ConvertFromString(value));
                    var finalTextColor = new SolidColorBrush(textColor);
                    ((ConnectionShape)shapeItem).ForeBrush = finalTextColor;
                    break;   
                }

                case "Source":
                {
                    var data = ((string)typeValue);
                    var sID = string.Empty;
                    var cornerValue = string.Empty;
                    // The value is expected as "id.corner", for example "shapeA.cornerName", which
                    // gives id "shapeA" and corner text "cornerName". A string with no dot or more
                    // than one dot leaves the corner empty, so TryParse fails and nothing is
                    // changed; ids containing dots therefore cannot be used.
                    var values = data.Split('.');
                    if (values.Length == 2)
                    {
                        sID = values[0];
                        cornerValue = values[1];
                    }

                    ConnectionCorner corner;
                    // This Enum.TryParse overload is case-sensitive and also accepts a numeric
                    // string, even one that matches no named corner.
                    var isConverted = Enum.TryParse(cornerValue, out corner);
                    if (isConverted)
                    {
                        ((ConnectionShape)shapeItem).SourceID = sID;
                        // The id is stored even when the lookup finds nothing or finds an item
                        // that is not IConnectable; SourceShape is then null.
                        var sourceShapes = drawingCanvas.ShapeVisualList[sID] as IConnectable;
                        ((ConnectionShape)shapeItem).SourceShape = sourceShapes;
                        ((ConnectionShape)shapeItem).SourceCorner = corner;
                    }
                    break;
                }

                case "Destination":
                {
                    var value = ((string)typeValue);
                    var dID = string.Empty;
                    var cornerValue = string.Empty;
                    // Follows the same "id.corner" rules as Source, applied to the destination
                    // end.
                    var values = value.Split('.');
                    if (values.Length == 2)
                    {
                        dID = values[0];
                        cornerValue = values[1];
                    }

                    ConnectionCorner corner;
                    var isConverted = Enum.TryParse(cornerValue, out corner);
                    if (isConverted)
                    {
                        ((ConnectionShape)shapeItem).DestinationID = dID;
                        var destinationShapes = drawingCanvas.ShapeVisualList[dID] as IConnectable;
                        ((ConnectionShape)shapeItem).DestinationShape = destinationShapes;
                        ((ConnectionShape)shapeItem).DestinationCorner = corner;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Gets the dash style.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <typeparam name="T">
        /// Type of styles
        /// </typeparam>
        /// <returns>
        /// It returns dash style.
        /// </returns>
        private static string GetDashStyle<T>(T item) where T : class
        {
            // Only the type argument matters and item is never read. The result is the Name of the
            // first element that typeof(T).GetProperties() returns.
            var properties = typeof(T).GetProperties();
            return properties[0].Name;
        }

        /// <summary>
        /// Get Dash Style in String
        /// </summary>
        /// <param name="style">
        /// The style.
        /// </param>
        /// <returns>
        /// It returns dash style as string.
        /// </returns>
        public static string GetDashStyleString(DashStyle style)
        {
            string dashName = null;
            // The style is compared with == against the DashStyles members, so only those
            // instances match. Any other style, including null, gets the Solid name.
            if (style == DashStyles.Dash)
            {
                dashName = GetDashStyle(new DDash<DashStyle>(DashStyles.Dash));
            }
            else if (style == DashStyles.Solid)
            {
                dashName = GetDashStyle(new DSolid<DashStyle>(DashStyles.Solid));
            }
            else if (style == DashStyles.DashDot)
            {
                dashName = GetDashStyle(new DDashDot<DashStyle>(DashStyles.DashDot));
            }
            else if (style == DashStyles.DashDotDot)
            {
                dashName = GetDashStyle(new DDashDotDot<DashStyle>(DashStyles.DashDotDot));
            }
            else if (style == DashStyles.Dot)
            {
                dashName = GetDashStyle(new DDot<DashStyle>(DashStyles.Dot));
            }
            else
            {
                dashName = GetDashStyle(new DSolid<DashStyle>(DashStyles.Solid));
            }

            return dashName;
        }

        /// <summary>
        /// Convert String in Dash Style
        /// </summary>
        /// <param name="lineStyle">
        /// The line style.
        /// </param>
        /// <returns>
        /// It returns line style as DashStyle.
        /// </returns>
        internal static DashStyle ConvertStringToDashStyle(string lineStyle)
        {
            // Works as the inverse of GetDashStyleString: each name is rebuilt and compared in
            // turn, and an unknown or null string yields Solid.
            DashStyle style = DashStyles.Solid;
            if (lineStyle == GetDashStyleString(DashStyles.Dash))
            {
                style = DashStyles.Dash;
            }
            else if (lineStyle == GetDashStyleString(DashStyles.DashDot))
            {
                style = DashStyles.DashDot;
            }
            else if (lineStyle == GetDashStyleString(DashStyles.DashDotDot))
            {
                style = DashStyles.DashDotDot;
            }
            else if (lineStyle == GetDashStyleString(DashStyles.Dot))
            {
                style = DashStyles.Dot;
            }
            else
            {
                style = DashStyles.Solid;
            }

            return style;
        }

        /// <summary>
        /// Gets the connection style.
        /// </summary>
        /// <param name="styles">
        /// The styles.
        /// </param>
        /// <param name="connectionDetails">
        /// The connection details.
        /// </param>
        /// <param name="arrowDetails">
        /// The arrow details.
        /// </param>
        internal static void GetConnectionStyleFromString(
            string styles, 
            out IList<ConnectionLineInfo> connectionDetails, 
            out IList<ArrowStyleInfo> arrowDetails)
        {
            // Both lists are created before parsing, so callers get empty lists, never null, when
            // the string does not match the format.
            connectionDetails = new List<ConnectionLineInfo>();
            arrowDetails = new List<ArrowStyleInfo>();
            // The string must split into exactly three '|' sections: the first holds line data,
            // the second arrow data, and the third is not read. A null styles throws
            // NullReferenceException.
            var firstLevelSticks = styles.Split('|');
            if (firstLevelSticks.Length == 3)
            {
                string lineData;
                if (firstLevelSticks[0].Contains("!"))
                {
                    // Everything up to and including the last '!' is dropped. Example:
                    // "tag!1,2,s,3,c" has its last '!' at 3, so start is 4 and length is 13 - 3 -
                    // 1 = 9, giving "1,2,s,3,c".
                    lineData = firstLevelSticks[0].Substring(
                        firstLevelSticks[0].LastIndexOf('!') + 1, 
                        firstLevelSticks[0].Length - (firstLevelSticks[0].LastIndexOf('!'))
                        - 1);
                }
                else
                {
                    lineData = firstLevelSticks[0];
                }
                string arrowData;
                if (firstLevelSticks[1].Contains("!"))
                {
                    arrowData = firstLevelSticks[1].Substring(
                        firstLevelSticks[1].LastIndexOf('!') + 1, 
                        firstLevelSticks[1].Length - (firstLevelSticks[1].LastIndexOf('!'))
                        - 1);
                }
                else
                {
                    arrowData = firstLevelSticks[1];
                }

                // Line entries are separated by ':' and each needs exactly five comma fields: x,
                // y, dash style name, thickness and colour. Entries with any other field count are
                // skipped.
                var secondLevelSticks = lineData.Split(':');
                foreach (var value in secondLevelSticks)
                {
                    var thirdLevelSticks = value.Split(',');

                    if (thirdLevelSticks.Length == 5)
                    {
                        var lineInfo = new ConnectionLineInfo();
                        lineInfo.points = new Point(
                            Convert.ToDouble(thirdLevelSticks[0]), Convert.ToDouble(thirdLevelSticks[1]));
                        lineInfo.LineStyle = CanvasUtils.ConvertStringToDashStyle(thirdLevelSticks[2]);
                        lineInfo.lineThickness = Convert.ToDouble(thirdLevelSticks[3]);
                        // A blank colour leaves brushColor null, and the catch gives the same
                        // result for an unreadable colour; the entry is still added.
                        if (!string.IsNullOrWhiteSpace(thirdLevelSticks[4]))
                        {
                             try
                             {
                                 var lineColor =
                                    (System.Windows.Media.Color)(ColorConverter.ConvertFromString(thirdLevelSticks[4]));
                                 lineInfo.brushColor = new SolidColorBrush(lineColor);
                             }
                             catch (FormatException)
                             {
                             }
                        }
                        
                        connectionDetails.Add(lineInfo);
                    }
                }

                // Arrow entries are also separated by ':' and need exactly four comma fields: x,
                // y, arrow style and alignment.
                var secondLevelArrowSticks = arrowData.Split(':');
                foreach (var value in secondLevelArrowSticks)
                {
                    var thirdLevelSticks = value.Split(',');

                    if (thirdLevelSticks.Length == 4)
                    {
                        var info = new ArrowStyleInfo();
                        info.points = new Point(Convert.ToDouble(thirdLevelSticks[0]), Convert.ToDouble(thirdLevelSticks[1]));
                        ArrowStyles arrow;
                        // A failed enum parse leaves that field at its default value, and the
                        // entry is still added.
                        var isConverted = Enum.TryParse(thirdLevelSticks[2], out arrow);
                        if (isConverted)
                        {
                            info.arrowStyle = arrow;
                        }

                        ArrowAlignment arrowAlignment;
                        isConverted = Enum.TryParse(thirdLevelSticks[3], out arrowAlignment);
                        if (isConverted)
                        {
                            info.arrowAlignment = arrowAlignment;
                        }

                        arrowDetails.Add(info);
                    }
                }
            }
        }

        /// <summary>
        ///     Rearrange all connections
        /// </summary>
        public static void ArrangeConnections(DrawingEditorCanvas drawingCanvas)
        {
            // Only IShape items in ShapeVisualList are considered, hidden or not, and of those
            // only the Connection kind.
            var shapeSet = drawingCanvas.ShapeVisualList.OfType<IShape>().ToList();
            IList<IShape> connectionShapeSet = new List<IShape>();
            IList<Point> args;
            IList<Point> points;
            IList<string> noPathFoundIds = new List<string>();
           connectionShapeSet = shapeSet.Where((IShape shape) => shape.ShapeKind == ShapeKind.Connection).ToList();
            ConnectionShapeArgs connectionargs;
            foreach (var shapeItem in connectionShapeSet)
            {
                connectionargs = ((ConnectionShapeArgs)shapeItem.GetArgs());
                args = connectionargs.Points;
                // AutoConnect returns the routed args, and IsPathFound is read right after the
                // call for this connection.
                connectionargs = drawingCanvas.AutoConnect.GetConnectionArgs(connectionargs);
                if (!drawingCanvas.AutoConnect.IsPathFound)
                {
                    noPathFoundIds.Add(connectionargs.ShapeID);
                }
                points = connectionargs.Points;
                // != compares the IList references, so points are written back only when
                // AutoConnect returned a different list object, not whenever the values differ.
                if (points != args)
                {
                    ((ConnectionShape)shapeItem).Points = points.ToArray();
                }
            }
        }

        /// <summary>
        ///     Rearrange the connections in the specified area
        /// </summary>
        /// <param name="canvasArea">
        ///     The canvas area.
        /// </param>
        public static void ArrangeConnections(DrawingEditorCanvas drawingCanvas, Rect canvasArea)
        {
            canvasArea.X = canvasArea.X;
            canvasArea.Y = canvasArea.Y;
            canvasArea.Size = new System.Windows.Size(canvasArea.Width, canvasArea.Height);
            // GetShapesInRect with its defaults includes hidden shapes and skips group expansion,
            // so only connections that intersect the area are rerouted.
            var shapeSet = GetShapesInRect(drawingCanvas, canvasArea);
            IList<IShape> connectionShapeSet = new List<IShape>();
            IList<Point> args;
            IList<Point> points;
            IList<string> noPathFoundIds = new List<string>();
            foreach (var shapeItem in shapeSet)
            {
                if (shapeItem.ShapeKind == ShapeKind.Connection)
                {
                    connectionShapeSet.Add(shapeItem);
                }
            }

            ConnectionShapeArgs connectionargs;
            foreach (var shapeItem in connectionShapeSet)
            {
                connectionargs = ((ConnectionShapeArgs)shapeItem.GetArgs());
                args = connectionargs.Points;
                connectionargs = drawingCanvas.AutoConnect.GetConnectionArgs(connectionargs);
                if (!drawingCanvas.AutoConnect.IsPathFound)
                {
                    noPathFoundIds.Add(connectionargs.ShapeID);
                }

                points = connectionargs.Points;
                if (points != args)
                {
                    ((ConnectionShape)shapeItem).Points = points.ToArray();
                }
            }
        }

        /// <summary>
        ///     Automatically arrange the connection outer labels
        /// </summary>
        public static void ArrangeConnectionAutoDecorator(DrawingEditorCanvas drawingCanvas)
        {
            // Attached shapes are left out, and only connections with an Outer decorator get a new
            // label position.
            var shapeSet = drawingCanvas.VisibleShapeList.Where(shape => !shape.GetArgs().IsAttached).ToList();
            var shapeSetList = shapeSet.OfType<ConnectionShape>().ToList();
            foreach (var connectionShape in shapeSetList)
            {
                if (connectionShape.Decorators.ContainsKey(LineDecoratorPosition.Outer))
                {
                    // The current Outer rectangle is the fallback if every candidate is blocked.
                    var target = connectionShape.Decorators[LineDecoratorPosition.Outer].Rect;
                    var rects = connectionShape.GetPossibleDecoratorLocationBounds();
                    foreach (Rect rect in rects)
                    {
                        var cB = connectionShape.GetBounds();
                        // The search area is the connection bounds grown by the candidate size on
                        // every side plus 2, with X and Y clamped at 0. Example: bounds
                        // (100,50,200,80) and a 40×20 candidate give (60,30,282,122); with bounds
                        // X of 10, X becomes 0 and the width stays 282.
                        var x = cB.X - rect.Width < 0 ? 0 : cB.X - rect.Width;
                        var y = cB.Y - rect.Height < 0 ? 0 : cB.Y - rect.Height;
                        var w = cB.Width + (2 * rect.Width) + 2;
                        var h = cB.Height + (2 * rect.Height) + 2;
                        var desBounds = new Rect(x, y, w, h);
                        // Hidden shapes take part because GetShapesInRect includes them by
                        // default.
                        var noPossiblePlacementIn = GetShapesInRect(drawingCanvas, desBounds);
                        var matchFound = false;
                        foreach (IShape shape in noPossiblePlacementIn)
                        {
                            // Any shape found in the area that intersects the candidate blocks it;
                            // this test runs before the ID check below.
                            if (shape.IntersectsWith(rect))
                            {
                                matchFound = true;
                                break;
                            }

                            if (shape.ID != connectionShape.ID)
                            {
                                if (shape is IDecoratable)
                                {
                                    var bounds = ((IDecoratable)shape).GetAllDecoratorBounds();
                                    foreach (Rect item in bounds)
                                    {
                                        // Another shape's decorator blocks the candidate only when
                                        // one of its bounds wholly contains the candidate; a
                                        // partial overlap does not block it.
                                        if (item.Contains(rect))
                                        {
                                            matchFound = true;
                                            break;
                                        }
                                    }

                                    if (matchFound)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        // The first unblocked candidate wins, taken in the order
                        // GetPossibleDecoratorLocationBounds returns them.
                        if (!matchFound)
                        {
                            target = rect;
                            break;
                        }
                    }

                    connectionShape.AutoDecoratorRect = target;
                }
            }
        }

        /// <summary>
        ///     Automatically arrange the connection outer labels
        /// </summary>
        public static void ArrangeConnectionAutoDecorator(DrawingEditorCanvas drawingCanvas, ConnectionShape connection)
        {
            // Applies the same placement rules as the canvas-wide overload to one connection,
            // which is not filtered by visibility or attachment.
            var shapeSet = drawingCanvas.VisibleShapeList.Where(shape => !shape.GetArgs().IsAttached).ToList();
            if (connection.Decorators.ContainsKey(LineDecoratorPosition.Outer))
            {
                var target = connection.Decorators[LineDecoratorPosition.Outer].Rect;
                var rects = connection.GetPossibleDecoratorLocationBounds();
                foreach (Rect rect in rects)
                {
                    var cB = connection.GetBounds();
                    var x = cB.X - rect.Width < 0 ? 0 : cB.X - rect.Width;
                    var y = cB.Y - rect.Height < 0 ? 0 : cB.Y - rect.Height;
                    var w = cB.Width + (2 * rect.Width) + 2;
                    var h = cB.Height + (2 * rect.Height) + 2;
                    var desBounds = new Rect(x, y, w, h);
                    var noPossiblePlacementIn = GetShapesInRect(drawingCanvas, desBounds);
                    var matchFound = false;
                    foreach (IShape shape in noPossiblePlacementIn)
                    {
                        if (shape.IntersectsWith(rect))
                        {
                            matchFound = true;
                            break;
                        }

                        if (shape.ID != connection.ID)
                        {
                            if (shape is IDecoratable)
                            {
                                var bounds = ((IDecoratable)shape).GetAllDecoratorBounds();
                                foreach (Rect item in bounds)
                                {
                                    if (item.Contains(rect))
                                    {
                                        matchFound = true;
                                        break;
                                    }
                                }

                                if (matchFound)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (!matchFound)
                    {
                        target = rect;
                        break;
                    }
                }

                connection.AutoDecoratorRect = target;
            }
        }

        #endregion

        /// <summary>
        ///     Whether the Shape can resize/move/rotate, which should NOT move out side canvas area
        /// </summary>
        private static bool CanExecute(Rect canvasBounds, IShape shapeObj, double dx, double dy)
        {
            // dx and dy carry an absolute target point, not offsets. For the five rectangle-like
            // kinds the point must lie inside canvasBounds, edges included; Line, Polyline and
            // every other kind always pass. Example: bounds (0,0,800,600) and point (-5,100) give
            // false.
            bool flag = false;
            var args = shapeObj.GetArgs();
            switch (args.ShapeKind)
            {
                case ShapeKind.Rectangle:
                case ShapeKind.Ellipse:
                case ShapeKind.Polygon:
                case ShapeKind.Image:
                case ShapeKind.Text:
                {
                    flag = canvasBounds.Contains(new Point(dx, dy));
                    break;
                }

                case ShapeKind.Polyline:
                case ShapeKind.Line:
                {
                    flag = true;
                    break;
                }

                default:
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }

        /// <summary>
        /// Holds one parsed arrow entry from the style string; fields whose text failed to parse
        /// keep their default values.
        /// </summary>
        public struct ArrowStyleInfo
        {
            #region Fields

            public ArrowAlignment arrowAlignment;

            public ArrowStyles arrowStyle;

            public Point points;

            #endregion
        }

        /// <summary>
        /// Holds one parsed line entry. brushColor is null when its colour field was blank or
        /// unreadable, and the parser always sets LineStyle.
        /// </summary>
        public struct ConnectionLineInfo
        {
            #region Fields

            public SolidColorBrush brushColor;

            public double lineThickness;

            public Point points;

            public DashStyle LineStyle;

            #endregion
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Controls;
using PlanningEditor.DrawLib.Shapes;
using PlanningEditor.DrawLib.Exceptions;
namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// Factory class for IShape objects.
    /// Uses SingleTone pattern.
    /// Currently supports all types of ControlFlow shapes.
    /// </summary>
    public sealed class ShapeFactory
    {
        #region Private variables

        private static ShapeFactory singletonInstance;
        private DrawingEditorCanvas drawingCanvas;
        #endregion Private variables

        #region private constructor

        /// <summary>
        /// The private constructor forces all access through Instance.
        /// </summary>
        private ShapeFactory()
        {
        }

        #endregion private constructor

        #region public methods

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static ShapeFactory Instance
        {
            // Lazy creation with no locking. The factory is meant to be used from the UI thread
            // only.
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new ShapeFactory();
                }
                return singletonInstance;
            }
        }

        private string currentID = string.Empty;

        /// <summary>
        /// Gets the id of the Canvas upon which all operations are performed.
        /// </summary>
        /// <returns>The canvas id, or an empty string if the context is not set.</returns>
        public string GetCanvasContext()
        {
            // Returns an empty string when no canvas has been set, so callers never get a null id.
            if (this.drawingCanvas == null)
            {
                return string.Empty;
            }
            return this.drawingCanvas.CanvasID;
        }
        
        /// <summary>
        /// Sets the Canvas upon which all operations are to performed.
        /// </summary>
        /// <param name="canvas">DrawingEditorCanvas object.</param>
        public void SetCanvasContext(Canvas canvas)
        {
            // A canvas that is not a DrawingEditorCanvas throws InvalidCastException here. A null
            // canvas throws NullReferenceException when its CanvasID is read.
            DrawingEditorCanvas newCanvas = (DrawingEditorCanvas)canvas;
            // if the context is already set, unsubscribe
            // the events first.
            if (this.drawingCanvas != null)
            {
                UnSubscribeCanvasEvents();
            }
            this.drawingCanvas = (DrawingEditorCanvas)canvas;
            this.currentID = this.drawingCanvas.CanvasID;
            // Handlers attached earlier were detached above, so each event is raised once even
            // when the same canvas is set again.
            this.drawingCanvas.ShapeAddedHandler += HandleCanvasShapeAdded;
            this.drawingCanvas.ShapeActionChanged += HandleCanvasShapeActionChanged;
            this.drawingCanvas.SelectionChanged += HandleCanvasSelectionChanged;
        }

        private void UnSubscribeCanvasEvents()
        {
            this.drawingCanvas.ShapeAddedHandler -= HandleCanvasShapeAdded;
            this.drawingCanvas.ShapeActionChanged -= HandleCanvasShapeActionChanged;
            this.drawingCanvas.SelectionChanged -= HandleCanvasSelectionChanged;
        }

        private void HandleCanvasSelectionChanged(IEnumerable<string> selectedShapes)
        {
            FireSelectionContextChanged(selectedShapes);
        }

        private void HandleCanvasShapeAdded(IShape shapeObject)
        {
            ShapeEventArgs eventArgs = CreateShapeEventArgs(shapeObject);
            // Shapes whose args are marked attached never produce a ShapeActionTrigger event, for
            // adds or for other actions.
            if (!eventArgs.ShapeArgs.IsAttached)
            {
                FireShapeActionTriggerEvent(eventArgs, ShapeEventMode.AddShape, EventSequence.Completed);
            }
        }

        private void HandleCanvasShapeActionChanged(ShapeEventMode shapeAction, IShape shapeObject)
        {
            ShapeEventArgs eventArgs = CreateShapeEventArgs(shapeObject);
            if (!eventArgs.ShapeArgs.IsAttached)
            {
                FireShapeActionTriggerEvent(eventArgs, shapeAction, EventSequence.Completed);
            }
        }

        #region events

        /// <summary>
        /// Raised when user performs an action on a shape.
        /// </summary>
        public event Action<ShapeEventArgs, ShapeEventMode, EventSequence> ShapeActionTrigger;
        
        /// <summary>
        /// Raised when selection is changed on a shape.
        /// </summary>
        public event EventHandler<SelectionContextChangedEventArgs> SelectionContextChanged;

        /// <summary>
        /// Raises the ShapeActionTrigger event.
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <param name="eventMode"></param>
        /// <param name="eventSequence"></param>
        private void FireShapeActionTriggerEvent(ShapeEventArgs eventArgs,
            ShapeEventMode eventMode, EventSequence eventSequence )
        {
            // The delegate is read twice, so a handler removed between the check and the call
            // causes a null call. Events are expected on the UI thread only.
            if (this.ShapeActionTrigger != null)
            {
                this.ShapeActionTrigger(eventArgs, eventMode, eventSequence);
            }
        }

        /// <summary>
        /// Raises the SelectionContextChanged event.
        /// </summary>
        /// <param name="shapeTokens"></param>
        private void FireSelectionContextChanged(IEnumerable<string> shapeTokens)
        {
            if (this.SelectionContextChanged != null)
            {
                SelectionContextChangedEventArgs eventArgs = new SelectionContextChangedEventArgs(shapeTokens);
                // The current canvas is passed as the sender, so handlers can tell which canvas
                // the selection belongs to.
                this.SelectionContextChanged(this.drawingCanvas, eventArgs);
            }
        }
        #endregion events

        #region Helpers

        /// <summary>
        /// Result is always true. Every event raised through this helper reports success.
        /// </summary>
        private ShapeEventArgs CreateShapeEventArgs(IShape shapeObject)
        {
            return new ShapeEventArgs(shapeObject.GetArgs()) {Result = true};
        }

        #endregion Helpers

        #region Operations for Shape UIElement

        /// <summary>
        /// Adds a WPF control to the canvas.
        /// Allows image scale for the UI element
        /// </summary>
        /// <param name="wpfControl">WPF control object.</param>
        /// <param name="location">The Position where the control has to be placed.</param>
        /// <param name="size">The Size of the UIElement to be dropped.</param>
        /// <returns>True if added successfully</returns>
        public bool AddControl(UIElement wpfControl, Point location, Size size, bool allowScale = true)
        {
            Rect bounds = new Rect(location, size);
            Visual control = wpfControl as Visual;
            // A control that is already on the canvas is rejected. Each add gets a fresh Guid key,
            // so the key cannot be used to look the control up later.
            if (this.drawingCanvas.ShapeVisualList.Contains(control))
            {
                return false;
            }
            this.drawingCanvas.ShapeVisualList.AddItem(Guid.NewGuid().ToString(), control);
            // Dictionary.Add throws if the control already has a zoom entry, even when it is
            // absent from the visual list.
            this.drawingCanvas.ZoomInfoForUIElement.Add(wpfControl, allowScale);
            // Measures and arranges at once, so the control has its final bounds without waiting
            // for a layout pass.
            wpfControl.Measure(size);
            wpfControl.Arrange(bounds);
            wpfControl.UpdateLayout();

            return true;
        }

        /// <summary>
        /// Updates an existing control in the canvas.
        /// Sets Allow Scale Property for the UI element
        /// </summary>
        /// <param name="wpfControl">WPF control object.</param>
        /// <param name="location">The Position where the control has to be placed.</param>
        /// <param name="size">The Size of the UIElement to be dropped.</param>
        /// <returns></returns>
        public bool UpdateControl(UIElement wpfControl, Point location, Size size, bool allowScale = true)
        {
            Rect bounds = new Rect(location, size);
            Visual control = wpfControl as Visual;
            if (!this.drawingCanvas.ShapeVisualList.Contains(control))
            {
                return false;
            }
            // Uses the indexer, so a missing zoom entry is added rather than throwing.
            this.drawingCanvas.ZoomInfoForUIElement[wpfControl] = allowScale;
            wpfControl.Measure(size);
            wpfControl.Arrange(bounds);
            wpfControl.UpdateLayout();
            return true;
        }

        /// <summary>
        /// Deletes a control from the canvas.
        /// </summary>
        /// <param name="wpfControl"></param>
        /// <returns></returns>
        public bool DeleteControl(UIElement wpfControl)
        {
            Visual control = wpfControl as Visual;
            if (!this.drawingCanvas.ShapeVisualList.Contains(control))
            {
                return false;
            }
            this.drawingCanvas.ShapeVisualList.RemoveItem(control);
            this.drawingCanvas.ZoomInfoForUIElement.Remove(wpfControl);
            CanvasUtils.ArrangeZOrder(this.drawingCanvas);
            return true;
        }

        /// <summary>
        /// Clears all the WPFControls from the canvas.
        /// </summary>
        public void ClearControls()
        {
            IEnumerable<Visual> visualControls = this.drawingCanvas.ShapeVisualList.OfType<UIElement>().Cast<Visual>();
            // The LINQ query is re-evaluated on every pass, so each removal shrinks the next
            // count. The loop ends once no UIElement remains in the list.
            while(visualControls.Count() > 0)
            {
                this.drawingCanvas.ShapeVisualList.RemoveItem(visualControls.ElementAt(0));
            }
            // Clears the scale settings for all controls, including any whose visual was not found
            // above.
            this.drawingCanvas.ZoomInfoForUIElement.Clear();
        }

        #endregion Operations for Shape UIElement

        /// <summary>
        /// Gets or Sets the Cursor Style for the canvas.
        /// </summary>
        public Cursor CanvasCursor
        {
            get
            {
                return this.drawingCanvas.Cursor;
            }
            set
            {
                this.drawingCanvas.Cursor = value;
            }
        }

        /// <summary>
        /// Get the shapes that match with the specified shape
        /// </summary>
        /// <param name="shapeID"></param>
        /// <returns></returns>
        public IEnumerable<string> GetContainingShapesForImageShape(string shapeID)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            ImageShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as ImageShape;
            if (shapeObject == null)
            {
                // Returns null, not an empty list, when the id does not name an image shape.
                return null;
            }
            IList<string> matchingShapes = new List<string>(); 
            IEnumerable<IRectangleShape> rectangleShapes = this.drawingCanvas.ShapeList.OfType<IRectangleShape>();
            IEnumerable<PolygonShape> polygonShapes = this.drawingCanvas.ShapeList.OfType<PolygonShape>();
            // Only Rectangle, Ellipse and Text kinds among the rectangle shapes count as
            // containers. All polygons count. A shape is a match when its bounds fully contain the
            // image bounds.
            if(rectangleShapes.Count() > 0)
            {
                Action<IShape> query = null;
                IEnumerable<IShape> source = rectangleShapes.Cast<IShape>();
                List<IShape> list2 = source.ToList<IShape>();
                if (query == null)
                {
                    query = (shp) =>
                    {
                        if(shp.ShapeKind == ShapeKind.Rectangle ||
                            shp.ShapeKind == ShapeKind.Ellipse ||
                            shp.ShapeKind == ShapeKind.Text)
                        {
                            if(shp.Bounds.Contains(shapeObject.Bounds))
                            {
                                matchingShapes.Add(shp.ID);
                            }
                        }
                    };
                }
                list2.ForEach(query);
            }

            if(polygonShapes.Count() > 0)
            {
                Action<IShape> query = null;
                IEnumerable<IShape> source = polygonShapes.Cast<IShape>();
                List<IShape> list2 = source.ToList<IShape>();
                if (query == null)
                {
                    query = (shp) =>
                    {
                        if (shp.Bounds.Contains(shapeObject.Bounds))
                        {
                            matchingShapes.Add(shp.ID);
                        }
                    };
                }
                list2.ForEach(query);
            }

            return matchingShapes;
        }

        /// <summary>
        /// Obtains the Geometric definition of the shape which exists on the canvas.
        /// </summary>
        /// <param name="shapeID">The id of the shape.</param>
        /// <returns>Clone of the geometry used for rendering</returns>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public Geometry GetRenderedGeometryClone(string shapeID)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return null;
            }
            return shapeObject.GetClonedGeometry();
        }

        /// <summary>
        /// Animates the Visibility for the shape.
        /// </summary>
        /// <param name="shapeID">The id of the shape.</param>
        /// <param name="animationClock">The Animation Clock object.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void AnimateVisibility(string shapeID, AnimationClock animationClock)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            shapeObject.AnimateVisibility(animationClock);
        }

        /// <summary>
        /// Returns the Brush Collection that is being used by the shape for rendering.
        /// </summary>
        /// <param name="shapeID"></param>
        /// <returns>A Tuple containing (Background brush, Border brush, Foreground brush) collection used by the shape for rendering.</returns>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public object GetAnimatableBrushes(string shapeID)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return null;
            }
            // Returns the brushes the shape currently uses, as (back, border, fore). The return
            // type is object, so callers must cast it to Tuple<Brush, Brush, Brush>.
            Tuple<Brush, Brush, Brush> brushTuple = new Tuple<Brush, Brush, Brush>(shapeObject.BackBrush, shapeObject.BorderBrush, shapeObject.ForeBrush);
            return brushTuple;
        }

        /// <summary>
        /// Applies the decorator to the specified shape.
        /// </summary>
        /// <param name="shapeID">The Id of the shape.</param>
        /// <param name="position">The Position where the decorator should appear.</param>
        /// <param name="decorator">The Decorator object to be applied. Refer <seealso cref="PlanningEditor.DrawLib.Shapes.Decorator.Decorators"/> enumeration for Decorator supported.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void Decorate(string shapeID, DecoratePosition position, Decorator decorator)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            // Shapes that do not support rectangle decorators are ignored silently.
            IRectDecoratable shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IRectDecoratable;
            if (shapeObject != null)
            {
                shapeObject.Decorate(position, decorator);
            }
        }

        /// <summary>
        /// Applies the decorator to the specified shape.
        /// </summary>
        /// <param name="shapeID">The Id of the shape.</param>
        /// <param name="position">The Position where the decorator should appear.</param>
        /// <param name="decorator">The Decorator object to be applied. Refer <seealso cref="PlanningEditor.DrawLib.Shapes.Decorator.Decorators"/> enumeration for Decorator supported.</param>
        public void Decorate(string shapeID, LineDecoratorPosition position, Decorator decorator)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            ILineDecoratable shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as ILineDecoratable;
            if (shapeObject != null)
            {
                shapeObject.Decorate(position, decorator);
            }
        }

        /// <summary>
        /// Sets the visibility of the Decorator on the shape.
        /// </summary>
        /// <param name="shapeID">The Id of the shape.</param>
        /// <param name="visible">Status.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetDecoratorVisibility(string shapeID, bool visible)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            // Rectangle decoration takes precedence. The line interface is tried only when the
            // shape is not rectangle-decoratable. Other shapes are left unchanged.
            IRectDecoratable decorObj = shapeObject as IRectDecoratable;
            if (decorObj != null)
            {
                decorObj.AllowDecorate = visible;
            }
            else
            {
                ILineDecoratable lineDecorObj = shapeObject as ILineDecoratable;
                if (lineDecorObj != null)
                {
                    lineDecorObj.AllowDecorate = visible;
                }
            }
        }

        /// <summary>
        /// Gets the visibility of the decorator for the specified shape.
        /// </summary>
        /// <param name="shapeID">The Id of the shape.</param>
        /// <returns>Visibility of the decorator</returns>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public bool GetDecoratorVisibility(string shapeID)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return false;
            }
            IRectDecoratable decorObj = shapeObject as IRectDecoratable;
            if (decorObj != null)
            {
               // Reports false for shapes that support neither decorator interface.
               return decorObj.AllowDecorate;
            }
            else
            {
                ILineDecoratable lineDecorObj = shapeObject as ILineDecoratable;
                if (lineDecorObj != null)
                {
                    return lineDecorObj.AllowDecorate;
                }
            }

            return false;
        }

        /// <summary>
        /// Clears the decorators for the specified shape.
        /// </summary>
        /// <param name="shapeID">The Id of the shape.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void ClearDecorators(string shapeID)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            IRectDecoratable decorObj = shapeObject as IRectDecoratable;
            if (decorObj != null)
            {
                decorObj.ClearDecorators();
            }
            else
            {
                ILineDecoratable lineDecorObj = shapeObject as ILineDecoratable;
                if (lineDecorObj != null)
                {
                    lineDecorObj.ClearDecorators();
                }
            }
        }

        /// <summary>
        /// Sets the caption visibility for the specified shape.
        /// </summary>
        /// <param name="shapeID">The Id of the shape.</param>
        /// <param name="visible">Status.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetCaptionVisiblity(string shapeID, bool visible)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            shapeObject.AllowCaptionDisplay = visible;
        }

        /// <summary>
        /// Gets the caption visibility for the specified shape.
        /// </summary>
        /// <param name="shapeID">The Id of the shape.</param>
        /// <returns>Caption Visibility of the shape.</returns>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public bool GetCaptionVisiblity(string shapeID)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return false;
            }
            return shapeObject.AllowCaptionDisplay;
        }

        /// <summary>
        /// Enables the Close From User Interface capability on the shape
        /// </summary>
        /// <param name="shapeID">The Id of the shape.</param>
        /// <param name="status">Status.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void EnableCloseFromUI(string shapeID, bool status)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            // Only rectangle-type shapes support closing from the UI. Other shapes are ignored.
            IRectangleShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IRectangleShape;
            if (shapeObject == null)
            {
                return;
            }
            shapeObject.AllowClose = status;
        }

        /// <summary>
        /// Shows the "i" mark on the shape.
        /// </summary>
        /// <param name="shapeID">The Id of the shape.</param>
        /// <param name="visible">Status.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetInfoOnSelectionVisiblity(string shapeID, bool visible)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            shapeObject.AllowInfoOnSelection = visible;
        }

        /// <summary>
        /// Gets the visibility of the "i" mark on the specified shape.
        /// </summary>
        /// <param name="shapeID">The Id of the shape.</param>
        /// <returns>"i" mark visibility status</returns>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public bool GetInfoOnSelectionVisiblity(string shapeID)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return false;
            }
            return shapeObject.AllowInfoOnSelection;
        }

        /// <summary>
        /// Adds a shape to the drawing canvas.
        /// </summary>
        /// <param name="shapeArgs">The shape arguments.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        /// <exception cref="ApplicationException">Thrown when shape already exists in canvas</exception>
        /// <exception cref="System.ArgumentNullException"><paramref name="shapeArgs" /> is <see langword="null" />.</exception>
        public void AddShape(ShapeArgs shapeArgs)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set."); 
            }
            // Duplicate ids are rejected before anything changes. A null shapeArgs throws
            // NullReferenceException here, not ArgumentNullException.
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeArgs.ShapeID] as IShape;
            if (shapeObject != null)
            {
                throw new ApplicationException("Shape ID already available, Add failed");
            }
            
            // Clears the existing selection so that the new shape becomes the only selected one.
            CanvasUtils.DeselectAll(this.drawingCanvas);
            switch (shapeArgs.ShapeKind)
            {
                case ShapeKind.Rectangle:
                    {
                        RectShapeArgs rectShapeArgs = (RectShapeArgs)shapeArgs;
                        RectangleShape rectShape = new RectangleShape(rectShapeArgs);
                        rectShape.Normalize();
                        // Attached shapes are not selected on add. They are refreshed after being
                        // placed in the visual list instead.
                        rectShape.IsSelected = !rectShapeArgs.IsAttached;
                        this.drawingCanvas.ShapeVisualList.AddItem(rectShape.ID, rectShape.Visual);
                        if (rectShapeArgs.IsAttached)
                        {
                            rectShape.Refresh();
                        }
                    }
                    break;
                case ShapeKind.Ellipse:
                    {
                        EllipseShapeArgs ellipseShapeArgs = (EllipseShapeArgs)shapeArgs;
                        EllipseShape ellipseShape = new EllipseShape(ellipseShapeArgs);
                        ellipseShape.Normalize();
                        ellipseShape.IsSelected = !ellipseShapeArgs.IsAttached;
                        this.drawingCanvas.ShapeVisualList.AddItem(ellipseShape.ID, ellipseShape.Visual);
                        if (ellipseShapeArgs.IsAttached)
                        {
                            ellipseShape.Refresh();
                        }
                    }
                    break;
                case ShapeKind.Polygon:
                    {
                        PolygonShapeArgs polygonShapeArgs = (PolygonShapeArgs)shapeArgs;
                        // Shapes added through the factory are always treated as finished
                        // polygons, whatever the caller passed in.
                        polygonShapeArgs.PolygonComplete = true;
                        PolygonShape polygonShape = new PolygonShape(polygonShapeArgs);
                        polygonShape.IsSelected = true;
                        this.drawingCanvas.ShapeVisualList.AddItem(polygonShape.ID, polygonShape.Visual);
                        if (polygonShapeArgs.IsAttached)
                        {
                            polygonShape.Refresh();
                        }
                    }
                    break;
                case ShapeKind.Image:
                    {
                        ImageShapeArgs imageShapeArgs = (ImageShapeArgs)shapeArgs;
                        ImageShape imageShape = new ImageShape(imageShapeArgs);
                        imageShape.IsSelected = true;
                        this.drawingCanvas.ShapeVisualList.AddItem(imageShape.ID, imageShape.Visual);
                        if (imageShapeArgs.IsAttached)
                        {
                            imageShape.Refresh();
                        }

                        // Only auto-connection canvases reroute connections around a newly added
                        // image. They also flag the layout as changed.
                        if (this.drawingCanvas.AllowAutoConnection)
                        {
                            this.drawingCanvas.isLayoutChanged = true;
                            Rect imgBounds = imageShape.Rectangle;
                            // Grows the image bounds by 15 on each side, so connections ending
                            // just outside the image are rearranged too. For example, a 100x60
                            // image at (10,10) becomes 130x90 at (-5,-5).
                            imgBounds.Inflate(15, 15);
                            CanvasUtils.ArrangeConnections(this.drawingCanvas, imgBounds);
                        }
                        
                    }
                    break;
                case ShapeKind.Text:
                    {
                        TextShapeArgs textShapeArgs = (TextShapeArgs)shapeArgs;
                        TextShape textShape = new TextShape(textShapeArgs);
                        textShape.IsSelected = true;
                        this.drawingCanvas.ShapeVisualList.AddItem(textShape.ID, textShape.Visual);
                        if (textShapeArgs.IsAttached)
                        {
                            textShape.Refresh();
                        }
                    }
                    break;
                case ShapeKind.ClosedFreeFormShape:
                    {
                        ClosedFreeFormShapeArgs ffShapeArgs = (ClosedFreeFormShapeArgs)shapeArgs;
                        ClosedFreeFormShape closedFFShape = new ClosedFreeFormShape(ffShapeArgs);
                        this.drawingCanvas.ShapeVisualList.AddItem(closedFFShape.ID, closedFFShape.Visual);
                        if (ffShapeArgs.IsAttached)
                        {
                            closedFFShape.Refresh();
                        }
                    }
                    break;
                case ShapeKind.Connection:
                    {
                        ConnectionShapeArgs connectionShapeArgs = (ConnectionShapeArgs)shapeArgs;
                        IConnectable sourceShape = null;
                        IConnectable destinationShape = null;
                        Point? sourcePoint = null;
                        Point? destPoint = null;
                        // Only visible connectable shapes can be ends of a new connection. A
                        // hidden or missing source or destination makes the add return silently,
                        // without calling ArrangeZOrder.
                        IEnumerable<IConnectable> connectables = this.drawingCanvas.VisibleShapeList.OfType<IConnectable>();
                        foreach (IConnectable conn in connectables)
                        {
                            if (conn.ID == connectionShapeArgs.Source)
                            {
                                sourceShape = conn;
                                sourcePoint = sourceShape.GetConnectionPoint(connectionShapeArgs.SourceCorner);
                                break;
                            }
                        }
                        // Returns silently when no source shape matches. No shape is added and no
                        // exception is thrown.
                        if (sourceShape == null)
                        {
                            return;
                        }
                        foreach (IConnectable conn in connectables)
                        {
                            if (conn.ID == connectionShapeArgs.Destination)
                            {
                                destinationShape = conn;
                                destPoint = destinationShape.GetConnectionPoint(connectionShapeArgs.DestinationCorner);
                                break;
                            }
                        }
                        if (destinationShape == null)
                        {
                            return;
                        }

                        if (!this.drawingCanvas.AllowAutoConnection)
                        {
                            if (sourceShape != null && destinationShape != null)
                            {
                                if (sourcePoint != null && destPoint != null)
                                {
                                    // Overwrites only the first and last points with the
                                    // connection points of the end shapes. Intermediate bend
                                    // points are kept. With no points at all, a straight two-point
                                    // line is created.
                                    if (connectionShapeArgs.Points.Count > 0)
                                    {
                                        connectionShapeArgs.Points[0] = (Point)sourcePoint;
                                        connectionShapeArgs.Points[connectionShapeArgs.Points.Count - 1] = (Point)destPoint;
                                    }
                                    else
                                    {
                                        connectionShapeArgs.Points.Add((Point)sourcePoint);
                                        connectionShapeArgs.Points.Add((Point)destPoint);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Under auto-connection, the routing engine supplies the args,
                            // including the points, in place of the caller's points.
                            connectionShapeArgs = this.drawingCanvas.AutoConnect.GetConnectionArgs(connectionShapeArgs);
                        }

                        ConnectionShape connShape = new ConnectionShape(connectionShapeArgs);
                        // The connection is registered only if one of these conditions holds.
                        // Otherwise the shape is built but never added to the canvas or hooked to
                        // its ends.
                        if (connectionShapeArgs.DestinationCorner != ConnectionCorner.NoConnection ||
                            connectionShapeArgs.DestinationCorner != ConnectionCorner.NoConnection || 
                            !String.IsNullOrWhiteSpace(connectionShapeArgs.Source) || 
                            !String.IsNullOrWhiteSpace(connectionShapeArgs.Destination))
                        {
                            // Each end shape keeps a hook to the connection and its corner.
                            // DeleteShape removes these hooks again when the connection is
                            // deleted.
                            sourceShape.ConnectionHooks.Add(connShape, connectionShapeArgs.SourceCorner);
                            destinationShape.ConnectionHooks.Add(connShape, connectionShapeArgs.DestinationCorner);
                            connShape.Refresh();
                            // The points are assigned after Refresh, so the stored points are the
                            // ones from the args.
                            connShape.Points = connectionShapeArgs.Points.ToArray();
                            this.drawingCanvas.ShapeVisualList.AddItem(connShape.ID, connShape.Visual);
                            connShape.SourceShape = sourceShape;
                            connShape.DestinationShape = destinationShape;
                        }
                    }
                    break;
            }
            // Z-order is rebuilt after every successful add. The early returns in the Connection
            // branch skip this step.
            CanvasUtils.ArrangeZOrder(this.drawingCanvas);
        }

        
        /// <summary>
        /// Deletes the specified shape from the drawing canvas.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void DeleteShape(string shapeID)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            ConnectionShape connShape = shapeObject as ConnectionShape;
            if (connShape != null)
            {
                IEnumerable<IConnectable> list = this.drawingCanvas.ShapeList.OfType<IConnectable>();
                IConnectable sourceShape = null;
                IConnectable destinationShape = null;
                // The source is found in the full shape list, not only the visible shapes, so
                // hooks on hidden shapes are also removed.
                foreach (IConnectable shape in list)
                {
                    if (shape.ID == connShape.SourceID)
                    {
                        sourceShape = shape;
                        break;
                    }
                }
                foreach (IConnectable shape in list)
                {
                    if (shape.ID == connShape.DestinationID)
                    {
                        destinationShape = shape;
                    }
                }
                // Hooks are removed only when both ends are still present. If one end is already
                // gone, the hook on the other end remains.
                if (sourceShape != null && destinationShape != null)
                {
                    sourceShape.ConnectionHooks.Remove(connShape);
                    destinationShape.ConnectionHooks.Remove(connShape);
                }
            }
            
            // The shape is deleted before the event is raised. Handlers then see the shape's args
            // but can no longer find it on the canvas.
            CanvasUtils.DeleteItem(this.drawingCanvas, shapeObject);
            // Raises DeleteShape as Completed, unless the shape's args are marked attached.
            HandleCanvasShapeActionChanged(ShapeEventMode.DeleteShape, shapeObject);
            CanvasUtils.ArrangeZOrder(this.drawingCanvas);    
        }

        /// <summary>
        /// Rotates the shape on the drawing canvas.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="angle">The angle.</param>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void RotateShape(string shapeID, double angle)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.RotateShape(this.drawingCanvas, shapeObject, angle, true);
        }

        /// <summary>
        /// Rotates the shape on the drawing canvas.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="angle">The angle.</param>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void RotateShape(string shapeID, double angle, bool callBackRequired)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.RotateShape(this.drawingCanvas, shapeObject, angle, callBackRequired);
        }

        /// <summary>
        /// Sets the image shape scale.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="allowScale">if set to <c>true</c> [allow scale].</param>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetImageShapeScale(string shapeID, bool allowScale)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shape = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            // Both lookups use the same id. Scale is set only when the shape also supports
            // IScaleConfigurable. Other shapes are ignored silently.
            IScaleConfigurable configurable = this.drawingCanvas.ShapeVisualList[shapeID] as IScaleConfigurable;
            if (shape == null)
            {
                return;
            }
            if (configurable != null)
            {
                configurable.AllowScale = allowScale;
            }
        }

        /// <summary>
        /// Updates the shape caption text.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="text">The text.</param>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void UpdateShapeCaptionText(string shapeID, string text)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.UpdateShapeCaptionText(shapeObject, text);
            
        }

        /// <summary>
        /// Updates the shape image.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="path">The path.</param>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void UpdateShapeImage(string shapeID, string path)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            // Relative paths are accepted as they are, and nothing here resolves them against a
            // base. An ill-formed path throws UriFormatException.
            Uri fileUri = new Uri(path, UriKind.RelativeOrAbsolute);
            CanvasUtils.UpdateShapeImage(shapeObject, fileUri);
        }

        /// <summary>
        /// Updates the image.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="path">The path.</param>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void UpdateImage(string shapeID, string path)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            Uri fileUri = new Uri(path, UriKind.RelativeOrAbsolute);
            CanvasUtils.UpdateImageSource(shapeObject, fileUri);
            // Only marks the layout as changed. Connections are not rearranged here, unlike in
            // UpdateShapeCoordinates.
            if(this.drawingCanvas.AllowAutoConnection)
            {
                this.drawingCanvas.isLayoutChanged = true;
            }
        }

        /// <summary>
        /// Sets the back color of the shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="backColor">Color of the background.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetBackColor(string shapeID, System.Windows.Media.Color backColor)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            // The canvas-wide ActiveShapeBackOpacity is applied along with the colour.
            CanvasUtils.ApplyBackColor(shapeObject, backColor, this.drawingCanvas.ActiveShapeBackOpacity);
        }

        /// <summary>
        /// Sets the back color of the shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="backColor">Color of the background.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetBackColor(string shapeID, System.Windows.Media.Brush gradientBrush)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.ApplyBackColor(shapeObject, gradientBrush, this.drawingCanvas.ActiveShapeBackOpacity);
        }

        /// <summary>
        /// Sets the visibility of the backbrush drawing of the image.
        /// </summary>
        /// <param name="shapeID">The Id of the image shape.</param>
        /// <param name="backBrushDrawing">Visibility status.</param>
        /// <returns>True if the operation was performed.</returns>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public bool SetImageBackBrushDrawingVisibility(string shapeID, bool backBrushDrawing)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }

            ImageShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as ImageShape;
            if (shapeObject == null)
            {
                return false;
            }

            // Returns true only when the id names an image shape.
            shapeObject.BackBrushDrawingVisible = backBrushDrawing;

            return true;
        }

        /// <summary>
        /// Gets the visibility of the backbrush drawing of the image.
        /// </summary>
        /// <param name="shapeID">The Id of the image shape.</param>
        /// <returns>Visibility status.</returns>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public bool GetImageBackBrushDrawingVisibility(string shapeID)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }

            ImageShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as ImageShape;
            if (shapeObject == null)
            {
                return false;
            }

            return shapeObject.BackBrushDrawingVisible;
        }        

        /// <summary>
        /// Sets the color of the shape border.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="borderColor">Color of the border.</param>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetBorderColor(string shapeID, System.Windows.Media.Color borderColor)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.ApplyBorderColor(shapeObject, borderColor);
        }

        /// <summary>
        /// Sets the grouping info.
        /// </summary>
        /// <param name="shapeID">The shape ID.</param>
        /// <param name="isGrouped">If set to <c>true</c> [is grouped].</param>
        /// <param name="groupID">The group ID.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        /// <returns>True if the grouping info is set.</returns>
        public bool SetGroupingInfo(string shapeID, bool isGrouped, string groupID)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IGroupable shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IGroupable;
            if (shapeObject == null)
            {
                return false;
            }

            // The group id is set before the grouped flag, so the flag changes only after the id
            // is in place.
            shapeObject.GroupId = groupID;
            shapeObject.IsGrouped = isGrouped;

            return true;
        }

        /// <summary>
        /// Sets the width of the shape line.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="thickness">The thickness.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetLineThickness(string shapeID, double thickness)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            shapeObject.LineThickness = thickness;
        }

        /// <summary>
        /// Sets the fore color of the shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="foreColor">Color of the fore.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetForeColor(string shapeID, System.Windows.Media.Color foreColor)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.ApplyForeColor(shapeObject, foreColor);
        }

        /// <summary>
        /// Sets the fore color of the shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="foreColor">Color of the fore.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetForeColor(string shapeID, System.Windows.Media.Brush gradientBrush)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.ApplyForeColor(shapeObject, gradientBrush);
        }

        /// <summary>
        /// Sets the shape visiblity.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetShapeVisiblity(string shapeID, bool visible)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            shapeObject.Visible = visible;
        }

        /// <summary>
        /// Shows or hides the background.
        /// </summary>
        /// <param name="visibleStatus">if set to <c>true</c> [visible status].</param>
        public void ShowBackGround(bool visibleStatus)
        {
            // The background is expected at index 0 of the visual list. If another visual is
            // first, nothing changes.
            if(this.drawingCanvas.ShapeVisualList.Count > 0)
            {
                BackGroundVisual backGroundShape = this.drawingCanvas.ShapeVisualList[0] as BackGroundVisual;
                if (backGroundShape != null)
                {
                    backGroundShape.Visible = visibleStatus;
                }
            }
        }

        /// <summary>
        /// Modifies the background opacity.
        /// </summary>
        /// <param name="opacity">The opacity.</param>
        public void BackgroundOpacity(double opacity)
        {
            if( this.drawingCanvas.ShapeVisualList.Count > 0)
            {
                BackGroundVisual backGroundShape = this.drawingCanvas.ShapeVisualList[0] as BackGroundVisual;
                if (backGroundShape != null)
                {
                    backGroundShape.BGOpacity = opacity;
                }
            }
        }

        /// <summary>
        /// Sets the tooltip for the shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="toolTip">The tool tip.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetTooltip(string shapeID, object toolTip)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            shapeObject.ToolTip = toolTip;
        }

        /// <summary>
        /// Updates the shape coordinates.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="point">The point.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void UpdateShapeCoordinates(string shapeID, Point point)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.UpdateShapeCoordinates(shapeObject, point);
            // Moving an image under auto-connection reroutes the connections within a 15-unit
            // margin around its new bounds.
            ImageShape imgShape = shapeObject as ImageShape;
            if(imgShape != null)
            {
                if (this.drawingCanvas.AllowAutoConnection)
                {
                    this.drawingCanvas.isLayoutChanged = true;
                    Rect imgBounds = imgShape.Rectangle;
                    imgBounds.Inflate(15, 15);
                    CanvasUtils.ArrangeConnections(this.drawingCanvas, imgBounds);
                }
            }
        }

        /// <summary>
        /// Updates the text shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="text">The text.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void UpdateTextShape(string shapeID, string text)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.UpdateTextShape(shapeObject, text);
        }

        /// <summary>
        /// Updates the text shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="text">The text.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void UpdateTextShape(string shapeID, TextDrawingParams textDrawingParams)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            // A null parameter set is ignored, with no lookup.
            if (textDrawingParams == null)
            {
                return;
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.UpdateTextShape(shapeObject, textDrawingParams);
        }

        /// <summary>
        /// Updates the name of the shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="Name">The name.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void UpdateShapeName(string shapeID, string Name)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            // The name is written as the caption text, the same call that UpdateShapeCaptionText
            // makes.
            CanvasUtils.UpdateShapeCaptionText(shapeObject, Name);

        }

        /// <summary>
        /// Updates the size of the shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="size">The shape size.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void UpdateShapeSize(string shapeID, Size size)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.UpdateShapeSize(shapeObject, size);

        }

        /// <summary>
        /// Selects the shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        public void SelectShape(string shapeID)
        {
            // Unlike the context-checked methods, this method and the ones below it dereference
            // drawingCanvas directly. Without a context they throw NullReferenceException, not
            // CanvasContextNotSetException.
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            shapeObject.IsSelected = true;
        }

        /// <summary>
        /// Deselects the shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        public void DeselectShape(string shapeID)
        {
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            shapeObject.IsSelected = false;
        }

        /// <summary>
        /// Gets the shape args.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <returns>Shape arguments, null if not found.</returns>
        public ShapeArgs GetShapeArgs(string shapeID)
        {
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return null;
            }
            return shapeObject.GetArgs();
        }

        /// <summary>
        /// Gets the text drawing params.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <returns>Text Drawing params if object is text shape, otherwise null.</returns>
        public TextDrawingParams GetTextDrawingParams(string shapeID)
        {
            ITextShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as ITextShape;
            if (shapeObject == null)
            {
                return null;
            }
            return shapeObject.GetTextParams();
        }

        /// <summary>
        /// Determines whether [is shape locked] [the specified shape ID].
        /// </summary>
        /// <param name="shapeID">The shape ID.</param>
        /// <returns>
        ///   <c>true</c> if [is shape locked] [the specified shape ID]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsShapeLocked(string shapeID)
        {
            IShape shape = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shape == null)
            {
                return false;
            }
            // Any lock mode other than NoLock counts as locked.
            return shape.LockMode != LockMode.NoLock;
        }

        /// <summary>
        /// Locks the shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="lockMode">The lock mode.</param>
        public void LockShape(string shapeID, LockMode lockMode)
        {
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            shapeObject.LockMode = lockMode;
        }

        /// <summary>
        /// Unlocks the shape.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        public void UnlockShape(string shapeID)
        {
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            shapeObject.LockMode = LockMode.NoLock;
        }

        /// <summary>
        /// Locks all.
        /// </summary>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void LockAll()
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            CanvasUtils.LockAll(this.drawingCanvas);
        }

        /// <summary>
        /// Unlocks all.
        /// </summary>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void UnLockAll()
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            CanvasUtils.UnLockAll(this.drawingCanvas);
        }

        /// <summary>
        /// Selects all.
        /// </summary>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SelectAll()
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            CanvasUtils.SelectAll(this.drawingCanvas);
        }

        /// <summary>
        /// Deselects all.
        /// </summary>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void DeselectAll()
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            CanvasUtils.DeselectAll(this.drawingCanvas);
        }

        /// <summary>
        /// Deletes all.
        /// </summary>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void DeleteAll()
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            CanvasUtils.DeleteAll(this.drawingCanvas);
        }

        /// <summary>
        /// Sends the shape to back.
        /// </summary>
        /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SendToBack()
        {
            // Only checks the context and changes no z-order.
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
        }

        /// <summary>
        /// Brings the shape to front.
        /// </summary>
        /// ///  /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void BringToFront()
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
        }

        /// <summary>
        /// Clears the background drawing.
        /// </summary>
        public void ClearBackgroundDrawing()
        {
            CanvasUtils.ClearBackground(this.drawingCanvas);
        }

        /// <summary>
        /// Sets the connection object.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <param name="type">The type.</param>
        /// <param name="typeValue">The type value.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void SetConnectionObject(string shapeID, String type, Object typeValue)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                return;
            }
            CanvasUtils.UpdateConnectionObject(this.drawingCanvas, shapeObject, type, typeValue);
        }

        /// <summary>
        /// Arranges the connections.
        /// </summary>
        /// /// /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void ArrangeConnections()
        {
            // There is no context check here, so calling this before SetCanvasContext passes a
            // null canvas on to CanvasUtils.
            CanvasUtils.ArrangeConnections(this.drawingCanvas);
        }

        /// <summary>
        /// Arranges the connections.
        /// </summary>
        /// <param name="previousPoint">The previous point.</param>
        /// <param name="currentPoint">The current point.</param>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public void ArrangeConnections(Point previousPoint, Point currentPoint)
        {
            // Rect(Point, Point) normalizes the two corners, so the drag direction does not
            // matter. For example, (50,80) and (10,20) give Left 10, Top 20, Width 40, Height 60.
            Rect rectToRearrange = new Rect(previousPoint, currentPoint);
            // Copies the normalized rectangle field by field. The result is the same rectangle as
            // rectToRearrange.
            Rect invalidRect = new Rect(rectToRearrange.Left, rectToRearrange.Top, rectToRearrange.Width, rectToRearrange.Height);
            CanvasUtils.ArrangeConnections(this.drawingCanvas, invalidRect);
        }

        /// <summary>
        /// Gets the width of the shape line.
        /// </summary>
        /// <param name="shapeID">The shape id.</param>
        /// <returns>Width of the line. -1 if it is not found</returns>
        /// <exception cref="CanvasContextNotSetException">Throws this exception if the context is not set.</exception>
        public double GetLineThickness(string shapeID)
        {
            if (this.drawingCanvas == null)
            {
                throw new CanvasContextNotSetException("Shape Factory context for Canvas is not set.");
            }
            IShape shapeObject = this.drawingCanvas.ShapeVisualList[shapeID] as IShape;
            if (shapeObject == null)
            {
                // Returns -1 when the shape is missing, so it cannot be confused with a real
                // thickness.
                return -1;
            }
            return shapeObject.LineThickness;
        }
        #endregion public methods
    }
}

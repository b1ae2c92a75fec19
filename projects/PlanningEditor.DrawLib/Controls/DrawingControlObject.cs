using System.Windows;
using System.Windows.Input;
using PlanningEditor.DrawLib.Shapes;

namespace PlanningEditor.DrawLib.Controls
{
    /// <summary>
    /// Base class for Drawing Controls.
    /// </summary>
    public abstract class DrawingControlObject: DrawingControl
    {
        #region Field/Properties

        /// <summary>
        /// Gets or sets the control cursor.
        /// </summary>
        /// <value>The control cursor.</value>
        protected Cursor ControlCursor { get; set; }

        #endregion

        #region MouseEvents

        /// <summary>
        /// Finishes a placement drag: normalizes the newest shape, then leaves drawing mode unless
        /// that shape is text.
        /// </summary>
        public override void OnMouseUp(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            //when shape is added, go back to Pointer Mode
            IShape lastShape = null;
            if (drawingCanvas.ShapeCount > 0)
            {
                // The shape being drawn is taken to be the last one on the canvas; this only holds
                // while nothing else is appended during the drag.
                lastShape = drawingCanvas[drawingCanvas.ShapeCount - 1];
                if (lastShape != null)
                    lastShape.Normalize();
            }

            if (lastShape == null)
                return;

            // Text shapes keep the canvas in drawing mode and keep mouse capture, so no
            // added-shape notification is raised here for them.
            if (lastShape.ShapeKind == Globals.ShapeKind.Text)
                return;

            drawingCanvas.ActiveDrawingMode = DrawingMode.Normal;
            drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
            drawingCanvas.ReleaseMouseCapture();

            if (lastShape != null)
            {
                // The shape is reported as added only after the mode, cursor and capture are
                // reset.
                drawingCanvas.NotifyCanvasOnShapeAdded(lastShape);
                CanvasUtils.ArrangeZOrder(drawingCanvas);

                ImageShape image = lastShape as ImageShape;
                if (image != null && drawingCanvas.AllowAutoConnection)
                {
                    // The rectangle is grown by 15 on every side, so a 100x50 image at (10,10)
                    // becomes 130x80 at (-5,-5), and connections near its edges are rearranged
                    // too.
                    drawingCanvas.isLayoutChanged = true;
                    Rect imageRect = image.Rectangle;
                    imageRect.Inflate(15,15);
                    CanvasUtils.ArrangeConnections(drawingCanvas, imageRect);
                }
            }
        }

        public override void OnMouseLeave(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)
        {}

        #endregion

        #region Methods
        /// <summary>
        /// Adds the new object.
        /// </summary>
        /// <param name="drawingCanvas">The drawing canvas.</param>
        /// <param name="shapeObject">The shape object.</param>
        protected static void AddNewObject(DrawingEditorCanvas drawingCanvas, IShape shapeObject)
        {
            // A null shape, such as a creator finding the wrong argument type, adds nothing and
            // leaves the selection unchanged.
            if (shapeObject == null)
                return;

            CanvasUtils.DeselectAll(drawingCanvas);
            shapeObject.IsSelected = true;

            //Add the new object to the ShapeVisualList
            //and capture the mouse until the shape is
            //finished drawing.
            drawingCanvas.ShapeVisualList.AddItem(shapeObject.ID, shapeObject.Visual);
            // Capture keeps move and up events coming to the canvas while the pointer leaves it
            // mid-drag.
            drawingCanvas.CaptureMouse();
        }

        public override void SetCursor(DrawingEditorCanvas drawingCanvas)
        {
            drawingCanvas.Cursor = ControlCursor;
        }

        public override void SetShapeArgs(Globals.ShapeArgs shapeArgs)
        {
            // Null arguments are not stored, so the settings given last are kept.
            if (shapeArgs != null)
                drawShapeArgs = shapeArgs;
        }

        public override void OnEscapeKeyPress(DrawingEditorCanvas drawingCanvas)
        {
        }
        #endregion
    }
}

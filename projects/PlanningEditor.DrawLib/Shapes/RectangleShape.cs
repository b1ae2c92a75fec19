using System;
using System.Windows;
using System.Windows.Media;
using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor.DrawLib.Shapes
{
    /// <summary>
    /// Represents a rectangular shape on the drawing surface.
    /// </summary>
    public class RectangleShape : RectangleShapeBase<RectShapeArgs>
    {
        #region Constructor

        public RectangleShape(RectShapeArgs shapeArgs)
            : base(shapeArgs)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a value whether the rectangular object contains the mouse click point.
        /// The Line width of the selection is added to the actual rectangle size.
        /// </summary>
        /// <param name="point"> The point.</param>
        /// <returns></returns>
        public override bool Contains(Point point)
        {
            if (this.Angle == 0)
            {
                return Rectangle.Contains(point);
            }

            // When rotated, the transformed geometry is tested, including the stroked border at
            // its actual width.
            return GeometryObject.FillContains(point)
                   || GeometryObject.StrokeContains(new Pen(borderBrush, ActualLineWidth), point);
        }

        /// <summary>
        /// Draws the rectangle object to the Drawing Context.
        /// </summary>
        /// <param name="drawingContext">The drawing context object.</param>
        public override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext != null)
            {
                if (allowDecorate)
                {
                    DecorateBeforeShapeDrawing(drawingContext);
                }

                // The geometry is created on first draw, so Contains for a rotated shape depends
                // on Draw having run at least once.
                if (GeometryObject == null)
                {
                    GeometryObject = new RectangleGeometry();
                }

                ((RectangleGeometry)GeometryObject).Rect = Rectangle;
                // Rotates about CenterPoint by Angle degrees. The transform is frozen because it
                // is rebuilt on each draw.
                var rotateTransform = new RotateTransform(Angle, CenterPoint.X, CenterPoint.Y);
                rotateTransform.Freeze();

                GeometryObject.Transform = rotateTransform;
                var pen = new Pen(borderBrush, ActualLineWidth);

                drawingContext.DrawGeometry(backBrush, pen, GeometryObject);
                // Base drawing runs after the fill and border, so anything it paints appears on
                // top of the shape.
                base.Draw(drawingContext);

                // Decorators drawn after the shape appear above it; those drawn before appear
                // underneath.
                if (allowDecorate)
                {
                    DecorateAfterShapeDrawing(drawingContext);
                }
            }
            else
            {
                throw new ArgumentNullException("DrawingContext");
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets the kind of the shape.
        /// </summary>
        /// <value>The kind of the shape.</value>
        public override ShapeKind ShapeKind
        {
            get
            {
                return ShapeKind.Rectangle;
            }
        }

        #endregion Properties
    }
}

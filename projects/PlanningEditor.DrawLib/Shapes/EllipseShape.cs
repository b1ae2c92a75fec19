/*
 * Draws an ellipse that fills the shape's rectangle, rotated by Angle about the centre point, and
 * tests whether points hit it. Draw creates one EllipseGeometry in GeometryObject the first time
 * it runs. Every call then updates that geometry's centre, radii and rotation before filling and
 * stroking it, between optional decoration steps. Contains tests the plain rectangle while the
 * shape is selected and a newly built rotated ellipse otherwise. GetShapeArgs copies the current
 * state into a new EllipseShapeArgs, the same argument type the constructor takes.
 */
using PlanningEditor.DrawLib.Globals;

using System;
using System.Windows;

using System.Windows.Media;

namespace PlanningEditor.DrawLib.Shapes
{
    public class EllipseShape : RectangleShapeBase<EllipseShapeArgs>
    {
        
        #region Constructor

        public EllipseShape(EllipseShapeArgs shapeArgs)  
            : base(shapeArgs)
        {
        }

        #endregion

        #region Public Properties
        
        public override ShapeKind ShapeKind 
        {
            get
            {
                return ShapeKind.Ellipse;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Throws ArgumentNullException for a null context. Otherwise the drawing order is:
        /// pre-decoration, the ellipse, the base drawing, then post-decoration, so the base output
        /// and the later decoration appear on top of the ellipse.
        /// </summary>
        public override void Draw(DrawingContext dc)
        {
            if (dc != null)
            {
                if (allowDecorate)
                    DecorateBeforeShapeDrawing(dc);

                // The geometry is built once and then reused, so later calls only change its
                // properties.
                if (GeometryObject == null)
                    GeometryObject = new EllipseGeometry();

                Rect drawingRect = Rectangle;

                // The radii are half the width and half the height. For example, a rectangle from
                // (10,20) to (110,80) gives RadiusX 50 and RadiusY 30, centred on CenterPoint.
                double xRadius = (drawingRect.Right - drawingRect.Left) / 2.0;
                double yRadius = (drawingRect.Bottom - drawingRect.Top) / 2.0;

                // The rotation pivots on CenterPoint, so the ellipse turns in place. Freezing the
                // transform makes it unmodifiable.
                RotateTransform rotateTransform = new RotateTransform(Angle, CenterPoint.X, CenterPoint.Y);
                rotateTransform.Freeze();

                ((EllipseGeometry)GeometryObject).Center = CenterPoint;
                ((EllipseGeometry)GeometryObject).RadiusX = xRadius;
                ((EllipseGeometry)GeometryObject).RadiusY = yRadius;
                // The transform is set again on every draw, so a change to Angle shows on the next
                // redraw.
                GeometryObject.Transform = rotateTransform;

                Pen pen = new Pen(borderBrush, ActualLineWidth);

                // Fills with backBrush and strokes with borderBrush at ActualLineWidth.
                dc.DrawGeometry(backBrush, pen, GeometryObject);
                
                base.Draw(dc);


                if (allowDecorate)
                    DecorateAfterShapeDrawing(dc);
            }
            else
                throw new ArgumentNullException("DrawingContext");            
        }

        public override bool Contains(Point point)
        {
            // While the shape is selected, the unrotated bounding rectangle is tested. At a
            // non-zero Angle this counts the rectangle's corners outside the ellipse as hits.
            if (IsSelected)
                return Rectangle.Contains(point);
            else
            {
                // This test rotates the bounds by Angle about the centre point, matching the drawn
                // geometry.
                EllipseGeometry ellipse = new EllipseGeometry(Rectangle);
                ellipse.Transform = new RotateTransform(Angle, CenterPoint.X, CenterPoint.Y);

                // A point hits if it lies inside the fill or within a stroke of width
                // ActualLineWidth. The pen's brush has no effect on the hit test.
                return ellipse.FillContains(point) || ellipse.StrokeContains(new Pen(Brushes.White, ActualLineWidth), point);
            }
        }

        /// <summary>
        /// Left, Top, Width and Height come from the unrotated Rectangle, and the rotation is
        /// stored separately in Angle.
        /// </summary>
        public override EllipseShapeArgs GetShapeArgs()
        {
            Rect currentPosition = Rectangle;

            return new EllipseShapeArgs(ID)
                {
                        IsSelected = selected,
                        ActualScale = actualScale,
                        IsAttached = isAttached,

                        DrawingArgs = new DrawingParams()
                        {
                            BorderBrush = borderBrush,
                            BackBrush = backBrush,
                            ForeBrush = foreBrush,
                            SelectionHandleBrush = selectionHandleBrush,
                            TextFont = textFont,
                            BorderThickness = lineWidth
                        },

                        Caption = new Caption()
                        {
                            Text = captionText,
                            Visible = allowCaptionDisplay,
                            Position = captionPosition,
                            ImageIconVisiblity = allowCaptionImageIcon,
                            ImageIconSource = captionImageIconSource,
                            AllowBorder = allowCaptionBorder,
                            TrimDisplayText = trimCaptionText
                        },

                        AdditionalInfo = new Info()
                        {
                            Text = infoOnSelectionText,
                            Visible = allowInfoOnSelection,
                            Position = infoOnSelectionPosition
                        },

                        Visible = isVisible,
                        ToolTip = ToolTip,

                        AllowMove = AllowMove,
                        AllowResize = AllowResize,
                        AllowRotate = AllowRotate,
                        AllowConnection = AllowConnection,
                        AllowScale = AllowScale,

                        Angle = Angle,
                        Left = currentPosition.Left,
                        Top = currentPosition.Top,
                        Height = currentPosition.Height,
                        Width = currentPosition.Width,

                        LockMode = this.LockMode,

                        SelectionBrush = selectionBrush,
                        SelectionHandleBrush = selectionHandleBrush,
                        GroupSelectionBrush = GroupSelectionBrush
                };
        }
        
        #endregion

    }
}

/*
 * A straight line between two points, taken from the first two entries of the argument's Points,
 * drawn only with the border brush. Hit testing and rectangle intersection use a pen of width
 * LineHitTestWidth, not the drawn width, so the line can be picked even when it is thin. Selection
 * handle 1 is the start point and handle 2 is the end point. Dragging a handle moves that
 * endpoint, while Move shifts both; each then calls Refresh. GetShapeArgs writes the two endpoints
 * back as PolylineShapeArgs.
 */
using System;
using System.Windows; 

using System.Windows.Media;

using System.Windows.Input;

using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor.DrawLib.Shapes
{
    public class LineShape : ShapeBase<PolylineShapeArgs>
    {
        #region Private Fields
        
        protected Point lineStart;
        
        protected Point lineEnd;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Only Points[0] and Points[1] are read, so further points are ignored, and indexing fails
        /// if there are fewer than two.
        /// </summary>
        public LineShape(PolylineShapeArgs shapeArgs) 
            : base(shapeArgs)
        {
            lineStart = shapeArgs.Points[0];
            lineEnd = shapeArgs.Points[1];
        }

        #endregion

        #region Public Properties
        
        public override ShapeKind ShapeKind 
        {
            get
            {
                return ShapeKind.Line;
            }
        }

        /// <summary>
        /// Setting Start or End only assigns the field. Unlike ResizeSelectionHandleTo and Move, it
        /// does not call Refresh.
        /// </summary>
        public Point Start 
        {
            get 
            {
                return lineStart;
            }
            set 
            {
                lineStart = value;
            }
        }

        public Point End
        {
            get 
            {
                return lineEnd;
            }
            set 
            {
                lineEnd = value;
            }
        }
        
        #endregion

        #region Public Methods

        public override void Draw(DrawingContext dc)
        {
            if (dc != null)
            {
                // Only the stroke is drawn, so backBrush has no visible effect on a line.
                dc.DrawLine(new Pen(borderBrush, ActualLineWidth), lineStart, lineEnd);
                base.Draw(dc);
            }
            else
                throw new ArgumentNullException("DrawingContext");
        }

        public override bool Contains(Point point)
        {
            LineGeometry geometry = new LineGeometry(lineStart, lineEnd);

            // A point hits when it falls within the band of width LineHitTestWidth along the
            // segment.
            return geometry.StrokeContains(new Pen(Brushes.Black, LineHitTestWidth), point);
        }

        public override int SelectionHandleCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Every handle number other than 1, including 0 and out-of-range values, returns the end
        /// point.
        /// </summary>
        public override Point GetSelectionHandle(int handleNumber)
        {
            if (handleNumber == 1)
                return lineStart;
            
            return lineEnd;
        }

        /// <summary>
        /// Returns a handle number (1 or 2) with Handle, 0 with Fill or FillCaption when the line
        /// itself is hit, and -1 otherwise. Handles are only checked while the shape is selected.
        /// </summary>
        public override int MakeHitTest(Point point, out HitInfo hitInfo)
        {
            hitInfo = HitInfo.None;

            if (!SupportsSelection)
                return -1;

            if (IsSelected)
            {
                for(int i = 1; i <= SelectionHandleCount; ++i)
                {
                    if (GetSelectionHandleRectangle(i).Contains(point))
                    {
                        hitInfo = HitInfo.Handle;
                        return i;
                    }
                }
            }

            // A hit on the caption area only marks hitInfo. If the point is not also on the line,
            // the method still returns -1, with hitInfo left as Caption.
            if (allowCaptionDisplay)
            {
                if (captionRect.Contains(point))
                    hitInfo = HitInfo.Caption;
            }

            if (Contains(point))
            {
                hitInfo = (hitInfo == HitInfo.Caption) ? HitInfo.FillCaption : HitInfo.Fill;
                return 0;
            }

            return -1;
        }

        public override bool IntersectsWith(Rect rectangle)
        {
            LineGeometry geometry = new LineGeometry(lineStart, lineEnd);
            RectangleGeometry selectionGeometry = new RectangleGeometry(rectangle);

            // A line has no area, so it is widened by LineHitTestWidth to give the intersection
            // with the rectangle something to overlap.
            PathGeometry widenedPath = geometry.GetWidenedPathGeometry(new Pen(Brushes.Black, LineHitTestWidth));

            PathGeometry intersectedGeometry = Geometry.Combine(selectionGeometry, widenedPath, GeometryCombineMode.Intersect, null);

            return !intersectedGeometry.IsEmpty();
        }
        
        /* 
         * Dynamically find the correct cursor for a selection handle of a
         * line object. 
         */
        public override Cursor GetSelectionHandleCursor(int handleNumber)
        {
            // Both endpoints use the same move cursor, and any other number gets the canvas
            // default.
            switch (handleNumber)
            {
                case 1:
                case 2:
                    return Cursors.SizeAll;
                default:
                    return CanvasUtils.DefaultCursor;
            }
        }

        /// <summary>
        /// Any handle number other than 1 moves the end point.
        /// </summary>
        public override void ResizeSelectionHandleTo(Point point, int handleNumber)
        {
            if (handleNumber == 1)
                lineStart = point;
            else
                lineEnd = point;

            Refresh();
        }

        /// <summary>
        /// Point is a value type, so the X and Y of the fields are changed in place.
        /// </summary>
        public override void Move(double deltaX, double deltaY)
        {
            lineStart.X += deltaX;
            lineStart.Y += deltaY;

            lineEnd.X += deltaX;
            lineEnd.Y += deltaY;

            Refresh();
        }

        /// <summary>
        /// Captions and selection info are overridden to draw nothing for lines.
        /// </summary>
        public override void DrawCaption(DrawingContext drawingContext)
        {
        }

        public override void DrawInfo(DrawingContext drawingContext)
        {
        }

        /// <summary>
        /// The rectangle spanned by the two endpoints. A horizontal line gives a height of zero.
        /// </summary>
        public override Rect Bounds { get { return new Rect(lineStart, lineEnd); } }

        /// <summary>
        /// AllowMove and AllowResize are written as false whatever the current flags are. Points
        /// holds exactly the start and end point.
        /// </summary>
        public override PolylineShapeArgs GetShapeArgs()
        {
            PolylineShapeArgs args = new PolylineShapeArgs(ID)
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

                AllowMove = false,
                AllowResize = false,

                Points = { lineStart, lineEnd },
                SelectionBrush = selectionBrush,
                SelectionHandleBrush = selectionHandleBrush,
                GroupSelectionBrush = GroupSelectionBrush
            };

            return args;
        }
        
        #endregion

    }
}

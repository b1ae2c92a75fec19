using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Collections.Generic;
using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor.DrawLib.Shapes
{
    /// <summary>
    /// Represents a connection shape including all the points on it's path.
    /// </summary>
    /// <remarks>This object is mostly constructed by the library, the exception being where a connection is Persisted</remarks>
    public partial class ConnectionShape : ShapeBase<ConnectionShapeArgs>, IResizable, IMovable, ILineDecoratable, IDecoratable
    {
        #region Private Fields


        /// <summary>
        /// Half-angle of each arrow head, measured either side of the line direction, so the two
        /// barbs are 60 degrees apart.
        /// </summary>
        private const double ANGLE = Math.PI / 6;   // 30 degree
        /// <summary>
        /// Barb length in screen units; it is divided by ActualScale wherever it is used, so heads
        /// keep the same on-screen size at any zoom.
        /// </summary>
        private const double ARROW_LEN = 7.5;

        #endregion

        #region Protected Fields

        /// <summary>
        /// Geometry object that represents the path for the connection
        /// </summary>
        protected PathGeometry pathGeometry;

        /// <summary>
        /// Array holding all the points on the geometry
        /// </summary>
        protected Point[] points;

        private IConnectable sourceShape;
        private IConnectable destinationShape;

        /// <summary>
        /// Style of the line
        /// </summary>
        protected DashStyle lineStyle;
        /// <summary>
        /// Style of the arrow
        /// </summary>
        protected ArrowStyles arrowStyle;

        private ConnectionCorner sourceCorner;
        private ConnectionCorner destinationCorner;

        /// <summary>
        /// Dictionary holding all the line decorations at their postion
        /// </summary>
        protected IDictionary<LineDecoratorPosition, Decorator> decorators;

        /// <summary>
        /// Whether the decorators are drawn
        /// </summary>
        protected bool allowDecorate;
        #endregion

        #region Properties

        /// <summary>
        /// Array holding all the points on the geometry
        /// </summary>
        public Point[] Points
        {
            get { return points; }
            set
            {
                // The setter keeps the given array, not a copy, and ConvertPointsToGeometry then
                // replaces it with one rebuilt from the geometry, so a caller's array is detached
                // from the shape after this call.
                points = value;
                ConvertPointsToGeometry(ref points);
                Refresh();
            }
        }

        /// <summary>
        /// Determines what shape is the source of the connection.
        /// </summary>
        public IConnectable SourceShape
        {
            get { return sourceShape; }
            set
            {
                sourceShape = value;
                Refresh();
            }
        }

        /// <summary>
        /// Determines what shape is the destination of the connection.
        /// </summary>
        public IConnectable DestinationShape
        {
            get { return destinationShape; }
            set
            {
                destinationShape = value;
                Refresh();
            }
        }

        /// <summary>
        /// Gets or sets whether the shape can be resized.
        /// </summary>
        /// <remarks>The resize property provides the abstract connection resize and does not handle the actual resize of the connection. This is handled in the Move() method</remarks>
        public bool AllowResize { get; set; }

        /// <summary>
        /// Gets or sets whether the connection allows to be moved within the conext of the parent
        /// </summary>
        /// <remarks> Although the move property exists for the <see cref="IMovable"/> interface only the translation aspect of the move operation is handled in the connection shape. however a key aspect that is delegated to the client is the actual movement of parent containment. If a client sets a connection from one container to another the logic should be handled by the client. In order to do so, refer to the CanMove() method </remarks>
        public bool AllowMove { get; set; }


        /// <summary>
        /// Gets the area of the shapes bounding box
        /// </summary>
        public override double Area
        {
            get
            {
                if (pathGeometry != null)
                    return pathGeometry.GetArea();

                return 0;
            }
        }

        /// <summary>
        /// Set only from outside this file.
        /// </summary>
        internal bool ConnectionComplete { get; set; }

        /// <summary>
        /// Gets or sets the line style of the line connection
        /// </summary>
        /// <value>
        /// The line styles.
        /// </value>
        public DashStyle LineStyles
        {
            get { return lineStyle; }
            set
            {
                lineStyle = value;
                Refresh();
            }
        }


        /// <summary>
        /// Gets or sets the arrow style of the line connection
        /// </summary>
        public ArrowStyles ArrowStyle
        {
            get { return arrowStyle; }
            set
            {
                arrowStyle = value;
                Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the angle of the arrow head on the source side of the line connections
        /// </summary>
        public ConnectionCorner SourceCorner
        {
            get { return sourceCorner; }
            set { sourceCorner = value;  }
        }

        /// <summary>
        /// Gets or sets the angle of the arrow head on the destination side of the line connections
        /// </summary>
        public ConnectionCorner DestinationCorner
        {
            get { return destinationCorner; }
            set { destinationCorner = value; }
        }

        /// <summary>
        /// Gets or sets the source ID that the connection starts from.
        /// </summary>
        /// <value>
        /// Source ID.
        /// </value>
        public string SourceID { get; set; }

        
        /// <summary>
        /// Gets or sets the ID of the destination shape that the source terminates to
        /// </summary>
        public string DestinationID { get; set; }

        /// <summary>
        /// Selects whether arrow heads are drawn on every segment (AllCorners or None) or only on
        /// the last one (End), as handled in Draw.
        /// </summary>
        public ArrowAlignment ArrowAligment { get; set; }

        /// <summary>
        /// Gets the collection of horizontal lines
        /// </summary>
        public IList<LineGeometry> HorizontalLines { get; protected set; }
        /// <summary>
        /// Gets the collection of vertical lines
        /// </summary>
        public IList<LineGeometry> VerticalLines { get; protected set; }

        public IDictionary<LineDecoratorPosition, Decorator> Decorators
        {
            get { return decorators; }
        }

        public bool AutoDecoratorPlacementDone
        {
            get; set;
        }

        /// <summary>
        /// Public field behind AutoDecoratorRect; writing it directly skips the setter, so
        /// AutoDecoratorPlacementDone is not set and no Refresh happens.
        /// </summary>
        public Rect autoDecoratorRect;

        public Rect AutoDecoratorRect { get {
                return autoDecoratorRect;
            } 
            set {
                // Marks the Middle decorator as placed, so the decorate passes use this rectangle
                // instead of computing one from the path.
                AutoDecoratorPlacementDone = true;
                autoDecoratorRect = value;
                Refresh();
            } 
        }
        #endregion

        #region ctor

        public ConnectionShape(ConnectionShapeArgs shapeArgs) : base(shapeArgs)
        {
            decorators = new Dictionary<LineDecoratorPosition, Decorator>();
            HorizontalLines = new List<LineGeometry>();
            VerticalLines = new List<LineGeometry>();
            AutoDecoratorPlacementDone = false;
            lineStyle = shapeArgs.LineStyle;
            arrowStyle = shapeArgs.ArrowStyle;
            SourceID = shapeArgs.Source;
            SourceCorner = shapeArgs.SourceCorner;
            DestinationID = shapeArgs.Destination;
            DestinationCorner = shapeArgs.DestinationCorner;
            ArrowAligment = shapeArgs.ArrowAlignment;
            // Copied with ToArray, so later changes to the args list do not reach the shape.
            points = shapeArgs.Points.ToArray();
            CreateConnection(points);
        }
        #endregion

        #region private/internal methods
        internal void CreateConnection(Point[] points)
        {
            ConvertPointsToGeometry(ref points);
        }

        /// <summary>
        /// Creates a path geometry out of the connection points
        /// </summary>
        private void ConvertPointsToGeometry(ref Point[] points)
        {
            // A null array turns into two default points, (0,0) to (0,0), so the geometry always
            // has a start point and a segment.
            if(points == null)
                points = new Point[2];
            IList<Point> cleanDataPoints = new List<Point>();

            //Remove duplicate points
            for (int i = 0; i < points.Length; i++)
            {
                // Contains uses exact equality, so only exact repeats are dropped and points that
                // merely lie close together are kept. The cleaned list feeds only the horizontal
                // and vertical line lists; the path below is still built from the full array,
                // duplicates included.
                if (!cleanDataPoints.Contains(points[i]))
                    cleanDataPoints.Add(points[i]);
            }

            VerticalLines = new List<LineGeometry>();
            HorizontalLines = new List<LineGeometry>();
            if(cleanDataPoints.Count() >= 2)
            {
                for (int i = 1; i < cleanDataPoints.Count(); i++)
                {
                    // Both X values are rounded to whole units before DoubleCompare is called with
                    // 2; for example 10.4 and 10.49 both round to 10 and the segment counts as
                    // vertical. A segment between two equal points would be counted as both
                    // vertical and horizontal, which is one reason duplicates are removed first.
                    if (LibHelper.DoubleCompare(Math.Round(cleanDataPoints[i - 1].X, MidpointRounding.AwayFromZero), Math.Round(cleanDataPoints[i].X, MidpointRounding.AwayFromZero), 2))
                        VerticalLines.Add(new LineGeometry(cleanDataPoints[i - 1], cleanDataPoints[i]));
                    if (LibHelper.DoubleCompare(Math.Round(cleanDataPoints[i - 1].Y, MidpointRounding.AwayFromZero), Math.Round(cleanDataPoints[i].Y, MidpointRounding.AwayFromZero), 2))
                        HorizontalLines.Add(new LineGeometry(cleanDataPoints[i - 1], cleanDataPoints[i]));
                }
            }

            var pathFigure = new PathFigure();
            // Always true after the null check above, since the substituted array holds two
            // points.
            if (points.Length >= 1)
                pathFigure.StartPoint = points[0];

            for (int i = 1; i < points.Length; i++)
            {
                var segment = new LineSegment(points[i], true);
                // Smooth joins give round bends where segments meet instead of mitred spikes.
                segment.IsSmoothJoin = true;

                pathFigure.Segments.Add(segment);
            }

            this.pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(pathFigure);

            // Writes the points field again from the new geometry. Because this method takes the
            // array by ref, callers that pass the field (the Points setter, Move) end up with the
            // rebuilt array.
            ConvertGeometyToPoints();
        }

        /// <summary>
        /// Recalculates all the points taken from the geometry specified. Useful when the geometry is resized.
        /// </summary>
        private void ConvertGeometyToPoints()
        {
            // Assumes a single figure made only of LineSegments, the only shape
            // ConvertPointsToGeometry and AddPoint ever produce; any other segment type would make
            // the cast below throw.
            points = new Point[pathGeometry.Figures[0].Segments.Count + 1];
            points[0] = pathGeometry.Figures[0].StartPoint;

            for (int i = 0; i < pathGeometry.Figures[0].Segments.Count; i++)
            {
                points[i + 1] = ((LineSegment)pathGeometry.Figures[0].Segments[i]).Point;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Convinience method to add a single point to the connection
        /// </summary>
        public void AddPoint(System.Windows.Point point)
        {
            var segment = new LineSegment(point, true);
            segment.IsSmoothJoin = true;

            // Adds to the existing figure and refreshes the points array, but unlike
            // ConvertPointsToGeometry it does not rebuild the horizontal and vertical line lists
            // and does not call Refresh.
            pathGeometry.Figures[0].Segments.Add(segment);

            ConvertGeometyToPoints();

        }

        /// <summary>
        /// Calculates the point at the arrow length from the specified point in the specified angle
        /// </summary>
        private Point CalulatePoint(Point originalPoint, double angle)
        {
            // Y is subtracted because screen Y grows downward while the angle is measured
            // counter-clockwise. For example, with a scale of 1 and an angle of 90 degrees, the
            // point lies 7.5 units above the original point.
            return new Point(originalPoint.X + ARROW_LEN / ActualScale * Math.Cos(angle), originalPoint.Y - ARROW_LEN / ActualScale * Math.Sin(angle));
        }

        /// <summary>
        /// Draws the specified connection
        /// </summary>
        /// <param name="dc">Drawing context.</param>
        public override void Draw(DrawingContext dc)
        {
            if (dc != null)
            {
                if (allowDecorate)
                    DecorateBeforeShapeDrawing(dc);

                var linePen = new Pen(BorderBrush, ActualLineWidth) { DashStyle = lineStyle };
                var backPen = new Pen(BorderBrush, ActualLineWidth);

                if (arrowStyle != ArrowStyles.None)
                {
                    if (points != null && points.Length >= 2)
                    {
                        // A non-short-circuit OR; with two boolean operands it gives the same
                        // result as ||.
                        if (ArrowAligment == ArrowAlignment.AllCorners | ArrowAligment == ArrowAlignment.None)
                        {
                            for (int i = 0; i < points.Length - 1; i++)
                            {
                                Point start = points[i];
                                Point end = points[i + 1];
                                double arrowOffsetX = 0;
                                double arrowOffsetY = 0;

                                // Only the head on the final point is pulled back to the
                                // destination shape's edge; heads at bends stay on the bend.
                                if(i + 1 == points.Length - 1 && destinationCorner == ConnectionCorner.OptimalSizedCorner)  //Arrow's destination point
                                    CalculateArrowOffset(start, end, out arrowOffsetX, out arrowOffsetY);

                                Point arrowPoint1;
                                Point arrowPoint2;
                                // The head is aimed from the segment start toward the shifted end
                                // point, so it sits on the shape border instead of at the shape's
                                // anchor point.
                                CalculateArrowPoints(start, new Point(end.X + arrowOffsetX, end.Y + arrowOffsetY), out arrowPoint1, out arrowPoint2);

                                var drawing = CreateArrowHead(arrowPoint1, new Point(end.X + arrowOffsetX, end.Y + arrowOffsetY), arrowPoint2, BorderBrush, linePen);
                                dc.DrawDrawing(drawing);

                                // Reset so the source-side offset on the first segment does not
                                // inherit the destination offset.
                                arrowOffsetX = 0;
                                arrowOffsetY = 0;
                                //For bidirectional arrows
                                if (arrowStyle == ArrowStyles.Bidirectional)
                                {
                                    if (i == 0 && sourceCorner == ConnectionCorner.OptimalSizedCorner)// Arow's starting point
                                        CalculateArrowOffset(end, start, out arrowOffsetX, out arrowOffsetY);
                                    CalculateArrowPoints(end, new Point(start.X + arrowOffsetX, start.Y + arrowOffsetY), out arrowPoint1, out arrowPoint2);
                                    // The reverse head uses backPen, which has no dash style, so
                                    // it is drawn solid even on a dashed line.
                                    drawing = CreateArrowHead(arrowPoint1, new Point(start.X + arrowOffsetX, start.Y + arrowOffsetY), arrowPoint2, BorderBrush, backPen);
                                    dc.DrawDrawing(drawing);
                                }
                            }
                        }

                        else if (ArrowAligment == ArrowAlignment.End)
                        {
                            // Needs at least two points, which the enclosing check guarantees.
                            var start = points[points.Length - 2];
                            var end = points[points.Length - 1];
                            double arrowCurvedOffsetX = 0;
                            double arrowCurvedOffsetY = 0;

                            if(destinationCorner == ConnectionCorner.OptimalSizedCorner)
                                CalculateArrowOffset(start, end, out arrowCurvedOffsetX, out arrowCurvedOffsetY);

                            Point arrowPoint1;
                            Point arrowPoint2;
                            CalculateArrowPoints(start, new Point(end.X + arrowCurvedOffsetX, end.Y + arrowCurvedOffsetY), out arrowPoint1, out arrowPoint2);

                            var drawing = CreateArrowHead(arrowPoint1, new Point(end.X + arrowCurvedOffsetX, end.Y + arrowCurvedOffsetY), arrowPoint2, BorderBrush, linePen);
                            dc.DrawDrawing(drawing);

                            if (arrowStyle == ArrowStyles.Bidirectional)
                            {
                                start = points[1];
                                end = points[0];
                                arrowCurvedOffsetX = 0;
                                arrowCurvedOffsetY = 0;

                                if(sourceCorner == ConnectionCorner.OptimalSizedCorner)
                                    CalculateArrowOffset(start, end, out arrowCurvedOffsetX, out arrowCurvedOffsetY);

                                var arrowPoint = new Point(end.X + arrowCurvedOffsetX, end.Y + arrowCurvedOffsetY);
                                CalculateArrowPoints(start, arrowPoint, out arrowPoint1, out arrowPoint2);
                                drawing = CreateArrowHead(arrowPoint1, arrowPoint, arrowPoint2, BorderBrush, linePen);
                                dc.DrawDrawing(drawing);
                            }
                        }
                    }
                }

                // The line is drawn after the arrow heads, so it paints over them where the two
                // overlap.
                dc.DrawGeometry(null, linePen, pathGeometry);

                base.Draw(dc);

                if(allowDecorate)
                    DecorateAfterShapeDrawing(dc);
            }
            else throw new ArgumentNullException("DrawingContext");
       }
        #endregion

        #region Protected/Private methods
        /// <summary>
        /// Gets the intersection point of the line through v1 and v2 with the line through v3 and v4.
        /// </summary>
        Point GetIntersection(Point v1, Point v2, Point v3, Point v4, bool flag)
        {
            Point point = new Point();

            double A1 = v2.Y - v1.Y;
            double B1 = v1.X - v2.X;
            double C1 = (A1 * v1.X) + (B1 * v1.Y);
            double A2 = v4.Y - v3.Y;
            double B2 = v3.X - v4.X;
            double C2 = (A2 * v3.X) + (B2 * v3.Y);
            double det = (A1 * B2) - (A2 * B1);

            // Parallel lines give det == 0 and the method returns (0,0), which
            // CalculateArrowOffset then filters out only if that point is not on the stroke.
            if (det != 0)
            {
                point.X = ((B2 * C1) - (B1 * C2)) / det;
                point.Y = ((A1 * C2) - (A2 * C1)) / det;

            }

            return point;
        }

        private void CalculateArrowOffset(Point sourcePoint, Point destinationPoint, out double arrowOffsetX, out double arrowOffsetY)
        {
            arrowOffsetX = 0;
            arrowOffsetY = 0;
            // The offset is computed against the shape at the end being drawn: the source shape
            // when that end is the first point, otherwise the destination shape.
            IRectangleShape desinationRect = ((points != null && points.Length > 1 && destinationPoint == points[0]) ? sourceShape : destinationShape) as IRectangleShape;

            if (desinationRect == null)
                return;
            double halfWidth = desinationRect.Rectangle.Width / 2;
            double halfHeight = desinationRect.Rectangle.Height / 2;

            // Each call pairs the line through the connection points with one full edge line of
            // the rectangle. The variable names do not match the edges they are given.
            var currIntersection = this.GetIntersection(sourcePoint, destinationPoint, desinationRect.Rectangle.TopRight, desinationRect.Rectangle.BottomRight, true);
            var rightIntersection = this.GetIntersection(sourcePoint, destinationPoint, desinationRect.Rectangle.BottomLeft, desinationRect.Rectangle.BottomRight, true);
            var topIntersection = this.GetIntersection(sourcePoint, destinationPoint, desinationRect.Rectangle.TopLeft, desinationRect.Rectangle.BottomLeft, true);
            var leftInsersection = this.GetIntersection(sourcePoint, destinationPoint, desinationRect.Rectangle.TopLeft, desinationRect.Rectangle.TopRight, true);
         
            // Only intersections that lie on this connection's stroke are kept, as tested by
            // Contains with the hit-test width.
            var possibleIntersections = new List<Point>()
            {
                currIntersection,
                rightIntersection,
                topIntersection,
                leftInsersection
            }.Where(pt => Contains(pt));

            // When no edge crossing lies on the stroke, the offset stays at zero and the arrow
            // head stays on the end point.
            if (possibleIntersections.Count() == 0)
                return;

            Vector vOffset = new Vector();
            foreach (var intersect in possibleIntersections)
            {
                vOffset = Point.Subtract(intersect, destinationPoint);
                // The first intersection within half the rectangle's size of the end point is
                // taken. If none qualifies, the last one examined is kept.
                if ((Math.Abs(vOffset.X) <= halfWidth) && (Math.Abs(vOffset.Y) <= halfHeight))
                    break;
            }

            // A zero offset falls back to the first crossing on the stroke.
            if (vOffset.X == 0 && vOffset.Y == 0)
                vOffset = Point.Subtract(possibleIntersections.First(), destinationPoint);

            arrowOffsetX = vOffset.X;
            arrowOffsetY = vOffset.Y;
        }

        private void CalculateArrowPoints(Point oppositeEnd, Point arrowEnd, out Point arrowPoint1, out Point arrowPoint2)
        {
            // When oppositeEnd.X equals arrowEnd.X this divides by zero and gives an infinite or
            // NaN Atan. The next check overwrites theta in that case.
            double theta = ((oppositeEnd.X > arrowEnd.X) ? 0 : 1) * Math.PI + Math.Atan(-1 * (oppositeEnd.Y - arrowEnd.Y) / (oppositeEnd.X - arrowEnd.X));

            // Vertical segments point straight up or down: -90 degrees when the opposite end is
            // below, +90 degrees when it is above.
            if (oppositeEnd.X - arrowEnd.X == 0)
                theta = Math.PI * ((oppositeEnd.Y - arrowEnd.Y > 0) ? (-.5) : (.5));
            arrowPoint1 = CalulatePoint(arrowEnd, ANGLE + theta);
            arrowPoint2 = CalulatePoint(arrowEnd, -ANGLE + theta);
        }

        private Drawing CreateArrowHead(Point arrowPoint1, Point arrowEnd, Point arrowPoint2, Brush backBrush, Pen pen)
        {
            DrawingGroup group = new DrawingGroup();

            using (DrawingContext dc = group.Open())
            {
                Point point1 = arrowPoint1;
                LineSegment[] lines = new LineSegment[] { new LineSegment(arrowEnd, true), new LineSegment(arrowPoint2, true) };
                // A closed figure, so the head is drawn as a filled triangle.
                PathFigure pathFigure = new PathFigure(point1, lines, true);
                PathGeometry myPathGeometry = new PathGeometry(new PathFigure[] { pathFigure });
                dc.DrawGeometry(backBrush, pen, myPathGeometry);
            }

            return group;
        }

        /// <summary>
        /// Determines whether the specified point is contained within this shape
        /// </summary>
        public override bool Contains(Point point)
        {

            // The hit-test width is divided by the scale, so the clickable band keeps the same
            // width on screen at every zoom.
            return pathGeometry.StrokeContains(new Pen(borderBrush, LineHitTestWidth / ActualScale), point);
        }


        /// <summary>
        /// Gets the count of all the handles on the shape
        /// </summary>
        public override int SelectionHandleCount
        {
            get
            {
                //Plus 1 additional for the destination
                return pathGeometry.Figures[0].Segments.Count + 1;
            }
        }

        /// <summary>
        /// Gets the point associated to the specified handle
        /// </summary>
        /// <param name="handle">Handle for which the point is needed.</param>
        public override Point GetSelectionHandle(int handle)
        {
            int handleCount = points.Length;

            // Normalize the handle parameter.
            if (handle < 1)
                handle = 1;
            // The handle number is clamped to the range 1 to the point count, so an out-of-range
            // handle returns the first or last point instead of throwing.
            if (handle > handleCount)
                handle = handleCount;

            return points[handle - 1];
        }

        /// <summary>
        /// Gets the cursor on the specified handle
        /// </summary>
        public override Cursor GetSelectionHandleCursor(int handleNumber)
        {
            return Cursors.SizeAll;
        }

        /// <summary>
        /// Resizes the specified handle to the specified points
        /// </summary>
        public override void ResizeSelectionHandleTo(Point point, int handleNumber)
        {
            // Unlike ReSizeConnectionHandleTo, this honours the size lock. Handle 1 is the start
            // point; handle n is the end of segment n-2.
            if (IsLocked(LockMode, PlanningEditor.DrawLib.Globals.LockMode.Size))
                 return;
            //Start point of the connection first point
            if (handleNumber == 1)
            {
                pathGeometry.Figures[0].StartPoint = point;
            }
            else
            {
                ((LineSegment)pathGeometry.Figures[0].Segments[handleNumber - 2]).Point = point;
            }

            ConvertGeometyToPoints();
            Refresh();
        }

        /// <summary>
        /// Move the whole connection along the specified distance.
        /// </summary>
        /// <remarks>The move method does not handle adding or removing the connection from containers</remarks>
        public override void Move(double dltX, double dltY)
        {
            for (int i = 0; i < points.Length; i++)
            {
                // Point is a struct, so the array elements are modified in place and no copies are
                // involved.
                points[i].X += dltX;
                points[i].Y += dltY;
            }
            // Rebuilding from the points also recomputes the horizontal and vertical line lists,
            // which resizing a handle does not do.
            ConvertPointsToGeometry(ref points);

                Refresh();
        }
        
        /// <summary>
        /// Determines whether this instance can be moved within the bounds of the target.
        /// </summary>
        public bool CanMove(Rect targetBounds, Point targetPoint)
        {

            if (IsLocked(LockMode, PlanningEditor.DrawLib.Globals.LockMode.MoveOutside))
                return false;

            var dx = targetPoint.X;
            var dy = targetPoint.Y;

            // targetPoint is used as an offset, not as a position: each point moved by it must lie
            // inside targetBounds. An empty point array returns true.
            var outsideList = Points.Where(point => !targetBounds.Contains((point.X + dx), (point.Y + dy)));
            return outsideList.Count() == 0;
        }
        /// <summary>
        /// Determines wheter the specified point is in within the selection handle of the shape.
        /// </summary>
        public override int MakeHitTest(Point point, out HitInfo hitInfo)
        {
            hitInfo = HitInfo.None;

            if (!SupportsSelection)
            {
                return -1;
            }

            if (IsSelected)
            {
                // Handles take priority over the caption and the body, but only while the shape is
                // selected.
                for (int i = 1; i <= this.SelectionHandleCount; i++)
                {
                    if (GetSelectionHandleRectangle( i).Contains(point))
                   {
                        hitInfo = HitInfo.Handle;
                        return i;
                   }
                }
            }

            if (allowCaptionDisplay && captionRect.Contains(point))
            {
                hitInfo = HitInfo.Caption;
            }

            if (Contains(point))
            {
                // Over both the caption and the line, the two flags are combined. A caption hit
                // with no line hit returns -1 but leaves hitInfo set to Caption.
                hitInfo = hitInfo == HitInfo.Caption ? HitInfo.Body | HitInfo.Caption : HitInfo.Body;
                return 0;
            }

            return -1;
        }

        /// <summary>
        /// Gets the handle of the connection that is attached to the shape with the specified ID
        /// </summary>
        /// <returns>Handle number, or -1 if the shape is neither the source nor the destination</returns>
        internal int GetConnectionHandle(string uid)
        {
            int point = -1;

            // When SourceID and DestinationID are equal, the source handle wins.
            if (uid == SourceID)
                point = 1;
            else if (uid == DestinationID)
                point = pathGeometry.Figures[0].Segments.Count + 1;

            return point;
        }

        internal int GetHandleCount()
        {
            return pathGeometry.Figures[0].Segments.Count + 1;
        }

        /// <summary>
        /// Checks to see if the connection intersects with the specified rectangle
        /// </summary>
        public override bool IntersectsWith(Rect rectangle)
        {
            var borderLeftTop = new Vector(rectangle.TopLeft.X, rectangle.TopLeft.Y);
            var borderRightTop = new Vector(rectangle.TopRight.X, rectangle.TopRight.Y);
            var borderRightBottom = new Vector(rectangle.BottomRight.X, rectangle.BottomRight.Y);
            var borderLeftBottom = new Vector(rectangle.BottomLeft.X, rectangle.BottomLeft.Y);


            // The last point is never checked with Contains on its own, but the final segment's
            // edge test still catches it when the segment crosses the border. A connection lying
            // wholly inside the rectangle is found through its first point.
            for (int i = 0; i < points.Count() - 1; i++)
            {
                if (rectangle.Contains(points[i]))
                    return true;
                var vectorLeft = new Vector(points[i].X, points[i].Y);
                var vectorRight = new Vector(points[i + 1].X, points[i + 1].Y);

                var AB = GetIntersectingPoint(vectorLeft, vectorRight, borderLeftTop, borderRightTop);
                var BC = GetIntersectingPoint(vectorLeft, vectorRight, borderRightTop, borderRightBottom);
                var CD = GetIntersectingPoint(vectorLeft, vectorRight, borderRightBottom, borderLeftBottom);
                var DA = GetIntersectingPoint(vectorLeft, vectorRight, borderLeftBottom, borderLeftTop);

                if (AB != null || BC != null || CD != null || DA != null)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the interesecting point if the two lines are engaged in contact.
        /// </summary>
        /// <returns>A value of null to indicate there are no intersecting points or a value contained within the nullable type if there is an interesection.</returns>
        public static Vector? GetIntersectingPoint(Vector lineStart1, Vector lineEnd1, Vector lineStart2, Vector lineEnd2)
        {
            Vector b = lineEnd1 - lineStart1;
            Vector d = lineEnd2 - lineStart2;
            double bDotDPerp = b.X * d.Y - b.Y * d.X;

            // if b dot d == 0, it means the lines are parallel so have infinite intersection points 
            if (bDotDPerp == 0)
                return null;

            Vector c = lineStart2 - lineStart1;
            double t = (c.X * d.Y - c.Y * d.X) / bDotDPerp;
            // t is the position along the first segment from 0 to 1; values outside that range
            // fall beyond its end points.
            if (t < 0 || t > 1)
            {
                return null;
            }

            // u is the same test for the second segment; both must lie in the range 0 to 1 for the
            // segments to actually cross.
            double u = (c.X * b.Y - c.Y * b.X) / bDotDPerp;
            if (u < 0 || u > 1)
            {
                return null;
            }

            return lineStart1 + t * b;
        }

        public override void DrawCaption(DrawingContext drawingContext)
        {
            // Connections without a destination draw no caption, and captionRect keeps its
            // previous value for hit-testing.
            if (CaptionText == null || string.IsNullOrEmpty(DestinationID))
                return;

            Typeface typeface;
            try
            {
                typeface = new Typeface(textFont.Source);
            }
            catch (Exception)
            {
                //Currently will just use the default font
                typeface = new Typeface("Arial");
            }
            FormattedText text = new FormattedText(this.CaptionText, System.Globalization.CultureInfo.CurrentCulture,
               FlowDirection.LeftToRight, typeface, 12 * (1 / ActualScale), foreBrush);

            text.SetFontWeight(System.Windows.FontWeights.Regular);
            text.TextAlignment = TextAlignment.Left;
            Point location = GetMidHandlePosition(CaptionPosition);
            double left = location.X;
            double top = location.Y;
            // The width is fixed to the measured text width so the text does not wrap.
            text.MaxTextWidth = text.Width;
            // 16 screen units of padding are added to the right of the text.
            captionRect = new Rect(left, top, text.MaxTextWidth + 16 / ActualScale, text.Height);

            GeometryGroup geometry = new GeometryGroup();

            if (AllowCaptionBorder)
            {
                var rectGeometry = new RectangleGeometry(captionRect);
                rectGeometry.Freeze();
                var brush = BackBrush.Clone();
                brush.Opacity = 1;
                drawingContext.DrawGeometry(brush, new Pen(brush, ActualLineWidth), rectGeometry);
            }

            DrawingGroup group = new DrawingGroup();
            using (DrawingContext dc = group.Open())
            {
                dc.DrawText(text, new Point(left, top));
            }

            drawingContext.DrawDrawing(group);
            geometry.Freeze();
            drawingContext.DrawGeometry(
                ForeBrush,
                new Pen(ForeBrush, 0.3 / ActualScale),
                geometry);
        }

        private Point GetMidHandlePosition(InfoPosition position)
        {
            Point point = new Point();
            // The mid position assumes at least two points. An even count averages the two central
            // points; for example, with 4 points it averages points[1] and points[2]. An odd count
            // uses the centre point itself.
            if (points.Length <= 2)
            {
                point.X = (points[0].X + points[1].X) / 2;
                point.Y = (points[0].Y + points[1].Y) / 2;
            }
            else
                if (points.Length % 2 == 0)
                {
                    point.X = (points[points.Length / 2 - 1].X + points[points.Length / 2].X) / 2;
                    point.Y = (points[points.Length / 2 - 1].Y + points[points.Length / 2].Y) / 2;
                }
                else
                {
                    point = points[points.Length / 2];
                }

            return point;
        }
        #endregion

        public override ShapeKind ShapeKind
        {
            get { return ShapeKind.Connection; }
        }

        public override ConnectionShapeArgs GetShapeArgs()
        {
            var shapeArgs = new ConnectionShapeArgs(ID)
            {

                IsSelected = selected,
                ActualScale = actualScale,
                IsAttached = isAttached,
                //Visual Comonents of shape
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
                //Diagnostic Component
                Visible = isVisible,
                ToolTip = ToolTip,

                //functional components
                AllowMove = this.AllowMove,
                AllowResize = AllowResize,
                Points = points.ToList(),
                ArrowStyle = arrowStyle,
                LineStyle = lineStyle,
                Source = SourceID,
                Destination = DestinationID,
                SourceCorner = SourceCorner,
                DestinationCorner = DestinationCorner,
                ArrowAlignment = ArrowAligment,
                LeftMostPoint=LibHelper.CalculateMinXPosition(points),
                SelectionBrush=SelectionBrush,
                 SelectionHandleBrush=selectionHandleBrush,
                GroupSelectionBrush = GroupSelectionBrush
            };

            return shapeArgs;
        }

        public override void DrawInfo(DrawingContext drawingContext)
        {
        }
        #region IResizable Members

        /// <summary>
        /// Resizes the connection Shape from the specified handle to the specified point
        /// </summary>
        public void ReSizeConnectionHandleTo(Point point, int handleNumber)
        {
            if (handleNumber == 1)
            {
                pathGeometry.Figures[0].StartPoint = point;
            }
            else
            {
                ((LineSegment)pathGeometry.Figures[0].Segments[handleNumber - 2]).Point = point;
            }

            ConvertGeometyToPoints();
            Refresh();
        }

        #endregion

        public override Rect Bounds
        {
            get
            {
                return pathGeometry.Bounds;
            }
        }

        public void DecorateBeforeShapeDrawing(DrawingContext drawingContext)
        {
            foreach (var decoratorInfo in decorators)
            {
                var position = decoratorInfo.Key;
                var decorator = decoratorInfo.Value;

                if (decorator.IsVisible && !decorator.DecorateOnTop)
                {
                    decorator.Scale = actualScale;
                    if (position == LineDecoratorPosition.Middle)
                    {
                        if (!AutoDecoratorPlacementDone)
                        {
                            decorator.Rect = CalculateAdjustedRect(position, decorator.Rect, decorator.OffsetX, decorator.OffsetY);

                        }
                        else
                        {
                            decorator.Rect = AutoDecoratorRect;
                        }

                    }
                    else
                    {

                        decorator.Rect = CalculateAdjustedRect(position, decorator.Rect, decorator.OffsetX, decorator.OffsetY);
                    }

                    var decoratorDrawing = decorator.GetDrawing();
                    drawingContext.DrawDrawing(decoratorDrawing);
                }
            }
        }


        public void DecorateAfterShapeDrawing(DrawingContext drawingContext)
        {
            foreach (var decoratorInfo in decorators)
            {
                var position = decoratorInfo.Key;
                var decorator = decoratorInfo.Value;

                if (decorator.IsVisible && decorator.DecorateOnTop)
                {
                    decorator.Scale = actualScale;
                    if (position == LineDecoratorPosition.Middle)
                    {
                        if (!AutoDecoratorPlacementDone)
                        {
                            decorator.Rect = CalculateAdjustedRect(position, decorator.Rect, decorator.OffsetX, decorator.OffsetY);

                        }
                        else
                        {
                            decorator.Rect = AutoDecoratorRect;
                        }

                    }
                    else
                    {

                        decorator.Rect = CalculateAdjustedRect(position, decorator.Rect, decorator.OffsetX, decorator.OffsetY);
                    }

                    var decoratorDrawing = decorator.GetDrawing();
                    drawingContext.DrawDrawing(decoratorDrawing);
                }
            }
        }

        private Rect CalculateAdjustedRect(LineDecoratorPosition decoratePosition, Rect decorateRect, double OffsetX, double OffsetY)
        {
            double decoratorPosX = 0;
            double decoratorPosY = 0;

            var cornerPosition = GetDecorateCornerPoint(decoratePosition);
            switch (decoratePosition)
            {
                case LineDecoratorPosition.Begin:
                    // The Begin rectangle is placed to the left of the corner point; only Begin
                    // scales its offsets by actualScale.
                    decoratorPosX = ((cornerPosition.X - decorateRect.Width) + (OffsetX / actualScale));
                    decoratorPosY = (cornerPosition.Y + OffsetY / actualScale);
                    break;
                case LineDecoratorPosition.Middle:
                case LineDecoratorPosition.MiddlePrerendered:
                    // Middle offsets are not scaled, unlike Begin.
                    decoratorPosX = cornerPosition.X + OffsetX/1;
                    decoratorPosY = cornerPosition.Y + OffsetY/1;
                    // Computing a middle position clears the automatic-placement flag, so a later
                    // AutoDecoratorRect assignment is needed to restore it.
                    AutoDecoratorPlacementDone = false;
                   break;
                case LineDecoratorPosition.End:
                    decoratorPosX = cornerPosition.X;
                    decoratorPosY = cornerPosition.Y;
                    break;
            }

            return new Rect(decoratorPosX, decoratorPosY, decorateRect.Width, decorateRect.Height);
        }

        private Point GetDecorateCornerPoint(LineDecoratorPosition position)
        {
            double decoratorPosX = 0;
            double decoratorPosY = 0;
            // With no points the decorator sits at the origin; a single point anchors every
            // position to that point.
            if (points == null || points.Length == 0)
                return new Point(decoratorPosX, decoratorPosY);

            if (points.Length < 2)
                return points[0];
               
            switch (position)
            {
                case LineDecoratorPosition.Begin:
                    return GetDecoratorPosition(sourceCorner, points[1], points[0]);

                case LineDecoratorPosition.Middle:
                case LineDecoratorPosition.MiddlePrerendered:

                    Point mid = new Point();
                    if (points.Length <= 2)
                    {
                        mid.X = (points[0].X + points[1].X) / 2;
                        mid.Y = (points[0].Y + points[1].Y) / 2;
                    }
                    else
                        if (points.Length % 2 == 0)
                        {
                            mid.X = (points[points.Length / 2 - 1].X + points[points.Length / 2].X) / 2;
                            mid.Y = (points[points.Length / 2 - 1].Y + points[points.Length / 2].Y) / 2;
                        }
                        else
                        {
                            mid = points[points.Length / 2];
                        }

                    return mid;

                case LineDecoratorPosition.End:
                    // The rectangle's corner comes from the arrow-head barbs, so it follows the
                    // same edge offset as the arrow head when OptimalSizedCorner is set.
                    return GetDecoratorPosition(destinationCorner, points[points.Length - 2], points[points.Length - 1]);

                default:
                    return new Point(decoratorPosX, decoratorPosY);
            }
        }

        private Point GetDecoratorPosition(ConnectionCorner corner, Point oppositeEnd, Point decoratorEnd)
        {
            var theta = ((oppositeEnd.X > decoratorEnd.X) ? 0 : 1) * Math.PI + Math.Atan(-1 * (oppositeEnd.Y - decoratorEnd.Y) / (oppositeEnd.X - decoratorEnd.X));

            if (oppositeEnd.X - decoratorEnd.X == 0)
                theta = Math.PI * ((oppositeEnd.Y - decoratorEnd.Y > 0) ? (-.5) : (.5));

            var decoratorPoint1 = CalulatePoint(decoratorEnd, ANGLE + theta);
            var decoratorPoint2 = CalulatePoint(decoratorEnd, -ANGLE + theta);

            double arrowCurvedOffsetX = 0;
            double arrowCurvedOffsetY = 0;

            if (corner == ConnectionCorner.OptimalSizedCorner)
                CalculateArrowOffset(oppositeEnd, decoratorEnd, out arrowCurvedOffsetX, out arrowCurvedOffsetY);

            decoratorPoint1 = new Point(decoratorPoint1.X + arrowCurvedOffsetX, decoratorPoint1.Y + arrowCurvedOffsetY);
            decoratorPoint2 = new Point(decoratorPoint2.X + arrowCurvedOffsetX, decoratorPoint2.Y + arrowCurvedOffsetY);

            Point topPoint;
            //Find the topmost left corner
            topPoint = new Point();
            // This is the top-left of the two barb points only; the tip itself is not considered.
            if (decoratorPoint1.X <= decoratorPoint2.X)
                topPoint.X = decoratorPoint1.X;
            else
                topPoint.X = decoratorPoint2.X;

            if (decoratorPoint1.Y <= decoratorPoint2.Y)
                topPoint.Y = decoratorPoint1.Y;
            else
                topPoint.Y = decoratorPoint2.Y;

            return topPoint;
        }

        public override Geometry GetClonedGeometry()
        {
            return pathGeometry.Clone();
        }
      
   }       
}

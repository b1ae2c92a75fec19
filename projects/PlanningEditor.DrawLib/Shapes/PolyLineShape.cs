/*
 * Models an open polyline as a single-figure PathGeometry of straight LineSegments, with a points
 * array that mirrors the figure's start point and segment ends. Each edit changes one side and
 * then rebuilds the other: AddPoint and ResizeSelectionHandleTo edit the geometry and refresh
 * points from it, while Move shifts points and rebuilds the geometry. Selection handles are
 * numbered from 1 and map one-to-one to the points. Drawing, hit testing and bounds all work from
 * the geometry, with no fill.
 */
using PlanningEditor.DrawLib.Globals;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PlanningEditor.DrawLib.Shapes
{
    public class PolyLineShape : ShapeBase<PolylineShapeArgs>, IResizable, IMovable
    {
        #region Constructor

        public PolyLineShape(PolylineShapeArgs shapeArgs)
            : base(shapeArgs)
        {
            // Builds the geometry and its mirrored points before the shape is used; most members
            // read pathGeometry.Figures[0] directly.
            CreatePolyLine(shapeArgs.Points.ToArray());
        }

        #endregion

        #region Methos

        private void CreatePolyLine(Point[] points)
        {
            ConvertPointsToGeometry(ref points);
        }

        private void ConvertPointsToGeometry(ref Point[] points)
        {
            // A null array becomes two points at (0,0), giving one zero-length segment. An empty
            // array yields a figure with only its default start point, so points ends up with one
            // entry.
            if (points == null)
            {
                points = new Point[2];
            }

            PathFigure allFigure = new PathFigure();
            if (points.Length >= 1)
            {
                allFigure.StartPoint = points[0];
            }

            // Each later point becomes the end of a stroked segment from the previous point, with
            // IsSmoothJoin set.
            for(int i=1; i< points.Length; i++)
            {
                LineSegment newSegment = new LineSegment(points[i], true)
                {
                    IsSmoothJoin = true
                };

                allFigure.Segments.Add(newSegment);
            }

            // A new geometry replaces the old one completely, so Move rebuilds every segment.
            pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(allFigure);
            ConvertGeometyToPoints();
        }

        private void ConvertGeometyToPoints()
        {
            // Index 0 is the start point and index i+1 is the end of segment i, so three segments
            // give four points.
            points = new Point[pathGeometry.Figures[0].Segments.Count + 1];
            points[0] = pathGeometry.Figures[0].StartPoint;
            for (int i = 0; i < pathGeometry.Figures[0].Segments.Count; i++)
            {
                points[i + 1] = ((LineSegment)pathGeometry.Figures[0].Segments[i]).Point;
            }
        }

        /// <summary>
        /// AddPoint the specified Point 
        /// </summary>
        /// <param name="point"></param>
        public void AddPoint(Point point)
        {
            // Appends one segment from the current last point. The points mirror is refreshed, but
            // Refresh is not called here.
            LineSegment newSegment = new LineSegment(point, true)
            {
                IsSmoothJoin = true
            };

            pathGeometry.Figures[0].Segments.Add(newSegment);
            ConvertGeometyToPoints();
        }

        /// <summary>
        /// Draws the polyline object to the Drawing Context.
        /// </summary>
        /// <param name="drawingContext">The drawing context object.</param>
        public override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext != null)
            {
                // Strokes the path with no fill brush, so only the line is drawn even when the
                // figure encloses an area.
                drawingContext.DrawGeometry(
                                            null,
                                            new Pen(BorderBrush, ActualLineWidth),
                                            pathGeometry
                                            );
                base.Draw(drawingContext);
            }
            else
            {
                throw new ArgumentNullException("DrawingContext");
            }
        }

        /// <summary>
        /// Gets a value whether the Object contains the mouse click point.
        /// </summary>
        /// <param name="point"> The point.</param>
        /// <returns></returns>
        public override bool Contains(Point point)
        {
            // Only the stroke, widened to LineHitTestWidth, counts as a hit; a click in an area
            // the line encloses misses.
            return pathGeometry.StrokeContains(new Pen(borderBrush, LineHitTestWidth), point);
        }

        /// <summary>
        /// Gets the selection handle count.
        /// </summary>
        /// <returns></returns>
        public override int SelectionHandleCount
        {
            get
            {
                // One handle per point: the start point plus each segment end.
                return pathGeometry.Figures[0].Segments.Count + 1;
            }
        }

        /// <summary>
        /// Gets the selection handle.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <returns></returns>
        public override Point GetSelectionHandle(int handle)
        {
            var totalPoints = this.points.Length;
            // Out-of-range handle numbers are clamped rather than rejected. With 3 points, handle
            // 0 returns points[0] and handle 5 returns points[2].
            if (handle < 1)
            {
                handle = 1;
            }

            if (handle > totalPoints)
            {
                handle = totalPoints;
            }

            return points[handle - 1];
        }

        /// <summary>
        /// Gets the selection handle cursor.
        /// </summary>
        /// <param name="handleNumber">The handle number.</param>
        /// <returns></returns>
        public override Cursor GetSelectionHandleCursor(int handleNumber)
        {
            return Cursors.SizeAll;
        }

        /// <summary>
        /// Resizes the selection handle to.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="handleNumber">The handle number.</param>
        public override void ResizeSelectionHandleTo(Point point, int handleNumber)
        {
            // Handle 1 is the figure's start point. Any handle n above 1 is the end of segment
            // n-2, which matches points[n-1]; for example, on a 3-point line handle 3 moves
            // Segments[1].Point.
            if (handleNumber == 1)
            {
                pathGeometry.Figures[0].StartPoint = point;
            }
            else
            {
                var handle = handleNumber == 1 ? 1 : handleNumber == 2 ? 0 : handleNumber - 2;

                ((LineSegment)(pathGeometry.Figures[0].Segments[handle])).Point = point;
            }
            // Resyncs points from the edited geometry, then redraws.
            ConvertGeometyToPoints();
            Refresh();
        }

        /// <summary>
        /// Moves the object to the specified delta X and delta Y
        /// </summary>
        /// <param name="dltX">The delta X.</param>
        /// <param name="dltY">The delta Y.</param>
        public override void Move(double dltX, double dltY)
        {
            // Shifts the mirrored points first and then rebuilds the geometry from them, because
            // the segments hold their own Point values.
            for (int i = 0; i < points.Length; i++)
            {
                points[i].X += dltX;
                points[i].Y += dltY;
            }

            ConvertPointsToGeometry(ref points);
            Refresh();
        }

        /// <summary>
        /// Makes the hit test.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="hitInfo">The hit information.</param>
        /// <returns></returns>
        public override int MakeHitTest(Point point, out HitInfo hitInfo)
        {
            // Return values: -1 for no hit, 0 for a hit on the line, and a 1-based handle number
            // for a handle hit.
            hitInfo = HitInfo.None;
            if (!SupportsSelection)
            {
                return -1;
            }

            // Handles are tested only on a selected shape and take priority over the line and the
            // caption.
            if (IsSelected)
            {
                for (int i = 1; i <= SelectionHandleCount; i++)
                {
                    if (GetSelectionHandleRectangle(i).Contains(point))
                    {
                        hitInfo = HitInfo.Handle;
                        return i;
                    }
                }
            }

            // A caption-only hit leaves hitInfo as Caption but still returns -1. If the stroke is
            // also hit, hitInfo becomes ShapeAndCaption and the result is 0.
            if (allowCaptionDisplay && captionRect.Contains(point))
            {
                hitInfo = HitInfo.Caption;
            }

            if (Contains(point))
            {
                hitInfo = hitInfo == HitInfo.Caption ? HitInfo.ShapeAndCaption : HitInfo.Shape;
                return 0;
            }

            return -1;
        }

        /// <summary>
        /// Intersectses the with.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        /// <returns></returns>
        public override bool IntersectsWith(Rect rectangle)
        {
            // True only when some vertex lies inside the rectangle; a segment that crosses the
            // rectangle with both ends outside does not count.
            foreach (var point in points)
            {
                if (rectangle.Contains(point))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Draws the caption.
        /// </summary>
        /// <param name="drawingContext">The drawing context.</param>
        public override void DrawCaption(DrawingContext drawingContext)
        {
        }


        #endregion Methods

        #region Properties

        public override ShapeKind ShapeKind { get { return ShapeKind.Polyline; } }
        protected PathGeometry pathGeometry;
        /// <summary>
        /// Mirror of the figure's vertices, rebuilt after every geometry change; Move and CanMove
        /// work from it.
        /// </summary>
        protected Point[] points;
        public override void DrawInfo(DrawingContext drawingContext)
        {

        }

        /// <summary>
        /// The bounds of the geometry itself, not widened by the pen thickness.
        /// </summary>
        public override Rect Bounds { get { return pathGeometry.Bounds; } }

        public override PolylineShapeArgs GetShapeArgs()
        {
            // Builds a fresh args snapshot of the current state. Points is a new list copied from
            // the mirror, so later edits to the shape leave it unchanged.
            PolylineShapeArgs args = new PolylineShapeArgs(this.ID)
            {
                IsSelected = this.selected,
                ActualScale = this.actualScale,
                IsAttached = this.isAttached,
                DrawingArgs = new DrawingParams
                {
                    BorderBrush = this.borderBrush,
                    BackBrush = this.backBrush,
                    ForeBrush = this.foreBrush,
                    SelectionHandleBrush = this.selectionHandleBrush,
                    TextFont = this.textFont,
                    BorderThickness = this.lineWidth
                },
                Caption = new Caption
                {
                    Text = captionText,
                    Visible = allowCaptionDisplay,
                    Position = captionPosition,
                    ImageIconVisiblity = this.allowCaptionImageIcon,
                    ImageIconSource = this.captionImageIconSource,
                    AllowBorder = this.allowCaptionBorder,
                    TrimDisplayText = trimCaptionText
                },
                AdditionalInfo = new Info
                {
                    Text = this.infoOnSelectionText,
                    Visible = this.allowInfoOnSelection,
                    Position = this.infoOnSelectionPosition
                },
                Visible = this.isVisible,
                ToolTip = this.ToolTip,
                AllowMove = AllowMove,
                AllowResize = AllowResize,
                Points = this.points.ToList(),
                LeftMostPoint = LibHelper.CalculateMinXPosition(this.points),
                SelectionBrush = this.selectionBrush,
                SelectionHandleBrush = this.selectionHandleBrush,
                GroupSelectionBrush = this.GroupSelectionBrush
            };

            return args;
        }

        public bool CanMove(Rect targetBounds, Point targetPoint)
        {
            // targetPoint is used as an offset, not a destination.
            var deltaX = targetPoint.X;
            var deltaY = targetPoint.Y;

            // Counts the points that would leave targetBounds after the shift, and allows the move
            // only when none do. For bounds (0,0,100,100), points (10,10) and (90,50) and an
            // offset of (20,0), the second point lands at (110,50), so the result is false.
            var count = this.points.Where(point => !targetBounds.Contains(point.X + deltaX, point.Y + deltaY)).Count();
            return count == 0;
        }

        public bool AllowResize
        {
            get; 
            set; }

        public bool AllowMove
        {
            get;
            set; }

        public override double Area
        {
            get
            {
                // Zero when no geometry exists; otherwise the area computed by the geometry.
                return pathGeometry != null ? pathGeometry.GetArea() : 0;
            }
        }
        #endregion
    }
}

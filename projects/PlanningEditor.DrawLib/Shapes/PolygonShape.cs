/*
 * Keeps a polygon, or a polyline still being drawn, as one PathFigure of LineSegments in
 * pathGeometry, and mirrors its vertices in the points array. UpdatePointsFromGeometry and
 * BuildGeometryFromPoints copy one form into the other after each edit, so both must stay in step.
 * A polygon begins open: AddPoint appends vertices until a click near the start point closes it.
 * Only a closed polygon gets a fill, selection highlight, caption, area info and lock icon.
 * Selection handles are the vertices, numbered from 1 at the start point. Handle drags and Move
 * check LockMode (and, for drags, AllowResize and grouping) before changing geometry and calling
 * Refresh.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor.DrawLib.Shapes
{
    public class PolygonShape : ShapeBase<PolygonShapeArgs>, IResizable, IMovable
    {
        #region Private Fields

        /// <summary>
        /// The geometry that is drawn and hit-tested, and that handles read from. points[0] is its
        /// start point and points[i] is the end point of segment i-1.
        /// </summary>
        protected PathGeometry pathGeometry;
        protected Point[] points;
        /// <summary>
        /// One cursor shared by all polygons, set in the static constructor.
        /// </summary>
        private static Cursor selectionHandleCursor;
        /// <summary>
        /// Set by AddPoint. When AddPoint closes the polygon, the rebuild that follows removes the
        /// final segment, so the most recently added vertex is dropped before the figure is closed,
        /// and the flag is cleared.
        /// </summary>
        private bool removeLastSegment = false; // when hovering mouse, last segment in geometry is removed to make a nice path

        #endregion

        #region Protected Fields

        /// <summary>
        /// A translucent overlay for a selected, closed, ungrouped polygon. GetShapeArgs also
        /// exports it as the SelectionBrush.
        /// </summary>
        protected SolidColorBrush backgroundSelectionBrush = new SolidColorBrush(Colors.WhiteSmoke) { Opacity = 0.3 };

        #endregion

        #region Constructor

        /// <summary>
        /// The flags are assigned before ConstructPolygon, because BuildGeometryFromPoints reads
        /// PolygonComplete to decide whether to close the figure.
        /// </summary>
        public PolygonShape(PolygonShapeArgs shapeArgs)
            : base(shapeArgs)
        {
            AllowMove = shapeArgs.AllowMove;
            AllowResize = shapeArgs.AllowResize;
            PolygonComplete = shapeArgs.PolygonComplete;
            ConstructPolygon(shapeArgs.Points.ToArray<Point>());
        }

        static PolygonShape()
        {
            /*
             * Set the cursor for a selection handle.
             */
            selectionHandleCursor = Cursors.Cross;
        }

        #endregion

        #region IResizable Members
        public bool AllowResize
        {
            get;
            set;
        }
        #endregion

        #region IMoveable Members
        public bool AllowMove
        {
            get;
            set;
        }
        #endregion

        #region Public Properties

        public override ShapeKind ShapeKind
        {
            get
            {
                return ShapeKind.Polygon;
            }
        }

        /// <summary>
        /// Whether the figure is closed. Fill, selection highlight, caption, info and lock icon are
        /// all skipped while it is false.
        /// </summary>
        internal bool PolygonComplete { get; private set; } 

        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the field array itself, not a copy.
        /// </summary>
        public Point[] GetPoints()
        {
            return this.points;
        }

        /// <summary>
        /// The area enclosed by the geometry, or 0 before any geometry exists.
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

        private void ConstructPolygon(Point[] points)
        {
            Point[] ptsToForward;

            // A closed polygon given two or fewer points is replaced with a default 50 by 100
            // rectangle anchored at the first point.
            if (points.Length <= 2 && this.PolygonComplete)
                ptsToForward = GetDefaultPolygonPoints(points[0]);
            else
                ptsToForward = points;

            BuildGeometryFromPoints(ref ptsToForward);
        }

        private Point[] GetDefaultPolygonPoints(Point startPoint)
        {
            // For example, a start of (10,10) gives the vertices (10,10), (60,10), (60,110) and
            // (10,110).
            Point p2 = new Point(startPoint.X + 50, startPoint.Y);
            Point p3 = new Point(p2.X, startPoint.Y + 100);
            Point p4 = new Point(startPoint.X, startPoint.Y + 100);

            Point[] pts = { startPoint, p2, p3, p4 };

            return pts;
        }

        /// <summary>
        /// Rebuilds points with one entry per segment plus the start point. The cast assumes that
        /// every segment is a LineSegment.
        /// </summary>
        private void UpdatePointsFromGeometry()
        {
            points = new Point[pathGeometry.Figures[0].Segments.Count + 1];
            points[0] = pathGeometry.Figures[0].StartPoint;
            for (int i = 0; i < pathGeometry.Figures[0].Segments.Count; i++)
            {
                points[i + 1] = ((LineSegment)pathGeometry.Figures[0].Segments[i]).Point;
            }
        }

        /// <summary>
        /// The parameter shadows the points field. Because it is passed by ref, a null array is
        /// replaced with two default points that the caller also sees.
        /// </summary>
        private void BuildGeometryFromPoints(ref Point[] points)
        {
            if (points == null)
                points = new Point[2];

            PathFigure figure = new PathFigure();

            if (points.Length >= 1)
                figure.StartPoint = points[0];

            for (int i = 1; i < points.Length; ++i)
            {
                LineSegment lseg = new LineSegment(points[i], true) {IsSmoothJoin = true};
                figure.Segments.Add(lseg);
            }

            // A closed figure adds an implicit edge from the last vertex back to the start point.
            figure.IsClosed = this.PolygonComplete;

            if (this.PolygonComplete && removeLastSegment)
            {
                // n points make n-1 segments, so index points.Length-2 is the last segment.
                figure.Segments.RemoveAt(points.Length - 2);
                removeLastSegment = false;
            }

            pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(figure);

            // Regenerates the field from the geometry, so a segment removed above also disappears
            // from points.
            UpdatePointsFromGeometry();
        }

        //
        // For PolylineShape, we add new points directly into the shape when it is being created.

        public void AddPoint(Point point)
        {
            // The closing zone is a 20 by 20 square centred on the start point. For example, with
            // a start of (100,100) and at least three segments, a click at (105,92) closes the
            // polygon and is not added as a vertex.
            Point startPoint = this.pathGeometry.Figures[0].StartPoint;

            Rect startPointAsRect = new Rect(startPoint.X - 10, startPoint.Y - 10, 20, 20);

            if (this.pathGeometry.Figures[0].Segments.Count >= 3 && startPointAsRect.Contains(point))
                this.PolygonComplete = true;
            else
            {
                this.PolygonComplete = false;

                LineSegment lseg = new LineSegment(point, true) { IsSmoothJoin = true };
                this.pathGeometry.Figures[0].Segments.Add(lseg);
            }

            UpdatePointsFromGeometry();
            // Set on every call, so the rebuild when the polygon closes removes the last segment.
            this.removeLastSegment = true;

            // While the polygon is open, the new segment is added to the live geometry without a
            // rebuild or Refresh. Only closing rebuilds the figure as closed and refreshes.
            if (this.PolygonComplete)
            {
                BuildGeometryFromPoints(ref points);
                Refresh();
            }
        }

        /// <summary>
        /// Callers get a copy, so changes to it do not touch this shape's geometry.
        /// </summary>
        public override Geometry GetClonedGeometry()
        {
            return this.pathGeometry.Clone();
        }

        public override void Draw(DrawingContext dc)
        {
            if (dc != null)
            {
                // An unfinished polygon is simply drawn with its borders
                Brush shapeFace = this.PolygonComplete ? backBrush : null;

                dc.DrawGeometry(shapeFace, new Pen(borderBrush, ActualLineWidth), pathGeometry);
                base.Draw(dc);
            }
            else
                throw new ArgumentNullException("DrawingContext");
        }

        /// <summary>
        /// A grouped, closed polygon gets an orange overlay and returns without handles. An
        /// ungrouped one gets the translucent overlay and then its handles. An open polygon shows
        /// only its handles.
        /// </summary>
        public override void DrawSelection(DrawingContext drawingContext)
        {
            //if polygon is complete, we highlight the selected polygon BY making its color brighter
            if (this.PolygonComplete)
            {
                if(this.IsGrouped)
                {
                    // The width is divided by ActualScale. For example, at a scale of 2 the pen is
                    // 0.5 wide.
                    var outerPen = new Pen(Brushes.DarkOrange, 1 / this.ActualScale);
                    drawingContext.DrawGeometry(new SolidColorBrush(Colors.DarkOrange) { Opacity = 0.2 }, outerPen, this.pathGeometry);
                    return;
                }
                else
                    drawingContext.DrawGeometry(backgroundSelectionBrush, null, pathGeometry);
            }

            //Then we draw the selection handles of the polygon
            int n = this.SelectionHandleCount;
            for (int i = 1; i <= n; ++i)
                DrawSelectionRectangle(drawingContext, GetSelectionHandleRectangle(i), i);
        }

        public override bool Contains(Point point)
        {
            // Hits inside the fill or within the LineHitTestWidth band along the edges.
            return (this.pathGeometry.FillContains(point) || this.pathGeometry.StrokeContains(new Pen(Brushes.Black, LineHitTestWidth), point));
        }

        public override int SelectionHandleCount
        {
            get
            {
                // One handle per vertex: the segments plus the start point.
                return this.pathGeometry.Figures[0].Segments.Count + 1;
            }
        }

        public override Point GetSelectionHandle(int handleNumber)
        {
            // Out-of-range numbers are clamped. With 4 vertices, 0 returns points[0] and 7 returns
            // points[3].
            if (handleNumber < 1)
                handleNumber = 1;
            if (handleNumber > this.points.Length)
                handleNumber = this.points.Length;

            return this.points[handleNumber - 1];
        }

        /// <summary>
        /// Same contract as the line: a handle number, 0 for a body hit (Fill or FillCaption), or
        /// -1. A caption-only hit returns -1 with hitInfo set to Caption.
        /// </summary>
        public override int MakeHitTest(Point point, out HitInfo hitInfo)
        {
            hitInfo = HitInfo.None;

            if (!this.SupportsSelection)
                return -1;

            if (this.IsSelected)
            {
                for (int i = 1; i <= this.SelectionHandleCount; ++i)
                {
                    if (this.GetSelectionHandleRectangle(i).Contains(point))
                    {
                        hitInfo = HitInfo.Handle;
                        return i;
                    }
                }
            }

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
            RectangleGeometry rectGeometry = new RectangleGeometry(rectangle);

            PathGeometry intersectedGeometry = Geometry.Combine(rectGeometry, pathGeometry, GeometryCombineMode.Intersect, null);

            return !intersectedGeometry.IsEmpty();
        }

        /* Dynamically find the correct cursor for a selection handle of a polygon object. */
        public override Cursor GetSelectionHandleCursor(int handleNumber)
        {
            // Grouped polygons show the default cursor over their handles.
            if(this.IsGrouped)
                return CanvasUtils.DefaultCursor;

            return selectionHandleCursor;
        }
        
        /// <summary>
        /// Ignored when point moves are locked, resizing is not allowed, or the shape is grouped.
        /// </summary>
        public override void ResizeSelectionHandleTo(Point point, int handleNumber)
        {
            if (IsLocked(LockMode, Globals.LockMode.PointMove))
                return;

            if (!AllowResize)
                return;

            if (this.IsGrouped)
                return;

            // Handle 1 moves the start point, and handle k moves the end point of segment k-2. For
            // example, handle 3 edits Segments[1].
            if (handleNumber == 1)
                this.pathGeometry.Figures[0].StartPoint = point;
            else
            {
                LineSegment lseg = (LineSegment)pathGeometry.Figures[0].Segments[handleNumber - 2];
                lseg.Point = point;
            }

            // The geometry was edited directly, so points is refreshed from it.
            UpdatePointsFromGeometry();
            Refresh();
        }

        /// <summary>
        /// Unlike a handle drag, this shifts the points array first and then rebuilds the geometry
        /// from it. It only checks the ShapeMove lock.
        /// </summary>
        public override void Move(double deltaX, double deltaY)
        {
            if (IsLocked(LockMode, Globals.LockMode.ShapeMove))
                return;

            for (int i = 0; i < points.Length; ++i)
            {
                points[i].X += deltaX;
                points[i].Y += deltaY;
            }

            BuildGeometryFromPoints(ref points);
            Refresh();
        }

        protected override Point GetLockOffset()
        {
            // The lock icon, caption and info are all anchored to the point
            // LibHelper.CalculateMinXPosition returns for the vertices.
            return LibHelper.CalculateMinXPosition(points);
        }

        public override Rect Bounds
        {
            get
            {
                return pathGeometry.Bounds;
            }
        }
        protected override void DrawLockIcon(DrawingContext drawingContext)
        {
            if (!this.PolygonComplete)
                return;

            // The 16 by 16 icon has its top-left corner 13 units left of and above the anchor
            // point.
            drawingContext.DrawImage(GetImageSource(), new Rect(GetLockOffset().X - 13, GetLockOffset().Y - 13, 16, 16));
        }

        /// <summary>
        /// Runs only for a closed polygon with non-null caption text. The font falls back to Arial
        /// if building the typeface throws.
        /// </summary>
        public override void DrawCaption(DrawingContext drawingContext)
        {
            if (!this.PolygonComplete)
                return;

            if (this.CaptionText == null)
                return;

            Typeface typeface;

            try
            {
                typeface = new Typeface(this.TextFont.Source);
            }
            catch (Exception)
            {
                typeface = new Typeface("Arial");
            }
            
            FormattedText formatedText = new FormattedText(this.CaptionText, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, typeface, 12 * (1 / ActualScale), this.foreBrush); //Scale text

            formatedText.SetFontWeight(FontWeights.Regular);
            formatedText.TextAlignment = TextAlignment.Left;
            Point startPoint = LibHelper.CalculateMinXPosition(points);
            double left = startPoint.X;
            double top = startPoint.Y;

            // Pins the layout width to the measured single-line width of the text.
            formatedText.MaxTextWidth = formatedText.Width;

            // captionRect is stored here and read by MakeHitTest, so caption hits follow the last
            // drawn caption. The extra 16/ActualScale width leaves room for the icon.
            this.captionRect = new Rect(left, top, formatedText.MaxTextWidth + (16/ActualScale), formatedText.Height);

            if (this.AllowCaptionBorder)
            {
                var r = new RectangleGeometry(captionRect);
                r.Freeze();

                // The brush is cloned so setting its opacity does not change the shape's own back
                // brush. The border box is filled and stroked with the opaque copy.
                var borderBrushWithTransparency = this.BackBrush.Clone();
                borderBrushWithTransparency.Opacity = 1;
                drawingContext.DrawGeometry(borderBrushWithTransparency, new Pen(borderBrushWithTransparency, ActualLineWidth), r);
            }

            DrawingGroup textDrawing = new DrawingGroup();

            using (DrawingContext dc = textDrawing.Open())
            {
                dc.DrawText(formatedText, new Point(left, top));
            }

            drawingContext.DrawDrawing(textDrawing);

            if (this.AllowCaptionImageIcon && this.captionImageIconSource != null)
            {
                BitmapImage imageSrouce = new BitmapImage();

                try
                {
                    imageSrouce.BeginInit();
                    imageSrouce.UriSource = this.captionImageIconSource;
                    imageSrouce.EndInit();

                    DrawingGroup textWithImageDecoratorDrawingGroup = new DrawingGroup();

                    Point topRightCaption = captionRect.TopRight;

                    // The icon occupies a square of side 16/ActualScale at the caption's top-right
                    // corner, inside the extra width reserved above.
                    Rect imagePosition = new Rect(new Point(topRightCaption.X - (16 / ActualScale), topRightCaption.Y),
                        new Size(16 / ActualScale, 16 / ActualScale));
                    var formatedImageSource = new ImageDrawing(imageSrouce, imagePosition);
                    formatedImageSource.Freeze();
                    textWithImageDecoratorDrawingGroup.Children.Add(formatedImageSource);
                    textWithImageDecoratorDrawingGroup.Freeze();

                    drawingContext.DrawDrawing(textWithImageDecoratorDrawingGroup);
                }
                catch (Exception)
                {
                }
            }
        }

        public override void DrawInfo(DrawingContext drawingContext)
        {
            if (!this.PolygonComplete)
                return;

            string text = InfoOnSelectionText;

            // Without custom text, the area is shown in real units. For example, an area of 20000
            // with ScaleFactor 100 becomes 20000 / (100 × 100) = 2, followed by the lower-case
            // unit name and "sq".
            if (String.IsNullOrWhiteSpace(text))
            {
                double rawArea = 0;
                rawArea = Area * (1/(Math.Round(VisualBase.ScaleFactor, 5) * Math.Round(VisualBase.ScaleFactor, 5)));
                text = Math.Round(rawArea, 2) + " " + VisualBase.MeasuringUnit.ToString().ToLower() + " sq";
            }

            Typeface typeface;

            try
            {
                typeface = new Typeface(this.TextFont.Source);
            }
            catch (Exception)
            {
                typeface = new Typeface("Arial");
            }

            FormattedText formatedText = new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, typeface, 11 * (1 / ActualScale), this.foreBrush);

            formatedText.SetFontWeight(FontWeights.Regular);
            formatedText.TextAlignment = TextAlignment.Left;

            Point startPoint = LibHelper.CalculateMinXPosition(points);
            double left = startPoint.X;
            // Placed one text height plus 3/ActualScale below the anchor, under the caption line.
            double top = (startPoint.Y + formatedText.Height + (3/ActualScale));

            Rect rc = new Rect(left, top, formatedText.Width, formatedText.Height);

            DrawingGroup textDrawing = new DrawingGroup();

            using (DrawingContext dc = textDrawing.Open())
            {
                dc.DrawText(formatedText, new Point(left, top));
            }

            drawingContext.DrawDrawing(textDrawing);
        }

        public override PolygonShapeArgs GetShapeArgs()
        {
            // Points is a new list copied from the array. SelectionBrush is the translucent
            // overlay, not the selectionBrush field.
            PolygonShapeArgs args = new PolygonShapeArgs(ID)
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
                PolygonComplete = this.PolygonComplete,

                Points = this.points.ToList<Point>(),
                LeftMostPoint = LibHelper.CalculateMinXPosition(points),

                LockMode = this.LockMode,

                SelectionBrush = this.backgroundSelectionBrush,
                SelectionHandleBrush = selectionHandleBrush,
                GroupSelectionBrush = GroupSelectionBrush
            };

            return args;
        }

        /// <summary>
        /// targetPoint is used as an offset, not as a position. Returns true only if every vertex
        /// shifted by it lies inside targetBounds. For example, vertex (5,5) with offset (-10,0)
        /// lands at (-5,5), which is outside bounds starting at 0, so the result is false.
        /// </summary>
        public bool CanMove(Rect targetBounds, Point targetPoint)
        {
            double dx = targetPoint.X;
            double dy = targetPoint.Y;


            var outIntersectionPoints = from point in points
                                    where (targetBounds.Contains(new Point(point.X + dx, point.Y + dy)) == false)
                                    select point;


            return (outIntersectionPoints.Count() == 0);

        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using PlanningEditor.DrawLib;
using PlanningEditor.DrawLib.Shapes;
using System.Windows;
using System.Windows.Media;
using System.Linq;
using PlanningEditor.DrawLib.Globals;
using System.Collections;

namespace PlanningEditorDrawLib
{
    /// <summary>
    /// The constructor binds an instance to one canvas, and the grid fields describe that canvas's
    /// image shapes as they were at the last rebuild. Grid construction reads `offset` and the
    /// nudging step reads OffsetBetweenLines, so both need values before the first
    /// GetConnectionArgs call that rebuilds.
    /// </summary>
    public class AutoConnection
    {
        /// <summary>
        /// Every grid node across all rows, used for column lookups and for membership tests.
        /// </summary>
        private List<Point> intersectionPoints;
        /// <summary>
        /// The current route. GetConnectionPoints builds it from the walk or the fallback, and
        /// GetConnectionArgs then replaces it with de-duplicated copies, so it reflects only the
        /// latest call.
        /// </summary>
        private List<Point> connectionPoints;
        /// <summary>
        /// Snapshot of the ImageShape rectangles taken at the last rebuild, in ShapeVisualList
        /// order. Lookups compare Rect values, so a rectangle that has changed since the snapshot
        /// is not found until the next rebuild.
        /// </summary>
        private IList<Rect> rects;
        /// <summary>
        /// Supplies the shapes, the size used as the outer limit of every lane, the existing
        /// connector segments used for overlap tests, and the isLayoutChanged flag that triggers a
        /// rebuild.
        /// </summary>
        private DrawingEditorCanvas drawingCanvas;
        /// <summary>
        /// Padded outline edges, four per box, built by GetRectLines. ConstructVisualTree sizes its
        /// scratch arrays from this array, so it has to exist first.
        /// </summary>
        private LineGeometry[] rectLines;
        /// <summary>
        /// Horizontal lanes, four per box in this order: the top lane, the bottom lane, the left
        /// half of the middle lane and the right half of the middle lane.
        /// </summary>
        private LineGeometry[] horizontalLines;
        /// <summary>
        /// Vertical lanes, four per box in this order: the left lane, the right lane, the upper
        /// half of the centre lane and the lower half of the centre lane.
        /// </summary>
        private LineGeometry[] verticalLines;
        /// <summary>
        /// Padding between a box and its routing lanes. It is exposed as DeviceBoundary.
        /// </summary>
        private double offset;
        /// <summary>
        /// Spacing used when nudging overlapping segments. It must be positive, because the padding
        /// is divided by it.
        /// </summary>
        public double OffsetBetweenLines;

        /// <summary>
        /// Grid nodes stored by rounded Y, where each row is sorted by X. Box centre rows are added
        /// in UpdateAdjacentPoints.
        /// </summary>
        private Dictionary<double, List<IntersectionPoint>> intersectionPoints1;

        /// <summary>
        /// Eight working lists, one for each box side and each end. An In list holds connectors
        /// whose last segment crosses that side, and an Out list holds those whose first segment
        /// does. SplitConBasedOnRectSide refills them for each box, Reorganize reads them, and its
        /// finally block clears them.
        /// </summary>
        private IList<ConnectionShape> botConListIn = new List<ConnectionShape>();
        private IList<ConnectionShape> topConListIn = new List<ConnectionShape>();
        private IList<ConnectionShape> rightConListIn = new List<ConnectionShape>();
        private IList<ConnectionShape> leftConListIn = new List<ConnectionShape>();
        private IList<ConnectionShape> botConListOut = new List<ConnectionShape>();
        private IList<ConnectionShape> topConListOut = new List<ConnectionShape>();
        private IList<ConnectionShape> rightConListOut = new List<ConnectionShape>();
        private IList<ConnectionShape> leftConListOut = new List<ConnectionShape>();

         #region Properties

        /// <summary>
        /// Setting this moves no lanes by itself. Lanes, outlines and side tests use the value only
        /// at the next rebuild, while the count of nudge slots in GetConnectionPoints reads it on
        /// every call.
        /// </summary>
        public double DeviceBoundary
        {
            get { return offset; }
            set { offset = value; }
        }

        /// <summary>
        /// Raised synchronously from GetConnectionArgs after a fallback route, with the connector's
        /// shape ID and the source and destination indices. At that moment connectionArgs.Points
        /// still holds the route before duplicates, (0,0) and collinear points are removed.
        /// </summary>
        public event Action<AutoConnectPathFailEventArgs> PathFindingFailed;

        /// <summary>
        /// Cleared by GetConnectionPoints when only the fallback route could be made.
        /// </summary>
        bool isPathFound = true;
        /// <summary>
        /// Result of the last GetConnectionPoints call. That method returns before resetting the
        /// flag when either box is missing from the snapshot, so in that case the value from the
        /// previous call remains.
        /// </summary>
        public bool IsPathFound
        {
            get { return isPathFound; }
        }
        #endregion
        /// <summary>
        /// Stores only the canvas. The grid fields stay null until a GetConnectionArgs call sees
        /// isLayoutChanged set and builds them.
        /// </summary>
        public AutoConnection(DrawingEditorCanvas drawingcanvas)
        {
            drawingCanvas = drawingcanvas;
            rects = new List<Rect>();
        }

        #region Connection Methods
        /// <summary>
        /// Builds the routing lanes. For every box it casts lanes at an offset of `offset` around
        /// the box (above, below, left and right of it), plus lanes through its centre lines. Each
        /// lane is clipped at the nearest padded outline of another box, so lanes never cross
        /// another box. Example: Left=100, Top=50, Width=40, Height=20, offset=10 gives a top lane
        /// at y=40, a bottom lane at y=80, a middle lane at y=60, a left lane at x=90, a right lane
        /// at x=150 and a centre lane at x=120.
        /// </summary>
        private void ConstructVisualTree()
        {
            // Twelve scratch lines per box: two half-rays for each of the top, bottom, middle,
            // left, right and centre lanes. Four horizontal and four vertical lanes per box are
            // kept.
            LineGeometry[] tempLines = new LineGeometry[rects.Count() * 12];
            // lineCounter indexes tempLines and advances twelve slots per box. horCounter and
            // verCounter each gain four per box, so they end exactly at the lengths of the two
            // lane arrays.
            int horCounter = 0, verCounter = 0, lineCounter = 0;
            horizontalLines = new LineGeometry[rects.Count() * 4];
            verticalLines = new LineGeometry[rects.Count() * 4];
            // One entry per obstacle edge, reused for every cast. Each j loop writes all entries,
            // so no hit from an earlier cast survives into the next Max or Min.
            Point[] edgeHits = new Point[rectLines.Count()];
            Point[] viPoints = new Point[rectLines.Count()];
            // A box's own padded edges are part of rectLines. The strict tests exclude them: an
            // own edge lies exactly at Left - offset or Right + offset (or the matching Y values),
            // which fails a strict comparison. An own edge parallel to the lane yields a
            // non-finite point, which also fails the tests.
            for (int i = 0; i < rects.Count(); i++)
            {
                // The left half of the top lane, cast from x=0 toward the box centre. Its start is
                // moved to the right-most obstacle hit that lies left of the padded box.
                tempLines[lineCounter] = new LineGeometry()
                {

                    StartPoint = new Point(0, Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero)),
                    EndPoint = new Point(Math.Round(rects[i].Left + rects[i].Width / 2, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero))
                };

                // Each cast is tested against every obstacle edge, so the lanes cost twelve casts
                // per box, each scanning four edges per box.
                for (int j = 0; j < rectLines.Count(); j++)
                {
                    // GetIntersection treats both lines as infinite, so a hit can lie beyond the
                    // ray's start at x=0, even at a negative X. The X=0 entries that mark misses
                    // still outrank such a hit in the Max below.
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    // Only hits beyond the padded box on the cast side count as clipping
                    // obstacles. A hit must also fall within the obstacle edge's own Y span,
                    // because GetIntersection works with infinite lines.
                    if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) < Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero))
                    {
                        if (Math.Round(edgeHits[j].Y, MidpointRounding.AwayFromZero) <= Math.Max(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                            if (Math.Round(edgeHits[j].Y, MidpointRounding.AwayFromZero) >= Math.Min(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                            {
                                viPoints[j] = edgeHits[j];
                                continue;
                            }
                        // A miss is recorded as X=0, so Max over viPoints falls back to the canvas
                        // edge when nothing blocks the lane.
                        viPoints[j] = new Point(0, 0);
                    }
                    else
                    {
                        viPoints[j] = new Point(0, 0);
                    }
                }
                // Max selects the obstacle edge nearest to the box. Example: an obstacle whose
                // padded outline spans x=20..60 across this lane's Y gives hits at 20 and 60, so
                // the lane's left end becomes 60. When every entry is a miss, they are all 0 and
                // the lane starts at the canvas edge.
                tempLines[lineCounter].StartPoint = new Point(viPoints.Max(p => p.X), Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero));
                // The right half of the same lane, cast from the canvas width back toward the
                // centre. Misses reuse the current start X, so Min leaves the ray at the canvas
                // edge.
                tempLines[++lineCounter] = new LineGeometry(new Point(drawingCanvas.Size.Width, Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero)), new Point(Math.Round(rects[i].Left + rects[i].Width / 2, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero)));
                for (int j = 0; j < rectLines.Count(); j++)
                {
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    // This mirrors the left half. Only hits strictly to the right of the padded
                    // box count, and the Y-span test again confines them to real obstacle edges.
                    if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) > Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero))
                    {
                        if (Math.Round(edgeHits[j].Y, MidpointRounding.AwayFromZero) <= Math.Max(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                            if (Math.Round(edgeHits[j].Y, MidpointRounding.AwayFromZero) >= Math.Min(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                            {
                                viPoints[j] = edgeHits[j];
                                continue;
                            }
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, 0);
                    }
                    else
                    {
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, 0);
                    }
                }
                // Min selects the nearest obstacle on the right. When every entry is a miss it
                // keeps the canvas width.
                tempLines[lineCounter].StartPoint = new Point(viPoints.Min(p => p.X), Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero));
                // The two clipped half-rays join into one horizontal lane running from the left
                // clip point to the right clip point.
                horizontalLines[horCounter++] = new LineGeometry(new Point(Math.Round(tempLines[lineCounter - 1].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter - 1].StartPoint.Y, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(tempLines[lineCounter].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter - 1].StartPoint.Y, MidpointRounding.AwayFromZero)));


                // The bottom lane lies at Bottom + offset and is cast and clipped exactly like the
                // top lane. With the example box it lies at y=80.
                tempLines[++lineCounter] = new LineGeometry()
                {

                    StartPoint = new Point(0, Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero)),
                    EndPoint = new Point(Math.Round(rects[i].Left + rects[i].Width / 2, MidpointRounding.AwayFromZero), Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero))
                };

                for (int j = 0; j < rectLines.Count(); j++)
                {
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    {
                        if (Math.Round(edgeHits[j].X) < Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero))
                        {
                            if (Math.Round(edgeHits[j].Y) <= Math.Max(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                                if (Math.Round(edgeHits[j].Y) >= Math.Min(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                                {
                                    viPoints[j] = edgeHits[j];
                                    continue;
                                }
                            viPoints[j] = new Point(0, 0);
                        }
                        else
                        {
                            viPoints[j] = new Point(0, 0);
                        }
                    }
                }
                // The bottom lane's left end is clipped to the nearest obstacle on the left, or to
                // 0 when nothing blocks.
                tempLines[lineCounter].StartPoint = new Point(viPoints.Max(p => p.X), Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero));

                // The right half of the bottom lane is cast from the canvas width back toward the
                // box centre.
                tempLines[++lineCounter] = new LineGeometry(new Point(drawingCanvas.Size.Width, Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero)), new Point(Math.Round(rects[i].Left + rects[i].Width / 2, MidpointRounding.AwayFromZero), Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero)));


                for (int j = 0; j < rectLines.Count(); j++)
                {
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) > Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero))
                    {
                        if (Math.Round(edgeHits[j].Y, MidpointRounding.AwayFromZero) <= Math.Max(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                            if (Math.Round(edgeHits[j].Y) >= Math.Min(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                            {
                                viPoints[j] = edgeHits[j];
                                continue;
                            }
                        // Misses store the whole start point here. Only X feeds the Min below, so
                        // the Y has no effect.
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, tempLines[lineCounter].StartPoint.Y);
                    }
                    else
                    {
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, tempLines[lineCounter].StartPoint.Y);
                    }
                }
                tempLines[lineCounter].StartPoint = new Point(viPoints.Min(p => p.X), Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero));
                // Joins the bottom lane's two clipped halves into one stored lane. Both ends take
                // the Y of the left half.
                horizontalLines[horCounter++] = new LineGeometry(new Point(Math.Round(tempLines[lineCounter - 1].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter - 1].StartPoint.Y, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(tempLines[lineCounter].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter - 1].StartPoint.Y, MidpointRounding.AwayFromZero)));


                // The middle lane through the box's vertical centre is cast separately on each
                // side, starting at the padded box edge. Each half is stored on its own, so this
                // lane never passes through the box itself.
                tempLines[++lineCounter] = new LineGeometry();
                // The left half of the middle lane runs from x=0 to the padded left edge. Unlike
                // the top and bottom lanes, it ends at the padded edge instead of at the box
                // centre, so the stored segment touches the padding but does not enter it.
                tempLines[lineCounter].StartPoint = new Point(0, Math.Round(rects[i].Top + rects[i].Height / 2, MidpointRounding.AwayFromZero));
                tempLines[lineCounter].EndPoint = new Point(Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top + rects[i].Height / 2, MidpointRounding.AwayFromZero));

                for (int j = 0; j < rectLines.Count(); j++)
                {
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    // The strict less-than keeps only hits left of the padded edge where this lane
                    // ends. The box's own left edge sits exactly on that value and drops out.
                    if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) < Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero))
                    {
                        if (Math.Round(edgeHits[j].Y) <= Math.Max(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                            if (Math.Round(edgeHits[j].Y) >= Math.Min(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                            {
                                viPoints[j] = edgeHits[j];
                                continue;
                            }
                        viPoints[j] = new Point(0, 0);
                    }
                    else
                    {
                        viPoints[j] = new Point(0, 0);
                    }
                }
                // The same Max rule as the top lane applies: the nearest obstacle on the left, or
                // 0 when nothing blocks.
                tempLines[lineCounter].StartPoint = new Point(viPoints.Max(p => p.X), Math.Round(rects[i].Top + rects[i].Height / 2, MidpointRounding.AwayFromZero));

                // Stored as a lane of its own, from the clip point to the padded left edge. Both
                // ends take the start point's Y, so the lane stays exactly horizontal.
                horizontalLines[horCounter++] = new LineGeometry(new Point(Math.Round(tempLines[lineCounter].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter].StartPoint.Y, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(tempLines[lineCounter].EndPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter].StartPoint.Y, MidpointRounding.AwayFromZero)));




                tempLines[++lineCounter] = new LineGeometry();
                // The right half of the middle lane runs from the canvas width back to Right +
                // offset. With the example box it ends at x=150.
                tempLines[lineCounter].StartPoint = new Point(drawingCanvas.Size.Width, Math.Round(rects[i].Top + rects[i].Height / 2, MidpointRounding.AwayFromZero));
                tempLines[lineCounter].EndPoint = new Point(Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top + rects[i].Height / 2, MidpointRounding.AwayFromZero));

                for (int j = 0; j < rectLines.Count(); j++)
                {
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    if (Math.Round(edgeHits[j].X) > Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero))
                    {
                        if (Math.Round(edgeHits[j].Y) <= Math.Max(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                            if (Math.Round(edgeHits[j].Y) >= Math.Min(rectLines[j].StartPoint.Y, rectLines[j].EndPoint.Y))
                            {
                                viPoints[j] = edgeHits[j];
                                continue;
                            }
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, tempLines[lineCounter].StartPoint.Y);
                    }
                    else
                    {
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, tempLines[lineCounter].StartPoint.Y);
                    }
                }
                // Min keeps the nearest obstacle on the right, or the canvas width when nothing
                // blocks.
                tempLines[lineCounter].StartPoint = new Point(viPoints.Min(p => p.X), Math.Round(rects[i].Top + rects[i].Height / 2, MidpointRounding.AwayFromZero));

                horizontalLines[horCounter++] = new LineGeometry(new Point(Math.Round(tempLines[lineCounter].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter].StartPoint.Y, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(tempLines[lineCounter].EndPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter].EndPoint.Y, MidpointRounding.AwayFromZero)));

                // The left lane is a vertical line at Left - offset, cast upward from y=0 and
                // downward from the canvas height. Both halves meet at the box's middle height and
                // are then joined.
                tempLines[++lineCounter] = new LineGeometry();
                // The upper half of the left lane runs from y=0 down to the box's middle height.
                // For vertical casts the roles swap: Y decides which side of the box a hit is on,
                // and X must fall within the obstacle edge's X span.
                tempLines[lineCounter].StartPoint = new Point(Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero), 0);
                tempLines[lineCounter].EndPoint = new Point(Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top + rects[i].Height / 2, MidpointRounding.AwayFromZero));

                for (int j = 0; j < rectLines.Count(); j++)
                {
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    // Only hits above the padded top count. A hit on the box's own top edge sits
                    // exactly at Top - offset and fails the strict test.
                    if (Math.Round(edgeHits[j].Y, MidpointRounding.AwayFromZero) < Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero))
                    {
                        if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) <= Math.Max(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) >= Math.Min(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            {
                                viPoints[j] = edgeHits[j];
                                continue;
                            }
                        // A miss is recorded as Y=0, so Max falls back to the canvas top when
                        // nothing blocks above.
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, 0);
                    }
                    else
                    {
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, 0);
                    }
                }
                // The lowest obstacle hit above the box becomes the lane's top end.
                tempLines[lineCounter].StartPoint = new Point(Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero), viPoints.Max(p => p.Y));

                tempLines[++lineCounter] = new LineGeometry();
                // The lower half of the left lane is cast upward from the canvas height to the
                // same middle height.
                tempLines[lineCounter].StartPoint = new Point(Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero), drawingCanvas.Size.Height);
                tempLines[lineCounter].EndPoint = new Point(Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top + rects[i].Height / 2, MidpointRounding.AwayFromZero));

                for (int j = 0; j < rectLines.Count(); j++)
                {
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    if (Math.Round(edgeHits[j].Y, MidpointRounding.AwayFromZero) > Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero))
                    {
                        if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) <= Math.Max(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) >= Math.Min(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            {
                                viPoints[j] = edgeHits[j];
                                continue;
                            }
                        // A miss keeps the start point, whose Y is the canvas height, so Min falls
                        // back to the canvas bottom.
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, tempLines[lineCounter].StartPoint.Y);
                    }
                    else
                    {
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, tempLines[lineCounter].StartPoint.Y);
                    }
                }
                // The highest obstacle hit below the box becomes the lane's bottom end.
                tempLines[lineCounter].StartPoint = new Point(Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero), viPoints.Min(p => p.Y));
                // Joins the two halves into one vertical lane at Left - offset, running from the
                // upper clip point to the lower one. With the example box it lies at x=90.
                verticalLines[verCounter++] = new LineGeometry(new Point(Math.Round(tempLines[lineCounter - 1].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter - 1].StartPoint.Y, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(tempLines[lineCounter].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter].StartPoint.Y, MidpointRounding.AwayFromZero)));

                tempLines[++lineCounter] = new LineGeometry();
                // The right lane lies at Right + offset and is built exactly like the left lane.
                // With the example box it lies at x=150.
                tempLines[lineCounter].StartPoint = new Point(Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero), 0);
                tempLines[lineCounter].EndPoint = new Point(Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top + rects[i].Height / 2, MidpointRounding.AwayFromZero));

                for (int j = 0; j < rectLines.Count(); j++)
                {
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    if (Math.Round(edgeHits[j].Y, MidpointRounding.AwayFromZero) < Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero))
                    {
                        if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) <= Math.Max(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) >= Math.Min(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            {
                                viPoints[j] = edgeHits[j];
                                continue;
                            }
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, 0);
                    }
                    else
                    {
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, 0);
                    }
                }
                tempLines[lineCounter].StartPoint = new Point(Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero), viPoints.Max(p => p.Y));

                tempLines[++lineCounter] = new LineGeometry();
                tempLines[lineCounter].StartPoint = new Point(Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero), drawingCanvas.Size.Height);
                tempLines[lineCounter].EndPoint = new Point(Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top + rects[i].Height / 2, MidpointRounding.AwayFromZero));

                for (int j = 0; j < rectLines.Count(); j++)
                {
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    if (Math.Round(edgeHits[j].Y, MidpointRounding.AwayFromZero) > Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero))
                    {
                        if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) <= Math.Max(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) >= Math.Min(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            {
                                viPoints[j] = edgeHits[j];
                                continue;
                            }
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, tempLines[lineCounter].StartPoint.Y);
                    }
                    else
                    {
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, tempLines[lineCounter].StartPoint.Y);
                    }
                }
                tempLines[lineCounter].StartPoint = new Point(Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero), viPoints.Min(p => p.Y));
                verticalLines[verCounter++] = new LineGeometry(new Point(Math.Round(tempLines[lineCounter - 1].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter - 1].StartPoint.Y, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(tempLines[lineCounter].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter].StartPoint.Y, MidpointRounding.AwayFromZero)));

                // The vertical centre lane stops at the padded top and bottom edges. Like the
                // middle lane, its two halves are stored separately so that it does not cross the
                // box.
                tempLines[++lineCounter] = new LineGeometry();
                // The upper half of the centre lane runs from y=0 down only to the padded top.
                // With the example box it runs along x=120 and ends at y=40.
                tempLines[lineCounter].StartPoint = new Point(Math.Round(rects[i].Left + rects[i].Width / 2, MidpointRounding.AwayFromZero), 0);
                tempLines[lineCounter].EndPoint = new Point(Math.Round(rects[i].Left + rects[i].Width / 2, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero));


                for (int j = 0; j < rectLines.Count(); j++)
                {
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    if (Math.Round(edgeHits[j].Y, MidpointRounding.AwayFromZero) < Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero))
                    {
                        if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) <= Math.Max(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) >= Math.Min(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            {
                                viPoints[j] = edgeHits[j];
                                continue;
                            }
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, 0);
                    }
                    else
                    {
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, 0);
                    }
                }
                // Clips to the lowest obstacle above, or to 0 when nothing blocks.
                tempLines[lineCounter].StartPoint = new Point(Math.Round(rects[i].Left + rects[i].Width / 2, MidpointRounding.AwayFromZero), viPoints.Max(p => p.Y));

                // Stored from the clip point down to the padded top. Its bottom end lands on the
                // top lane, which is where the node directly above the box centre comes from.
                verticalLines[verCounter++] = new LineGeometry(new Point(Math.Round(tempLines[lineCounter].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter].StartPoint.Y, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(tempLines[lineCounter].EndPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter].EndPoint.Y, MidpointRounding.AwayFromZero)));

                tempLines[++lineCounter] = new LineGeometry();
                // The lower half of the centre lane runs from the canvas height up to Bottom +
                // offset. Its top end lands on the bottom lane, which gives the node directly
                // below the centre.
                tempLines[lineCounter].StartPoint = new Point(Math.Round(rects[i].Left + rects[i].Width / 2, MidpointRounding.AwayFromZero), drawingCanvas.Size.Height);
                tempLines[lineCounter].EndPoint = new Point(Math.Round(rects[i].Left + rects[i].Width / 2, MidpointRounding.AwayFromZero), Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero));

                for (int j = 0; j < rectLines.Count(); j++)
                {
                    edgeHits[j] = GetIntersection(tempLines[lineCounter], rectLines[j]);
                    if (Math.Round(edgeHits[j].Y, MidpointRounding.AwayFromZero) > Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero))
                    {
                        if (Math.Round(edgeHits[j].X, MidpointRounding.AwayFromZero) <= Math.Max(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            if (Math.Round(edgeHits[j].X) >= Math.Min(rectLines[j].StartPoint.X, rectLines[j].EndPoint.X))
                            {
                                viPoints[j] = edgeHits[j];
                                continue;
                            }
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, tempLines[lineCounter].StartPoint.Y);
                    }
                    else
                    {
                        viPoints[j] = new Point(tempLines[lineCounter].StartPoint.X, tempLines[lineCounter].StartPoint.Y);
                    }
                }
                // Unlike its siblings, this X is not rounded here, but the stored lane below is
                // rounded.
                tempLines[lineCounter].StartPoint = new Point(rects[i].Left + rects[i].Width / 2, viPoints.Min(p => p.Y));

                verticalLines[verCounter++] = new LineGeometry(new Point(Math.Round(tempLines[lineCounter].StartPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter].StartPoint.Y, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(tempLines[lineCounter].EndPoint.X, MidpointRounding.AwayFromZero), Math.Round(tempLines[lineCounter].EndPoint.Y, MidpointRounding.AwayFromZero)));
                // Moves past the last scratch line so that the next box starts on a fresh slot.
                // That keeps each box at exactly twelve slots.
                lineCounter++;
            }
        }

        /// <summary>
        /// Turns the lanes into a grid. Every in-canvas crossing of a horizontal and a vertical
        /// lane becomes a node, stored by rounded Y and sorted by X so that left and right
        /// neighbours are adjacent in the list. It must run after ConstructVisualTree and before
        /// UpdateAdjacentPoints.
        /// </summary>
        private void GetIntersectionPoints()
        {
            // A flat list of every node. It guards against duplicates here, and
            // UpdateAdjacentPoints scans it to rebuild each column and to check that a box
            // centre's side points exist.
            intersectionPoints = new List<Point>();
            List<IntersectionPoint> orderByPoints = new List<IntersectionPoint>();
            IntersectionPoint pointInfo;
            Point point = new Point();
            // A new dictionary is made on each rebuild, so the nodes and centre entries from the
            // previous layout disappear.
            intersectionPoints1 = new Dictionary<double, List<IntersectionPoint>>();
            // Every horizontal lane is crossed with every vertical lane, so the work grows with
            // the product of the two lane counts. The Contains test adds a scan of the node list
            // for each candidate.
            for (int horLines = 0; horLines < horizontalLines.Count(); horLines++)
            {
                // Several lanes can share a Y (for example, boxes aligned on top). Their nodes
                // merge into one row, which is removed and re-added so that it is sorted again
                // after the new points are appended.
                if (!intersectionPoints1.ContainsKey(horizontalLines[horLines].StartPoint.Y))
                    orderByPoints = new List<IntersectionPoint>();
                else
                {
                    orderByPoints = (intersectionPoints1[Math.Round(horizontalLines[horLines].StartPoint.Y, MidpointRounding.AwayFromZero)]);
                    intersectionPoints1.Remove(Math.Round(horizontalLines[horLines].StartPoint.Y, MidpointRounding.AwayFromZero));
                }

                for (int veLines = 0; veLines < verticalLines.Count(); veLines++)
                {
                    // Example: a horizontal lane at y=40 from x=0 to 500 and a vertical lane at
                    // x=90 from y=0 to 300 give a point very close to (90,40). The vertical lane's
                    // large slope leaves a tiny error in X, and the rounding below removes it.
                    point = GetIntersection(horizontalLines[horLines], verticalLines[veLines]);
                    // Points on or outside the canvas border are dropped. A node at exactly 0
                    // would also clash with (0,0), which marks "no neighbour".
                    if (point.X > 0 && point.X < drawingCanvas.Size.Width && point.Y > 0 && point.Y < drawingCanvas.Size.Height)
                    {
                        // Rounding makes a node that several lanes share compare equal. That
                        // matters for the Contains test below and for every later lookup by exact
                        // Point.
                        point.X = Math.Round(point.X, MidpointRounding.AwayFromZero);
                        point.Y = Math.Round(point.Y, MidpointRounding.AwayFromZero);
                        // A crossing must lie on both finite lanes, and each point is kept only
                        // once across all rows, because intersectionPoints.Contains guards
                        // duplicates.
                        if (point.X >= Math.Round(Math.Min(horizontalLines[horLines].StartPoint.X, horizontalLines[horLines].EndPoint.X), MidpointRounding.AwayFromZero) &&
                            point.X <= Math.Round(Math.Max(horizontalLines[horLines].StartPoint.X, horizontalLines[horLines].EndPoint.X), MidpointRounding.AwayFromZero) &&
                            point.X >= Math.Round(Math.Min(verticalLines[veLines].StartPoint.X, verticalLines[veLines].EndPoint.X), MidpointRounding.AwayFromZero) &&
                            point.X <= Math.Round(Math.Max(verticalLines[veLines].StartPoint.X, verticalLines[veLines].EndPoint.X), MidpointRounding.AwayFromZero) &&
                            point.Y >= Math.Round((double)Math.Min(horizontalLines[horLines].StartPoint.Y, horizontalLines[horLines].EndPoint.Y), MidpointRounding.AwayFromZero) &&
                            point.Y <= Math.Round(Math.Max(horizontalLines[horLines].StartPoint.Y, horizontalLines[horLines].EndPoint.Y)) &&
                            point.Y >= Math.Round(Math.Min(verticalLines[veLines].StartPoint.Y, verticalLines[veLines].EndPoint.Y)) &&
                            point.Y <= Math.Round(Math.Max(verticalLines[veLines].StartPoint.Y, verticalLines[veLines].EndPoint.Y)) && !intersectionPoints.Contains(point) && point.X > 0 && point.X < drawingCanvas.Width && point.Y > 0 && point.Y < drawingCanvas.Height)
                        {
                            intersectionPoints.Add(point);
                            pointInfo = new IntersectionPoint();
                            pointInfo.Point = new Point(Math.Round(point.X, MidpointRounding.AwayFromZero), Math.Round(point.Y, MidpointRounding.AwayFromZero));
                            // Visited starts false on every rebuild. The walk sets it on the nodes
                            // it steps onto.
                            pointInfo.Visited = false;
                            orderByPoints.Add(pointInfo);

                        }
                    }
                }
                // After sorting, the entries at i-1 and i+1 in a row are the nearest nodes to the
                // left and right. UpdateAdjacentPoints relies on this order.
                orderByPoints = orderByPoints.OrderBy(k => k.Point.X).ToList();
                // A lane above the canvas (negative Y) is not stored as a row. Its crossings were
                // already dropped by the Y > 0 test.
                if (horizontalLines[horLines].StartPoint.Y >= 0)
                    intersectionPoints1.Add(Math.Round(horizontalLines[horLines].StartPoint.Y, MidpointRounding.AwayFromZero), orderByPoints);

            }
        }

        /// <summary>
        /// Intersects the two lines as infinite lines in slope-intercept form, so the point may lie
        /// outside either segment, and callers check the segment ranges themselves. Example: a
        /// horizontal line y=40 (m1=0, b1=40) and a vertical line at x=90 give X = (b2 - 40) / (0 -
        /// m2), which comes out almost exactly 90, and Y = 40.
        /// </summary>
        private Point GetIntersection(LineGeometry line1, LineGeometry line2)
        {
            Point p1 = line1.StartPoint;
            Point p2 = line1.EndPoint;
            Point p3 = line2.StartPoint;
            Point p4 = line2.EndPoint;
            Point point = new Point();
            // slopes
            double m1 = 10000000000;
            double m2 = 10000000000;

            // A vertical line has no X span, so it keeps the large initial slope. It is handled as
            // a very steep line rather than as a special case.
            if (p2.X - p1.X != 0)
                m1 = (p2.Y - p1.Y) / (p2.X - p1.X);

            if (p4.X - p3.X != 0)
                m2 = (p4.Y - p3.Y) / (p4.X - p3.X);

            // y-intercepts
            double b1 = p1.Y - (m1 * p1.X);
            // For parallel lines m1 - m2 is zero, so X becomes infinite or NaN. The range
            // comparisons in the callers reject such points.
            double b2 = p3.Y - (m2 * p3.X);
            // intersection point


            point.X = (b2 - b1) / (m1 - m2);
            point.Y = (m2 * point.X) + b2;

            return point;
        }

        /// <summary>
        /// Finds a right-angled path between the centres of two boxes on the grid. It walks
        /// greedily toward the target, retreating one step when a segment would overlap an existing
        /// connector. If the walk ends without reaching the target, it builds a fallback route of
        /// two or three bends and clears isPathFound. Both rects must be in `rects`, or it returns
        /// null. The result is also left in connectionPoints.
        /// </summary>
        private List<Point> GetConnectionPoints(Rect src, Rect dest)
        {
            // Rect equality is by value, so the two boxes must match the snapshot taken at the
            // last rebuild.
            int startRectIndex = rects.IndexOf(src), endRectIndex = rects.IndexOf(dest);
            if (startRectIndex < 0 || endRectIndex < 0) return null;
            // Both centres are rounded the same way as the centre nodes added by
            // UpdateAdjacentPoints, so the row lookups below find those nodes.
            Point startPoint = new Point(Math.Round((rects[startRectIndex].TopLeft.X + rects[startRectIndex].Width / 2), MidpointRounding.AwayFromZero), Math.Round((rects[startRectIndex].TopLeft.Y + rects[startRectIndex].Height / 2), MidpointRounding.AwayFromZero));
            Point destPoint = new Point(Math.Round((rects[endRectIndex].TopLeft.X + rects[endRectIndex].Width / 2), MidpointRounding.AwayFromZero), Math.Round((rects[endRectIndex].TopLeft.Y + rects[endRectIndex].Height / 2), MidpointRounding.AwayFromZero));
            List<Point> shortestPath = new List<Point>();
            List<IntersectionPoint> intersections = new List<IntersectionPoint>();
            IntersectionPoint start = new IntersectionPoint();
            IntersectionPoint dstInt = new IntersectionPoint();
            IntersectionPoint intersection = new IntersectionPoint();
            IntersectionPoint visitpoint = new IntersectionPoint();
            Point u = startPoint;
            Direction currentDirection = Direction.None;
            // Reset on every call. During the walk it holds only bend points, and the two centres
            // are added at the end.
            connectionPoints = new List<Point>();
            List<Point> points = new List<Point>();
            List<double> distances = new List<double>();
            Point closest = new Point();
            bool isCollision = false;
            LineGeometry line = new LineGeometry();
            bool isOverlap = false;
            IList<LineGeometry> lines = new List<LineGeometry>();
            // Existing connector segments, split by orientation. They are fetched once per call
            // and used for every overlap test in the walk and in the fallback stubs.
            IList<LineGeometry> hlines = CanvasUtils.GetHorizontalLinesExceptSelected(drawingCanvas, true);
            IList<LineGeometry> vlines = CanvasUtils.GetVerticalLinesExceptSelected(drawingCanvas, true);
            // Reset here so that the flag describes only this call.
            isPathFound = true;

            // The target centre's neighbours mark the goal: reaching any of them ends the walk.
            // This assignment replaces the list created just above.
            shortestPath.Add(destPoint);
            intersections = intersectionPoints1[destPoint.Y];
            // Both centres must exist as grid nodes, or the row lookup and `[0]` throw.
            // UpdateAdjacentPoints guarantees this only after the layout has been rebuilt.
            start = (from point in intersections where LibHelper.DoubleCompare(point.Point.X, Math.Round(destPoint.X, MidpointRounding.AwayFromZero), 2) select point).ToArray()[0];
            shortestPath = GetAdjacentPoints(start);

            // The target's four side nodes, or (0,0) where a side has none. The walk uses them as
            // turn thresholds, and the fallback uses them as stub ends.
            Point dLeft = start.AdjacentLeftPoint;
            Point dRight = start.AdjacentRightPoint;
            Point dTop = start.AdjacentTopPoint;
            Point dBottom = start.AdjacentBottomPoint;

            // Looks up the source centre node. `intersection` keeps it for the fallback, which
            // builds the start stub from this node's neighbours.
            intersections = intersectionPoints1[u.Y];
            intersection = (from point in intersections where LibHelper.DoubleCompare(point.Point.X, Math.Round(u.X, MidpointRounding.AwayFromZero), 2) select point).ToArray()[0];
            // The candidate first steps are the source centre's existing side nodes.
            points = GetAdjacentPoints(intersection);
            // dstInt holds the node the walk currently stands on. It starts at the source centre.
            dstInt = intersection;

            Point nextPoint = new Point();
            int iteration = 0;


            // Runs at least 200 times, and more when the grid has more nodes, because the
            // condition is an "or". The bound stops a walk that keeps retreating from looping
            // forever.
            while (iteration++ < intersectionPoints.Count || iteration < 200)
            {
                // The goal test sits at the top of the loop, so reaching a target side node ends
                // the loop on the following iteration.
                if (shortestPath.Contains(u)) break;
                // No recorded bend means the walk is still choosing its first step from the source
                // centre.
                if (connectionPoints.Count == 0)
                {
                    if (points.Count != 0)
                    {
                        distances = new List<double>();
                        foreach (Point point in points)
                            distances.Add(GetDistance(point, destPoint));
                        // Greedy first step: take the neighbour of the start that is closest in a
                        // straight line to the target.
                        nextPoint = points[distances.IndexOf(distances.Min())];
                        // Equal X means the step is vertical, and the sign of the Y change picks
                        // Up or Down. Otherwise the sign of the X change gives Left or Right. This
                        // direction drives the switch in later iterations.
                        if (LibHelper.DoubleCompare(nextPoint.X, startPoint.X, 2))
                        {
                            if (nextPoint.Y > startPoint.Y)
                                currentDirection = Direction.Down;
                            else
                                currentDirection = Direction.Up;
                        }
                        else if (nextPoint.X > startPoint.X)
                        {
                            currentDirection = Direction.Right;
                        }
                        else
                            currentDirection = Direction.Left;
                        // visitpoint is the row entry for the chosen node. The code after the
                        // switch moves the walk onto it.
                        intersections = intersectionPoints1[nextPoint.Y];
                        visitpoint = (from point in intersections where LibHelper.DoubleCompare(point.Point.X, Math.Round(nextPoint.X, MidpointRounding.AwayFromZero), 2) select point).ToArray()[0];
                        line.StartPoint = startPoint;
                        line.EndPoint = nextPoint;

                        // A vertical step is tested against vertical connectors only, and a
                        // horizontal step against horizontal ones.
                        if (LibHelper.DoubleCompare(startPoint.X, nextPoint.X, 2))
                        {
                            lines = vlines;
                        }
                        else
                        {
                            lines = hlines;
                        }
                        // An overlapping first step is dropped from the candidates, and nextPoint
                        // becomes (0,0) so that the bottom of the loop treats it as blocked.
                        isOverlap = IsOverlapping(line, lines);
                        if (isOverlap)
                        {
                            nextPoint = new Point(0, 0);
                            // Dropping the candidate lets the next iteration try the next closest
                            // side. When no candidate remains, the else branch below takes over.
                            points.Remove(visitpoint.Point);
                        }
                        else
                            connectionPoints.Add(nextPoint);
                    }
                    else
                    {
                        // Once every first step is blocked, the start's neighbours are fetched
                        // again and the closest one is taken without an overlap test.
                        points = GetAdjacentPoints(dstInt);
                        if (points.Count != 0)
                        {
                            distances = new List<double>();
                            foreach (Point point in points)
                                distances.Add(GetDistance(point, destPoint));
                            nextPoint = points[distances.IndexOf(distances.Min())];
                            if (LibHelper.DoubleCompare(nextPoint.X, startPoint.X, 2))
                            {
                                if (nextPoint.Y > startPoint.Y)
                                    currentDirection = Direction.Down;
                                else
                                    currentDirection = Direction.Up;
                            }
                            else if (nextPoint.X > startPoint.X)
                            {
                                currentDirection = Direction.Right;
                            }
                            else
                                currentDirection = Direction.Left;
                            intersections = intersectionPoints1[nextPoint.Y];
                            visitpoint = (from point in intersections where LibHelper.DoubleCompare(point.Point.X, Math.Round(nextPoint.X, MidpointRounding.AwayFromZero), 2) select point).ToArray()[0];

                            // Accepted without an overlap test, so the walk can leave the source
                            // even when every side overlaps.
                            connectionPoints.Add(nextPoint);
                        }
                    }

                }
                else
                {
                    // Walking phase: try the neighbour of dstInt in the current direction.
                    switch (currentDirection)
                    {
                        // Keeps moving in the current direction. It turns toward the target once
                        // it lines up with the target or with the goal neighbour on that side, or
                        // when the lane ends with (0,0). Each turn appends a bend point.
                        case Direction.Left:
                            // (0,0) here means the lane ends on this side of the current node.
                            nextPoint = dstInt.AdjacentLeftPoint;
                            if (nextPoint != new Point(0, 0))
                            {
                                intersections = intersectionPoints1[nextPoint.Y];
                                visitpoint = (from point in intersections where LibHelper.DoubleCompare(point.Point.X, Math.Round(nextPoint.X, MidpointRounding.AwayFromZero), 2) select point).ToArray()[0];
                                // Turn point reached. Example: moving left along y=100 toward a
                                // target centre at (120,300) whose left side node is at x=80, a
                                // next node at x=120 matches destPoint.X. That node becomes a
                                // bend, and the walk turns Down toward y=300.
                                if (LibHelper.DoubleCompare(nextPoint.X, destPoint.X, 2) || LibHelper.DoubleCompare(nextPoint.X, dLeft.X, 2))
                                {
                                    connectionPoints.Add(nextPoint);
                                    if (nextPoint.Y > destPoint.Y)
                                        currentDirection = Direction.Up;
                                    else
                                        currentDirection = Direction.Down;
                                    // The walk moves onto the turn node at once, and break leaves
                                    // the switch. The shared code after the switch then repeats
                                    // the same move.
                                    dstInt = visitpoint;
                                    u = nextPoint;
                                    dstInt.Visited = true;
                                    break;
                                }
                            }
                            // Overshoot or dead end: the walk has passed the goal column on this
                            // side, or no node lies further left. The current position is recorded
                            // as a bend, and the direction turns vertical toward the target row.
                            if (u.X < dLeft.X || nextPoint == new Point(0, 0))
                            {
                                connectionPoints.Add(u);
                                if (u.Y > destPoint.Y)
                                    currentDirection = Direction.Up;
                                else
                                    currentDirection = Direction.Down;
                                dstInt = visitpoint;
                                dstInt.Visited = true;
                                // If a node further left exists, it is recorded too, and the code
                                // after the switch still moves onto it. The vertical leg therefore
                                // starts one node past the bend.
                                if (nextPoint != new Point(0, 0))
                                    connectionPoints.Add(nextPoint);
                            }


                            break;
                        case Direction.Right:
                            // This mirrors Left. The goal column is the target centre or its right
                            // side node, and overshoot means u is already right of that node.
                            nextPoint = dstInt.AdjacentRightPoint;
                            if (nextPoint != new Point(0, 0))
                            {
                                intersections = intersectionPoints1[nextPoint.Y];
                                visitpoint = (from point in intersections where LibHelper.DoubleCompare(point.Point.X, Math.Round(nextPoint.X, MidpointRounding.AwayFromZero), 2) select point).ToArray()[0];
                                if (LibHelper.DoubleCompare(nextPoint.X, destPoint.X, 2) || LibHelper.DoubleCompare(nextPoint.X, dRight.X, 2))
                                {
                                    connectionPoints.Add(nextPoint);
                                    if (nextPoint.Y > destPoint.Y)
                                        currentDirection = Direction.Up;
                                    else
                                        currentDirection = Direction.Down;
                                    dstInt = visitpoint;
                                    u = nextPoint;
                                    dstInt.Visited = true;
                                    break;
                                }
                            }
                            if (u.X > dRight.X || nextPoint == new Point(0, 0))
                            {
                                connectionPoints.Add(u);
                                if (u.Y > destPoint.Y)
                                    currentDirection = Direction.Up;
                                else
                                    currentDirection = Direction.Down;
                                dstInt = visitpoint;
                                dstInt.Visited = true;
                                if (nextPoint != new Point(0, 0))
                                    connectionPoints.Add(nextPoint);
                            }
                            break;

                        case Direction.Up:

                            // Vertical mirror of the horizontal cases. The turn row is the target
                            // centre's Y or its top side node's Y, and the new direction is
                            // horizontal toward the target column.
                            nextPoint = dstInt.AdjacentTopPoint;
                            if (nextPoint != new Point(0, 0))
                            {
                                intersections = intersectionPoints1[nextPoint.Y];
                                visitpoint = (from point in intersections where LibHelper.DoubleCompare(point.Point.X, Math.Round(nextPoint.X, MidpointRounding.AwayFromZero), 2) select point).ToArray()[0];
                                if (LibHelper.DoubleCompare(nextPoint.Y, destPoint.Y, 2) || LibHelper.DoubleCompare(nextPoint.Y, dTop.Y, 2))
                                {
                                    connectionPoints.Add(nextPoint);
                                    if (nextPoint.X > destPoint.X)
                                        currentDirection = Direction.Left;
                                    else
                                        currentDirection = Direction.Right;
                                    dstInt = visitpoint;
                                    u = nextPoint;
                                    dstInt.Visited = true;
                                    break;
                                }
                            }
                            // Overshoot upward means u is already above the target's top side
                            // node.
                            if (u.Y < dTop.Y || nextPoint == new Point(0, 0))
                            {
                                connectionPoints.Add(u);
                                if (u.X > destPoint.X)
                                    currentDirection = Direction.Left;
                                else
                                    currentDirection = Direction.Right;
                                dstInt = visitpoint;
                                dstInt.Visited = true;
                                if (nextPoint != new Point(0, 0))
                                    connectionPoints.Add(nextPoint);
                            }
                            break;
                        case Direction.Down:

                            // Downward mirror. Overshoot means u is already below the target's
                            // bottom side node.
                            nextPoint = dstInt.AdjacentBottomPoint;
                            if (nextPoint != new Point(0, 0))
                            {
                                intersections = intersectionPoints1[nextPoint.Y];
                                visitpoint = (from point in intersections where LibHelper.DoubleCompare(point.Point.X, Math.Round(nextPoint.X, MidpointRounding.AwayFromZero), 2) select point).ToArray()[0];
                                if (LibHelper.DoubleCompare(nextPoint.Y, destPoint.Y, 2) || LibHelper.DoubleCompare(nextPoint.Y, dBottom.Y, 2))
                                {
                                    connectionPoints.Add(nextPoint);
                                    if (nextPoint.X > destPoint.X)
                                        currentDirection = Direction.Left;
                                    else
                                        currentDirection = Direction.Right;
                                    dstInt = visitpoint;
                                    u = nextPoint;
                                    dstInt.Visited = true;
                                    break;
                                }
                            }
                            if (u.Y > dBottom.Y || nextPoint == new Point(0, 0))
                            {
                                connectionPoints.Add(u);
                                if (u.X > destPoint.X)
                                    currentDirection = Direction.Left;
                                else
                                    currentDirection = Direction.Right;
                                dstInt = visitpoint;
                                dstInt.Visited = true;
                                if (nextPoint != new Point(0, 0))
                                    connectionPoints.Add(nextPoint);
                            }
                            break;

                    }
                }
                // A real move advances u and marks the node visited. Visited is written to both
                // the local copy and the row entry only if IntersectionPoint is a reference type.
                if (nextPoint != new Point(0, 0))
                {
                    dstInt = visitpoint;
                    u = nextPoint;
                    dstInt.Visited = true;
                    dstInt = visitpoint;
                    // A real move re-arms the retreat, so a later block may back the walk up
                    // again.
                    isCollision = false;
                }
                else
                {
                    // On the first blocked step, drop the last bend and back up to the previous
                    // one. A second block in a row does not retreat again until a real move resets
                    // isCollision.
                    if (!isCollision && connectionPoints.Count - 1 != -1)
                    {
                        // Drops the current position if it was recorded as a bend. List.Remove
                        // removes only its first occurrence.
                        connectionPoints.Remove(u);

                        // A copy of u left at the end of the list is removed as well, so the walk
                        // does not back up onto its own position.
                        if (connectionPoints.Count - 1 != -1 && u == connectionPoints[connectionPoints.Count - 1])
                            connectionPoints.RemoveAt(connectionPoints.Count - 1);
                        // Backs up to the previous bend. With no bend left, u stays where it is,
                        // and the next iteration returns to the first-step phase.
                        if (connectionPoints.Count > 0)
                            u = connectionPoints[connectionPoints.Count - 1];
                        // The node at the new position becomes current again. currentDirection is
                        // kept, so the next try steps from there in the same direction.
                        intersections = intersectionPoints1[u.Y];
                        dstInt = (from point in intersections where LibHelper.DoubleCompare(point.Point.X, Math.Round(u.X, MidpointRounding.AwayFromZero), 2) select point).ToArray()[0];
                    }
                    isCollision = true;
                }

            }

            // Success: wrap the bends with the two box centres. Distinct drops any repeated point,
            // such as u having been added twice.
            if (shortestPath.Contains(u) || LibHelper.PointCompare(u, destPoint))
            {
                // u is normally a target side node here, so the route ends with that side node and
                // then the target centre.
                connectionPoints.Add(u);
                connectionPoints.Insert(0, startPoint);
                connectionPoints.Add(destPoint);
                // Distinct keeps the first occurrence of each point in order, so a point added
                // twice collapses without reordering the route.
                connectionPoints = connectionPoints.Distinct().ToList();
            }
            else
            {
                // Fallback when the walk failed. For each end, pick the first padded side (left,
                // right, up, down) whose stub does not overlap an existing connector. Then join
                // the two stubs with one or two bends.
                Direction startSide = Direction.None, destSide = Direction.None, startDirection = Direction.None, destDirection = Direction.None;
                Point startPathPoint = new Point(), destPathPoint = new Point();
                // Half the gap between the stubs, used when they leave in opposite directions.
                double convalue = 0;
                // Marks the route as a fallback. GetConnectionArgs raises PathFindingFailed when
                // it sees this.
                isPathFound = false;
                // startDirection records whether the target lies left or right of the source. It
                // is None when the centres share an X.
                if (LibHelper.DoubleCompare(startPoint.X, destPoint.X, 2))
                    startDirection = Direction.None;
                else if (startPoint.X < destPoint.X)
                    startDirection = Direction.Right;
                else
                    startDirection = Direction.Left;

                // When the centres share a Y, destDirection stays None. startDirection is
                // overwritten here, so an X match followed by a Y mismatch still leaves it set
                // from the X test.
                if (LibHelper.DoubleCompare(startPoint.Y, destPoint.Y, 2))
                    startDirection = Direction.None;
                else if (startPoint.Y < destPoint.Y)
                    destDirection = Direction.Down;
                else
                    destDirection = Direction.Up;
                // The walk's partial bends are discarded, and the fallback starts from an empty
                // route.
                connectionPoints = new List<Point>();
                line.StartPoint = startPoint;
                line.EndPoint = intersection.AdjacentLeftPoint;
                // Sides are tried in a fixed order: left, right, up, down. The first side whose
                // stub from the centre does not overlap an existing connector is used.
                if (!IsOverlapping(line, hlines))
                {
                    startSide = Direction.Left;
                    startPathPoint = intersection.AdjacentLeftPoint;
                }
                else if (!IsOverlapping(new LineGeometry(startPoint, intersection.AdjacentRightPoint), hlines))
                {
                    startSide = Direction.Right;
                    startPathPoint = intersection.AdjacentRightPoint;
                }
                else if (!IsOverlapping(new LineGeometry(startPoint, intersection.AdjacentTopPoint), vlines))
                {
                    startSide = Direction.Up;
                    startPathPoint = intersection.AdjacentTopPoint;
                }
                else if (!IsOverlapping(new LineGeometry(startPoint, intersection.AdjacentBottomPoint), vlines))
                {
                    startSide = Direction.Down;
                    startPathPoint = intersection.AdjacentBottomPoint;
                }
                else
                {
                    // No free side, so the route leaves straight from the centre.
                    startSide = Direction.None;
                    startPathPoint = startPoint;
                }

                // Target stubs follow the same order. `start` holds the target centre node here,
                // so its side points equal dLeft, dRight, dTop and dBottom.
                if (!IsOverlapping(new LineGeometry(destPoint, dLeft), hlines))
                {
                    destSide = Direction.Left;
                    destPathPoint = start.AdjacentLeftPoint;
                }
                else if (!IsOverlapping(new LineGeometry(destPoint, dRight), hlines))
                {
                    destSide = Direction.Right;
                    destPathPoint = start.AdjacentRightPoint;
                }
                else if (!IsOverlapping(new LineGeometry(destPoint, dTop), vlines))
                {
                    destSide = Direction.Up;
                    destPathPoint = start.AdjacentTopPoint;
                }
                else if (!IsOverlapping(new LineGeometry(destPoint, dBottom), vlines))
                {
                    destSide = Direction.Down;
                    destPathPoint = start.AdjacentBottomPoint;
                }
                else
                {
                    destSide = Direction.None;
                    destPathPoint = destPoint;
                }

                // A blocked source ignores the target's side and uses a single elbow. Example:
                // centres (100,50) and (300,200) give (100,50), (300,50), (300,200).
                if ((startSide == Direction.None && destSide == Direction.None) || (startSide == Direction.None))
                {
                    connectionPoints.Add(new Point(destPoint.X, startPoint.Y));
                    connectionPoints.Insert(0, startPoint);
                    connectionPoints.Add(destPoint);
                    connectionPoints = connectionPoints.Distinct().ToList();
                }
                else
                {
                    switch (startSide)
                    {
                        case Direction.None:
                            connectionPoints.Add(new Point(destPoint.X, startPoint.Y));
                            break;
                        // Left stub chosen. When the target also lies to the left, the elbow keeps
                        // the stub's row; otherwise the route turns at the stub's column.
                        case Direction.Left:
                            if (destSide == Direction.None)
                            {
                                // Example: a source box centred at (120,60) with its stub at
                                // (90,60), and a target centred at (20,200) with no free side. The
                                // elbow is (20,60), and the final route is (120,60), (90,60),
                                // (20,60), (20,200).
                                if (startDirection == Direction.Left)
                                    connectionPoints.Add(new Point(destPoint.X, startPathPoint.Y));
                                else
                                    connectionPoints.Add(new Point(startPathPoint.X, destPoint.Y));
                            }
                            else
                            {
                                if (startDirection == Direction.Left)
                                {
                                    if (destSide == Direction.Left)
                                        connectionPoints.Add(new Point(startPathPoint.X, destPathPoint.Y));
                                    else
                                        connectionPoints.Add(new Point(destPathPoint.X, startPathPoint.Y));
                                }
                                else
                                {
                                    // The target lies right while the stub leaves left. Unless the
                                    // target's stub leaves right, one elbow at the stub's column
                                    // and the target stub's row joins the two.
                                    if (destSide != Direction.Right)
                                        connectionPoints.Add(new Point(startPathPoint.X, destPathPoint.Y));
                                    else
                                    {
                                        // When the stubs leave on opposite sides, the route jogs
                                        // vertically by half the Y gap. Example: stubs at y=100
                                        // and y=300 give convalue=100, and the jog runs at y=200
                                        // or y=0. A jog that would leave the canvas collapses to
                                        // 0.
                                        convalue = Math.Abs(destPathPoint.Y - startPathPoint.Y) / 2;
                                        if (destDirection == Direction.Up)
                                        {
                                            if (startPathPoint.Y - convalue < 0 || startPathPoint.Y - convalue > drawingCanvas.Height)
                                                convalue = 0;
                                            connectionPoints.Add(new Point(startPathPoint.X, startPathPoint.Y - convalue));
                                            connectionPoints.Add(new Point(destPathPoint.X, startPathPoint.Y - convalue));
                                        }
                                        else
                                        {
                                            if (startPathPoint.Y + convalue < 0 || startPathPoint.Y + convalue > drawingCanvas.Height)
                                                convalue = 0;
                                            connectionPoints.Add(new Point(startPathPoint.X, startPathPoint.Y + convalue));
                                            connectionPoints.Add(new Point(destPathPoint.X, startPathPoint.Y + convalue));
                                        }
                                    }
                                }
                            }
                            // The stubs wrap the elbow here, and the centres are wrapped around
                            // them after the switch.
                            connectionPoints.Insert(0, startPathPoint);
                            connectionPoints.Add(destPathPoint);
                            break;
                        case Direction.Right:
                            // This mirrors the Left case with the sides swapped.
                            if (destSide == Direction.None)
                            {
                                if (startDirection == Direction.Right)
                                    connectionPoints.Add(new Point(destPoint.X, startPathPoint.Y));
                                else
                                    connectionPoints.Add(new Point(startPathPoint.X, destPoint.Y));

                            }
                            else
                            {
                                if (startDirection == Direction.Right)
                                {
                                    if (destSide == Direction.Right)
                                        connectionPoints.Add(new Point(destPathPoint.X, startPathPoint.Y));
                                    else
                                        connectionPoints.Add(new Point(startPathPoint.X, destPathPoint.Y));
                                }
                                else
                                {
                                    if (destSide != Direction.Left)
                                        connectionPoints.Add(new Point(startPathPoint.X, destPathPoint.Y));
                                    else
                                    {

                                        convalue = Math.Abs(destPathPoint.Y - startPathPoint.Y) / 2;
                                        if (destDirection == Direction.Up)
                                        {
                                            if (startPathPoint.Y - convalue < 0 || startPathPoint.Y - convalue > drawingCanvas.Height)
                                                convalue = 0;
                                            connectionPoints.Add(new Point(startPathPoint.X, startPathPoint.Y - convalue));
                                            connectionPoints.Add(new Point(destPathPoint.X, startPathPoint.Y - convalue));
                                        }
                                        else
                                        {
                                            if (startPathPoint.Y + convalue < 0 || startPathPoint.Y + convalue > drawingCanvas.Height)
                                                convalue = 0;
                                            connectionPoints.Add(new Point(startPathPoint.X, startPathPoint.Y + convalue));
                                            connectionPoints.Add(new Point(destPathPoint.X, startPathPoint.Y + convalue));
                                        }
                                    }
                                }
                            }
                            connectionPoints.Insert(0, startPathPoint);
                            connectionPoints.Add(destPathPoint);
                            break;
                        // Vertical stub. The elbow choice depends on destDirection (whether the
                        // target lies below or above) instead of startDirection.
                        case Direction.Down:
                            if (destSide == Direction.None)
                            {
                                if (destDirection == Direction.Down)
                                    connectionPoints.Add(new Point(startPathPoint.X, destPoint.Y));
                                else
                                    connectionPoints.Add(new Point(destPoint.X, startPathPoint.Y));

                            }
                            else
                            {
                                if (destDirection == Direction.Down)
                                {
                                    if (destSide != Direction.Down)
                                        connectionPoints.Add(new Point(destPathPoint.X, startPathPoint.Y));
                                    else
                                        connectionPoints.Add(new Point(startPathPoint.X, destPathPoint.Y));
                                }
                                else
                                {
                                    if (destSide != Direction.Up)
                                        connectionPoints.Add(new Point(destPathPoint.X, startPathPoint.Y));
                                    else
                                    {

                                        // This is the same half-gap jog for vertical stubs, but
                                        // along X and clamped to the canvas width.
                                        convalue = Math.Abs(destPathPoint.X - startPathPoint.X) / 2;
                                        if (startDirection == Direction.Left)
                                        {
                                            if (destPathPoint.X + convalue < 0 || destPathPoint.X + convalue > drawingCanvas.Width)
                                                convalue = 0;
                                            connectionPoints.Add(new Point(destPathPoint.X + convalue, startPathPoint.Y));
                                            connectionPoints.Add(new Point(destPathPoint.X + convalue, destPathPoint.Y));
                                        }
                                        else
                                        {
                                            if (startPathPoint.X + convalue < 0 || startPathPoint.X + convalue > drawingCanvas.Width)
                                                convalue = 0;
                                            connectionPoints.Add(new Point(startPathPoint.X + convalue, startPathPoint.Y));
                                            connectionPoints.Add(new Point(startPathPoint.X + convalue, destPathPoint.Y));
                                        }
                                    }
                                }
                            }
                            connectionPoints.Insert(0, startPathPoint);
                            connectionPoints.Add(destPathPoint);
                            break;

                        // This mirrors the Down case for an upward stub.
                        case Direction.Up:
                            if (destSide == Direction.None)
                            {
                                if (destDirection == Direction.Up)
                                    connectionPoints.Add(new Point(startPathPoint.X, destPoint.Y));
                                else
                                    connectionPoints.Add(new Point(destPoint.X, startPathPoint.Y));

                            }
                            else
                            {
                                if (destDirection == Direction.Up)
                                {
                                    if (destSide == Direction.Up)
                                        connectionPoints.Add(new Point(destPathPoint.X, startPathPoint.Y));
                                    else
                                        connectionPoints.Add(new Point(startPathPoint.X, destPathPoint.Y));
                                }
                                else
                                {
                                    if (destSide != Direction.Down)
                                        connectionPoints.Add(new Point(destPathPoint.X, startPathPoint.Y));
                                    else
                                    {
                                        convalue = Math.Abs(destPathPoint.X - startPathPoint.X) / 2;
                                        if (startDirection == Direction.Left)
                                        {
                                            if (destPathPoint.X + convalue < 0 || destPathPoint.X + convalue > drawingCanvas.Width)
                                                convalue = 0;

                                            connectionPoints.Add(new Point(destPathPoint.X + convalue, startPathPoint.Y));
                                            connectionPoints.Add(new Point(destPathPoint.X + convalue, destPathPoint.Y));
                                        }
                                        else
                                        {
                                            if (startPathPoint.X + convalue < 0 || startPathPoint.X + convalue > drawingCanvas.Width)
                                                convalue = 0;

                                            connectionPoints.Add(new Point(startPathPoint.X + convalue, startPathPoint.Y));
                                            connectionPoints.Add(new Point(startPathPoint.X + convalue, destPathPoint.Y));
                                        }
                                    }
                                }
                            }
                            connectionPoints.Insert(0, startPathPoint);
                            connectionPoints.Add(destPathPoint);
                            break;
                        default:
                            connectionPoints.Add(new Point(startPoint.X, destPoint.Y));
                            connectionPoints.Insert(0, startPoint);
                            connectionPoints.Add(destPoint);
                            connectionPoints = connectionPoints.Distinct().ToList();
                            break;

                    }
                    // Adds the two centres. When a side was None, its path point already equals
                    // the centre, and Distinct removes the repeat.
                    connectionPoints.Insert(0, startPoint);
                    connectionPoints.Add(destPoint);
                    connectionPoints = connectionPoints.Distinct().ToList();
                }
            }
            // Number of parallel slots of width OffsetBetweenLines that fit in the box padding.
            // Example: offset=20 and OffsetBetweenLines=5 give 4. The vertical loop then tries
            // shifts 5, 10 and 15 (i < 4), and the horizontal loop tries 5, 10, 15 and 20 (i <=
            // 4).
            int intOffset = (int)(offset / OffsetBetweenLines);
            // Removing repeats before the segments are walked means no zero-length segment reaches
            // the overlap tests.
            connectionPoints = connectionPoints.Distinct().ToList();
            // Fewer than two points leave no segment to test.
            if (connectionPoints.Count() >= 2)
            {
                // Nudges each segment that overlaps an existing connector sideways. It tries +k
                // and then -k slots, stopping at the first free spot. If a shift would leave the
                // canvas, the segment is put back where it was.
                for (int j = 1; j < connectionPoints.Count(); j++)
                {
                    // Equal X means a vertical segment, so it is shifted along X and tested
                    // against vertical connectors only.
                    if (LibHelper.DoubleCompare(Math.Round(connectionPoints[j - 1].X, MidpointRounding.AwayFromZero), Math.Round(connectionPoints[j].X, MidpointRounding.AwayFromZero), 2))
                    {
                        // uot is the total shift tried so far. It grows by OffsetBetweenLines each
                        // round.
                        double uot = 0;
                        line.StartPoint = connectionPoints[j - 1];
                        line.EndPoint = connectionPoints[j];
                        // The canvas's vertical connector segments are fetched again for each
                        // segment that is tested.
                        lines = CanvasUtils.GetVerticalLinesExceptSelected(drawingCanvas, true);
                        isOverlap = IsOverlapping(line, lines);
                        if (isOverlap)
                        {
                            // Each round tries +uot and then -uot. Example with intOffset=4 and
                            // OffsetBetweenLines=5: +5, -5, +10, -10, +15, -15. If every try
                            // overlaps, line keeps the last shift tried, -15, and that shift is
                            // written back.
                            for (int i = 1; i < intOffset; i++)
                            {
                                uot += OffsetBetweenLines;
                                // The positive shift is tried only if both ends stay left of the
                                // canvas width. Otherwise the segment is restored and the search
                                // stops.
                                if (connectionPoints[j - 1].X + uot < drawingCanvas.Width && connectionPoints[j].X + uot < drawingCanvas.Width)
                                {
                                    line.StartPoint = new Point(connectionPoints[j - 1].X+uot, connectionPoints[j - 1].Y);
                                    line.EndPoint = new Point(connectionPoints[j].X+uot, connectionPoints[j].Y);
                            }
                                else
                                {
                                    line.StartPoint = connectionPoints[j - 1];
                                    line.EndPoint = connectionPoints[j];
                                    break;
                                }
                                isOverlap = IsOverlapping(line, lines);
                                if (!isOverlap)
                                {
                                    break;
                                }
                                else
                                {
                                    // The negative shift must keep both ends right of x=0.
                                    if (connectionPoints[j - 1].X - uot > 0 && connectionPoints[j].X - uot > 0)
                                    {
                                        line.StartPoint = new Point(connectionPoints[j - 1].X-uot, connectionPoints[j - 1].Y);
                                        line.EndPoint = new Point(connectionPoints[j].X-uot, connectionPoints[j].Y);
                                }
                                    else
                                {
                                        line.StartPoint = connectionPoints[j - 1];
                                        line.EndPoint = connectionPoints[j];
                                        break;
                                    }
                                    isOverlap = IsOverlapping(line, lines);
                                }
                                if (!isOverlap)
                                {
                                    break;
                                }

                            }
                            // The neighbours that share the old X move with the shifted segment so
                            // that the path stays right-angled. The shifted start X is applied to
                            // both.
                            if (j - 2 >= 0)
                            {
                                if (LibHelper.DoubleCompare(connectionPoints[j - 2].X, connectionPoints[j - 1].X, 2))
                                {
                                    connectionPoints[j - 2] = new Point(line.StartPoint.X, connectionPoints[j - 2].Y);
                                }
                            }
                            if (j + 1 < connectionPoints.Count)
                            {
                                if (LibHelper.DoubleCompare(connectionPoints[j + 1].X, connectionPoints[j].X, 2))
                                {
                                    connectionPoints[j + 1] = new Point(line.StartPoint.X, connectionPoints[j + 1].Y);
                            }
                        }
                    }
                }
                    else
                    {
                        // Horizontal segment. The same search runs along Y against horizontal
                        // connectors, bounded by the canvas height, with one more round than the
                        // vertical case.
                        double uot = 0;
                        line.StartPoint = connectionPoints[j - 1];
                        line.EndPoint = connectionPoints[j];
                        lines = CanvasUtils.GetHorizontalLinesExceptSelected(drawingCanvas, true);
                        isOverlap = IsOverlapping(line, lines);
                        if (isOverlap)
                        {
                            for (int i = 1; i <= intOffset; i++)
                            {
                                uot += OffsetBetweenLines;
                                if (connectionPoints[j - 1].Y + uot < drawingCanvas.Height && connectionPoints[j].Y + uot < drawingCanvas.Height)
                                {
                                    line.StartPoint = new Point(connectionPoints[j - 1].X, connectionPoints[j - 1].Y+uot);
                                    line.EndPoint = new Point(connectionPoints[j].X, connectionPoints[j].Y+uot);
                            }
                                else
                                {
                                    line.StartPoint = connectionPoints[j - 1];
                                    line.EndPoint = connectionPoints[j];
                                    break;
                                }
                                isOverlap = IsOverlapping(line, lines);
                                if (!isOverlap)
                                {
                                    break;
                                }
                                else
                                {
                                    if (connectionPoints[j - 1].Y - uot > 0 && connectionPoints[j].Y - uot > 0)
                                    {
                                        line.StartPoint = new Point(connectionPoints[j - 1].X, connectionPoints[j - 1].Y-uot);
                                        line.EndPoint = new Point(connectionPoints[j].X, connectionPoints[j].Y-uot);
                                }
                                    else
                                {
                                        line.StartPoint = connectionPoints[j - 1];
                                        line.EndPoint = connectionPoints[j];
                                        break;
                                    }
                                    isOverlap = IsOverlapping(line, lines);
                                }
                                if (!isOverlap)
                                {
                                    break;
                                }

                            }
                            // Neighbours that share the old Y follow the shifted segment, so the
                            // path stays right-angled.
                            if (j - 2 >= 0)
                            {
                                if (LibHelper.DoubleCompare(connectionPoints[j - 2].Y, connectionPoints[j - 1].Y, 2))
                                {
                                    connectionPoints[j - 2] = new Point(connectionPoints[j - 2].X, line.StartPoint.Y);
                                }
                            }
                            if (j + 1 < connectionPoints.Count)
                            {
                                if (LibHelper.DoubleCompare(connectionPoints[j + 1].Y, connectionPoints[j].Y, 2))
                                {
                                    connectionPoints[j + 1] = new Point(connectionPoints[j + 1].X, line.StartPoint.Y);
                            }
                        }
                    }
                }
                    // Written after the neighbour fix-up. This also applies when no overlap was
                    // found, in which case line still holds the unshifted segment.
                    connectionPoints[j - 1] = line.StartPoint;
                    // The segment's end is written back, so the next segment starts from the
                    // shifted point.
                    connectionPoints[j] = line.EndPoint;
                }               
            }
            // The returned list is also the field, so GetConnectionArgs receives the same object.
            return connectionPoints;
        }

        /// <summary>
        /// Keeps the points whose Y matches val according to LibHelper.DoubleCompare with precision
        /// argument 2. The result keeps the input order.
        /// </summary>
        private List<Point> GetPointsWithSameY(double val, List<Point> PointCollection)
        {
            List<Point> points = new List<Point>();
            points = (PointCollection.Where(point => LibHelper.DoubleCompare(point.Y, val, 2))).ToList();
            return points;
        }

        /// <summary>
        /// Applies the same filter to X. UpdateAdjacentPoints uses it to rebuild a node's column
        /// from the flat node list.
        /// </summary>
        private List<Point> GetPointsWithSameX(double val, List<Point> PointCollection)
        {
            List<Point> points = new List<Point>();
            points = (PointCollection.Where(point => LibHelper.DoubleCompare(point.X, val, 2))).ToList();
            return points;
        }
        /// <summary>
        /// Straight-line distance, used only to rank candidate steps. Example: (0,0) and (3,4) give
        /// 5.
        /// </summary>
        private double GetDistance(Point source, Point dest)
        {
            Vector start = new Vector(source.X, source.Y), end = new Vector(dest.X, dest.Y);
            Vector result = Vector.Subtract(start, end);
            return result.Length;
        }

        /// <summary>
        /// (0,0) means "no neighbour". Order left, bottom, right, top decides which candidate wins
        /// a distance tie in the greedy step.
        /// </summary>
        private List<Point> GetAdjacentPoints(IntersectionPoint point)
        {
            List<Point> points = new List<Point>();
            if (point.AdjacentLeftPoint != new Point(0, 0))
                points.Add(point.AdjacentLeftPoint);
            if (point.AdjacentBottomPoint != new Point(0, 0))
                points.Add(point.AdjacentBottomPoint);
            if (point.AdjacentRightPoint != new Point(0, 0))
                points.Add(point.AdjacentRightPoint);
            if (point.AdjacentTopPoint != new Point(0, 0))
                points.Add(point.AdjacentTopPoint);

            return points;
        }
        /// <summary>
        /// Tells which padded side of one box a node lies on. Example: a box with Left=100, Top=50,
        /// Width=40, Height=20 and offset=10 gives Top for (120,40), Right for (150,60), Bottom for
        /// (120,80) and Left for (90,60). A corner such as (90,40) gives None, because the range
        /// tests are strict.
        /// </summary>
        private RectSide findIntersectingEdge(Point intersectionPoint, Rect rectangle)
        {
            RectSide edge = RectSide.None;
            // Box bounds are rounded to whole units to match the rounded grid, and the side test
            // then uses a tolerance of 2 decimal places.
            int lx1 = (int)Math.Round((rectangle.Left), MidpointRounding.AwayFromZero);
            int ly1 = (int)Math.Round((rectangle.Top), MidpointRounding.AwayFromZero);
            int rectwidth = (int)Math.Round((rectangle.Width), MidpointRounding.AwayFromZero);
            int rectheight = (int)Math.Round((rectangle.Height), MidpointRounding.AwayFromZero);
            if (intersectionPoint.X > (lx1 - offset) && intersectionPoint.X < (lx1 + rectwidth + offset) && LibHelper.DoubleCompare(intersectionPoint.Y, (ly1 - offset), 2))
                edge = RectSide.Top;
            else if (LibHelper.DoubleCompare(intersectionPoint.X, (lx1 + rectwidth + offset), 2) && intersectionPoint.Y > (ly1 - offset) && intersectionPoint.Y < (ly1 + offset + rectheight))
                edge = RectSide.Right;
            else if (intersectionPoint.X > (lx1 - offset) && intersectionPoint.X < (lx1 + rectwidth + offset) && LibHelper.DoubleCompare(intersectionPoint.Y, (ly1 + rectheight + offset), 2))
                edge = RectSide.Bottom;
            else if (LibHelper.DoubleCompare(intersectionPoint.X, (lx1 - offset), 2) && intersectionPoint.Y > (ly1 - offset) && intersectionPoint.Y < (ly1 + offset + rectheight))
                edge = RectSide.Left;
            return edge;
        }

        /// <summary>
        /// Builds the obstacle outlines, each padded by offset on every side. Example: Left=100,
        /// Top=50, Width=40, Height=20 and offset=10 give the corners (90,40), (150,40), (150,80)
        /// and (90,80).
        /// </summary>
        private void GetRectLines()
        {
            // Four padded outline edges per box, clockwise from the top, used as obstacles when
            // lanes are clipped.
            rectLines = new LineGeometry[rects.Count() * 4];
            int lineCounter = 0;
            for (int i = 0; i < rects.Count(); i++)
            {
                rectLines[lineCounter++] = new LineGeometry(new Point(Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero)));
                rectLines[lineCounter++] = new LineGeometry(new Point(Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero)));
                rectLines[lineCounter++] = new LineGeometry(new Point(Math.Round(rects[i].Right + offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero)));
                rectLines[lineCounter++] = new LineGeometry(new Point(Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Bottom + offset, MidpointRounding.AwayFromZero)),
                    new Point(Math.Round(rects[i].Left - offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].Top - offset, MidpointRounding.AwayFromZero)));
            }
        }
        #endregion

        #region Public Methods   
        /// <summary>
        /// Public entry point. It rebuilds the grid only when the canvas reports a layout change,
        /// then routes Source to Destination. The result has duplicates and (0,0) points removed,
        /// and redundant points are removed afterwards. PathFindingFailed is raised when only the
        /// fallback route could be made.
        /// </summary>
        public ConnectionShapeArgs GetConnectionArgs(ConnectionShapeArgs connectionArgs)
        {
            Rect startRect = new Rect();
            Rect endRect = new Rect();
            IConnectable startConnection = null, endConnection = null;
            List<IShape> shapes = new List<IShape>();
            IEnumerable<ImageShape> pointResult;
            // Only ImageShape entries become boxes. Other shapes do not become obstacles or grid
            // nodes.
            pointResult = (drawingCanvas.ShapeVisualList).OfType<ImageShape>();

            // The four build steps depend on each other in this order. Clearing the flag
            // afterwards lets later calls reuse the grid until shapes move.
            if (drawingCanvas.isLayoutChanged)
            {
                // rects follows the order of the ImageShape entries within ShapeVisualList.
                rects = (from item in pointResult select item.Rectangle).ToList();
                GetRectLines();
                ConstructVisualTree();
                GetIntersectionPoints();
                UpdateAdjacentPoints();
                // Cleared only after all four steps succeed. If one throws, the flag stays set and
                // the next call rebuilds again.
                drawingCanvas.isLayoutChanged = false;
            }
            // Source and Destination index ShapeVisualList. A shape that is not a rectangle leaves
            // an empty Rect, which IndexOf will not find, and GetConnectionPoints then returns
            // null.
            IRectangleShape obj = drawingCanvas.ShapeVisualList[connectionArgs.Source] as IRectangleShape;
            if (obj != null)
            {
                startRect = obj.Rectangle;
                startConnection = obj as IConnectable;
            }
            obj = drawingCanvas.ShapeVisualList[connectionArgs.Destination] as IRectangleShape;
            if (obj != null)
            {
                endRect = obj.Rectangle;
                endConnection = obj as IConnectable;
            }
            // A null result, which happens when a box is not in the snapshot, becomes an empty
            // route.
            connectionPoints = GetConnectionPoints(startRect, endRect) ?? new List<Point>();
            // Both corners are set to None before the connectables are asked for their connection
            // points.
            connectionArgs.SourceCorner = ConnectionCorner.None;
            connectionArgs.DestinationCorner = ConnectionCorner.None;
            // Points is bound here and replaced by the cleaned list after the Distinct and
            // remove-(0,0) steps below.
            connectionArgs.Points = connectionPoints;
            Point? startConnectionPoint = null;
            if (startConnection != null)
                startConnectionPoint = startConnection.GetConnectionPoint(connectionArgs.SourceCorner);
            Point? destConnectionPoint = null;
            if (endConnection != null)
                destConnectionPoint = endConnection.GetConnectionPoint(connectionArgs.DestinationCorner);
            // Distinct builds a new list. The value assigned to Points above is replaced only by
            // the final assignment below.
            connectionPoints = connectionPoints.Distinct().ToList();
            // After Distinct at most one (0,0) remains, so a single Remove clears it.
            if (connectionPoints.Contains(new Point(0, 0)))
                connectionPoints.Remove(new Point(0, 0));
            if (!isPathFound && PathFindingFailed != null)
            {
                AutoConnectPathFailEventArgs pathEventArgs = new AutoConnectPathFailEventArgs(connectionArgs.ShapeID, connectionArgs.Source, connectionArgs.Destination);
                PathFindingFailed(pathEventArgs);
            }
             // RemoveRedundancy edits this list in place and returns it.
             connectionArgs.Points = RemoveRedundancy(connectionPoints);
            
            return connectionArgs;
        }

        /// <summary>
        /// Links every grid node to its nearest node in each direction. A node on a padded box edge
        /// gets no link that would lead into that box. For example, a node on the Right edge gets
        /// no left neighbour. A node inside more than one padded box keeps no links at all.
        /// </summary>
        private void UpdateAdjacentPoints()
        {
            Rect newRect = new Rect();
            int rectIndex = -1;
            RectSide side = RectSide.None;
            int counter = 0;
            IList<IntersectionPoint> orderPoints = new List<IntersectionPoint>();
            IList<Point> pointsWithSameX = new List<Point>();

            // The first pass links only lane nodes. Box centres are added after it and never
            // appear in intersectionPoints, so no lane node links to a centre, and the walk
            // reaches a target through the target's side nodes.
            foreach (KeyValuePair<double, List<IntersectionPoint>> pair in intersectionPoints1)
            {
                orderPoints = pair.Value;
                for (int i = 0; i < orderPoints.Count; i++)
                {
                    IntersectionPoint currentPoint = orderPoints[i];
                    side = RectSide.None;
                    counter = 0;
                    rectIndex = -1;
                    // Counts the padded boxes that contain the node. Rect.Contains includes the
                    // border, so a node on a padded edge counts for that box.
                    for (int j = 0; j < rects.Count(); j++)
                    {
                        // Builds the padded box. Example: Left=100, Top=50, Width=40, Height=20
                        // and offset=10 give the rectangle spanning x=90..150 and y=40..80.
                        newRect = new Rect(Math.Round(rects[j].Left - offset, MidpointRounding.AwayFromZero), Math.Round(rects[j].Top - offset, MidpointRounding.AwayFromZero), Math.Round(rects[j].Size.Width + 2 * offset, MidpointRounding.AwayFromZero), Math.Round(rects[j].Size.Height + 2 * offset, MidpointRounding.AwayFromZero));
                        if (newRect.Contains(orderPoints[i].Point))
                        {
                            rectIndex = j;
                            counter++;
                        }
                    }
                    // Points covered by two or more padded boxes are left unlinked, so the path
                    // search treats them as dead ends.
                    if (counter <= 1)
                    {
                        if (rectIndex != -1 && rectIndex < rects.Count())
                        {
                            // The side is found for the single containing box. A node outside
                            // every padded box keeps None and may link in every direction.
                            side = findIntersectingEdge(orderPoints[i].Point, rects[rectIndex]);
                            
                            currentPoint.IntersectingEdge = side;
                        }
                        // Row order gives the left and right neighbours. Column order is rebuilt
                        // from intersectionPoints, because columns are not stored.
                        if (i != 0 && side != RectSide.Right)
                        {
                            // Example: (150,60) lies on the Right side of the example box, so it
                            // links to its right neighbour but not to its left one.
                            currentPoint.AdjacentLeftPoint = orderPoints[i - 1].Point;
                        }
                        if (i != orderPoints.Count - 1 && side != RectSide.Left)
                        {
                            currentPoint.AdjacentRightPoint = orderPoints[i + 1].Point;
                        }
                        // Columns are rebuilt by scanning every node, which costs one pass over
                        // intersectionPoints per node.
                        pointsWithSameX = GetPointsWithSameX(orderPoints[i].Point.X, intersectionPoints);
                        pointsWithSameX = (pointsWithSameX.OrderBy(p => p.Y)).ToList();
                        // Exact Point equality works because both lists hold the same rounded
                        // values.
                        int index = pointsWithSameX.IndexOf(orderPoints[i].Point);
                        // A node on the Bottom side gets no upward link, and a node on the Top
                        // side gets no downward link.
                        if (side != RectSide.Bottom && index != 0)
                            currentPoint.AdjacentTopPoint = pointsWithSameX[index - 1];
                        if (side != RectSide.Top && index != pointsWithSameX.Count - 1)
                            currentPoint.AdjacentBottomPoint = pointsWithSameX[index + 1];

                    }
                    // IntersectionPoint is written back by index. If it is a value type, editing
                    // currentPoint alone would not change the stored row.
                    orderPoints[i] = currentPoint;
                }


            }
            // Adds a node at each box centre and links it only to the grid points directly on its
            // padded sides. A missing side point becomes (0,0), so the path cannot leave through
            // that side. These centre nodes are where GetConnectionPoints starts and ends.
            List<IntersectionPoint> rowPoints;
            // Each box adds its centre to the row at its rounded centre Y, creating the row if
            // needed. The centre is appended without re-sorting, which the lookups tolerate
            // because they filter rows by X.
            for (int i = 0; i < rects.Count(); i++)
            {
                if (!intersectionPoints1.ContainsKey(Math.Round(rects[i].Y + rects[i].Height / 2, MidpointRounding.AwayFromZero)))
                    rowPoints = new List<IntersectionPoint>();
                else
                {
                    rowPoints = (intersectionPoints1[Math.Round(rects[i].Y + rects[i].Height / 2, MidpointRounding.AwayFromZero)]);
                    intersectionPoints1.Remove(Math.Round(rects[i].Y + rects[i].Height / 2, MidpointRounding.AwayFromZero));
                }
                IntersectionPoint objIntersection = new IntersectionPoint();
                objIntersection.Point = new Point(Math.Round(rects[i].TopLeft.X + rects[i].Width / 2, MidpointRounding.AwayFromZero), Math.Round(rects[i].Y + rects[i].Height / 2, MidpointRounding.AwayFromZero));
                // Example with the box above: centre (120,60), bottom (120,80), top (120,40), left
                // (90,60) and right (150,60). Each side point is kept only if a lane crossing
                // exists at that spot.
                objIntersection.AdjacentBottomPoint = new Point(Math.Round(rects[i].TopLeft.X + rects[i].Width / 2, MidpointRounding.AwayFromZero), Math.Round(rects[i].BottomLeft.Y + offset, MidpointRounding.AwayFromZero));
                if (!intersectionPoints.Contains(objIntersection.AdjacentBottomPoint))
                    objIntersection.AdjacentBottomPoint = new Point(0, 0);
                objIntersection.AdjacentTopPoint = new Point(Math.Round(rects[i].TopLeft.X + rects[i].Width / 2, MidpointRounding.AwayFromZero), Math.Round(rects[i].TopLeft.Y - offset, MidpointRounding.AwayFromZero));
                if (!intersectionPoints.Contains(objIntersection.AdjacentTopPoint))
                    objIntersection.AdjacentTopPoint = new Point(0, 0);
                objIntersection.AdjacentLeftPoint = new Point(Math.Round(rects[i].TopLeft.X - offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].TopLeft.Y + rects[i].Height / 2, MidpointRounding.AwayFromZero));
                if (!intersectionPoints.Contains(objIntersection.AdjacentLeftPoint))
                    objIntersection.AdjacentLeftPoint = new Point(0, 0);
                objIntersection.AdjacentRightPoint = new Point(Math.Round(rects[i].TopRight.X + offset, MidpointRounding.AwayFromZero), Math.Round(rects[i].TopRight.Y + rects[i].Height / 2, MidpointRounding.AwayFromZero));
                if (!intersectionPoints.Contains(objIntersection.AdjacentRightPoint))
                    objIntersection.AdjacentRightPoint = new Point(0, 0);
                // Centre is the edge value that marks these nodes as box centres rather than lane
                // crossings.
                objIntersection.IntersectingEdge = RectSide.Center;
                rowPoints.Add(objIntersection);
                intersectionPoints1.Add(Math.Round(rects[i].Y + rects[i].Height / 2, MidpointRounding.AwayFromZero), rowPoints);
            }
        }

        /// <summary>
        /// Counts a line as overlapping when it touches any existing connector drawn with a 10-unit
        /// pen. Near-parallel lines within about 5 units therefore count as overlaps, as well as
        /// direct crossings.
        /// </summary>
        private bool IsOverlapping(LineGeometry line1, IList<LineGeometry>lines)
        {
            IntersectionDetail inters;

            foreach (LineGeometry line2 in lines)
            {
                // The existing connector is widened by a 10-unit pen and tested against the
                // candidate geometry. Empty means no contact, and NotCalculated is treated the
                // same way.
                inters = line2.StrokeContainsWithDetail(new System.Windows.Media.Pen(Brushes.Blue, 10.0), line1);
                if (inters != IntersectionDetail.Empty && inters != IntersectionDetail.NotCalculated)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Straightens slanted interior segments of every connector attached to the shape. Points
        /// is an array, so RemoveSlantSegment edits each connector's points in place.
        /// </summary>
        public void RemoveSlant(IConnectable connectable)
        {
            try
            {
                // GetConnectionShapeList supplies the connectors attached to this shape.
                IList<ConnectionShape> con = connectable.GetConnectionShapeList;

                for (int i = con.Count - 1; i > -1; i--)
                {
                    ConnectionShape connection = con[i];
                    RemoveSlantSegment(connection.Points);
                }
            }
            catch (Exception ex)
            { throw ex; }
        }

        private void RemoveSlantSegment(IList<Point> points)
        {
            bool hasSlant = false;
            try
            {
                // The first and last two points are left alone: counter runs from Count-2 down to
                // 2. This keeps the points attached to the boxes where they are.
                if (points.Count > 3)
                    for (int counter = points.Count - 2; counter > 1; counter--)
                    {
                        //check for slant 
                        if (!IsVertical(points[counter], points[counter - 1]) && !IsHorizontal(points[counter], points[counter - 1]))
                        {
                            hasSlant = true;
                            if (hasSlant)
                            {
                                Vector start1, end1, start2, end2;
                                Vector? intersect;
                                // The segments before and after the slant are extended, and
                                // their crossing replaces the slanted point.
                                ExtendLine(points, counter, out start1, out end1);
                                // counter + 2 selects the segment (counter, counter + 1), the one
                                // after the slanted segment. The call above selected the segment
                                // before it.
                                ExtendLine(points, counter + 2, out start2, out end2);
                                // Intersects accepts only a crossing that lies inside both
                                // segments. When there is none, the slanted point stays as it is.
                                Intersects(start1, end1, start2, end2, out intersect);
                                if (intersect != null) // If there is an intersection
                                    points[counter] = (Point)intersect.Value;
                            }
                        }
                    }
            }
            catch (Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Extends segment (counter-2, counter-1) by 1000 units at both ends along its axis, so an
        /// intersection beyond its ends can still be found. A slanted segment is returned as it is.
        /// </summary>
        private void ExtendLine(IList<Point> points, int counter, out Vector start, out Vector end)
        {
            if (IsVertical(points[counter - 1], points[counter - 2]))
            {
                if (points[counter - 1].Y < points[counter - 2].Y)
                {
                    start = new Vector(points[counter - 1].X, points[counter - 1].Y - 1000);
                    end = new Vector(points[counter - 2].X, points[counter - 2].Y + 1000);
                }
                else
                {
                    start = new Vector(points[counter - 1].X, points[counter - 1].Y + 1000);
                    end = new Vector(points[counter - 2].X, points[counter - 2].Y - 1000);
                }
            }
            else if (IsHorizontal(points[counter - 1], points[counter - 2]))
            {
                if (points[counter - 1].X < points[counter - 2].X)
                {
                    start = new Vector(points[counter - 1].X - 1000, points[counter - 1].Y);
                    end = new Vector(points[counter - 2].X + 1000, points[counter - 2].Y);
                }
                else
                {
                    start = new Vector(points[counter - 1].X + 1000, points[counter - 1].Y);
                    end = new Vector(points[counter - 2].X - 1000, points[counter - 2].Y);
                }
            }
            else
            {
                start = new Vector(points[counter - 1].X, points[counter - 1].Y);
                end = new Vector(points[counter - 2].X, points[counter - 2].Y);
            }
        }

        /// <summary>
        /// Walks back from the end and merges runs of collinear points into a single segment, so no
        /// bend point remains between two points on the same line.
        /// </summary>
        private IList<Point> RemoveRedundancy(IList<Point> points)
        {
            try
            {
                bool isVertical;
                // Example: (0,0), (10,0), (20,0), (20,10). At i=3 the last pair differs in Y and
                // no X run exists. At i=2, (20,0) and (10,0) share a Y and so does (0,0), so
                // (10,0) is overwritten and the list becomes (0,0), (20,0), (20,10).
                for (int i = points.Count - 1; i > 0; i--)
                {
                    // IsVertical compares Y, so true here means the last pair lies on one row, and
                    // that row run is collapsed.
                    isVertical = IsVertical(points[i], points[i - 1]);
                    if (isVertical)
                        points = RemoveVerticalRedundancy(points, ref i);
                    else
                        points = RemoveHorizontalRedundancy(points, ref i);
                }
            }
            catch (Exception ex)
            { throw (ex); }
            return points;
        }

        /// <summary>
        /// Returns true when the two Y values are exactly equal. Exact double comparison means
        /// values that differ only by rounding are not matched.
        /// </summary>
        private bool IsVertical(System.Windows.Point pointLast, System.Windows.Point point2ndLast)
        {
            if (pointLast.Y == point2ndLast.Y)
                return true;

            return false;
        }

        private bool IsHorizontal(System.Windows.Point point, System.Windows.Point pointNext)
        {
            if (point.X == pointNext.X)
                return true;

            return false;
        }

        /// <summary>
        /// While points i and i-2 share an X, the middle point is redundant. It is overwritten by
        /// point i, and point i is removed. index shrinks with the list so that the caller's loop
        /// stays in range.
        /// </summary>
        private IList<Point> RemoveHorizontalRedundancy(IList<Point> points, ref int index)
        {
            for (int i = index; i > 1; i--)
            {
                Point point = points[i];
                if (point.X != points[i - 2].X)
                    break;
                points[i - 1] = points[i];
                points.RemoveAt(i);
                index--;
            }
            return points;
        }

        /// <summary>
        /// Row version of RemoveHorizontalRedundancy. While points i and i-2 share a Y, the middle
        /// point is dropped and index shrinks with the list.
        /// </summary>
        private IList<Point> RemoveVerticalRedundancy(IList<Point> points, ref int index)
        {
            for (int i = index; i > 1; i--)
            {
                Point point = points[i];
                if (point.Y != points[i - 2].Y)
                    break;
                points[i - 1] = points[i];
                points.RemoveAt(i);
                index--;
            }
            return points;
        }

        /// <summary>
        /// Spreads out connectors that share a side of the same box so that their end segments do
        /// not lie on top of each other. Sides are handled in the order bottom, top, right, left,
        /// and each side is split by which way the connector heads.
        /// </summary>
        public void Reorganize(IConnectable[] arConnectables)
        {
            try
            {
                // Each connectable is handled on its own, and the side lists are refilled for it.
                for (int conCounter = 0; conCounter < arConnectables.Length; conCounter++)
                {
                    IList<ConnectionShape> conList = arConnectables[conCounter].GetConnectionShapeList;
                    // A box with fewer than two connectors has nothing to spread out. The cast to
                    // ImageShape assumes every connectable is one.
                    if (conList.Count > 1)
                    {
                        Rect rect = ((arConnectables[conCounter] as ImageShape).Bounds);

                        // This fills the eight side lists. It also removes each sorted connector
                        // from conList, which is the list GetConnectionShapeList returned.
                        SplitConBasedOnRectSide(conList, rect);

                        if (botConListIn.Count > 0 || botConListOut.Count > 0)
                        {
                            // Each pair passed on shares where the far end lies: [0] and [2] have
                            // it to the right of the attachment, and [1] and [3] to the left. Each
                            // Process call therefore spreads only connectors that leave the side
                            // in the same direction. Distance values are signed, so an ascending
                            // sort starts from the most negative value.
                            IList<ConSortable>[] botListRi_Le = SplitRightnLeftConns(botConListIn, botConListOut);
                            if (botListRi_Le[0].Count > 0 || botListRi_Le[2].Count > 0)
                                ProcessBottomRightCon(botListRi_Le[0], botListRi_Le[2]);
                            if (botListRi_Le[1].Count > 0 || botListRi_Le[3].Count > 0)
                                ProcessBottomLeftCon(botListRi_Le[1], botListRi_Le[3]);
                        }

                        if (topConListIn.Count > 0 || topConListOut.Count > 0)
                        {
                            // The top side uses the same pairing as the bottom side.
                            IList<ConSortable>[] topListRi_Le = SplitRightnLeftConns(topConListIn, topConListOut);
                            if (topListRi_Le[0].Count > 0 || topListRi_Le[2].Count > 0)
                                ProcessTopRightCon(topListRi_Le[0], topListRi_Le[2]);
                            if (topListRi_Le[1].Count > 0 || topListRi_Le[3].Count > 0)
                                ProcessTopLeftCon(topListRi_Le[1], topListRi_Le[3]);

                        }
                        if (rightConListIn.Count > 0 || rightConListOut.Count > 0)
                        {
                            // For vertical sides the pairs share the far end's vertical position:
                            // [0] and [2] lie above the attachment, and [1] and [3] below it.
                            IList<ConSortable>[] rightListUp_Down = SplitUpnDownConns(rightConListIn, rightConListOut);
                            if (rightListUp_Down[0].Count > 0 || rightListUp_Down[2].Count > 0)
                                ProcessRightUpwardCon(rightListUp_Down[0], rightListUp_Down[2]);
                            if (rightListUp_Down[1].Count > 0 || rightListUp_Down[3].Count > 0)
                                ProcessRightDownwardCon(rightListUp_Down[1], rightListUp_Down[3]);
                        }

                        if (leftConListIn.Count > 0 || leftConListOut.Count > 0)
                        {
                            IList<ConSortable>[] leftListUp_Down = SplitUpnDownConns(leftConListIn, leftConListOut);
                            if (leftListUp_Down[0].Count > 0 || leftListUp_Down[2].Count > 0)
                                ProcessLeftUpwardCon(leftListUp_Down[0], leftListUp_Down[2]);
                            if (leftListUp_Down[1].Count > 0 || leftListUp_Down[3].Count > 0)
                                ProcessLeftDownwardCon(leftListUp_Down[1], leftListUp_Down[3]);

                        }
                    }
                }
            }
            catch (Exception ex)
            { throw ex; }
            finally
            {
                //Reset con global lists after every call to avoid duplication
                botConListIn.Clear();
                topConListIn.Clear();
                rightConListIn.Clear();
                leftConListIn.Clear();

                botConListOut.Clear();
                topConListOut.Clear();
                rightConListOut.Clear();
                leftConListOut.Clear();
            }
        }

        /// <summary>
        /// Reassigns attachment coordinates. The connector ranked a-th by run length gets the
        /// attachment coordinate of the connector ranked a-th by position. Example: runs 10 and 40
        /// with attachments at y=5 and y=15 give the shorter run y=5 and the longer y=15, so the
        /// two runs do not cross. The other Process methods differ only in the axis and in which
        /// sort is reversed.
        /// </summary>
        private void ProcessLeftDownwardCon(IList<ConSortable> conLeftDownIn, IList<ConSortable> conLeftDownOut)
        {
            // Union drops duplicates, which matters if the same connector shows up in both the In
            // and Out lists. It is lazy and evaluates again for each OrderBy, but it yields the
            // same objects, so the tempValue edits remain.
            var result = conLeftDownIn.Union(conLeftDownOut);
            foreach (var con in result)
            {
                // tempValue starts as the connector's own attachment coordinate: its end for
                // inward connectors and its start for outward ones.
                if (con.isInward)
                    con.tempValue = con.Connection.Points[con.Connection.Points.Length - 1].Y;
                else
                    con.tempValue = con.Connection.Points[0].Y;
            }
            var srTemp = result.OrderBy(c => c.tempValue).ToList();
            var srDist = result.OrderBy(c => c.Distance).ToList();

            // srTemp is read before srDist is written, but both lists hold the same objects. A
            // tempValue changed earlier in this loop therefore does not affect reading, because
            // the coordinate comes from Points, not from tempValue.
            for (int a = 0; a < srDist.Count; a++)
            {
                if (srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[srTemp[a].Connection.Points.Length - 1].Y;
                }
                else if (!srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[0].Y;
                }
            }
            // SwapYSegment then moves each connector's attachment run to its newly assigned Y.
            SwapYSegment(srDist);
        }

        /// <summary>
        /// Same reassignment as ProcessLeftDownwardCon, but run lengths are ranked from largest to
        /// smallest against positions ranked from lowest Y upward.
        /// </summary>
        private void ProcessLeftUpwardCon(IList<ConSortable> conLeftUpIn, IList<ConSortable> conLeftUpOut)
        {
            var result = conLeftUpIn.Union(conLeftUpOut);
            foreach (var con in result)
            {
                if (con.isInward)
                    con.tempValue = con.Connection.Points[con.Connection.Points.Length - 1].Y;
                else
                    con.tempValue = con.Connection.Points[0].Y;
            }
            var srTemp = result.OrderBy(c => c.tempValue).ToList();
            var srDist = result.OrderByDescending(c => c.Distance).ToList();

            for (int a = 0; a < srDist.Count; a++)
            {
                if (srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[srTemp[a].Connection.Points.Length - 1].Y;
                }
                else if (!srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[0].Y;
                }
            }
            SwapYSegment(srDist);
        }
        /// <summary>
        /// Positions are ranked from highest Y downward, and run lengths from smallest to largest.
        /// </summary>
        private void ProcessRightDownwardCon(IList<ConSortable> conRightDownwardIn, IList<ConSortable> conRightDownwardOut)
        {
            var result = conRightDownwardIn.Union(conRightDownwardOut);
            foreach (var con in result)
            {
                if (con.isInward)
                    con.tempValue = con.Connection.Points[con.Connection.Points.Length - 1].Y;
                else
                    con.tempValue = con.Connection.Points[0].Y;
            }
            var srTemp = result.OrderByDescending(c => c.tempValue).ToList();
            var srDist = result.OrderBy(c => c.Distance).ToList();

            for (int a = 0; a < srDist.Count; a++)
            {
                if (srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[srTemp[a].Connection.Points.Length - 1].Y;
                }
                else if (!srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[0].Y;
                }
            }
            SwapYSegment(srDist);
        }

        /// <summary>
        /// Positions are ranked from lowest Y upward, and run lengths from smallest to largest.
        /// </summary>
        private void ProcessRightUpwardCon(IList<ConSortable> conSortRightUpwardIn, IList<ConSortable> conSortRightUpwardOut)
        {
            var result = conSortRightUpwardIn.Union(conSortRightUpwardOut);
            foreach (var con in result)
            {
                if (con.isInward)
                    con.tempValue = con.Connection.Points[con.Connection.Points.Length - 1].Y;
                else
                    con.tempValue = con.Connection.Points[0].Y;
            }
            var srTemp = result.OrderBy(c => c.tempValue).ToList();
            var srDist = result.OrderBy(c => c.Distance).ToList();

            for (int a = 0; a < srDist.Count; a++)
            {
                if (srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[srTemp[a].Connection.Points.Length - 1].Y;
                }
                else if (!srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[0].Y;
                }
            }
            SwapYSegment(srDist);
        }
        /// <summary>
        /// Works on X because the attachment lies on the top side. Positions are ranked by
        /// ascending X, and run lengths from largest to smallest.
        /// </summary>
        private void ProcessTopLeftCon(IList<ConSortable> consTopLeftIn, IList<ConSortable> consTopLeftOut)
        {
            var result = consTopLeftIn.Union(consTopLeftOut);
            foreach (var con in result)
            {
                if (con.isInward)
                    con.tempValue = con.Connection.Points[con.Connection.Points.Length - 1].X;
                else
                    con.tempValue = con.Connection.Points[0].X;
            }


            var srTemp = result.OrderBy(c => c.tempValue).ToList();
            var srDist = result.OrderByDescending(c => c.Distance).ToList();


            for (int a = 0; a < srDist.Count; a++)
            {
                if (srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[srTemp[a].Connection.Points.Length - 1].X;
                }
                else if (!srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[0].X;
                }
            }
            SwapXSegment(srDist);
        }

        /// <summary>
        /// Positions are ranked by descending X, and run lengths from largest to smallest.
        /// </summary>
        private void ProcessTopRightCon(IList<ConSortable> consTopRightIn, IList<ConSortable> consTopRightOut)
        {
            var result = consTopRightIn.Union(consTopRightOut);
            foreach (var con in result)
            {
                if (con.isInward)
                    con.tempValue = con.Connection.Points[con.Connection.Points.Length - 1].X;
                else
                    con.tempValue = con.Connection.Points[0].X;
            }
            var srTemp = result.OrderByDescending(c => c.tempValue).ToList();
            var srDist = result.OrderByDescending(c => c.Distance).ToList();

            for (int a = 0; a < srDist.Count; a++)
            {
                if (srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[srTemp[a].Connection.Points.Length - 1].X;
                }
                else if (!srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[0].X;
                }
            }
            SwapXSegment(srDist);
        }

        private void SplitConBasedOnRectSide(IList<ConnectionShape> conShapeList, Rect rect)
        {
            //Reset
            leftConListIn.Clear();
            leftConListOut.Clear();
            rightConListIn.Clear();
            rightConListOut.Clear();
            topConListIn.Clear();
            topConListOut.Clear();
            botConListIn.Clear();
            botConListOut.Clear();

            // Walks backward so that RemoveAt does not shift entries not yet visited. In means the
            // last segment crosses the side, and Out means the first segment does. Tests run
            // bottom, top, right, then left, so a connector crossing two sides is counted only
            // once. A connector with fewer than two points makes the index lookups throw.
            for (int conCounter = conShapeList.Count - 1; conCounter > -1; conCounter--)
            {
                // The tests use the unpadded Bounds edges. Example: a connector ending at (120,70)
                // on a box spanning x=100..140 and y=50..70, whose last segment comes up from
                // (120,150), touches the bottom edge y=70 at an endpoint. Intersects counts that
                // touch, so the connector goes to botConListIn.
                ConnectionShape connection = conShapeList[conCounter];
                Vector? intersect;

                //If(Condition)==true -> it's going INTO the rect frmdst
                //else if>>>>>>>>>>>>> it's going OUT of the rect from src;
                //else NoIntersection found
                Intersects((Vector)connection.Points[connection.Points.Length - 1], (Vector)connection.Points[connection.Points.Length - 2], (Vector)rect.BottomLeft, (Vector)rect.BottomRight, out intersect);
                if (intersect != null)
                {
                    botConListIn.Add(conShapeList[conCounter]);
                    conShapeList.RemoveAt(conCounter);
                }
                else
                {
                    // Checked only when the last segment misses the bottom edge, so a connector
                    // whose two ends both touch the bottom is filed as In.
                    Intersects((Vector)connection.Points[0], (Vector)connection.Points[1], (Vector)rect.BottomLeft, (Vector)rect.BottomRight, out intersect);
                    if (intersect != null)
                    {
                        botConListOut.Add(conShapeList[conCounter]);
                        conShapeList.RemoveAt(conCounter);
                    }
                    else
                    {
                        Intersects((Vector)connection.Points[connection.Points.Length - 1], (Vector)connection.Points[connection.Points.Length - 2], (Vector)rect.TopLeft, (Vector)rect.TopRight, out intersect);
                        if (intersect != null)
                        {
                            topConListIn.Add(conShapeList[conCounter]);
                            conShapeList.RemoveAt(conCounter);
                        }
                        else
                        {
                            Intersects((Vector)connection.Points[0], (Vector)connection.Points[1], (Vector)rect.TopLeft, (Vector)rect.TopRight, out intersect);
                            if (intersect != null)
                            {
                                topConListOut.Add(conShapeList[conCounter]);
                                conShapeList.RemoveAt(conCounter);
                            }
                            else
                            {
                                Intersects((Vector)connection.Points[connection.Points.Length - 1], (Vector)connection.Points[connection.Points.Length - 2], (Vector)rect.TopRight, (Vector)rect.BottomRight, out intersect);
                                if (intersect != null)
                                {
                                    rightConListIn.Add(conShapeList[conCounter]);
                                    conShapeList.RemoveAt(conCounter);
                                }
                                else
                                {
                                    Intersects((Vector)connection.Points[0], (Vector)connection.Points[1], (Vector)rect.TopRight, (Vector)rect.BottomRight, out intersect);
                                    if (intersect != null)
                                    {
                                        rightConListOut.Add(conShapeList[conCounter]);
                                        conShapeList.RemoveAt(conCounter);
                                    }
                                    else
                                    {
                                        Intersects((Vector)connection.Points[connection.Points.Length - 1], (Vector)connection.Points[connection.Points.Length - 2], (Vector)rect.TopLeft, (Vector)rect.BottomLeft, out intersect);
                                        if (intersect != null)
                                        {
                                            leftConListIn.Add(conShapeList[conCounter]);
                                            conShapeList.RemoveAt(conCounter);
                                        }
                                        else
                                        {
                                            Intersects((Vector)connection.Points[0], (Vector)connection.Points[1], (Vector)rect.TopLeft, (Vector)rect.BottomLeft, out intersect);
                                            if (intersect != null)
                                            {
                                                leftConListOut.Add(conShapeList[conCounter]);
                                                conShapeList.RemoveAt(conCounter);
                                            }

                                        }
                                    }
                                }
                            }

                        }
                    }
                }

            }
        }
        #endregion
        #region Utilities

        /// <summary>
        /// Segment test in parametric form: a point a1 + t*b lies on both segments only when t and
        /// u are each in [0, 1], so touching an endpoint still counts as a hit. Parallel or
        /// collinear segments return false with a null intersection, even when they overlap.
        /// </summary>
        static bool Intersects(Vector a1, Vector a2, Vector b1, Vector b2, out Vector? intersection)
        {
            intersection = null;

            Vector b = a2 - a1;
            Vector d = b2 - b1;
            // This is the 2D cross product of the two direction vectors. It is zero exactly when
            // they are parallel, and it is the shared denominator for t and u below.
            double bDotDPerp = b.X * d.Y - b.Y * d.X;

            // if b dot d == 0, it means the lines are parallel so have infinite intersection points
            if (bDotDPerp == 0)
                return false;

            Vector c = b1 - a1;
            // Example: a1=(0,0), a2=(10,0), b1=(5,-5), b2=(5,5) gives b=(10,0), d=(0,10),
            // cross=100, c=(5,-5), t=(5*10-(-5)*0)/100=0.5, so the hit is (5,0).
            double t = (c.X * d.Y - c.Y * d.X) / bDotDPerp;
            if (t < 0 || t > 1)
                return false;

            // u is the matching position along the second segment. Both t and u must lie in [0, 1]
            // for the hit to count.
            double u = (c.X * b.Y - c.Y * b.X) / bDotDPerp;
            if (u < 0 || u > 1)
                return false;

            intersection = a1 + t * b;

            return true;
        }

        /// <summary>
        /// Sorts a horizontal side's connectors by the direction of their far end. Output order:
        /// [0] in from the right, [1] in from the left, [2] out to the left, [3] out to the right.
        /// </summary>
        IList<ConSortable>[] SplitRightnLeftConns(IList<ConnectionShape> consListIn, IList<ConnectionShape> consListOut)
        {
            IList<ConSortable>[] conLists = new List<ConSortable>[4];
            IList<ConSortable> conRightIn = new List<ConSortable>();
            IList<ConSortable> conLeftIn = new List<ConSortable>();
            IList<ConSortable> conRightOut = new List<ConSortable>();
            IList<ConSortable> conLeftOut = new List<ConSortable>();
            for (var i = 0; i < consListIn.Count; i++)
            {
                ConnectionShape connection = consListIn[i];
                // distance is the signed length of the connector's final vertical run, taken from
                // getYDiffIn.
                double distance = getYDiffIn(connection);
                // Connectors whose first and last X are equal go into no list, so they are never
                // moved.
                if (connection.Points[0].X < connection.Points[connection.Points.Length - 1].X)
                {
                    conLeftIn.Add(new ConSortable(connection, distance, true));
                }
                else if (connection.Points[0].X > connection.Points[connection.Points.Length - 1].X)
                {
                    conRightIn.Add(new ConSortable(connection, distance, true));
                }
            }
            for (var i = 0; i < consListOut.Count; i++)
            {
                ConnectionShape connection = consListOut[i];
                double distance = getYDiffOut(connection);
                // For Out connectors, a far end to the left of the start goes to conRightOut, and
                // a far end to the right goes to conLeftOut.
                if (connection.Points[0].X > connection.Points[connection.Points.Length - 1].X)
                {
                    conRightOut.Add(new ConSortable(connection, distance, false));
                }
                else if (connection.Points[0].X < connection.Points[connection.Points.Length - 1].X)
                {
                    conLeftOut.Add(new ConSortable(connection, distance, false));
                }
            }
            conLists[0] = conRightIn;
            conLists[1] = conLeftIn;
            conLists[2] = conLeftOut;
            conLists[3] = conRightOut;

            return conLists;
        }

        /// <summary>
        /// Output order: [0] in from above, [1] in from below, [2] out upward, [3] out downward.
        /// Equal Y values are skipped.
        /// </summary>
        IList<ConSortable>[] SplitUpnDownConns(IList<ConnectionShape> consListIn, IList<ConnectionShape> consListOut)
        {
            IList<ConSortable>[] conLists = new List<ConSortable>[4];
            IList<ConSortable> conUpIn = new List<ConSortable>();
            IList<ConSortable> conDownIn = new List<ConSortable>();
            IList<ConSortable> conDownOut = new List<ConSortable>();
            IList<ConSortable> conUpOut = new List<ConSortable>();
            for (var i = 0; i < consListIn.Count; i++)
            {
                ConnectionShape connection = consListIn[i];
                double distance = getXDiffIn(connection);
                if (connection.Points[0].Y < connection.Points[connection.Points.Length - 1].Y)
                {
                    conUpIn.Add(new ConSortable(connection, distance, true));
                }
                else if (connection.Points[0].Y > connection.Points[connection.Points.Length - 1].Y)
                {
                    conDownIn.Add(new ConSortable(connection, distance, true));
                }
            }
            for (var i = 0; i < consListOut.Count; i++)
            {


                ConnectionShape connection = consListOut[i];
                double distance = getXDiffOut(connection);
                if (connection.Points[0].Y > connection.Points[connection.Points.Length - 1].Y)
                {
                    conUpOut.Add(new ConSortable(connection, distance, false));
                }
                else if (connection.Points[0].Y < connection.Points[connection.Points.Length - 1].Y)
                {
                    conDownOut.Add(new ConSortable(connection, distance, false));
                }
            }
            conLists[0] = conUpIn;
            conLists[1] = conDownIn;
            conLists[2] = conUpOut;
            conLists[3] = conDownOut;

            return conLists;
        }
        //get the final horizontal or final vertical distance, depending on direction
        static double getYDiffIn(ConnectionShape con)
        {
            // Example: points (300,50), (300,120), (120,120), (120,80). Walking back, (120,120)
            // shares the end X and is skipped, while (300,120) does not, so the result is 120 - 80
            // = 40. That is the length of the final vertical run, positive when it arrives from
            // below. If every point shares the end X, the result is minus the end Y.
            double endPoint = con.Points[con.Points.Length - 1].X;
            double yDiff = 0;
            for (int i = con.Points.Length - 1; i > -1; i--)
            {
                System.Windows.Point point = con.Points[i];
                if (point.X != endPoint)
                {
                    yDiff = point.Y;
                    break;
                }
            }
            return yDiff - con.Points[con.Points.Length - 1].Y;
        }

        //get the first horizontal or first vertical distance, depending on direction
        static double getYDiffOut(ConnectionShape con)
        {
            // Example: points (120,80), (120,120), (300,120) give 120 - 80 = 40, the length of the
            // first vertical run, positive when it leaves downward.
            double startPoint = con.Points[0].X;
            double yDiff = 0;
            for (int i = 0; i < con.Points.Length; i++)
            {
                System.Windows.Point point = con.Points[i];
                if (point.X != startPoint)
                {
                    yDiff = point.Y;
                    break;
                }
            }
            return yDiff - con.Points[0].Y;
        }

        /// <summary>
        /// The horizontal version of getYDiffIn: it uses the last run along Y and returns the X
        /// difference.
        /// </summary>
        static double getXDiffIn(ConnectionShape con)
        {
            // Example: points (50,300), (120,300), (120,60), (150,60). (120,60) shares the end Y
            // and is skipped, while (120,300) does not, so the result is 120 - 150 = -30. The
            // value is negative when the final horizontal run arrives from the left.
            double endPoint = con.Points[con.Points.Length - 1].Y;
            double xDiff = 0;
            for (int i = con.Points.Length - 1; i > -1; i--)
            {
                System.Windows.Point point = con.Points[i];
                if (point.Y != endPoint)
                {
                    xDiff = point.X;
                    break;
                }
            }
            return xDiff - con.Points[con.Points.Length - 1].X;
        }

        /// <summary>
        /// Horizontal version of getYDiffOut. It returns the signed length of the first horizontal
        /// run, or minus the start X when every point shares the start Y.
        /// </summary>
        static double getXDiffOut(ConnectionShape con)
        {
            double startPoint = con.Points[0].Y;
            double xDiff = 0;
            for (int i = 0; i < con.Points.Length; i++)
            {
                System.Windows.Point point = con.Points[i];
                if (point.Y != startPoint)
                {
                    xDiff = point.X;
                    break;
                }
            }
            return xDiff - con.Points[0].X;
        }

        /// <summary>
        /// Positions are ranked by ascending X, and run lengths from smallest to largest.
        /// </summary>
        private void ProcessBottomLeftCon(IList<ConSortable> connsBotLeftIn, IList<ConSortable> connsBotLeftOut)
        {

            var result = connsBotLeftIn.Union(connsBotLeftOut);
            foreach (var con in result)
            {
                if (con.isInward)
                    con.tempValue = con.Connection.Points[con.Connection.Points.Length - 1].X;
                else
                    con.tempValue = con.Connection.Points[0].X;
            }
            var srTemp = result.OrderBy(c => c.tempValue).ToList();
            var srDist = result.OrderBy(c => c.Distance).ToList();

            for (int a = 0; a < srDist.Count; a++)
            {
                if (srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[srTemp[a].Connection.Points.Length - 1].X;
                }
                else if (!srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[0].X;
                }
            }

            SwapXSegment(srDist);
        }

        /// <summary>
        /// Positions are ranked by descending X, and run lengths from smallest to largest.
        /// </summary>
        private void ProcessBottomRightCon(IList<ConSortable> consBotRightIn, IList<ConSortable> consBotRightOut)
        {
            var result = consBotRightIn.Union(consBotRightOut);
            foreach (var con in result)
            {
                if (con.isInward)
                    con.tempValue = con.Connection.Points[con.Connection.Points.Length - 1].X;
                else
                    con.tempValue = con.Connection.Points[0].X;
            }
            var srTemp = result.OrderByDescending(c => c.tempValue).ToList();
            var srDist = result.OrderBy(c => c.Distance).ToList();

            for (int a = 0; a < srDist.Count; a++)
            {
                if (srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[srTemp[a].Connection.Points.Length - 1].X;
                }
                else if (!srTemp[a].isInward)
                {
                    srDist[a].tempValue = srTemp[a].Connection.Points[0].X;
                }
            }
            SwapXSegment(srDist);
        }

        /// <summary>
        /// Moves the attachment run of each connector to its assigned X. For inward connectors this
        /// is the trailing points that share the end X, and for outward ones the leading points
        /// that share the start X. It then pushes the points to the shape on the canvas.
        /// </summary>
        private void SwapXSegment(IList<ConSortable> connsSortedByDist)
        {
            for (int a = 0; a < connsSortedByDist.Count(); a++)
            {
                var sources = connsSortedByDist.ElementAt(a);
                if (sources.isInward)
                {
                    double endPoint = sources.Connection.Points[sources.Connection.Points.Length - 1].X;
                    // Stops at index 1 so that an inward connector whose points all share one X
                    // still keeps its first point.
                    for (int b = sources.Connection.Points.Length - 1; b > 0; b--)
                    {
                        if (sources.Connection.Points[b].X != endPoint)
                            break;
                        // Points is an array of Point structs, so this writes straight into the
                        // array element rather than into a copy.
                        sources.Connection.Points[b].X = sources.tempValue;
                    }
                }
                // The outward loop has no lower stop, so it can move every point when they all
                // share the start X.
                if (!sources.isInward)
                {
                    double startPoint = sources.Connection.Points[0].X;
                    for (int b = 0; b < sources.Connection.Points.Length; b++)
                    {
                        if (sources.Connection.Points[b].X != startPoint)
                            break;
                        sources.Connection.Points[b].X = sources.tempValue;
                    }
                }
                // Each connector is pushed to the canvas as soon as it has been moved.
                UpdateTheConnection(sources);
            }
        }
        /// <summary>
        /// Y version of SwapXSegment, used for connectors on the left and right sides.
        /// </summary>
        private void SwapYSegment(IList<ConSortable> connsSortedByDist)
        {
            for (int a = 0; a < connsSortedByDist.Count(); a++)
            {
                var sources = connsSortedByDist.ElementAt(a);

                if (sources.isInward)
                {
                    double endPoint = sources.Connection.Points[sources.Connection.Points.Length - 1].Y;
                    for (int b = sources.Connection.Points.Length - 1; b > 0; b--)
                    {
                        if (sources.Connection.Points[b].Y != endPoint)
                            break;
                        sources.Connection.Points[b].Y = sources.tempValue;
                    }
                }
                else if (!sources.isInward)
                {
                    double startPoint = sources.Connection.Points[0].Y;
                    for (int b = 0; b < sources.Connection.Points.Length; b++)
                    {
                        if (sources.Connection.Points[b].Y != startPoint)
                            break;
                        sources.Connection.Points[b].Y = sources.tempValue;
                    }
                }
                UpdateTheConnection(sources);
            }
        }
        /// <summary>
        /// Write the new points to the matching connection shape on the canvas
        /// </summary>
        /// <param name="objConnection"></param>
        private void UpdateTheConnection(ConSortable objConnection)
        {
            // Finds the canvas shape by ID. Indexing [0] requires that a shape with this ID exists
            // on the canvas.
            List<IShape> list = drawingCanvas.ShapeList.ToList().Where(item => item.ID == objConnection.Connection.ID).ToList();
            (list[0] as ConnectionShape).Points = objConnection.Connection.Points;
        }
        #endregion

    }
}

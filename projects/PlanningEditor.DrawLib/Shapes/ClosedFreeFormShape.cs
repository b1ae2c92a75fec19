/*
 * Turns a compact path string into one closed WPF PathGeometry and renders it. The string is a
 * command letter followed by coordinates, repeated. Draw() first calls BeginDrawing to reset the
 * shared figure, geometry and flags. It then scans drawingData and hands each command's points to
 * DrawLine or DrawCurve, and EndDrawing adds a segment back to the start point. DrawCurve and
 * EndDrawing get smooth Bezier control points from GetCurveControlPoints, which solves a
 * tridiagonal system per axis through GetFirstControlPoints, while updatedDrawingData collects a
 * rewritten string with M, L and C commands. Bounds, Contains, Move and the selection-handle
 * members throw NotSupportedException, and hit tests never report a hit.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using PlanningEditor.DrawLib.Globals;
using System.Windows.Input;

namespace PlanningEditor.DrawLib.Shapes
{
    class ClosedFreeFormShape : ShapeBase<ClosedFreeFormShapeArgs>
    {
        #region  Data Members
        /// <summary>
        /// Rebuilt by BeginDrawing on every Draw call; this is the geometry the DrawingContext
        /// fills and strokes.
        /// </summary>
        PathGeometry pathGeometry;
        /// <summary>
        /// Wraps pathGeometry with a black 1-unit stroke and is recreated along with it.
        /// </summary>
        public Path path;
        /// <summary>
        /// Last point of the most recent command; DrawCurve uses it as the first knot so a curve
        /// carries on from where the previous command stopped.
        /// </summary>
        Point endPoint;

        /// <summary>
        /// True until the first command sets figure.StartPoint; that command's first point becomes
        /// the start, not a segment end.
        /// </summary>
        bool first;
        PathFigure figure;
        /// <summary>
        /// Records the last command run: 1 after DrawLine, 2 after DrawCurve. EndDrawing uses it to
        /// choose a straight or curved closing segment.
        /// </summary>
        int flag;
        /// <summary>
        /// Knots of the latest curve command, including a carried-over endPoint; EndDrawing extends
        /// them with the start point.
        /// </summary>
        Point[] calculatedPoints;

        /// <summary>
        /// Rewritten path text, rebuilt on every Draw; GetShapeArgs hands back drawingData, not
        /// this.
        /// </summary>
        public string updatedDrawingData = null;

        public string drawingData;

        #endregion

        #region Constructor
        public ClosedFreeFormShape(ClosedFreeFormShapeArgs shapeArgs)
            : base(shapeArgs)
        {
            this.drawingData = shapeArgs.DrawingData;
        }
        #endregion

        #region  Private Functions
        /// <summary>
        /// Example: "L0,0 10,0C20,10 30,0" runs DrawLine with (0,0),(10,0), then DrawCurve with
        /// (20,10),(30,0), and EndDrawing closes with a curve back to (0,0).
        /// </summary>
        public void Draw()
        {
            char currentCommand;
            string s = null;

            PointCollectionConverter l_PointsConverter = new PointCollectionConverter();
            PointCollection collection = new PointCollection();


            BeginDrawing();
            int i = 0;
            currentCommand = drawingData[i++];
            while (i < drawingData.Length)
            {
                // Collects coordinate characters until the next letter. It stops one short of the
                // end so the final character is taken by the check below.
                while (!char.IsLetter(drawingData[i]) && i < drawingData.Length - 1)
                {
                    s += drawingData[i];
                    i++;
                }

                if (i == drawingData.Length - 1)
                {
                    s += drawingData[i];
                    i++;
                }

                // s stays null when a letter directly follows the command letter, and then nothing
                // is drawn for that command.
                if (s != null)
                {
                    // The converter parses "x,y x,y" pairs and throws on text it cannot parse.
                    collection = l_PointsConverter.ConvertFromString(s) as PointCollection;
                    if (collection != null)
                    {
                        Point[] pointsArray = new Point[collection.Count];
                        collection.CopyTo(pointsArray, 0);
                        switch (currentCommand)
                        {
                            case 'L':
                            case 'l':
                                DrawLine(pointsArray);
                                break;
                            case 'C':
                            case 'c':
                                DrawCurve(pointsArray);
                                break;
                            // Any other letter, M included, throws, so the string must start with
                            // L or C.
                            default:
                                throw new Exception("Input string is not in correct format");
                        }

                        s = null;
                    }
                }

                // Leaves after the last coordinate chunk; otherwise drawingData[i] is the next
                // command letter.
                if (i == drawingData.Length)
                {
                    break; // while loop
                }

                currentCommand = drawingData[i];
                i++;
            }
            EndDrawing();
        }

        /// <summary>
        /// Resets every piece of per-draw state, so each Draw builds a fresh figure instead of
        /// appending to the last one.
        /// </summary>
        public void BeginDrawing()
        {
            figure = new PathFigure();
            pathGeometry = new PathGeometry();
            pathGeometry.FillRule = FillRule.Nonzero;
            path = new Path
            {
                Stroke = Brushes.Black,
                StrokeThickness = 1,
                Data = pathGeometry
            };
            first = true;
            endPoint = new Point();
            updatedDrawingData = null;
        }

        public void DrawLine(Point[] points)
        {
            flag = 1;

            // The first command needs two points (start plus one target); later ones need one,
            // because the figure already has a current point.
            if (points.Length < (first ? 2 : 1))
            {
                throw new Exception("Atleast two points required");
            }
            int i = 0;
            // Stored before the loop so a following curve can begin at this point.
            endPoint = points[points.Length - 1];
            if (first)
            {
                first = false;
                i = 1;
                figure.StartPoint = points[0];
                updatedDrawingData = updatedDrawingData + "M" + points[0];

            }
            updatedDrawingData += " L ";
            for (int ctr = i; ctr < points.Length; ctr++)
            {
                LineSegment lineSegment = new LineSegment(points[ctr], true);
                lineSegment.IsSmoothJoin = true;
                figure.Segments.Add(lineSegment);
                updatedDrawingData = updatedDrawingData + points[ctr] + " ";
            }

            pathGeometry.Figures.Add(figure);
        }

        public void DrawCurve(Point[] points)
        {
            flag = 2;
            int i;
            // Example: with endPoint (10,0) and points (20,10),(30,0), the knots are
            // (10,0),(20,10),(30,0), giving two Bezier segments.
            if (!first)
            {
                calculatedPoints = new Point[points.Length + 1];
                calculatedPoints[0] = endPoint;
                for (i = 0; i < points.Length; i++)
                {
                    calculatedPoints[i + 1] = points[i];
                }
            }
            else
            {
                first = false;
                figure.StartPoint = points[0];
                // On a first curve, points[0] is the start knot, so at least two points are needed
                // or GetCurveControlPoints throws.
                calculatedPoints = new Point[points.Length];
                for (i = 0; i < points.Length; i++)
                {
                    calculatedPoints[i] = points[i];
                }
                updatedDrawingData = updatedDrawingData + "M" + points[0];
            }

            Point[] firstControlPoints;
            Point[] secondControlPoints;

            GetCurveControlPoints(calculatedPoints, out firstControlPoints, out secondControlPoints);

            // Updated only after the knots were built from the previous endPoint.
            endPoint = points[points.Length - 1];

            updatedDrawingData += " C ";
            for (int ctr = 0; ctr < firstControlPoints.Length; ctr++)
            {
                // Segment ctr runs from knot ctr to knot ctr+1, using that segment's pair of
                // control points.
                BezierSegment bezierSegment = new BezierSegment(firstControlPoints[ctr], secondControlPoints[ctr], calculatedPoints[ctr + 1], true);
                bezierSegment.IsSmoothJoin = true;
                figure.Segments.Add(bezierSegment);
                updatedDrawingData = updatedDrawingData + firstControlPoints[ctr] + " " + secondControlPoints[ctr] + " " + calculatedPoints[ctr + 1] + " ";
            }

            pathGeometry.Figures.Add(figure);
        }

        public void EndDrawing()
        {
            // After lines, the closing segment is a straight line back to the start point.
            if (flag == 1)
            {
                LineSegment lineSegment = new LineSegment(figure.StartPoint, true);
                lineSegment.IsSmoothJoin = true;
                figure.Segments.Add(lineSegment);
                updatedDrawingData = updatedDrawingData + " L " + figure.StartPoint;

            }
            else
            {
                Point[] firstControlPoints;
                Point[] secondControlPoints;

                // Adds the start point as an extra knot and solves over every knot, but keeps only
                // the final segment. Example: knots (10,0),(20,10),(30,0) plus start (0,0) give
                // three segments; the third, from (30,0) to (0,0), closes the shape.
                Point[] calculatedPointsSrc = new Point[calculatedPoints.Length + 1];
                int i;
                for (i = 0; i < calculatedPoints.Length; i++)
                {
                    calculatedPointsSrc[i] = calculatedPoints[i];
                }
                calculatedPointsSrc[calculatedPointsSrc.Length - 1] = figure.StartPoint;
                GetCurveControlPoints(calculatedPointsSrc, out firstControlPoints, out secondControlPoints);

                BezierSegment bezierSegment = new BezierSegment(firstControlPoints[firstControlPoints.Length - 1], secondControlPoints[secondControlPoints.Length - 1], calculatedPointsSrc[calculatedPointsSrc.Length - 1], true);
                bezierSegment.IsSmoothJoin = true;
                figure.Segments.Add(bezierSegment);
                updatedDrawingData = updatedDrawingData + " C " + firstControlPoints[firstControlPoints.Length - 1] + " " + secondControlPoints[secondControlPoints.Length - 1] + " " + calculatedPointsSrc[calculatedPointsSrc.Length - 1];

            }
            pathGeometry.Figures.Add(figure);
        }

        /// <summary>
        /// Computes the two control points of each cubic segment so a spline through all knots
        /// joins smoothly. There are n = knots-1 segments.
        /// </summary>
        private static void GetCurveControlPoints(Point[] knots, out Point[] firstControlPoints, out Point[] secondControlPoints)
        {
            if (knots == null)
            {
                throw new ArgumentNullException("points");
            }

            int n = knots.Length - 1;
            if (n < 1)
            {
                throw new ArgumentException("At least two points required");
            }

            // Two knots give one segment drawn straight. Example: (0,0),(3,0) gives control points
            // (1,0) and (2,0).
            if (n == 1)
            { // Special case: Bezier curve should be a straight line.
                firstControlPoints = new Point[1];
                // 3P1 = 2P0 + P3
                firstControlPoints[0].X = (2 * knots[0].X + knots[1].X) / 3;
                firstControlPoints[0].Y = (2 * knots[0].Y + knots[1].Y) / 3;

                secondControlPoints = new Point[1];
                // P2 = 2P1 - P0
                secondControlPoints[0].X = 2 * firstControlPoints[0].X - knots[0].X;
                secondControlPoints[0].Y = 2 * firstControlPoints[0].Y - knots[0].Y;
                return;
            }

            // Calculate first Bezier control points
            // -------------------------------------
            double[] rhs = new double[n]; // Right hand side vector
            int i;

            // Set right hand side values
            for (i = 1; i < n - 1; ++i)
            {
                // The right-hand side rows match the matrix in GetFirstControlPoints: K0+2K1
                // first, 4Ki+2K(i+1) in between, and (8K(n-1)+Kn)/2 last.
                rhs[i] = 4 * knots[i].X + 2 * knots[i + 1].X;
            }
            rhs[0] = knots[0].X + 2 * knots[1].X;
            rhs[n - 1] = (8 * knots[n - 1].X + knots[n].X) / 2.0;

            double[] x = GetFirstControlPoints(rhs);
            for (i = 1; i < n - 1; ++i)
            {
                // rhs is reused for Y; x already holds its own solution array.
                rhs[i] = 4 * knots[i].Y + 2 * knots[i + 1].Y;
            }
            rhs[0] = knots[0].Y + 2 * knots[1].Y;
            rhs[n - 1] = (8 * knots[n - 1].Y + knots[n].Y) / 2.0;

            double[] y = GetFirstControlPoints(rhs);

            firstControlPoints = new Point[n];
            secondControlPoints = new Point[n];

            for (i = 0; i < n; ++i)
            {
                firstControlPoints[i] = new Point(x[i], y[i]);

                // Second control point
                if (i < (n - 1))
                {
                    // Mirrors the next segment's first control point through the shared knot, as
                    // 2K(i+1) minus P1(i+1).
                    secondControlPoints[i] = new Point(2 * knots[i + 1].X - x[i + 1], 2 * knots[i + 1].Y - y[i + 1]);
                }
                else
                {
                    // The last segment has no next segment, so its second control point is the
                    // midpoint of the final knot and its own first control point.
                    secondControlPoints[i] = new Point((knots[n].X + x[n - 1]) / 2, (knots[n].Y + y[n - 1]) / 2);

                }
            }
        }

        /// <summary>
        /// Thomas algorithm for a tridiagonal system. The diagonal is 2 in the first row, 4 in
        /// between and 3.5 in the last, and the off-diagonals are 1. Example n=2: x1=(b-a/2)/3,
        /// then x0=a/2-x1/2.
        /// </summary>
        private static double[] GetFirstControlPoints(double[] rightHandSideVector)
        {
            int n = rightHandSideVector.Length;
            double[] solution = new double[n];
            double[] tmp = new double[n];

            double divisor = (double)2;

            solution[0] = rightHandSideVector[0] / divisor;
            for (int i = 1; i < n; i++)
            {
                // tmp[i] holds the row above's eliminated super-diagonal factor, reused during
                // back substitution.
                tmp[i] = 1 / divisor;
                divisor = (i < n - 1 ? 4 : 3.5) - tmp[i];
                solution[i] = (rightHandSideVector[i] - solution[i - 1]) / divisor;
            }
            // Back substitution from the bottom row upward.
            for (int i = 1; i < n; i++)
            {
                solution[(n - 1) - i] -= tmp[n - i] * solution[n - i];
            }
            return solution;
        }
        #endregion

        #region  Inherited
        /// <summary>
        /// Reparses drawingData and rebuilds the geometry on every render. It fills with backBrush
        /// and strokes with borderBrush at ActualLineWidth, then lets the base draw adornments.
        /// Empty data draws nothing, adornments included.
        /// </summary>
        public override void Draw(DrawingContext dc)
        {
            if (dc != null)
            {
                if (string.IsNullOrEmpty(drawingData))
                {
                    return;
                }
                //Bezier Implementation
                Draw();

                //Drawing pathGeometry
                dc.DrawGeometry(backBrush, new Pen(borderBrush, ActualLineWidth), pathGeometry);
                base.Draw(dc);
                return;
            }
            throw new ArgumentNullException("DrawingContext");
        }

        /// <summary>
        /// Carries the source drawingData, so a shape rebuilt from these args parses the same
        /// input.
        /// </summary>
        public override ClosedFreeFormShapeArgs GetShapeArgs()
        {
            ClosedFreeFormShapeArgs shapeArgs = new ClosedFreeFormShapeArgs(ID)
            {
                DrawingArgs = new DrawingParams
                {
                    BorderBrush = borderBrush,
                    BackBrush = backBrush,
                    ForeBrush = foreBrush,
                    SelectionHandleBrush = selectionHandleBrush,
                    TextFont = textFont,
                    BorderThickness = lineWidth
                },
                Visible = Visible,
                DrawingData = drawingData,
                IsAttached = this.isAttached,
                SelectionBrush = this.selectionBrush,
                SelectionHandleBrush = this.selectionHandleBrush,
                GroupSelectionBrush = this.GroupSelectionBrush
            };

            return shapeArgs;
        }

        public override Rect Bounds
        {
            get { throw new NotSupportedException(); }
        }

        public override int SelectionHandleCount
        {
            get { throw new NotSupportedException(); }
        }

        public override ShapeKind ShapeKind
        {
            get { return ShapeKind.ClosedFreeFormShape; }
        }

        public override bool Contains(Point point)
        {
            throw new NotSupportedException();
        }

        public override Point GetSelectionHandle(int handleNumber)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The shape never takes part in rectangle selection or hit testing.
        /// </summary>
        public override bool IntersectsWith(Rect rectangle)
        {
            return false;
        }

        public override void Move(double deltaX, double deltaY)
        {
            throw new NotSupportedException();
        }

        public override int MakeHitTest(Point point, out HitInfo hitInfo)
        {
            hitInfo = HitInfo.None;
            return -1;
        }

        public override void ResizeSelectionHandleTo(Point point, int handleNumber)
        {
        }

        public override System.Windows.Input.Cursor GetSelectionHandleCursor(int handleNUmber)
        {
            throw new NotSupportedException();
        }

        public override void DrawCaption(DrawingContext drawingContext)
        {
        }

        public override void DrawInfo(DrawingContext drawingContext)
        {
        }
        #endregion
    }
}

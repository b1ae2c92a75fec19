/*
 * Provides static helpers that pick extreme points from point arrays, compare doubles and points
 * at a fixed decimal precision, and measure where a TextBox's text area sits inside the box. Also
 * defines a ruler start/end pair and a comparer that orders points by X, then by Y. The helpers
 * share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib
{
    /// <summary>
    /// Start and end points can be set only inside this assembly, so outside code can read them but
    /// not change them.
    /// </summary>
    public struct RulerCalibrationData
    {
        public Point StartPoint { get; internal set; }

        public Point EndPoint { get; internal set; }
    }

    /// <summary>
    /// Provides helper methods related to coordinate geometry
    /// </summary>
    public static class LibHelper
    {
        #region Coordinate Comparers
        public static Point CalculateMinXPosition(Point[] points)
        {
            Point minXPoint = points.Length > 0 ? points[0] : new Point();
            foreach (Point point in points)
            {
                // The search starts from the first point; ties go to the later point.
                // With an empty array the result is (0,0).
                if (point.X <= minXPoint.X)
                {
                    minXPoint = point;
                }
            }

            return minXPoint;
        }

        public static Point CalculateMinYPosition(Point[] points)
        {
            Point minYPoint = points.Length > 0 ? points[0] : new Point();
            foreach (Point point in points)
            {
                // The search starts from the first point; ties go to the later point.
                // With an empty array the result is (0,0).
                if (point.Y <= minYPoint.Y)
                {
                    minYPoint = point;
                }
            }

            return minYPoint;
        }

        public static Point CalculateMaxXPosition(Point[] points)
        {
            Point maxXPoint = new Point();
            foreach (Point point in points)
            {
                if (point.X >= maxXPoint.X)
                {
                    maxXPoint = point;
                }
            }

            return maxXPoint;
        }

        /// <summary>
        /// Both values are rounded to the given number of decimals before comparing, so 2.341 and
        /// 2.338 both become 2.34 and count as equal.
        /// </summary>
        public static bool DoubleCompare(double left, double right, int precision = 2)
        {
            return (Math.Round(left, precision) == Math.Round(right, precision));
        }

        /// <summary>
        /// Points match when X and Y each match at two decimals.
        /// </summary>
        public static bool PointCompare(Point point1, Point point2)
        {
            return DoubleCompare(point1.X, point2.X, 2) && DoubleCompare(point1.Y, point2.Y, 2);
        }
        public static Point CalculateMaxYPosition(Point[] points)
        {
            Point maxYPoint = new Point();
            foreach (Point point in points)
            {
                if (point.Y >= maxYPoint.Y)
                {
                    maxYPoint = point;
                }
            }

            return maxYPoint;
        }
        #endregion

        #region TextBox

        /// <summary>
        /// The defaults of 5 and 3 are kept if any step of the lookup throws, because the catch
        /// swallows the exception.
        /// </summary>
        public static void CalculateTextOffset(TextBox textBoxControl, out double offX, out double offY)
        {
            offX = 5;
            offY = 3;

            try
            {
                // Finds the template's content host and maps the origin of its content into the
                // TextBox's own coordinates, giving the text inset.
                ContentControl contentControl = (ContentControl)textBoxControl.Template.FindName("PART_ContentHost", textBoxControl);
                GeneralTransform generalTransform = ((Visual)contentControl.Content).TransformToAncestor(textBoxControl);
                Point offset = generalTransform.Transform(new Point(0, 0));
                offX = offset.X;
                offY = offset.Y;
            }
            catch
            { }
        }
        #endregion
    }

    /// <summary>
    /// Sorting class to find Min and Max values
    /// </summary>
    class PointComparer : IComparer<Point>
    {
        /// <summary>
        /// Y is compared only when X values are exactly equal, and the sign of the difference
        /// rounded to an int decides the order.
        /// </summary>
        public int Compare(Point first, Point second)
        {
            if (first.X == second.X)
            {
                return Convert.ToInt32(first.Y - second.Y);
            }
            else
            {
                return Convert.ToInt32(first.X - second.X);
            }
        }
    }
}

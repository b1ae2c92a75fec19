using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib.Shapes
{
    /// <summary>
    /// Various utility classes.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Performs the action for the number of times specified.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <param name="action">The action.</param>
        public static void Times(this int number, Action action)
        {
            // Zero or a negative number runs the action no times.
            for (var i = 0; i < number; i++)
            {
                action();
            }
        }

        /// <summary>
        /// Scales the transform of any number depending on the scale.
        /// </summary>
        /// <param name="num">The num.</param>
        /// <param name="actualScale">The actual scale.</param>
        /// <returns></returns>
        public static double ScaleTransform(this double num, double actualScale)
        {
            // Divides by the scale, for example 10 at a scale of 2 gives 5. A scale of 0 gives
            // infinity or NaN.
            return (num) * (1D / (actualScale));
        }

        /// <summary>
        /// Determines whether rectangle contains the point taking the angle of rotation into account.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        /// <param name="angle">The angle.</param>
        /// <param name="point">The point.</param>
        /// <param name="center">The center of rotation.</param>
        /// <returns></returns>
        internal static bool GeometryContains(this Rect rectangle, double angle, Point point, Point center)
        {
            RotateTransform rt = new RotateTransform(angle, center.X, center.Y);
            // Uses corner radii of 2, so points right at a corner fall outside.
            RectangleGeometry grr = new RectangleGeometry(rectangle, 2.0, 2.0, rt);

            return grr.FillContains(point);
        }

        /// <summary>
        /// Determines whether the cursor direction is a corner or cendre point on the rectangle.
        /// </summary>
        /// <param name="cursorDirection">The cursor direction.</param>
        /// <returns></returns>
        internal static bool IsRectangleCorner(this CursorDirection cursorDirection)
        {
            // Any direction that is not one of the four corners returns false, including the
            // rotate handle.
            var isCorner = false;
            switch (cursorDirection)
            {
                case CursorDirection.TopLeft:
                case CursorDirection.TopRight:
                case CursorDirection.BottomLeft:
                case CursorDirection.BottomRight:
                    isCorner = true;
                    break;
                case CursorDirection.TopCenter:
                case CursorDirection.RightCenter:
                case CursorDirection.LeftCenter:
                case CursorDirection.BottomCenter:
                    isCorner = false;
                    break;
            }

            return isCorner;
        }

        /// <summary>
        /// Gets the edges of the rectangle as points.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        /// <returns></returns>
        internal static IList<Point> GetCornersAsPoints(this Rect rectangle)
        {
            // Corners are returned clockwise from the top left, not in left-to-right order.
            return new List<Point> { 
                                        rectangle.TopLeft,
                                        rectangle.TopRight,
                                        rectangle.BottomRight,
                                        rectangle.BottomLeft 
                                };
        }


        internal static bool IsRotateCorner(this CursorDirection cursorDirection)
        {
            switch (cursorDirection)
            {
                case CursorDirection.RotateTopCenter:
                    return true;
            }

            return false;
        }
    }
}

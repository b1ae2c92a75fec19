/*
 * Mutable value type holding a point, four adjacent points, a RectSide edge and a visited flag.
 */
using System.Windows;

namespace PlanningEditorDrawLib
{
    public struct IntersectionPoint
    {
        public Point Point { get; set; }

        public Point AdjacentLeftPoint { get; set; }
        public Point AdjacentTopPoint { get; set; }
        public Point AdjacentRightPoint { get; set; }
        public Point AdjacentBottomPoint { get; set; }

        public RectSide IntersectingEdge { get; set; }

        /// <summary>
        /// Being a struct, setting this on a copy leaves the stored original unchanged.
        /// </summary>
        public bool Visited { get; set; }
    }
}

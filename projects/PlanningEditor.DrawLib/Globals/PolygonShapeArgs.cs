using System.Collections.Generic;
using System.Windows;

namespace PlanningEditor.DrawLib.Globals
{
    public class PolygonShapeArgs : ShapeArgs
    {
        public PolygonShapeArgs(string shapeID)
            : base(shapeID)
        {
            InitializeDefaults();
        }

        public override ShapeKind ShapeKind
        {
            get { return ShapeKind.Polygon; }
        }

        public IList<Point> Points { get; set; }

        /// <summary>
        /// False while the polygon is still being drawn point by point.
        /// </summary>
        public bool PolygonComplete { get; set; }

        protected override void InitializeDefaults()
        {
            base.InitializeDefaults();
            this.Points = new List<Point>();
        }
    }
}

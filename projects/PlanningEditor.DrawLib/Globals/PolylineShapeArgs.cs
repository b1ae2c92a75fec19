using System.Collections.Generic;
using System.Windows;

namespace PlanningEditor.DrawLib.Globals
{
    public class PolylineShapeArgs : ShapeArgs
    {
        /// <summary>
        /// What a ruler line is drawn for. Calibration and Ruler are one mode: the toolbar starts
        /// it as Calibration and the calibration tool checks it as Ruler.
        /// </summary>
        public enum LineMode
        {
            Line,
            Measurement,
            Calibration,
            Ruler = Calibration
        }

        public PolylineShapeArgs(string shapeID)
            : base(shapeID)
        {
            InitializeDefaults();
        }

        public override ShapeKind ShapeKind
        {
            get { return ShapeKind.Polyline; }
        }

        public IList<Point> Points { get; set; }

        public LineMode Mode { get; set; }

        public RulerMeasurementFactor RulerData { get; set; }

        protected override void InitializeDefaults()
        {
            base.InitializeDefaults();
            this.Points = new List<Point>();
        }
    }
}

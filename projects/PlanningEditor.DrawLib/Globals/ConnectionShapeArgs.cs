/*
 * Arguments for a connection between two shapes, named by the Source and Destination strings. They
 * hold the route as a point list, the corners the line attaches at, and its arrow and line
 * styling. Construction runs InitializeDefaults, which applies the shared ShapeArgs defaults and
 * then sets a one-way solid line with the arrow at the end and an empty route.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib.Globals
{
    public class ConnectionShapeArgs : ShapeArgs
    {
        public ConnectionShapeArgs(string shapeID)
            : base(shapeID)
        {
            InitializeDefaults();
        }

        public System.Collections.Generic.IList<Point> Points { get; set; }

        public ConnectionCorner SourceCorner { get; set; }

        public ConnectionCorner DestinationCorner { get; set; }

        public string Source
        {
            get;
            set;
        }

        public string Destination
        {
            get;
            set;
        }

        public ArrowAlignment ArrowAlignment
        {
            get;
            set;
        }

        public override ShapeKind ShapeKind
        {
            get
            {
                return ShapeKind.Connection;
            }
        }

        protected Point leftMostPoint;
        /// <summary>
        /// Replaces the base auto-property with a protected field that subclasses can write
        /// directly; InitializeDefaults resets it to (0,0).
        /// </summary>
        public override System.Windows.Point LeftMostPoint
        {
            get
            {
                return leftMostPoint;
            }
            set
            {
                leftMostPoint = value;
            }
        }
        
        // src :- http://msdn.microsoft.com/en-us/library/aa970907.aspx
        public ArrowStyles ArrowStyle
        {
            get;
            set;
        }

        // Line style
        public DashStyle LineStyle
        {
            get;
            set;
        }

        protected override void InitializeDefaults()
        {
            // Fills the common shape values first; the lines after it add only connection-specific
            // values, none of which the base sets.
            base.InitializeDefaults();
            this.ArrowStyle = ArrowStyles.Unidirectional;
            this.LineStyle = DashStyles.Solid;
            this.ArrowAlignment = Globals.ArrowAlignment.End;
            // Each instance gets its own list, so two connections never share a route.
            this.Points = new List<Point>();
            this.leftMostPoint = new Point();
        }
    }
}

/*
 * Draws the selection rectangle being dragged: a dashed orange-red outline with a faint orange
 * fill over Rectangle. A point counts as inside when it lies within that rectangle.
 */
using PlanningEditor.DrawLib.Globals;

using System.Windows;

using System.Windows.Media;

namespace PlanningEditor.DrawLib.Shapes
{
    /// <summary>
    /// Implements a rubber band selection.
    /// </summary>
    public class RubberBandSelection : RectangleShapeBase<RectShapeArgs>
    {
        #region Constructor

        public RubberBandSelection(RectShapeArgs shapeArgs)
            : base(shapeArgs)
        {            
        }

        #endregion

        #region Public Properties

        public override ShapeKind ShapeKind 
        {
            get
            {
                return ShapeKind.Selection;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Calls neither base Draw nor any decoration, so only the band itself appears.
        /// </summary>
        public override void Draw(DrawingContext dc)
        {
            Pen pen = new Pen(Brushes.OrangeRed, ActualLineWidth);
            // WPF dash lengths are multiples of the pen width, so each dash and gap is two pen
            // widths long.
            pen.DashStyle = new DashStyle(new double[] { 2 }, 1);

           Brush br = new SolidColorBrush(Colors.Orange) { Opacity = 0.1 };
           br.Freeze();

            dc.DrawRectangle(br, pen, Rectangle);             
        }

        public override bool Contains(Point point)
        {
            return Rectangle.Contains(point);
        }

        #endregion

    }
}

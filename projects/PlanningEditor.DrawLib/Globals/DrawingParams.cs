using System.Windows.Media;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// The brushes, font and border width a shape is drawn with.
    /// </summary>
    public class DrawingParams
    {
        public DrawingParams()
        {
            this.BorderBrush = Brushes.Black;
            this.BackBrush = Brushes.Transparent;
            this.ForeBrush = Brushes.Black;
            this.SelectionHandleBrush = Brushes.Blue;
            this.TextFont = new FontFamily("Segoe UI");
            this.BorderThickness = 1;
        }

        public Brush BorderBrush { get; set; }

        public Brush BackBrush { get; set; }

        public Brush ForeBrush { get; set; }

        public Brush SelectionHandleBrush { get; set; }

        public FontFamily TextFont { get; set; }

        public double BorderThickness { get; set; }
    }
}

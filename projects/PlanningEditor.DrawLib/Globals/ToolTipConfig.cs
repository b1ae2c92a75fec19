using System.Windows.Media;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// How the canvas shows shape tooltips: colours, width, delays in milliseconds, and a text.
    /// </summary>
    public class ToolTipConfig
    {
        public bool IsEnable { get; set; }

        public Brush BackBrush { get; set; }

        public Brush ForeBrush { get; set; }

        public double MaxWidth { get; set; }

        public int ShowDelay { get; set; }

        public int ShowDuration { get; set; }

        public string Text { get; set; }
    }
}

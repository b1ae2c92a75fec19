/*
 * Groups a trend entry's identifier, screen rectangle and point with its X and Y values, kept as
 * strings.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
    public struct TrendInfo
    {
        public string ID;
        public Rectangle rectangle;
        public PointF pointF;
        public string XData;
        public string YData;
    }
}

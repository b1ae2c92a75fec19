/*
 * Holds one trend data point's X value, Y value and maximum, all stored as strings.
 */
using System.Windows.Forms;

namespace ToolFramework
{
    public struct TrendItemPoint
    {
        public string xVal;
        public string yVal;
        public string yMax;

    }
}

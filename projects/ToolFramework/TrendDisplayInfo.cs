/*
 * A public field record for drawing a trend: name, axis captions and categories, grid size and
 * color, background color, offsets and the percentage of the region given to the trend.
 */
using System.Drawing;

namespace ToolFramework
{
    public class TrendDisplayInfo
    {
        public string m_strTrendName;
        public string m_strXCaption;
        public string m_strYCaption;
        public enmTrendCategory m_enmTrendXCategory;
        public enmTrendCategory m_enmTrendYCategory;
        public int m_intGridSize;
        public Color m_cGridColor;
        public Color m_cTrendBackColor;
        public int m_intXOffSet;
        public int m_intYOffSet;
        public int m_intTrendRegionPercentage;
        
        /// <summary>
        /// No defaults are set, so the colors start as Color.Empty and the numbers as 0.
        /// </summary>
        public TrendDisplayInfo()
        {
        }

    }
}

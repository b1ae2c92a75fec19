using System.Drawing;

namespace ToolFramework
{
    /// <summary>
    /// A circle or rectangle a plug-in draws over the plan, under a unique name.
    /// </summary>
    public class PluginShape
    {
        public string m_strUniqueName;
        public RectangleF m_objRectF;
        public Color m_objBorderColor;
        public Color m_objFillColor;
    }
}

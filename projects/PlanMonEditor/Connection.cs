using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ToolFramework
{
    /// <summary>
    /// A connection line on the plan between a corner of one device and a corner of another, with
    /// its arrow heads.
    /// </summary>
    public class Connection : BaseShape
    {
        public string m_strName;

        public Shape m_objFirstDevice;

        public Shape m_objSecondDevice;

        public EditorControl.enmRectangleCorner m_enmFirstDeviceCorner;

        public EditorControl.enmRectangleCorner m_enmSecondDeviceCorner;

        public GraphicsPath m_objGraphicsPath;

        /// <summary>
        /// Arrow head paths, each drawn and filled with the connection's colour.
        /// </summary>
        public ArrayList m_objArrowGPColl;

        public int defaultArrowWidth = 1;

        public Connection()
        {
            m_strName = string.Empty;
            m_objGraphicsPath = new GraphicsPath();
            m_objArrowGPColl = new ArrayList();
            this.ShapeType = CanvasShapeType.Connection;
        }
    }
}

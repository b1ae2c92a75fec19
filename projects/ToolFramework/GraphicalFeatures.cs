namespace ToolFramework
{
    /// <summary>
    /// We use this class to tell which graphical features are allowed on this
    /// canvas. Thus we can reuse the canvas but using different clients and 
    /// modifying its behavior with each client
    /// </summary>
    public class GraphicalFeatures
    {
        /// <summary>
        /// Each flag is a plain public field left false by default, so a client must switch on
        /// every feature it wants on this canvas.
        /// </summary>
        public bool m_bAllowDragDrop;
        public bool m_bAllowNewConnections;
        public bool m_bAllowCanvasEdit;
        public bool m_bAllowShowValue;
        public bool m_bAllowStateColor;
        public bool m_bAllowCanvasFreeze;
        public bool m_bAllowOneBlockperCell;
        public bool m_bAllowFanOut;//4x to 1x to 4x connection allowed
        public bool m_AllowFanIn;     //4x to 1x connection allowed
        public bool m_AllowZoom;
    }
}

using System.Windows.Media;

namespace CADWPFAdapter
{
    /// <summary>
    /// Represents the linetype for dashed and solid lines.
    /// </summary>
    public enum LineType
    {
        /// <summary>
        /// No selected linetype.
        /// </summary>
        None = 0,
        /// <summary>
        /// Solid lineType.
        /// </summary>
        Solid = 1,
        /// <summary>
        /// Dashed lineType.
        /// </summary>
        DashLine = 2,
    };


    /// <summary>
    /// Class represents a CAD layer
    /// </summary>
    public class CADLayerInfo
    {
        /// <summary>
        /// GeometryGroup of CAD elements contained in a layer
        /// </summary>
        public GeometryGroup CADElementsGroup;
        /// <summary>
        /// Color of all CAD elements in a layer
        /// </summary>
        public Color LayerColor;
        /// <summary>
        /// Name of a layer
        /// </summary>
        public string LayerName;
        /// <summary>
        /// LayerID of layer
        /// </summary>
        public int LayerID;
        /// <summary>
        /// Represents is layer is Hidden or not
        /// </summary>
        public bool Hidden;
        /// <summary>
        /// Represents is layer is Locked or not
        /// </summary>
        public bool Locked;
        /// <summary>
        /// LineThickness of layer
        /// </summary>
        public int LineThickness;
        /// <summary>
        /// LineType of all CAD elements in a layer
        /// </summary>
        public LineType LineStrokeType;

        /// <summary>
        /// Layer's status (On = true, Off = false)
        /// </summary>
        public bool LayerStatus;


        /// <summary>
        /// Constructor. initializes geometry group and sets hidden and locked status for CAD layer
        /// </summary>
        public CADLayerInfo()
        {
            // Defaults describe a visible, editable layer; the loader overwrites them per layer,
            // so anything it leaves unset keeps these values.
            Hidden = false;
            Locked = false;

            //CADLayer always on
            LayerStatus = true;

            // Zero is the default ID, so an ID of zero alone does not show that the loader
            // assigned one.
            LayerID = 0;
            // One is the thinnest stroke; a zero thickness would draw nothing when the layer is
            // rendered.
            LineThickness = 1;
            LayerName = string.Empty;
            LineStrokeType = LineType.Solid;
            LayerColor = Colors.Black;
            // Starts empty instead of null so callers can add geometry or render the layer without
            // a null check.
            CADElementsGroup = new GeometryGroup();
        }
    }//eo CADLayerInfo
}

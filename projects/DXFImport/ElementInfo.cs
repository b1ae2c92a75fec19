/*
 * Flat record of one drawing element: IDs, layer, line type, three coordinate pairs, angle, width,
 * color and box. Only lineTypeName ("NULL"), blockID and parentID (-1) start at non-default
 * values.
 */
namespace DXFImport
{
    public class ElementInfo
    {
        public int elementID;
        public string layerName;
        public string lineTypeName = "NULL";
        public int elementTypeID;
        public int ElementFlag;
        public float coordinate_x1;
        public float coordinate_y1;
        public float coordinate_x2;
        public float coordinate_y2;
        public float coordinate_x3;
        public float coordinate_y3;
        public float rotationAngle;
        public int lineWidth;
        public int rbgColourNo;
        public int fileID;
        public float left;
        public float top;
        public float width;
        public float height;
        public int blockID = -1;
        public int parentID = -1;
        public int AttribParentId;
   }
}

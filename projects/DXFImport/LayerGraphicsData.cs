using System.Drawing;
using System;
using System.Runtime.Serialization;

namespace DXFImport
{
    /// <summary>
    /// Custom serialization stores a path as two parallel arrays under the keys "Points" and
    /// "Types".
    /// </summary>
    [Serializable()]
    public class LayerGraphicsData : ISerializable
    {
        public PointF[] pathPoints;
        public byte[] pathTypes;
        public LayerGraphicsData() 
        {
        }
              // This constructor is called automatically.
        public LayerGraphicsData(SerializationInfo info, StreamingContext context)
        {
            // Reset the property value using the GetValue method.
            try
            {
                    // Any exception while reading is caught and discarded, so a missing "Types"
                    // entry leaves pathTypes null even when pathPoints was already read.
                    pathPoints = (PointF[])info.GetValue("Points", typeof(PointF[]));
                    pathTypes = (byte[])info.GetValue("Types", typeof(byte[]));

               
            }
            catch (System.Exception e1)
            {
            }
        }
        // This method is called automatically.
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Use the AddValue method to specify serialized values.
            info.AddValue("Points", pathPoints, typeof(PointF[]));
            // These key names must stay identical to the ones read back in the deserialization
            // constructor.
            info.AddValue("Types", pathTypes, typeof(byte[]));
        }
    }
}

using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// A struct, so passing or storing it copies all fields; changes to a copy do not reach the
    /// original, and a default instance has DrawingType CADVectorDrawing, the first member.
    /// </summary>
    public struct BackGroundDrawingArgs
    {
        
        /// <summary>
        /// Type of Back Ground
        /// </summary>
        public BackGroundType DrawingType
        {
            get;
            set;
        }

        /// <summary>
        /// Explicit backing field used instead of an auto-property; it defaults to false, so the
        /// canvas keeps its size unless this is set.
        /// </summary>
        private bool updateCanvasSize;
        /// <summary>
        /// true if Need to update the drawing canvasse with background size
        /// </summary>
        public bool UpdateCanvasSize
        {
            get { return updateCanvasSize; }
            set { updateCanvasSize = value; }
        }

        /// <summary>
        /// To store the Event Information
        /// </summary>
        public string Source
        {
            get;
            set;
        }
        /// <summary>
        /// To Store the DXF Image Data
        /// </summary>
        public string SourceDxf
        {
            get;
            set;
        }

        /// <summary>
        /// To store Parent Element
        /// </summary>
        public object Parent
        {
            get;
            set;
        }

        /// <summary>
        /// Drawing Group for Vector drawing type
        /// </summary>
        public DrawingGroup CADdrawingGroup
        {
            get;
            set;
        }

        /// <summary>
        /// Bitmap image for image Drawing type
        /// </summary>
        public BitmapImage BitmapImageObject
        {
            get;
            set;
        }

        /// <summary>
        /// To store Background Drawing Size
        /// </summary>
        public Size DrawingSize
        {
            get;
            set;
        }

        /// <summary>
        /// None is last, so it is not the default value of the enum.
        /// </summary>
        public enum BackGroundType
        {
            CADVectorDrawing,
            ImageDrawing,
            CADImageDrawing,
            None,

            // The names the framework stores and loads backgrounds under.
            Image = ImageDrawing,
            ImageCAD = CADImageDrawing,
            Drawing = CADVectorDrawing,
            DXF,

            // Backgrounds the user has just imported: a picture, a DXF drawn as vectors, and a
            // DXF turned into a JPEG picture.
            DynamicAJPEG,
            DynamicADXF,
            DynamicDXFToJPEG
        }
    }
}

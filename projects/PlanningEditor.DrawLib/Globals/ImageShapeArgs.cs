using System;

namespace PlanningEditor.DrawLib.Globals
{
    public class ImageShapeArgs : RectShapeArgs
    {
        public ImageShapeArgs(string shapeID)
            : base(shapeID)
        {
        }

        public override ShapeKind ShapeKind
        {
            get { return ShapeKind.Image; }
        }

        /// <summary>
        /// The picture file; the shape draws it only when the file exists.
        /// </summary>
        public Uri ImageShapeSource { get; set; }

        public bool BackBrushDrawingVisible { get; set; }
    }
}

/*
 * Starts a BlockDrawing with unit scale factors, zero bounds and zero image size. The maximum
 * preview size is read from the static Utilities.oDXFSize when the object is constructed.
 */
using System.Drawing.Drawing2D;
namespace DXFImport
{
    public class DrawingPreview : BlockDrawing
    {
        public DrawingPreview()
        {
            dAcadToJpgFactorX = 1;
            dAcadToJpgFactorY = 1;
            dAcadToJpgFactorCommon = 1;
            fMinX = 0;
            fMinY = 0;
            fMaxX = 0;
            fMaxY = 0;
            iImageWidth = 0;
            iImageHeight = 0;
            iPreviewXMaxSize = Utilities.oDXFSize.iDXFWidth;
            iPreviewYMaxSize = Utilities.oDXFSize.iDXFHeight;
        }

    }
}

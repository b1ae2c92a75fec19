using System.Collections.Generic;
using System.Collections;

namespace DXFImport
{
    /// <summary>
    /// Contract for a parsed drawing source. Layers, dimensions, unit and size are read-only, while
    /// the element, header, table and block collections can be replaced through their setters.
    /// </summary>
    public interface ICADReader
    {
        IList<Utilities.Layers> LayerStructure { get; }
        IList<Utilities.DXFElement> ListElementCollection { get; set; }
        IList<Utilities.HeaderNode> ListHeaderNodesCollection { get; set; }
        IList<Utilities.TableNode> ListTableNodesCollection { get; set; }
        IList<Utilities.BlockNode> ListBlockNodesCollection { get; set; }

        //Gets the drawing objects for the given zoom factor
        IList<Utilities.GraphicsPathObject> GetDrawingObject(float zoomFactor);
        IList<Utilities.GraphicsPathObject> GetDrawingObject(float zoomFactor, string[] listSelectedLayers);

        //Get Dimensions
        Utilities.Dimension TotalDimension { get;}
        Utilities.Dimension DrawingDimension { get; }
        Utilities.Dimension ViwableRectSize { get; }

        //Get drawing unit
        string DrawingUnit { get; }

        //Get DXF Dimensions
        int Height { get; }
        int Width { get; }

        //Checks if Parsing successfully done
        bool IsParseSuccess { get; }

        //Get layers information
        ArrayList GetLayersInfo();

        //All delegate and event to register drwing shapes
        event DrawShapeHandler ShapeDrawn;
    }
}

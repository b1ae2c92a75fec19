/*
 * Groups the results of reading a DXF drawing in one object: lists of header, table, element,
 * block and layer nodes, plus two rectangles. Each property passes straight through to its backing
 * field with no copy or check, so callers share the very list instance that was assigned. Every
 * list stays null until it is set.
 */
using System.Collections.Generic;

namespace DXFImport
{
    public class DXFDataStructure
    {
        private IList<Utilities.HeaderNode> listHeaderNodes;
        public IList<Utilities.HeaderNode> ListHeaderNodes
        {
            get { return listHeaderNodes; }
            set { listHeaderNodes = value; }
        }
        private IList<Utilities.TableNode> listTableNodes;
        public IList<Utilities.TableNode> ListTableNodes
        {
            get { return listTableNodes; }
            set { listTableNodes = value; }
        }
        private IList<Utilities.DXFElement> listElementNodes;
        public IList<Utilities.DXFElement> ListElementNodes
        {
            get { return listElementNodes; }
            set { listElementNodes = value; }
        }
        private IList<Utilities.HeaderNode> listBlockNodes;
        public IList<Utilities.HeaderNode> ListBlockNodes
        {
            get { return listBlockNodes; }
            set { listBlockNodes = value; }
        }
        private IList<Utilities.Layers> listLayers;
        public IList<Utilities.Layers> ListLayers
        {
            get { return listLayers; }
            set { listLayers = value; }
        }

        /// <summary>
        /// Dimension is a struct, so the getter returns a copy. Writing TotalDimension.dxMin
        /// through the property does not compile, so build the whole rectangle and assign it back.
        /// </summary>
        private Utilities.Dimension totalDimension;
        public Utilities.Dimension TotalDimension
        {
            get { return totalDimension; }
            set { totalDimension = value; }
        }
        private Utilities.Dimension drawingDimension;
        public Utilities.Dimension DrawingDimension
        {
            get { return drawingDimension; }
            set { drawingDimension = value; }
        }
    }

}

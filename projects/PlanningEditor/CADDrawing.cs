using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CADWPFAdapter;

namespace PlanningEditor
{
    /// <summary>
    /// The bridge between the editor and the DXF reader: a DXF becomes either a drawing group of
    /// its layers (DynamicDXF) or a JPEG of the chosen layers (ImageDrawing), and the layer list
    /// window shows and changes which layers are drawn.
    /// </summary>
    public class CADDrawing
    {
        private PlanningEditorControl parentControl;

        /// <summary>
        /// The reader of the last DXF parsed into layer geometries; a new file gets a new reader.
        /// </summary>
        private ICADReaderWPF cadReader;

        private Size cadSize;

        public CADDrawing(PlanningEditorControl parentControl, CADDrawingType cadDrawingType)
        {
            this.parentControl = parentControl;
            this.CADDrawingType = cadDrawingType;
            this.DxfFilePath = string.Empty;
            this.ImageDrawingLayerList = new Dictionary<string, bool>();
        }

        public CADDrawingType CADDrawingType { get; private set; }

        /// <summary>
        /// The DXF file last converted or drawn.
        /// </summary>
        public string DxfFilePath { get; private set; }

        /// <summary>
        /// Layer name and whether it is drawn, for a DXF rendered as a JPEG.
        /// </summary>
        public Dictionary<string, bool> ImageDrawingLayerList { get; set; }

        /// <summary>
        /// The names of the layers ticked in ImageDrawingLayerList.
        /// </summary>
        public IList<string> ImageDrawingSelectedLayerList
        {
            get
            {
                return this.ImageDrawingLayerList.Where(layer => layer.Value).Select(layer => layer.Key).ToList();
            }
        }

        /// <summary>
        /// Renders the whole DXF to a JPEG in the reader's temp folder and lists all its layers as
        /// drawn. Returns the JPEG path; size receives the drawing size.
        /// </summary>
        public string ConvertToJPG(string dxfFilePath, ref Size size)
        {
            IList<string> layers = new List<string>();
            string imagePath = new DXFReaderWPF().StartImport(dxfFilePath, ref size, ref layers);
            this.DxfFilePath = dxfFilePath;
            this.cadSize = size;
            this.ImageDrawingLayerList = new Dictionary<string, bool>();
            foreach (string layer in layers)
            {
                this.ImageDrawingLayerList[layer] = true;
            }
            return imagePath;
        }

        /// <summary>
        /// Renders only the given layers of the DXF to a JPEG; the layer list keeps every layer it
        /// knows and marks the given ones as drawn.
        /// </summary>
        public string ConvertToJPG(string dxfFilePath, ref Size size, IList<string> selectedLayers)
        {
            string imagePath = new DXFReaderWPF().StartImport(dxfFilePath, ref size, selectedLayers);
            this.DxfFilePath = dxfFilePath;
            this.cadSize = size;
            Dictionary<string, bool> layerList = new Dictionary<string, bool>();
            foreach (string layer in this.ImageDrawingLayerList.Keys)
            {
                layerList[layer] = selectedLayers.Contains(layer);
            }
            foreach (string layer in selectedLayers)
            {
                layerList[layer] = true;
            }
            this.ImageDrawingLayerList = layerList;
            return imagePath;
        }

        /// <summary>
        /// Draws the DXF's shown layers, each in its colour, into one drawing group. The file is
        /// parsed only when it differs from the last one, so layer choices made in the layer window
        /// hold for the redraw. Pens are thinned by the scale so lines keep their width on screen.
        /// </summary>
        public DrawingGroup GetDrawingGroupObject(double scale, string dxfFilePath, int maxWidth, int maxHeight)
        {
            if (this.cadReader == null || this.DxfFilePath != dxfFilePath)
            {
                ICADReaderWPF reader = new DXFReaderWPF();
                if (!reader.StartImport(dxfFilePath, maxWidth, maxHeight))
                {
                    throw new ApplicationException("DXF Parse failed");
                }
                this.cadReader = reader;
                this.DxfFilePath = dxfFilePath;
                this.cadSize = reader.DXFFileSize();
            }

            DrawingGroup drawingGroup = new DrawingGroup();
            double thicknessScale = scale > 0 ? scale : 1;
            foreach (CADLayerInfo layer in this.cadReader.GetCADLayers().Values)
            {
                if (layer.LayerStatus)
                {
                    Pen pen = new Pen(new SolidColorBrush(layer.LayerColor), layer.LineThickness / thicknessScale);
                    drawingGroup.Children.Add(new GeometryDrawing(null, pen, layer.CADElementsGroup));
                }
            }
            return drawingGroup;
        }

        /// <summary>
        /// Size of the last DXF converted or drawn.
        /// </summary>
        public Size GetCADSize()
        {
            return this.cadSize;
        }

        /// <summary>
        /// Layer name and whether it is drawn, for the kind of drawing in use.
        /// </summary>
        public Dictionary<string, bool> GetCurrentLayerList()
        {
            if (this.CADDrawingType == CADDrawingType.ImageDrawing)
            {
                return new Dictionary<string, bool>(this.ImageDrawingLayerList);
            }
            Dictionary<string, bool> layerList = new Dictionary<string, bool>();
            if (this.cadReader != null)
            {
                foreach (KeyValuePair<string, CADLayerInfo> layer in this.cadReader.GetCADLayers())
                {
                    layerList[layer.Key] = layer.Value.LayerStatus;
                }
            }
            return layerList;
        }

        /// <summary>
        /// A new layer window for the current layers, placed under the button that opened it.
        /// Returns null when there are no layers to show.
        /// </summary>
        public Layerlistwindow InitializeLayerListWindow(FrameworkElement parent)
        {
            Layerlistwindow layerListWindow;
            if (this.CADDrawingType == CADDrawingType.ImageDrawing)
            {
                if (this.ImageDrawingLayerList == null || this.ImageDrawingLayerList.Count == 0)
                {
                    return null;
                }
                layerListWindow = new Layerlistwindow(this.ImageDrawingLayerList);
            }
            else
            {
                if (this.cadReader == null || this.cadReader.GetCADLayers().Count == 0)
                {
                    return null;
                }
                layerListWindow = new Layerlistwindow(this.cadReader.GetCADLayers());
            }
            layerListWindow.Title = StringResourcesLibrary.DXF_LAYERS;
            layerListWindow.WindowStartupLocation = WindowStartupLocation.Manual;
            if (PresentationSource.FromVisual(parent) != null)
            {
                Point position = parent.PointToScreen(new Point(0, parent.ActualHeight));
                layerListWindow.Left = position.X;
                layerListWindow.Top = position.Y;
            }
            return layerListWindow;
        }

        /// <summary>
        /// Shows the layer window and returns once it is closed or hidden (Reimport, Esc, or the
        /// mouse leaving it).
        /// </summary>
        public void ShowLayerList(Layerlistwindow layerListWindow)
        {
            layerListWindow.ShowDialog();
        }
    }
}

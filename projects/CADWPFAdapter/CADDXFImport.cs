using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Controls;
using DXFImport;
using System.Windows.Shapes;
using Microsoft.Win32;
using System.IO ;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using static DXFImport.Utilities;
using System.Globalization;

namespace CADWPFAdapter
{
    /// <summary>
    /// classs for reading data from the dxf file or jpg/jpeg file
    /// </summary>
    public class CADDXFImport : Window
    {
        #region Variables
        /// <summary>
        /// a list of dxf file objects
        /// </summary>
        public Dictionary<string, CADLayerInfo> CADLayersInfo
        {
            // CADLayersInfo and the public CADLayersinfo field are the same dictionary under two
            // names; replacing it through either one replaces it for both, and AddToLayer only
            // adds shapes while it is non-null.
            get { return CADLayersinfo; }
            set { CADLayersinfo = value; }
        }

        /// <summary>
        /// Compared with the lower-cased extension, so a file ending in ".DXF" is read as a
        /// drawing too.
        /// </summary>
        const string DXF = ".dxf";
        /// <summary>
        /// The filter lists upper-case *.JPEG but not *.JPG; the image extension check in
        /// OpenDXFFile compares case-sensitively, so a new spelling has to be added both here and
        /// to the extension constants.
        /// </summary>
        const string FILTEREDFILES = "DXF (.dxf)|*.dxf|JPEG (*.jpg,*.jpeg)|*.jpg;*.JPEG";
        const string jpg = ".jpg";
        const string JPEG = ".JPEG";
        const string JPG = ".JPG";
        const string jpeg = ".jpeg";
        const string FileName = "CADDXFImport";
     
        /// <summary>
        /// Collects the ellipse, line and text geometries of every layer in one group; polylines,
        /// solids and arcs are never added here, only to their layers.
        /// </summary>
        public GeometryGroup GeometryGroup = new System.Windows.Media.GeometryGroup();
        public System.Collections.Generic.Dictionary<string, CADLayerInfo> CADLayersinfo = new Dictionary<string, CADLayerInfo>();

        /// <summary>
        /// binary image from the given file name
        /// </summary>
        public System.Windows.Controls.Image Imagefile
        {
            get;
            set;
        }
        private Layers DxFLayerName;
        private List<System.Windows.Point> PolylinePointslist;
        private List<System.Windows.Point> SolidPointslist;
        public string ImportedFileName = String.Empty;
        private string OpenDialogFileFullPath = string.Empty;
        private IList<Layers> CADLayerStructure;
        public bool DxFResult { get; set; }
        /// <summary>
        /// Passed to the drawing reader as the largest width and height of the parsed drawing.
        /// </summary>
        private int maxWidth = 1000;
        private int maxHeight = 1000;
        public string ExportedFilePath = String.Empty;

        private PathFigureCollection pathfigurecollection = new PathFigureCollection();
        private PathGeometry PathGeometry = new PathGeometry();

        /// <summary>
        /// One layer's colour, name and shapes; LayerPath wraps LayerGeometries, so shapes added
        /// after the path is built also appear in it.
        /// </summary>
        public class CADLayerInfo
        {
            public System.Windows.Media.Color LayerColor;
            public string LayerName;
            public LineType LineType;
            public bool Hidden;
            public bool Locked;
            public bool LayerStatus;
            public int LayerID;

            public GeometryGroup LayerGeometries ;
            public CADLayerInfo()
            {
                LayerGeometries = new GeometryGroup ();
                LayerColor = new System.Windows.Media.Color();
                LayerName = string.Empty;
            }

            /// <summary>
            /// Each read builds a new Path over LayerGeometries; the layer's ID, status and flags
            /// stay as AddToLayer set them.
            /// </summary>
            public System.Windows.Shapes.Path LayerPath
            {
                get
                {
                    System.Windows.Shapes.Path path = new System.Windows.Shapes.Path();
                    BrushConverter brushConverter = new BrushConverter();
                    // Color.ToString gives an "#AARRGGBB" string, which BrushConverter parses back
                    // into a brush of the same colour with the same alpha.
                    System.Windows.Media.SolidColorBrush solidBrush = brushConverter.ConvertFromString(LayerColor.ToString()) as SolidColorBrush;
                     path.Data = LayerGeometries;

                     path.Stroke = solidBrush ;
                     path.StrokeThickness = 0.7;
                     return path;
                 }
            }
        }
        public enum LineType
        {
            None,
            Solid,
            DashLine
        }

        #endregion Variables


        #region Add DXF Layers
        #region AddToLayer METHOD

        /// <summary>
        /// Puts one geometry into the layer with this name, creating the layer on first use;
        /// returns false when the dictionary is null or the add throws.
        /// </summary>
        private bool AddToLayer(System.Windows.Media.Geometry Geometry, string LayerName, System.Windows.Media.Color Color)

        {
            bool blnResult = false;
            try
            {
                if (CADLayersInfo != null)
                {


                    #region  Add to Layer with Existing Name

                    // The first shape on a layer fixes its colour; later shapes on that layer keep
                    // the layer colour whatever their own colour is.
                    if (CADLayersInfo.ContainsKey(LayerName))
                    {
                        CADLayersInfo[LayerName].LayerGeometries.Children.Add(Geometry);//Adding into existing layer list.
                        blnResult = true;
                    }

                    #endregion  Add to Layer with Existing Name

                    #region  Add to Layer with New Name

                    else if (!CADLayersInfo.ContainsKey(LayerName))
                    {
                        CADLayerInfo objLayerInfo = new CADLayerInfo();

                        objLayerInfo.LayerColor = Color;
                        objLayerInfo.LayerName = LayerName;
                        // If several entries share the name, the last match wins; if none match,
                        // LayerID and LayerStatus stay 0 and false.
                        foreach (Layers item in CADLayerStructure)
                        {
                            if (LayerName == item.sLayerName)
                            {
                                objLayerInfo.LayerID = item.iLayerID;
                                objLayerInfo.LayerStatus = item.bStatus;
                            }
                        }
                        objLayerInfo.LayerGeometries.Children.Add(Geometry);
                        CADLayersInfo.Add(LayerName, objLayerInfo);
                        blnResult = true;
                    }

                    #endregion  Add to Layer with New Name

                }
            }
            catch (Exception Ex)
            {
                // Errors are only logged, so the caller sees just the false result and the shape
                // is dropped.
                Logger.WriteLog(LogType.ERROR, Ex.Message);
            }
            return blnResult;
        }
        #endregion AddToLayer METHOD
        #endregion

        #region Open Dxf File
        #region OpenDXFFileMethod
        /// <summary>
        /// open the file based on given file name
        /// </summary>
        /// <param name="Result">true, if the file is opened properly</param>
        /// <returns></returns>
        public bool OpenDXFFile(bool Result)
        {

            // Both paths are set on every call, even when the dialog is cancelled.
            OpenDialogFileFullPath = AppDomain.CurrentDomain.BaseDirectory;
            ExportedFilePath = System.Windows.Forms.Application.StartupPath;
            DxFResult = false;

            Microsoft.Win32.OpenFileDialog objOpenDXFFile = new Microsoft.Win32.OpenFileDialog();
            objOpenDXFFile.Filter = FILTEREDFILES;
            bool? bln = objOpenDXFFile.ShowDialog();
            if (bln == true)
            {
                // Earlier layers are cleared only after a file is picked, so cancelling keeps the
                // previous drawing's layers.
                Clearvalues();
                OpenDialogFileFullPath = objOpenDXFFile.FileName;

                ImportedFileName = objOpenDXFFile.FileName;
                System.IO.FileInfo info = new System.IO.FileInfo(OpenDialogFileFullPath);
                try
                {
                    if (info.Extension.ToLower() == DXF)
                    {
                        // ParseImportedFile reports success by setting DxFResult; the Result
                        // parameter only receives a copy of it, and the method returns DxFResult.
                        ParseImportedFile(ImportedFileName, maxWidth, maxHeight, DxFResult);
                        Result = DxFResult;
                    }
                    else if (info.Extension == jpg || info.Extension == JPEG || info.Extension == JPG || info.Extension == jpeg)
                    {
                        Imagefile = new System.Windows.Controls.Image();
                        // The bitmap is created from an absolute file URI; a file that cannot be
                        // decoded throws here and ends in the message box below.
                        Imagefile.Source = new BitmapImage(new Uri(ImportedFileName));
                        DxFResult = true;

                    }
                    else
                    {
                        System.Windows.MessageBox.Show("please select *DxF or *jpg/*jpeg files", FileName);
                    }
                }
                catch (Exception Ex)
                {
                    System.Windows.MessageBox.Show(Ex.ToString(), FileName);
                }
            }

            // DxFResult is reset above, so a cancel, failed parse or wrong file type returns false
            // even after an earlier success.
            return DxFResult;
        }
        #endregion

        #region Parse Imported File Method
        #region ARGS CLASS
        internal class ImportFileArgs
        {
            internal string ImportedFile;
            internal int maxWidth;
            internal int maxHeight;
            internal string DefaultCADLayers;
        }
        #endregion

        /// <summary>
        /// parsing the selected file, get the required data and bind the data into an image
        /// </summary>
        /// <param name="importedFileName">selected file for parsing</param>
        /// <param name="maxWidth">width of the file</param>
        /// <param name="maxheight">height on the file</param>
        /// <param name="Result">sucess or failure message</param>
        /// <returns></returns>
        private bool ParseImportedFile(string importedFileName, int maxWidth, int maxheight, bool Result)
        {
            // Only the file, width and height are filled in; DefaultCADLayers is left null.
            ImportFileArgs _ImportFileArgs = new ImportFileArgs();
            _ImportFileArgs.ImportedFile = importedFileName;
            _ImportFileArgs.maxWidth = maxWidth;
            _ImportFileArgs.maxHeight = maxheight;

            ICADReader drawingReader = new DrawingGenerator(_ImportFileArgs.ImportedFile, _ImportFileArgs.maxWidth, _ImportFileArgs.maxHeight);
            if (drawingReader.IsParseSuccess == true)
            {
                // Shapes come back through ShapeDrawn while GetDrawingObject runs, so the handler
                // has to be attached before that call and the layer structure set before any shape
                // reaches AddToLayer.
                drawingReader.ShapeDrawn += new DrawShapeHandler(drawingReader_ShapeDrawn);


                this.CADLayerStructure = drawingReader.LayerStructure;

                // The 1.0 passed in is a scale factor, so shapes come back at the size the reader
                // parsed them.
                drawingReader.GetDrawingObject(Convert.ToSingle(1.00));
                // Removing a newly built delegate works because delegates for the same method on
                // the same object compare equal, so the handler attached above is the one removed.
                drawingReader.ShapeDrawn -= new DrawShapeHandler(drawingReader_ShapeDrawn);
                Result = true;
                DxFResult = Result;
            }
            // On a failed parse this returns DxFResult as OpenDXFFile left it, false.
            return DxFResult;
        }
        #endregion
        #endregion Open Dxf File

        #region Geometry Conversion
        #region DERIVING THE OBJECTS
        #region DXF LAYER OBJECTS

        /// <summary>
        /// starting point for the conversion of dxf layers
        /// </summary>
        /// <param name="arg">ShapeEventArgs class object</param>
        private void drawingReader_ShapeDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            // Shapes of any other type, including circles, are ignored; CircleDrawn is never
            // called from here.
            switch (arg.Shepetype)
            {
                case DXFImport.ImageDrawing.Shapetype.Ellipse:
                    {
                        EllipseDrawn(arg);
                    }
                    break;
                case DXFImport.ImageDrawing.Shapetype.PolyLine:
                    {
                        PolyLineDrawn(arg);
                    }
                    break;
                case DXFImport.ImageDrawing.Shapetype.Solid:
                    {
                        SolidDrawn(arg);
                    }
                    break;
                case DXFImport.ImageDrawing.Shapetype.Arc:
                    {
                        ArcDrawn(arg);
                    }
                    break;
                case DXFImport.ImageDrawing.Shapetype.Line:
                    {
                        LineDrawn(arg);
                    }
                    break;
                case DXFImport.ImageDrawing.Shapetype.String:
                    {
                        StringDrawn(arg);
                    }

                    break;
            }
        }

        /// <summary>
        /// conversion of ellipse object to layer geometry
        /// </summary>
        /// <param name="arg">the ShapeEventArgs class is the class to holds which shape is being drawn along with the points and additional propeties.
        /// The event will be there for every shapes drawn </param>
        private void EllipseDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if ((arg.LayerName != null))
            {
                EllipseGeometry _EllipseGeometry = new EllipseGeometry();
                // Points[0] is taken as the centre and Width and Height as the radii, not as
                // diameters.
                _EllipseGeometry.Center = new System.Windows.Point(arg.Points[0].X, arg.Points[0].Y);
                _EllipseGeometry.RadiusX = arg.Width;
                _EllipseGeometry.RadiusY = arg.Height;

                GeometryGroup.Children.Add(_EllipseGeometry as Geometry);// Adding all the elements in single geometry 


                // Converts the GDI+ line colour to a WPF colour, keeping alpha; it becomes the
                // layer colour only if this layer is new.
                System.Windows.Media.Color mediaColors = System.Windows.Media.Color.FromArgb(arg.LineColor.A, arg.LineColor.R, arg.LineColor.G, arg.LineColor.B);
                AddToLayer(_EllipseGeometry, arg.LayerName, mediaColors);
            }
        }
        /// <summary>
        /// conversion of polyline obect to layer geometry
        /// </summary>
        /// <param name="arg">the ShapeEventArgs class is the class to holds which shape is being drawn along with the points and additional propeties.
        /// The event will be there for every shapes drawn  </param>
        private void PolyLineDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                System.Windows.Point LinePoints;
                LinePoints = new System.Windows.Point();
                PathFigure myPathFigure = new PathFigure();
                PathGeometry PathGeometry = new PathGeometry();
                PolyLineSegment myPolyLineSegment = new PolyLineSegment();
                // A new list per shape; the field keeps only the points of the last polyline
                // drawn.
                PolylinePointslist = new List<System.Windows.Point>();
                foreach (System.Drawing.PointF Polylinepoint in arg.Points)
                {
                    LinePoints = new System.Windows.Point(Polylinepoint.X, Polylinepoint.Y);
                    PolylinePointslist.Add(LinePoints);

                }
                System.Windows.Point[] objPoint = PolylinePointslist.ToArray();
                myPolyLineSegment.Points = new System.Windows.Media.PointCollection(objPoint);

                // The figure starts at the first point. An empty point list throws here.
                myPathFigure.StartPoint = new System.Windows.Point(objPoint[0].X, objPoint[0].Y);//from where the line has to start

                myPathFigure.Segments.Add(myPolyLineSegment);
                // pathfigurecollection only accumulates figures and is not read anywhere else in
                // this class.
                pathfigurecollection.Add(myPathFigure);
                System.Windows.Media.Color mediaColors = System.Windows.Media.Color.FromArgb(arg.LineColor.A, arg.LineColor.R, arg.LineColor.G, arg.LineColor.B);
                PathGeometry.Figures.Add(myPathFigure);
                AddToLayer(PathGeometry, arg.LayerName, mediaColors);

            }
        }
        /// <summary>
        /// conversion of solid object to layer geometry
        /// </summary>
        /// <param name="arg">the ShapeEventArgs class is the class to holds which shape is being drawn along with the points and additional propeties.
        /// The event will be there for every shapes drawn  </param>
        private void SolidDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                System.Windows.Point LinePoints;
                LinePoints = new System.Windows.Point();
                PathFigure myPathFigure = new PathFigure();
                PathGeometry PathGeometry = new PathGeometry();
                PolyLineSegment myPolyLineSegment = new PolyLineSegment();
                SolidPointslist = new List<System.Windows.Point>();


                foreach (System.Drawing.PointF Polylinepoint in arg.Points)
                {

                    LinePoints = new System.Windows.Point(Polylinepoint.X, Polylinepoint.Y);
                    SolidPointslist.Add(LinePoints);

                }

                System.Windows.Point[] objPoint = SolidPointslist.ToArray();
                myPolyLineSegment.Points = new System.Windows.Media.PointCollection(objPoint);

                // As for polylines, the figure starts at the first point.
                myPathFigure.StartPoint = new System.Windows.Point(objPoint[0].X, objPoint[0].Y);//from where the line has to start

                myPathFigure.Segments.Add(myPolyLineSegment);
                pathfigurecollection.Add(myPathFigure);

                System.Windows.Media.Color mediaColors = System.Windows.Media.Color.FromArgb(arg.LineColor.A, arg.LineColor.R, arg.LineColor.G, arg.LineColor.B);

                PathGeometry.Figures.Add(myPathFigure);
                AddToLayer(PathGeometry, arg.LayerName, mediaColors);
            }

        }
        /// <summary>
        /// conversion of line object to layer geometry
        /// </summary>
        /// <param name="arg">the ShapeEventArgs class is the class to holds which shape is being drawn along with the points and additional propeties.
        /// The event will be there for every shapes drawn  </param>
        private void LineDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                LineGeometry _LineGeometry = new LineGeometry(); ;
                // Needs at least two points; only Points[0] and Points[1] are used.
                _LineGeometry.StartPoint = new System.Windows.Point(arg.Points[0].X, arg.Points[0].Y);//from center x,y values
                _LineGeometry.EndPoint = new System.Windows.Point((arg.Points[1].X), arg.Points[1].Y);
                GeometryGroup.Children.Add(_LineGeometry as Geometry);


                System.Windows.Media.Color mediaColors = System.Windows.Media.Color.FromArgb(arg.LineColor.A, arg.LineColor.R, arg.LineColor.G, arg.LineColor.B);
                AddToLayer(_LineGeometry, arg.LayerName, mediaColors);

            }
        }
        /// <summary>
        /// conversion of Arc object to layer geometry
        /// </summary>
        /// <param name="arg">the ShapeEventArgs class is the class to holds which shape is being drawn along with the points and additional propeties.
        /// The event will be there for every shapes drawn  </param>
        private void ArcDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                PathFigure arcPathFigure = new PathFigure();
                PathGeometry arcGeometry = new PathGeometry();
                ArcSegment arcSegment = new ArcSegment();

                // Converts degrees to radians: 0.017453292519943295 is pi/180, so 90 degrees gives
                // about 1.5708.
                double startangle = Convert.ToDouble(0.017453292519943295 * arg.Angle);
                double sweepdirection = Convert.ToDouble(0.017453292519943295 * arg.SweepDirection);

                // Width and Height are taken as diameters here, unlike the ellipse, where they are
                // radii.
                double radiusx = arg.Width / 2;
                double radiusy = arg.Height / 2;
                double startsangleRadianx, startsangleRadiany, endsangleRadianx, endsangleRadiany;


                // Points[0] is taken as the top-left of the bounding box, so centre = Points[0] +
                // radius; e.g. Points[0]=(0,0), Width=Height=10, Angle=0 gives start (10,5).
                startsangleRadianx = arg.Points[0].X + radiusx + System.Math.Cos(startangle) * radiusx;
                startsangleRadiany = arg.Points[0].Y + radiusy + System.Math.Sin(startangle) * radiusy;
                // The end angle is start plus sweep; with the example above and a sweep of 90 the
                // end is (5,10).
                endsangleRadianx = arg.Points[0].X + radiusx + System.Math.Cos(startangle + sweepdirection) * radiusx;
                endsangleRadiany = arg.Points[0].Y + radiusy + System.Math.Sin(startangle + sweepdirection) * radiusy;

                arcPathFigure.StartPoint = new System.Windows.Point(startsangleRadianx, startsangleRadiany);//from where the line has to start
                arcSegment.Point = new System.Windows.Point(endsangleRadianx, endsangleRadiany);

                arcSegment.Size = new System.Windows.Size(arg.Width / 2, arg.Height / 2);// start point of the arc
                // The sweep in degrees is also used as the ellipse rotation, which changes nothing
                // when Width equals Height.
                arcSegment.RotationAngle = arg.SweepDirection;   // rotation angle of the arc 

                // WPF picks between the two possible arcs through the end points; more than 180
                // degrees of sweep needs the large one.
                if (System.Math.Abs(arg.SweepDirection) > 180)// larger arc if it is greater than
                {
                    arcSegment.IsLargeArc = true;
                }
                // Always clockwise, whatever the sign of the sweep; a negative sweep only moves
                // the end point.
                arcSegment.SweepDirection = System.Windows.Media.SweepDirection.Clockwise;//clockwawise direction
                arcPathFigure.Segments.Add(arcSegment);// adding all the arcs
                pathfigurecollection.Add(arcPathFigure);// adding all arc points in the PathFigureCollection
                arcGeometry.Figures.Add(arcPathFigure);// adding all the figures ih the arc PathFigures

                System.Windows.Media.Color mediaColors = System.Windows.Media.Color.FromArgb(arg.LineColor.A, arg.LineColor.R, arg.LineColor.G, arg.LineColor.B);
                AddToLayer(arcGeometry, arg.LayerName, mediaColors);
            }
        }
        /// <summary>
        /// conversion of Circle object to layer geometry
        /// </summary>
        /// <param name="arg">the ShapeEventArgs class is the class to holds which shape is being drawn along with the points and additional propeties.
        /// The event will be there for every shapes drawn  </param>
        private void CircleDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                EllipseGeometry CircleGeometry = new EllipseGeometry();
                CircleGeometry.Center = new System.Windows.Point(arg.Points[0].X, arg.Points[0].Y);//from center x,y values
                CircleGeometry.RadiusX = arg.Width;
                CircleGeometry.RadiusY = arg.Height;
                GeometryGroup.Children.Add(CircleGeometry as Geometry);
                System.Windows.Media.Color mediaColors = System.Windows.Media.Color.FromArgb(arg.LineColor.A, arg.LineColor.R, arg.LineColor.G, arg.LineColor.B);
                AddToLayer(CircleGeometry, arg.LayerName, mediaColors);
            }
        }
        /// <summary>
        /// conversion of text object to layer geometry
        /// </summary>
        /// <param name="arg">the ShapeEventArgs class is the class to holds which shape is being drawn along with the points and additional propeties.
        /// The event will be there for every shapes drawn  </param>
        private void StringDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                System.Windows.Media.Color mediaColors = System.Windows.Media.Color.FromArgb(arg.LineColor.A, arg.LineColor.R, arg.LineColor.G, arg.LineColor.B);
                System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
                System.Windows.Media.SolidColorBrush solidBrush = brushConverter.ConvertFromString(mediaColors.ToString()) as SolidColorBrush;
                // Text is laid out with en-US culture and left-to-right flow whatever the system
                // culture, at the reader's font family and size.
                System.Windows.Media.FormattedText formattedText = new System.Windows.Media.FormattedText(arg.CADString, CultureInfo.GetCultureInfo("en-us"), System.Windows.FlowDirection.LeftToRight, new Typeface(arg.family.ToString()), arg.emSize, solidBrush);
                // BuildGeometry turns the glyphs into outlines placed at the layout rectangle's
                // top-left, so text is stroked like any other shape.
                System.Windows.Media.Geometry geometry = formattedText.BuildGeometry(new System.Windows.Point(arg.layoutRect.X, arg.layoutRect.Y));
                GeometryGroup.Children.Add(geometry);

                AddToLayer(geometry, arg.LayerName, mediaColors);
            }
        }
        #endregion DXF LAYER OBJECTS
        #endregion DERIVING THE OBJECTS
        #endregion Geometry Conversion
        /// <summary>
        /// Only the layer dictionary is cleared; GeometryGroup and pathfigurecollection keep shapes
        /// from earlier files.
        /// </summary>
        public void Clearvalues() { CADLayersInfo.Clear(); }

        /// <summary>
        /// rounds the given point to whole-number coordinates
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static System.Windows.Point Round(System.Drawing.PointF value)
        {
            // Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4; the (int) cast
            // then overflows for values outside the int range.
            System.Windows.Point vectToRound = new System.Windows.Point((int)Math.Round(value.X), (int)Math.Round(value.Y));
            return vectToRound;
        }

    }
}

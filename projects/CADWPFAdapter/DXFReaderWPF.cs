/*
 * Turns a DXF drawing into WPF content. StartImport(path, maxWidth, maxHeight) first loads the
 * drawing's layer table into a dictionary keyed by layer name. It then has the parser raise shape
 * events, and the handlers convert each shape into a frozen WPF Geometry appended to its layer's
 * group. The collected layers are read back either as Path shapes or as one DrawingImage in the
 * shared Image. The other two StartImport overloads skip that path: they empty a temp folder under
 * the application directory, hand it to the parser and return a .jpg path inside it together with
 * the drawing size. One of them also returns the layer names. GetImageSource loads such a file
 * into the same shared Image.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DXFImport;
using System.IO;
using System.Globalization;
using System.Windows.Media.Imaging;
using System.Drawing;
using System;
using System.Linq;
using static DXFImport.Utilities;

namespace CADWPFAdapter
{
    public class DXFReaderWPF : ICADReaderWPF
    {
        /// <summary>
        /// Layer name to layer data; filled by CreateLayers and appended to by AddToLayer, never
        /// cleared, so a second import on one instance adds to the layers already present.
        /// </summary>
        Dictionary<string, CADLayerInfo> cadLayersInfo;
        /// <summary>
        /// One Image instance that both GetImage and GetImageSource write into, so a caller still
        /// holding it sees the newest source.
        /// </summary>
        System.Windows.Controls.Image image;
       
        /// <summary>
        /// Width and height reported by the parser on the last successful import; stays (0,0) until
        /// then.
        /// </summary>
        System.Windows.Size dxfFileSize;

        public DXFReaderWPF()
        {
            cadLayersInfo = new Dictionary<string, CADLayerInfo>();
            image = new System.Windows.Controls.Image();
        }

        /// <summary>
        /// Shape types not listed here are ignored, so their shapes never reach a layer.
        /// </summary>
        void drawingReader_ShapeDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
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

        void EllipseDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                // Points[0] is the centre and Width/Height become the two radii as given.
                EllipseGeometry ellipseGeometry = new EllipseGeometry();
                ellipseGeometry.Center = new System.Windows.Point(arg.Points[0].X, arg.Points[0].Y);
                ellipseGeometry.RadiusX = arg.Width;
                ellipseGeometry.RadiusY = arg.Height;
                
                // A frozen Freezable can no longer change and can be used from threads other than
                // the one that built it.
                if (ellipseGeometry.CanFreeze)
                {
                    ellipseGeometry.Transform.Freeze();
                    ellipseGeometry.Freeze();
                }
                AddToLayer(arg.LayerName, ellipseGeometry);
            }
        }

        void PolyLineDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                // Each point is copied into the polyline segment, including the first one, which
                // is also the figure's StartPoint, so the first leg has zero length.
                List<System.Windows.Point> PolylinePointslist = new List<System.Windows.Point>();
                PathFigureCollection pathfigurecollection = new PathFigureCollection();
                System.Windows.Point LinePoints;
                LinePoints = new System.Windows.Point();
                PathFigure myPathFigure = new PathFigure();
                PathGeometry PathGeometry = new PathGeometry();
                PolyLineSegment myPolyLineSegment = new PolyLineSegment();

                foreach (System.Drawing.PointF Polylinepoint in arg.Points)
                {
                    LinePoints = new System.Windows.Point(Polylinepoint.X, Polylinepoint.Y);
                    PolylinePointslist.Add(LinePoints);

                }
                System.Windows.Point[] objPoint = PolylinePointslist.ToArray();
                myPolyLineSegment.Points = new System.Windows.Media.PointCollection(objPoint);

                // An empty point list throws IndexOutOfRangeException here; nothing in this
                // handler catches it.
                myPathFigure.StartPoint = new System.Windows.Point(objPoint[0].X, objPoint[0].Y);//from where the line has to start

                myPathFigure.Segments.Add(myPolyLineSegment);
                pathfigurecollection.Add(myPathFigure);
                
                PathGeometry.Figures.Add(myPathFigure);
                // The segments are frozen before the figure and the figure before the geometry, so
                // the whole path is immutable when it reaches the layer.
                if (myPathFigure.Segments.CanFreeze)
                {
                    myPathFigure.Segments.Freeze();
                    myPathFigure.Freeze(); 
                }
                if (PathGeometry.CanFreeze)
                {
                    myPathFigure.Segments.Freeze();
                    PathGeometry.Freeze(); 
                }

                AddToLayer(arg.LayerName, PathGeometry);
            }
        }

        void SolidDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                // Same construction as PolyLineDrawn: one open figure through all points, starting
                // at the first point.
                List<System.Windows.Point> SolidPointslist;
                PathFigureCollection pathfigurecollection = new PathFigureCollection();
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

                myPathFigure.StartPoint = new System.Windows.Point(objPoint[0].X, objPoint[0].Y);//from where the line has to start

                myPathFigure.Segments.Add(myPolyLineSegment);
                pathfigurecollection.Add(myPathFigure);

                PathGeometry.Figures.Add(myPathFigure);
                if (myPathFigure.Segments.CanFreeze)
                {
                    myPathFigure.Segments.Freeze();
                    myPathFigure.Freeze(); 
                }
                // Freezing the Figures collection before the geometry makes the whole tree
                // read-only.
                if (PathGeometry.Figures.CanFreeze)
                {
                    PathGeometry.Figures.Freeze();
                    PathGeometry.Freeze(); 
                }
                AddToLayer(arg.LayerName, PathGeometry);
            }
        }

        void LineDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                // Needs at least two points, Points[0] as start and Points[1] as end; fewer
                // throws.
                LineGeometry lineGeometry = new LineGeometry(); ;
                GeometryGroup lineGeometryGroup = new GeometryGroup();
                lineGeometry.StartPoint = new System.Windows.Point(arg.Points[0].X, arg.Points[0].Y);//from center x,y values
                lineGeometry.EndPoint = new System.Windows.Point((arg.Points[1].X), arg.Points[1].Y);
                if (lineGeometry.CanFreeze)
                {
                    lineGeometry.Freeze(); 
                }
                AddToLayer(arg.LayerName, lineGeometry);
            }
        }

        void ArcDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                PathFigure arcPathFigure = new PathFigure();
                PathGeometry arcGeometry = new PathGeometry();
                ArcSegment arcSegment = new ArcSegment();
                PathFigureCollection pathfigurecollection = new PathFigureCollection();

                // The angle values are scaled into radians for Math.Cos and Math.Sin, while the
                // raw SweepDirection is still compared with 180 further down.
                double startangle = Convert.ToDouble(0.017453292519943295 * arg.Angle);
                double sweepdirection = Convert.ToDouble(0.017453292519943295 * arg.SweepDirection);

                // Points[0] is the top-left of the arc's bounding box, so the centre is Points[0]
                // plus half the width and half the height.
                double radiusx = arg.Width / 2;
                double radiusy = arg.Height / 2;
                double startsangleRadianx, startsangleRadiany, endsangleRadianx, endsangleRadiany;

                // Example: Points[0]=(0,0), Width=20, Height=10, Angle=0, SweepDirection=90 gives
                // rx=10 and ry=5, a start of (20,5), an end of (10,10) and Size (10,5).
                startsangleRadianx = arg.Points[0].X + radiusx + System.Math.Cos(startangle) * radiusx;
                startsangleRadiany = arg.Points[0].Y + radiusy + System.Math.Sin(startangle) * radiusy;
                endsangleRadianx = arg.Points[0].X + radiusx + System.Math.Cos(startangle + sweepdirection) * radiusx;
                endsangleRadiany = arg.Points[0].Y + radiusy + System.Math.Sin(startangle + sweepdirection) * radiusy;


                arcPathFigure.StartPoint = new System.Windows.Point(startsangleRadianx, startsangleRadiany);//from where the line has to start
                arcSegment.Point = new System.Windows.Point(endsangleRadianx, endsangleRadiany);
                arcSegment.Size = new System.Windows.Size(arg.Width / 2, arg.Height / 2);// start point of the arc
                arcSegment.RotationAngle = arg.SweepDirection;   // rotation angle of the arc 

                // A sweep over 180 in either direction needs the large arc, because the end points
                // alone leave two possible arcs.
                if (System.Math.Abs(arg.SweepDirection) > 180)// larger arc if it is greater than
                {
                    arcSegment.IsLargeArc = true;
                }
                arcSegment.SweepDirection = System.Windows.Media.SweepDirection.Clockwise;//clockwawise direction

                arcPathFigure.Segments.Add(arcSegment);// adding all the arcs
                pathfigurecollection.Add(arcPathFigure);// adding all arc points in the PathFigureCollection
                arcGeometry.Figures.Add(arcPathFigure);// adding all the figures ih the arc PathFigures
                
                if (arcSegment.CanFreeze)
                {
                    arcSegment.Freeze();
                }
                if (arcGeometry.CanFreeze)
                {
                    arcGeometry.Freeze();
                }
                AddToLayer(arg.LayerName, arcGeometry);
            }
        }

        void CircleDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                // Points[0] is the centre and Width and Height are used as radii, as in
                // EllipseDrawn.
                EllipseGeometry CircleGeometry = new EllipseGeometry();
                GeometryGroup CircleGeometryGroup = new GeometryGroup();
                CircleGeometry.Center = new System.Windows.Point(arg.Points[0].X, arg.Points[0].Y);//from center x,y values
                CircleGeometry.RadiusX = arg.Width;
                CircleGeometry.RadiusY = arg.Height;
                AddToLayer(arg.LayerName, CircleGeometry);
            }
        }

        void StringDrawn(DXFImport.ImageDrawing.ShapeEventArgs arg)
        {
            if (arg.LayerName != null)
            {
                // Color.ToString gives a "#AARRGGBB" string that BrushConverter parses back into a
                // brush, which FormattedText needs.
                System.Windows.Media.Color mediaColors = System.Windows.Media.Color.FromArgb(arg.LineColor.A, arg.LineColor.R, arg.LineColor.G, arg.LineColor.B);
                System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
                System.Windows.Media.SolidColorBrush solidBrush = brushConverter.ConvertFromString(mediaColors.ToString()) as SolidColorBrush;
                // Culture en-us, left-to-right flow, the font family name, and emSize as the text
                // size.
                System.Windows.Media.FormattedText formattedText = new System.Windows.Media.FormattedText(arg.CADString, CultureInfo.GetCultureInfo("en-us"), System.Windows.FlowDirection.LeftToRight, new Typeface(arg.family.ToString()), arg.emSize, solidBrush);
                // BuildGeometry turns the text into outlines whose origin is the layoutRect
                // corner, so the text can share a layer's GeometryGroup with the other shapes.
                System.Windows.Media.Geometry geometry = formattedText.BuildGeometry(new System.Windows.Point(arg.layoutRect.X, arg.layoutRect.Y));
                if (solidBrush.CanFreeze)
                {
                    solidBrush.Freeze();
                }
                if (geometry.CanFreeze)
                {
                    geometry.Freeze();
                }                
                AddToLayer(arg.LayerName, geometry);
            }
        }

        /// <summary>
        /// Only layers created by CreateLayers are filled, so geometry whose layer name is not in
        /// the parser's layer table, or arrives before CreateLayers has run, is dropped without
        /// notice.
        /// </summary>
        private void AddToLayer(string layerName, Geometry cadElement)
        {
            if ((cadLayersInfo != null) && (cadLayersInfo.Count > 0))
            {
                if (cadLayersInfo.ContainsKey(layerName) && cadLayersInfo[layerName] != null)
                {
                    if (cadElement.CanFreeze)
                    {
                        cadElement.Freeze(); 
                    }
                    cadLayersInfo[layerName].CADElementsGroup.Children.Add(cadElement);
                }
            }
        }

        #region ICADDXFReader Members

        /// <summary>
        /// One Path per layer, in dictionary enumeration order, each drawn red at thickness 1
        /// whatever the layer colour; an empty dictionary gives an empty array.
        /// </summary>
        public System.Windows.Shapes.Path[] ConvertToPath()
        {
            System.Windows.Shapes.Path[] cadLayerPaths = new System.Windows.Shapes.Path[cadLayersInfo.Count];
            int index = 0;
            foreach (var layer in cadLayersInfo)
            {
                cadLayerPaths[index] = new System.Windows.Shapes.Path();
                cadLayerPaths[index].Data = layer.Value.CADElementsGroup;
                cadLayerPaths[index].Stroke = System.Windows.Media.Brushes.Red;
                cadLayerPaths[index].StrokeThickness = 1;
                index++;
            }
            return cadLayerPaths;
        }

        private void CreateLayers(ICADReader drawingReader)
        {
            // If a layer name appears twice, the first entry wins and later ones are skipped.
            IList<Layers> layerStruct = drawingReader.LayerStructure;
            if (cadLayersInfo != null)
            {
                foreach (Layers dxfLayer in layerStruct)
                {
                    if (!cadLayersInfo.ContainsKey(dxfLayer.sLayerName))
                    {
                        CADLayerInfo cadLayerInfo = new CADLayerInfo();
                        cadLayerInfo.LayerName = dxfLayer.sLayerName;
                        // The int is read as 32-bit ARGB with the top byte as alpha: 0xFF00FF00 is
                        // opaque green, and a value with a zero top byte gives alpha 0.
                        cadLayerInfo.LayerColor = ConvertToWPFColor(System.Drawing.Color.FromArgb(dxfLayer.iRGBColorNo));
                        cadLayersInfo.Add(cadLayerInfo.LayerName, cadLayerInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the alpha, red, green and blue bytes unchanged from the GDI colour into a WPF
        /// colour.
        /// </summary>
        private System.Windows.Media.Color ConvertToWPFColor(System.Drawing.Color gdiColor)
        {
            return System.Windows.Media.Color.FromArgb(gdiColor.A, gdiColor.R, gdiColor.G, gdiColor.B);
        }

        /// <summary>
        /// Initializes the instance
        /// </summary>
        /// <returns></returns>
        public bool Initilize()
        {
            return true;
        }

        /// <summary>
        /// Parses the selected dxf file.
        /// </summary>
        /// <param name="dxfPath">The DXF path.</param>
        /// <param name="maxWidth">Width of the max.</param>
        /// <param name="maxHeight">Height of the max.</param>
        /// <returns></returns>
        public bool StartImport(string dxfPath, int maxWidth, int maxHeight)
        {
            // Returns false, with nothing else changed, if the parser reports a failed parse.
            bool parseStatus = false;

            ICADReader drawingReader = new DrawingGenerator(dxfPath, maxWidth, maxHeight);
            if (drawingReader.IsParseSuccess == true)
            {
                double intHeight = drawingReader.Height;
                double intWidth =  drawingReader.Width;
                dxfFileSize = new System.Windows.Size(intWidth, intHeight);
                // The handler is attached and CreateLayers runs before GetDrawingObject, because
                // AddToLayer only accepts layers that already exist; with the steps swapped every
                // shape is dropped.
                drawingReader.ShapeDrawn += new DrawShapeHandler(drawingReader_ShapeDrawn);
                CreateLayers(drawingReader);
                drawingReader.GetDrawingObject(Convert.ToSingle(1));
                // Detaching afterwards keeps the parser from calling back into this instance
                // later.
                drawingReader.ShapeDrawn -= new DrawShapeHandler(drawingReader_ShapeDrawn);
                parseStatus = true;
            }
            drawingReader = null;
            return parseStatus;
        }

        /// <summary>
        /// Parses the selected dxf file and extracts all its definitions and geometries.
        /// </summary>
        /// <param name="DXFFilePath">The DXF path.</param>
        /// <param name="size">The size.</param>
        /// <param name="cadLayersList">The cad layers list.</param>
        /// <returns>Image file</returns>
        public string StartImport(string DXFFilePath, ref System.Windows.Size size, ref IList<string> cadLayersList)
        {
            // GetDirectoryName drops the trailing separator of the base directory, for example
            // "C:\App\" becomes "C:\App", before the fixed subfolder name is appended.
            string imagePath = System.IO.Path.GetDirectoryName(System.AppDomain.CurrentDomain.BaseDirectory) + "\\BRISARIADxfTemp";
            // A fresh GUID per call keeps the new image name distinct from earlier ones.
            string fileName = Guid.NewGuid().ToString();
            DirectoryInfo tempFolder;
            // The folder is marked hidden only when it is first created.
            if (!Directory.Exists(imagePath))
            {
                tempFolder = Directory.CreateDirectory(imagePath);
                tempFolder.Attributes = FileAttributes.Hidden;
            }
            else
            {
                tempFolder = new DirectoryInfo(imagePath);
            }
            //Remove all the files from the temporary folder
            foreach (FileInfo file in tempFolder.GetFiles())
            {
                // Every earlier file in the folder is deleted here, and a file still held open
                // makes Delete throw.
                file.Delete();
            }
            ICADReader drawingReader = new DrawingGenerator(DXFFilePath, imagePath, fileName);
            // The ref list is replaced before the parse check, so a caller gets an empty list even
            // when the exception below is thrown; size is only set on success.
            cadLayersList = new List<string>();
            if (drawingReader.IsParseSuccess)
            {
                double intHeight = drawingReader.Height;
                double intWidth = drawingReader.Width;
                dxfFileSize = new System.Windows.Size(intWidth, intHeight);
                size = new System.Windows.Size(intWidth, intHeight);

                foreach (DrawingGenerator.LayerListInfo layerListInfo in drawingReader.GetLayersInfo())
                {
                    cadLayersList.Add(layerListInfo.Layername);
                }
                // The path is the folder, the GUID name and ".jpg".
                return (System.IO.Path.Combine(imagePath, fileName) + ".jpg");
            }
            else
            {
                throw new ApplicationException("DXF Parse failed");
            }
        }

        /// <summary>
        /// Parses the selected dxf file and extracts the selected layers from the dxf.
        /// </summary>
        /// <param name="DXFFilePath">The DXF path.</param>
        /// <param name="size">The size.</param>
        /// <param name="cadLayersList">The cad layers list.</param>
        /// <returns>Image File</returns>
        public string StartImport(string DXFFilePath, ref System.Windows.Size size, IList<string> cadLayersList)
        {
            // Same temp-folder handling as the overload above.
            string imagePath = System.IO.Path.GetDirectoryName(System.AppDomain.CurrentDomain.BaseDirectory) + "\\BRISARIADxfTemp";
            string fileName = Guid.NewGuid().ToString();
            DirectoryInfo tempFolder;
            if (!Directory.Exists(imagePath))
            {
                tempFolder = Directory.CreateDirectory(imagePath);
                tempFolder.Attributes = FileAttributes.Hidden;
            }
            else
            {
                tempFolder = new DirectoryInfo(imagePath);
            }
            //Remove all the files from the temporary folder
            foreach (FileInfo file in tempFolder.GetFiles())
            {
                file.Delete();
            }
            // The chosen layer names go to the parser as an array; a null list throws
            // ArgumentNullException before parsing.
            ICADReader drawingReader = new DrawingGenerator(DXFFilePath, imagePath, fileName, cadLayersList.ToArray());
            // Unlike the other overload, this one leaves the layer list as the caller passed it
            // and does not fill cadLayersInfo.
            if (drawingReader.IsParseSuccess)
            {
                double intHeight = drawingReader.Height;
                double intWidth = drawingReader.Width;
                dxfFileSize = new System.Windows.Size(intWidth, intHeight);
                size = new System.Windows.Size(intWidth, intHeight);
                return (System.IO.Path.Combine(imagePath, fileName) + ".jpg");
            }
            else
            {
                throw new ApplicationException("DXF Parse failed");
            }
        }

        /// <summary>
        /// Gets the cad layers.
        /// </summary>
        /// <returns>CADLayerInfo Dictionary</returns>
        public Dictionary<string, CADLayerInfo> GetCADLayers()
        {
            // Returns the live dictionary, not a copy, so changes made by the caller show up in
            // later GetImage and ConvertToPath calls.
            return cadLayersInfo;
        }

        /// <summary>
        /// Gets the name of the layers.
        /// </summary>
        /// <returns>CAD Layer Names</returns>
        public string[] GetLayerNames()
        {
            // Null rather than an empty array when no layers exist; GetImage handles that by
            // drawing nothing.
            string[] layerNames = null;
            if (cadLayersInfo != null && cadLayersInfo.Count > 0)
            {
                layerNames = new string[cadLayersInfo.Keys.Count];
                cadLayersInfo.Keys.CopyTo(layerNames, 0);
            }
            return layerNames;
        }

        /// <summary>
        /// Uns the initialize.
        /// </summary>
        /// <returns></returns>
        public bool UnInitialize()
        {
            return true;
        }

        /// <summary>
        /// The parsed layers drawn in their colours, as the source of the one shared Image.
        /// </summary>
        public System.Windows.Controls.Image GetImage()
        {
            // All layer names go through the overload below.
            return GetImage(GetLayerNames());
        }

        /// <summary>
        /// Only the named layers that were parsed are drawn; names not in the drawing are skipped.
        /// </summary>
        public System.Windows.Controls.Image GetImage(string[] LayerNames)
        {
            // With no matching layers the DrawingImage is empty, but the shared Image still gets
            // the new source.
            DrawingGroup drawingGroup = new DrawingGroup();
            if (LayerNames != null)
            {
                foreach (string layerName in LayerNames)
                {
                    CADLayerInfo layer;
                    if (layerName != null && cadLayersInfo.TryGetValue(layerName, out layer))
                    {
                        System.Windows.Media.Pen pen = new System.Windows.Media.Pen(new SolidColorBrush(layer.LayerColor), layer.LineThickness);
                        // A null brush means the shapes are only outlined, using the layer's
                        // colour and line thickness.
                        drawingGroup.Children.Add(new GeometryDrawing(null, pen, layer.CADElementsGroup));
                    }
                }
            }
            image.Source = new DrawingImage(drawingGroup);
            return image;
        }

        public ImageSource GetImageSource(string FileName)
        {
            // Each call replaces the source of the one shared Image, and the returned value is
            // that new source. OnLoad reads the whole file during EndInit, so the file is not kept
            // open for the next import's clearing of the temp folder.
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.UriSource = new Uri(FileName);
            bitmap.EndInit();
            image.Source = bitmap;
            return image.Source;
        }

        public System.Windows.Size DXFFileSize()
        {
            // Set by every successful StartImport overload and kept until the next one.
            return dxfFileSize;
        }
        #endregion
    }
}

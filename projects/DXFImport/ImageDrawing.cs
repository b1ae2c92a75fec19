/*
 * Turns parsed DXF entities into GDI+ vector paths grouped by layer, then writes them out as
 * per-layer images, as one combined image with a thumbnail, or as binary point files. Each Draw
 * method maps drawing coordinates to pixels: it subtracts fMinX, flips Y against fMaxY, multiplies
 * by the scale factors and adds the pixel offsets. It then appends the shape to the layer's path,
 * which GetGraphicsPathObject finds or creates in GraphicsObjectList. When DrawShapeHandler is
 * set, each Draw method also raises a ShapeEventArgs describing the same shape. Scale factors,
 * fMinX, fMaxY and offsets must be set before drawing, and every method that reads layer paths
 * must run before SaveAndSerializeGraphicsPath, which sets them to null.
 */
namespace DXFImport
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.IO;
	using System.Drawing.Imaging;
	using System.Collections.Generic;
    using System.Drawing.Text;
    using System.Drawing.Drawing2D;

	/// <summary>
	/// One instance gathers all layers of one drawing. The static gp is shared by every instance
	/// and is replaced with an empty path each time an instance is constructed.
	/// </summary>
	public class ImageDrawing
	{
        /// <summary>
        /// Line style carried in ShapeEventArgs; the event arguments default to Solid and no Draw
        /// method here changes it.
        /// </summary>
        public enum LineType
        {
            None = 0,
            Solid = 1,
            DashLine = 2
        }
        /// <summary>
        /// Kind of shape reported through ShapeEventArgs. Methods here raise Ellipse, Arc,
        /// PolyLine, Line, Solid and String; DrawCircle and the degenerate DrawArc case report
        /// Ellipse, so Circle and Rectangle are not raised by this class.
        /// </summary>
        public enum Shapetype
        {
            None = 0,
            Ellipse = 1,
            PolyLine = 2,
            Line = 3,
            Solid = 4,
            Circle = 5,
            Arc = 6,
            Rectangle = 7,
            String=8
        }
        /// <summary>
        /// Pixel margin added after scaling to every mapped coordinate, so the drawing corner at
        /// (fMinX, fMaxY) lands at pixel (1, 1).
        /// </summary>
        public int iOffSetX = 1;
        public int iOffSetY = 1;
        /// <summary>
        /// Set by SaveOrignalImage to its temporary file path; it still names that deleted
        /// temporary file after the method returns.
        /// </summary>
        public string sOriginalFilename = "";
        /// <summary>
        /// Invoked synchronously once per shape, twice for the "WA" layer in the methods that
        /// special-case it; when null, no events are raised.
        /// </summary>
        internal DrawShapeHandler DrawShapeHandler;
        /// <summary>
        /// Holds the most recently raised event arguments; each raise replaces it with a new
        /// object.
        /// </summary>
        public ShapeEventArgs arg;

        /// <summary>
        /// Pen of the last layer stroked by a save method; each save creates a new one from the
        /// layer colour.
        /// </summary>
        public Pen penObject;
        DXFParser oDXFParser = new DXFParser();
        /// <summary>
        /// Layer-to-output-file record added by SaveImagesinJPEG and searched by ReSaveImagesinJPEG
        /// to find which file to overwrite.
        /// </summary>
        public struct Imageinfo
        {
            public string strLayername;
            public string strFilename;
        }
       
        /// <summary>
        /// Per-layer record kept in GraphicsObjectList. Being a struct, the list holds boxed
        /// copies, so a changed copy must be written back for the change to stick, which
        /// ReSaveImagesinJPEG and SaveAndSerializeGraphicsPath do with Insert then RemoveAt.
        /// </summary>
        public struct LayerNameInfoList
        {
            public string strLayername;
            public Graphics graphicsObject;
            public GraphicsPath graphicsPathObject;
            public Bitmap bmpImgObject;
            public System.Drawing.Color colLayerColor;
            public int iImageWidth;
            public int iImageHeight;
            public string strPathDataFileName;
            public int iStatus;
        }
        /// <summary>
        /// Scratch record reused by both Create methods; any field a method does not assign keeps
        /// the value from the previous call and is copied into the new list entry as is.
        /// </summary>
        private LayerNameInfoList currLayerNameInfoObject;

        /// <summary>
        /// Bitmap of the most recent save; SaveOrignalImage disposes it before returning.
        /// </summary>
        private Bitmap currbmpImgObject;
        
		/// <summary>
		/// Each Draw method overwrites graphicsPathObject with the path of the layer it draws on,
		/// so it reflects the last layer touched.
		/// </summary>
		public Graphics graphicsObject;
		public GraphicsPath graphicsPathObject;
		
		public ImageDrawing.Imageinfo currImageList;
		/// <summary>
		/// ImageInfoList and ImageList grow by one entry per sized layer each time SaveImagesinJPEG
		/// runs; neither is cleared in this class.
		/// </summary>
		public ArrayList ImageInfoList;
        /// <summary>
        /// LayerNameInfoList entries in creation order; lookups by name return the first entry
        /// whose name matches.
        /// </summary>
        public ArrayList GraphicsObjectList;
		public ArrayList ImageList ;
		
		/// <summary>
		/// The coordinate mapping uses only fMinX and fMaxY: X is measured from fMinX and Y from
		/// fMaxY downward, so image Y grows down while drawing Y grows up.
		/// </summary>
		public float fMinX = 0;
		public float fMinY = 0;
		public float fMaxX = 0;
		public float fMaxY = 0;
		
		/// <summary>
		/// Drawing-unit to pixel scale per axis; dAcadToJpgFactorCommon scales font sizes in
		/// DrawString. The constructor resets all three to 1.
		/// </summary>
		public double dAcadToJpgFactorX = 1;
		public double dAcadToJpgFactorY = 1;
		public double dAcadToJpgFactorCommon = 0;
		
		/// <summary>
		/// CreateGraphicsPathObject copies this size into each new layer entry, while
		/// SaveOrignalImage reads the current value when it runs.
		/// </summary>
		public int iImageWidth;
		public int iImageHeight;
        public int iPreviewXMaxSize;
        public int iPreviewYMaxSize;		
        /// <summary>
        /// Directory for the .dat files written by SaveAndSerializeGraphicsPath; it must be set
        /// before that call.
        /// </summary>
        public string strTempJpgImgDir;
        public string strFullfilename = "";
        public int iFileid;
        /// <summary>
        /// When true, CreateGraphicsPathObject colours new layers white instead of using the layer
        /// colour.
        /// </summary>
        public bool bControlFromBlockPreview = false;
        private int iFileCount;
        /// <summary>
        /// Collects the "WA" layer shapes from DrawCircle, open polylines in DrawPolyLine and
        /// DrawLine, in addition to that layer's own path.
        /// </summary>
        public static GraphicsPath gp;
        /// <summary>
        /// Scale applied to bitmap size and path coordinates only by SaveImagesinJPEG and
        /// ReSaveImagesinJPEG; set through ZoomImage.
        /// </summary>
        public float fZoomValue = 1;

		/// <summary>
		/// Starts with empty lists, unit scale factors and zero bounds, so the mapping is identity
		/// plus offsets until the caller sets them.
		/// </summary>
		public ImageDrawing()
		{
            GraphicsObjectList = new ArrayList();
			ImageList = new ArrayList();
			ImageInfoList = new ArrayList();
            dAcadToJpgFactorX = 1;
            dAcadToJpgFactorY = 1;
            dAcadToJpgFactorCommon = 1;
            fMinX = 0;
            fMinY = 0;
            fMaxX = 0;
            fMaxY = 0;
            // The size is copied as plain integers from the shared DXF size settings, so later
            // changes to those settings do not reach this instance.
            iImageWidth = Utilities.oDXFSize.iDXFWidth;
            iImageHeight = Utilities.oDXFSize.iDXFHeight;

            iPreviewXMaxSize = iImageWidth;
            iPreviewYMaxSize = iImageHeight;
            bControlFromBlockPreview = false;
            // Replacing the static path discards shapes any other instance had gathered there.
            gp = new GraphicsPath();
		}
        /// <summary>
        /// Creates a layer bitmap of the current image size and its Graphics in pixel units, stores
        /// both in a new list entry and returns the Graphics. The entry's size, path and colour are
        /// not set here and carry over from the scratch record.
        /// </summary>
        public Graphics CreateGraphicsObject(String layername)
        {
            currLayerNameInfoObject.bmpImgObject = new Bitmap(iImageWidth, iImageHeight);
            Graphics g = Graphics.FromImage(currLayerNameInfoObject.bmpImgObject);
            currLayerNameInfoObject.strLayername = layername;
            currLayerNameInfoObject.graphicsObject = g;
            g.PageUnit = GraphicsUnit.Pixel;
            GraphicsObjectList.Add(currLayerNameInfoObject);
            return g;
        }
        /// <summary>
        /// Names are compared exactly and case-sensitively; the loop leaving i equal to Count is
        /// what signals that no entry matched, and only then is a new one created.
        /// </summary>
        public Graphics GetGraphicsObject(String layername)
        {
            Graphics g = null;
            int i = 0;
            for (; i != GraphicsObjectList.Count; i++)
            {
                if (((LayerNameInfoList)GraphicsObjectList[i]).strLayername == layername)
                {
                    g = ((LayerNameInfoList)GraphicsObjectList[i]).graphicsObject;
                    break;
                }
            }
            if (i == GraphicsObjectList.Count)
            {
                g = CreateGraphicsObject(layername);
            }
            return g;
        }
        /// <summary>
        /// Creates the empty path for a new layer, records the current image size, and takes the
        /// layer colour from DrawingGenerator.htLayer, whose value for this layer must convert to
        /// an integer.
        /// </summary>
        public GraphicsPath CreateGraphicsPathObject(String layername)
        {
           GraphicsPath gp = new GraphicsPath();
            currLayerNameInfoObject.strLayername = layername;
            currLayerNameInfoObject.iImageWidth = iImageWidth;
            currLayerNameInfoObject.iImageHeight = iImageHeight;
            currLayerNameInfoObject.graphicsPathObject = gp;
            int intColor = 0;
            // Color.FromArgb(int) takes alpha from the top byte, so 0xFF0000FF gives opaque blue
            // while 0x000000FF gives a fully transparent colour.
            intColor = Convert.ToInt32(DrawingGenerator.htLayer[layername].ToString());
            if (!bControlFromBlockPreview)
                currLayerNameInfoObject.colLayerColor = System.Drawing.Color.FromArgb(intColor);
            else
                currLayerNameInfoObject.colLayerColor = Color.White;
            GraphicsObjectList.Add(currLayerNameInfoObject);
            return gp;
        }
        /// <summary>
        /// Same first-match lookup as GetGraphicsObject but for the layer path, so the first shape
        /// drawn on a layer creates its path and list entry.
        /// </summary>
        public GraphicsPath GetGraphicsPathObject(String layername)
        {
           GraphicsPath gp = null;
           int i = 0;
           for (; i != GraphicsObjectList.Count; i++)
           {
               if (((LayerNameInfoList)GraphicsObjectList[i]).strLayername == layername)
               {
                   gp = ((LayerNameInfoList)GraphicsObjectList[i]).graphicsPathObject;
                   break;
               }
           }
           if (i == GraphicsObjectList.Count)
           {
               gp = CreateGraphicsPathObject(layername);
           }
            return gp;
        }
		/// <summary>
		/// Adds a circle as an ellipse in its pixel bounding box. Example with fMinX 0, fMaxY 100,
		/// factors 2 and offsets 1: centre (10, 90) and radius 5 give a box origin of ((10 - 5) * 2
		/// + 1, (10 - 5) * 2 + 1) = (11, 11) and a size of 20 by 20.
		/// </summary>
		public void DrawCircle(String layername,float iCenterX,float iCenterY,float iRadius,int color)
		{
            graphicsPathObject = GetGraphicsPathObject(layername);
			float lPosX,lPosY,lWidth,lHeight;
			lWidth = iRadius * 2;
			lHeight = iRadius * 2;
			iCenterX = iCenterX - fMinX;
			iCenterY = fMaxY - (float)iCenterY;
			lPosX = iCenterX - iRadius;
			lPosY = iCenterY - iRadius;
            GraphicsPath gpath = new GraphicsPath();
            // When a scaled diameter truncates to zero pixels, for instance radius 0.2 at factor 2
            // gives 0.8, a 1 by 1 ellipse is drawn so the circle still leaves a mark.
            if ((int)(lWidth * dAcadToJpgFactorX) == 0 || (int)(lHeight * dAcadToJpgFactorY) == 0)
            {
                gpath.AddEllipse((float)(lPosX * dAcadToJpgFactorX)+iOffSetX, (float)(lPosY * dAcadToJpgFactorY)+iOffSetY, 1, 1);
                // The "WA" layer is also copied into the static gp, and the handler is raised here
                // and again below, so it sees that shape twice.
                if (layername == "WA")
                {
                    gp.AddEllipse((float)(lPosX * dAcadToJpgFactorX) + iOffSetX, (float)(lPosY * dAcadToJpgFactorY) + iOffSetY, 1,
                           1);
                    if (DrawShapeHandler != null)
                    {
                        arg = new ShapeEventArgs();
                        arg.Points = new List<PointF>();
                        arg.Shepetype = Shapetype.Ellipse;
                        float px = (float)(lPosX * dAcadToJpgFactorX) + iOffSetX;
                        float py = (float)(lPosY * dAcadToJpgFactorY) + iOffSetY;
                        arg.Height = 1;
                        arg.Width = 1;
                        PointF p = new PointF(px, py);
                        // On a little-endian machine BitConverter puts the low byte first, so
                        // 0x00FF8000 yields bytes 00 80 FF 00 and the colour R 255, G 128, B 0;
                        // the top byte is dropped.
                        byte[] colors = BitConverter.GetBytes(color);
                        Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                        arg.LayerName = layername;
                        arg.Points.Add(p);
                        arg.LineColor = ss;
                        DrawShapeHandler(arg);
                    }
                    
                }
                if (DrawShapeHandler != null)
                {
                    arg = new ShapeEventArgs();
                    arg.Points = new List<PointF>();
                    arg.Shepetype = Shapetype.Ellipse;
                    float px = (float)(lPosX * dAcadToJpgFactorX) + iOffSetX;
                    float py = (float)(lPosY * dAcadToJpgFactorY) + iOffSetY;
                    arg.Height = 1;
                    arg.Width = 1;
                    PointF p = new PointF(px, py);
                    byte[] colors = BitConverter.GetBytes(color);
                    Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                    arg.LayerName = layername;
                    arg.Points.Add(p);
                    arg.LineColor = ss;
                    DrawShapeHandler(arg);
                }

            }
            else
            {
                gpath.AddEllipse((float)(lPosX * dAcadToJpgFactorX) + iOffSetX, (float)(lPosY * dAcadToJpgFactorY) + iOffSetY,
                 (float)(lWidth * dAcadToJpgFactorX), (float)(lHeight * dAcadToJpgFactorY));
                if (layername == "WA")
                {
                    gp.AddEllipse((float)(lPosX * dAcadToJpgFactorX) + iOffSetX, (float)(lPosY * dAcadToJpgFactorY) + iOffSetY,
                          (float)(lWidth * dAcadToJpgFactorX), (float)(lHeight * dAcadToJpgFactorY));
                    if (DrawShapeHandler != null)
                    {
                        arg = new ShapeEventArgs();
                        arg.Points = new List<PointF>();
                        arg.Shepetype = Shapetype.Ellipse;
                        float px = (float)(lPosX * dAcadToJpgFactorX) + iOffSetX;
                        float py = (float)(lPosY * dAcadToJpgFactorY) + iOffSetY;
                        arg.Height = (float)(lHeight * dAcadToJpgFactorY);
                        arg.Width = (float)(lWidth * dAcadToJpgFactorX);
                        PointF p = new PointF(px, py);
                        byte[] colors = BitConverter.GetBytes(color);
                        Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                        arg.LayerName = layername;
                        arg.Points.Add(p);
                        arg.LineColor = ss;
                        DrawShapeHandler(arg);
                    }
                }
                if (DrawShapeHandler != null)
                {
                    arg = new ShapeEventArgs();
                    arg.Points = new List<PointF>();
                    arg.Shepetype = Shapetype.Ellipse;
                    float px = (float)(lPosX * dAcadToJpgFactorX) + iOffSetX;
                    float py = (float)(lPosY * dAcadToJpgFactorY) + iOffSetY;
                    arg.Height = (float)(lHeight * dAcadToJpgFactorY);
                    arg.Width = (float)(lWidth * dAcadToJpgFactorX);
                    PointF p = new PointF(px, py);
                    byte[] colors = BitConverter.GetBytes(color);
                    Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                    arg.LayerName = layername;
                    arg.Points.Add(p);
                    arg.LineColor = ss;
                    DrawShapeHandler(arg);
                }
            }
            // The shape is built in its own path and appended unconnected, so it does not join the
            // previous figure of the layer.
            if (gpath.PointCount != 0)
                graphicsPathObject.AddPath(gpath, false);
		}
       
        /// <summary>
        /// Adds an ellipse or elliptical arc with the major axis along X, then rotates it about its
        /// centre. The axis lengths are full lengths, halved to find the box corner.
        /// </summary>
        public void DrawEllipse(String layername, float iCenterX, float iCenterY, float iMajorAxisLength, float iMinorAxisLength, float Rotationangle, float startangle, float endangle, int color)
		{
            graphicsPathObject = GetGraphicsPathObject(layername);
			float lPosX,lPosY,lWidth,lHeight;
			iCenterX = iCenterX - fMinX;
			iCenterY = fMaxY - iCenterY;
			lPosX = iCenterX - (float)(iMajorAxisLength/2);
			lPosY = iCenterY - (float)(iMinorAxisLength/2);
			lWidth = iMajorAxisLength;
			lHeight= iMinorAxisLength;
            GraphicsPath gpath = new GraphicsPath();
            // A degenerate size gives a 1 by 1 ellipse at the offset box corner, with no rotation
            // applied.
            if ((int)(lWidth * dAcadToJpgFactorX) == 0 || (int)(lHeight * dAcadToJpgFactorY) == 0)
            {
                gpath.AddEllipse((float)(lPosX * dAcadToJpgFactorX) + iOffSetX, (float)(lPosY * dAcadToJpgFactorY) + iOffSetY, 1, 1);
                if (DrawShapeHandler != null)
                {
                    arg = new ShapeEventArgs();
                    arg.Points = new List<PointF>();
                    arg.Shepetype = Shapetype.Ellipse;
                    float px = (float)(lPosX * dAcadToJpgFactorX) + iOffSetX;
                    float py =(float) (lPosY * dAcadToJpgFactorY) + iOffSetY;
                    arg.Height = 1;
                    arg.Width = 1;
                    PointF p = new PointF(px, py);
                    byte[] colors = BitConverter.GetBytes(color);
                    Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                    arg.LayerName = layername;
                    arg.Points.Add(p);
                    arg.LineColor = ss;
                    DrawShapeHandler(arg);
                }
                
            }
            else
            {
                // This local gp hides the static one, so ellipses never reach the "WA" path.
                GraphicsPath gp = new GraphicsPath();
                // A full 0 to 360 sweep, or equal start and end angles, is drawn as a closed
                // ellipse.
                if ((startangle == 0 && endangle == 360) || (startangle == endangle))
                {
                    // The box is built without offsets because rotation about the scaled centre
                    // must happen first; the offsets come as the last transform. The events raised
                    // here carry this unrotated box without offsets.
                    gp.AddEllipse((float)(lPosX * dAcadToJpgFactorX), (float)(lPosY * dAcadToJpgFactorY),
                    (float)(lWidth * dAcadToJpgFactorX), (float)(lHeight * dAcadToJpgFactorY));
                    if (DrawShapeHandler != null)
                    {
                        arg = new ShapeEventArgs();
                        arg.Points = new List<PointF>();
                        arg.Shepetype = Shapetype.Ellipse;
                        float px = (float)(lPosX * dAcadToJpgFactorX);
                        float py = (float)(lPosY * dAcadToJpgFactorY);
                        arg.Height = (float)(lHeight * dAcadToJpgFactorY);
                        arg.Width = (float)(lWidth * dAcadToJpgFactorX);
                        PointF p = new PointF(px, py);
                        byte[] colors = BitConverter.GetBytes(color);
                        Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                        arg.LayerName = layername;
                        arg.Points.Add(p);
                        arg.LineColor = ss;
                        DrawShapeHandler(arg);
                    }
                }
                else
                {
                    // DXF angles run counter-clockwise with Y up while GDI+ sweeps clockwise with
                    // Y down, so the arc starts at -end and sweeps to -start. A negative span
                    // wraps by 360: start 300, end 30 gives -270 and a sweep of 90.
                    gp.AddArc((float)(lPosX * dAcadToJpgFactorX), (float)(lPosY * dAcadToJpgFactorY), (float)(lWidth * dAcadToJpgFactorX), (float)(lHeight * dAcadToJpgFactorY), -endangle, (endangle - startangle) < 0 ? 360 + (endangle - startangle) : (endangle - startangle));
                    if (DrawShapeHandler != null)
                    {
                        arg = new ShapeEventArgs();
                        arg.Points = new List<PointF>();
                        arg.Shepetype = Shapetype.Arc;
                        float px = (float)(lPosX * dAcadToJpgFactorX);
                        float py = (float)(lPosY * dAcadToJpgFactorY);
                        arg.Height = (float)(lHeight * dAcadToJpgFactorY);
                        arg.Width = (float)(lWidth * dAcadToJpgFactorX);
                        PointF p = new PointF(px, py);
                        byte[] colors = BitConverter.GetBytes(color);
                        Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                        arg.LayerName = layername;
                        arg.Angle = Rotationangle;
                        arg.SweepDirection = (endangle - startangle) < 0 ? 360 + (endangle - startangle) : (endangle - startangle);
                        arg.Points.Add(p);
                        arg.LineColor = ss;
                        DrawShapeHandler(arg);
                    }
                }
                // Moves the centre to the origin, rotates, moves back, then shifts by the pixel
                // offsets; without the first translation the rotation would pivot around the image
                // origin.
                Matrix matrix = new Matrix();
                matrix.Translate(-(float)(iCenterX * dAcadToJpgFactorX), -(float)(iCenterY * dAcadToJpgFactorY));
                gp.Transform(matrix);
                matrix.Reset();
                // Only an exact 360 span takes the plain rotation; arcs, and ellipses chosen
                // because start equals end, get an extra 180 degrees.
                if (endangle - startangle == 360)
                    matrix.Rotate(-Rotationangle);
                else
                    matrix.Rotate(-Rotationangle + 180);
                gp.Transform(matrix);
                matrix.Reset();
                matrix.Translate((float)(iCenterX * dAcadToJpgFactorX), (float)(iCenterY * dAcadToJpgFactorY));
                gp.Transform(matrix);
                matrix.Reset();
                matrix.Translate(iOffSetX, iOffSetY);
                gp.Transform(matrix);
                gpath.AddPath(gp, false);
                gp.Dispose();
            }
            if (gpath.PointCount != 0)
                graphicsPathObject.AddPath(gpath, false);
		}
		
		/// <summary>
		/// Maps each vertex and adds a closed polygon when iFlag is 1, otherwise an open chain of
		/// lines; oYcoord needs at least as many items as oXCoord. Values are parsed from their
		/// string form with the current culture.
		/// </summary>
		public void DrawPolyLine(String layername ,ArrayList oXCoord ,ArrayList oYcoord,int iFlag,int color)
		{
            graphicsPathObject = GetGraphicsPathObject(layername);
			int i = 0;
			PointF[] destpoint;
			destpoint = new PointF[oXCoord.Count];
			for(i = 0;i != oXCoord.Count;i++)
			{
				// Example with fMinX 10, fMaxY 100, factors 2 and offsets 1: vertex (15, 40)
				// becomes ((15 - 10) * 2 + 1, (100 - 40) * 2 + 1) = (11, 121).
				destpoint[i].X = (float)((float.Parse(oXCoord[i].ToString()) - fMinX) * dAcadToJpgFactorX) + iOffSetX;
                destpoint[i].Y = (float)((fMaxY - float.Parse(oYcoord[i].ToString())) * dAcadToJpgFactorY) + iOffSetY;
			}
            GraphicsPath gpath = new GraphicsPath();
			// Closed polylines are not copied to the static gp, even on the "WA" layer.
			if(iFlag == 1)
            {
			gpath.AddPolygon(destpoint);
            if (DrawShapeHandler != null)
            {
                arg = new ShapeEventArgs();
                arg.Points = new List<PointF>();
                arg.Shepetype = Shapetype.PolyLine;
                foreach (PointF p in destpoint)
                {
                    arg.Points.Add(p);
                }
                byte[] colors = BitConverter.GetBytes(color);
                Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                arg.LayerName = layername;
                arg.LineColor = ss;
                DrawShapeHandler(arg);

            }
            }
			else
            {
			gpath.AddLines(destpoint);
            if (layername == "WA")
            {
                gp.AddLines(destpoint);
                if (DrawShapeHandler != null)
                {
                    arg = new ShapeEventArgs();
                    arg.Points = new List<PointF>();
                    arg.Shepetype = Shapetype.PolyLine;
                    foreach (PointF p in destpoint)
                    {
                        arg.Points.Add(p);
                    }
                    byte[] colors = BitConverter.GetBytes(color);
                    Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                    arg.LayerName = layername;
                    arg.LineColor = ss;
                    DrawShapeHandler(arg);

                }
            }
            if (DrawShapeHandler != null)
            {
                arg = new ShapeEventArgs();
                arg.Points = new List<PointF>();
                arg.Shepetype = Shapetype.PolyLine;
                foreach (PointF p in destpoint)
                {
                    arg.Points.Add(p);
                }
                byte[] colors = BitConverter.GetBytes(color);
                Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                arg.LayerName = layername;
                arg.LineColor = ss;
                DrawShapeHandler(arg);

            }
            }
			if(gpath.PointCount !=0)
                graphicsPathObject.AddPath(gpath, false);
		}
		
		/// <summary>
		/// Adds one segment between the two mapped endpoints; the event carries both endpoints in
		/// pixels, start first.
		/// </summary>
		public void DrawLine(String layername ,float iTopX,float iTopY,float iBottomX,float iBottomY,int color)
		{
            graphicsPathObject = GetGraphicsPathObject(layername);
			float lXStPos,lYStPos,lXEndPos,lYEndPos;   
			iTopX -= fMinX;
			iTopY = fMaxY - iTopY;
			iBottomX -= fMinX;
			iBottomY = fMaxY - iBottomY;
			lXStPos = iTopX;
			lYStPos = iTopY;
			lXEndPos = iBottomX;
			lYEndPos = iBottomY;
            GraphicsPath gpath = new GraphicsPath();
            gpath.AddLine((float)(lXStPos * dAcadToJpgFactorX) + iOffSetX, (float)(lYStPos * dAcadToJpgFactorY) + iOffSetY,
               (float)(lXEndPos * dAcadToJpgFactorX) + iOffSetX, (float)(lYEndPos * dAcadToJpgFactorY) + iOffSetY);
            // As in DrawCircle, the "WA" layer also feeds the static gp and raises the handler
            // twice.
            if (layername == "WA")
            {
                gp.AddLine((float)(lXStPos * dAcadToJpgFactorX) + iOffSetX, (float)(lYStPos * dAcadToJpgFactorY) + iOffSetY,
               (float)(lXEndPos * dAcadToJpgFactorX) + iOffSetX, (float)(lYEndPos * dAcadToJpgFactorY) + iOffSetY);

                if (DrawShapeHandler != null)
                {
                    arg = new ShapeEventArgs();
                    arg.Points = new List<PointF>();
                    arg.Shepetype = Shapetype.Line;
                    float px = (float)(lXStPos * dAcadToJpgFactorX) + iOffSetX;
                    float py = (float)(lYStPos * dAcadToJpgFactorY) + iOffSetY;
                    float px1 = (float)(lXEndPos * dAcadToJpgFactorX) + iOffSetX;
                    float py1 = (float)(lYEndPos * dAcadToJpgFactorY) + iOffSetY;
                    PointF p = new PointF(px, py);
                    PointF p1 = new PointF(px1, py1);
                    byte[] colors = BitConverter.GetBytes(color);
                    Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                    arg.LineColor = ss;
                   
                    arg.LayerName = layername;
                    arg.Points.Add(p);
                    arg.Points.Add(p1);
                    DrawShapeHandler(arg);

                }
            }
            if (DrawShapeHandler != null)
            {
                arg = new ShapeEventArgs();
                arg.Points = new List<PointF>();
                arg.Shepetype = Shapetype.Line;
                float px = (float)(lXStPos * dAcadToJpgFactorX) + iOffSetX;
                float py = (float)(lYStPos * dAcadToJpgFactorY) + iOffSetY;
                float px1 = (float)(lXEndPos * dAcadToJpgFactorX) + iOffSetX;
                float py1 = (float)(lYEndPos * dAcadToJpgFactorY) + iOffSetY;
                PointF p = new PointF(px, py);
                PointF p1 = new PointF(px1, py1);
                byte[] colors = BitConverter.GetBytes(color);
                Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                arg.LineColor = ss;
                arg.LayerName = layername;
                arg.Points.Add(p);
                arg.Points.Add(p1);
                DrawShapeHandler(arg);

            }
			if( gpath.PointCount != 0)
                graphicsPathObject.AddPath(gpath, false);
		}
		
		/// <summary>
		/// Adds the mapped points as one closed polygon in the given order and reports it as Solid;
		/// values are parsed as double and then narrowed to float.
		/// </summary>
		public void DrawSolid(String layername ,ArrayList oXCoord ,ArrayList oYCoord,int color)
		{
            graphicsPathObject = GetGraphicsPathObject(layername);
			int i = 0;
			PointF[] pointlist;
			pointlist = new PointF[oXCoord.Count];
			for(i = 0;i != oXCoord.Count;i++)
			{
				pointlist[i].X = (float)(((float)double.Parse(oXCoord[i].ToString()) - fMinX) * dAcadToJpgFactorX) + iOffSetX;
				pointlist[i].Y = (float)((fMaxY - (float)double.Parse(oYCoord[i].ToString())) * dAcadToJpgFactorY) + iOffSetY;
			}
            GraphicsPath gpath = new GraphicsPath();
            // Winding fill is set on this temporary path only; the save methods stroke outlines
            // with DrawPath, so the fill mode does not show in their images.
            gpath.FillMode = FillMode.Winding;
			gpath.AddPolygon(pointlist);
            if (DrawShapeHandler != null)
            {
                arg = new ShapeEventArgs();
                arg.Points = new List<PointF>();
                arg.Shepetype = Shapetype.Solid;
                foreach (PointF p in pointlist)
                {
                    arg.Points.Add(p);
                }
                byte[] colors = BitConverter.GetBytes(color);
                Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                arg.LayerName = layername;
                arg.LineColor = ss;
                DrawShapeHandler(arg);

            }
			if(gpath.PointCount !=0)
                graphicsPathObject.AddPath(gpath, false);
		}
		
		/// <summary>
		/// Same mapping and polygon as DrawSolid, also reported as Solid; here the fill mode is set
		/// after the polygon is added.
		/// </summary>
		public void DrawTrace(String layername ,ArrayList oXCoord ,ArrayList oYCoord,int color)
		{
            graphicsPathObject = GetGraphicsPathObject(layername);
			int i = 0;
			PointF[] pointlist;
			pointlist = new PointF[oXCoord.Count];
			for(i = 0;i != oXCoord.Count;i++)
			{
				pointlist[i].X = (float)(((float)double.Parse(oXCoord[i].ToString()) - fMinX) * dAcadToJpgFactorX) + iOffSetX;
				pointlist[i].Y = (float)((fMaxY - (float)double.Parse(oYCoord[i].ToString())) * dAcadToJpgFactorY) + iOffSetY;
			}
            GraphicsPath gpath = new GraphicsPath();
			gpath.AddPolygon(pointlist);
            if (DrawShapeHandler != null)
            {
                arg = new ShapeEventArgs();
                arg.Points = new List<PointF>();
                arg.Shepetype = Shapetype.Solid;
                foreach (PointF p in pointlist)
                {
                    arg.Points.Add(p);
                }
                byte[] colors = BitConverter.GetBytes(color);
                Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                arg.LayerName = layername;
                arg.LineColor = ss;
                DrawShapeHandler(arg);

            }
            gpath.FillMode = FillMode.Winding;
			if(gpath.PointCount  !=0)
                graphicsPathObject.AddPath(gpath, false);
		}
		
		/// <summary>
		/// Draws the edges of a four-cornered face through DrawLine, so each visible edge is
		/// mapped, added and reported like a line. The coordinate lists need at least four items;
		/// items beyond the fourth are ignored.
		/// </summary>
		public void Draw3DFace(String layername ,ArrayList oXCoord ,ArrayList oYCoord,int iFlag,int color)
		{
			float iX1 = 0, iY1 = 0,iX2 = 0,iY2 = 0,iX3 = 0,iY3 = 0 ,iX4 = 0,iY4 = 0 ;
			
			iX1 = (float)(Convert.ToSingle(oXCoord[0].ToString()));
			iY1 = (float)(Convert.ToSingle(oYCoord[0].ToString()));
			iX2 = (float)(Convert.ToSingle(oXCoord[1].ToString())); 
			iY2 = (float)(Convert.ToSingle(oYCoord[1].ToString()));
			iX3 = (float)(Convert.ToSingle(oXCoord[2].ToString()));
			iY3 = (float)(Convert.ToSingle(oYCoord[2].ToString()));
			iX4 = (float)(Convert.ToSingle(oXCoord[3].ToString()));
			iY4 = (float)(Convert.ToSingle(oYCoord[3].ToString()));
			
			// Bits 1, 2, 4 and 8 each mark one edge as hidden, starting with the corner 1 to 2
			// edge; an edge is drawn only when its bit is clear. Example: iFlag 5 hides edges 1-2
			// and 3-4 and draws 2-3 and 4-1.
			if((iFlag & 1)!= 1)
			{
         		 // Offsets are added here to drawing coordinates and DrawLine adds them again
         		 // after scaling, so a corner (x, y) lands at ((x + iOffSetX - fMinX) * factorX +
         		 // iOffSetX, (fMaxY - y - iOffSetY) * factorY + iOffSetY).
         		 DrawLine(layername,(float)iX1+iOffSetX, (float)iY1+iOffSetY, (float)iX2+iOffSetX, (float)iY2+iOffSetY,color);
			}
			
			if(( iFlag & 2)!= 2)
			{
         		 DrawLine(layername,(float)iX2+iOffSetX, (float)iY2+iOffSetY, (float)iX3+iOffSetX, (float)iY3+iOffSetY,color);
			}
			
			if(( iFlag & 4)!= 4)
			{
				 DrawLine(layername,(float)iX3+iOffSetX, (float)iY3+iOffSetY, (float)iX4+iOffSetX, (float)iY4+iOffSetY,color);
			}
			
			if(( iFlag & 8)!= 8)
			{
				  DrawLine(layername,(float)iX4+iOffSetX, (float)iY4+iOffSetY, (float)iX1+iOffSetX, (float)iY1+iOffSetY,color);
			}
		}
		
		/// <summary>
		/// Adds a circular arc from lBeginAngle to lEndAngle, in degrees, about the mapped centre.
		/// </summary>
		public void DrawArc(String layername,float lCenterX,float lCenterY,float lRadius ,float lBeginAngle,float lEndAngle,int color)
		{
            graphicsPathObject = GetGraphicsPathObject(layername);

            float lPosX, lPosY, lWidth, lHeight;
            lCenterX = (float)lCenterX - fMinX;
            lCenterY = fMaxY - (float)lCenterY;
           
            // A zero radius is raised to one drawing unit so the bounding box has a size.
            if(lRadius == 0)
                lRadius = 1;
            lPosX = lCenterX - (float)lRadius;
            lPosY = lCenterY - (float)lRadius;
            lWidth = 2*lRadius;
            lHeight= 2*lRadius;
            GraphicsPath gpath = new GraphicsPath();

            // If the scaled diameter still truncates to zero pixels, a 1 by 1 ellipse is drawn and
            // reported as Ellipse instead of Arc.
            if ((int)(lWidth * dAcadToJpgFactorX) == 0 || (int)(lHeight * dAcadToJpgFactorY) == 0)
            {
                gpath.AddEllipse((float)(lPosX * dAcadToJpgFactorX) + iOffSetX, (float)(lPosY * dAcadToJpgFactorY) + iOffSetY, 1, 1);
                if (DrawShapeHandler != null)
                {
                    arg = new ShapeEventArgs();
                    arg.Points = new List<PointF>();
                    arg.Shepetype = Shapetype.Ellipse;
                    float px =(float)( lPosX * dAcadToJpgFactorX) + iOffSetX;
                    float py = (float)(lPosY * dAcadToJpgFactorY) + iOffSetY;
                    arg.Height = 1;
                    arg.Width = 1;
                    PointF p = new PointF(px, py);
                    byte[] colors = BitConverter.GetBytes(color);
                    Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                    arg.LayerName = layername;
                    arg.Points.Add(p);
                    arg.LineColor = ss;
                    DrawShapeHandler(arg);
                }
            }
            else
            {
                // Unlike DrawEllipse, the offsets go straight into the box because no rotation
                // follows. The start of -end and the wrapped span follow the same flip: begin 90,
                // end 0 gives start 0 and sweep 270.
                gpath.AddArc((float)(lPosX * dAcadToJpgFactorX) + iOffSetX, (float)(lPosY * dAcadToJpgFactorY) + iOffSetY, (float)(lWidth * dAcadToJpgFactorX), (float)(lHeight * dAcadToJpgFactorY), -(float)lEndAngle, ((float)(lEndAngle - lBeginAngle) < 0 ? (float)(lEndAngle - lBeginAngle) + 360 : (float)(lEndAngle - lBeginAngle)));
                if (DrawShapeHandler != null)
                {
                    arg = new ShapeEventArgs();
                    arg.Points = new List<PointF>();
                    arg.Shepetype = Shapetype.Arc;
                    float px = (float)(lPosX * dAcadToJpgFactorX)+iOffSetX;
                    float py = (float)(lPosY * dAcadToJpgFactorY)+iOffSetY;
                    arg.Width = (float)(lWidth * dAcadToJpgFactorX);
                    arg.Height = (float)(lHeight * dAcadToJpgFactorY);
                    // Angle here is the GDI+ start angle, while DrawEllipse puts its rotation in
                    // Angle, so a handler has to know which method raised the event.
                    arg.Angle = -(float)lEndAngle;
                    arg.SweepDirection = ((float)(lEndAngle - lBeginAngle) < 0 ? (float)(lEndAngle - lBeginAngle) + 360 : (float)(lEndAngle - lBeginAngle));
                    PointF p = new PointF(px, py);
                    byte[] colors = BitConverter.GetBytes(color);
                    Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                    arg.LineColor = ss;
                    arg.LayerName = layername;
                    arg.Points.Add(p);
                    DrawShapeHandler(arg);
                }
            }
			if(gpath.PointCount !=0)
                graphicsPathObject.AddPath(gpath, false);
		}
		 
        /// <summary>
        /// Adds the text outline as path figures, with the layout box's top-left corner at the
        /// mapped insert point and the text rotated about that corner.
        /// </summary>
        public void DrawString(string layername,float lPosX,float lPosY,float textwidth,float textheight,float fontsize,int color,string textstring,float textangle,string fontset)
		{
            graphicsPathObject = GetGraphicsPathObject(layername);
            RectangleF layoutRect = new RectangleF();
            layoutRect = new RectangleF();
            // An empty font name falls back to Arial.
            if (fontset == "")
                fontset = "Arial";
            Font m_Font;
            // The font size is scaled by dAcadToJpgFactorCommon; a zero size, or a scaled size
            // whose whole part is zero, is replaced by 1.
            if(fontsize != 0)
                m_Font = new Font(fontset, (float)(fontsize*dAcadToJpgFactorCommon));
            else
                m_Font = new Font(fontset, 1);
            if (textheight == 0)
                textheight = 1;
            if (textwidth == 0)
                textwidth = 1;
            if ((int)m_Font.Size == 0)
                m_Font = new Font(fontset, 1);
            layoutRect.X = (float)((lPosX - fMinX) * dAcadToJpgFactorX + iOffSetX);
            layoutRect.Y = (float)((fMaxY - lPosY) * dAcadToJpgFactorY + iOffSetY);

            layoutRect.Height = (float)(textheight * dAcadToJpgFactorY);
            // The box width comes from the character count times the text height, not from
            // textwidth: "ABC" with height 2.5 at factor 4 gives 3 * 2.5 * 4 = 30 pixels.
            layoutRect.Width = (float)(textstring.Length * textheight * dAcadToJpgFactorX);
            GraphicsPath gp = new GraphicsPath();
            // AddString takes the font size as an em height in path units, which are pixels here.
            gp.AddString(textstring,m_Font.FontFamily, 0, (float)m_Font.Size, layoutRect, StringFormat.GenericDefault);
            // The event carries the unrotated layout box and an empty Points list; textangle is
            // not passed on.
            if (DrawShapeHandler != null)
            {
                arg = new ShapeEventArgs();
                arg.Points = new List<PointF>();
                arg.Shepetype = Shapetype.String;
                arg.CADString = textstring;
                arg.family = m_Font.FontFamily;
                arg.style = 0;
                arg.emSize = m_Font.Size;
                arg.layoutRect = layoutRect;
                arg.format = StringFormat.GenericDefault;
                byte[] colors = BitConverter.GetBytes(color);
                Color ss = Color.FromArgb(colors[2], colors[1], colors[0]);
                arg.LineColor = ss;
                arg.LayerName = layername;
                DrawShapeHandler(arg);
            }
            Matrix matrix = new Matrix();
            // Rotation pivots on the box corner; textangle is negated because the image Y axis
            // points down.
            matrix.Translate(-layoutRect.X, -layoutRect.Y);
            gp.Transform(matrix);
            matrix.Reset();
            matrix.Rotate(-textangle);
            gp.Transform(matrix);
            matrix.Reset();
            matrix.Translate(layoutRect.X, layoutRect.Y);
            gp.Transform(matrix);
            gp.FillMode = FillMode.Winding;
            
            if (gp.PointCount != 0)
                graphicsPathObject.AddPath(gp, false);
            gp.Dispose();                            
		}
		
		/// <summary>
		/// Writes one image per layer with a positive size: each layer path is cloned, scaled by
		/// fZoomValue and stroked in the layer colour on a new bitmap of the zoomed size, so 800 by
		/// 600 at zoom 1.5 gives 1200 by 900.
		/// </summary>
		public void SaveImagesinJPEG(String fullfilename,string blockname)
		{
			// The base name drops everything up to the last backslash and from the last dot, so
			// dir\plan.v2.dxf gives plan.v2; files are saved under the relative name
			// plan.v2-LAYER.jpg, resolved against the current directory.
			int iIndex = fullfilename.LastIndexOf("\\");
            strFullfilename = fullfilename;
			string strOutPutImageName =  fullfilename.Remove(0,(iIndex+1));
			iIndex = strOutPutImageName.LastIndexOf(".");
			
			if(iIndex != -1)			
				strOutPutImageName = strOutPutImageName.Remove(iIndex,(strOutPutImageName.Length - iIndex));
            if (blockname != "")
            {
                strOutPutImageName = strOutPutImageName;
            }
            Matrix matrix = new Matrix();
            matrix.Scale(fZoomValue, fZoomValue);

            GraphicsPath gp;
            foreach (LayerNameInfoList entries in GraphicsObjectList)
            {
                currImageList.strLayername = entries.strLayername;
                // Entries made only by CreateGraphicsObject get no size of their own and are
                // skipped unless a size carried over from the scratch record.
                if (entries.iImageWidth > 0 && entries.iImageHeight > 0)
                {
                    currbmpImgObject = new Bitmap((int)(entries.iImageWidth * fZoomValue), (int)(entries.iImageHeight * fZoomValue));
                    graphicsObject = Graphics.FromImage(currbmpImgObject);
                    penObject = new Pen(entries.colLayerColor);
                    gp = new GraphicsPath();
                    // Cloning leaves the stored path unscaled, so a later save at another zoom
                    // starts from the original coordinates.
                    gp = (GraphicsPath)entries.graphicsPathObject.Clone();
                    gp.Transform(matrix);
                    graphicsObject.DrawPath(penObject, gp);
                    currbmpImgObject.Save(strOutPutImageName + "-" + entries.strLayername + ".jpg");
                    ImageList.Add(strOutPutImageName + "-" + entries.strLayername + ".jpg");
                    currImageList.strFilename = strOutPutImageName + "-" + entries.strLayername + ".jpg";
                    // currImageList is a struct, so each Add stores a separate copy and reusing
                    // the field is harmless.
                    ImageInfoList.Add(currImageList);
                }
            }
            
		}
        /// <summary>
        /// Strokes every layer, in list order, onto one bitmap at the unzoomed image size, saves it
        /// as sLocation\strOutPutImageName.jpg, and saves a thumbnail beside it with the suffix
        /// _BV.
        /// </summary>
        public void SaveOrignalImage( string fullfilename, string sLocation, String strOutPutImageName)
        {
            int iIndex = fullfilename.LastIndexOf("\\");
            string m_FileName = fullfilename.Remove(0, (iIndex + 1));
            iIndex = m_FileName.LastIndexOf(".");

            if (iIndex != -1)
                m_FileName = m_FileName.Remove(iIndex, (m_FileName.Length - iIndex));
            currbmpImgObject = new Bitmap(iImageWidth, iImageHeight);
            graphicsObject = Graphics.FromImage(currbmpImgObject);
            
             GraphicsPath gp;
            foreach (LayerNameInfoList entries in GraphicsObjectList)
            {
                penObject = new Pen(entries.colLayerColor);
                gp = new GraphicsPath();
                gp = (GraphicsPath)entries.graphicsPathObject.Clone();
                graphicsObject.DrawPath(penObject, gp);
            }

            // The target is deleted first because File.Copy without overwrite throws when the
            // destination exists; the image is saved under a temporary name ending in _ and then
            // copied over.
            if (File.Exists( sLocation + "\\" + strOutPutImageName + ".jpg"))
                File.Delete(sLocation + "\\" + strOutPutImageName + ".jpg");

            sOriginalFilename = sLocation + "\\" + strOutPutImageName + "_" + ".jpg";
            currbmpImgObject.Save(sOriginalFilename.Replace('\\', Path.DirectorySeparatorChar));
            File.Copy(sOriginalFilename, sLocation + "\\" + strOutPutImageName + ".jpg");
            if (File.Exists(sOriginalFilename))
                File.Delete(sOriginalFilename);

            // The thumbnail is a tenth of each side plus 50 pixels, so 1000 by 800 gives 150 by
            // 130; GetThumbnailImage requires an abort callback, and this one never aborts.
            Image imgThumb = currbmpImgObject.GetThumbnailImage(currbmpImgObject.Width / 10 + 50, currbmpImgObject.Height / 10 + 50, new System.Drawing.Image.GetThumbnailImageAbort(tnCallbackMethod), IntPtr.Zero);
            imgThumb.Save((sLocation + "\\" + strOutPutImageName + "_BV.jpg").Replace('\\', Path.DirectorySeparatorChar));

            // After this, graphicsObject and currbmpImgObject refer to disposed objects.
            graphicsObject.Dispose();
            currbmpImgObject.Dispose();
        }

        /// <summary>
        /// Maps each layer name to a clone of its path, so callers can change the paths without
        /// touching the stored ones. Hashtable.Add throws if two entries share a name, and Clone
        /// fails once SaveAndSerializeGraphicsPath has set the paths to null.
        /// </summary>
        public Hashtable GetDXFLayerObjects()
        {
            Hashtable dicGp = new Hashtable();
            foreach (LayerNameInfoList entries in GraphicsObjectList)
            {
                penObject = new Pen(entries.colLayerColor);
                dicGp.Add(entries.strLayername, entries.graphicsPathObject.Clone());
            }

            return dicGp;
        }
		  
		/// <summary>
		/// Abort callback for GetThumbnailImage; returning false lets the thumbnail finish.
		/// </summary>
		public  bool tnCallbackMethod() 
		{
			return false;
		}
		
		
		/// <summary>
		/// Recolours one layer when the two values differ: the first matching sized entry gets the
		/// new colour, and its zoomed path is redrawn on a new bitmap and saved over the file
		/// recorded for that layer in ImageInfoList. oldcolorvalue is only compared, never applied.
		/// </summary>
		public void ReSaveImagesinJPEG(String layername,int oldcolorvalue,int newcolorvalue)
		{
			int iArrayPos = -1;
			if(oldcolorvalue != newcolorvalue)
			{
                LayerNameInfoList entries = new LayerNameInfoList();
                Matrix matrix = new Matrix();
                matrix.Scale(fZoomValue, fZoomValue);
                for (int i = 0; i < GraphicsObjectList.Count; i++)
                {
                    entries = (LayerNameInfoList)GraphicsObjectList[i];
                    if (entries.iImageWidth > 0 && entries.iImageHeight > 0 && entries.strLayername == layername)
                    {
					// newcolorvalue goes through FromArgb(int), so its top byte is the alpha and
					// must be nonzero for the stroke to show.
					entries.colLayerColor = System.Drawing.Color.FromArgb(newcolorvalue);
                        currbmpImgObject = new Bitmap((int)(entries.iImageWidth * fZoomValue), (int)(entries.iImageHeight * fZoomValue));
					graphicsObject = Graphics.FromImage(currbmpImgObject);
					penObject = new Pen(entries.colLayerColor);
                        GraphicsPath gp = new GraphicsPath();
                        gp = (GraphicsPath)entries.graphicsPathObject.Clone();
                        gp.Transform(matrix);
                        graphicsObject.DrawPath(penObject, gp);
					string strFileName = "";
					foreach(ImageDrawing.Imageinfo imageinfo in ImageInfoList)
					{
						if(imageinfo.strLayername == layername)
						{
							strFileName = imageinfo.strFilename;
							break;
						}
					}
					
					// With no recorded file, as before SaveImagesinJPEG has run, nothing is
					// written but the new colour is still stored in the list.
					if(strFileName != "")
					{
						currbmpImgObject.Save(strFileName);
                    }
                    iArrayPos = i;
						break;
					}
				}
                // The entry was changed on an unboxed copy, so it is inserted at its old index and
                // the stale copy, now one position further, is removed.
                if (iArrayPos != -1)
                {
                    GraphicsObjectList.Insert(iArrayPos, entries);
                    GraphicsObjectList.RemoveAt(iArrayPos + 1);
                }
			}
            
        }

        /// <summary>
        /// Only stores the factor; nothing is redrawn until SaveImagesinJPEG or ReSaveImagesinJPEG
        /// runs.
        /// </summary>
        public void ZoomImage(float factor)
        {
            fZoomValue = factor;
        }

        /// <summary>
        /// Writes each non-empty layer path to strTempJpgImgDir\base-LAYER.dat through
        /// SerializeNow, records that path without .dat in the entry, and drops the in-memory path;
        /// empty layers just lose their path. Afterwards drawing on an existing layer or reading
        /// the paths fails on null.
        /// </summary>
        public void SaveAndSerializeGraphicsPath(String fullfilename)
        {
            int iIndex = fullfilename.LastIndexOf("\\");
            strFullfilename = fullfilename;
            string strOutPutImageName = fullfilename.Remove(0, (iIndex + 1));
            iIndex = strOutPutImageName.LastIndexOf(".");

            if (iIndex != -1)
                strOutPutImageName = strOutPutImageName.Remove(iIndex, (strOutPutImageName.Length - iIndex));
            LayerNameInfoList entries;

            for (int i = 0; i < GraphicsObjectList.Count; i++)
            {
                entries = (LayerNameInfoList)GraphicsObjectList[i];
                if (entries.graphicsPathObject.PointCount == 0)
                {
                    entries.graphicsPathObject = null;
                    entries.strPathDataFileName = "";
                    // Insert then RemoveAt writes the changed copy back at index i while keeping
                    // list length and order, so the loop index stays valid.
                    GraphicsObjectList.Insert(i, entries);
                    GraphicsObjectList.RemoveAt(i + 1);
                }
                else
                {
                    LayerGraphicsData objLayerGraphicsData = new LayerGraphicsData();
                    objLayerGraphicsData.pathPoints = entries.graphicsPathObject.PathPoints;
                    objLayerGraphicsData.pathTypes = entries.graphicsPathObject.PathTypes;
                    entries.strPathDataFileName = strTempJpgImgDir + "\\" + strOutPutImageName + "-" + entries.strLayername;
                    SerializeNow(entries.strPathDataFileName, objLayerGraphicsData);
                    entries.graphicsPathObject = null;
                    GraphicsObjectList.Insert(i, entries);
                    GraphicsObjectList.RemoveAt(i + 1);                    
                }
                
            }
        }

        /// <summary>
        /// Writes a little-endian binary layout: an int32 point count, each point as float32 X then
        /// Y, an int32 type count and the raw type bytes. Two points with two type bytes take 4 +
        /// 16 + 4 + 2 = 26 bytes. Null data is written as zero counts, and an existing file is
        /// overwritten.
        /// </summary>
        public void SerializeNow(string filename,LayerGraphicsData pathData)
        {
            Stream myfile = File.Open(filename+ ".dat", FileMode.Create);
            BinaryWriter Layer;
            Layer = new BinaryWriter(myfile);
            PointF[] points = (pathData != null && pathData.pathPoints != null) ? pathData.pathPoints : new PointF[0];
            byte[] types = (pathData != null && pathData.pathTypes != null) ? pathData.pathTypes : new byte[0];
            Layer.Write(points.Length);
            foreach (PointF point in points)
            {
                Layer.Write(point.X);
                Layer.Write(point.Y);
            }
            Layer.Write(types.Length);
            Layer.Write(types);
            Layer.Flush();
            myfile.Close();
        }

        /// <summary>
        /// Reads the layout written by SerializeNow from filename plus .dat. A missing file throws,
        /// a file cut short inside the counts or points throws at end of stream, and a short type
        /// section yields fewer bytes than typeCount without an error.
        /// </summary>
        public LayerGraphicsData DeSerializeNow(string filename)
        {
            LayerGraphicsData gp;
            Stream myfile = File.Open(filename + ".dat", FileMode.Open);
            BinaryReader Layer;
            Layer = new BinaryReader(myfile);
            gp = new LayerGraphicsData();
            int pointCount = Layer.ReadInt32();
            PointF[] points = new PointF[pointCount];
            for (int i = 0; i < pointCount; i++)
            {
                float x = Layer.ReadSingle();
                float y = Layer.ReadSingle();
                points[i] = new PointF(x, y);
            }
            gp.pathPoints = points;
            int typeCount = Layer.ReadInt32();
            gp.pathTypes = Layer.ReadBytes(typeCount);
            myfile.Close();
            return gp;
        }
        /// <summary>
        /// Math.Round uses its default to-even rule, so 2.5 becomes 2 and 3.5 becomes 4 before the
        /// cast to int.
        /// </summary>
        public static System.Drawing.Point Round(System.Drawing.PointF value)
        {
            return new System.Drawing.Point((int)Math.Round(value.X), (int)Math.Round(value.Y));
        }

        /// <summary>
        /// Shape description passed to DrawShapeHandler, with coordinates already in pixels
        /// including the offsets, except the box from a non-degenerate DrawEllipse, which lacks
        /// them.
        /// </summary>
        public class ShapeEventArgs : EventArgs
        {
            /// <summary>
            /// Ellipses and arcs put the top-left corner of the bounding box here, lines the two
            /// endpoints, polylines and solids every vertex; strings leave it empty.
            /// </summary>
            public IList<PointF> Points;
            public Shapetype Shepetype;
            public LineType LineType;
            public Color FillColor;
            public int LineThickness;
            public Color LineColor;
            public string LayerName;
            /// <summary>
            /// DrawEllipse stores its rotation in Angle and DrawArc its GDI+ start angle;
            /// SweepDirection holds the sweep in degrees, not a direction.
            /// </summary>
            public double Angle;
            public double SweepDirection;
            public string CADString;
            public FontFamily family;
            public int style;
            public float emSize;
            public RectangleF layoutRect;
            public StringFormat format;
            /// <summary>
            /// NaN means the raiser set no size, which is the case for lines, polylines, solids and
            /// strings.
            /// </summary>
            public double Width;
            public double Height;
            /// <summary>
            /// No raiser in this class sets LineType, FillColor or LineThickness, so they keep
            /// these defaults; format is not set here and stays null unless DrawString sets it.
            /// </summary>
            public ShapeEventArgs()
            {
                Points = null;
                Shepetype = Shapetype.None;
                LineType = LineType.Solid;
                FillColor = Color.Transparent;
                LineThickness = 1;
                LineColor = Color.Black;
                LayerName = null;
                Angle = 0;
                SweepDirection = 0;
                CADString = null;
                family = null;
                style = 0;
                emSize = 0;
                layoutRect = RectangleF.Empty;
                Width = Double.NaN;
                Height = Double.NaN;
            }
        }


    }
}

/*
 * Holds the plan editor's state: the background and surface bitmaps, zoom and scroll, and the
 * zones, devices and connections in lists, with the zone and device lists sharing one z-order
 * list. A grid of 50-unit cells, built by SetEditorSize, lists for each cell the shapes covering
 * it so hit tests need not scan everything. The grid helpers do nothing until SetEditorSize has
 * run, and any change to a shape's bounds is bracketed by removing its old cell references and
 * adding the new ones, as RotatePartition does. Geometry changes are written back to each shape's
 * entity with m_blnEntityChangeBlockFlag raised. Deletion clears grid, list, z-order,
 * device-connection and entity links in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// Declaration part of the plan editor: its state, the constructor and designer code, and the
    /// helpers the other parts call (zoom and rotation geometry, the hit-test grid, entity updates,
    /// deletion, connection mode and free-hand zones).
    /// </summary>
    public partial class EditorControl : UserControl
    {
        #region Constants

        internal const string RECTANGLE_NAME = "Rectangle";
        internal const string CIRCLE_NAME = "Circle";
        internal const string FREE_HAND_DRAWING = "FreeHandDrawing";
        /// <summary>
        /// Full type names of classes in this namespace, kept as strings for comparison.
        /// </summary>
        private const string PARTITION_TYPE_NAME = "ToolFramework.Partition";
        private const string SHAPE_TYPE_NAME = "ToolFramework.Shape";
        private const string CONNECTION_TYPE_NAME = "ToolFramework.Connection";
        private const int WM_SETREDRAW = 0x000B;

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr WindowFromPoint(Point pt);

        #endregion

        #region Fields

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Name of this control's source file, kept as a string.
        /// </summary>
        private string m_strEditorControlFileName = "EditorControl.cs";

        private IToolInfrastructure m_objIToolInfrastructure;
        private IExceptionMgr m_objIExceptionMgr;
        private IRuleMgr m_objIRulesMgr;
        private IProjectMgr m_objIProjectMgr;
        private IEntityMgr m_objIEntityMgr;
        private ResourceManager m_objRM;
        private CultureInfo m_objCultureInfo;
        private Entity m_objEditorEntity;
        private Entity m_objCurrentEntity;
        private string m_strActiveView = string.Empty;
        /// <summary>
        /// Context handed out through CurrentContext; UpdateCurrentContextMenu gives it a fresh
        /// menu list.
        /// </summary>
        private EntityEventArgs m_objCurrentContext = new EntityEventArgs();
        private ArrayList m_objArrayContextMenu = new ArrayList();
        private ContextMenu m_objContextMenu = new ContextMenu();
        private TFEvent m_objTFEventShowProp;
        /// <summary>
        /// Graphical features of the editor.
        /// </summary>
        internal GraphicalFeatures m_objFeatures = new GraphicalFeatures();
        internal RulerControl m_objRulerCtrl;
        private BirdEyeViewControl m_objEyeViewControl;
        private ToolTip m_objEditorControlToolTip = new ToolTip();
        private ToolTip m_objBaseShapeToolTip = new ToolTip();
        private Font m_objTextFont = new Font("Verdana", 10);
        private string m_strNoImageText = "No Image Loaded";
        /// <summary>
        /// Images folder under the application base directory, always ending with the platform's
        /// separator so file names can be appended directly.
        /// </summary>
        internal string m_ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Images" + System.IO.Path.DirectorySeparatorChar;

        /// <summary>Background picture as loaded, at zoom 1.</summary>
        internal Bitmap m_objBmpImage;
        /// <summary>Editor surface, the size of the background plan.</summary>
        internal Bitmap m_objBmpEditor;
        /// <summary>
        /// Whole-plan rectangle at zoom 1, reset by SetEditorSize to the surface size.
        /// </summary>
        private RectangleF m_objImgRectF;
        internal string[] m_strSelectedLayers;
        private float m_fltZoomLevel = 1;
        /// <summary>
        /// Scroll offset in plan units, negative once scrolled; set by
        /// ScrollDrawControlToGivenPoint and added to plug-in rectangles in DrawPlugInRectangle.
        /// </summary>
        private float m_fltZoomAutoScollX;
        private float m_fltZoomAutoScrollY;
        private Point m_objOriginalAutoScrollPosition;
        private int m_intDiffX;
        private int m_intDiffY;

        /// <summary>
        /// One z-order list shared with the zone and device lists through their ZOrder, and cleared
        /// of shapes on deletion.
        /// </summary>
        internal ArrayList m_arlstZIndexLayers = new ArrayList();
        internal EditorObject m_arlstShape;
        internal EditorObject m_arlstPartition;
        internal EditorObject m_arlstConnection = new EditorObject();
        /// <summary>
        /// Selected entities, collected in this list.
        /// </summary>
        internal ArrayList m_arlstListOfSelectedEntities = new ArrayList();
        private ArrayList m_arlstOldEntityData = new ArrayList();
        private ArrayList m_arlstOldRectOfDevices = new ArrayList();
        private ArrayList m_arlstDevicesToBeMovedWithPartition = new ArrayList();
        private ArrayList m_arlstConnectionRectancles = new ArrayList();
        private List<Connection> m_lstDelectedConnections = new List<Connection>();
        /// <summary>
        /// Every drawn object keyed by its entity's "Id" property; GetShape reads it and
        /// RemoveEntity removes from it.
        /// </summary>
        private Hashtable m_objHtAllGraphicObjects = new Hashtable();
        internal ArrayList m_objHtPlugInCircles = new ArrayList();
        internal ArrayList m_objHtPlugInRectangles = new ArrayList();

        /// <summary>
        /// Hit-test grid: each cell lists the zones, devices and connections that cover it.
        /// </summary>
        private ArrayList[,] m_arlstVirtualMatrices;
        /// <summary>
        /// Cell size of the hit-test grid in plan units: x 120 falls in column 2, since 120 / 50
        /// truncates to 2.
        /// </summary>
        private int m_intVirtualMatrixWidth = 50;
        private int m_intVirtualMatrixHeight = 50;

        private Shape m_objCurrentShape;
        private Partition m_objCurrentPartition;
        private Partition m_objNewPartition;
        private Partition m_objEditorAssociatedPartition;
        private Connection m_objCurrentConnection;
        private Connection m_objNewConnection;
        private BaseShape m_objSelectedBaseShp;
        private PointF m_objCurrentConnectionPathPoint;
        private PointF m_objCurrentPartitionLastPathPoint;
        /// <summary>
        /// Starts at (-1, -1), outside any plan coordinate.
        /// </summary>
        private PointF m_objCurrentEditorEntityRulerPoint = new PointF(-1, -1);
        private RectangleF m_objDragSelectRectangleF;
        private RectangleF m_objOldPartitionRectF;
        private RectangleF m_objLastCursorPosRect;
        /// <summary>
        /// Eight rectangles, one per entry of the corner lists used in connection mode.
        /// </summary>
        private RectangleF[] m_objConModeCurDeviceRects = new RectangleF[8];
        private RectangleF rotatePointer;
        private RectangleF rotateOffset;
        private SizeF m_objEntitySize;
        private Point m_ptFHDStartPoint;
        private float m_fltCurrPartitionOriginalAngle;
        internal int m_intPartitionEntityTypeCode;

        private enmMode m_enmMode = enmMode.DefaultMode;
        private enmActionFlag m_enmActionFlag;
        private enmRectangleCorner m_enmActiveCorner;
        private enmRectangleCorner m_enmCurCorner;
        private enmShapeCategory m_enmActiveShapeCategory = enmShapeCategory.RECTANGLE;
        private ImportedFileType m_enmImportedFile = ImportedFileType.None;

        private int m_intMouseDownX;
        private int m_intMouseDownY;
        private int m_intMouseUpX;
        private int m_intMouseUpY;
        /// <summary>
        /// Tolerance in plan units for hitting a corner or side point; corner handles of turned
        /// zones are squares 12 units across.
        /// </summary>
        private int m_intCornerSenstivity = 6;

        private bool m_blnIsMultiSelected;
        /// <summary>
        /// Raised only while this part writes entity properties or removes entities, and lowered
        /// right after each write.
        /// </summary>
        private bool m_blnEntityChangeBlockFlag;
        private bool m_blnMouseUpPending;
        /// <summary>
        /// True from the first press of a free-hand zone until CreateCTFFHDPartition takes over the
        /// following presses.
        /// </summary>
        private bool m_blnWaitingForFHDStartPoint;
        /// <summary>
        /// True between the press that starts a connection on a device corner and the press that
        /// ends or cancels it.
        /// </summary>
        private bool m_blnWaitingForSecondDeviceFlag;
        private bool m_blnIsInitialMouseMove;
        private bool m_blnIsEscPressed;
        private bool m_blnCtrlPressedFlag;
        private bool m_blnIsLastActionDragSelect;
        private string m_strSearchValue = string.Empty;
        private bool m_blnWholeWordSearch;
        private bool m_blnCaseSenseSearch;

        private Stack<EntityEventArgs> NavigateEventContext = new Stack<EntityEventArgs>();
        private bool IsNavigateEventRaised;

        private EventHandler<RotationModeEventArgs> m_objRotationModeChangedHandler;
        private EventHandler<LockModeChangedEventArgs> m_objLockModeChangedHandler;

        #endregion

        #region Enumerations

        /// <summary>
        /// Menu ids start at 1001 and each following entry is one higher, up to LinkEntity at 1005.
        /// </summary>
        internal enum enmMenu
        {
            Rotate90Clockwise = 1001,
            Rotate90AntiClockWise,
            MirrorAlongX,
            MirrorAlongY,
            LinkEntity
        }

        internal enum enmHelpTopic
        {
            Help
        }

        /// <summary>
        /// Names compared as strings in GetArrowGraphicsPath, so spelling and case matter.
        /// </summary>
        internal enum enmArrowDirection
        {
            End,
            FORWARD
        }

        /// <summary>
        /// Each name's ToString() is the property key written to entities, such as "Coordinates"
        /// and "Size".
        /// </summary>
        internal enum enmCommonProperties
        {
            Id,
            ProjectId,
            Coordinates,
            Size,
            BodyColor,
            Image32,
            IsOnVisibleRegion,
            LayoutSize
        }

        internal enum ToolCommands
        {
            Navigate = 200
        }

        #endregion

        #region Constructor and properties

        public EditorControl()
        {
            // Events are wired first, before the lists and helpers below are created.
            InitializeComponent();
            // Zones and devices share m_arlstZIndexLayers as their ZOrder, so both keep one common
            // drawing order.
            m_arlstShape = new EditorObject { ZOrder = m_arlstZIndexLayers };
            m_arlstPartition = new EditorObject { ZOrder = m_arlstZIndexLayers };
            m_objCurrentShape = new Shape(false);
            // The event wraps ShowProperties as its handler.
            m_objTFEventShowProp = new TFEvent(ShowProperties);
        }

        /// <summary>
        /// Editor zoom factor: 1 draws the plan at its own size.
        /// </summary>
        public float Fzoomlevel
        {
            get { return m_fltZoomLevel; }
            // Only stores the factor; AutoScrollMinSize is derived from it in SetEditorSize and
            // nothing here repaints.
            set { m_fltZoomLevel = value; }
        }

        public enmMode CurrentMode
        {
            get { return m_enmMode; }
            set { m_enmMode = value; }
        }

        public ImportedFileType ImportedFile
        {
            get { return m_enmImportedFile; }
            set { m_enmImportedFile = value; }
        }

        /// <summary>
        /// AutoScroll lets the zoomed plan be larger than the view; double buffering avoids flicker
        /// while shapes are dragged and redrawn.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.AllowDrop = true;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.DoubleBuffered = true;
            this.Name = "EditorControl";
            this.Size = new System.Drawing.Size(600, 400);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.EditorControl_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EditorControl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EditorControl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EditorControl_MouseUp);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.EditorControl_MouseWheel);
            this.DoubleClick += new System.EventHandler(this.EditorControl_DoubleClick);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditorControl_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EditorControl_KeyUp);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.EditorControl_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.EditorControl_DragEnter);
            this.Leave += new System.EventHandler(this.EditorControl_Leave);
            this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.EditorControl_Scroll);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here; everything else goes through the
            // base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the plan the editor works on: its size (from the picture or the DXF drawing) builds
        /// the editor surface and the hit-test grid.
        /// </summary>
        internal void SetEditorSize(int intWidth, int intHeight)
        {
            // Bitmap rejects zero or negative sizes, so each side is at least 1 pixel.
            m_objBmpEditor = new Bitmap(Math.Max(1, intWidth), Math.Max(1, intHeight));
            m_objImgRectF = new RectangleF(0, 0, m_objBmpEditor.Width, m_objBmpEditor.Height);
            // Scroll area is the plan size times zoom: 1000x600 at zoom 1.5 gives 1500x900.
            this.AutoScrollMinSize = new Size((int)(m_objBmpEditor.Width * Fzoomlevel), (int)(m_objBmpEditor.Height * Fzoomlevel));
            // The +1 keeps the right and bottom edges inside the grid: width 1000 gives 21 columns
            // (0 to 20), and x 1000 maps to column 20.
            m_arlstVirtualMatrices = new ArrayList[m_objBmpEditor.Width / m_intVirtualMatrixWidth + 1, m_objBmpEditor.Height / m_intVirtualMatrixHeight + 1];
            // Every cell gets its own list, so ForEachCell never meets a null cell.
            for (int intX = 0; intX < m_arlstVirtualMatrices.GetLength(0); intX++)
                for (int intY = 0; intY < m_arlstVirtualMatrices.GetLength(1); intY++)
                    m_arlstVirtualMatrices[intX, intY] = new ArrayList();
            // The old grid is dropped, so every existing zone, device and connection is registered
            // again from its current bounds.
            foreach (Partition objPartition in m_arlstPartition)
                AddPartitionReferences(objPartition);
            foreach (Shape objShape in m_arlstShape)
                AddDeviceReferences(objShape);
            foreach (Connection objConnection in m_arlstConnection)
                AddConnectionReferences(objConnection);
        }

        /// <summary>
        /// Draws the plan entity's children that are already there when the editor opens: zones
        /// and devices first, then the connections between them.
        /// </summary>
        internal void LoadEditorEntities()
        {
            if (m_objEditorEntity == null)
                return;
            ArrayList arlstConnections = new ArrayList();
            // Children whose rule "Category" property is the string "5" are held back and created
            // only after all other children.
            foreach (Entity objChild in m_objEditorEntity.EntityCollection)
            {
                if (m_objIRulesMgr.GetPropertyValue(objChild.EntityTypeCode, "Category") == "5")
                    arlstConnections.Add(objChild);
                else
                    CreateCanvasElement(objChild);
            }
            foreach (Entity objChild in arlstConnections)
                CreateCanvasElement(objChild);
            Refresh();
        }

        internal EntityEventArgs CurrentContext
        {
            get { return m_objCurrentContext; }
        }

        /// <summary>
        /// The plan object drawn for the entity with this Id, if any.
        /// </summary>
        internal BaseShape GetShape(string strEntityId)
        {
            // A null Id returns null without a Hashtable lookup; an unknown Id, or an entry that
            // is not a BaseShape, also gives null.
            return strEntityId == null ? null : m_objHtAllGraphicObjects[strEntityId] as BaseShape;
        }

        /// <summary>
        /// The whole plan (background, zones, devices, connections) at zoom 1, as the editor
        /// paints it.
        /// </summary>
        internal Bitmap GetPlanBitmap()
        {
            // Nothing to draw before SetEditorSize has made the surface.
            if (m_objBmpEditor == null)
                return null;
            float fltZoom = Fzoomlevel;
            Point objScroll = AutoScrollPosition;
            // Zoom 1 and no scroll make the paint handler draw plan coordinates one to one into
            // the bitmap.
            Fzoomlevel = 1;
            AutoScrollPosition = Point.Empty;
            Bitmap objPlan = new Bitmap(m_objBmpEditor.Width, m_objBmpEditor.Height);
            using (Graphics objGraphics = Graphics.FromImage(objPlan))
            {
                objGraphics.Clear(BackColor);
                // Calls the control's own paint handler with a Graphics on the bitmap instead of
                // the screen.
                EditorControl_Paint(this, new PaintEventArgs(objGraphics, new Rectangle(0, 0, objPlan.Width, objPlan.Height)));
            }
            Fzoomlevel = fltZoom;
            // The AutoScrollPosition getter returns negative offsets while the setter takes
            // positive ones, so the saved value is negated to restore the view.
            AutoScrollPosition = new Point(-objScroll.X, -objScroll.Y);
            return objPlan;
        }

        #endregion

        #region Locks and layers

        private bool IsEditorLocked(EntityLockMode enmLockMode, EntityLockMode enmCheck)
        {
            // None and NotSet never count as locked; any other mode is locked when it shares at
            // least one flag with enmCheck.
            return enmLockMode != EntityLockMode.None && enmLockMode != EntityLockMode.NotSet && (enmLockMode & enmCheck) != 0;
        }

        private bool IsEditorEntityLocked(EntityLockMode enmLockMode, EntityLockMode enmCheck)
        {
            return IsEditorLocked(enmLockMode, enmCheck);
        }

        private bool CheckEditorLayers(EditorLayers enmShown, EditorLayers enmLayer)
        {
            // True only when every flag of enmLayer is shown; a combined layer value needs all of
            // its flags.
            return (enmShown & enmLayer) == enmLayer;
        }

        #endregion

        #region Zoom and geometry

        /// <summary>
        /// Plan coordinates to zoomed display coordinates; scroll is not included.
        /// </summary>
        private PointF ReturnCoordinatesWithZoom(Partition objPartition)
        {
            return new PointF(objPartition.m_objRectangleF.X * Fzoomlevel, objPartition.m_objRectangleF.Y * Fzoomlevel);
        }

        private PointF ReturnCoordinatesWithZoom(float fltX, float fltY)
        {
            return new PointF(fltX * Fzoomlevel, fltY * Fzoomlevel);
        }

        /// <summary>
        /// Scales position and size alike: (10,20,30,40) at zoom 2 gives (20,40,60,80).
        /// </summary>
        private RectangleF ReturnRectangleWithZoom(RectangleF objRect)
        {
            return new RectangleF(objRect.X * Fzoomlevel, objRect.Y * Fzoomlevel, objRect.Width * Fzoomlevel, objRect.Height * Fzoomlevel);
        }

        private RectangleF ReturnRectangleWithZoom(Partition objPartition)
        {
            return ReturnRectangleWithZoom(objPartition.m_objRectangleF);
        }

        private RectangleF ReturnRectangleWithZoom(Shape objShape)
        {
            return ReturnRectangleWithZoom(objShape.m_objRectangleF);
        }

        /// <summary>
        /// RectangleF is a struct, so the caller receives a copy of the stored plan rectangle.
        /// </summary>
        private RectangleF ReturnRectangleWithoutZoom(Shape objShape)
        {
            return objShape.m_objRectangleF;
        }

        private RectangleF ReturnRectangleWithoutZoom(Partition objPartition)
        {
            return objPartition.m_objRectangleF;
        }

        private GraphicsPath AddAutoScrollPositionToGP(GraphicsPath objPath)
        {
            // The clone keeps the stored path in plan coordinates; only the returned copy is
            // scaled by the zoom.
            GraphicsPath objResult = (GraphicsPath)objPath.Clone();
            Matrix objMatrix = new Matrix();
            objMatrix.Scale(Fzoomlevel, Fzoomlevel);
            objResult.Transform(objMatrix);
            return objResult;
        }

        /// <summary>
        /// Turns a point by the angle (degrees, clockwise on screen) about the centre.
        /// </summary>
        private PointF RotateEditorCoordinates(float fltAngle, PointF objPoint, PointF objCenter)
        {
            // Standard rotation; with y growing downward on screen, a positive angle turns
            // clockwise. Point (10,0) turned 90 degrees about (0,0) gives (0,10), below the
            // centre.
            double dblRad = fltAngle * Math.PI / 180.0;
            double dblX = objPoint.X - objCenter.X;
            double dblY = objPoint.Y - objCenter.Y;
            return new PointF((float)(objCenter.X + dblX * Math.Cos(dblRad) - dblY * Math.Sin(dblRad)),
                              (float)(objCenter.Y + dblX * Math.Sin(dblRad) + dblY * Math.Cos(dblRad)));
        }

        private PointF[] GetRectangleRotatedPoints(float fltAngle, RectangleF objRect)
        {
            // Turns about the rectangle's own centre.
            return GetRectangleRotatedPoints(fltAngle, objRect, new PointF(objRect.X + objRect.Width / 2, objRect.Y + objRect.Height / 2));
        }

        /// <summary>
        /// Corners of the rectangle turned about the centre, closed back to the first corner.
        /// </summary>
        private PointF[] GetRectangleRotatedPoints(float fltAngle, RectangleF objRect, PointF objCenter)
        {
            // Order is top-left, top-right, bottom-right, bottom-left, then top-left again, so
            // AddLines draws a closed outline and indices 0 to 3 are the four distinct corners.
            return new PointF[]
            {
                RotateEditorCoordinates(fltAngle, new PointF(objRect.Left, objRect.Top), objCenter),
                RotateEditorCoordinates(fltAngle, new PointF(objRect.Right, objRect.Top), objCenter),
                RotateEditorCoordinates(fltAngle, new PointF(objRect.Right, objRect.Bottom), objCenter),
                RotateEditorCoordinates(fltAngle, new PointF(objRect.Left, objRect.Bottom), objCenter),
                RotateEditorCoordinates(fltAngle, new PointF(objRect.Left, objRect.Top), objCenter)
            };
        }

        private PointF CalculateMinLeftPointOnRotatedObject(Partition objPartition)
        {
            // Top-left of the bounding box of the path, or of the stored rectangle when the path
            // is empty; this point need not be a vertex of the turned shape.
            RectangleF objBounds = objPartition.m_objGraphicsPath.PointCount > 0 ? objPartition.m_objGraphicsPath.GetBounds() : objPartition.m_objRectangleF;
            return new PointF(objBounds.Left, objBounds.Top);
        }

        /// <summary>
        /// Point of a device for a connection end: a corner or the middle of a side.
        /// </summary>
        private PointF GetCoordinates(Shape objShape, enmRectangleCorner enmCorner)
        {
            RectangleF objRect = objShape.m_objRectangleF;
            switch (enmCorner)
            {
                case enmRectangleCorner.TopLeft: return new PointF(objRect.Left, objRect.Top);
                case enmRectangleCorner.TopRight: return new PointF(objRect.Right, objRect.Top);
                case enmRectangleCorner.BottomLeft: return new PointF(objRect.Left, objRect.Bottom);
                case enmRectangleCorner.BottomRight: return new PointF(objRect.Right, objRect.Bottom);
                case enmRectangleCorner.TopCenter: return new PointF(objRect.Left + objRect.Width / 2, objRect.Top);
                case enmRectangleCorner.RightCenter: return new PointF(objRect.Right, objRect.Top + objRect.Height / 2);
                case enmRectangleCorner.BottomCenter: return new PointF(objRect.Left + objRect.Width / 2, objRect.Bottom);
                case enmRectangleCorner.LeftCenter: return new PointF(objRect.Left, objRect.Top + objRect.Height / 2);
            }
            // None, or any value not listed above, gives the rectangle's centre.
            return new PointF(objRect.Left + objRect.Width / 2, objRect.Top + objRect.Height / 2);
        }

        private enmRectangleCorner GetDeviceCornerFromString(string strCorner)
        {
            try
            {
                // Matching ignores case; a null, empty or unknown name makes Enum.Parse throw, and
                // that gives None.
                return (enmRectangleCorner)Enum.Parse(typeof(enmRectangleCorner), strCorner, true);
            }
            catch (Exception)
            {
                return enmRectangleCorner.None;
            }
        }

        /// <summary>
        /// Arrow head (a closed triangle) at the end of the segment, or at its start when the
        /// direction is not End or FORWARD.
        /// </summary>
        private GraphicsPath GetArrowGraphicsPath(PointF objStart, PointF objEnd, string strDirection)
        {
            GraphicsPath objPath = new GraphicsPath();
            PointF objTip = objEnd, objFrom = objStart;
            // The strings are matched exactly, so "End" and "FORWARD" point the head at objEnd and
            // any other text points it at objStart.
            if (strDirection != enmArrowDirection.End.ToString() && strDirection != enmArrowDirection.FORWARD.ToString())
            {
                objTip = objStart;
                objFrom = objEnd;
            }
            // Direction of the segment towards the tip, in radians.
            double dblAngle = Math.Atan2(objTip.Y - objFrom.Y, objTip.X - objFrom.X);
            const double ARROW_LENGTH = 10, ARROW_SPREAD = 0.4;
            // Both base points lie 10 units back from the tip, 0.4 radians either side of the
            // line: from (0,0) to (100,0) they are about (90.8, 3.9) and (90.8, -3.9).
            PointF objLeft = new PointF((float)(objTip.X - ARROW_LENGTH * Math.Cos(dblAngle - ARROW_SPREAD)), (float)(objTip.Y - ARROW_LENGTH * Math.Sin(dblAngle - ARROW_SPREAD)));
            PointF objRight = new PointF((float)(objTip.X - ARROW_LENGTH * Math.Cos(dblAngle + ARROW_SPREAD)), (float)(objTip.Y - ARROW_LENGTH * Math.Sin(dblAngle + ARROW_SPREAD)));
            objPath.AddPolygon(new PointF[] { objTip, objLeft, objRight });
            return objPath;
        }

        private PointF[] ReturnUpdatedPathPoints(PointF[] objPoints, Connection objConnection)
        {
            // A new array with every point multiplied by the zoom; the input points stay in plan
            // units.
            PointF[] objResult = new PointF[objPoints.Length];
            for (int intIndex = 0; intIndex < objPoints.Length; intIndex++)
                objResult[intIndex] = new PointF(objPoints[intIndex].X * Fzoomlevel, objPoints[intIndex].Y * Fzoomlevel);
            return objResult;
        }

        /// <summary>
        /// Path points with the two ends moved onto the devices' current connection points.
        /// </summary>
        private PointF[] ReturnUpdatedPathPointsWithOutZoom(PointF[] objPoints, Connection objConnection)
        {
            // Clone copies the PointF values, so the caller's array is unchanged; a one-point path
            // only has its first end moved, as the second end needs at least two points.
            PointF[] objResult = (PointF[])objPoints.Clone();
            if (objResult.Length > 0 && objConnection.m_objFirstDevice != null)
                objResult[0] = GetCoordinates(objConnection.m_objFirstDevice, objConnection.m_enmFirstDeviceCorner);
            if (objResult.Length > 1 && objConnection.m_objSecondDevice != null)
                objResult[objResult.Length - 1] = GetCoordinates(objConnection.m_objSecondDevice, objConnection.m_enmSecondDeviceCorner);
            return objResult;
        }

        private PointF[] ReturnUpdatedArrowPathPoints(PointF[] objPoints)
        {
            // Arrow points are scaled the same way as connection points.
            return ReturnUpdatedPathPoints(objPoints, null);
        }

        private PointF[] ReturnUpdatedArrowPathPointsForSecondDevice(PointF[] objPoints, Connection objConnection)
        {
            return ReturnUpdatedPathPoints(objPoints, objConnection);
        }

        private void DrawLabelForConnectionLine(Graphics objGraphics, PointF[] objPoints, string strLabel, Color objColor)
        {
            if (objPoints == null || objPoints.Length < 2 || string.IsNullOrEmpty(strLabel))
                return;
            // Label sits at the middle of the middle segment: 4 points give intMid 2 and the
            // segment from point 1 to point 2; 2 points give the only segment.
            int intMid = objPoints.Length / 2;
            PointF objAt = new PointF((objPoints[intMid - 1].X + objPoints[intMid].X) / 2, (objPoints[intMid - 1].Y + objPoints[intMid].Y) / 2);
            objGraphics.DrawString(strLabel, m_objTextFont, new SolidBrush(objColor), objAt);
        }

        private bool IsRectangleWithinEditorBounds(RectangleF objRect)
        {
            // False before SetEditorSize; otherwise the rectangle must lie wholly inside the plan,
            // and touching an edge still counts as inside.
            return m_objBmpEditor != null && new RectangleF(0, 0, m_objBmpEditor.Width, m_objBmpEditor.Height).Contains(objRect);
        }

        private void ScrollDrawControlToGivenPoint(Point objPoint)
        {
            // The setter takes a positive point and WinForms clamps it to the scroll range; the
            // getter then returns it negated.
            this.AutoScrollPosition = objPoint;
            // Kept in plan units: scrolling to (200,0) at zoom 2 reads back (-200,0) and stores
            // -100.
            m_fltZoomAutoScollX = this.AutoScrollPosition.X / Fzoomlevel;
            m_fltZoomAutoScrollY = this.AutoScrollPosition.Y / Fzoomlevel;
        }

        /// <summary>
        /// A rotated zone is kept as the path of its turned rectangle, built about the point given.
        /// </summary>
        private void ConvertPartitionRectangleIntoGraphicsPath(PointF objPoint)
        {
            // Works on m_objCurrentPartition, so callers that mean another zone swap it into that
            // field first and restore it afterwards.
            if (m_objCurrentPartition == null)
                return;
            RectangleF objRect = m_objCurrentPartition.m_objRectangleF;
            PointF objCenter = new PointF(objRect.X + objRect.Width / 2, objRect.Y + objRect.Height / 2);
            // The old path is replaced, and the turn is taken about the rectangle's centre.
            m_objCurrentPartition.m_objGraphicsPath = new GraphicsPath();
            if (m_objCurrentPartition.m_enmShapeCategory == enmShapeCategory.CIRCLE)
            {
                // An ellipse is built unturned and then rotated by a matrix about the centre.
                m_objCurrentPartition.m_objGraphicsPath.AddEllipse(objRect);
                Matrix objMatrix = new Matrix();
                objMatrix.RotateAt(m_objCurrentPartition.m_fltAngle, objCenter);
                m_objCurrentPartition.m_objGraphicsPath.Transform(objMatrix);
            }
            else
            {
                // Every other category, free-hand included, gets the turned rectangle's closed
                // outline.
                m_objCurrentPartition.m_objGraphicsPath.AddLines(GetRectangleRotatedPoints(m_objCurrentPartition.m_fltAngle, objRect, objCenter));
            }
        }

        private void RotatePartition(Partition objPartition, float fltAngle, bool blnRelative)
        {
            // References are removed while PartitionBounds still gives the old bounds, so no cell
            // keeps a stale entry.
            RemoveOldPartitionReferences(objPartition.m_objRectangleF, objPartition);
            objPartition.m_fltAngle = blnRelative ? objPartition.m_fltAngle + fltAngle : fltAngle;
            // Angle is kept in [0, 360): 350 + 20 gives 10, and -90 gives 270.
            objPartition.m_fltAngle = ((objPartition.m_fltAngle % 360) + 360) % 360;
            // ConvertPartitionRectangleIntoGraphicsPath reads the field, so it is swapped to this
            // zone for the call and then restored.
            Partition objCurrent = m_objCurrentPartition;
            m_objCurrentPartition = objPartition;
            ConvertPartitionRectangleIntoGraphicsPath(new PointF(objPartition.m_objRectangleF.X, objPartition.m_objRectangleF.Y));
            m_objCurrentPartition = objCurrent;
            // Registered again under the bounds of the new turned path.
            AddPartitionReferences(objPartition);
            // Only coordinates and size are written back to the entity; the angle is not.
            UpdatePartitionEntity(objPartition);
        }

        private bool IsExistingRotatedPartitionToBeResized(Partition objPartition)
        {
            // An unturned zone uses the plain resize hit test instead.
            if (objPartition.m_fltAngle == 0)
                return IsExistingPartitionToBeResized(objPartition);
            PointF[] objCorners = GetRectangleRotatedPoints(objPartition.m_fltAngle, objPartition.m_objRectangleF);
            PointF objMouse = new PointF(m_intMouseDownX, m_intMouseDownY);
            // Only the four corners of the turned rectangle act as handles, each a square of side
            // 12 centred on the corner; the first hit sets m_enmActiveCorner from the table by
            // index and wins.
            for (int intIndex = 0; intIndex < 4; intIndex++)
            {
                RectangleF objHandle = new RectangleF(objCorners[intIndex].X - m_intCornerSenstivity, objCorners[intIndex].Y - m_intCornerSenstivity, m_intCornerSenstivity * 2, m_intCornerSenstivity * 2);
                if (objHandle.Contains(objMouse))
                {
                    m_enmActiveCorner = (enmRectangleCorner)(new int[] { 1, 2, 4, 3 })[intIndex];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Moves the active corner of an unrotated zone to the mouse position.
        /// </summary>
        private void ResizeExistingPartition(int intX, int intY, Partition objPartition)
        {
            RectangleF objRect = objPartition.m_objRectangleF;
            float fltLeft = objRect.Left, fltTop = objRect.Top, fltRight = objRect.Right, fltBottom = objRect.Bottom;
            // A corner moves two edges and a side point moves one; None leaves the rectangle as it
            // was.
            switch (m_enmActiveCorner)
            {
                case enmRectangleCorner.TopLeft: fltLeft = intX; fltTop = intY; break;
                case enmRectangleCorner.TopRight: fltRight = intX; fltTop = intY; break;
                case enmRectangleCorner.BottomLeft: fltLeft = intX; fltBottom = intY; break;
                case enmRectangleCorner.BottomRight: fltRight = intX; fltBottom = intY; break;
                case enmRectangleCorner.TopCenter: fltTop = intY; break;
                case enmRectangleCorner.RightCenter: fltRight = intX; break;
                case enmRectangleCorner.BottomCenter: fltBottom = intY; break;
                case enmRectangleCorner.LeftCenter: fltLeft = intX; break;
            }
            // Normalised so dragging past the opposite edge flips the rectangle instead of giving
            // a negative size: edges 10 and 50 with the left edge dragged to 70 give left 50,
            // right 70.
            RectangleF objNew = RectangleF.FromLTRB(Math.Min(fltLeft, fltRight), Math.Min(fltTop, fltBottom), Math.Max(fltLeft, fltRight), Math.Max(fltTop, fltBottom));
            // If ValidatePartitionSize rejects the new size, the zone and its path are left
            // unchanged.
            if (!ValidatePartitionSize(objNew.Size))
                return;
            objPartition.m_objRectangleF = objNew;
            // A free-hand zone that already has points keeps its path and only its rectangle
            // changes; other zones are rebuilt from the new rectangle.
            if (objPartition.m_enmShapeCategory != enmShapeCategory.FREE_HAND_DRAWING || objPartition.m_objGraphicsPath.PointCount == 0)
            {
                objPartition.m_objGraphicsPath = new GraphicsPath();
                if (objPartition.m_enmShapeCategory == enmShapeCategory.CIRCLE)
                    objPartition.m_objGraphicsPath.AddEllipse(objNew);
                else
                    objPartition.m_objGraphicsPath.AddRectangle(objNew);
            }
        }

        /// <summary>
        /// Resizes a turned zone: the mouse is turned back into the zone's own frame first.
        /// </summary>
        private void ResizeRotatedPartition(int intX, int intY, Partition objPartition)
        {
            RectangleF objRect = objPartition.m_objRectangleF;
            PointF objCenter = new PointF(objRect.X + objRect.Width / 2, objRect.Y + objRect.Height / 2);
            // The mouse is turned by minus the angle about the centre before the resize, so the
            // resize works in the unturned frame.
            PointF objLocal = RotateEditorCoordinates(-objPartition.m_fltAngle, new PointF(intX, intY), objCenter);
            ResizeExistingPartition((int)objLocal.X, (int)objLocal.Y, objPartition);
            Partition objCurrent = m_objCurrentPartition;
            m_objCurrentPartition = objPartition;
            // The path is rebuilt about the centre of the resized rectangle.
            ConvertPartitionRectangleIntoGraphicsPath(objLocal);
            m_objCurrentPartition = objCurrent;
        }

        #endregion

        #region Hit-test grid

        private void ForEachCell(RectangleF objRect, Action<ArrayList> objAction)
        {
            // Does nothing until SetEditorSize has built the grid.
            if (m_arlstVirtualMatrices == null)
                return;
            // Cell index is the coordinate divided by 50 and truncated, clamped to the grid:
            // rectangle (120,40,100,20) covers columns 2 to 4 and rows 0 to 1.
            int intStartX = Math.Max(0, (int)objRect.Left / m_intVirtualMatrixWidth);
            int intStartY = Math.Max(0, (int)objRect.Top / m_intVirtualMatrixHeight);
            int intEndX = Math.Min(m_arlstVirtualMatrices.GetLength(0) - 1, (int)objRect.Right / m_intVirtualMatrixWidth);
            int intEndY = Math.Min(m_arlstVirtualMatrices.GetLength(1) - 1, (int)objRect.Bottom / m_intVirtualMatrixHeight);
            for (int intX = intStartX; intX <= intEndX; intX++)
                for (int intY = intStartY; intY <= intEndY; intY++)
                    objAction(m_arlstVirtualMatrices[intX, intY]);
        }

        private static RectangleF PartitionBounds(Partition objPartition)
        {
            // Turned or free-hand zones with a path use the path's bounding box; all others use
            // the stored rectangle.
            return (objPartition.m_fltAngle != 0 || objPartition.m_enmShapeCategory == enmShapeCategory.FREE_HAND_DRAWING) && objPartition.m_objGraphicsPath.PointCount > 0
                ? objPartition.m_objGraphicsPath.GetBounds() : objPartition.m_objRectangleF;
        }

        private void AddPartitionReferences(Partition objPartition)
        {
            // The Contains check keeps a zone from being listed twice when it is registered again.
            ForEachCell(PartitionBounds(objPartition), cell => { if (!cell.Contains(objPartition)) cell.Add(objPartition); });
        }

        private void AddDeviceReferences(Shape objShape)
        {
            ForEachCell(objShape.m_objRectangleF, cell => { if (!cell.Contains(objShape)) cell.Add(objShape); });
        }

        private void AddConnectionReferences(Connection objConnection)
        {
            // A connection with an empty path is never registered.
            if (objConnection.m_objGraphicsPath.PointCount > 0)
                ForEachCell(objConnection.m_objGraphicsPath.GetBounds(), cell => { if (!cell.Contains(objConnection)) cell.Add(objConnection); });
        }

        private void RemoveOldPartitionReferences(RectangleF objOldRect, Partition objPartition)
        {
            // Clears cells under both the old rectangle and the current bounds, so a zone that
            // moved or turned leaves none behind; ArrayList.Remove ignores cells that never held
            // it.
            RectangleF objBounds = RectangleF.Union(objOldRect, PartitionBounds(objPartition));
            ForEachCell(objBounds, cell => cell.Remove(objPartition));
        }

        private void RemoveOldDeviceReferences(RectangleF objOldRect, Shape objShape)
        {
            // Only cells under the rectangle given are cleared, so callers pass the rectangle the
            // device was registered under.
            ForEachCell(objOldRect, cell => cell.Remove(objShape));
        }

        private void RemoveOldConnectionReferences(GraphicsPath objOldPath, Connection objConnection)
        {
            // Bounds of the path the connection was registered with; an empty path was never
            // registered and is skipped.
            if (objOldPath.PointCount > 0)
                ForEachCell(objOldPath.GetBounds(), cell => cell.Remove(objConnection));
        }

        /// <summary>
        /// Devices whose rectangle lies inside the zone.
        /// </summary>
        private ArrayList GetDevicesWithinAPartition(Partition objPartition)
        {
            ArrayList arlstDevices = new ArrayList();
            foreach (Shape objShape in m_arlstShape)
            {
                // The device counts as inside when its centre point lies in the zone.
                PointF objCenter = new PointF(objShape.m_objRectangleF.X + objShape.m_objRectangleF.Width / 2, objShape.m_objRectangleF.Y + objShape.m_objRectangleF.Height / 2);
                if (objPartition.Contains(objCenter))
                    arlstDevices.Add(objShape);
            }
            return arlstDevices;
        }

        private bool IsThePartitionIntersecting(Partition objPartition)
        {
            // Compares bounding boxes, so turned zones count as intersecting when only their boxes
            // overlap; edges that merely touch do not intersect.
            foreach (Partition objOther in m_arlstPartition)
                if (objOther != objPartition && PartitionBounds(objOther).IntersectsWith(PartitionBounds(objPartition)))
                    return true;
            return false;
        }

        private bool IsTheDeviceIntersecting(Shape objShape)
        {
            // Same box test for devices; the reference check keeps a device from matching itself.
            foreach (Shape objOther in m_arlstShape)
                if (objOther != objShape && objOther.m_objRectangleF.IntersectsWith(objShape.m_objRectangleF))
                    return true;
            return false;
        }

        #endregion

        #region Entity updates

        private void UpdatePartitionEntity(Partition objPartition)
        {
            if (objPartition.m_objEntity == null)
                return;
            // The flag is true only while these writes run.
            m_blnEntityChangeBlockFlag = true;
            // Written as "x,y", for example "120,40"; size follows as "width,height".
            objPartition.m_objEntity.SetPropertyValue(enmCommonProperties.Coordinates.ToString(), objPartition.m_objRectangleF.X + "," + objPartition.m_objRectangleF.Y);
            objPartition.m_objEntity.SetPropertyValue(enmCommonProperties.Size.ToString(), objPartition.m_objRectangleF.Width + "," + objPartition.m_objRectangleF.Height);
            m_blnEntityChangeBlockFlag = false;
        }

        private void UpdateShapeEntity(Shape objShape)
        {
            if (objShape.m_objEntity == null)
                return;
            m_blnEntityChangeBlockFlag = true;
            // Only the position is written for a device, never its size.
            objShape.m_objEntity.SetPropertyValue(enmCommonProperties.Coordinates.ToString(), objShape.m_objRectangleF.X + "," + objShape.m_objRectangleF.Y);
            m_blnEntityChangeBlockFlag = false;
        }

        /// <summary>
        /// Writes the connection's path back as "x,y,type:...", keeping the arrow part already
        /// stored after the first '|'.
        /// </summary>
        private void UpdateConnectionEntity(Connection objConnection)
        {
            if (objConnection.m_objEntity == null || objConnection.m_objGraphicsPath.PointCount == 0)
                return;
            PointF[] objPoints = objConnection.m_objGraphicsPath.PathPoints;
            byte[] objTypes = objConnection.m_objGraphicsPath.PathTypes;
            string strValue = string.Empty;
            // Each point becomes "x,y,type" joined by ':': points (10,20) with type 0 and (30,20)
            // with type 1 give "10,20,0:30,20,1".
            for (int intIndex = 0; intIndex < objPoints.Length; intIndex++)
                strValue += (intIndex > 0 ? ":" : string.Empty) + objPoints[intIndex].X + "," + objPoints[intIndex].Y + "," + objTypes[intIndex];
            string strOld = objConnection.m_objEntity.GetPropertyValue(enmCommonProperties.Coordinates.ToString());
            // Everything from the first '|' of the old value, the '|' included, is appended
            // unchanged.
            if (!string.IsNullOrEmpty(strOld) && strOld.IndexOf('|') != -1)
                strValue += strOld.Substring(strOld.IndexOf('|'));
            m_blnEntityChangeBlockFlag = true;
            objConnection.m_objEntity.SetPropertyValue(enmCommonProperties.Coordinates.ToString(), strValue);
            m_blnEntityChangeBlockFlag = false;
        }

        /// <summary>
        /// Display text of a device: the value of the property chosen for display, if any.
        /// </summary>
        private void AssignText(Shape objShape)
        {
            if (objShape.m_objEntity == null || string.IsNullOrEmpty(objShape.m_strDisplayProperty))
                return;
            // A null property value becomes an empty display text.
            objShape.m_strDisplayText = objShape.m_objEntity.GetPropertyValue(objShape.m_strDisplayProperty) ?? string.Empty;
        }

        private void UpdateCurrentContextMenu(bool blnChild)
        {
            // A new list each time, so contexts handed out earlier keep their old list and only
            // the current context gets this empty one.
            m_objArrayContextMenu = new ArrayList();
            if (m_objCurrentContext != null)
                m_objCurrentContext.MenuItems = m_objArrayContextMenu;
        }

        #endregion

        #region Delete

        private void DeleteConnection(Connection objConnection)
        {
            // Grid references are cleared from the current path before the connection leaves the
            // lists.
            RemoveOldConnectionReferences(objConnection.m_objGraphicsPath, objConnection);
            m_arlstConnection.Remove(objConnection);
            m_arlstZIndexLayers.Remove(objConnection);
            // Both devices are detached, so neither keeps a link to a deleted connection.
            if (objConnection.m_objFirstDevice != null)
                objConnection.m_objFirstDevice.m_arlstListOfConnections.Remove(objConnection);
            if (objConnection.m_objSecondDevice != null)
                objConnection.m_objSecondDevice.m_arlstListOfConnections.Remove(objConnection);
            RemoveEntity(objConnection);
        }

        private void DeleteDevice(Shape objShape)
        {
            // Iterates a copy, because DeleteConnection removes entries from this device's list
            // and changing an ArrayList during foreach throws.
            foreach (Connection objConnection in new ArrayList(objShape.m_arlstListOfConnections))
                DeleteConnection(objConnection);
            RemoveOldDeviceReferences(objShape.m_objRectangleF, objShape);
            m_arlstShape.Remove(objShape);
            m_arlstZIndexLayers.Remove(objShape);
            RemoveEntity(objShape);
        }

        private void DeletePartition(Partition objPartition)
        {
            // Devices inside the zone are left in place; only the zone itself goes.
            RemoveOldPartitionReferences(objPartition.m_objRectangleF, objPartition);
            m_arlstPartition.Remove(objPartition);
            m_arlstZIndexLayers.Remove(objPartition);
            RemoveEntity(objPartition);
        }

        /// <summary>
        /// The shape's entity leaves its parent (the plan entity the editor shows) too.
        /// </summary>
        private void RemoveEntity(BaseShape objShape)
        {
            if (objShape.m_objEntity == null)
                return;
            // The lookup table is keyed by the entity's "Id" property, matching GetShape.
            m_objHtAllGraphicObjects.Remove(objShape.m_objEntity.GetPropertyValue("Id"));
            // An entity without a parent is removed from the plan entity instead.
            Entity objParent = objShape.m_objEntity.ParentEntity ?? m_objEditorEntity;
            if (objParent != null)
            {
                m_blnEntityChangeBlockFlag = true;
                objParent.EntityCollection.Remove(objShape.m_objEntity);
                m_blnEntityChangeBlockFlag = false;
            }
        }

        #endregion

        #region Connection mode and free-hand zones

        private enmRectangleCorner GetCornerOnPoint(Shape objShape, PointF objPoint)
        {
            // Corners are tried before side midpoints, so on a device under 12 units wide, where
            // points overlap, a corner wins.
            enmRectangleCorner[] arrCorners = { enmRectangleCorner.TopLeft, enmRectangleCorner.TopRight, enmRectangleCorner.BottomLeft, enmRectangleCorner.BottomRight,
                                                enmRectangleCorner.TopCenter, enmRectangleCorner.RightCenter, enmRectangleCorner.BottomCenter, enmRectangleCorner.LeftCenter };
            foreach (enmRectangleCorner enmCorner in arrCorners)
            {
                PointF objAt = GetCoordinates(objShape, enmCorner);
                // Square tolerance: within 6 units on both axes, not a circle.
                if (Math.Abs(objAt.X - objPoint.X) <= m_intCornerSenstivity && Math.Abs(objAt.Y - objPoint.Y) <= m_intCornerSenstivity)
                    return enmCorner;
            }
            return enmRectangleCorner.None;
        }

        private Shape GetShapeOnPoint(PointF objPoint)
        {
            // Runs from last to first so the latest-added device wins where devices overlap.
            for (int intIndex = m_arlstShape.Count - 1; intIndex >= 0; intIndex--)
            {
                Shape objShape = (Shape)m_arlstShape[intIndex];
                RectangleF objRect = objShape.m_objRectangleF;
                // Inflated by the tolerance so corner points on the edge are hit from outside too;
                // hidden devices never match.
                objRect.Inflate(m_intCornerSenstivity, m_intCornerSenstivity);
                if (objShape.IsVisible && objRect.Contains(objPoint))
                    return objShape;
            }
            return null;
        }

        /// <summary>
        /// Connection mode: a press on a device corner starts a connection there; once started,
        /// each press adds a bend, or ends it on a corner of another device.
        /// </summary>
        private void OnMouseDownConnectionMode(MouseEventArgs e)
        {
            // Uses the stored mouse-down coordinates rather than e.
            PointF objPoint = new PointF(m_intMouseDownX, m_intMouseDownY);
            Shape objShape = GetShapeOnPoint(objPoint);
            m_enmCurCorner = objShape != null ? GetCornerOnPoint(objShape, objPoint) : enmRectangleCorner.None;
            // The first press only starts a connection when it hits both a device and one of its
            // connection points; otherwise it is ignored.
            if (!m_blnWaitingForSecondDeviceFlag)
            {
                if (objShape != null && m_enmCurCorner != enmRectangleCorner.None)
                {
                    m_objNewConnection = new Connection();
                    m_objNewConnection.m_objFirstDevice = objShape;
                    m_objNewConnection.m_enmFirstDeviceCorner = m_enmCurCorner;
                    m_objCurrentConnectionPathPoint = GetCoordinates(objShape, m_enmCurCorner);
                    // m_objCurrentConnection is set only when empty, so an earlier value is kept.
                    if (m_objCurrentConnection == null)
                        m_objCurrentConnection = m_objNewConnection;
                    m_blnWaitingForSecondDeviceFlag = true;
                }
            }
            else
            {
                // Any later press goes on to CreateBRISARIAConnecionObject, with the device under
                // the point, if any, as m_objCurrentShape.
                if (objShape != null)
                    m_objCurrentShape = objShape;
                CreateBRISARIAConnecionObject();
            }
        }

        private void OnMouseMoveConnectionMode(MouseEventArgs e)
        {
            // Client mouse to plan coordinates: AutoScrollPosition is negative, so subtracting
            // adds the offset, then zoom is divided out; e.X 100, scroll -300, zoom 2 gives 200.
            PointF objPoint = new PointF((e.X - AutoScrollPosition.X) / Fzoomlevel, (e.Y - AutoScrollPosition.Y) / Fzoomlevel);
            Shape objShape = GetShapeOnPoint(objPoint);
            SetCursor(objShape != null && GetCornerOnPoint(objShape, objPoint) != enmRectangleCorner.None ? Cursors.Cross : Cursors.Default);
        }

        private void OnMouseUpConnectionMode(MouseEventArgs e)
        {
            // Releasing the right button cancels a pending connection; the left button changes
            // nothing here.
            if (e.Button == MouseButtons.Right && m_blnWaitingForSecondDeviceFlag)
            {
                m_objNewConnection = null;
                m_blnWaitingForSecondDeviceFlag = false;
            }
        }

        /// <summary>
        /// Free-hand zone: each press adds a side; a press back at the start point closes it.
        /// </summary>
        private void DrawFreeHandDrawing(MouseEventArgs e)
        {
            // The first press starts a new free-hand zone at the mouse-down point; every later
            // press is passed to CreateCTFFHDPartition.
            if (!m_blnWaitingForFHDStartPoint)
            {
                m_objNewPartition = new Partition();
                m_objNewPartition.m_enmShapeCategory = enmShapeCategory.FREE_HAND_DRAWING;
                m_ptFHDStartPoint = new Point(m_intMouseDownX, m_intMouseDownY);
                m_objCurrentPartitionLastPathPoint = m_ptFHDStartPoint;
                m_blnWaitingForFHDStartPoint = true;
            }
            else
            {
                CreateCTFFHDPartition();
            }
        }

        private void DrawPlugInRectangle(Graphics objGraphics)
        {
            foreach (PluginShape objRect in m_objHtPlugInRectangles)
            {
                if (objRect != null)
                {
                    // Offset by the scroll in plan units while the size is drawn as stored; null
                    // entries are skipped.
                    RectangleF objShapeRect = new RectangleF(objRect.m_objRectF.X + m_fltZoomAutoScollX, objRect.m_objRectF.Y + m_fltZoomAutoScrollY, objRect.m_objRectF.Width, objRect.m_objRectF.Height);
                    objGraphics.FillRectangle(new SolidBrush(objRect.m_objFillColor), objShapeRect);
                    objGraphics.DrawRectangle(new Pen(objRect.m_objBorderColor), objShapeRect.X, objShapeRect.Y, objShapeRect.Width, objShapeRect.Height);
                }
            }
        }

        #endregion
    }
}

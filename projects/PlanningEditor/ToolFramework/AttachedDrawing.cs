/*
 * Creates attached shapes and hosts WPF controls on the editor through ShapeFactory.Instance. Each
 * Add...Shape method sets up a shape-args object whose id is a fresh GUID string and marks it
 * IsAttached. It fills in position, size and drawing parameters, hands it to AddShape and returns
 * the id, which the caller keeps for DeleteShape. UIElement controls are not given ids: they are
 * added, updated and deleted by passing the element itself. The constructor reads the active
 * editor canvas once.
 */
using System;
using System.Windows;
using System.Windows.Media;
using PlanningEditor.DrawLib.Globals;

namespace ToolFramework
{
    using PlanningEditor;

    internal class AttachedDrawing : IAttachedDrawing
    {
        private IPlanningEditor planningEditorHandler;
        private PlanningEditor.EditorCanvas editorCanvas;
        public AttachedDrawing(IPlanningEditor planningEditorHandler)
        {
            this.planningEditorHandler = planningEditorHandler;
            editorCanvas = planningEditorHandler.GetActiveEditorCanvas();
        }

        /// <summary>
        /// This overload uses backBrush for both fill and border at thickness 1, so the outline
        /// blends with the fill. Scaling is always allowed, while connection and rotation are
        /// turned off.
        /// </summary>
        public string AddEllipseShape(Rect rectangle, System.Windows.Media.Brush backBrush)
        {
            string id = Guid.NewGuid().ToString();
            var ellipseArgs = new EllipseShapeArgs(id) { IsAttached = true, Left = rectangle.Left, Top = rectangle.Top, Width = rectangle.Width, Height = rectangle.Height, AllowConnection = false, AllowRotate = false, AllowScale = true };
            ellipseArgs.Caption.Visible = false;
            var drawingParameter = new DrawingParams();
            drawingParameter.BackBrush = backBrush;
            drawingParameter.BorderBrush = backBrush;
            drawingParameter.BorderThickness = 1;
            ellipseArgs.DrawingArgs = drawingParameter;
            ShapeFactory.Instance.AddShape(ellipseArgs);
            return id;
        }

        /// <summary>
        /// The caller's DrawingParams object is assigned as given, so it alone decides brushes and
        /// thickness. allowScale replaces the fixed true of the brush overload.
        /// </summary>
        public string AddEllipseShape(Rect rectangle, DrawingParams drawingParams, bool allowScale)
        {
            string id = Guid.NewGuid().ToString();
            var ellipseArgs = new EllipseShapeArgs(id) { IsAttached = true, Left = rectangle.Left, Top = rectangle.Top, Width = rectangle.Width, Height = rectangle.Height, AllowConnection = false, AllowRotate = false, AllowScale = allowScale };
            ellipseArgs.Caption.Visible = false;
            ellipseArgs.DrawingArgs = drawingParams;
            ShapeFactory.Instance.AddShape(ellipseArgs);
            return id;
        }

        /// <summary>
        /// drawingData goes straight into DrawingData, and no Left, Top, Width or Height is set
        /// here. backBrush is used only when drawingParamters is null. In that case the same
        /// defaults as the brush overloads are built: fill and border from backBrush, thickness 1.
        /// A non-null drawingParamters makes backBrush ignored.
        /// </summary>
        public string AddFreeFormShape(string drawingData, System.Windows.Media.Brush backBrush, DrawingParams drawingParamters = null)
        {
            string id = Guid.NewGuid().ToString();
            var freeFormArgs
                  = new ClosedFreeFormShapeArgs(id) { IsAttached = true };
            if (drawingParamters == null)
            {
                drawingParamters = new DrawingParams();
                drawingParamters.BackBrush = backBrush;
                drawingParamters.BorderBrush = backBrush;
                drawingParamters.BorderThickness = 1;
            }
            freeFormArgs.DrawingArgs = drawingParamters;
            freeFormArgs.DrawingData = drawingData;
            ShapeFactory.Instance.AddShape(freeFormArgs);
            return id;
        }

        /// <summary>
        /// Only the top-left corner is set, with no Width or Height, and AllowResize is false.
        /// Compare the Rect overload below, which sets the size and allows resizing. The
        /// DrawingParams gets thickness 1 but no brushes.
        /// </summary>
        public string AddImageShape(System.Windows.Point location, Uri imagePath, bool allowScale)
        {
            string id = Guid.NewGuid().ToString();
            var imageArgs = new ImageShapeArgs(id) { IsAttached = true, Left = location.X, Top = location.Y, AllowConnection = false, AllowRotate = false, AllowResize = false, AllowScale = allowScale };
            imageArgs.ImageShapeSource = imagePath;
            imageArgs.Caption.Visible = false;
            imageArgs.AdditionalInfo.Visible = false;
            var drawingParameter = new DrawingParams();
            drawingParameter.BorderThickness = 1;
            imageArgs.DrawingArgs = drawingParameter;
            ShapeFactory.Instance.AddShape(imageArgs);
            return id;
        }

        /// <summary>
        /// Same as the Point overload, but Width and Height come from the rectangle and AllowResize
        /// is true.
        /// </summary>
        public string AddImageShape(System.Windows.Rect rectangle, Uri imagePath, bool allowScale)
        {
            string id = Guid.NewGuid().ToString();
            var imageArgs = new ImageShapeArgs(id) { IsAttached = true, Left = rectangle.Left, Top = rectangle.Top, Width = rectangle.Width, Height = rectangle.Height, AllowConnection = false, AllowRotate = false, AllowResize = true, AllowScale = allowScale };
            imageArgs.ImageShapeSource = imagePath;
            imageArgs.Caption.Visible = false;
            imageArgs.AdditionalInfo.Visible = false;
            var drawingParameter = new DrawingParams();
            drawingParameter.BorderThickness = 1;
            imageArgs.DrawingArgs = drawingParameter;
            ShapeFactory.Instance.AddShape(imageArgs);
            return id;
        }

        /// <summary>
        /// Unlike the other shapes, text allows rotation and takes its Angle from RotatedAngle.
        /// MaxWidth and MaxHeight become Width and Height, and in-place editing is turned off.
        /// drawingParams must not be null, since every field is read from it.
        /// </summary>
        public string AddTextShape(Point location, string Text, TextDrawingParams drawingParams, bool allowScale)
        {
            string id = Guid.NewGuid().ToString();
            var textArgs = new TextShapeArgs(id) { IsAttached = true, Left = location.X, Top = location.Y, AllowConnection = false, AllowRotate = true, AllowResize = false, AllowScale = allowScale };
            textArgs.Caption.Visible = false;
            textArgs.AdditionalInfo.Visible = false;
            textArgs.Text = Text;
            textArgs.FontFamilyName = drawingParams.FontFamily;
            textArgs.FontStyle = drawingParams.FontStyle;
            textArgs.FontWeight = drawingParams.FontWeight;
            textArgs.FontStrech = drawingParams.FontStrech;
            textArgs.FlowDirection = drawingParams.FlowDirection;
            textArgs.FontSize = drawingParams.FontSize;
            textArgs.CultureInfo = drawingParams.CultureInfo;
            // Brushes are written into the DrawingArgs that TextShapeArgs already holds, not into
            // a new DrawingParams. This relies on that object being non-null after construction.
            textArgs.DrawingArgs.ForeBrush = drawingParams.Foreground;
            textArgs.DrawingArgs.BackBrush = drawingParams.Background;
            textArgs.DrawingArgs.BorderBrush = drawingParams.Borderbrush;
            textArgs.AllowBorder = drawingParams.AllowBorder;
            textArgs.DrawingArgs.BorderThickness = drawingParams.BorderThickness;
            textArgs.Angle = drawingParams.RotatedAngle;
            textArgs.Width = drawingParams.MaxWidth;
            textArgs.Height = drawingParams.MaxHeight;
            textArgs.AllowEditText = false;
            ShapeFactory.Instance.AddShape(textArgs);
            return id;
        }

        /// <summary>
        /// Rectangle counterpart of the brush-only ellipse overload: one brush for fill and border,
        /// thickness 1, scaling always on.
        /// </summary>
        public string AddRectShape(Rect rectangle, System.Windows.Media.Brush backBrush)
        {
            string id = Guid.NewGuid().ToString();
            var rectArgs = new RectShapeArgs(id) { IsAttached = true, Left = rectangle.Left, Top = rectangle.Top, Width = rectangle.Width, Height = rectangle.Height, AllowConnection = false, AllowRotate = false, AllowScale = true };
            rectArgs.Caption.Visible = false;
            var drawingParameter = new DrawingParams();
            drawingParameter.BackBrush = backBrush;
            drawingParameter.BorderBrush = backBrush;
            drawingParameter.BorderThickness = 1;
            rectArgs.DrawingArgs = drawingParameter;
            ShapeFactory.Instance.AddShape(rectArgs);
            return id;
        }

        /// <summary>
        /// Rectangle counterpart of the DrawingParams ellipse overload; the caller's parameters and
        /// allowScale are used as given.
        /// </summary>
        public string AddRectShape(Rect rectangle, DrawingParams drawingParams, bool allowScale)
        {
            string id = Guid.NewGuid().ToString();
            var rectArgs = new RectShapeArgs(id) { IsAttached = true, Left = rectangle.Left, Top = rectangle.Top, Width = rectangle.Width, Height = rectangle.Height, AllowConnection = false, AllowRotate = false, AllowScale = allowScale };
            rectArgs.Caption.Visible = false;
            rectArgs.DrawingArgs = drawingParams;
            ShapeFactory.Instance.AddShape(rectArgs);
            return id;
        }

        /// <summary>
        /// The control is identified by the UIElement reference, and the bool from ShapeFactory is
        /// returned unchanged.
        /// </summary>
        public bool AddControl(UIElement wpfControl, System.Windows.Point location, Size size, bool allowScale = true)
        {
            return ShapeFactory.Instance.AddControl(wpfControl, location, size, allowScale);
        }

        public void DeleteShape(string uniqueShapeID)
        {
            // Null, empty and whitespace-only ids are rejected here with a plain Exception before
            // ShapeFactory is called. Any other string is passed on without checking that it is a
            // GUID.
            if (string.IsNullOrWhiteSpace(uniqueShapeID))
            {
                throw new Exception("Invalid GUID");
            }
            ShapeFactory.Instance.DeleteShape(uniqueShapeID);
        }

        public bool DeleteControl(UIElement wpfControl)
        {
            return ShapeFactory.Instance.DeleteControl(wpfControl);
        }

        /// <summary>
        /// The same UIElement reference passed to AddControl identifies which control gets the new
        /// location, size and scale setting.
        /// </summary>
        public bool UpdateControl(UIElement wpfControl, Point location, Size size, bool allowScale = true)
        {
            return ShapeFactory.Instance.UpdateControl(wpfControl, location, size, allowScale);
        }

        public void DeleteAllControls()
        {
            ShapeFactory.Instance.ClearControls();
        }
    }


}

/*
 * Hosts the plan. Shapes live as visuals in a VisualCollection wrapped by ShapeVisualList and come
 * before the panel's ordinary children, so edit boxes added to Children draw above them. Mouse
 * events go to the DrawingControl registered for the active DrawingMode, while keyboard shortcuts
 * and the right-click menu act on the current selection here. Setters for zoom, size, background,
 * ruler, north arrow and layers apply the change and then raise CanvasPropertyChanged. Style
 * changes are reported per selected shape, or as canvas-wide when nothing is selected. Tools
 * report back through the Notify methods, which forward to the host's events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PlanningEditor.DrawLib.Controls;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;
using PlanningEditorDrawLib;

namespace PlanningEditor.DrawLib
{
    /// <summary>
    /// The drawing surface of the planning editor. It holds the shapes as visuals (ShapeVisualList),
    /// sends the mouse to the tool of the active drawing mode, keeps the selection, zoom, background,
    /// scale and north arrow, and reports shape and canvas changes through its events.
    /// </summary>
    public class DrawingEditorCanvas : Canvas
    {
        /// <summary>
        /// Owns the shape visuals; it is passed by ref to ShapeVisualList and is also read directly
        /// by the visual-children overrides.
        /// </summary>
        private VisualCollection visuals;
        /// <summary>
        /// One tool per drawing mode; a mode with no entry leaves the canvas with no active tool.
        /// </summary>
        private readonly IDictionary<DrawingMode, DrawingControl> drawingControls = new Dictionary<DrawingMode, DrawingControl>();
        private readonly StaticDrawingControl backGroundDrawingControl = new BackGroundDrawingControl();
        private DrawingControl activeControl;
        private DrawingMode activeDrawingMode = DrawingMode.None;
        private ShapeArgs shapeArgs;
        private double scale = 1;
        private Size size;
        private BackGroundDrawingArgs backGroundDrawing;
        private RulerMeasurementFactor rulerMeasurement;
        private PoleDirectionInfo poleDirectionInfo = new PoleDirectionInfo();
        private Dictionary<string, bool> cadLayerList = new Dictionary<string, bool>();
        private ToolTipConfig toolTipConfig;
        /// <summary>
        /// Non-null only while a caption edit is open, together with captionTextBox;
        /// EditCaptionText refuses to start a second edit and EndCaptionEdit clears both.
        /// </summary>
        private IShape captionEditShape;
        private TextBox captionTextBox;
        private Point panStart;

        public DrawingEditorCanvas()
        {
            // Passing this makes the canvas the visual parent of every shape visual added to the
            // collection.
            this.visuals = new VisualCollection(this);
            this.ShapeVisualList = new ShapeVisualList(ref this.visuals);
            this.Background = Brushes.White;
            this.Focusable = true;
            this.ClipToBounds = true;
            this.ZOrderList = new UniqueItemList<ZOrderDrawingGroup>();
            this.ZOrderList.AddItem(ZOrderDrawingGroup.AttachedShapes);
            this.ZOrderList.AddItem(ZOrderDrawingGroup.ViewObjectShapes);
            this.ZOrderList.AddItem(ZOrderDrawingGroup.ImageShapes);
            this.ZOrderList.AddItem(ZOrderDrawingGroup.ConnectionShapes);
            this.ZOrderList.AddItem(ZOrderDrawingGroup.ConnectionDecorator);
            this.EnableZOrderSetting = true;
            this.ZoomInfoForUIElement = new Dictionary<UIElement, bool>();
            this.ShapeTypesSupported = new Dictionary<string, ShapeType>();
            this.ActiveShapeBackOpacity = 1;
            this.rulerMeasurement = new RulerMeasurementFactor() { MeasuringUnit = MeasuringUnit.Inch, ScaleFactor = 96 };

            this.CustomToolTip = new ToolTip() { PlacementTarget = this, Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse };
            this.DefaultToolTipBorder = new Border() { Child = new TextBlock() { TextWrapping = TextWrapping.Wrap }, Padding = new Thickness(2) };
            // With AutoReset false each timer fires once per Start, so every showing or hiding of
            // the tooltip needs a fresh Start.
            this.ToolTipShowDelayTimer = new System.Timers.Timer() { AutoReset = false };
            this.ToolTipShowDurationTimer = new System.Timers.Timer() { AutoReset = false };
            // Set after the tooltip, the border and both timers exist, since the setter writes
            // into all of them.
            this.ToolTipConfig = new ToolTipConfig() { IsEnable = true, BackBrush = SystemColors.InfoBrush, ForeBrush = SystemColors.InfoTextBrush, MaxWidth = 300, ShowDelay = 500, ShowDuration = 5000 };

            this.AutoConnect = new AutoConnection(this);

            // CanvasEventHandler and TextControl get the canvas when they are created; the other
            // tools receive it with every call.
            this.drawingControls[DrawingMode.Normal] = new CanvasEventHandler(this);
            this.drawingControls[DrawingMode.Rectangle] = new RectangleControl();
            this.drawingControls[DrawingMode.Ellipse] = new EllipseControl();
            this.drawingControls[DrawingMode.Polygon] = new PolygonControl();
            this.drawingControls[DrawingMode.Polyline] = new PolylineControl();
            this.drawingControls[DrawingMode.Image] = new ImageControl();
            this.drawingControls[DrawingMode.Pan] = new PanControl();
            this.drawingControls[DrawingMode.RulerCalibration] = new RulerCalibrationControl();
            this.drawingControls[DrawingMode.Connection] = new ConnectionControl();
            this.drawingControls[DrawingMode.AutoConnection] = new AutoConnectionControl();
            this.drawingControls[DrawingMode.Text] = new TextControl(this);

            // Set last so that the tools are already registered; this activates
            // CanvasEventHandler, sets its cursor and raises a DrawingMode change that no host can
            // have subscribed to yet.
            this.ActiveDrawingMode = DrawingMode.Normal;
        }

        #region Events

        public event Action<IShape> ShapeAddedHandler;

        public event Action<ShapeEventMode, IShape> ShapeActionChanged;

        public event Action<IEnumerable<string>> SelectionChanged;

        public event EventHandler<CanvasPropertyChangedEventArgs> CanvasPropertyChanged;

        /// <summary>
        /// Lets the host change the context menu items before the menu opens.
        /// </summary>
        public ContextMenuItemSource GetContextMenuItemSource;

        #endregion

        #region Shapes

        public ShapeVisualList ShapeVisualList { get; private set; }

        /// <summary>
        /// The shape at the given place in the drawing order, or null when that visual is no shape.
        /// </summary>
        public IShape this[int index]
        {
            get { return this.ShapeVisualList[index] as IShape; }
        }

        public int ShapeCount
        {
            get { return this.ShapeVisualList.Count; }
        }

        public IEnumerable<IShape> ShapeList
        {
            get { return this.ShapeVisualList.GetIShapes(false); }
        }

        public IEnumerable<IShape> VisibleShapeList
        {
            get { return this.ShapeVisualList.GetIShapes(true); }
        }

        public IEnumerable<IShape> Selection
        {
            get { return this.ShapeVisualList.GetSelectedIShapes(true); }
        }

        public int SelectionCount
        {
            // Enumerates the whole selection on every read.
            get { return this.Selection.Count(); }
        }

        /// <summary>
        /// Whether each WPF control placed on the canvas grows with the zoom.
        /// </summary>
        public IDictionary<UIElement, bool> ZoomInfoForUIElement { get; private set; }

        public AutoConnection AutoConnect { get; private set; }

        /// <summary>
        /// Set when shapes moved, so that AutoConnection recomputes its routing lines.
        /// </summary>
        public bool isLayoutChanged { get; set; }

        public UniqueItemList<ZOrderDrawingGroup> ZOrderList { get; set; }

        public bool EnableZOrderSetting { get; set; }

        #endregion

        #region Drawing mode and shape templates

        public string CanvasID { get; set; }

        public IDictionary<string, ShapeType> ShapeTypesSupported { get; private set; }

        public string ActiveShapeTypeID { get; set; }

        /// <summary>
        /// The template the drawing tools copy new shapes from.
        /// </summary>
        public ShapeArgs ShapeArgs
        {
            get
            {
                return this.shapeArgs;
            }
            set
            {
                this.shapeArgs = value;
                // The active tool gets the new template at once; the other tools get it when their
                // mode becomes active.
                if (this.activeControl != null)
                {
                    this.activeControl.SetShapeArgs(value);
                }
            }
        }

        public DrawingMode ActiveDrawingMode
        {
            get
            {
                return this.activeDrawingMode;
            }
            set
            {
                DrawingControl control;
                // TryGetValue leaves control null for an unregistered mode such as None. The mode
                // is still stored, but no tool then receives the mouse and the default cursor is
                // shown.
                this.drawingControls.TryGetValue(value, out control);
                this.activeDrawingMode = value;
                this.activeControl = control;
                if (control != null)
                {
                    control.SetShapeArgs(this.shapeArgs);
                    control.SetCursor(this);
                }
                else
                {
                    this.Cursor = CanvasUtils.DefaultCursor;
                }
                // Raised even when the mode did not change.
                this.RaiseCanvasPropertyChanged("DrawingMode", value);
            }
        }

        public Color ActiveShapeBackColor
        {
            set
            {
                // Write-only: the canvas keeps no copy of the colour here. The report names the
                // selected shapes, or the canvas when nothing is selected.
                CanvasUtils.ApplyBackColor(this, value);
                this.RaisePropertyChangedForSelection(GraphicalProperties.BackColor, value);
            }
        }

        public Color ActiveShapeForeColor
        {
            set
            {
                CanvasUtils.ApplyForeColor(this, value);
                this.RaisePropertyChangedForSelection(GraphicalProperties.ForeColor, value);
            }
        }

        public Color ActiveShapeBorderColor
        {
            set
            {
                CanvasUtils.ApplyBorderColor(this, value);
                this.RaisePropertyChangedForSelection(GraphicalProperties.BorderColor, value);
            }
        }

        public double ActiveShapeBackOpacity { get; set; }

        #endregion

        #region Editor features

        public bool AllowAutoConnection { get; set; }
        public bool AllowGroup { get; set; }
        /// <summary>
        /// Lets entities be dropped onto the plan (the canvas then raises Drop).
        /// </summary>
        public bool AllowDragDrop
        {
            get { return this.AllowDrop; }
            set { this.AllowDrop = value; }
        }

        public bool AllowNewConnections { get; set; }
        public bool AllowCanvasEdit { get; set; }
        public bool AllowCanvasFreeze { get; set; }
        public bool AllowSearch { get; set; }
        public bool AllowDXF { get; set; }
        public bool AllowEditorNavigation { get; set; }
        public bool AllowExport { get; set; }
        public bool AllowToolbar { get; set; }
        public bool AllowOverlapping { get; set; }
        public bool AllowPartitionShapeLinking { get; set; }
        public bool AllowShowValue { get; set; }
        public bool AllowPropertyEditing { get; set; }
        public bool AllowStateColor { get; set; }

        #endregion

        #region Canvas properties

        /// <summary>
        /// The zoom. Shapes keep their handles and unscaled parts at screen size through it.
        /// </summary>
        public double Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                // Zero and negative zooms are ignored; a zero would also make the counter-scale
                // below infinite.
                if (value <= 0)
                {
                    return;
                }
                this.scale = value;
                // A LayoutTransform, unlike a RenderTransform, changes the size the canvas takes
                // in layout, so the extent of the surrounding scroll viewer follows the zoom.
                this.LayoutTransform = new ScaleTransform(value, value);
                foreach (IShape shape in this.ShapeList)
                {
                    // Every shape gets the new zoom, hidden ones included.
                    shape.ActualScale = value;
                }
                foreach (KeyValuePair<UIElement, bool> control in this.ZoomInfoForUIElement)
                {
                    // Controls that must not grow get the inverse scale. At zoom 2 they get 0.5,
                    // which cancels the canvas transform and keeps them at screen size.
                    control.Key.RenderTransform = control.Value ? Transform.Identity : new ScaleTransform(1 / value, 1 / value);
                }
                this.RaiseCanvasPropertyChanged(GraphicalProperties.Scale, value);
            }
        }

        /// <summary>
        /// The plan's layout size in canvas units.
        /// </summary>
        public Size Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
                // Width and Height drive layout and GetBounds; the stored Size is only read back
                // and reported.
                this.Width = value.Width;
                this.Height = value.Height;
                this.RaiseCanvasPropertyChanged(GraphicalProperties.Size, value);
            }
        }

        /// <summary>
        /// The background picture or DXF drawing. The toolbar's Dynamic kinds are drawn as the
        /// picture or drawing they hold and reported as the kind the framework stores
        /// (DynamicAJPEG as Image, DynamicADXF as Drawing, DynamicDXFToJPEG as DXF).
        /// </summary>
        public BackGroundDrawingArgs BackGroundDrawing
        {
            get
            {
                return this.backGroundDrawing;
            }
            set
            {
                BackGroundDrawingArgs drawArgs = value;
                BackGroundDrawingArgs reportArgs = value;
                // drawArgs carries the kind the background control draws, and reportArgs the kind
                // that is stored and reported. Any other kind passes through both unchanged.
                switch (value.DrawingType)
                {
                    case BackGroundDrawingArgs.BackGroundType.DynamicAJPEG:
                        drawArgs.DrawingType = BackGroundDrawingArgs.BackGroundType.ImageDrawing;
                        reportArgs.DrawingType = BackGroundDrawingArgs.BackGroundType.Image;
                        break;
                    case BackGroundDrawingArgs.BackGroundType.DynamicADXF:
                        drawArgs.DrawingType = BackGroundDrawingArgs.BackGroundType.CADVectorDrawing;
                        reportArgs.DrawingType = BackGroundDrawingArgs.BackGroundType.Drawing;
                        break;
                    case BackGroundDrawingArgs.BackGroundType.DynamicDXFToJPEG:
                    case BackGroundDrawingArgs.BackGroundType.DXF:
                        drawArgs.DrawingType = BackGroundDrawingArgs.BackGroundType.CADImageDrawing;
                        reportArgs.DrawingType = BackGroundDrawingArgs.BackGroundType.DXF;
                        break;
                }

                if (drawArgs.DrawingType == BackGroundDrawingArgs.BackGroundType.None)
                {
                    // The background is expected at visual position 0; a None request removes only
                    // a BackGroundVisual found there and leaves any other visual alone.
                    if (this.ShapeVisualList.Count > 0 && this.ShapeVisualList[0] is BackGroundVisual)
                    {
                        this.ShapeVisualList.RemoveItemAt(0);
                    }
                }
                else
                {
                    // The control may fill in DrawingSize through the ref argument, and that size
                    // is then copied into the reported args.
                    this.backGroundDrawingControl.InitializeControl(this, ref drawArgs);
                    reportArgs.DrawingSize = drawArgs.DrawingSize;
                    // The canvas is resized only on request and only when both sides are positive.
                    // A 2000 by 1500 drawing sets Size to 2000 by 1500, which raises its own Size
                    // change before the background change below.
                    if (drawArgs.UpdateCanvasSize && drawArgs.DrawingSize.Width > 0 && drawArgs.DrawingSize.Height > 0)
                    {
                        this.Size = drawArgs.DrawingSize;
                    }
                }

                this.backGroundDrawing = reportArgs;
                this.RaiseCanvasPropertyChanged(GraphicalProperties.BackGroundDrawing, reportArgs);
            }
        }

        /// <summary>
        /// The layers of the DXF background and whether each is shown.
        /// </summary>
        public Dictionary<string, bool> CADLayerList
        {
            get
            {
                return this.cadLayerList;
            }
            set
            {
                // A null value is replaced by an empty dictionary, so the getter never returns
                // null.
                this.cadLayerList = value ?? new Dictionary<string, bool>();
                this.RaiseCanvasPropertyChanged(GraphicalProperties.DXFLayerInfo, this.cadLayerList);
            }
        }

        public RulerMeasurementFactor RulerMeasurement
        {
            get
            {
                return this.rulerMeasurement;
            }
            set
            {
                this.rulerMeasurement = value;
                this.RaiseCanvasPropertyChanged(GraphicalProperties.RulerMeasurement, value);
            }
        }

        /// <summary>
        /// The two points of the last calibration line.
        /// </summary>
        public RulerCalibrationData RulerCalibrationInfo { get; set; }

        public PoleDirectionInfo PoleDirectionInfo
        {
            get
            {
                return this.poleDirectionInfo;
            }
            set
            {
                this.poleDirectionInfo = value;
                this.RaiseCanvasPropertyChanged(GraphicalProperties.PoleDirectionInfo, value);
            }
        }

        /// <summary>
        /// The place the context menu was opened for (a selected shape's corner, in screen scale).
        /// </summary>
        public Point CurrentContextPoint { get; set; }

        #endregion

        #region Tooltip

        public ToolTipConfig ToolTipConfig
        {
            get
            {
                return this.toolTipConfig;
            }
            set
            {
                this.toolTipConfig = value;
                // A null config is stored, but the tooltip keeps the look of the previous config.
                if (value == null)
                {
                    return;
                }
                this.CustomToolTip.Background = value.BackBrush;
                this.CustomToolTip.Foreground = value.ForeBrush;
                // A MaxWidth of zero or less means no width limit.
                this.CustomToolTip.MaxWidth = value.MaxWidth > 0 ? value.MaxWidth : double.PositiveInfinity;
                this.DefaultToolTipBorder.Background = value.BackBrush;
                TextBlock text = this.DefaultToolTipBorder.Child as TextBlock;
                if (text != null)
                {
                    text.Foreground = value.ForeBrush;
                    text.Text = value.Text;
                }
                // A non-positive delay or duration keeps the timer's current interval, because
                // System.Timers.Timer rejects an Interval of zero or less.
                if (value.ShowDelay > 0)
                {
                    this.ToolTipShowDelayTimer.Interval = value.ShowDelay;
                }
                if (value.ShowDuration > 0)
                {
                    this.ToolTipShowDurationTimer.Interval = value.ShowDuration;
                }
            }
        }

        public ToolTip CustomToolTip { get; private set; }

        public Border DefaultToolTipBorder { get; private set; }

        public System.Timers.Timer ToolTipShowDelayTimer { get; private set; }

        public System.Timers.Timer ToolTipShowDurationTimer { get; private set; }

        #endregion

        #region Bounds

        /// <summary>
        /// The whole drawing area in canvas units.
        /// </summary>
        public Rect GetBounds()
        {
            // Width is NaN until it is set, so before Size is assigned the rendered size is used
            // instead.
            double width = double.IsNaN(this.Width) ? this.ActualWidth : this.Width;
            double height = double.IsNaN(this.Height) ? this.ActualHeight : this.Height;
            return new Rect(0, 0, width, height);
        }

        /// <summary>
        /// The part of the drawing area the user sees through the scroll viewer around the canvas.
        /// </summary>
        public Rect GetUserVisibleBounds()
        {
            ScrollViewer viewer = this.Parent as ScrollViewer;
            if (viewer == null)
            {
                return this.GetBounds();
            }
            // Scroll offsets and the viewport are in screen units and are divided by the zoom to
            // get canvas units. At scale 2, a horizontal offset of 200 and a viewport 800 wide
            // give X 100 and a width of 400.
            Rect visible = new Rect(viewer.HorizontalOffset / this.scale, viewer.VerticalOffset / this.scale,
                viewer.ViewportWidth / this.scale, viewer.ViewportHeight / this.scale);
            visible.Intersect(this.GetBounds());
            // An empty intersection, such as a viewer that has no viewport yet, falls back to the
            // whole canvas.
            return visible.IsEmpty ? this.GetBounds() : visible;
        }

        #endregion

        #region Notifications from the tools

        public void NotifyCanvasOnShapeAdded(IShape shape)
        {
            // The null checks make each notification a no-op while the host has not subscribed.
            if (this.ShapeAddedHandler != null)
            {
                this.ShapeAddedHandler(shape);
            }
        }

        public void NotifyCanvasOnShapeEventChanged(ShapeEventMode shapeEventMode, IShape shape)
        {
            if (this.ShapeActionChanged != null)
            {
                this.ShapeActionChanged(shapeEventMode, shape);
            }
        }

        public void NotifyCanvasOnSelectionChanged(IEnumerable<string> shapeIDs)
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(shapeIDs);
            }
        }

        /// <summary>
        /// Reports the selected shapes' new group id (empty when they were ungrouped).
        /// </summary>
        public void NotifyGroupAction(string groupId)
        {
            this.RaisePropertyChangedForSelection(GraphicalProperties.GroupId, groupId);
        }

        #endregion

        #region Text and caption editing

        /// <summary>
        /// Ends text editing: the edit box's text goes into the text shape and is reported.
        /// </summary>
        public void HideTextbox(TextShape textShape)
        {
            // The caption box is skipped so that ending a text edit never removes an open caption
            // edit; the first other TextBox child is taken as the text edit box.
            TextBox editBox = this.Children.OfType<TextBox>().FirstOrDefault(box => box != this.captionTextBox);
            if (editBox == null)
            {
                return;
            }
            this.Children.Remove(editBox);
            // Without a shape the box is still removed, and its text is dropped.
            if (textShape == null)
            {
                return;
            }
            string oldText = textShape.EditableText;
            CanvasUtils.UpdateTextShape(textShape, editBox.Text);
            // Only a real change is reported, as a property of that one shape rather than of the
            // canvas.
            if (oldText != editBox.Text)
            {
                this.RaiseCanvasPropertyChanged(false, GraphicalProperties.Text, editBox.Text, new[] { textShape.ID });
            }
            // Focus returns to the canvas so that its keyboard shortcuts work again.
            this.Focus();
        }

        /// <summary>
        /// Opens an edit box over the shape's caption; Enter or leaving the box keeps the new
        /// caption, Escape drops it.
        /// </summary>
        public void EditCaptionText(IShape shape)
        {
            // Only one caption edit is open at a time; a call made while one is open does nothing.
            if (shape == null || this.captionTextBox != null)
            {
                return;
            }
            Rect captionRect = shape.CaptionRect;
            // A shape without a usable caption area gets a box at its top-left corner, at least 80
            // wide and 20 high. A shape 50 wide therefore gets an 80 by 20 box.
            if (captionRect.IsEmpty || captionRect.Width <= 0)
            {
                captionRect = new Rect(shape.Bounds.TopLeft, new Size(Math.Max(shape.Bounds.Width, 80), 20));
            }
            this.captionEditShape = shape;
            this.captionTextBox = new TextBox() { Text = shape.CaptionText, Width = Math.Max(captionRect.Width, 80), MinHeight = captionRect.Height };
            this.Children.Add(this.captionTextBox);
            Canvas.SetLeft(this.captionTextBox, captionRect.Left);
            Canvas.SetTop(this.captionTextBox, captionRect.Top);
            // Both handlers stay attached to the box. Once EndCaptionEdit has cleared the fields,
            // any later call returns early, so the handlers have no further effect.
            this.captionTextBox.PreviewKeyDown += (sender, e) =>
                {
                    if (e.Key == Key.Escape)
                    {
                        this.EndCaptionEdit(false);
                        e.Handled = true;
                    }
                    else if (e.Key == Key.Return)
                    {
                        this.EndCaptionEdit(true);
                        e.Handled = true;
                    }
                };
            // Clicking elsewhere keeps the new caption, just as Enter does.
            this.captionTextBox.LostKeyboardFocus += (sender, e) => this.EndCaptionEdit(true);
            this.captionTextBox.Focus();
            this.captionTextBox.SelectAll();
        }

        private void EndCaptionEdit(bool keep)
        {
            TextBox editBox = this.captionTextBox;
            IShape shape = this.captionEditShape;
            if (editBox == null)
            {
                return;
            }
            // The fields are cleared before the box is removed. If removing the box or moving
            // focus raises LostKeyboardFocus, the re-entrant call finds no box and returns, so the
            // caption is not applied twice.
            this.captionTextBox = null;
            this.captionEditShape = null;
            this.Children.Remove(editBox);
            // Escape (keep false) and unchanged text both leave the shape and the host untouched.
            if (keep && shape.CaptionText != editBox.Text)
            {
                CanvasUtils.UpdateShapeCaptionText(shape, editBox.Text);
                this.RaiseCanvasPropertyChanged(false, GraphicalProperties.CaptionText, editBox.Text, new[] { shape.ID });
            }
            this.Focus();
        }

        #endregion

        #region Locate, fit and export

        /// <summary>
        /// Selects the shapes with the given ids and scrolls the first one into view.
        /// </summary>
        /// <returns>True when at least one of the shapes is on the canvas.</returns>
        public bool Locate(IEnumerable<string> shapeIDs, bool select)
        {
            if (shapeIDs == null)
            {
                return false;
            }
            // Ids not on the canvas are skipped and the order of the rest is kept, so the first
            // shape found is the one scrolled to.
            List<IShape> found = shapeIDs.Select(id => this.ShapeVisualList[id] as IShape).Where(shape => shape != null).ToList();
            if (found.Count == 0)
            {
                return false;
            }
            if (select)
            {
                // The previous selection is cleared first, so only the located shapes end up
                // selected, and they are reported in a single SelectionChanged.
                CanvasUtils.DeselectAll(this);
                found.ForEach(shape => shape.IsSelected = true);
                this.NotifyCanvasOnSelectionChanged(found.Select(shape => shape.ID).ToList());
            }
            // BringIntoView asks the enclosing scroll viewer to scroll this area into sight.
            this.BringIntoView(found[0].Bounds);
            return true;
        }

        /// <summary>
        /// Zooms so that the background drawing fills the visible area.
        /// </summary>
        public void FitToBackgruound()
        {
            ScrollViewer viewer = this.Parent as ScrollViewer;
            Size drawingSize = this.backGroundDrawing.DrawingSize;
            // Without a scroll viewer or a known drawing size there is nothing to fit to.
            if (viewer == null || drawingSize.Width <= 0 || drawingSize.Height <= 0)
            {
                return;
            }
            // The smaller ratio makes both sides fit: a 1000 by 600 viewport and a 2000 by 800
            // drawing give min(0.5, 0.75) = 0.5.
            this.Scale = Math.Min(viewer.ViewportWidth / drawingSize.Width, viewer.ViewportHeight / drawingSize.Height);
        }

        /// <summary>
        /// Saves the whole canvas, at scale 1, as a JPEG file.
        /// </summary>
        public void ExportToJpeg(Uri path)
        {
            this.ExportImage(path, new JpegBitmapEncoder());
        }

        /// <summary>
        /// Saves the whole canvas, at scale 1, in the encoder's format (JPEG, PNG).
        /// </summary>
        public void ExportImage(Uri path, BitmapEncoder encoder)
        {
            Rect bounds = this.GetBounds();
            // An empty canvas would produce a zero-sized bitmap, so nothing is written.
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            DrawingVisual page = new DrawingVisual();
            using (DrawingContext context = page.RenderOpen())
            {
                // The background goes down first, so areas of the plan without their own fill come
                // out in the canvas background, or white when there is none.
                context.DrawRectangle(this.Background ?? Brushes.White, null, bounds);
                // A VisualBrush with absolute Viewbox and Viewport equal to the bounds and no
                // stretch maps canvas units one to one onto the page.
                context.DrawRectangle(new VisualBrush(this)
                    {
                        Stretch = Stretch.None,
                        ViewboxUnits = BrushMappingMode.Absolute,
                        Viewbox = bounds,
                        ViewportUnits = BrushMappingMode.Absolute,
                        Viewport = bounds
                    }, null, bounds);
            }
            // At 96 DPI one canvas unit becomes one pixel, and fractional sizes round up: a width
            // of 100.4 gives 101 pixels.
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(page);
            // Each call adds a frame to the encoder it is given, so every export needs a new
            // encoder.
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            // FileMode.Create overwrites any existing file at that path.
            using (FileStream stream = new FileStream(path.LocalPath, FileMode.Create))
            {
                encoder.Save(stream);
            }
        }

        #endregion

        #region Visual children

        protected override int VisualChildrenCount
        {
            // Shape visuals come first and the panel's ordinary children after them. WPF draws
            // later children on top, so edit boxes and other controls sit above the shapes.
            get { return this.visuals.Count + base.VisualChildrenCount; }
        }

        protected override Visual GetVisualChild(int index)
        {
            if (index < this.visuals.Count)
            {
                return this.visuals[index];
            }
            // Indexes past the shapes are shifted down to the base panel's own numbering: with 10
            // shapes, index 12 is the base's child 2.
            return base.GetVisualChild(index - this.visuals.Count);
        }

        #endregion

        #region Mouse and keyboard

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus lets the Delete, arrow and Ctrl+A keys handled in OnKeyDown reach the
            // canvas after a click.
            this.Focus();
            if (this.activeControl != null)
            {
                this.activeControl.OnMouseDown(this, e);
            }
            // The menu is built after the tool has handled the press, so its enabled items reflect
            // any selection change the tool made. No other mode gets a menu.
            if (e.ChangedButton == MouseButton.Right && this.activeDrawingMode == DrawingMode.Normal)
            {
                this.OpenContextMenu();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.activeControl != null)
            {
                this.activeControl.OnMouseMove(this, e);
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.activeControl != null)
            {
                this.activeControl.OnMouseUp(this, e);
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (this.activeControl != null)
            {
                this.activeControl.OnMouseLeave(this, e);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys typed into the text or caption edit boxes bubble up to here and must not delete
            // or move shapes.
            if (e.OriginalSource is TextBox)
            {
                return;
            }
            // True whenever Ctrl is held, even together with other modifiers; only Ctrl+A makes
            // use of it.
            bool control = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            switch (e.Key)
            {
                case Key.Escape:
                    if (this.activeControl != null)
                    {
                        this.activeControl.OnEscapeKeyPress(this);
                    }
                    break;
                case Key.Delete:
                    this.DeleteSelection();
                    break;
                case Key.A:
                    if (control)
                    {
                        this.SelectAll();
                    }
                    break;
                // All four arrows share one loop over a copy of the selection, so every selected
                // shape moves by the same step.
                case Key.Left:
                case Key.Right:
                case Key.Up:
                case Key.Down:
                    // Each MoveRectTo* moves 5 units; the flag picks the direction (Down with
                    // true, Up, Left and Right with false move the way the key points).
                    foreach (IShape shape in this.Selection.ToList())
                    {
                        if (e.Key == Key.Left) CanvasUtils.MoveRectToLeft(this, shape, false);
                        if (e.Key == Key.Right) CanvasUtils.MoveRectToRight(this, shape, false);
                        if (e.Key == Key.Up) CanvasUtils.MoveRectToUp(this, shape, false);
                        if (e.Key == Key.Down) CanvasUtils.MoveRectToDown(this, shape, true);
                    }
                    break;
                default:
                    // Any other key returns without setting Handled, so it keeps bubbling to the
                    // host.
                    return;
            }
            e.Handled = true;
        }

        #endregion

        #region Context menu

        private void OpenContextMenu()
        {
            bool hasSelection = this.SelectionCount > 0;
            bool hasShapes = this.VisibleShapeList.Any();
            // Each item's enabled state is computed once, when the menu opens. Group needs at
            // least two selected shapes, and both grouping items also need AllowGroup.
            IEnumerable<MenuItem> items = new List<MenuItem>()
                {
                    this.CreateMenuItem("Select All", CanvasContextMenuCommand.SelectAll, hasShapes),
                    this.CreateMenuItem("Unselect All", CanvasContextMenuCommand.UnselectAll, hasSelection),
                    this.CreateMenuItem("Delete", CanvasContextMenuCommand.Delete, hasSelection),
                    this.CreateMenuItem("Delete All", CanvasContextMenuCommand.DeleteAll, hasShapes),
                    this.CreateMenuItem("Bring to Front", CanvasContextMenuCommand.MoveToFront, hasSelection),
                    this.CreateMenuItem("Send to Back", CanvasContextMenuCommand.MoveToBack, hasSelection),
                    this.CreateMenuItem("Lock", CanvasContextMenuCommand.Lock, hasSelection),
                    this.CreateMenuItem("Unlock", CanvasContextMenuCommand.UnLock, hasSelection),
                    this.CreateMenuItem("Group", CanvasContextMenuCommand.Group, this.AllowGroup && this.SelectionCount > 1),
                    this.CreateMenuItem("Ungroup", CanvasContextMenuCommand.Ungroup, this.AllowGroup && hasSelection)
                };
            if (this.GetContextMenuItemSource != null)
            {
                // The host may add, remove or replace items; returning null or an empty list
                // suppresses the menu.
                items = this.GetContextMenuItemSource(items);
            }
            if (items == null || !items.Any())
            {
                return;
            }
            ContextMenu menu = new ContextMenu() { PlacementTarget = this, Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint };
            foreach (MenuItem item in items)
            {
                menu.Items.Add(item);
            }
            // The menu is opened directly instead of being assigned to ContextMenu, so a fresh
            // menu is built on every right-click.
            menu.IsOpen = true;
        }

        private MenuItem CreateMenuItem(string header, CanvasContextMenuCommand command, bool enabled)
        {
            MenuItem item = new MenuItem() { Header = header, Tag = command, IsEnabled = enabled };
            // The handler closes over the command, so the item still runs it even if the host
            // changes Tag.
            item.Click += (sender, e) => this.RunContextMenuCommand(command);
            return item;
        }

        private void RunContextMenuCommand(CanvasContextMenuCommand command)
        {
            switch (command)
            {
                case CanvasContextMenuCommand.SelectAll:
                    this.SelectAll();
                    break;
                case CanvasContextMenuCommand.UnselectAll:
                    CanvasUtils.DeselectAll(this);
                    // An empty id list tells the host that nothing is selected.
                    this.NotifyCanvasOnSelectionChanged(new List<string>());
                    break;
                case CanvasContextMenuCommand.Delete:
                    this.DeleteSelection();
                    break;
                case CanvasContextMenuCommand.DeleteAll:
                    // Delete All selects every shape first, so the host sees a full selection
                    // report followed by an empty one.
                    this.SelectAll();
                    this.DeleteSelection();
                    break;
                case CanvasContextMenuCommand.MoveToFront:
                    CanvasUtils.MoveSelectionToFront(this);
                    break;
                case CanvasContextMenuCommand.MoveToBack:
                    CanvasUtils.MoveSelectionToBack(this);
                    break;
                case CanvasContextMenuCommand.Lock:
                    // Iterates over a copy of the selection taken before any shape is locked.
                    foreach (IShape shape in this.Selection.ToList())
                    {
                        CanvasUtils.LockShape(shape, LockMode.LockAll, this);
                    }
                    break;
                case CanvasContextMenuCommand.UnLock:
                    foreach (IShape shape in this.Selection.ToList())
                    {
                        CanvasUtils.LockShape(shape, LockMode.None, this);
                    }
                    break;
                case CanvasContextMenuCommand.Group:
                    CanvasUtils.GroupSelectedShapes(this);
                    break;
                case CanvasContextMenuCommand.Ungroup:
                    CanvasUtils.UngroupSelectedShapes(this);
                    break;
            }
        }

        private void SelectAll()
        {
            CanvasUtils.SelectAll(this);
            // The reported ids are read back from the selection after CanvasUtils.SelectAll has
            // run.
            this.NotifyCanvasOnSelectionChanged(this.Selection.Select(shape => shape.ID).ToList());
        }

        /// <summary>
        /// Deletes the selected shapes the way the shape's delete icon does (ShapeFactory.DeleteShape
        /// unhooks connections and reports each deletion).
        /// </summary>
        private void DeleteSelection()
        {
            // Taken as a list first, because deleting shapes changes the live selection.
            List<IShape> selected = this.Selection.ToList();
            if (selected.Count == 0)
            {
                return;
            }
            foreach (IShape shape in selected)
            {
                ShapeFactory.Instance.DeleteShape(shape.ID);
            }
            // A single empty SelectionChanged is sent after all deletions, not one per shape.
            this.NotifyCanvasOnSelectionChanged(new List<string>());
        }

        public bool BringToFront(string shapeId)
        {
            return CanvasUtils.BringToFront(this, shapeId);
        }

        public bool SendToBack(string shapeId)
        {
            return CanvasUtils.SendToBack(this, shapeId);
        }

        #endregion

        #region Grouping and connection labels

        public string GroupShapes(Rect canvasArea)
        {
            return CanvasUtils.GroupShapes(this, canvasArea);
        }

        public string GroupSelectedShapes()
        {
            return CanvasUtils.GroupSelectedShapes(this);
        }

        public void UngroupShapes(string groupId)
        {
            CanvasUtils.UngroupShapes(this, groupId);
        }

        public void UngroupShapes(Rect canvasArea)
        {
            CanvasUtils.UngroupShapes(this, canvasArea);
        }

        public IList<IShape> GetShapesInRect(Rect canvasArea, bool ignoreGroup)
        {
            return CanvasUtils.GetShapesInRect(this, canvasArea, ignoreGroup);
        }

        /// <summary>
        /// Places the outer labels of all connections, or of the one given, where nothing covers them.
        /// </summary>
        public void ArrangeConnectionAutoDecorator(ConnectionShape connection)
        {
            if (connection == null)
            {
                CanvasUtils.ArrangeConnectionAutoDecorator(this);
            }
            else
            {
                CanvasUtils.ArrangeConnectionAutoDecorator(this, connection);
            }
        }

        #endregion

        #region Property change reports

        private void RaiseCanvasPropertyChanged(string propertyName, object value)
        {
            // Canvas-wide changes carry an empty id list.
            this.RaiseCanvasPropertyChanged(true, propertyName, value, new string[0]);
        }

        private void RaisePropertyChangedForSelection(string propertyName, object value)
        {
            List<string> ids = this.Selection.Select(shape => shape.ID).ToList();
            // With nothing selected, the change is reported as a canvas property; otherwise it
            // names the selected shapes, so two selected shapes give isCanvasProperty false and
            // their two ids.
            this.RaiseCanvasPropertyChanged(ids.Count == 0, propertyName, value, ids);
        }

        private void RaiseCanvasPropertyChanged(bool isCanvasProperty, string propertyName, object value, IEnumerable<string> shapeIDs)
        {
            if (this.CanvasPropertyChanged != null)
            {
                this.CanvasPropertyChanged(this, new CanvasPropertyChangedEventArgs(isCanvasProperty, propertyName, value, shapeIDs));
            }
        }

        #endregion
    }
}

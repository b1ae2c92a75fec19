using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PlanningEditor;
using PlanningEditor.DrawLib;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;
using PlanningEditor.FrameworkAdapter;

namespace ToolFramework
{
    /// <summary>
    /// The plug-in's view of the plan canvas: background, size, export, scale, grouping, search,
    /// undo/redo, auto-connection tidying, and the context menu the plug-in may replace.
    /// </summary>
    internal class CanvasAdapter : ICanvas
    {
        private IPlanningEditor planningEditorHandler;
        private IToolInfrastructure toolInfrastructure;
        private FrameworkEventManger frameworkEventManager;
        private SearchUtil searchUtil;
        private IEntityDrawing entityDrawing;
        private IAttachedDrawing attachedDrawing;
        private IAnimateDrawing animations;

        public CanvasAdapter(IPlanningEditor planningEditorHandler, IToolInfrastructure toolInfrastructure, FrameworkEventManger frameworkEventManager, SearchUtil searchUtil)
        {
            this.planningEditorHandler = planningEditorHandler;
            this.toolInfrastructure = toolInfrastructure;
            this.frameworkEventManager = frameworkEventManager;
            this.searchUtil = searchUtil;
            this.entityDrawing = new EntityDrawing(planningEditorHandler, toolInfrastructure, frameworkEventManager);
            this.attachedDrawing = new AttachedDrawing(planningEditorHandler);
            this.animations = new Animations(planningEditorHandler);
            this.SearchOption = SearchOption.CaseSensetiveWholeWord;
        }

        private EditorCanvas EditorCanvas
        {
            get { return this.planningEditorHandler.GetActiveEditorCanvas(); }
        }

        public event Func<ContextMenuUpdatedEventArgs, IEnumerable<MenuItem>> ContextMenuUpdated;

        public event EventHandler<SearchErrorMsgEventArgs> SearchFailed;

        public bool SupressSearchFailedMsgBox { get; set; }

        public SearchOption SearchOption { get; set; }

        public Brush BackBrush
        {
            get { return this.EditorCanvas.Background; }
            set { this.EditorCanvas.Background = value; }
        }

        /// <summary>
        /// The colour of a plain background; transparent when the background is not one colour.
        /// </summary>
        public Color BackColor
        {
            get
            {
                SolidColorBrush brush = this.EditorCanvas.Background as SolidColorBrush;
                return brush != null ? brush.Color : Colors.Transparent;
            }
            set { this.EditorCanvas.Background = new SolidColorBrush(value); }
        }

        public Size Size
        {
            get { return this.EditorCanvas.Size; }
            set { this.EditorCanvas.Size = value; }
        }

        public Cursor Cursor
        {
            get { return this.EditorCanvas.Cursor; }
            set { this.EditorCanvas.Cursor = value; }
        }

        public IEntityDrawing EntityDrawing
        {
            get { return this.entityDrawing; }
        }

        public IAttachedDrawing AttachedDrawing
        {
            get { return this.attachedDrawing; }
        }

        public IAnimateDrawing Animations
        {
            get { return this.animations; }
        }

        public void AutoFit()
        {
            this.planningEditorHandler.AutoFit();
        }

        public void AutoFitToHeight()
        {
            this.planningEditorHandler.AutoFitToHeight();
        }

        public void AutoFitToWidth()
        {
            this.planningEditorHandler.AutoFitToWidth();
        }

        public void ClearBackground()
        {
            ShapeFactory.Instance.ClearBackgroundDrawing();
        }

        public bool ExportAsJpeg(Uri imagePath)
        {
            try
            {
                this.EditorCanvas.ExportToJpeg(imagePath);
                return File.Exists(imagePath.LocalPath);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The whole plan at actual size as a PNG, drawn the way ExportToJpeg draws it.
        /// </summary>
        public bool ExportAsPng(Uri imagePath)
        {
            try
            {
                this.EditorCanvas.ExportImage(imagePath, new PngBitmapEncoder());
                return File.Exists(imagePath.LocalPath);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A picture file as the plan's background; the canvas takes the picture's size.
        /// </summary>
        public void SetBackGroundImage(string imageSource)
        {
            this.EditorCanvas.BackGroundDrawing = new BackGroundDrawingArgs()
            {
                DrawingType = BackGroundDrawingArgs.BackGroundType.Image,
                Source = imageSource,
                Parent = this.EditorCanvas,
                UpdateCanvasSize = true
            };
        }

        public void SetBackGroundImage(BitmapImage bitmapImage)
        {
            this.EditorCanvas.BackGroundDrawing = new BackGroundDrawingArgs()
            {
                DrawingType = BackGroundDrawingArgs.BackGroundType.Image,
                BitmapImageObject = bitmapImage,
                Parent = this.EditorCanvas,
                UpdateCanvasSize = true,
                DrawingSize = new Size(bitmapImage.Width, bitmapImage.Height)
            };
        }

        public void ShowHideBackGround(bool visibleStatus)
        {
            ShapeFactory.Instance.ShowBackGround(visibleStatus);
        }

        /// <summary>
        /// Opacity from 0 (invisible) to 1 (opaque); other values are refused.
        /// </summary>
        public bool SetBackGroundOpacity(double opacity)
        {
            if (opacity < 0 || opacity > 1)
            {
                return false;
            }
            ShapeFactory.Instance.BackgroundOpacity(opacity);
            return true;
        }

        /// <summary>
        /// Sets the rulers' pixels per unit, the unit named as in MeasuringUnit (any case); the
        /// change is stored on the editor entity as its scale factor.
        /// </summary>
        public bool ApplyScaleFactor(double scaleFactor, string measuringUnit)
        {
            MeasuringUnit unit;
            if (scaleFactor <= 0 || double.IsInfinity(scaleFactor) || !Enum.TryParse(measuringUnit, true, out unit) || !Enum.IsDefined(typeof(MeasuringUnit), unit))
            {
                return false;
            }
            this.EditorCanvas.RulerMeasurement = new RulerMeasurementFactor() { MeasuringUnit = unit, ScaleFactor = scaleFactor };
            return true;
        }

        public void SetScrollbarVisibility(bool visible)
        {
            this.planningEditorHandler.SetScrollBarVisibility(visible);
        }

        /// <summary>
        /// Groups the shapes in the area (the canvas's GroupShapes: they are selected as the rubber
        /// band selects, then grouped); returns the group id, or null.
        /// </summary>
        public string GroupEntities(Rect canvasArea)
        {
            ShapeFactory.Instance.DeselectAll();
            return this.EditorCanvas.GroupShapes(canvasArea);
        }

        /// <summary>
        /// Selects the entities' shapes and groups them under a new id, which the selection
        /// reports and the framework stores on each entity as its GroupId; returns null when
        /// fewer than two of them are on the plan or grouping is off.
        /// </summary>
        public string GroupEntities(IList<Entity> entitiesList)
        {
            if (entitiesList == null)
            {
                return null;
            }
            this.SelectShapes(this.GetShapeIds(entitiesList));
            return this.EditorCanvas.GroupSelectedShapes();
        }

        public void UngroupEntities(string groupId)
        {
            if (string.IsNullOrWhiteSpace(groupId))
            {
                return;
            }
            this.SelectShapes(this.EditorCanvas.ShapeList.Where(shape => shape.IsGrouped && shape.GroupId == groupId).Select(shape => shape.ID).ToList());
            this.EditorCanvas.UngroupShapes(groupId);
        }

        public void UngroupEntities(Rect canvasArea)
        {
            ShapeFactory.Instance.DeselectAll();
            this.EditorCanvas.UngroupShapes(canvasArea);
        }

        /// <summary>
        /// Makes these shapes the selection, so that the group change is reported for them.
        /// </summary>
        private void SelectShapes(List<string> shapeIds)
        {
            ShapeFactory.Instance.DeselectAll();
            foreach (string shapeId in shapeIds)
            {
                ShapeFactory.Instance.SelectShape(shapeId);
            }
        }

        private List<string> GetShapeIds(IList<Entity> entities)
        {
            List<string> shapeIds = new List<string>();
            foreach (Entity entity in entities)
            {
                string shapeId = this.frameworkEventManager.GetEntityPropertyID(entity);
                if (this.frameworkEventManager.GetShapeEntity(shapeId) != null)
                {
                    shapeIds.Add(shapeId);
                }
            }
            return shapeIds;
        }

        /// <summary>
        /// Searches the plan's entities and shows the ones found; a blank type filter searches all
        /// types.
        /// </summary>
        public IList<Entity> Search(string searchString, string entityTypeNameFilter, SearchOption searchOption)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return null;
            }
            System.Resources.ResourceManager resourceManager = this.frameworkEventManager.frameworkRM;
            string typeFilter = string.IsNullOrWhiteSpace(entityTypeNameFilter) ? "~" + resourceManager.GetString("ALL") : entityTypeNameFilter;
            IList<Entity> resultEntities = this.searchUtil.Search(searchString, typeFilter, this.frameworkEventManager.GetEditorEntity(), searchOption);
            IList<string> entityIds = resultEntities.Select(entity => entity.GetPropertyValue("Id")).ToList();
            if (!this.EditorCanvas.Locate(entityIds, true) && this.SupressSearchFailedMsgBox)
            {
                this.FireSearchFailed(this, new SearchErrorMsgEventArgs(this.frameworkEventManager.viewObject, resourceManager.GetString("SEARCH_STRING_NOT_FOUND"), resourceManager.GetString("ENTER_DIFF_SEARCH_STRING")));
            }
            return resultEntities;
        }

        internal void FireSearchFailed(object sender, SearchErrorMsgEventArgs args)
        {
            if (this.SearchFailed != null)
            {
                this.SearchFailed(sender, args);
            }
        }

        public void PerformUndo()
        {
            this.frameworkEventManager.Undo();
        }

        public void PerformRedo()
        {
            this.frameworkEventManager.Redo();
        }

        /// <summary>
        /// Selects the entity's shape and scrolls the plan so the shape is in the middle of the view.
        /// </summary>
        public void LocateToCenter(Entity entityObject)
        {
            string shapeId = this.frameworkEventManager.GetEntityPropertyID(entityObject);
            if (!this.EditorCanvas.Locate(new[] { shapeId }, true))
            {
                return;
            }
            IShape shape = this.EditorCanvas.ShapeList.FirstOrDefault(item => item.ID == shapeId);
            if (shape == null)
            {
                return;
            }
            ScrollViewer scrollViewer = this.planningEditorHandler.GetPlanningEditorControl().scrollViewer;
            double scale = this.EditorCanvas.Scale;
            Point center = new Point((shape.Bounds.Left + shape.Bounds.Width / 2) * scale, (shape.Bounds.Top + shape.Bounds.Height / 2) * scale);
            scrollViewer.ScrollToHorizontalOffset(center.X - scrollViewer.ViewportWidth / 2);
            scrollViewer.ScrollToVerticalOffset(center.Y - scrollViewer.ViewportHeight / 2);
        }

        /// <summary>
        /// Spreads the connections of every shape evenly over its sides.
        /// </summary>
        public void ReorganizeAutoConnection()
        {
            this.EditorCanvas.AutoConnect.Reorganize(this.EditorCanvas.ShapeList.OfType<IConnectable>().ToArray());
        }

        public void RemoveSlantInAutoConnection()
        {
            foreach (IConnectable connectable in this.EditorCanvas.ShapeList.OfType<IConnectable>().ToList())
            {
                this.EditorCanvas.AutoConnect.RemoveSlant(connectable);
            }
        }

        /// <summary>
        /// Straightens the connections at the two shapes this connection joins.
        /// </summary>
        public void RemoveSlantInAutoConnection(Entity connectionEntity)
        {
            foreach (IConnectable connectable in this.GetConnectionEnds(connectionEntity))
            {
                this.EditorCanvas.AutoConnect.RemoveSlant(connectable);
            }
        }

        public void ArrangeAutoDecorator()
        {
            this.EditorCanvas.ArrangeConnectionAutoDecorator(null);
        }

        /// <summary>
        /// Places the outer label of this connection where no other shape or label covers it.
        /// </summary>
        public void ArrangeAutoDecorator(Entity connectionEntity)
        {
            ConnectionShape connection = this.EditorCanvas.ShapeVisualList[this.frameworkEventManager.GetEntityPropertyID(connectionEntity)] as ConnectionShape;
            if (connection != null)
            {
                this.EditorCanvas.ArrangeConnectionAutoDecorator(connection);
            }
        }

        private IEnumerable<IConnectable> GetConnectionEnds(Entity connectionEntity)
        {
            List<string> endIds = new List<string>();
            foreach (string end in new[] { connectionEntity.GetPropertyValue("Source"), connectionEntity.GetPropertyValue("Destination") })
            {
                if (!string.IsNullOrEmpty(end))
                {
                    endIds.Add(end.Split(GraphicalProperties.CharDot)[0]);
                }
            }
            return this.EditorCanvas.ShapeList.OfType<IConnectable>().Where(connectable => endIds.Contains(connectable.ID)).ToList();
        }

        /// <summary>
        /// The entities whose shapes lie in the area (the canvas's GetShapesInRect); unless
        /// ignoreGroup, a shape in the area brings the rest of its group.
        /// </summary>
        public IList<Entity> GetEntitiesInRect(Rect canvasArea, bool ignoreGroup = true)
        {
            List<Entity> entities = new List<Entity>();
            foreach (IShape shape in this.EditorCanvas.GetShapesInRect(canvasArea, ignoreGroup))
            {
                ShapeEntity shapeEntity = this.frameworkEventManager.GetShapeEntity(shape.ID);
                if (shapeEntity != null && !entities.Contains(shapeEntity.FrameworkEntity))
                {
                    entities.Add(shapeEntity.FrameworkEntity);
                }
            }
            return entities;
        }

        /// <summary>
        /// The canvas's own menu items, then the framework's items for what is selected. The
        /// plug-in may replace the list: when its handler clears Cancel, its items are shown.
        /// </summary>
        internal IEnumerable<MenuItem> ContextMenuUpdateActionHandler(IEnumerable<MenuItem> basicCanvasContextMenuItems)
        {
            ContextMenuUpdatedEventArgs contextMenuData = this.frameworkEventManager.GetContextMenuUpdatedEventArgs();
            if (contextMenuData == null)
            {
                return basicCanvasContextMenuItems;
            }
            if (this.ContextMenuUpdated != null)
            {
                IEnumerable<MenuItem> pluginItems = this.ContextMenuUpdated(contextMenuData);
                if (!contextMenuData.Cancel)
                {
                    return pluginItems;
                }
            }
            IEnumerable<MenuItem> frameworkItems = contextMenuData.ContextMenuItems ?? Enumerable.Empty<MenuItem>();
            return basicCanvasContextMenuItems.Concat(frameworkItems).ToList();
        }
    }
}

namespace ToolFramework
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media;

    using PlanningEditor;
    using PlanningEditor.DrawLib;
    using PlanningEditor.DrawLib.Globals;
    using PlanningEditor.DrawLib.Globals.Serializers;
    using PlanningEditor.FrameworkAdapter;

    /// <summary>
    /// This class implements the interface IEntityDrawing
    /// </summary>
    internal class EntityDrawing : IEntityDrawing
    {
        #region Public Variables

        /// <summary>
        /// It is triggered when connections will not be drawn between two shapes because there is not a valid route.
        /// </summary>
        public event Action<AutoConnectPathFailEventArgs> AutoConnectionFailedToFindPath;     

        #endregion

        #region Private Variables

        private IPlanningEditor planningEditorHandler;
        private FrameworkEventManger frameworkEventManager;
        private IExceptionMgr frameworkExceptionMgr;
        private EditorCanvas editorCanvas;
        private IToolInfrastructure frameworkToolInfrastructure;
        private string fileName = "ControlGraphicalEntity.cs";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the EntityDrawing class the Planning Editor handler And the toolFramework handler.
        /// </summary>
        public EntityDrawing(IPlanningEditor planningEditorHandler, IToolInfrastructure toolInfrastructure, FrameworkEventManger frameworkEventManager)
        {
            this.planningEditorHandler = planningEditorHandler;
            this.editorCanvas = planningEditorHandler.GetActiveEditorCanvas();
            this.frameworkEventManager = frameworkEventManager;
            this.frameworkToolInfrastructure = toolInfrastructure;
            frameworkExceptionMgr = toolInfrastructure.GetIExceptionMgr();

            // The canvas is captured once here, so later calls act on the canvas that was active
            // at construction, not on whichever canvas is active now.
            editorCanvas.AutoConnect.PathFindingFailed += AutoConnect_ConnectionFailed;
        }

        /// <summary>
        /// This method handles AutoConnect's ConnectionFailed event
        /// </summary>
        private void AutoConnect_ConnectionFailed(AutoConnectPathFailEventArgs pathFailEventArgs)
        {
            // With no subscriber the canvas failure is dropped silently; the check avoids invoking
            // a null delegate.
            if (AutoConnectionFailedToFindPath != null)
            {
                AutoConnectionFailedToFindPath(pathFailEventArgs);
            }
        }

        #endregion

        #region Public Methods
               
        /// <summary>
        /// Call this method to deselect all shapes
        /// </summary>
        public void DeselectAll()
        {
            ShapeFactory.Instance.DeselectAll();
        }

        /// <summary>
        /// Update the connection linewidth and line color
        /// </summary>
        public void UpdateConnection(Entity connectionEntity, double lineWidth)
        {
            string entityID = frameworkEventManager.GetEntityPropertyID(connectionEntity);
            ConnectionShapeArgs connectionArgs = ShapeFactory.Instance.GetShapeArgs(entityID) as ConnectionShapeArgs;
            // Unknown ids and non-connection shapes both give null here and are ignored without
            // error.
            if (connectionArgs == null)
            {
                return;
            }

            // The new thickness is written into the shared shape args before the size string is
            // rebuilt, so the stored "Size" reflects it.
            connectionArgs.DrawingArgs.BorderThickness = lineWidth;
            string pointsValue = Helper.FormConnectionSizeFromPoint(connectionArgs);
            // Writing "Size" back onto the framework entity is what pushes the change out;
            // changing only the args would not be persisted on the entity.
            connectionEntity.SetPropertyValue("Size", pointsValue);
        }

        public void UpdateConnection(Entity connectionEntity, Color color)
        {
            string entityID = frameworkEventManager.GetEntityPropertyID(connectionEntity);
            ConnectionShapeArgs connectionArgs = ShapeFactory.Instance.GetShapeArgs(entityID) as ConnectionShapeArgs;
            if (connectionArgs == null)
            {
                return;
            }

            // Only a solid brush is produced; gradients cannot be set through this overload.
            connectionArgs.DrawingArgs.BorderBrush = new SolidColorBrush(color);
            string pointsValue = Helper.FormConnectionSizeFromPoint(connectionArgs);
            connectionEntity.SetPropertyValue("Size", pointsValue);
        }
        
        /// <summary>
        /// Returns the entities contained in an image shape.
        /// </summary>
        public IEnumerable<Entity> GetContainingEntitiesForImage(Entity imageShapeEntity)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(imageShapeEntity);
            var containingEntityIds = ShapeFactory.Instance.GetContainingShapesForImageShape(entityId);
            IList<Entity> containingEntityList = new List<Entity>();

            // The Count check only avoids an empty loop; an empty id sequence still yields an
            // empty list, never null.
            if (containingEntityIds.Count() > 0)
            {
                foreach (var eachContainingEntityId in containingEntityIds)
                {
                    // Assumes every contained id has a registered shape entity; a missing one
                    // throws here.
                    containingEntityList.Add(frameworkEventManager.GetShapeEntity(eachContainingEntityId).FrameworkEntity);
                }
            }

            return containingEntityList;
        }

        /// <summary>
        /// Call this method to pull the entity back
        /// </summary>
        public void SendToBack(Entity objEntity)
        {
            // Layering errors are reported to the framework exception manager and not rethrown, so
            // callers get no failure signal.
            try
            {
                editorCanvas.SendToBack(objEntity.EntityID);
            }
            catch (Exception ex)
            {
                frameworkExceptionMgr.HandleInfo(this.fileName, "SendToBack", "Error while SendToBack the entity. Err: " + ex, enmExceptionType.UserDefinedExceptionType, "Help");
            }
        }

        /// <summary>
        /// Call this method to move the entity to front
        /// </summary>
        public void BringToFront(Entity objEntity)
        {
            try
            {
                editorCanvas.BringToFront(objEntity.EntityID);
            }
            catch (Exception ex)
            {
                frameworkExceptionMgr.HandleInfo(this.fileName, "BringToFront", "Error while BringToFront the entity. Err: " + ex, enmExceptionType.UserDefinedExceptionType, "Help");
            }
        }

        /// <summary>
        /// Call this method to adorn a shape with a decorator object
        /// </summary>
        public void Decorate(Entity entity, DecoratePosition position, Decorator decorator)
        {
            ShapeFactory.Instance.Decorate(entity.EntityID, position, decorator);
        }

        /// <summary>
        /// Call this method to adorn a connection with a decorator object
        /// </summary>
        public void DecorateConnection(Entity entity, LineDecoratorPosition position, Decorator decorator)
        {
            // Connections are decorated by their "Id" property rather than EntityID, unlike
            // shapes.
            ShapeFactory.Instance.Decorate(entity.GetPropertyValue("Id"), position, decorator);
        }

        /// <summary>
        /// Call this method to hide/show shape decorator elements
        /// </summary>
        public void SetDecoratorVisibility(Entity entity, bool visible)
        {
            ShapeFactory.Instance.SetDecoratorVisibility(entity.EntityID, visible);
        }        

        /// <summary>
        ///  Show the tooltips for the shapes
        /// </summary>
        public void SetToolTip(Entity entity, object toolTip)
        {
            ShapeFactory.Instance.SetTooltip(entity.EntityID, toolTip);
        }

        /// <summary>
        ///  Show the tooltips for the shapes
        /// </summary>
        public void SetToolTip(Entity entity, string toolTip)
        {
            // Null, empty or whitespace tooltips are ignored, so this overload cannot clear an
            // existing tooltip.
            if (string.IsNullOrWhiteSpace(toolTip))
            {
                return;
            }
            // The entity property is tried first; only when the entity rejects "ToolTip" is it set
            // directly on the drawn shape.
            bool isSuccess = entity.SetPropertyValue("ToolTip", toolTip);
            if (!isSuccess)
            {
                ShapeFactory.Instance.SetTooltip(entity.EntityID, toolTip);
            }
        }

        /// <summary>
        ///  Set the gradient foreground color
        /// </summary>
        public void SetForeColor(Entity entityObject, string color)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            shapeEntity.FrameworkEntity.SetPropertyValue("BodyTextColor", color);
        }

        /// <summary>
        ///  Set the gradient foreground color
        /// </summary>
        public void SetForeBrush(Entity entityObject, System.Windows.Media.Brush gradientBrush)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeFactory.Instance.SetForeColor(entityId, gradientBrush);
        }

        /// <summary>
        ///  Set the gradient background color
        /// </summary>
        public void SetBackColor(Entity entityObject, string color)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            shapeEntity.FrameworkEntity.SetPropertyValue("BodyColor", color);
        }

        /// <summary>
        ///  Set the gradient background color
        /// </summary>
        public void SetBackBrush(Entity entityObject, System.Windows.Media.Brush gradientBrush)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            // The brush is applied to the drawn shape first, then stored as XAML so GetBackBrush
            // can rebuild it from the property.
            ShapeFactory.Instance.SetBackColor(entityId, gradientBrush);

            string xamlString = null;
            // If serialization yields null, null is stored as "BackBrush".
            gradientBrush.ToXamlString(out xamlString);
            shapeEntity.FrameworkEntity.SetPropertyValue("BackBrush", xamlString);
        }

        /// <summary>
        /// Sets the property whether to draw/not draw image
        /// </summary>
        public bool SetBackBrushDrawingVisibility(Entity entityObject, bool backBrushDrawing)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            var shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            // The flag is persisted as "True"/"False" text, which GetBackBrushDrawingVisibility
            // parses back.
            shapeEntity.FrameworkEntity.SetPropertyValue("BackBrushDrawingVisible", backBrushDrawing.ToString());
            return ShapeFactory.Instance.SetImageBackBrushDrawingVisibility(entityId, backBrushDrawing);
        }

        /// <summary>
        /// Gets the whether the back brush image is drawn
        /// </summary>
        public bool GetBackBrushDrawingVisibility(Entity entityObject)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            var shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            // A missing or unparsable stored value reads as false.
            bool backBrushDrawingVisibility = false;
            bool.TryParse(shapeEntity.FrameworkEntity.GetPropertyValue("BackBrushDrawingVisible"), out backBrushDrawingVisibility);
            return backBrushDrawingVisibility;
        }

        /// <summary>
        ///  Set the border color
        /// </summary>
        public void SetBorderColor(Entity entityObject, string color)
        {
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityObject.EntityID);
            shapeEntity.FrameworkEntity.SetPropertyValue("BorderColor", color);
        }

        /// <summary>
        /// Set border thickness
        /// </summary>
        public void SetBorderThickness(Entity entityObject, double thickness)
        {
            ShapeFactory.Instance.SetLineThickness(entityObject.EntityID, thickness);
        }

        /// <summary>
        /// Call this method to retrieve fore color of framework entity
        /// </summary>
        public string GetForeColor(Entity entityObject)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            string color = shapeEntity.FrameworkEntity.GetPropertyValue("BodyTextColor");
            return color;
        }

        /// <summary>
        /// Call this method to retrieve back color of framework entity
        /// </summary>
        public string GetBackColor(Entity entityObject)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            string color = shapeEntity.FrameworkEntity.GetPropertyValue("BodyColor");
            return color;
        }

        /// <summary>
        /// Call this method to retrieve back brush of framework entity
        /// </summary>
        public System.Windows.Media.Brush GetBackBrush(Entity entityObject)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            string color = shapeEntity.FrameworkEntity.GetPropertyValue("BackBrush");
            System.Windows.Media.Brush backBrush;
            color.ToBrush(out backBrush);
            return backBrush;
        }

        /// <summary>
        /// Call this method to set shape, position on the canvas
        /// </summary>
        public bool SetShapeCoordinates(Entity entityObject, double x, double y)
        {
            // Bounds start at the origin, so negative coordinates or points beyond the canvas size
            // are rejected with false and nothing is written; the Rect edges count as inside.
            var canvasBounds = new Rect(
                new Point(0, 0),
                this.editorCanvas.Size);

            Point point = new Point(x, y);

            if (!canvasBounds.Contains(point))
            {
                return false;
            }

            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            // Coordinates are formatted with the framework culture, which the editor parses them
            // with, so the values round-trip.
            shapeEntity.FrameworkEntity.SetPropertyValue("Coordinates", Helper.FormStringFromCoordinates(x, y, frameworkEventManager.frameworkCulture));
            return true;
        }

        /// <summary>
        ///  Method used to resize shape
        /// </summary>
        public void SetPartitionSize(Entity entityObject, double width, double height)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            // Only partitions other than freehand drawings are resized; other shapes are ignored
            // without notice.
            if (shapeEntity.GetGraphicalEntityCode() == GraphicalEntityCode.Partition)
            {
                PartitionEntity partitionShape = (PartitionEntity)shapeEntity;
                if (partitionShape.PartitionType != PartitionType.FreeHandDrawing)
                {
                    shapeEntity.FrameworkEntity.SetPropertyValue("Size", Helper.FormStringFromCoordinates(width, height, frameworkEventManager.frameworkCulture));
                }
            }
        }

        /// <summary>
        /// Method used to rotate shape
        /// </summary>
        public void RotateShape(Entity entityObject, double angle)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);

            // A locked shape is left unrotated without any signal to the caller.
            if (ShapeFactory.Instance.IsShapeLocked(shapeEntity.Id))
            {
                return;
            }

            if (shapeEntity.GetGraphicalEntityCode() == GraphicalEntityCode.Partition)
            {
                PartitionEntity partitionShape = (PartitionEntity)shapeEntity;

                if (partitionShape.PartitionType != PartitionType.FreeHandDrawing)
                {
                    // Angle is stored with the current culture's number format, e.g. 45.5 may
                    // become "45,5".
                    shapeEntity.FrameworkEntity.SetPropertyValue("RotatedAngle", angle.ToString());
                }
            }
        }

        /// <summary>
        /// Method used to Lock shape
        /// </summary>
        public void LockShape(Entity entityObject, LockMode lockMode)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            // Only this method tolerates an unknown entity; the other lookups here dereference the
            // result directly.
            if (shapeEntity != null)
            {
                shapeEntity.FrameworkEntity.SetPropertyValue("Lock", lockMode.ToString());
            }
        }

        /// <summary>
        /// Method used to Visible Area shape
        /// </summary>
        public void SetShapeVisibility(Entity entityObject, bool visible)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            shapeEntity.FrameworkEntity.SetPropertyValue("IsOnVisibleRegion", visible.ToString());
        }

        /// <summary>
        /// Call this method to delete framework entity
        /// </summary>
        public void DeleteEntity(Entity entityObject)
        {
            // Assumes the entity has a parent; a root entity throws here.
            Entity rootEntity = entityObject.ParentEntity;
            rootEntity.EntityCollection.Remove(entityObject);
        }
        
        /// <summary>
        /// Clears all decorators from a given shape
        /// </summary>
        public void ClearDecorators(Entity entity)
        {
            ShapeFactory.Instance.ClearDecorators(entity.EntityID);
        }

        /// <summary>
        /// Call this method to show hide desprition area
        /// </summary>
        public void SetAreaVisibility(Entity entity, bool visible)
        {
            ShapeFactory.Instance.SetInfoOnSelectionVisiblity(entity.EntityID, visible);
        }

        /// <summary>
        /// Call this method to show hide shape caption and text 
        /// </summary>
        public void SetCaptionVisibility(Entity entity, bool visible)
        {
            ShapeFactory.Instance.SetCaptionVisiblity(entity.EntityID, visible);
        }

        /// <summary>
        /// Call this method to show hide shape close button
        /// </summary>
        public void EnableCloseFromUI(Entity entity, bool status)
        {
            ShapeFactory.Instance.EnableCloseFromUI(entity.EntityID, status);
        }

        #endregion

       #region Properties

        /// <summary>
        /// Call this method to retrieve shape size
        /// </summary>
        public Size GetPartitionSize(Entity entityObject)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            string strSize = shapeEntity.FrameworkEntity.GetPropertyValue("Size");
            // Parses the stored "Size" text with the framework culture rather than the thread
            // culture.
            return Helper.SizeParse(strSize, frameworkEventManager.frameworkCulture);
        }

        /// <summary>
        /// Call this method to retrieve shape co ordinates
        /// </summary>
        public string GetShapeCoordinates(Entity entityObject)
        {
            string entityId = frameworkEventManager.GetEntityPropertyID(entityObject);
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityId);
            return shapeEntity.FrameworkEntity.GetPropertyValue("Coordinates");
        }

        /// <summary>
        /// Call this method to retrieve border line width
        /// </summary>
        public double GetBorderThickness(Entity entityObject)
        {
            return ShapeFactory.Instance.GetLineThickness(entityObject.EntityID);
        }

        /// <summary>
        /// Call this method to retrieve border color of an entity
        /// </summary>
        public string GetBorderColor(Entity entityObject)
        {
            ShapeEntity shapeEntity = frameworkEventManager.GetShapeEntity(entityObject.EntityID);
            return shapeEntity.FrameworkEntity.GetPropertyValue("BorderColor");
        }

        /// <summary>
        /// Returns bool for getting actual visible property value.
        /// </summary>
        public bool GetDecoratorVisibility(Entity entity)
        {
            return ShapeFactory.Instance.GetDecoratorVisibility(entity.EntityID);
        }

        /// <summary>
        /// Returns bool for getting actual visible property value.
        /// </summary>
        public bool GetCaptionVisibility(Entity entity)
        {
            return ShapeFactory.Instance.GetCaptionVisiblity(entity.EntityID);
        }

        /// <summary>
        /// Returns bool for getting actual visible property value.
        /// </summary>
        public bool GetAreaVisibility(Entity entity)
        {
            return ShapeFactory.Instance.GetInfoOnSelectionVisiblity(entity.EntityID);
        }

        #endregion

    }
}

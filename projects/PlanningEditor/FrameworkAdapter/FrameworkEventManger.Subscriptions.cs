using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using ToolFramework;
using PlanningEditor.DrawLib;
using PlanningEditor.DrawLib.Globals;
using System.Windows.Controls;
using System.IO;
using System.Xml.Linq;

namespace PlanningEditor.FrameworkAdapter
{
    /// <summary>
    /// This FrameworkEventMgr class handles all the editor events of Framework
    /// </summary>	
    public partial class FrameworkEventManger
    {
        #region methods
        #region private
        /// <summary>
        /// This HandleCanvasShapeRotate method handles CanvasShapeRotate event
        /// </summary>
        /// <param name="eventArgs">The ShapeEventArgs variable contains the event data for the trigerred event</param>
        /// <param name="eventSequence">The EventSequence variable contains the details of whether its an End/Start event for the triggered event as well as the sequence number for the triggered event</param>
        private void HandleCanvasShapeRotate(ShapeEventArgs eventArgs, EventSequence eventSequence)
        {
            try
            {
                switch (eventArgs.ShapeArgs.ShapeKind)
                {
                    case ShapeKind.Rectangle:
                    case ShapeKind.Text:
                        RectShapeArgs rectArgs = (RectShapeArgs)eventArgs.ShapeArgs;
                        var shapeEntityCollection = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == rectArgs.ShapeID);
                        // Count() > 0 followed by Single() enumerates twice and throws if two
                        // shapes share the ID. That exception is caught below and only reported.
                        if (shapeEntityCollection.Count() > 0)
                        {
                            var shapeEntity = shapeEntityCollection.Single();
                            // The angle is read before the new one is written, so the undo entry
                            // carries the value to restore. Reading it after SetPropertyValue
                            // would store the new angle as the undo value.
                            string previousAngle = shapeEntity.FrameworkEntity.GetPropertyValue("RotatedAngle");
                            EntityEventArgs frameworkArgs = this.CreateUndoRedoEventArgs(shapeEntity.FrameworkEntity);
                            frameworkArgs.EventName = "RotateShape";
                            frameworkArgs.Tag = previousAngle;
                            // The undo entry is pushed before the change is applied, so a failure
                            // later in this branch still leaves an entry on the undo stack.
                            this.MemoryManager.PushToUndoStack(frameworkArgs, false);

                            string angle = rectArgs.Angle.ToString();

                            double newAngle;
                            // The angle is round-tripped through its string form. If the text does
                            // not parse back as a double, 0 is written instead of the unparsable
                            // text.
                            if (!double.TryParse(angle, out newAngle))
                            {
                                newAngle = 0;
                                angle = newAngle.ToString();
                            }

                            // entityChangedFromEditor and propertyValueChangedTracker stay set
                            // only while RotatedAngle and TextParams are written, so change
                            // handlers can tell this write came from the canvas. Both are reset
                            // before leaving the branch; an exception between set and reset leaves
                            // them set, because the catch below does not reset them.
                            entityChangedFromEditor = true;
                            propertyValueChangedTracker.Add(shapeEntity.Id, "RotatedAngle");
                            shapeEntity.FrameworkEntity.SetPropertyValue("RotatedAngle", angle);

                            // Text shapes also keep their drawing parameters as a serialized byte
                            // array in TextParams, and that copy holds its own RotatedAngle. Both
                            // must be updated, or the text redraws at the old angle.
                            if (eventArgs.ShapeArgs.ShapeKind == ShapeKind.Text)
                            {
                                TextDrawingParams textParams = ShapeFactory.Instance.GetTextDrawingParams(shapeEntity.FrameworkEntity.GetPropertyValue("Id"));

                                // The raw double from the event is used here, not the parsed
                                // string, so in the fallback case TextParams can hold a different
                                // angle than RotatedAngle.
                                textParams.RotatedAngle = rectArgs.Angle;

                                byte[] textParamsSerializedStream = global::PlanningEditor.DrawLib.Globals.Serializers.TextDrawingParamsSerializer.SerializeToByteArray(textParams);
                                shapeEntity.FrameworkEntity.SetPropertyValueAsObject<byte[]>("TextParams", textParamsSerializedStream);
                            }

                            // Clear empties the whole tracker, not just the entry added above for
                            // this shape.
                            propertyValueChangedTracker.Clear();
                            entityChangedFromEditor = false;
                        }
                        break;
                    // Ellipse rotation pushes no undo entry and has no TextParams, unlike the
                    // rectangle and text branch.
                    case ShapeKind.Ellipse:
                        EllipseShapeArgs ellipseArgs = (EllipseShapeArgs)eventArgs.ShapeArgs;
                        var shapeEntityColl = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == ellipseArgs.ShapeID);
                        if (shapeEntityColl.Count() > 0)
                        {
                            var shapeEntity = shapeEntityColl.Single();
                            string angle = ellipseArgs.Angle.ToString();

                            double newAngle;
                            if (!double.TryParse(angle, out newAngle))
                            {
                                newAngle = 0;
                                angle = newAngle.ToString();
                            }

                            entityChangedFromEditor = true;
                            propertyValueChangedTracker.Add(shapeEntity.Id, "RotatedAngle");
                            shapeEntity.FrameworkEntity.SetPropertyValue("RotatedAngle", angle);
                            propertyValueChangedTracker.Clear();
                            entityChangedFromEditor = false;
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                this.ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasShapeRotate", "Err: " + exception.Message,
                                              enmExceptionType.UnknownException, exception.StackTrace);
            }
        }
        /// <summary>
        /// This HandleCanvasDoubleClick method handles CanvasDoubleClick event
        /// </summary>
        /// <param name="eventArgs">The ShapeEventArgs variable contains the event data for the trigerred event</param>
        /// <param name="eventSequence">The EventSequence variable contains the details of whether its an End/Start event for the triggered event as well as the sequence number for the triggered event</param>
        private void HandleCanvasDoubleClick(ShapeEventArgs eventArgs, EventSequence eventSequence)
        {
            try
            {
                switch (eventArgs.ShapeArgs.ShapeKind)
                {
                    case ShapeKind.Rectangle:
                        var shapeEntityCollection = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == eventArgs.ShapeArgs.ShapeID);
                        if (shapeEntityCollection.Count() > 0)
                        {
                            var shapeEntity = shapeEntityCollection.Single();
                            // The flag is set for the whole navigation so handlers triggered
                            // during it treat changes as coming from the editor. It is reset only
                            // on the success path.
                            entityChangedFromEditor = true;

                            int rootTypeCode = this.ProjectManager.GetRootEntityTypecode();
                            string telescopeToolPath = shapeEntity.FrameworkEntity.Name;
                            Entity currentEntity = shapeEntity.FrameworkEntity;

                            bool notRootEntity = true;
                            // This walks up through ParentId links until it reaches an entity of
                            // the root type code, building the path as root\...\parent\shape, with
                            // backslashes between names. For example, root "P", parent "A" and
                            // shape "S" give "P\A\S".
                            while (notRootEntity && currentEntity != null)
                            {
                                if (currentEntity.EntityTypeCode == rootTypeCode)
                                {
                                    notRootEntity = false;
                                }
                                else
                                {
                                    this.ProjectManager.GetEntityByGUID(currentEntity.GetPropertyValue("ParentId"), ref currentEntity);
                                    // If a parent lookup returns null, that level is left out of
                                    // the path. The loop then ends on the
                                    // next pass.
                                    if (currentEntity != null)
                                    {
                                        telescopeToolPath = currentEntity.Name + '\\' + telescopeToolPath;
                                    }
                                }

                            }
                            var frameworkArgs = this.CreateNavigateEventArgs(shapeEntity.FrameworkEntity);
                            frameworkArgs.Parameter = telescopeToolPath;
                            this.ToolInfrastructure.GetIPluginMgr().EventHandler(this, frameworkArgs);
                            // The navigate event goes to the wider tool event manager only when
                            // the plugin manager sets Result to true.
                            if (frameworkArgs.Result == true)
                            {
                                this.ToolInfrastructure.GetIToolEventMgr().RaiseEvent(null, frameworkArgs);
                            }
                            entityChangedFromEditor = false;

                        }
                        break;

                }
            }
            catch (Exception exception)
            {
                this.ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCanvasShapeDoubleClick", "Err: " + exception.Message,
                                              enmExceptionType.UnknownException, exception.StackTrace);
            }
        }
  
        /// <summary>
        /// This InitializeFrameworkEventHandlers method is used to initialize the framework events
        /// </summary>
        private void InitializeFrameworkEventHandlers()
        {
            this.EntityAddedHandler = new TFEvent(EntityAdded_Editor);
            this.EntityRemovedHandler = new TFEvent(EntityRemoved_Editor);
            this.EditorPropertyValueChangedHandler = new TFEvent(EditorEntityPropertyValueChanged);
            this.PropertyValueChangedHandler = new TFEvent(PropertyValueChanged);
            this.PasteCompletedHandler = new TFEvent(Framework_PasteCompleted);
            this.CopyCompletedHandler = new TFEvent(Framework_CopyCompleted);
            this.DeleteBeginHandler = new TFEvent(Framework_DeleteBegin);
        }
        /// <summary>
        /// This InitializeShapeFactoryEvents method is used to initialize the shapefactory events
        /// </summary>
        private void InitializeShapeFactoryEvents()
        {
            this.ShapeActionTriggered = new Action<ShapeEventArgs, ShapeEventMode, EventSequence>(ShapeActionTrigger_Event);
            this.SelectionContextChanged = new EventHandler<SelectionContextChangedEventArgs>(ShapeFactory_SelectionContextChanged);
            this.CanvasPropertyChanged = new EventHandler<CanvasPropertyChangedEventArgs>(Canvas_PropertyChanged);
        }
        #endregion private
        #region public
        /// <summary>
        /// Initializes the required event handlers of the framework events
        /// </summary>
        public void Initialize(bool undoRedoInProgress)
        {
            //if not larger in the begining of the code, whenever the editor is clicked the loading was happening again.
            //after the serialization for Undo Redo has been implemented and integrated this if check has been introduced.
            if (!undoRedoInProgress)
            {
                string currentCanvasContext = ShapeFactory.Instance.GetCanvasContext();
                if (!string.IsNullOrEmpty(currentCanvasContext))
                {
                    //if the entity being editor is same do not reload.
                    if (this.Canvas.CanvasID == currentCanvasContext)
                    {
                        return;
                    }
                }
            }

            // Framework subscriptions come first, then the canvas context is set and canvas
            // handlers are attached. UnInitialize undoes the same set, so anything added here must
            // also be removed there.
            this.SubscribeEntityAdded(this.EditorEntity);
            this.SubscribeEntityRemoved(this.EditorEntity);
            this.SubscribePropertyValueChanged(this.EditorEntity);
            this.SubscribePasteCompleted();
            this.SubscribeCopyCompleted();
            this.SubscribeDeleteBeginEvent();

            ShapeFactory.Instance.SetCanvasContext(Canvas);
            ShapeFactory.Instance.ShapeActionTrigger += this.ShapeActionTriggered;
            ShapeFactory.Instance.SelectionContextChanged += this.SelectionContextChanged;
            this.InitializeShapeAcionsHandlers();
            Canvas.CanvasPropertyChanged += this.CanvasPropertyChanged;
            this.Canvas.AltEnterHandler += this.EntityPropertyDisplayHandler;
            // During undo/redo the canvas objects are not recreated here; the entity-added path
            // rebuilds them, because EntityAdded_Editor accepts events while isUndoRedoInProgress
            // is set.
            if (!undoRedoInProgress)
            {
                this.CreateAddedEditorObjects();
            }
        }
        /// <summary>
        /// This UnInitialize method is used to Un Subscribe the events that were subscribed within the Initialize() method
        /// </summary>
        public void UnInitialize()
        {
            this.UnSubscribeFrameworkEvents();
            // ClearControls runs before the canvas handlers are detached, so events raised while
            // clearing still reach this instance.
            ShapeFactory.Instance.ClearControls();
            ShapeFactory.Instance.ShapeActionTrigger -= this.ShapeActionTriggered;
            ShapeFactory.Instance.SelectionContextChanged -= this.SelectionContextChanged;
            Canvas.CanvasPropertyChanged -= this.CanvasPropertyChanged;
            this.CanvasShapeActionHandlers.Clear();
            this.Canvas.AltEnterHandler -= this.EntityPropertyDisplayHandler;
        }
        //unsubscribing the framework events here
        private void UnSubscribeFrameworkEvents()
        {
            this.UnSubscribeEntityAddedEvent(this.EditorEntity);
            this.UnSubscribeEntityRemovedEvent(this.EditorEntity);
            this.UnSubscribePropertyValueChanged(this.EditorEntity);
            this.UnSubscribePasteCompleted();
            this.UnSubscribeCopyCompleted();
            this.UnSubscribeDeleteBeginEvent();
        }
        /// <summary>
        /// This SubscribeDeleteBeginEvent method will subscribe to the DeleteBegin event
        /// </summary>
        private void SubscribeDeleteBeginEvent()
        {
            this.ToolInfrastructure.GetIToolEventMgr().SubscribeEvent("DeleteBegin", this.DeleteBeginHandler);
        }

        /// <summary>
        /// This UnSubscribeDeleteBeginEvent method will unsubscribe to the DeleteBegin event
        /// </summary>
        private void UnSubscribeDeleteBeginEvent()
        {
            this.ToolInfrastructure.GetIToolEventMgr().UnsubscribeEvent("DeleteBegin", this.DeleteBeginHandler);
        }

        /// <summary>
        /// This SubscribePasteCompleted method will subscribe to the PasteCompleted event
        /// </summary>
        private void SubscribePasteCompleted()
        {
            this.ToolInfrastructure.GetIToolEventMgr().SubscribeEvent("PasteCompleted", this.PasteCompletedHandler);
        }

        /// <summary>
        /// This UnSubscribePasteCompleted method will unsubscribe to the PasteCompleted event
        /// </summary>
        private void UnSubscribePasteCompleted()
        {
            this.ToolInfrastructure.GetIToolEventMgr().UnsubscribeEvent("PasteCompleted", this.PasteCompletedHandler);
        }

        /// <summary>
        ///  This SubscribeCopyCompleted method will subscribe to the CopyCompleted event
        /// </summary>
        private void SubscribeCopyCompleted()
        {
            this.ToolInfrastructure.GetIToolEventMgr().SubscribeEvent("CopyCompleted", this.CopyCompletedHandler);
        }

        /// <summary>
        /// This UnSubscribeCopyCompleted method will unsubscribe to the CopyCompleted event
        /// </summary>
        private void UnSubscribeCopyCompleted()
        {
            this.ToolInfrastructure.GetIToolEventMgr().UnsubscribeEvent("CopyCompleted", this.CopyCompletedHandler);
        }

        /// <summary>
        /// This SubscribeEntityAdded method used to subscribe the EntityAdded Event
        /// </summary>
        /// <param name="entity">The Entity for which the Event OverRided has to be Subscribed</param>
        private void SubscribeEntityAdded(Entity entity)
        {
            var eventList = entity.FrameworkEventCollection.Where(frameworkEvent => frameworkEvent.Name == "EntityAdded");
            // If the entity has no event with this name, nothing is subscribed and no error is
            // raised. Single() throws if the name appears more than once.
            if (eventList.Count() > 0)
            {
                var returnEvent = eventList.Single();
                // Delegate.Combine adds this handler to the entity's existing multicast delegate.
                // Calling Subscribe twice adds it twice, and each Remove takes out only one copy.
                // Subscribe and unsubscribe calls therefore have to pair up.
                returnEvent.TFEvent = (TFEvent)System.Delegate.Combine(returnEvent.TFEvent, this.EntityAddedHandler);
            }
        }

        /// <summary>
        /// This UnSubscribeEntityAddedEvent method used to UnSubscribe the EntityAdded Event
        /// </summary>
        /// <param name="entity">The Entity for which the Event OverRided has to be UnSubscribed</param>
        private void UnSubscribeEntityAddedEvent(Entity entity)
        {
            var eventList = entity.FrameworkEventCollection.Where(frameworkEvent => frameworkEvent.Name == "EntityAdded");
            if (eventList.Count() > 0)
            {
                var returnEvent = eventList.Single();
                returnEvent.TFEvent = (TFEvent)System.Delegate.Remove(returnEvent.TFEvent, this.EntityAddedHandler);
            }
        }

        /// <summary>
        /// This SubscribeEntityRemoved method used to subscribe the EntityRemoved Event
        /// </summary>
        /// <param name="entity">The Entity for which the Event OverRided has to be Subscribed</param>
        private void SubscribeEntityRemoved(Entity entity)
        {
            var eventList = entity.FrameworkEventCollection.Where(frameworkEvent => frameworkEvent.Name == "EntityRemoved");
            if (eventList.Count() > 0)
            {
                var returnEvent = eventList.Single();
                returnEvent.TFEvent = (TFEvent)System.Delegate.Combine(returnEvent.TFEvent, this.EntityRemovedHandler);
            }
        }

        /// <summary>
        ///  This UnSubscribeEntityRemovedEvent method used to UnSubscribe the EntityRemoved Event
        /// </summary>
        /// <param name="entity">The Entity for which the Event OverRided has to be UnSubscribed</param>
        private void UnSubscribeEntityRemovedEvent(Entity entity)
        {
            var eventList = entity.FrameworkEventCollection.Where(frameworkEvent => frameworkEvent.Name == "EntityRemoved");
            if (eventList.Count() > 0)
            {
                var returnEvent = eventList.Single();
                returnEvent.TFEvent = (TFEvent)System.Delegate.Remove(returnEvent.TFEvent, this.EntityRemovedHandler);
            }
        }

        /// <summary>
        /// This SubscribePropertyValueChanged method used to subscribe the PropertyValueChanged Event of the entity passed as the argument
        /// </summary>
        /// <param name="entity">the entity to subscribe to the event</param>
        private void SubscribePropertyValueChanged(Entity entity)
        {
            var eventList = entity.FrameworkEventCollection.Where(frameworkEvent => frameworkEvent.Name == "PropertyValueChanged");
            if (eventList.Count() > 0)
            {
                // The editor entity itself gets the editor handler. Child shape entities of any
                // other type share PropertyValueChangedHandler. The unsubscribe method must choose
                // the same branch to remove the right delegate.
                if (entity.EntityType == this.EditorEntity.EntityType)
                {
                    var returnEvent = eventList.Single();
                    returnEvent.TFEvent = (TFEvent)System.Delegate.Combine(returnEvent.TFEvent, this.EditorPropertyValueChangedHandler);
                }
                else
                {
                    var returnEvent = eventList.Single();
                    returnEvent.TFEvent = (TFEvent)System.Delegate.Combine(returnEvent.TFEvent, this.PropertyValueChangedHandler);
                }
            }
        }

        /// <summary>
        /// This UnSubscribePropertyValueChanged method used to unsubscribe the PropertyValueChanged Event of the entity passed as the argument
        /// </summary>
        /// <param name="entity">the entity to subscribe to the event</param>
        private void UnSubscribePropertyValueChanged(Entity entity)
        {
            var eventList = entity.FrameworkEventCollection.Where(frameworkEvent => frameworkEvent.Name == "PropertyValueChanged");
            if (eventList.Count() > 0)
            {
                // The branch must mirror SubscribePropertyValueChanged. Delegate.Remove on a
                // handler that is not in the list leaves the delegate unchanged.
                if (entity.EntityType == this.EditorEntity.EntityType)
                {
                    var returnEvent = eventList.Single();
                    returnEvent.TFEvent = (TFEvent)System.Delegate.Remove(returnEvent.TFEvent, this.EditorPropertyValueChangedHandler);
                }
                else
                {
                    var returnEvent = eventList.Single();
                    returnEvent.TFEvent = (TFEvent)System.Delegate.Remove(returnEvent.TFEvent, this.PropertyValueChangedHandler);
                }
            }
        }
      
        /// <summary>
        /// This EntityAdded_Editor method handles EntityAdded event for the editor entity
        /// </summary>
        /// <param name="sender">The sender object invoking the event</param>
        /// <param name="e">The EntityEventArgs passed from framework to handle EntityAdded Event</param>
        private void EntityAdded_Editor(object sender, EntityEventArgs e)
        {
            try
            {
                // Entities created by the canvas itself already have shapes, so this skips them
                // while entityChangedFromEditor is set.
                if (entityChangedFromEditor)
                {
                   return;
                }
                Entity graphicalEntity = e.EntityOnEvent;
                Entity parentEntity = e.Parent;

                // GetEventContext may return null. In that case the code becomes -1, which matches
                // none of the codes tested below.
                EntityEventArgs eventArgs = ToolInfrastructure.GetIMemoryMgr().GetEventContext();
                int eventCode = eventArgs == null ? -1 : eventArgs.EventCode;
                // The first path handles entities whose own ParentEntity is the editor, unless the
                // event code is 224 or 186. The second path uses e.Parent and accepts only codes
                // 191 or 208, or undo/redo. An entity under another parent, or with an excluded
                // code and no match in the second test, gets no shape.
                if (eventCode != Constants.MENU_CODE_PASTESPECIAL && eventCode != Constants.MENU_CODE_PASTE
                    && graphicalEntity.ParentEntity == this.EditorEntity)
                {
                    string categoryValue = RuleManager.GetPropertyValue(graphicalEntity.EntityTypeCode, "Category");
                    GraphicalEntityCode graphicalEntityCode;
                    // The Category rule value must name a GraphicalEntityCode member. Anything
                    // else, including empty, means no shape is drawn.
                    bool result = Enum.TryParse<GraphicalEntityCode>(categoryValue, out graphicalEntityCode);
                    if (!result)
                    {
                        //we just need to ignore this event as we have an invalid category value for the graphical entity as a child of the editor entity
                        return;
                    }
                    this.CreateCanvasGraphicalObject(graphicalEntity, graphicalEntityCode);
                    
                }
                else
                {
                    if ((eventCode == Constants.MENU_CODE_REDO || eventCode == Constants.MENU_CODE_UNDO || this.isUndoRedoInProgress)
                        && parentEntity == this.EditorEntity)
                    {
                        string categoryValue = RuleManager.GetPropertyValue(graphicalEntity.EntityTypeCode, "Category");
                        GraphicalEntityCode graphicalEntityCode;
                        bool result = Enum.TryParse<GraphicalEntityCode>(categoryValue, out graphicalEntityCode);
                        if (!result)
                        {
                            //we just need to ignore this event as we have an invalid category value for the graphical entity as a child of the editor entity
                            return;
                        }
                        this.CreateCanvasGraphicalObject(graphicalEntity, graphicalEntityCode);
                    }
                }
            }
            catch (Exception exception)
            {
                this.ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "EnityAdded_Editor", "Err: " + exception.Message,
                                             enmExceptionType.UnknownException, exception.StackTrace);
            }
        }

        /// <summary>
        /// This methods creates the the framework entities appropriate to their category on canvas when the object is created from the file header
        /// </summary>
        /// <param name="graphicalEntity"> graphical entity to be created on the canvas</param>
        /// <param name="graphicalEntityCode"> category value for the entity</param>
        private void CreateCanvasGraphicalObject(Entity graphicalEntity, GraphicalEntityCode graphicalEntityCode)
        {
            try
            {
                string strCoordinates = string.Empty;
                // Connections, undo/redo, and a context point of exactly (0,0) keep the stored
                // Coordinates. Otherwise the shape goes where the context menu was opened, and
                // that point is written back to the entity. A real click at (0,0) is therefore
                // treated the same as no click.
                if (graphicalEntityCode == GraphicalEntityCode.Connection ||
                    (this.Canvas.ContextPoint.X == 0 && this.Canvas.ContextPoint.Y == 0) ||
                    this.isUndoRedoInProgress)
                {
                    strCoordinates = graphicalEntity.GetPropertyValue("Coordinates");
                }
                else
                {
                    strCoordinates = Helper.FormStringfromPoint(Canvas.ContextPoint, this.frameworkCulture);
                    //setting to this property calls the event OverRided PropertyValueChanged which is unsubscribed at this moment
                    graphicalEntity.SetPropertyValue("Coordinates", strCoordinates);
                }

                string strSize = graphicalEntity.GetPropertyValue("Size");

                switch (graphicalEntityCode)
                {
                    case GraphicalEntityCode.Partition:
                        //create a canvas shape according to the PartitionType and add it to the canvas
                        this.CreateCanvasPartitionObject(strCoordinates, strSize, graphicalEntity);
                        break;
                    case GraphicalEntityCode.ImageShape:
                        string uriString = graphicalEntity.GetPropertyValue("EntityImage");
                        if (!string.IsNullOrWhiteSpace(uriString))
                        {
                            BitmapImage bitmapImage = null;
                            Uri uri = new Uri(uriString, UriKind.RelativeOrAbsolute);
                            // The path is first checked relative to the working directory, then
                            // under the application base directory. If neither file exists, no
                            // bitmap is loaded and the size falls back to 16,16. An empty
                            // EntityImage keeps the stored Size.
                            if (!File.Exists(uriString))
                            {
                                uri = new Uri(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, uriString), UriKind.Absolute);
                                if (File.Exists(uri.LocalPath))
                                {
                                    bitmapImage = new BitmapImage(uri);
                                    // The size is taken from the bitmap's Width and Height in
                                    // device-independent units, so for example "32,32". These
                                    // numbers format with
                                    // frameworkCulture.
                                    strSize = bitmapImage.Width.ToString(this.frameworkCulture) + "," + bitmapImage.Height.ToString(this.frameworkCulture);
                                }
                                else
                                {
                                    strSize = "16,16";
                                }
                            }
                            else
                            {
                                bitmapImage = new BitmapImage(new Uri(System.IO.Path.GetFullPath(uriString), UriKind.Absolute));
                                strSize = bitmapImage.Width.ToString(this.frameworkCulture) + "," + bitmapImage.Height.ToString(this.frameworkCulture);
                            }
                        }
                        this.CreateCanvasImageShapeObject(strCoordinates, strSize, graphicalEntity);
                        break;
                    case GraphicalEntityCode.Connection:
                        this.CreateCanvasConnectionObject(strCoordinates, strSize, graphicalEntity);
                        break;
                }
            }
            catch (Exception exception)
            {
                this.ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "CreateCanvasGraphicalObject", "Err: " + exception.Message,
                                              enmExceptionType.UnknownException, exception.StackTrace);
            }
        }

        /// <summary>
        /// This methods creates the the framework entities appropriate to their Partitionrule value on canvas when the object is created from the file header
        /// </summary>
        /// <param name="strCoordinates">String value containing the X,Y axis of the canvas control</param>
        /// <param name="strSize">String value containing the height and the width of the canvas shape control</param>
        /// <param name="graphicalEntity"> graphical entity to be created on the canvas</param>
        private void CreateCanvasPartitionObject(string strCoordinates, string strSize, Entity graphicalEntity)
        {
            try
            {
                string strGUID = graphicalEntity.GetPropertyValue("Id");
                // Every partition is keyed by its Id. An empty Id throws, and the catch below
                // reports it, so no shape is created.
                if (string.IsNullOrEmpty(strGUID))
                {
                    throw new Exception("Invalid GUID");
                }

                //getting category value to decide what type of canvas object (Rect/Text/Ellipse/Freehand drawing) has to be displayed
                string categoryValue = graphicalEntity.GetPropertyValue("ShapeCategory");
                PartitionType partitionType;
                bool result = Enum.TryParse<PartitionType>(categoryValue, out partitionType);
                // An unknown or empty ShapeCategory falls back to a rectangle partition.
                if (!result)
                {
                    partitionType = PartitionType.Rectangle;
                }

                string attrType = RuleManager.GetAttributeValue(graphicalEntity.EntityTypeCode, "EntityImage", ToolFramework.Constants.ATTR_DATATYPE);
                bool isPrimaryImage = false;
                enmDataTypes dataType;
                // The image counts as primary only when the EntityImage attribute's data type
                // parses to customReference. An unparsable type means false.
                if (Enum.TryParse<enmDataTypes>(attrType, out dataType))
                {
                    isPrimaryImage = (dataType == enmDataTypes.customReference);
                }

                switch(partitionType)
                {
                    case PartitionType.Rectangle:
                        // The shape is drawn before its PartitionEntity is registered and
                        // subscribed. Rotate and double-click handlers find shapes only through
                        // ShapeEntityCollection, so a shape is inert until it is added here.
                        this.CreateRectanglePartition(strGUID, strCoordinates, strSize, graphicalEntity, isPrimaryImage);
                        PartitionEntity rectanglePartion = new PartitionEntity(strGUID) { FrameworkEntity = graphicalEntity, PartitionType = PartitionType.Rectangle };
                        ShapeEntityCollection.Add(rectanglePartion);
                        // The change subscription is added after creation, so writes made while
                        // building the shape do not loop back through the change handler.
                        SubscribePropertyValueChanged(rectanglePartion.FrameworkEntity);
                        break;
                    case PartitionType.Ellipse:
                        this.CreateEllipsePartition(strGUID, strCoordinates, strSize, graphicalEntity, isPrimaryImage);
                        PartitionEntity ellipsePartion = new PartitionEntity(strGUID) { FrameworkEntity = graphicalEntity, PartitionType = PartitionType.Ellipse };
                        ShapeEntityCollection.Add(ellipsePartion);
                        SubscribePropertyValueChanged(ellipsePartion.FrameworkEntity);
                        break;
                    case PartitionType.Text:
                        this.CreateTextPartition(strGUID, strCoordinates, strSize, graphicalEntity, isPrimaryImage);
                        PartitionEntity textPartion = new PartitionEntity(strGUID) { FrameworkEntity = graphicalEntity, PartitionType = PartitionType.Text };
                        ShapeEntityCollection.Add(textPartion);
                        SubscribePropertyValueChanged(textPartion.FrameworkEntity);
                        break;
                    case PartitionType.FreeHandDrawing:
                        this.CreatePolygonPartition(strGUID, strCoordinates, strSize, graphicalEntity, isPrimaryImage);
                        PartitionEntity polygonPartion = new PartitionEntity(strGUID) { FrameworkEntity = graphicalEntity, PartitionType = PartitionType.FreeHandDrawing };
                        ShapeEntityCollection.Add(polygonPartion);
                        SubscribePropertyValueChanged(polygonPartion.FrameworkEntity);
                        break;
                }
            }
            catch (Exception exception)
            {
                this.ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "CreateCanvasPartitionObject", "Err: " + exception.Message,
                                              enmExceptionType.UnknownException, exception.StackTrace);
            }
        }

        #endregion public
        #endregion methods
    }
}

using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using ToolFramework;
using PlanningEditor.DrawLib.Globals;
using System.Diagnostics;
using Serializers = PlanningEditor.DrawLib.Globals.Serializers;

namespace PlanningEditor.FrameworkAdapter
{
    /// <summary>
    /// This class handles all achanging and updating details of the framework
    /// </summary>
    /// 
    public partial class FrameworkEventManger
    {
        /// <summary>
        /// Entities the removed editor.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ToolFramework.EntityEventArgs"/> instance containing the event data.</param>
        private void EntityRemoved_Editor(object sender, EntityEventArgs e)
        {
            try
            {
                //Called when the framework calls adapter to remove shape
                //Return as this method is called to execute someother code while framework removes entity
                if (entityChangedFromEditor && propertyValueChangedTracker.ContainsKey(e.EntityOnEvent.EntityID))
                {
                    // Skipping is limited to entities in the editor-change tracker, so removals
                    // the editor itself started are not replayed back onto the canvas.
                    return;
                }
                //Framework supports multiselection, hence despite one shape is being removed the framework gives a list of entities
                //with which the item was connected for removal
                Entity entityToRemove = e.EntityOnEvent;
                //Get the entity as a type for ImageShapeEntity/PartitionEntity and ConnectionEntity using Category
                string entityCategory = RuleManager.GetPropertyValue(entityToRemove.EntityTypeCode, "Category");
                // The category comes from the rule definition of the entity type, not from the
                // entity instance, so a type with no category or an unknown one is ignored.
                GraphicalEntityCode Category;
                //Find the Graphical Entity Code from the Category
                bool isCatagoryValid = Enum.TryParse<GraphicalEntityCode>(entityCategory, out Category);
                if (!isCatagoryValid)
                {
                    // An unknown category leaves the canvas untouched and keeps the property
                    // subscription.
                    return;
                }
                if (Category == GraphicalEntityCode.ImageShape)
                {
                    string EntityId = entityToRemove.GetPropertyValue("Id");
                    //If an Image Shape is deleted, then connections that are attached to it must be deleted explicitly in CPEdit
                    IEnumerable<ConnectionEntity> MatchedConnectionEntity = GetMatchingConnectionsForShapeEntity(EntityId);
                    //If any connection is attached to Image Shape, remove the connectioning
                    if ((MatchedConnectionEntity != null) && (MatchedConnectionEntity.Count() > 0))
                    {
                        IList<ConnectionEntity> lstConnectionEntity = new List<ConnectionEntity>();
                        // The matches are copied to a list first, because removing from the editor
                        // collection while the lazy query still reads it could change the sequence
                        // being enumerated.
                        lstConnectionEntity = MatchedConnectionEntity.ToList<ConnectionEntity>();
                        //This has been changed to for each as the connection collection will have the count
                        foreach (ConnectionEntity shapeEntity in lstConnectionEntity)
                            EditorEntity.EntityCollection.Remove(shapeEntity.FrameworkEntity);
                    }

                }
                //Delete the Shape from the Planning Editor
                DeleteCanvasGraphicalObject(entityToRemove);
                // Unsubscribing comes after the canvas delete, so a failure in the delete is
                // logged inside that call and the subscription is still dropped.
                UnSubscribePropertyValueChanged(entityToRemove);
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "EntityRemoved_Editor", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }

        }

        /// <summary>
        /// Deletes the canvas graphical object.
        /// </summary>
        /// <param name="graphicalEntity">The graphical entity.</param>
        /// <exception cref="System.Exception">Invalid GUID</exception>
        private void DeleteCanvasGraphicalObject(Entity graphicalEntity)
        {
            try
            {
                string shapeID = graphicalEntity.GetPropertyValue("Id");
                if (string.IsNullOrEmpty(shapeID))
                {
                    // A missing id is thrown only to reach the catch below, which logs it. Nothing
                    // is removed in that case.
                    throw new Exception("Invalid GUID");
                }
                // The drawn shape is deleted before the matching ShapeEntity is dropped. If no
                // ShapeEntity matches, only the drawing is removed.
                ShapeFactory.Instance.DeleteShape(shapeID);
                // Find the shape to delete.
                var shapesToRemove = ShapeEntityCollection.Where(shapeEntity => shapeEntity.Id == shapeID);
                if (shapesToRemove.Count() > 0)
                {
                    // Only the first match is removed. The list is expected to hold each id at
                    // most once.
                    ShapeEntityCollection.Remove(shapesToRemove.First());
                }
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "DeleteCanvasGraphicalObject", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
        }

        /// <summary>
        /// PropertyValueChanged occurs when the framework is modified the any property of the connections or Shapes
        /// </summary>
        /// <param name="sender">Object which calls this method</param>
        /// <param name="e">Event arguments EntityOnEvent is used to get the entity which invokes this method and Property is used to get the property and its value</param>
        private void PropertyValueChanged(object sender, EntityEventArgs e)
        {
            Property Property;
            try
            {
                if (e.EntityOnEvent == null || e.PropertyOnEvent == null) return;
                //Return as this method is called to execute someother code while framework modify publishactivity etc
                if (entityChangedFromEditor && propertyValueChangedTracker.ContainsKey(e.EntityOnEvent.EntityID) && (propertyValueChangedTracker[e.EntityOnEvent.EntityID] == e.PropertyOnEvent.Name))
                {
                    return;
                }
                Property = e.PropertyOnEvent;
                //First get the guid for the entity being modified
                string entityId = e.EntityOnEvent.GetPropertyValue("Id");
                if (string.IsNullOrEmpty(entityId))
                {
                    throw new InvalidOperationException("Invalid GUID from framework entity");
                }
                //Find the corresponding shape for the entity, in the shape list created at the beginning
                var shapeEntityMatchList = ShapeEntityCollection.Where(shapeEntityItem => shapeEntityItem.Id == entityId);
                //if no shape entity matches return
                if (shapeEntityMatchList.Count() <= 0) return;
                //There will be only one shapeEntity
                ShapeEntity shapeEntity = shapeEntityMatchList.Single();
                // Common properties are applied first for every category, and then the category
                // handler gets the same property. A name shared by both is handled twice.
                HandleCommonPropertiesValueChanged(shapeEntity, Property, entityId);
                GraphicalEntityCode Category = shapeEntity.GetGraphicalEntityCode();
                switch (Category)
                {
                    case GraphicalEntityCode.Partition:
                        HandlePartitionEntityPropertyChanged((PartitionEntity)shapeEntity, Property, entityId);
                        break;
                    case GraphicalEntityCode.ImageShape:
                        HandleImageShapeEntityPropertyChanged((ImageShapeEntity)shapeEntity, Property, entityId);
                        break;
                    case GraphicalEntityCode.Connection:
                        HandleConnectionEntityPropertyChanged((ConnectionEntity)shapeEntity, Property, entityId);
                        break;

                }
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "PropertyValueChanged", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the common properties value changed.
        /// </summary>
        /// <param name="shapeEntity">The shape entity.</param>
        /// <param name="property">The property.</param>
        /// <param name="entityID">The entity identifier.</param>
        private void HandleCommonPropertiesValueChanged(ShapeEntity shapeEntity, Property property, string entityID)
        {
            try
            {
                if (string.IsNullOrEmpty(property.Name) || shapeEntity == null) return;
                bool isOnVisibleRegion;
                PlanningEditor.DrawLib.Globals.LockMode LockValue;
                bool isGroupShapeFlag;
                switch (property.Name)
                {
                    case "IsOnVisibleRegion":
                        // A value that is not a boolean leaves the visibility unchanged.
                        if (bool.TryParse(property.Value, out isOnVisibleRegion))
                            ShapeFactory.Instance.SetShapeVisiblity(entityID, isOnVisibleRegion);
                        break;
                    case "Lock":
                        // An empty or unrecognised lock string gives LockMode.None, which clears
                        // every lock.
                        LockValue = GetLockModeFromString(property.Value);
                        ShapeFactory.Instance.LockShape(entityID, LockValue);
                        break;
                    case "ToolTip":
                        ShapeFactory.Instance.SetTooltip(entityID, property.Value);
                        break;
                    case "GroupId":
                        isGroupShapeFlag = true;
                        // A blank group id means the shape is taken out of its group. Any other
                        // value groups it under that id.
                        if (string.IsNullOrWhiteSpace(property.Value))
                        {
                            isGroupShapeFlag = false;
                        }
                        ShapeFactory.Instance.SetGroupingInfo(entityID, isGroupShapeFlag, property.Value);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleCommonPropertiesValueChanged", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
        }

        /// <summary>
        /// PropertyValueChanged occurs when the framework is modified the any property of the planning editor
        /// </summary>
        /// <param name="sender">Object which calls this method</param>
        /// <param name="e">Event arguments EntityOnEvent is used to get the entity which invokes this method and Property is used to get the property and its value</param>
        private void EditorEntityPropertyValueChanged(object sender, EntityEventArgs e)
        {
            //Indicates the change triggered from editor
            if (entityChangedFromEditor)
            {
                return;
            }

            try
            {
                if (e.EntityOnEvent == null || e.PropertyOnEvent == null) return;

                Property Property = e.PropertyOnEvent;
                //Get the Guid of the entity
                string entityId = e.EntityOnEvent.GetPropertyValue(Constants.Id);
                if (string.IsNullOrEmpty(entityId))
                {
                    throw new InvalidOperationException("Invalid GUID from framework entity");
                }


                switch (e.PropertyOnEvent.Name)
                {
                    case Constants.DEFAULT_SCALE_PROP:
                        SetCanvasRulerSettings(Property.Value);
                        break;
                    case Constants.DEFAULT_COLOR_PROP:
                        SetCanvasBackColor(Property.Value);
                        break;
                    case Constants.DEFAULT_OBSTRUCTION_COLOR_PROP:
                        // The obstruction colour also sets the canvas background, the same as the
                        // default colour.
                        SetCanvasBackColor(Property.Value);
                        break;
                    case Constants.LAYOUT_PROP:
                        // The layout is read back from the editor entity rather than from the
                        // event value, and parsed with the current thread culture. Partition sizes
                        // use frameworkCulture instead.
                        string editorLayout = EditorEntity.GetPropertyValue(Constants.LAYOUT_PROP);
                        Size layout = Helper.CultureInvariantSizeParse(editorLayout, Thread.CurrentThread.CurrentCulture);
                        Canvas.Size = layout;
                        break;
                    case Constants.EDITOR_IMAGE:
                        SetCanvasImage(Property.Value);
                        break;
                    case Constants.EPE_PROPERTY:
                        // The property value is not used. The pole direction settings are reloaded
                        // in full.
                        LoadPoleDirectionSettings();
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo(this.GetType().Name + ".cs", MethodBase.GetCurrentMethod().ReflectedType.Name, "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
        }


        /// <summary>
        /// Handles the partition entity property changed.
        /// </summary>
        /// <param name="partitionEntity">The partition entity.</param>
        /// <param name="property">The property.</param>
        /// <param name="partitionEntityID">The partition entity identifier.</param>
        private void HandlePartitionEntityPropertyChanged(PartitionEntity partitionEntity, Property property, string partitionEntityID)
        {
            if (property.Name == null || partitionEntity == null) return;
            try
            {
                switch (property.Name)
                {
                    case Constants.COORDINATES:
                        if (partitionEntity.PartitionType != PartitionType.FreeHandDrawing)
                        {
                            Point coordinates = Helper.PointParse(property.Value, frameworkCulture);
                            ShapeFactory.Instance.UpdateShapeCoordinates(partitionEntityID, coordinates);
                        }
                        else
                        {
                            // Freehand points are parsed, but nothing is applied to the canvas for
                            // them.
                            IList<Point> points = Helper.GetPointsFromString(property.Value);
                        }
                        break;
                    case Constants.NAME:
                        ShapeFactory.Instance.UpdateShapeCaptionText(partitionEntity.Id, property.Value);
                        break;
                    case Constants.SIZE:
                        if (partitionEntity.PartitionType != PartitionType.FreeHandDrawing)
                        {
                            // Size changes are ignored for freehand partitions.
                            Size shapeSize = Helper.CultureInvariantSizeParse(property.Value, frameworkCulture);
                            ShapeFactory.Instance.UpdateShapeSize(partitionEntityID, shapeSize);
                        }
                        break;
                    case Constants.ROTATED_ANGLE:
                        //If the partition is in freehand then return as freehand shape does not support rotation
                        if (partitionEntity.PartitionType != PartitionType.FreeHandDrawing)
                        {
                            double Angle;
                            // A value that is not a number rotates the shape to 0 degrees.
                            if (!double.TryParse(property.Value, out Angle)) Angle = 0;
                            ShapeFactory.Instance.RotateShape(partitionEntityID, Angle);
                        }
                        break;
                    case Constants.BODY_COLOR:
                        //Set the color information of the partition if the value within it changes
                        Color shapeColor = (Color)ColorConverter.ConvertFromString(property.Value);
                        ShapeFactory.Instance.SetBackColor(partitionEntityID, shapeColor);
                        ShapeFactory.Instance.SetBorderColor(partitionEntityID, shapeColor);
                        break;
                    case Constants.BORDER_COLOR:
                        //Set the Border information of the partition if the value within it changes
                        Color borderColor = (Color)ColorConverter.ConvertFromString(property.Value);
                        ShapeFactory.Instance.SetBorderColor(partitionEntityID, borderColor);
                        break;
                    case Constants.BODY_TEXT_COLOR:
                        Color bodyTextColor = (Color)ColorConverter.ConvertFromString(property.Value);
                        ShapeFactory.Instance.SetForeColor(partitionEntityID, bodyTextColor);
                        break;
                    case Constants.IMAGE_32:
                        ShapeFactory.Instance.UpdateShapeImage(partitionEntityID, property.Value);
                        break;
                    case Constants.TEXT:
                        ShapeFactory.Instance.UpdateTextShape(partitionEntityID, property.Value);
                        break;
                    case Constants.TEXTPARAMS:
                        // The serialized parameters come from ObjectValue as a byte array, not
                        // from the string Value. A null result leaves the text unchanged.
                        var textDrawingParams = Serializers.TextDrawingParamsSerializer.Deserialize((byte[])property.ObjectValue);
                        if (textDrawingParams != null)
                        {
                            ShapeFactory.Instance.UpdateTextShape(partitionEntityID, textDrawingParams);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo(this.GetType().Name + ".cs", MethodBase.GetCurrentMethod().ReflectedType.Name, "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
        }

        /// <summary>
        /// Gets the lock mode from its string form
        /// </summary>
        /// <param name="LockModeObject">The lock options separated by '|'</param>
        /// <returns>returns the combined lock mode</returns>
        private PlanningEditor.DrawLib.Globals.LockMode GetLockModeFromString(string LockModeObject)
        {
            PlanningEditor.DrawLib.Globals.LockMode _LockMode = global::PlanningEditor.DrawLib.Globals.LockMode.None;
            try
            {
                if (!string.IsNullOrEmpty(LockModeObject))
                {
                    // Options are split on '|' and combined with OR, for example
                    // "LockMove|LockRotate" gives Move | Rotate. Matching is exact and
                    // case-sensitive, and unknown parts are skipped.
                    string[] lockModeOptions = LockModeObject.Split('|');
                    foreach (string reqLockMode in lockModeOptions)
                    {
                        switch (reqLockMode)
                        {
                            case "LockAll":
                                _LockMode |= global::PlanningEditor.DrawLib.Globals.LockMode.LockAll;
                                break;
                            case "LockMove":
                                _LockMode |= global::PlanningEditor.DrawLib.Globals.LockMode.Move;
                                break;
                            case "LockResize":
                                _LockMode |= global::PlanningEditor.DrawLib.Globals.LockMode.Resize;
                                break;
                            case "LockRotate":
                                _LockMode |= global::PlanningEditor.DrawLib.Globals.LockMode.Rotate;
                                break;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "GetLockModeFromString", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
            return _LockMode;
        }

        /// <summary>
        /// Handles the image shape entity property changed.
        /// </summary>
        /// <param name="imageEntity">The image entity.</param>
        /// <param name="property">The property.</param>
        /// <param name="imageEntityID">The image entity identifier.</param>
        private void HandleImageShapeEntityPropertyChanged(ImageShapeEntity imageEntity, Property property, string imageEntityID)
        {
            try
            {
                if (property.Name == null || imageEntity == null) return;
                switch (property.Name)
                {
                    case "BodyTextColor":
                        Color bodyTextColor = (Color)ColorConverter.ConvertFromString(property.Value);
                        ShapeFactory.Instance.SetForeColor(imageEntityID, bodyTextColor);
                        break;
                    case "Coordinates":
                        Point coordinates = Helper.PointParse(property.Value, frameworkCulture);
                        ShapeFactory.Instance.UpdateShapeCoordinates(imageEntityID, coordinates);
                        break;
                    case "Name":
                        ShapeFactory.Instance.UpdateShapeName(imageEntityID, property.Value);
                        break;
                    case "EntityImage":
                        ShapeFactory.Instance.UpdateImage(imageEntityID, property.Value);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleImageShapeEntity", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the connection entity property changed.
        /// </summary>
        /// <param name="connectionEntity">The connection entity.</param>
        /// <param name="property">The property.</param>
        /// <param name="connectionEntityID">The connection entity identifier.</param>
        private void HandleConnectionEntityPropertyChanged(ConnectionEntity connectionEntity, Property property, string connectionEntityID)
        {
            try
            {
                if (property.Name == null || connectionEntityID == null) return;
                switch (property.Name)
                {
                    case "Coordinates":
                        IList<Point> coordinates;
                        IList<byte> points;
                        // The point bytes that are parsed are not used. Only the coordinate list
                        // is passed to the connection.
                        Helper.FormConnectionPointsFromString(property.Value, out coordinates, out points, frameworkCulture);
                        ShapeFactory.Instance.SetConnectionObject(connectionEntityID, property.Name, coordinates);
                        break;
                    case "Size":
                    case "BodyColor":
                    case "BodyTextColor":
                    case "Source":
                    case "Destination":
                        // These values are passed through as raw strings, and the shape factory is
                        // left to interpret them by property name.
                        ShapeFactory.Instance.SetConnectionObject(connectionEntityID, property.Name, property.Value);
                        break;
                    case "Name":
                        ShapeFactory.Instance.UpdateShapeCaptionText(connectionEntity.Id, property.Value);
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "HandleConnectionEntityPropertyChanged", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
        }

        /// <summary>
        /// Navigate from the editor
        /// </summary>
        /// <param name="entityToBeBavigated">The entity to be bavigated.</param>
        /// <returns>Navigate event argument</returns>
        private EntityEventArgs CreateNavigateEventArgs(Entity entityToBeBavigated)
        {
            EntityEventArgs eventArgs = new EntityEventArgs();
            try
            {
                eventArgs.EntityOnEvent = entityToBeBavigated;
                // 182 is the framework event code sent with the "Navigate" event name.
                eventArgs.EventCode = 182;
                eventArgs.EventName = "Navigate";
                eventArgs.SourceViewName = ActiveView;
                eventArgs.Result = true;
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "CreateNavigateEventArgs", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
            return eventArgs;
        }

        /// <summary>
        /// Determines whether framework data type is specified for editor image.
        /// </summary>
        /// <returns><c>true</c> if framework data type is specified]; otherwise, <c>false</c>.</returns>
        private bool IsImageDataTypeDefinedForEditor()
        {
            bool imagedatatypedefined = false;
            //Get the data type defined in rule editor for editor image
            string imagedatatype = RuleManager.GetAttributeValue(EditorEntity.EntityTypeCode, "EntityImage", Constants.ATTR_DATATYPE);
            if (!string.IsNullOrEmpty(imagedatatype))
            {
                //Get the enum id for the retreived data type
                enmDataTypes datatypeid = (enmDataTypes)Enum.Parse(typeof(enmDataTypes), imagedatatype);
                if (datatypeid == enmDataTypes.ImageType)
                {
                    imagedatatypedefined = true;
                }
            }
            return imagedatatypedefined;
        }

        /// <summary>
        /// Saves the back ground in the framework.
        /// </summary>
        /// <param name="fileSource">The file source.</param>
        private void SaveBackGroundInFramework(string fileSource)
        {
            //Check if the storage path is valid
            if (!IsValidFilePath(fileSource)) return;

            // The image bytes are stored only when the rules declare EntityImage as an image type.
            // Otherwise only the path is stored.
            if (IsImageDataTypeDefinedForEditor())
            {
                SaveImageInFrameworkAsObject(fileSource, true);
            }
            else
            {
                SaveFilePathInFramework(fileSource);
            }
        }

        /// <summary>
        /// Saves the image in framework.
        /// </summary>
        /// <param name="fileSource">The file source.</param>
        private void SaveImageInFrameworkAsObject(string fileSource, bool canAddImageBit)
        {
            try
            {
                //Create an image
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not kept open after
                // loading.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.UriSource = new Uri(fileSource);
                bitmapImage.EndInit();
                // This is must to load image from different thread(this will allow image to be shared across the threads)
                bitmapImage.Freeze();
                //Get the bytes from the image
                byte[] imageBytes = GetBytesFromImage(bitmapImage.Clone());
                // Save it in the framework
                EditorEntity.SetPropertyValueAsObject<byte[]>("EntityImage", imageBytes);
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "SaveImageInFramework", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
        }

        /// <summary>
        /// Saves the file path in framework.
        /// </summary>
        /// <param name="bgFilePath">The background file path.</param>
        private void SaveFilePathInFramework(string bgFilePath)
        {
            //Check if the storage path is valid
            if (!IsValidFilePath(bgFilePath)) return;

            //Save it in the framework
            EditorEntity.SetPropertyValue("EntityImage", bgFilePath);
        }
        /// <summary>
        /// Creates the JPEG image using the bitmap image.
        /// </summary>
        /// <param name="src">The SRC.</param>
        /// <returns>The stream in JPEG format</returns>
        private byte[] GetBytesFromImage(BitmapImage src)
        {
            // We need to save the image in JPEG format
            using (MemoryStream stream = new MemoryStream())
            {
                JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(src));
                encoder.Save(stream);
                stream.Flush();
                // ToArray returns the whole buffer whatever the stream position is, so the stream
                // does not need rewinding before this.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Creates the bitmap image from the stream.
        /// </summary>
        /// <param name="img">The stream in string</param>
        /// <returns>The bitmap image from the stream</returns>
        private BitmapImage GetImageFromString(string img)
        {
            byte[] imagebytes = Convert.FromBase64String(img);
            using (MemoryStream stream = new MemoryStream(imagebytes))
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                // OnLoad reads the whole stream during EndInit, before the stream is disposed here.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                return image;
            }
        }

        /// <summary>
        /// To process the DXF image by converting it to bitmap image and then save it in the framework
        /// Note this UI thead portion of the code must be executed as a different dispatcher thead can't  refer to the image in
        /// the current thread
        /// </summary>
        /// <param name="imageSourcePath">The image converted image from DXF</param>
        private void CreateBitmapImageAndSaveInFramework(string imageSourcePath)
        {

            if (!File.Exists(imageSourcePath)) return;
            // A missing converted image file means no image is saved. The caller still writes the
            // layout size and the DXF path.
            SaveImageInFrameworkAsObject(imageSourcePath, false);
        }

        /// <summary>
        /// Saves the dxf image in the framework as an object of the type image.
        /// </summary>
        /// <param name="dxfFilePath">The DXF file path.</param>
        private void SaveDXFFileInFramework(string dxfFilePath, string convertedDxfImagePath, PlanningEditor.DrawLib.Globals.BackGroundDrawingArgs.BackGroundType drawingType)
        {
            try
            {
                if (!string.IsNullOrEmpty(dxfFilePath))
                {
                    string imagedatatype = RuleManager.GetAttributeValue(EditorEntity.EntityTypeCode, "EntityImage", Constants.ATTR_DATATYPE);
                    //We can store the image in the framework as an object
                    if ((!string.IsNullOrEmpty(imagedatatype)) && (enmDataTypes)Enum.Parse(typeof(enmDataTypes), imagedatatype) == enmDataTypes.ImageType)
                    {
                        CreateBitmapImageAndSaveInFramework(convertedDxfImagePath);
                        // The size is written as "width,height" using the current culture, for
                        // example "800,600".
                        EditorEntity.SetPropertyValue("LayoutSize", (Canvas.Width).ToString() + "," + (Canvas.Height).ToString());
                        EditorEntity.SetPropertyValue("DXFFilePath", dxfFilePath);
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "SaveDXFFileInFramework", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
        }

        /// <summary>
        /// Saves the empty background.
        /// </summary>
        private void SaveEmptyBackground()
        {
            // The "NIL" bytes are stored as a marker for no background, in place of image data.
            byte[] noBg = Encoding.UTF8.GetBytes("NIL");
            //Save it in the framework
            EditorEntity.SetPropertyValueAsObject<byte[]>("EntityImage", noBg);
        }

        /// <summary>
        /// Convert the file stream type content to Base64 string.
        /// </summary>
        /// <param name="fs">Input file stream content.</param>
        /// <returns>Base64 string from input file stream.</returns>
        public string FileStreamToBase64(FileStream fs)
        {
            //Convert the file stream to byte array.
            byte[] fileBytes = new byte[fs.Length];
            // A single Read call is trusted to fill the whole buffer. This method also closes the
            // stream it was given.
            fs.Read(fileBytes, 0, (int)fs.Length);
            fs.Close();
            //Convert the byte array to base64 string
            return Convert.ToBase64String(fileBytes, 0, fileBytes.Length);
        }
        /// <summary>
        /// Convert the base64 string to file stream and stores the converted file stream based on input file path.
        /// </summary>
        /// <param name="base64String">Input Base64 string.</param>
        /// <param name="filePath">File path of converted file.</param>
        public void Base64ToFileStream(string base64String, string filePath)
        {
            //Convert the base64 string to byte array.
            byte[] byt = Convert.FromBase64String(base64String);
            //Write the byte array to file stream.
            FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
            fs.Write(byt, 0, byt.Length);
            fs.Close();
        }
        /// <summary>
        /// Updates the current context.
        /// </summary>
        /// <param name="child">The child.</param>
        /// <param name="selectedEntities">The selected entities.</param>
        internal void UpdateCurrentContext(bool child, List<ShapeEntity> selectedEntities)
        {
            //Create the arguments to be passed to the framework context
            currentContextEventArgs = new EntityEventArgs();
            try
            {

                // Multiple-selection context is built only when child is true and the list is not
                // empty. In every other case the editor itself becomes the context.
                if (selectedEntities != null && selectedEntities.Count() > 0 && child != false)
                {
                    currentContextEventArgs.MultipleSelection = true;
                    EntityCollection entityCollection = new EntityCollection();
                    selectedEntities.ToList().ForEach(shapeEntity =>
                    {
                        entityCollection.Add(shapeEntity.FrameworkEntity);
                    });
                    if (selectedEntities.Count > 0)
                    {
                        // The first selected shape goes in Tag, to give the context a primary
                        // entity.
                        currentContextEventArgs.Tag = selectedEntities[0].FrameworkEntity;
                    }

                    currentContextEventArgs.EntitiesOnEvent = entityCollection;
                    currentContextEventArgs.Parent = EditorEntity;
                    currentContextEventArgs.ParentId = EditorEntity.GetPropertyValue("ParentId");
                }
                else
                {
                    currentContextEventArgs.MultipleSelection = false;
                    currentContextEventArgs.EntityOnEvent = EditorEntity;
                    currentContextEventArgs.Parent = EditorEntity.ParentEntity;
                    currentContextEventArgs.ParentId = EditorEntity.GetPropertyValue("ParentId");
                }

                // The active project is fetched twice. A null project throws here, and the catch
                // logs it.
                currentContextEventArgs.Root = ProjectManager.GetActiveProject();
                currentContextEventArgs.RootId = ProjectManager.GetActiveProject().GetPropertyValue("Id");
                currentContextEventArgs.SourceWindowType = enmWindowType.EntityTreeView;
                currentContextEventArgs.SourceViewName = ActiveView;
                currentContextEventArgs.SourceWindowName = EditorWindowName;
                currentContextEventArgs.MenuItems = tempList;
                ToolInfrastructure.SetContext(this, currentContextEventArgs);
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "UpdateCurrentContext", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
        }

        /// <summary>
        /// This overload reuses the arguments already in currentContextEventArgs and only replaces
        /// the fields below. EntityOnEvent and Tag keep their earlier values.
        /// </summary>
        internal void UpdateCurrentContext(EntityCollection entityCollection)
        {
            try
            {

                currentContextEventArgs.MultipleSelection = true;
                currentContextEventArgs.EntitiesOnEvent = entityCollection;
                currentContextEventArgs.Parent = EditorEntity;
                currentContextEventArgs.ParentId = EditorEntity.GetPropertyValue("ParentId");
                currentContextEventArgs.Root = ProjectManager.GetActiveProject();
                currentContextEventArgs.RootId = ProjectManager.GetActiveProject().GetPropertyValue("Id");
                currentContextEventArgs.SourceWindowType = enmWindowType.EntityTreeView;
                currentContextEventArgs.SourceViewName = ActiveView;
                currentContextEventArgs.SourceWindowName = EditorWindowName;
                currentContextEventArgs.MenuItems = tempList;
                ToolInfrastructure.SetContext(this, currentContextEventArgs);
            }
            catch (Exception ex)
            {
                ExceptionMgr.HandleInfo("FrameworkEventManager.cs", "UpdateCurrentContext", "Err: " + ex.Message, ToolFramework.enmExceptionType.BusinessException, ex.StackTrace);
            }
        }

        internal void UpdateContextMenuDetails(IEnumerable<ShapeEntity> selectedEntities)
        {
            // A null selection is counted as zero, which means the canvas itself is selected.
            int entityCount = selectedEntities != null ? selectedEntities.Count() : 0;
            SelectionMode selectedMode = (entityCount == 1) ? SelectionMode.SingleSelection : ((entityCount == 0) ? SelectionMode.CanvasSelection : SelectionMode.MultipleSelection);

            // The selection is stored before the menu is built, whatever the count.
            selectedEntitiesMain = selectedEntities;

            switch (selectedMode)
            {
                default:
                    return;
                case SelectionMode.CanvasSelection:
                    GetEditorContextMenuDetails();
                    break;
                case SelectionMode.SingleSelection:
                    // A single shape whose category is none of the three listed gets no menu
                    // update.
                    var shape = selectedEntities.Single();
                    if (shape.GetGraphicalEntityCode() == GraphicalEntityCode.Partition)
                    {
                        GetPartitionContextMenuDetails((PartitionEntity)shape);
                    }
                    else if (shape.GetGraphicalEntityCode() == GraphicalEntityCode.ImageShape)
                    {
                        GetImageShapeContextMenuDetails((ImageShapeEntity)shape);
                    }
                    else if (shape.GetGraphicalEntityCode() == GraphicalEntityCode.Connection)
                    {
                        GetConnectionShapeContextMenuDetails((ConnectionEntity)shape);
                    }
                    break;
                case SelectionMode.MultipleSelection:
                    GetContextMenuDetailsForMultipleSelection(selectedEntities);
                    break;
            }
        }

        /// <summary>
        /// Entities the property display handler.
        /// </summary>
        private void EntityPropertyDisplayHandler()
        {
            // The menu item is matched on its localized header text, so it depends on the resource
            // string "PROPERTIES". Single throws if two items share that header.
            var properties = CurrentContextMenuItemsSource.Where(menuItem => menuItem.Header.Equals(frameworkRM.GetString("PROPERTIES")));
            if (properties.Count() == 0)
            {
                return;
            }
            MenuItem command = properties.Single();
            // Raising the click event runs the same handlers a user click on Properties would.
            command.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));

        }
        /// <summary>
        /// Determines whether the specified entity object is connection entity.
        /// </summary>
        /// <param name="entityObject">The entity object.</param>
        /// <returns></returns>
        private bool IsConnectionEntity(Entity entityObject)
        {
            bool isConnectionEntity = false;
            string Category = RuleManager.GetPropertyValue(entityObject.EntityTypeCode, "Category");
            GraphicalEntityCode catagory;
            // A category that cannot be parsed is treated as not a connection.
            if (Enum.TryParse<GraphicalEntityCode>(Category, out catagory))
                isConnectionEntity = (catagory == GraphicalEntityCode.Connection);
            return isConnectionEntity;
        }
    }
}

/*
 * Builds canvas objects (shapes, partitions and connections) from entities, and writes canvas
 * edits back into entities. The CreateCanvas methods turn coordinate and size strings into a
 * rectangle. They reject any object that would reach past AutoScrollMinSize at the current zoom,
 * removing its entity from the editor's collection. An accepted object goes into its own list, the
 * selected-entities list and m_objHtAllGraphicObjects, keyed by entity Id. Connections find their
 * end shapes through that table, so shapes must be built first. The UpdateBRISARIA methods walk
 * the selection and use old-position caches, indexed in step with it; CreateBRISARIAPartionObject
 * seeds those caches.
 */
#region Using Directives..
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;

using ToolFramework;
#endregion Using Directives..

namespace ToolFramework
{
    public partial class EditorControl
    {
        #region Methods

        private RectangleF GetValidCoordinates(string strCoordinates, string strSize)
        {
            string METHOD_NAME = "GetValidCoordinates";
            RectangleF rectTemp = new RectangleF();
            if (strCoordinates == "0,0")
            {
                // Falls back to the origin when the mouse-down point, scaled by zoom, lies past
                // the scrollable area. Example: mouse-down X 600 at zoom 2 gives 1200, which
                // exceeds a minimum width of 1000, so the shape starts at 0,0.
                if ((m_intMouseDownX * Fzoomlevel > this.AutoScrollMinSize.Width) || (m_intMouseDownY * Fzoomlevel > this.AutoScrollMinSize.Height))
                {
                    rectTemp.X = 0;
                    rectTemp.Y = 0;
                }
                else
                {
                    // The mouse-down point is kept unscaled; only the bounds test above multiplies
                    // it by the zoom.
                    rectTemp.X = m_intMouseDownX;
                    rectTemp.Y = m_intMouseDownY;
                }
            }
            else
            {
                string[] coord = strCoordinates.Split(',');
                if (coord.Length == 2)
                {
                    rectTemp.X = (float)Convert.ToDouble(coord[0]);
                    rectTemp.Y = (float)Convert.ToDouble(coord[1]);
                }
                else
                {
                    // After this warning X and Y remain 0, so the shape is still built at the
                    // origin.
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, "Invalid Shape position", enmExceptionType.DATABASE, Constants.EMPTY_STRING, "warning");
                }
            }

            if (strSize == "0,0")
            {
                // The default box applies to any entity that has no stored size; an image found
                // later can still override it.
                rectTemp.Width = 50;
                rectTemp.Height = 50;
            }
            else
            {
                string[] size = strSize.Split(',');
                if (size.Length == 2)
                {
                    rectTemp.Width = (float)Convert.ToDouble(size[0]);
                    rectTemp.Height = (float)Convert.ToDouble(size[1]);
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, "Invalid Shape Size", enmExceptionType.DATABASE, Constants.EMPTY_STRING);
                }
            }
            return rectTemp;
        }

        /// <summary>
        /// Builds a Shape for an entity, either newly dropped (isExistingObject false) or loaded
        /// from saved data (true). New objects get their final position and size written back into
        /// the entity. Loaded objects keep their stored values untouched.
        /// </summary>
        private void CreateCanvasShapeObject(string strCoordinates, string strSize, Entity objTempEntity, bool isExistingObject)
        {
            string METHOD_NAME = "CreateShapeObject";
            RectangleF rectTemp = GetValidCoordinates(strCoordinates, strSize);

            Shape objTempShape = new Shape();
            objTempShape.m_objEntity = objTempEntity;
            string strImageFilePath = objTempEntity.GetPropertyValue("EntityImage");

            // An image file that exists replaces the rectangle's size with the image's pixel size.
            // For a new object this size is also written back to the entity's Size property.
            if (!string.IsNullOrEmpty(strImageFilePath) && System.IO.File.Exists(strImageFilePath))
            {
                objTempShape.m_blnIsImage = true;
                objTempShape.m_objImage = Image.FromFile(strImageFilePath);
                rectTemp.Width = objTempShape.m_objImage.Width;
                rectTemp.Height = objTempShape.m_objImage.Height;
                if (!isExistingObject)
                {
                    objTempEntity.SetPropertyValue("Size", rectTemp.Width.ToString() + "," + rectTemp.Height.ToString());
                }
            }
            if (!isExistingObject)
            {
                // Each existing shape whose top-left matches the current position pushes the new
                // one by 10,10. The loop keeps checking against the moved position, so list order
                // matters. Example: with shapes at 100,100 then 110,110, a new shape at 100,100
                // ends at 120,120; with the reverse order it stops at 110,110.
                foreach (Shape objCurrentRect in m_arlstShape)
                {
                    if ((objCurrentRect.m_objRectangleF.X == rectTemp.X) && (objCurrentRect.m_objRectangleF.Y == rectTemp.Y))
                    {
                        rectTemp.Offset(10, 10);
                    }
                }
            }

            //!Condition to add a device within the boundaries of Canvas Area
            if (((rectTemp.X + rectTemp.Width) * Fzoomlevel > this.AutoScrollMinSize.Width) || ((rectTemp.Y + rectTemp.Height) * Fzoomlevel > this.AutoScrollMinSize.Height))
            {
                // Rejection removes the entity from the editor's collection, so no entity stays
                // behind without a canvas object. Example: X 950 plus width 100 at zoom 1 gives
                // 1050, past a minimum width of 1000.
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, m_objRM.GetString("ENTITY_CANNOT_BE_ADDED"), enmExceptionType.INFO, m_objRM.GetString("ENTITY_SIZE_BEYOND_CANVAS_AREA"));
                m_objEditorEntity.EntityCollection.Remove(objTempEntity);
            }
            else
            {
                // The raw Lock string is turned into LockOptions, and the same string is set back
                // on the entity below.
                string strLockOption = objTempEntity.GetPropertyValue("Lock");
                objTempShape.LockOptions = GetLockModeFromString(strLockOption);
                if (!isExistingObject)
                {
                    // Only new objects store the possibly offset position; loaded objects keep
                    // their saved Coordinates.
                    objTempEntity.SetPropertyValue("Coordinates", rectTemp.X.ToString() + "," + rectTemp.Y.ToString());
                }
                objTempShape.m_objRectangleF = rectTemp;
                objTempEntity.SetPropertyValue("Lock", strLockOption);
                string strIsOnVisibleRegion = objTempEntity.GetPropertyValue("IsOnVisibleRegion");
                if (!string.IsNullOrEmpty(strIsOnVisibleRegion))
                {
                    // IsOnVisibleRegion must be "True" or "False" in any case; other text makes
                    // Convert.ToBoolean throw.
                    objTempShape.m_blnIsVisible = Convert.ToBoolean(strIsOnVisibleRegion);
                }
                // Text and device references are set up before the shape joins m_arlstShape, so
                // the shape is fully formed when it becomes visible to the list.
                AssignText(objTempShape);
                AddDeviceReferences(objTempShape);
                SubscribePropertyValueChanged(objTempShape.m_objEntity);
                m_arlstShape.Add(objTempShape);
                if (!isExistingObject)
                {
                    // A new object becomes the only selection. Loaded objects are selected without
                    // clearing, so a load leaves every loaded object selected.
                    DeselectAll();
                }
                objTempShape.m_blnIsSelected = true;
                m_arlstListOfSelectedEntities.Add(objTempShape);
                // Hashtable.Add throws for an Id already present. By then the shape is already in
                // the shape list and the selection.
                m_objHtAllGraphicObjects.Add(objTempShape.m_objEntity.GetPropertyValue("Id"), objTempShape);
            }
        }

        /// <summary>
        /// To Create the Partition Object from the objEntityTemp will be called when the object is created freshly as well as when it is loaded.
        /// </summary>
        /// <param name="strCoordinates">Unique X,Y Coordinates of the Partition</param>
        /// <param name="strSize">Width and Height Coordiates for the Partition</param>
        /// <param name="objTempEntity">Current Entity for the partition</param>
        /// <param name="isExistingObject">True if its an Existing Shch Created earlier, and False if Created freshly</param>
        private void CreateCanvasFHDPartitionObject(string strCoordinates, string strSize, Entity objTempEntity, bool isExistingObject)
        {
            // Unlike CreateCanvasPartitionObject, the coordinates string here describes a whole
            // path. Its bounds, not a size string, give the rectangle.
            string METHOD_NAME = "CreatePartitionObject";

            // The path is stored on the partition unchanged. Only rectTemp is shifted by the
            // offset loop below.
            GraphicsPath gp = GetGraphicsPathFromCoordinates(strCoordinates);
            RectangleF rectTemp = gp.GetBounds();

            if (!isExistingObject)
            {
                // The same 10,10 offset rule as for shapes, checked against partitions only.
                foreach (Partition objCurrentRect in m_arlstPartition)
                {
                    if ((objCurrentRect.m_objRectangleF.X == rectTemp.X) && (objCurrentRect.m_objRectangleF.Y == rectTemp.Y))
                    {
                        rectTemp.Offset(10, 10);
                    }
                }
            }


            //!Condition to add a device within the boundaries of Canvas Area
            if (((rectTemp.X + rectTemp.Width) * Fzoomlevel > this.AutoScrollMinSize.Width) || ((rectTemp.Y + rectTemp.Height) * Fzoomlevel > this.AutoScrollMinSize.Height))
            {
                // An out-of-bounds partition is dropped and its entity removed, exactly as for
                // shapes.
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, m_objRM.GetString("ENTITY_CANNOT_BE_ADDED"), enmExceptionType.INFO, m_objRM.GetString("ENTITY_SIZE_BEYOND_CANVAS_AREA"));
                m_objEditorEntity.EntityCollection.Remove(objTempEntity);
            }
            else
            {
                // This path neither clears the selection nor sets m_objCurrentPartition, unlike
                // the plain partition path.
                Partition objTempPartition = new Partition();

                if (!isExistingObject)
                {
                    // A new partition takes the entity's Name member, while a loaded one takes its
                    // Name property.
                    objTempPartition.m_strName = objTempEntity.Name;
                }
                else
                {
                    objTempPartition.m_strName = objTempEntity.GetPropertyValue("Name");
                }
                objTempPartition.m_objRectangleF = rectTemp;
                objTempPartition.m_objEntity = objTempEntity;

                objTempPartition.m_objGraphicsPath = gp;
                string strLockOption = objTempEntity.GetPropertyValue("Lock");
                objTempPartition.LockOptions = GetLockModeFromString(strLockOption);
                SubscribePropertyValueChanged(objTempPartition.m_objEntity);
                m_arlstPartition.Add(objTempPartition);
                objTempPartition.m_blnIsSelected = true;
                m_arlstListOfSelectedEntities.Add(objTempPartition);
                if (!isExistingObject)
                {
                    //Requirement is Coordinates and Lock value is the value that has to be returned even when Parition is created.
                    objTempEntity.SetPropertyValue("Coordinates", strCoordinates);

                    //Need to update the Lock property with LockOptions, while creating a new object
                    objTempEntity.SetPropertyValue("Lock", strLockOption);
                }
                // The partition is registered by Id before the linked flag and appearance are
                // read. A duplicate Id throws here.
                m_objHtAllGraphicObjects.Add(objTempPartition.m_objEntity.GetPropertyValue("Id"), objTempPartition);

                // Marks whether the rules manager holds a canvas rule with a nonzero entity type
                // code for this entity in the active view.
                objTempPartition.m_blnIsRefEntityLinked = IsEntityLinked(objTempPartition.m_objEntity);

                string strBodyColor = objTempEntity.GetPropertyValue("BodyColor");
                string strBodyTextColor = objTempEntity.GetPropertyValue("BodyTextColor");
                string strImageFilePath = objTempEntity.GetPropertyValue("Image32");

                // ColorTranslator.FromHtml accepts "#RRGGBB" or a known color name. An unparsable
                // value throws here, whereas the connection path swallows such errors.
                if (strBodyColor != null && strBodyColor != Constants.EMPTY_STRING)
                {
                    Color objBodyColor = ColorTranslator.FromHtml(strBodyColor);
                    objTempPartition.m_cBodyColor = objBodyColor;
                }
                if (!string.IsNullOrEmpty(strBodyTextColor))
                {
                    Color objTextColor = ColorTranslator.FromHtml(strBodyTextColor);
                    objTempPartition.m_cTextColor = objTextColor;
                }
                // Image32 is loaded only when the file exists; otherwise the partition keeps no
                // image.
                if (strImageFilePath != null && System.IO.File.Exists(strImageFilePath))
                {
                    objTempPartition.m_objImage = Image.FromFile(strImageFilePath);
                }
                string strIsOnVisibleRegion = objTempEntity.GetPropertyValue("IsOnVisibleRegion");
                if (!string.IsNullOrEmpty(strIsOnVisibleRegion))
                {
                    objTempPartition.m_blnIsVisible = Convert.ToBoolean(strIsOnVisibleRegion);
                }
                string strShapeCategory = objTempPartition.m_objEntity.GetPropertyValue("ShapeCategory");
                // An unrecognized ShapeCategory string leaves the partition's category at its
                // default.
                if (strShapeCategory != null && strShapeCategory != Constants.EMPTY_STRING)
                {
                    switch (strShapeCategory)
                    {
                        case RECTANGLE_NAME:
                            objTempPartition.m_enmShapeCategory = enmShapeCategory.RECTANGLE;
                            break;
                        case CIRCLE_NAME:
                            objTempPartition.m_enmShapeCategory = enmShapeCategory.CIRCLE;
                            break;
                        case FREE_HAND_DRAWING:
                            objTempPartition.m_enmShapeCategory = enmShapeCategory.FREE_HAND_DRAWING;
                            break;
                        default:
                            break;
                    }
                }
                //Rotation angle must be applied from Property
                UpdatePartitionRotationFromEntity(objTempPartition);
            }
        }
        /// <summary>
        /// To Create the Partition Object from the objEntityTemp will be called when the object is created freshly as well as when it is loaded.
        /// </summary>
        /// <param name="strCoordinates">Unique X,Y Coordinates of the Partition</param>
        /// <param name="strSize">Width and Height Coordiates for the Partition</param>
        /// <param name="objTempEntity">Current Entity for the partition</param>
        /// <param name="isExistingObject">True if its an Existing Shch Created earlier, and False if Created freshly</param>
        private void CreateCanvasPartitionObject(string strCoordinates, string strSize, Entity objTempEntity, bool isExistingObject)
        {
            // Builds a rectangular partition from "x,y" and "w,h" strings. It shares the
            // placement, offset and bounds rules of the shape path.
            string METHOD_NAME = "CreatePartitionObject";
            RectangleF rectTemp = GetValidCoordinates(strCoordinates, strSize);

            if (!isExistingObject)
            {
                // Partitions are offset only against other partitions, never against shapes.
                foreach (Partition objCurrentRect in m_arlstPartition)
                {
                    if ((objCurrentRect.m_objRectangleF.X == rectTemp.X) && (objCurrentRect.m_objRectangleF.Y == rectTemp.Y))
                    {
                        rectTemp.Offset(10, 10);
                    }
                }
            }

            //!Condition to add a device within the boundaries of Canvas Area
            if (((rectTemp.X + rectTemp.Width) * Fzoomlevel > this.AutoScrollMinSize.Width) || ((rectTemp.Y + rectTemp.Height) * Fzoomlevel > this.AutoScrollMinSize.Height))
            {
                // Removal from the entity collection keeps the entity list in step with what the
                // canvas can show.
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, m_objRM.GetString("ENTITY_CANNOT_BE_ADDED"), enmExceptionType.INFO, m_objRM.GetString("ENTITY_SIZE_BEYOND_CANVAS_AREA"));
                m_objEditorEntity.EntityCollection.Remove(objTempEntity);
            }
            else
            {
                Partition objTempPartition = new Partition();

                if (!isExistingObject)
                {
                    // A new partition takes the entity's Name member, while a loaded one takes its
                    // Name property.
                    objTempPartition.m_strName = objTempEntity.Name;
                }
                else
                {
                    objTempPartition.m_strName = objTempEntity.GetPropertyValue("Name");
                }
                string strLockOption = objTempEntity.GetPropertyValue("Lock");
                objTempPartition.LockOptions = GetLockModeFromString(strLockOption);
                // RotatedAngle is parsed into m_fltAngle. A value float.TryParse rejects sets the
                // angle to 0 rather than throwing.
                string strAngleOfRotation = objTempEntity.GetPropertyValue("RotatedAngle");
                if (!string.IsNullOrEmpty(strAngleOfRotation))
                {
                    float.TryParse(strAngleOfRotation, out objTempPartition.m_fltAngle);
                }
                objTempPartition.m_objRectangleF = rectTemp;
                objTempPartition.m_objEntity = objTempEntity;
                SubscribePropertyValueChanged(objTempPartition.m_objEntity);
                m_arlstPartition.Add(objTempPartition);
                if (!isExistingObject)
                {
                    // Clearing first makes a new partition the only selection. Loaded partitions
                    // accumulate in the selection.
                    DeselectAll();
                }
                objTempPartition.m_blnIsSelected = true;
                m_arlstListOfSelectedEntities.Add(objTempPartition);
                // The last partition built becomes the current partition. The resize and rotate
                // update branches work on that field.
                m_objCurrentPartition = objTempPartition;

                if (!isExistingObject)
                {
                    //Requirement is Coordinates and Lock value is the value that has to be returned even when Parition is created.
                    objTempEntity.SetPropertyValue("Coordinates", rectTemp.X.ToString() + "," + rectTemp.Y.ToString());

                    //Need to update the Lock property with LockOptions, while creating a new object
                    objTempEntity.SetPropertyValue("Lock", strLockOption);
                }
                // A duplicate Id throws here, after the partition is already listed and selected.
                m_objHtAllGraphicObjects.Add(objTempPartition.m_objEntity.GetPropertyValue("Id"), objTempPartition);

                // Marks whether the rules manager holds a canvas rule with a nonzero entity type
                // code for this entity in the active view.
                objTempPartition.m_blnIsRefEntityLinked = IsEntityLinked(objTempPartition.m_objEntity);

                string strBodyColor = objTempEntity.GetPropertyValue("BodyColor");
                string strBodyTextColor = objTempEntity.GetPropertyValue("BodyTextColor");
                string strImageFilePath = objTempEntity.GetPropertyValue("Image32");

                // An unparsable color string throws from ColorTranslator.FromHtml, as in the
                // path-based partition.
                if (strBodyColor != null && strBodyColor != Constants.EMPTY_STRING)
                {
                    Color objBodyColor = ColorTranslator.FromHtml(strBodyColor);
                    objTempPartition.m_cBodyColor = objBodyColor;
                }
                if (!string.IsNullOrEmpty(strBodyTextColor))
                {
                    Color objTextColor = ColorTranslator.FromHtml(strBodyTextColor);
                    objTempPartition.m_cTextColor = objTextColor;
                }
                // Image32 is loaded only when the file exists; otherwise the partition keeps no
                // image.
                if (strImageFilePath != null && System.IO.File.Exists(strImageFilePath))
                {
                    objTempPartition.m_objImage = Image.FromFile(strImageFilePath);
                }
                string strIsOnVisibleRegion = objTempEntity.GetPropertyValue("IsOnVisibleRegion");
                if (!string.IsNullOrEmpty(strIsOnVisibleRegion))
                {
                    objTempPartition.m_blnIsVisible = Convert.ToBoolean(strIsOnVisibleRegion);
                }
                string strShapeCategory = objTempPartition.m_objEntity.GetPropertyValue("ShapeCategory");
                // An unrecognized ShapeCategory string leaves the partition's category at its
                // default.
                if (strShapeCategory != null && strShapeCategory != Constants.EMPTY_STRING)
                {
                    switch (strShapeCategory)
                    {
                        case RECTANGLE_NAME:
                            objTempPartition.m_enmShapeCategory = enmShapeCategory.RECTANGLE;
                            break;
                        case CIRCLE_NAME:
                            objTempPartition.m_enmShapeCategory = enmShapeCategory.CIRCLE;
                            break;
                        case FREE_HAND_DRAWING:
                            objTempPartition.m_enmShapeCategory = enmShapeCategory.FREE_HAND_DRAWING;
                            break;
                        default:
                            break;
                    }
                }
                //Rotation angle must be applied from Property
                UpdatePartitionRotationFromEntity(objTempPartition);
            }
        }

        /// <summary>
        /// Checks whether the date entity has any linked event
        /// </summary>
        /// <param name="objEntity">The data entity to be checked</param>
        /// <returns>True/False</returns>
        private bool IsEntityLinked(Entity objEntity)
        {
            // Asks the rules manager for this entity's rule in the active view on the canvas. The
            // entity counts as linked only when a rule exists with a nonzero entity type code. Any
            // exception is treated as not linked.
            try
            {
                EditorRules objTempEditorRules = m_objIRulesMgr.GetEditorRuleForEntity(objEntity, m_strActiveView, enmWindowType.CANVAS);
                //! If GetEditorRulesfunction return the Latest Editor Rule for the current Editor file and Entity (which is an event).
                if (null != objTempEditorRules && objTempEditorRules.m_intEntityTypeCode != 0)
                {
                    //Event Already Linked to an Entity
                    return true;
                }
                else
                {
                    //Event is not linked to an entity
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Create new Connection Object if it was not already present in the collection and assigns it to source and destination.
        /// </summary>
        /// <param name="strCoordinates">Unique X,Y Coordinates of the Connection</param>
        /// <param name="strSize">Width and Height Coordiates for the Connection</param>
        /// <param name="objTempEntity">Current Entity for the Connection</param>
        /// <param name="isExistingObject">True if its an Existing Shape Created earlier, and False if Created freshly</param>
        private void CreateCanvasConnectionObject(string strCoordinates, string strSize, Entity objTempEntity, bool isExistingObject)
        {
            // Links a connection entity to its two end shapes. Source and Destination hold
            // "entity.port" strings, and each end shape is looked up in m_objHtAllGraphicObjects
            // by its entity's Id. The event subscription below runs before any check, so it also
            // happens for connections later dropped.
            string METHOD_NAME = "CreateConnectionObject";
            string strDestionationObjectEntityName = Constants.EMPTY_STRING;
            string strSourceObjectEntityName = Constants.EMPTY_STRING;
            string strDestinationObjectPortName = Constants.EMPTY_STRING;
            string strSourceObjectPortName = Constants.EMPTY_STRING;
            Connection objTempConnection = new Connection();
            objTempConnection.m_strName = objTempEntity.Name;
            objTempConnection.m_objEntity = objTempEntity;
            SubscribePropertyValueChanged(objTempConnection.m_objEntity);
            char ch = '.';
            // Example: "Pump1.Out" splits into entity "Pump1" and port "Out". A value with no dot
            // or with two dots leaves both names empty, and the method then adds nothing.
            string[] srcTokens = objTempEntity.FrameworkPropertyCollection.GetProperty("Source").Value.Split(ch);
            if (srcTokens.Length == 2)
            {
                strSourceObjectEntityName = srcTokens[0];
                strSourceObjectPortName = srcTokens[1];
            }
            srcTokens = objTempEntity.FrameworkPropertyCollection.GetProperty("Destination").Value.Split(ch);
            if (srcTokens.Length == 2)
            {
                strDestionationObjectEntityName = srcTokens[0];
                strDestinationObjectPortName = srcTokens[1];
            }
            if (Constants.EMPTY_STRING != strDestionationObjectEntityName && Constants.EMPTY_STRING != strSourceObjectEntityName)
            {
                Entity objEntitySource = null;
                // Finds the end entity by name, then looks up its canvas object by Id. The end
                // shape must already be registered, so shapes have to be built before connections.
                objEntitySource = m_objEditorEntity.EntityCollection.GetEntity(strSourceObjectEntityName, false);
                if (objEntitySource != null)
                {
                    try
                    {
                        // The Hashtable indexer gives null for an unknown Id, so the catch handles
                        // only a wrong type; a null device is checked for before its Id is read.
                        objTempConnection.m_objFirstDevice = (Shape)m_objHtAllGraphicObjects[objEntitySource.GetPropertyValue("Id")];
                        objTempConnection.m_objFirstDevice.m_arlstListOfConnections.Add(objTempConnection);
                    }
                    catch (Exception ex)
                    {
                        // Reached when the object under that Id is not a Shape, such as a
                        // partition, or when no object is registered under the Id.
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, "Source Entity is not of Shape type for connection. Err:"+ex, enmExceptionType.DATABASE, Constants.EMPTY_STRING);
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, "Source Entity is not found for connection", enmExceptionType.DATABASE, Constants.EMPTY_STRING);
                }
                objEntitySource = m_objEditorEntity.EntityCollection.GetEntity(strDestionationObjectEntityName, false);
                if (objEntitySource != null)
                {
                    try
                    {
                        // Repeats the source lookup for the destination. The same variable is
                        // reused for the second entity.
                        objTempConnection.m_objSecondDevice = (Shape)m_objHtAllGraphicObjects[objEntitySource.GetPropertyValue("Id")];
                        objTempConnection.m_objSecondDevice.m_arlstListOfConnections.Add(objTempConnection);
                    }
                    catch (Exception ex)
                    {
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, "Destination Entity is not of Shape type for connection. Err:" + ex, enmExceptionType.DATABASE, Constants.EMPTY_STRING);
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, "Destination Entity is not found for connection", enmExceptionType.DATABASE, Constants.EMPTY_STRING);
                }

                // A missing end stops here without listing the connection. An end that did resolve
                // has already had this connection added to its connection list.
                if (objTempConnection.m_objFirstDevice == null || objTempConnection.m_objSecondDevice == null)
                {
                    return;
                }

                //The Source and Destination properties of the Entity are not used here: using them assigned the Source and Destination, but the Device did not know about this connection, so anything related to the Device, like Movement, was not updated to the connection.
                string strFrstDevEntityName = objTempConnection.m_objFirstDevice.m_objEntity.GetPropertyValue("Id");
                string strSecDevEntityName = objTempConnection.m_objSecondDevice.m_objEntity.GetPropertyValue("Id");
                // This Id-based name is replaced below whenever the entity has a Name property.
                objTempConnection.m_strName = strFrstDevEntityName + strSecDevEntityName;

                // Port names become the corners that the line attaches to on each shape.
                objTempConnection.m_enmFirstDeviceCorner = GetDeviceCornerFromString(strSourceObjectPortName);
                objTempConnection.m_enmSecondDeviceCorner = GetDeviceCornerFromString(strDestinationObjectPortName);

                string strObjectCoordinates = objTempEntity.GetPropertyValue("Coordinates");
                // Missing or "0,0" coordinates mean no saved route, so a straight line between the
                // two corners is built instead.
                if (string.IsNullOrEmpty(strObjectCoordinates) || strObjectCoordinates == "0,0")
                {
                    strObjectCoordinates = GetDefaultConnectionCoordinates(objTempConnection.m_objFirstDevice, objTempConnection.m_objSecondDevice, objTempConnection.m_enmFirstDeviceCorner, objTempConnection.m_enmSecondDeviceCorner);
                }
                UpdateConnectionWithGraphics(strObjectCoordinates, objTempConnection);

                //Set Background Color and Text Color
                string strConnectionBackgroundColor = objTempEntity.GetPropertyValue("BodyColor");
                if (!string.IsNullOrEmpty(strConnectionBackgroundColor))
                {
                    try
                    {
                        // A bad color string is ignored, and the connection keeps its default
                        // border color.
                        objTempConnection.m_cBorderColor = ColorTranslator.FromHtml(strConnectionBackgroundColor);
                    }
                    catch (Exception) { }
                }

                string strConnectionTextColor = objTempEntity.GetPropertyValue("BodyTextColor");
                if (!string.IsNullOrEmpty(strConnectionTextColor))
                {
                    try
                    {
                        // A bad color string is ignored, and the connection keeps its default text
                        // color.
                        objTempConnection.m_cTextColor = ColorTranslator.FromHtml(strConnectionTextColor);
                    }
                    catch (Exception) { }
                }

                string strIsOnVisibleRegion = objTempEntity.GetPropertyValue("IsOnVisibleRegion");
                if (!string.IsNullOrEmpty(strIsOnVisibleRegion))
                {
                    // Convert.ToBoolean throws for text other than "True" or "False", and no catch
                    // surrounds this.
                    objTempConnection.m_blnIsVisible = Convert.ToBoolean(strIsOnVisibleRegion);
                }

                string strConnectionName = objTempEntity.GetPropertyValue("Name");
                if (!string.IsNullOrEmpty(strConnectionName))
                {
                    objTempConnection.m_strName = strConnectionName;
                }
                // The connection is added to the selection without clearing it, just as loaded
                // shapes are.
                m_arlstConnection.Add(objTempConnection);

                objTempConnection.m_blnIsSelected = true;
                m_arlstListOfSelectedEntities.Add(objTempConnection);
                AddConnectionReferences(objTempConnection);
                // Writing the route back stores any default path generated above, so later loads
                // take the saved route.
                objTempEntity.SetPropertyValue("Coordinates", strObjectCoordinates);
                m_objHtAllGraphicObjects.Add(objTempConnection.m_objEntity.GetPropertyValue("Id"), objTempConnection);
            }
        }
        /// <summary>
        /// Returns the default Connection Coordinates as a straight line between the two device corners
        /// </summary>
        private string GetDefaultConnectionCoordinates(Shape objTempFirstShape, Shape objSecondShape, enmRectangleCorner enmFirstDeviceCorner, enmRectangleCorner enmSecondDeviceCorner)
        {
            // Builds the route string for a straight connection from the first shape's corner to
            // the second's. Example: corners 10,20 and 110,20 give
            // "ConnectionPoints!10,20,0:110,20,1|ArrowPoints!0,1,FORWARD". Each point carries its
            // GraphicsPath point type: 0 starts the figure and 1 is a line point.
            PointF objFirstDevicePoint = GetCoordinates(objTempFirstShape, enmFirstDeviceCorner);
            PointF objSecondDevicePoint = GetCoordinates(objSecondShape, enmSecondDeviceCorner);
            string strConnectionPath = @"ConnectionPoints!";
            GraphicsPath objConnectionPath = new GraphicsPath();
            objConnectionPath.AddLine(objFirstDevicePoint, objSecondDevicePoint);
            PointF[] arrPathPoints = objConnectionPath.PathPoints;
            byte[] arrPathTypes = objConnectionPath.PathTypes;
            int intIndex;
            // Points and types come from the same path, so their lengths match and every point is
            // written with its type.
            if (arrPathPoints.Length == arrPathTypes.Length)
            {
                strConnectionPath = @"ConnectionPoints!";
                for (intIndex = 0; intIndex < arrPathPoints.Length; intIndex++)
                {
                    strConnectionPath = strConnectionPath
                        + arrPathPoints[intIndex].X.ToString()
                        + "," + arrPathPoints[intIndex].Y.ToString()
                        + "," + arrPathTypes[intIndex].ToString()
                        + ":";
                }
            }
            // Drops the final character, which is the ':' after the last point.
            strConnectionPath = strConnectionPath.Remove(strConnectionPath.Length - 1, 1);
            strConnectionPath += "|ArrowPoints!";
            int intStart;
            int intLast;
            // One arrow entry is added per pair of neighbouring points, each pointing forward. A
            // two-point line yields the single entry "0,1,FORWARD".
            for (intStart = 0; intStart < arrPathPoints.Length - 1; intStart++)
            {
                intLast = intStart + 1;
                strConnectionPath = strConnectionPath
                    + intStart.ToString()
                    + ","
                    + intLast.ToString()
                    + ","
                    + enmArrowDirection.FORWARD.ToString()
                    + ":";
            }
            // Drops the trailing ':' after the last arrow entry.
            strConnectionPath = strConnectionPath.Remove(strConnectionPath.Length - 1, 1);
            return strConnectionPath;
        }
        /// <summary>
        /// To Update the FHD Partition Object into BRISARIA File based on the modifications done in the Canvas
        /// </summary>
        private void UpdateBRISARIAObjects()
        {
            // Pushes canvas edits for every selected object back to its entity, dispatching on
            // shape type. Connections need no work of their own; they are refreshed through their
            // end shapes. Any exception, including one from the shape update, is logged here.
            try
            {
                // Starts at -1 so the first increment in UpdateBRISARIAPartionObject gives index 0.
                int intPartitionCount = -1;
                // Incremented for every element, so it stays the element's index in the selection
                // list. That index also addresses m_arlstOldEntityData.
                int intShapeCount = -1;//index of the entity in the selected entities list
                // ArrayList.Clone is shallow, so the loop walks a fixed list of the same objects
                // even if the selection list changes meanwhile.
                ArrayList arlstCloneListOfSelectedEntities = (ArrayList)m_arlstListOfSelectedEntities.Clone();
                foreach (object objTempBaseShape in arlstCloneListOfSelectedEntities)
                {
                    intShapeCount++;
                    BaseShape objBaseShape = (BaseShape)objTempBaseShape;
                    switch (objBaseShape.ShapeType)
                    {
                        case CanvasShapeType.Shape:
                            UpdateBRISARIAShapeObject(intShapeCount, objBaseShape);
                            break;
                        case CanvasShapeType.Partition:
                            // Passed by reference so the count runs across all selected
                            // partitions. Only partitions that take the move branch advance it.
                            UpdateBRISARIAPartionObject(ref intPartitionCount, objBaseShape);
                            break;
                        case CanvasShapeType.Connection:
                            UpdateBRISARIAConnectionObject();
                            break;

                    }

                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, "UpdateBRISARIAPartionObject", "Err: " + ex, enmExceptionType.DATABASE, "Help");
            }

        }

        /// <summary>
        /// Reached only through UpdateBRISARIAObjects, which passes its partition count by
        /// reference; the move branch's increment makes it the index of this partition's saved
        /// device group, 0 for the first moved partition.
        /// </summary>
        private void UpdateBRISARIAPartionObject(ref int intPartitionCount, BaseShape objBaseShape)
        {
            // Picks one of three cases from m_enmActionFlag: resize, rotate, or a move when the
            // mouse-up point differs from mouse-down. Resize and rotate work on
            // m_objCurrentPartition rather than the passed object. A click with no movement and no
            // resize or rotate flag changes nothing.
            try
            {
                if (m_enmActionFlag == enmActionFlag.PartitionResize)
                {
                    // Old references are removed using the pre-edit rectangle before new ones are
                    // added. Doing the steps in the other order would keep links for the area the
                    // partition left.
                    RemoveOldPartitionReferences(m_objOldPartitionRectF, m_objCurrentPartition);
                    AddPartitionReferences(m_objCurrentPartition);
                    UpdatePartitionEntity(m_objCurrentPartition);
                }
                else if (m_enmActionFlag == enmActionFlag.PartitionRotate)
                {
                    //To Update the Angle of Rotation Property Manager
                    // based on the Rectangle Corner 

                    //Used m_intMouseUpX and m_intMouseUpY instead of m_objCurrentPartition.m_objRectangleF.X 
                    // because m_intMouseUpX m_intMouseUpY holds the intact co-ordinates

                    PointF mousePoint = ReturnCoordinatesWithZoom(m_intMouseUpX, m_intMouseUpY);

                    //used to UpdateConvexHull for the current partition
                    ConvertPartitionRectangleIntoGraphicsPath(mousePoint);

                    //!Remove references before updating partition entity as Old rectangle details are stored as linked entities
                    RemoveOldPartitionReferences(m_objOldPartitionRectF, m_objCurrentPartition);
                    AddPartitionReferences(m_objCurrentPartition);
                    UpdatePartitionEntity(m_objCurrentPartition);

                    // A finished rotation returns the editor to default mode. The ruler's rotate
                    // control and listeners of the rotation event are told the new mode and angle.
                    CurrentMode = enmMode.DefaultMode;

                    //Uat 421 Rotate Mouse event should reset back
                    m_objRulerCtrl.EnableDisableRotate();

                    //Raise rotation conflict event for Information Box
                    RotationModeEventArgs args = new RotationModeEventArgs();
                    args.Mode = CurrentMode;
                    args.Angle = m_objCurrentPartition.m_fltAngle; 
                    RaiseRotationModeChangedEvent(args);
                }
                else if (m_intMouseDownX != m_intMouseUpX || m_intMouseDownY != m_intMouseUpY)
                {
                    //Partition should be movable even without Shapes.
                    intPartitionCount++;

                    #region Update Device Co-ordinates
                    // The index must fall within both the device-group list and
                    // m_arlstOldRectOfDevices; the count check covers only the first list and
                    // assumes the two were filled in step, as CreateBRISARIAPartionObject does.
                    if (m_arlstDevicesToBeMovedWithPartition.Count > 0 && m_arlstDevicesToBeMovedWithPartition.Count > intPartitionCount)
                    {
                        // Device groups are stored in the order partitions were captured. The
                        // first moved partition uses group 0, and each later one takes the next
                        // group.
                        ArrayList arlstDevicesWithinPartition = (ArrayList)m_arlstDevicesToBeMovedWithPartition[intPartitionCount];
                        ArrayList arlstOldRectanglesOfDevices = (ArrayList)m_arlstOldRectOfDevices[intPartitionCount];
                        // Devices are paired with their old rectangles by position, so the update
                        // runs only when both lists have the same length.
                        if (arlstDevicesWithinPartition.Count == arlstOldRectanglesOfDevices.Count)
                        {
                            int intDeviceCount = -1;
                            foreach (Shape objUpdateShape in arlstDevicesWithinPartition)
                            {
                                // Each device's connections are refreshed before the device
                                // itself, so their references and entities follow the moved ends.
                                foreach (Connection objConnection in objUpdateShape.m_arlstListOfConnections)
                                {
                                    AddConnectionReferences(objConnection);
                                    UpdateConnectionEntity(objConnection);  //20-Jul-2012
                                }

                                intDeviceCount++;
                                // References tied to the device's old rectangle are removed before
                                // adding those for its new one.
                                RemoveOldDeviceReferences((RectangleF)arlstOldRectanglesOfDevices[intDeviceCount], objUpdateShape);
                                AddDeviceReferences(objUpdateShape);
                                UpdateShapeEntity(objUpdateShape);

                                int intindex;
                                // The device must also be in the selection. Otherwise IndexOf
                                // returns -1, the indexer below throws, and the catch at the end
                                // logs it.
                                intindex = m_arlstListOfSelectedEntities.IndexOf((BaseShape)objUpdateShape);
                                // Storing the new rectangles makes them the starting point for the
                                // next move, in both the selection cache and the group cache.
                                m_arlstOldEntityData[intindex] = new EntityData(objUpdateShape.m_objRectangleF, objUpdateShape.GetType().ToString());   //20-Jul-2012
                                ((ArrayList)m_arlstOldRectOfDevices[intPartitionCount])[intDeviceCount] = objUpdateShape.m_objRectangleF;     //20-Jul-2012

                            }
                        }
                    }
                    #endregion Update Device Co-ordinates

                    Partition objCurrentPartitionTemp;
                    objCurrentPartitionTemp = (Partition)objBaseShape;
                    int intindex1 = 0;

                    {

                        // The partition's old rectangle is found at its own index in the selection
                        // list, which m_arlstOldEntityData mirrors.
                        intindex1 = m_arlstListOfSelectedEntities.IndexOf(objBaseShape);
                        RemoveOldPartitionReferences((RectangleF)((EntityData)m_arlstOldEntityData[intindex1]).m_objEntityShape, objCurrentPartitionTemp);
                        AddPartitionReferences(objCurrentPartitionTemp);
                        UpdatePartitionEntity(objCurrentPartitionTemp);
                        // The stored old rectangle becomes the new one, ready for the next move.
                        m_arlstOldEntityData[intindex1] = new EntityData(objCurrentPartitionTemp.m_objRectangleF, objCurrentPartitionTemp.GetType().ToString());        //20-Jul-2012
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, and the remaining selected objects are still processed by the
                // caller's loop.
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, "UpdateBRISARIAPartiionObject", "Err: " + ex, enmExceptionType.DATABASE, "Help");
            }
        }

        /// <summary>
        /// Runs for each selected shape whether or not it moved. The index is the shape's position
        /// in the selection list, and the same index reads and then replaces its old rectangle in
        /// m_arlstOldEntityData.
        /// </summary>
        private void UpdateBRISARIAShapeObject(int intSelectedEntitiesIndex, BaseShape objBaseShape)
        {
            Shape objShape = (Shape)objBaseShape;
            // Connections are refreshed first so they follow the shape's new position.
            foreach (Connection objConnection in objShape.m_arlstListOfConnections)
            {
                AddConnectionReferences(objConnection);
                UpdateConnectionEntity(objConnection);  //20-Jul-2012
            }
            //!Bugid : 70215 Logic Added to check the old position to remove from the partition
            RemoveOldDeviceReferences((RectangleF)((EntityData)m_arlstOldEntityData[intSelectedEntitiesIndex]).m_objEntityShape, objShape);
            // New references are added only after the old-position ones are removed, then the
            // entity takes the new geometry.
            AddDeviceReferences(objShape);
            UpdateShapeEntity(objShape);
            m_arlstOldEntityData[intSelectedEntitiesIndex] = new EntityData(objShape.m_objRectangleF, objShape.GetType().ToString());
        }

        /// <summary>
        /// For only Connection ,we need to simply update the Memory Data. Nothing to update on FlatFile.
        /// </summary>
        private void UpdateBRISARIAConnectionObject()
        {
        }

        /// <summary>
        /// Creates the backing entity for a newly drawn object. The shape and partition creators
        /// work on m_objCurrentShape and m_objCurrentPartition, not on the argument, which only
        /// chooses the branch.
        /// </summary>
        private void CreateBRISARIAObjects(BaseShape objBaseShape)
        {
            switch (objBaseShape.ShapeType)
            {
                case CanvasShapeType.Shape:
                    CreateBRISARIAShapeObject();
                    break;
                case CanvasShapeType.Partition:
                    CreateBRISARIAPartionObject();
                    break;
                case CanvasShapeType.Connection:
                    CreateBRISARIAConnecionObject();
                    break;
                default:
                    break;
            }
        }

        private void CreateBRISARIAPartionObject()
        {
            // Creates a partition entity under the editor's project and its Id, using the
            // partition type code. Position and size are then copied from the drawn rectangle.
            m_objCurrentPartition.m_objEntity = m_objIProjectMgr.CreateEntity(m_objEditorEntity.GetPropertyValue("ProjectId"), m_objEditorEntity.GetPropertyValue("Id"), m_intPartitionEntityTypeCode, true);
            m_objCurrentPartition.m_objEntity.SetPropertyValue("Coordinates", m_objCurrentPartition.m_objRectangleF.X.ToString() + "," + m_objCurrentPartition.m_objRectangleF.Y.ToString());
            m_objCurrentPartition.m_objEntity.SetPropertyValue("Size", m_objCurrentPartition.m_objRectangleF.Width.ToString() + "," + m_objCurrentPartition.m_objRectangleF.Height.ToString());
            // The body color comes from the freshly created entity's BodyColor property, since the
            // drawing itself set none.
            m_objCurrentPartition.m_cBodyColor = ColorTranslator.FromHtml(m_objCurrentPartition.m_objEntity.GetPropertyValue("BodyColor"));
            m_objCurrentPartition.m_strName = m_objCurrentPartition.m_objEntity.Name;

            //Assign ShapeCategory Property
            m_objCurrentPartition.m_enmShapeCategory = m_enmActiveShapeCategory;
            // The category active when drawing is stored both on the partition and in the entity
            // as the enum name.
            m_objCurrentPartition.m_objEntity.SetPropertyValue("ShapeCategory", m_enmActiveShapeCategory.ToString());

            string strImageFilePath = m_objCurrentPartition.m_objEntity.GetPropertyValue("Image32");
            if (strImageFilePath != null && System.IO.File.Exists(strImageFilePath))
            {
                m_objCurrentPartition.m_objImage = Image.FromFile(strImageFilePath);
            }

            // The flag is raised for the duration of AddToParent and cleared on both outcomes. On
            // success it is cleared before the change subscription is added.
            m_blnEntityChangeBlockFlag = true;
            if (m_objIProjectMgr.AddToParent(m_objCurrentPartition.m_objEntity, m_objEditorEntity))
            {
                m_objHtAllGraphicObjects.Add(m_objCurrentPartition.m_objEntity.GetPropertyValue("Id"), m_objCurrentPartition);
                m_objCurrentPartition.m_blnIsRefEntityLinked = IsEntityLinked(m_objCurrentPartition.m_objEntity);

                m_blnEntityChangeBlockFlag = false;
                SubscribePropertyValueChanged(m_objCurrentPartition.m_objEntity);

                // The move caches are rebuilt for this one partition, so index 0 in all three
                // lists is this partition and the devices inside it, as UpdateBRISARIAPartionObject
                // expects.
                m_arlstDevicesToBeMovedWithPartition.Clear();
                m_arlstOldRectOfDevices.Clear();
                m_arlstOldEntityData.Clear();
                m_arlstOldEntityData.Add(new EntityData(m_objCurrentPartition.m_objRectangleF, m_objCurrentPartition.GetType().ToString()));
                // Captures the devices already inside the new partition and their current
                // rectangles. A later move can then shift them with it.
                ArrayList arlstDevices = GetDevicesWithinAPartition(m_objCurrentPartition);

                m_arlstDevicesToBeMovedWithPartition.Add(arlstDevices);


                ArrayList arlstOldRectanglesOfDevices = new ArrayList();
                foreach (Shape objShape in arlstDevices)
                {
                    arlstOldRectanglesOfDevices.Add(objShape.m_objRectangleF);
                }
                m_arlstOldRectOfDevices.Add(arlstOldRectanglesOfDevices);

                // References are added last, once the caches hold this partition and its devices.
                AddPartitionReferences(m_objCurrentPartition);
            }
            else
            {
                // A failed attach takes the partition off the canvas list and clears the current
                // partition, so no entity-less partition remains.
                m_arlstPartition.Remove(m_objCurrentPartition);
                m_objCurrentPartition = null;
                m_blnEntityChangeBlockFlag = false;
            }
        }

        private void CreateBRISARIAShapeObject()
        {
            // The new entity's type code comes from m_objCurrentEntity, and its position and size
            // come from the drawn rectangle.
            m_objCurrentShape.m_objEntity = m_objIProjectMgr.CreateEntity(m_objEditorEntity.GetPropertyValue("ProjectId"), m_objEditorEntity.GetPropertyValue("Id"), m_objCurrentEntity.EntityTypeCode, true);
            //Requirement is Coordinates and Lock value is the value that has to be returned even when Parition is created.
            m_objCurrentShape.m_objEntity.SetPropertyValue("Coordinates", m_objCurrentShape.m_objRectangleF.X.ToString() + "," + m_objCurrentShape.m_objRectangleF.Y.ToString());
            m_objCurrentShape.m_objEntity.SetPropertyValue("Size", m_objCurrentShape.m_objRectangleF.Width.ToString() + "," + m_objCurrentShape.m_objRectangleF.Height.ToString());

            // Text is assigned before the entity is attached, so it is set even if the attach
            // fails.
            AssignText(m_objCurrentShape);


            // As for a partition, a failed attach clears the flag; the shape stays off the canvas
            // list.
            m_blnEntityChangeBlockFlag = true;
            if (m_objIProjectMgr.AddToParent(m_objCurrentShape.m_objEntity, m_objEditorEntity))
            {
                // On success the shape is registered by Id before the flag is cleared and the
                // subscription added.
                m_objHtAllGraphicObjects.Add(m_objCurrentShape.m_objEntity.GetPropertyValue("Id"), m_objCurrentShape);
                m_blnEntityChangeBlockFlag = false;
                SubscribePropertyValueChanged(m_objCurrentShape.m_objEntity);
                //To Deselect all the Objects on the Canvas, when a new object is created, including Partition
                DeselectAll();
                m_arlstShape.Add(m_objCurrentShape);
                AddDeviceReferences(m_objCurrentShape);
                // Refresh repaints the control so the new shape shows at once.
                this.Refresh();
            }
            else
            {
                m_blnEntityChangeBlockFlag = false;
            }
        }



        #endregion Methods
    }
}

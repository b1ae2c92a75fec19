/*
 * Connects the editor control to the host's managers and keeps its canvas objects in step with
 * entity events. Added entities become canvas objects chosen by their rules-manager category. A
 * removed entity is deleted after it is made the only selection. A replaced entity takes over an
 * existing partition's position and size. Canvas objects are found by their entity's "Id" in
 * m_objHtAllGraphicObjects, and m_arlstListOfSelectedEntities holds the selection that the
 * z-order, delete, context and event-raising code reads. Connect assigns the infrastructure and
 * manager fields the other members call, so it needs to run before them; most methods report
 * exceptions to the exception manager instead of throwing.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace ToolFramework
{
    public partial class EditorControl: UserControl
    {
        #region Private Methods

        /// <summary>
        /// Fills and then outlines each plugin circle in m_objHtPlugInCircles, shifted by the zoom
        /// auto-scroll offsets so it lines up with the scrolled canvas; a null Graphics draws
        /// nothing. For example, a circle stored at (10, 20) with offsets (-5, 0) is drawn at (5,
        /// 20) at its stored width and height.
        /// </summary>
        private void DrawPlugInCircle(Graphics objGraphics)
        {
            string strMethodName = "DrawPlugInCircle";
            if (objGraphics != null)
            {
                try
                {
                    RectangleF objShapeRect;
                    foreach (PluginShape objPluginCircle in m_objHtPlugInCircles)
                    {
                        if (objPluginCircle != null)
                        {
                            // Only the position is offset; width and height are used as stored,
                            // with no zoom scaling applied here.
                            objShapeRect = new RectangleF(objPluginCircle.m_objRectF.X + m_fltZoomAutoScollX,
                                                      objPluginCircle.m_objRectF.Y + m_fltZoomAutoScrollY,
                                                      objPluginCircle.m_objRectF.Width, objPluginCircle.m_objRectF.Height);

                            // The fill is drawn before the border, so the outline stays visible on
                            // top of it.
                            objGraphics.FillEllipse(new SolidBrush(objPluginCircle.m_objFillColor), objShapeRect);
                            objGraphics.DrawEllipse(new Pen(objPluginCircle.m_objBorderColor),
                                            objShapeRect.X,objShapeRect.Y,objShapeRect.Width, objShapeRect.Height);

                        }
                    }

                }
                catch (Exception objException)
                {
                    // An exception ends the loop, so circles after the failing one are not drawn
                    // in this pass; it is reported, not rethrown.
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
                }
            }
        }


        /// <summary>
        /// Builds a new Partition for the entity and registers it on the canvas, giving it the
        /// shape category of the partition that was current before the call. Returns true only when
        /// the entity's rules category is "4" and every step completes without an exception. A null
        /// entity returns false and changes nothing. Any other category also returns false, but
        /// only after m_objCurrentPartition has already been replaced by an empty Partition.
        /// </summary>
        public bool AddReplacedPartition(Entity objEntity)
        {
            string strMethodName = "AddPartition";
            bool blnAdded = false;

            try
            {
                if (objEntity != null)
                {
                    // Read before the reset on the next line, because the new partition inherits
                    // this category instead of reading one from the entity.
                    enmShapeCategory enmShapeStyle = m_objCurrentPartition.m_enmShapeCategory;
                    // From here on, m_objCurrentPartition is a fresh Partition even when the
                    // category check below fails.
                    m_objCurrentPartition = new Partition();//clear object
                    string strCategory = m_objIRulesMgr.GetPropertyValue(objEntity.EntityTypeCode, "Category");
                    if (strCategory == "4")
                    {
                        // Defaults used when Coordinates or Size is missing or malformed: position
                        // (0, 0) and size 50 by 50.
                        Rectangle objRectangle = new Rectangle(0, 0, 50, 50);
                        string strCoordinates = objEntity.GetPropertyValue("Coordinates");
                        string strSize = objEntity.GetPropertyValue("Size");

                        if (strCoordinates != null && strCoordinates != Constants.EMPTY_STRING)
                        {
                            // Only a value with exactly one comma is parsed. For example, "120,80"
                            // gives X=120 and Y=80, while "120" or "1,2,3" keeps the default
                            // position.
                            if (strCoordinates.Split(',').Length == 2)
                            {
                                // A non-numeric part is reported and the method carries on. If X
                                // parses but Y fails, X keeps the new value and Y stays 0.
                                try
                                {
                                    objRectangle.X = Convert.ToInt32(strCoordinates.Split(',')[0]);
                                    objRectangle.Y = Convert.ToInt32(strCoordinates.Split(',')[1]);
                                }
                                catch (Exception err)
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Error while converting co-ordinates. Err: " + err, enmExceptionType.Others, "Help");
                                }
                            }
                        }
                        if (strSize != null && strSize != Constants.EMPTY_STRING)
                        {
                            if (strSize.Split(',').Length == 2)
                            {
                                try
                                {
                                    // Parsed by the same rule as the coordinates: "200,150" gives
                                    // width 200 and height 150, and a failed height leaves 50.
                                    objRectangle.Width = Convert.ToInt32(strSize.Split(',')[0]);
                                    objRectangle.Height = Convert.ToInt32(strSize.Split(',')[1]);
                                }
                                catch (Exception err)
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Error while converting size. Err: " + err, enmExceptionType.Others, "Help");
                                }
                            }
                        }
                        string strColor = objEntity.GetPropertyValue("BodyColor");
                        string strEntityImage = objEntity.GetPropertyValue("EntityImage");
                        m_objCurrentPartition.m_objRectangleF = objRectangle;
                        m_objCurrentPartition.m_objEntity = objEntity;
                        m_objCurrentPartition.m_strName = objEntity.GetPropertyValue("Name");
                        m_objCurrentPartition.m_enmShapeCategory = enmShapeStyle;
                        // The inherited category is written back to the entity, so its
                        // ShapeCategory property matches the partition that is drawn.
                        m_objCurrentPartition.m_objEntity.SetPropertyValue("ShapeCategory", enmShapeStyle.ToString());

                        if (strColor != null && strColor != Constants.EMPTY_STRING)
                        {
                            // ColorTranslator.FromHtml accepts values such as "#FF0000" or a
                            // colour name. A value it cannot read throws into the outer catch
                            // before the partition is added to any list, and the method returns
                            // false.
                            m_objCurrentPartition.m_cBodyColor = ColorTranslator.FromHtml(strColor);
                        }
                        // The image is loaded only when the path names an existing file; otherwise
                        // m_objImage is left as a new Partition sets it.
                        if (strEntityImage != null && File.Exists(strEntityImage))
                        {
                            m_objCurrentPartition.m_objImage = Image.FromFile(strEntityImage);
                        }

                        // The partition is added to the partition list and then stored in the
                        // graphic-object map under its entity Id. SelectEntity, SendToBack,
                        // BringToFront and the event handlers all find it through that Id.
                        m_arlstPartition.Add(m_objCurrentPartition);

                        // Marks the partition as linked. ReplacePartitionWithLinkedEntity refuses
                        // partitions with this flag, so the result of a replacement cannot itself
                        // be replaced through that method.
                        m_objCurrentPartition.m_blnIsRefEntityLinked = true;
                        m_objHtAllGraphicObjects.Add(m_objCurrentPartition.m_objEntity.GetPropertyValue("Id"), m_objCurrentPartition);

                        // Hooks PropertyValueChanged to this entity and to its child entities, so
                        // later property edits reach the editor.
                        SubscribePropertyValueChanged(m_objCurrentPartition.m_objEntity);

                        // The three move-tracking lists are cleared and then each receives a
                        // single entry for this partition. The entries are the partition's old
                        // rectangle, the devices inside it, and those devices' rectangles, all
                        // kept at index 0.
                        m_arlstDevicesToBeMovedWithPartition.Clear();
                        m_arlstOldRectOfDevices.Clear();
                        m_arlstOldEntityData.Clear();

                        m_arlstOldEntityData.Add(new EntityData(m_objCurrentPartition.m_objRectangleF, m_objCurrentPartition.GetType().ToString()));
                        //Get All the Devices with in this Partition and Store it
                        ArrayList arlstDevices = GetDevicesWithinAPartition(m_objCurrentPartition);
                        m_arlstDevicesToBeMovedWithPartition.Add(arlstDevices);
                        //Add all the Devices old Position in the arraylist
                        ArrayList arlstPreviousDevRect = new ArrayList();
                        // Rectangles are collected in the same order as arlstDevices, so index i
                        // of both lists refers to the same device.
                        foreach (Shape objShp in arlstDevices)
                        {
                            arlstPreviousDevRect.Add(objShp.m_objRectangleF);
                        }
                        m_arlstOldRectOfDevices.Add(arlstPreviousDevRect);
                        // The partition's references are added only after the tracking lists are
                        // filled, and the result becomes true only if this call does not throw.
                        AddPartitionReferences(m_objCurrentPartition);
                        
                        blnAdded = true;
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
            }
            return blnAdded ;
        }

        /// <summary>
        /// Returns six points that outline a drop shadow 5 units deep along the bottom and right
        /// edges, numbered as in the diagram below. For a rectangle at (10, 10) sized 100 by 40,
        /// the points are 0=(15, 50), 1=(110, 50), 2=(110, 15), 3=(115, 15), 4=(115, 55) and 5=(15,
        /// 55).
        /// </summary>
        private PointF[] GetShadowPoints(RectangleF objRectF)
        {
            string strMethodName = "GetShadowPoints";

            // A new PointF array starts as six (0, 0) points, so the method always returns six
            // points.
            PointF[] points = new PointF[6];
            int shadowSize = 5;

            try
            {
                //1---2
                //  /  |
                //0    3--4
                // \|    |
                //5-------
                //calculating position of shadow points
                points[0].X = objRectF.X + shadowSize;
                points[0].Y = objRectF.Y + objRectF.Height;

                points[1].X = objRectF.X + objRectF.Width;
                points[1].Y = objRectF.Y + objRectF.Height;

                points[2].X = objRectF.X + objRectF.Width;
                points[2].Y = objRectF.Y + shadowSize;

                // Points 3 and 4 step outward from points 2 and 1 by the shadow size, and point 5
                // drops below point 0. Together they give the shadow its 5-unit thickness on both
                // edges.
                points[3].X = points[2].X + shadowSize;
                points[3].Y = points[2].Y;

                points[4].X = points[1].X + shadowSize;
                points[4].Y = points[1].Y + shadowSize;

                points[5].X = points[0].X;
                points[5].Y = points[0].Y + shadowSize;
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
            }
            return points;
        }

        /// <summary>
        /// Swaps an unlinked partition for a new one built from objEntity. First the entity takes
        /// the old partition entity's Coordinates and Size. Then AddReplacedPartition builds and
        /// registers the new partition. On success, the old entity is removed from the editor
        /// entity's collection and RemoveOldPartitionReferences clears the old partition. Returns
        /// true only when all of this succeeds. When blnNeedToRaiseReplaceEvent is true, a
        /// ReplaceCompleted event is raised carrying the old entity first and the new entity
        /// second; EntityReplaced_Editor reads them in that order.
        /// </summary>
        private bool ReplacePartitionWithLinkedEntity(Partition objPartition, Entity objEntity, bool blnNeedToRaiseReplaceEvent)
        {
            bool blnReplaced = false;
            string strMethodName = "ReplacePartitionWithLinkedEntity";
            // A null argument and an already linked partition both end in the "Object is already
            // linked" warning below.
            if (objPartition != null && objEntity != null && !objPartition.m_blnIsRefEntityLinked)
            {
                // A circle partition is accepted even when the new entity has no ShapeCategory
                // value. Any other shape needs the entity to have one; otherwise the
                // ENTITY_DOESNOT_SUPPORT_CIRCLE message is shown.
                if (objEntity.GetPropertyValue("ShapeCategory") != null || objPartition.m_enmShapeCategory == enmShapeCategory.Circle)
                {
                    try
                    {
                        // Position and size are copied onto the entity first, because
                        // AddReplacedPartition builds the new rectangle from these two properties.
                        objEntity.SetPropertyValue("Coordinates", objPartition.m_objEntity.GetPropertyValue("Coordinates"));

                        objEntity.SetPropertyValue("Size", objPartition.m_objEntity.GetPropertyValue("Size"));

                        // AddReplacedPartition takes its shape category from
                        // m_objCurrentPartition, not from objPartition, so the new partition gets
                        // the category of whichever partition is current at this moment.
                        if (AddReplacedPartition(objEntity))
                        {
                            if (blnNeedToRaiseReplaceEvent)
                            {
                                EntityCollection objEntityCollection = new EntityCollection();
                                objEntityCollection.Add(objPartition.m_objEntity);
                                objEntityCollection.Add(objEntity);
                                EntityEventArgs objEntityArgs = new EntityEventArgs();
                                // EntityOnEvent is the editor entity, not either of the replaced
                                // entities; EntityReplaced_Editor accepts the event only when this
                                // matches its own editor entity.
                                objEntityArgs.EntityOnEvent = m_objEditorEntity;
                                // Tagging the event with the active view lets
                                // EntityReplaced_Editor in this same view ignore it.
                                objEntityArgs.SourceViewName = m_strActiveView;
                                objEntityArgs.SourceWindowType = enmWindowType.Editor;
                                objEntityArgs.EntitiesOnEvent = objEntityCollection;
                                objEntityArgs.EventCode = 196;
                                objEntityArgs.EventName = "ReplaceCompleted";

                                m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(this,objEntityArgs );
                            }
                            // Guarded by Contains, so an old entity that is already gone from the
                            // collection is simply left alone.
                            if (m_objEditorEntity.EntityCollection.Contains(objPartition.m_objEntity))
                            {
                                m_objEditorEntity.EntityCollection.Remove(objPartition.m_objEntity);
                            }
                            RemoveOldPartitionReferences(objPartition.m_objRectangleF, objPartition);
                            blnReplaced = true;
                        }
                    }
                    catch (Exception objException)
                    {
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException.Message, enmExceptionType.Others, "Help");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, m_objRM.GetString("ENTITY_DOESNOT_SUPPORT_CIRCLE"), enmExceptionType.Info, Constants.EMPTY_STRING);
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Object is already linked", enmExceptionType.Info, Constants.EMPTY_STRING, "warning");
            }
            return blnReplaced;
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Marks the canvas object for the entity's Id as selected or unselected, appends it to the
        /// selection list and its rectangle to m_arlstOldEntityData, then repaints. Unselected
        /// first clears the whole selection with DeselectAll, then still appends the object with
        /// its flag set to false. An entity with no Id, or with no matching canvas object, changes
        /// nothing beyond that deselect.
        /// </summary>
        public void SelectEntity(Entity objEntity,enmSelectInfoType enmInfoType)
        {
            string strMethodName = "SelectEntity";
            bool blnIsSelected =false ;

            // Any other enmSelectInfoType value leaves blnIsSelected false and does not clear the
            // selection.
            switch (enmInfoType)
            {
                case enmSelectInfoType.Selected:
                    blnIsSelected = true;
                    break;
                case enmSelectInfoType.Unselected:
                    blnIsSelected = false;
                    DeselectAll();
                    break;
            }

            if (objEntity != null)
            {
                string strId = objEntity.GetPropertyValue("Id");
                if (strId != null && strId != Constants.EMPTY_STRING)
                {
                    object objGraphicObject = m_objHtAllGraphicObjects[strId];
                    try
                    {
                        if (objGraphicObject != null)
                        {
                            // The switch compares the exact runtime type name, so a subclass of
                            // Shape or Partition matches neither case. Such an object is not added
                            // to the selection, but the canvas is still refreshed.
                            switch (objGraphicObject.GetType().ToString())
                            {
                                case SHAPE_TYPE_NAME:
                                    Shape objShape = (Shape)objGraphicObject;
                                    objShape.m_blnIsSelected = blnIsSelected;
                                    m_arlstListOfSelectedEntities.Add(objShape);
                                    m_arlstOldEntityData.Add(new EntityData(objShape.m_objRectangleF, objShape.GetType().ToString()));
                                    break;
                                case PARTITION_TYPE_NAME:
                                    Partition objPartition = (Partition)objGraphicObject;
                                    objPartition.m_blnIsSelected = blnIsSelected;
                                    m_arlstListOfSelectedEntities.Add(objPartition);
                                    m_arlstOldEntityData.Add(new EntityData(objPartition.m_objRectangleF, objPartition.GetType().ToString()));
                                    break;
                            }
                            DoRefresh();
                        }
                    }
                    catch (Exception objException)
                    {
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
                    }
                }
            }
        }

        /// <summary>
        /// Makes the entity's canvas object the only selection and the current shape or partition,
        /// then calls SentToBackHandler. The setup has to come first because the handler receives
        /// null sender and arguments and so gets nothing that identifies the object. Returns false
        /// for a null entity, an unknown Id or a caught exception.
        /// </summary>
        public bool SendToBack(Entity objEntity)
        {
            bool blnSentToBack = false;
            string strMethodName = "SendToBack";

            if (objEntity != null)
            {
                try
                {
                    object objGraphicObject = m_objHtAllGraphicObjects[objEntity.GetPropertyValue("Id")];
                    if (objGraphicObject != null)
                    {
                        DeselectAll();
                        m_arlstListOfSelectedEntities.Add(objGraphicObject);

                        // The two type checks are independent. An object matching neither leaves
                        // the current shape and partition unchanged, and the handler still runs.
                        if (objGraphicObject.GetType().ToString() == SHAPE_TYPE_NAME)
                        {
                            m_objCurrentShape = (Shape)objGraphicObject;
                        }
                        if (objGraphicObject.GetType().ToString() == PARTITION_TYPE_NAME)
                        {
                            m_objCurrentPartition = (Partition)objGraphicObject;
                        }

                        SentToBackHandler(null, null);

                        blnSentToBack = true;
                    }
                }
                catch (Exception objException)
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
                }
            }

            return blnSentToBack;
        }

        /// <summary>
        /// Works like SendToBack but calls BringToFrontHandler: same Id lookup, same selection
        /// reset and current-object assignment before the argument-less handler call, and the same
        /// meaning for the return value.
        /// </summary>
        public bool BringToFront(Entity objEntity)
        {
            bool blnBroughtToFront = false;
            string strMethodName = "BringToFront";

            if (objEntity != null)
            {
                try
                {
                    object objGraphicObject = m_objHtAllGraphicObjects[objEntity.GetPropertyValue("Id")];
                    if (objGraphicObject != null)
                    {
                        DeselectAll();
                        m_arlstListOfSelectedEntities.Add(objGraphicObject);

                        if (objGraphicObject.GetType().ToString() == SHAPE_TYPE_NAME)
                        {
                            m_objCurrentShape = (Shape)objGraphicObject;
                        }
                        if (objGraphicObject.GetType().ToString() == PARTITION_TYPE_NAME)
                        {
                            m_objCurrentPartition = (Partition)objGraphicObject;
                        }

                        BringToFrontHandler(null, null);
                        blnBroughtToFront = true;
                    }
                }
                catch (Exception objException)
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
                }
            }

            return blnBroughtToFront;
        }

        /// <summary>
        /// Recursively hooks PropertyValueChanged to the first property-value-changed framework
        /// event of the entity and of every entity below it in EntityCollection. The return value
        /// reports only the top entity: true when it had such an event, whatever happened for its
        /// children. Each recursive call has its own catch, so a failure on one child does not stop
        /// its siblings.
        /// </summary>
        public bool SubscribePropertyValueChanged(Entity objEntity)
        {
            string strMethodName = "SubscribePropertyValueChanged";
            bool blnSubscribed = false;
            try
            {
                if (objEntity != null)
                {
                    for (int intCount = 0; intCount < objEntity.FrameworkEventCollection.Count; intCount++)
                    {
                        if (objEntity.FrameworkEventCollection[intCount].EventCode == Constants.EVENT_FRAMEWORK_PROPERTYVALUECHANGED)
                        {
                            // Removing the handler before adding it keeps a single subscription
                            // from this control when the method is called again for an entity that
                            // is already hooked.
                            objEntity.FrameworkEventCollection[intCount].TFEvent -= new TFEvent(PropertyValueChanged);

                            objEntity.FrameworkEventCollection[intCount].TFEvent += new TFEvent(PropertyValueChanged);

                            blnSubscribed = true;
                            break;
                        }
                    }
                    for (int intCount = 0; intCount < objEntity.EntityCollection.Count; intCount++)
                    {
                        // The "as" cast gives null for an item that is not an Entity, and the
                        // recursive call does nothing for null.
                        SubscribePropertyValueChanged(objEntity.EntityCollection[intCount] as Entity);
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, objException, enmExceptionType.Others, " ");
            }
            return blnSubscribed;
        }

        public void EntityAddedBeginEvent(object sender, EntityEventArgs args)
        {
            // Never vetoes: every add request is allowed to go ahead.
            args.Cancel = false;
        }

        /// <summary>
        /// Before an entity is removed, raises a delete request for every connection of the selected shapes
        /// that is not itself selected and has not been deleted yet
        /// </summary>
        public void EntityRemovedBeginEvent(object sender, EntityEventArgs args)
        {
            // The removal itself is never cancelled; the loop below only raises extra Delete
            // requests.
            args.Cancel = false;
            Entity objEntity = args.EntityOnEvent;

            for (int intCount = 0; intCount <= m_arlstListOfSelectedEntities.Count - 1; intCount++)
            {
                // Selected items that are not Shape instances give null here and are skipped.
                Shape objShape = m_arlstListOfSelectedEntities[intCount] as Shape;
                if (objShape != null && objShape.m_arlstListOfConnections != null)
                {
                    for (int intConnCount = 0; intConnCount < objShape.m_arlstListOfConnections.Count; intConnCount++)
                    {
                        Connection objConnection = (Connection)objShape.m_arlstListOfConnections[intConnCount];
                        // A connection is skipped when it has already been requested for deletion,
                        // when it is the entity being removed (compared by Name), or when it is
                        // itself selected. As a result, a connection joining two selected shapes
                        // gets only one Delete event.
                        if (!m_lstDelectedConnections.Contains(objConnection)
                                && objEntity.Name != objConnection.m_objEntity.Name
                                && !m_arlstListOfSelectedEntities.Contains(objConnection))
                        {
                            EntityCollection objEntityCollection = new EntityCollection();
                            objEntityCollection.Add(objConnection.m_objEntity);
                            EntityEventArgs objEntityArgs = new EntityEventArgs();
                            objEntityArgs.EntityOnEvent = m_objEditorEntity;
                            objEntityArgs.SourceViewName = m_strActiveView;
                            objEntityArgs.SourceWindowType = enmWindowType.Editor;
                            objEntityArgs.EntitiesOnEvent = objEntityCollection;
                            objEntityArgs.EventCode = 169;
                            objEntityArgs.EventName = "Delete";
                            objEntityArgs.MultipleSelection = true;
                            objEntityArgs.Parent = m_objEditorEntity;
                            objEntityArgs.ParentId = m_objEditorEntity.GetPropertyValue("ParentId");

                            // The connection is recorded before the event is raised, so any call
                            // to this method made while the event is being handled already skips
                            // it.
                            m_lstDelectedConnections.Add(objConnection);
                            m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(this, objEntityArgs);
                        }
                    }
                }
            }
        }

        private void SubscribeShowProperties()
        {
            // UnSubscribeShowProperties removes this same delegate object, so both methods have to
            // use the m_objTFEventShowProp field.
            m_objIToolInfrastructure.GetIToolEventMgr().SubscribeEvent("ShowProperties", m_objTFEventShowProp);
        }

        public void UnSubscribeShowProperties()
        {
            m_objIToolInfrastructure.GetIToolEventMgr().UnsubscribeEvent("ShowProperties", m_objTFEventShowProp);
        }

        /// <summary>
        /// When several entities are shown together and exactly one of them is a specification entity with
        /// at least one equipment entity beside it, the show properties request is raised again for that
        /// specification entity alone, provided it is a child of the editor entity
        /// </summary>
        private void ShowProperties(object sender, EntityEventArgs args)
        {
            // A null collection or a single entity is left alone; only requests with several
            // entities are narrowed.
            if (args.EntitiesOnEvent != null && args.EntitiesOnEvent.Count > 1)
            {
                int intParCount = 0;          //intParCount stores the number of parent entity
                int intChlCount = 0;           //intChlCount stores the number of child entity
                Entity objEntTemp = null;


                // Counts entities of category "4" and "3" and ignores every other category. With
                // several category "4" entities, objEntTemp ends up as the last one, but the count
                // check below then blocks the re-raise.
                for (int intCounter = 0; intCounter < args.EntitiesOnEvent.Count; intCounter++)
                {
                    string strCategory = m_objIRulesMgr.GetPropertyValue(args.EntitiesOnEvent[intCounter].EntityTypeCode, "Category");

                    if (strCategory == "4")  //For Device Plan editor entity
                    {
                        intParCount++;
                        objEntTemp = args.EntitiesOnEvent[intCounter];
                    }
                    else if (strCategory == "3") //For Device Plan editor device
                    {
                        intChlCount++;
                    }
                }
                // For example, one category "4" entity plus two category "3" entities passes this
                // check. Two category "4" entities, or a single one with no category "3" entity,
                // does not.
                if (intParCount == 1 && intChlCount > 0)
                {
                    //this entity has a parent and we have to update entity info; eg:a prop entity has a body and a circle entity as its children
                    if (m_objEditorEntity.GetPropertyValue("Id") == objEntTemp.GetPropertyValue("ParentId"))
                    {
                        // The new arguments copy the routing, menu and root data but carry only
                        // the single entity, with EntitiesOnEvent null and MultipleSelection
                        // false.
                        EntityEventArgs objNewEntityArgs = new EntityEventArgs();
                        objNewEntityArgs.EntitiesOnEvent = null;
                        objNewEntityArgs.EntityOnEvent = objEntTemp;
                        objNewEntityArgs.EventCode = args.EventCode;
                        objNewEntityArgs.EventName = args.EventName;
                        objNewEntityArgs.MenuItems = args.MenuItems;
                        objNewEntityArgs.Parent = args.Parent;
                        objNewEntityArgs.ParentId = args.ParentId;
                        objNewEntityArgs.Root = args.Root;
                        objNewEntityArgs.RootId = args.RootId;
                        objNewEntityArgs.SourceViewName = args.SourceViewName;
                        objNewEntityArgs.SourceWindowType = args.SourceWindowType;
                        objNewEntityArgs.MultipleSelection = false;
                        objNewEntityArgs.EntityType = args.EntityType;

                        // The re-raised event has EntitiesOnEvent null, so if it reaches this
                        // handler again the first check stops it and it is not re-raised in a
                        // loop.
                        m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(sender, objNewEntityArgs);	//Raises Show Properties event
                    }
                }
            }

        }

        /// <summary>
        /// Clears the multi-select flag and then shows the menu at the given point in this
        /// control's coordinates. Only the last item is checked, so at most one trailing separator
        /// is removed before showing.
        /// </summary>
        private void ShowContextMenu(System.Drawing.Point ContextMenuPoint)
        {
            string strMethodName = "ShowContextMenu";
            try
            {
                m_blnIsMultiSelected = false;

                if (m_objContextMenu.MenuItems.Count > 0 && m_objContextMenu.MenuItems[m_objContextMenu.MenuItems.Count - 1].Text == Constants.MENU_SEPARATOR_TEXT)
                {
                    m_objContextMenu.MenuItems.RemoveAt(m_objContextMenu.MenuItems.Count - 1);
                }

                m_objContextMenu.Show(this, ContextMenuPoint);
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
            }
        }

        /// <summary>
        /// Rotate, mirror and link menu codes do nothing here. Any other code is treated as a
        /// plugin event: the menu name is matched against the plugin events of the selected shape's
        /// entity, and the first match's event code is passed to HandleCustomEvent. A name with no
        /// match does nothing.
        /// </summary>
        public void ContextMenuItem(object Sender, MenuDetails objMenuDetails)
        {
            string strMethodName = "ShowContextMenu";
            string strEventName =Constants.NULL_STRING;

            try
            {
                switch (objMenuDetails.MenuCode)
                {
                    case ((int)enmMenu.Rotate90Clockwise):

                        break;

                    case ((int)enmMenu.Rotate90AntiClockWise):
                        break;

                    case ((int)enmMenu.MirrorAlongX):
                        break;

                    case ((int)enmMenu.MirrorAlongY):
                        break;
                    case ((int)enmMenu.LinkEntity):
                        break;
                    default:
                        // -1 stands for "not found", so a plugin event whose code is below 0 is
                        // never invoked from here.
                        int intEventCode = -1;
                        for (int intCounter = 0; intCounter < m_objSelectedBaseShp.m_objEntity.PluginEventCollection.Count; intCounter++)
                        {
                            if (m_objSelectedBaseShp.m_objEntity.PluginEventCollection[intCounter].Name == objMenuDetails.MenuName)
                            {
                                intEventCode = m_objSelectedBaseShp.m_objEntity.PluginEventCollection[intCounter].EventCode;
                                break;
                            }
                        }
                        if (intEventCode > -1)
                        {
                            HandleCustomEvent(intEventCode, m_objSelectedBaseShp.m_objEntity);
                        }
                        
                        break;
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
            }
        }

        /// <summary>
        /// Activates the dock window two parent levels up through the document manager, then
        /// rebuilds the context menu and after it the current context. UpdateCurrentContext copies
        /// m_objArrayContextMenu into the context it sends. blnChild chooses between a selection
        /// context and the editor entity's own context. Nothing happens when the control has no
        /// parent.
        /// </summary>
        private void SetContext(bool blnChild)
        {
            string strMethodName = "ShowContextMenu";

            if (this.Parent != null)
            {
                try
                {
                    m_objIToolInfrastructure.GetIMainFrame().GetIDocumentMgr().CustomDockWindow_Activated(this.Parent.Parent, new EventArgs());
                    UpdateCurrentContextMenu(blnChild);
                    UpdateCurrentContext(blnChild);
                }
                catch (Exception objException)
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
                }
            }
        }

        /// <summary>
        /// Sends the main frame a context holding the entities of all selected objects: connections
        /// first, then the rest in selection order, each entity only once. MultipleSelection is set
        /// only when more than one object is selected, and nothing is sent when the selection is
        /// empty.
        /// </summary>
        private void SetSelectedEntityContext()
        {
            if (m_arlstListOfSelectedEntities.Count > 0)
            {
                EntityEventArgs objEntityEventArgs = new EntityEventArgs();
                EntityCollection objEntityCollection = new EntityCollection();

                for (int intInnerCount = 0; intInnerCount < m_arlstListOfSelectedEntities.Count; intInnerCount++)
                {
                    if (((BaseShape)m_arlstListOfSelectedEntities[intInnerCount]).ShapeType == CanvasShapeType.Connection)
                    {
                        objEntityCollection.Add(((BaseShape)m_arlstListOfSelectedEntities[intInnerCount]).m_objEntity);
                    }
                }
                for (int intInnerCount = 0; intInnerCount < m_arlstListOfSelectedEntities.Count; intInnerCount++)
                {
                    // Contains skips connections already added in the first pass, as well as any
                    // entity shared by two selected objects.
                    if (!objEntityCollection.Contains(((BaseShape)m_arlstListOfSelectedEntities[intInnerCount]).m_objEntity))
                    {
                        //connections are added first, then the remaining entities
                        objEntityCollection.Add(((BaseShape)m_arlstListOfSelectedEntities[intInnerCount]).m_objEntity);
                    }
                }
                objEntityEventArgs.Parent = m_objEditorEntity;
                objEntityEventArgs.SourceViewName = m_strActiveView;
                if (m_arlstListOfSelectedEntities.Count > 1)
                {
                    objEntityEventArgs.MultipleSelection = true;
                }
                objEntityEventArgs.EntitiesOnEvent = objEntityCollection;

                m_objIToolInfrastructure.GetIMainFrame().SetContext(this, objEntityEventArgs);
            }
        }

        /// <summary>
        /// Replaces m_objCurrentContext with new arguments on every call and passes them to the
        /// tool infrastructure. With bChild true and a non-empty selection, the context lists the
        /// selected entities (connections first) under the editor entity as parent and sets
        /// MultipleSelection to true, even for a single object. Otherwise it describes the editor
        /// entity itself with no parent. Root and RootId come from the active project.
        /// </summary>
        private void UpdateCurrentContext(bool bChild)
        {
            string strMethodName = "UpdateCurrentContext";

            // Created before the try block, so after an exception m_objCurrentContext holds a new,
            // partly filled object rather than the previous context.
            m_objCurrentContext = new EntityEventArgs();

            try
            {
                if (m_arlstListOfSelectedEntities.Count > 0 && bChild != false)
                {
                    //resetting them on every event raise

                    m_objCurrentContext.MultipleSelection = true;
                    //can show PoperityGrid
                    EntityCollection objEntityCollection = new EntityCollection();
                    for (int intInnerCount = 0; intInnerCount < m_arlstListOfSelectedEntities.Count; intInnerCount++)
                    {
                        //connections are added to the collection before the other entities
                        if (((BaseShape)m_arlstListOfSelectedEntities[intInnerCount]).ShapeType == CanvasShapeType.Connection)
                        {
                            objEntityCollection.Add(((BaseShape)m_arlstListOfSelectedEntities[intInnerCount]).m_objEntity);
                        }
                    }
                    for (int intInnerCount = 0; intInnerCount < m_arlstListOfSelectedEntities.Count; intInnerCount++)
                    {
                        if (!objEntityCollection.Contains(((BaseShape)m_arlstListOfSelectedEntities[intInnerCount]).m_objEntity))
                        {
                            objEntityCollection.Add(((BaseShape)m_arlstListOfSelectedEntities[intInnerCount]).m_objEntity);
                        }
                    }
                    m_objCurrentContext.EntitiesOnEvent = objEntityCollection;      //child which is selected
                    m_objCurrentContext.Parent = m_objEditorEntity; //parent entity of child 
                    // In both branches, ParentId is the editor entity's own ParentId, not the
                    // editor entity's Id.
                    m_objCurrentContext.ParentId = m_objEditorEntity.GetPropertyValue("ParentId");
                }
                else
                {
                    //resetting them on every event raise
                    m_objCurrentContext.MultipleSelection = false;
                    m_objCurrentContext.EntityOnEvent = m_objEditorEntity;
                    m_objCurrentContext.Parent = null;
                    m_objCurrentContext.ParentId = m_objEditorEntity.GetPropertyValue("ParentId");
                }

                m_objCurrentContext.Root = m_objIProjectMgr.GetActiveProject();
                m_objCurrentContext.RootId = m_objIProjectMgr.GetActiveProject().GetPropertyValue("Id");
                m_objCurrentContext.SourceWindowType = enmWindowType.Editor;
                m_objCurrentContext.SourceViewName = m_strActiveView;
                m_objCurrentContext.MenuItems = m_objArrayContextMenu;
                
                if (m_objIToolInfrastructure != null)
                {
                    m_objIToolInfrastructure.SetContext(this, m_objCurrentContext);
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
            }
        }//ends UpdateCurrentContext()

        private void HandleCustomEvent(int EventCode, Entity objEntity)
        {
            // Invokes every handler subscribed to the plugin event with the given code of the entity

            string strMethodName = "HandleCustomEvent";

            try
            {
                if (objEntity != null)
                {
                    // The event is looked up by code. A missing event, or one with no subscribers,
                    // produces the "Events not Found" warning instead.
                    Event objEvent = objEntity.PluginEventCollection.GetEvent(EventCode);

                    if (objEvent != null && objEvent.TFEvent != null)
                    {
                        // Each subscriber is called separately with its own new arguments, with
                        // Result starting as true and the sender null. One handler's changes to
                        // its arguments therefore never reach the next handler.
                        foreach (TFEvent evt in objEvent.TFEvent.GetInvocationList())
                        {
                            EntityEventArgs objEvntArgs = new EntityEventArgs();
                            objEvntArgs.AttributeOnEvent = null;
                            objEvntArgs.PropertyOnEvent = null;
                            objEvntArgs.EventCode = objEvent.EventCode;
                            objEvntArgs.EventName = objEvent.Name;
                            objEvntArgs.EntityOnEvent = objEntity;
                            objEvntArgs.Result = true;

                            // An exception thrown by one handler ends the loop, so the handlers
                            // after it are not called.
                            evt((object)null, objEvntArgs);
                            objEvntArgs = null;
                        }
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Events not Found", enmExceptionType.Others, "", "warning");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Invalid Entity", enmExceptionType.Others, "", "warning");
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
            }
        }

        #region Connection Handling

        /// <summary>
        /// Adds a Lock item when the shape has no lock mode set, and otherwise an Unlock item when
        /// the lock test passes. The localized text serves as the item's name and is also the entry
        /// appended to objContextMenuList, which keeps the menu and the list in step.
        /// </summary>
        private void AddLockUnlockItemToContextMenu(BaseShape objBaseShape, ref ContextMenu objContextMenu, ref ArrayList objContextMenuList )
        {
            if (objBaseShape.LockOptions == EntityLockMode.NotSet)
            {
                MenuItem mnuLock = new MenuItem(m_objRM.GetString("LOCK"));
                mnuLock.Name = m_objRM.GetString("LOCK");
                mnuLock.Click += new System.EventHandler(LockHandler);
                objContextMenu.MenuItems.Add(mnuLock);
                objContextMenuList.Add(m_objRM.GetString("LOCK"));
            }
            else if (IsEditorEntityLocked(objBaseShape.LockOptions, EntityLockMode.All) | (objBaseShape.LockOptions | EntityLockMode.All) == EntityLockMode.All)
            {
                MenuItem mnuUnLock = new MenuItem(m_objRM.GetString("UNLOCK"));
                mnuUnLock.Name = m_objRM.GetString("UNLOCK");
                mnuUnLock.Click += new System.EventHandler(UnlockHandler);
                objContextMenu.MenuItems.Add(mnuUnLock);
                objContextMenuList.Add(m_objRM.GetString("UNLOCK"));
            }
        }
        #endregion
        /// <summary>
        /// Connects to Editor Control. 
        /// </summary>
        /// <param name="objIToolInfrastructure">Instance of IToolInfrastructure, through which plugin can access the host's interface </param>
        /// <param name="objEntity"> Selected entity for PlanEditor Plugin</param>
        /// <param name="strViewName">View in which Plan editor resides</param> 
        public void Connect(IToolInfrastructure objIToolInfrastructure, Entity objEntity, string strViewName)
        {
            string strMethodName = "Connect";
            try
            {
                m_objIToolInfrastructure = objIToolInfrastructure;
                // The entity, project and rules managers all come from the plugin container; the
                // exception manager comes directly from the infrastructure.
                m_objIEntityMgr = objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr();
                m_objIProjectMgr = objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
                m_objIExceptionMgr = objIToolInfrastructure.GetIExceptionMgr();
                m_objIRulesMgr = objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
                m_objEditorEntity = objEntity;
                m_strActiveView = strViewName;
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
            }
        }

        /// <summary>
        /// Used to Localize the Plan Editor dll for the selected culture option
        /// </summary>
        /// <param name="objCultureInfo"> Culture info to apply </param>
        /// <param name="objRM"> Resource manager </param>
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            string strMethodName = "Localize";
            // If either argument is null, the current resource manager and culture stay unchanged.
            if (objCultureInfo != null && objRM != null)
            {
                try
                {
                    // m_objRM is the resource manager that every GetString call in this control
                    // reads, for example LOCK, UNLOCK and ENTITY_DOESNOT_SUPPORT_CIRCLE.
                    m_objRM = objRM;
                    m_objCultureInfo = objCultureInfo;
                    // Only the calling thread's culture is changed; other threads keep their own
                    // formatting and UI culture.
                    Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                    Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
                }
                catch (Exception objException)
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
                }
            }
        } //ends   public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)

        /// <summary>
        /// Handle Entity Added event - in Editor when the entity is Added in ToolWindow
        /// </summary>
        /// <param name="sender"> event raiser </param>
        /// <param name="e"> Event Argument which carries added entity and suffecient informations for further processing</param>
        public void EntityAdded_Editor(object sender, EntityEventArgs e)
        {
            string strMethodName = "EntityAdded_Editor";
            Entity objEntity = e.EntityOnEvent;

            try
            {
                // The active event code comes from the memory manager's event context; entities
                // added while a paste or paste special is in progress are not drawn by this
                // handler.
                int intActiveEvent = m_objIToolInfrastructure.GetIMemoryMgr().GetEventContext().EventCode;

                // Only direct children of this editor's entity are drawn, and while
                // m_blnEntityChangeBlockFlag is set the event is ignored entirely.
                if (intActiveEvent != Constants.MENU_CODE_PASTESPECIAL
                        && intActiveEvent != Constants.MENU_CODE_PASTE
                        && objEntity.ParentEntity == m_objEditorEntity && !m_blnEntityChangeBlockFlag)
                {
                    // false tells the create methods that the entity is new rather than one loaded
                    // as an existing object.
                    CreateCanvasObjects(objEntity, false);

                    m_blnMouseUpPending = false;
                    // After the object is created, the selection context is refreshed with the
                    // child flag, the colour toolbar state is updated and the canvas is repainted.
                    SetContext(true);
                    m_objRulerCtrl.EnableDisableColorToolBar();

                    DoRefresh();
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
            }
        } //ends public void EntityAdded_Editor(object sender,EntityEventArgs args) End Sub 
        
        /// <summary>
        /// Handle Entity Removed event - in Editor when the entity is Deleted
        /// </summary>
        /// <param name="sender"> event raiser </param>
        /// <param name="e"> Event Argument which carries removed entity and suffecient informations for further processing</param>
        public void EntityRemoved_Editor(object sender, EntityEventArgs e)
        {
            string strMethodName = "EntityRemoved_Editor";
            Entity objEntity = e.EntityOnEvent;

            try
            {
                if (objEntity != null && !m_blnEntityChangeBlockFlag)
                {
                    //Object whose Id is same as the one which is deleted is added to m_arlstListOfSelectedEntities
                    m_arlstListOfSelectedEntities.Clear();
                    object objSelectedObject = m_objHtAllGraphicObjects[objEntity.GetPropertyValue("Id")];
                    if (objSelectedObject != null && !m_arlstListOfSelectedEntities.Contains(objSelectedObject))
                    {
                        m_arlstListOfSelectedEntities.Add(objSelectedObject);
                    }
                    // deleteToolStripMenuItem_Click runs with the selection holding only this
                    // object, or holding nothing when the Id has no canvas object.
                    deleteToolStripMenuItem_Click(null, null);
                    if (objSelectedObject != null)
                    {
                        // The map entry is removed only after the delete handler has run, and only
                        // when a canvas object was found.
                        m_objHtAllGraphicObjects.Remove(objEntity.GetPropertyValue("Id"));
                    }
                    DoRefresh();
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
            }
        }

        /// <summary>
        /// Handle Entity Replaced event raised from another view - replaces the partition of the old entity
        /// with the new entity, which takes over the coordinates and size of the old one
        /// </summary>
        /// <param name="sender"> event raiser </param>
        /// <param name="e"> Event Argument which carries 2 entities-old entity and entity to be replaced with</param>
        public void EntityReplaced_Editor(object sender, EntityEventArgs e)
        {
            string strMethodName = "EntityReplaced_Editor";
            EntityCollection objEntityCollection = e.EntitiesOnEvent;

            try
            {
                if (objEntityCollection != null && e.EntityOnEvent != null && e.SourceViewName != null)
                {
                    // The event is accepted only when it carries at least two entities, names this
                    // editor's entity and comes from another view. That is how the view that
                    // raised ReplaceCompleted ignores its own event.
                    if (objEntityCollection.Count > 1 && e.EntityOnEvent == m_objEditorEntity && e.SourceViewName != m_strActiveView)
                    {
                        object objSelectedObject = m_objHtAllGraphicObjects[objEntityCollection[0].GetPropertyValue("Id")];

                        if (objSelectedObject != null)
                        {
                            // The object stored under the old entity's Id is cast to Partition; a
                            // different object type throws here and the catch below reports it.
                            Partition objPartition = (Partition)objSelectedObject;
                            Entity objNewEntity = objEntityCollection[1];

                            // Passing false stops ReplacePartitionWithLinkedEntity from raising
                            // ReplaceCompleted again, so views do not keep echoing the same
                            // replacement back and forth.
                            ReplacePartitionWithLinkedEntity(objPartition, objNewEntity, false);

                            DoRefresh();
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Others, "Help");
            }
        }

        /// <summary>
        /// Creates the canvas object for an entity by its rules category: "3" goes to
        /// CreateCanvasShapeObject, "4" to one of the partition creators and "5" to
        /// CreateCanvasConnectionObject. Any other category creates nothing. Coordinates and Size
        /// are read once and passed on as raw strings. Each case has its own catch, so the reported
        /// message names the kind of object that failed.
        /// </summary>
        private void CreateCanvasObjects(Entity objTempEntity, bool isExistingObject)
        {
            string strMethodName = "CreateCanvasObject";

            string strCoordinates = objTempEntity.GetPropertyValue("Coordinates");
            string strSize = objTempEntity.GetPropertyValue("Size");

            // The category comes from the rules for the entity's type code, not from a property of
            // the entity itself.
            string strCategory = m_objIRulesMgr.GetPropertyValue(objTempEntity.EntityTypeCode, "Category");

            #region Creates Shape Object
            switch (strCategory)
            {
                case "3":
                        try
                        {
                            CreateCanvasShapeObject(strCoordinates, strSize, objTempEntity, isExistingObject);
                        }
                        catch (Exception objException)
                        {
                            m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Shape entity cannot be added to editor. Err: " + objException, enmExceptionType.Others, "Help");
                        }
                    break;
                case "4":
                    try
                    {
                        // Every ShapeCategory value other than the Unknown name takes the ordinary
                        // partition path and updates the rotate state. This includes a missing
                        // value, because null never equals that string. Only an explicit Unknown
                        // goes to CreateCanvasFHDPartitionObject.
                        if (objTempEntity.GetPropertyValue("ShapeCategory") != enmShapeCategory.Unknown.ToString())
                        {
                            CreateCanvasPartitionObject(strCoordinates, strSize, objTempEntity, isExistingObject);
                            m_objRulerCtrl.EnableDisableRotate();
                        }
                        else
                        {
                            CreateCanvasFHDPartitionObject(strCoordinates, strSize, objTempEntity, isExistingObject);
                        }
                    }
                    catch (Exception objException)
                    {
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Partition entity cannot be added to editor. Err: " + objException, enmExceptionType.Others, "Help");
                    }
                    break;
                case "5":
                    //Create Canvas Connection Object
                    try
                    {
                        CreateCanvasConnectionObject(strCoordinates, strSize, objTempEntity, isExistingObject);
                    }
                    catch (Exception objException)
                    {
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Connection entity cannot be added to editor. Err: " + objException, enmExceptionType.Others, "Help");
                    }
                    break;
            }
            #endregion
        } //ends private void CreateCanvasObjects(Entity objTempEntity, bool isExistingObject)

        #endregion Public Methods
    }
}

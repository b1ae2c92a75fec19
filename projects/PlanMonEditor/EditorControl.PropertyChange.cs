/*
 * Finishes drawing connections and freehand areas from mouse clicks, and keeps drawn objects in
 * step with their backing entities. The two creation methods run once per click. Each click either
 * adds a segment to the in-progress GraphicsPath or, when it lands on a target (a shape corner for
 * a connection, the start point for an area), creates an entity, writes the path into its
 * Coordinates property and registers the object with the project manager, the Id-keyed lookup
 * table and the reference tracking. Entity property changes come back through
 * PropertyValueChanged, which finds the drawn object by Id, routes the change to a per-type update
 * method and repaints. The shared flag m_blnEntityChangeBlockFlag makes PropertyValueChanged
 * ignore notifications while a new entity is being filled in and attached.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace ToolFramework
{
    public partial class EditorControl : UserControl
    {
        #region BRISARIAGenericMethods

        /// <summary>
        /// Called for each click while a connection is being drawn. When the click hits a corner of
        /// a shape (m_enmCurCorner is not None), it completes the connection from the first device
        /// of m_objNewConnection to m_objCurrentShape. Otherwise it adds a bend point at the
        /// mouse-down position and leaves the connection open for more clicks. Each added segment
        /// gets its own end-arrow path in m_objArrowGPColl.
        /// </summary>
        private void CreateBRISARIAConnecionObject()
        {
            const string METHOD_NAME = "CreateBRISARIAConnecionObject";
            GraphicsPath arrowGraphicPath = null;
            // A corner hit ends the drawing; a click with no corner only adds an intermediate
            // point.
            if (m_enmCurCorner != enmRectangleCorner.None)
            {
                //Source device & Destination device should not be same
                if (m_objCurrentShape.Equals(m_objNewConnection.m_objFirstDevice))
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, m_objRM.GetString("INVALID_CONNECTION"), enmExceptionType.Info, m_objRM.GetString("SOURCE_DESTI_SHOULD_NOT_BE_SAME_DEVICE"));
                    // Returning here resets none of the drawing state, so the same connection is
                    // still open and the user can pick another target.
                    return;
                }
                // The target shape and corner are stored on the in-progress connection before the
                // duplicate check, so they stay set even if that check returns early.
                m_objNewConnection.m_objSecondDevice = m_objCurrentShape;
                m_objNewConnection.m_enmSecondDeviceCorner = m_enmCurCorner;

                //check whether this connection is already exists or not
                string strDeviceId = m_objNewConnection.m_objFirstDevice.m_objEntity.GetPropertyValue(enmCommonProperties.Id.ToString());
                string strNextDeviceId = m_objNewConnection.m_objSecondDevice.m_objEntity.GetPropertyValue(enmCommonProperties.Id.ToString());                   

                // Only the first device's connection list is scanned, because each new connection
                // is added to both devices' lists further down.
                foreach (Connection objConnection in
                    m_objNewConnection.m_objFirstDevice.m_arlstListOfConnections)
                {
                    // A connection's name is the two device Ids joined with no separator, so both
                    // orders are checked. With Ids "7" and "12", both "712" and "127" count as the
                    // same pair.
                    if (objConnection.m_strName == (strDeviceId + strNextDeviceId)
                        || objConnection.m_strName == (strNextDeviceId + strDeviceId))
                    {
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, m_objRM.GetString("CONNECTION_ALREADY_EXISTS"), enmExceptionType.Info, m_objRM.GetString("CONNECT_OTHER_OBJECT"));
                        return;
                    }
                }

                //set connection object's name
                m_objNewConnection.m_strName = strDeviceId + strNextDeviceId;                                      

                PointF ptFirst = m_objCurrentConnectionPathPoint;
                // The closing segment runs from the last click point to the point GetCoordinates
                // gives for the chosen corner of the target shape.
                PointF ptSecond = GetCoordinates(m_objCurrentShape, m_enmCurCorner);
                m_objNewConnection.m_objGraphicsPath.AddLine(ptFirst, ptSecond);

                //add end arrow
                arrowGraphicPath = GetArrowGraphicsPath(ptFirst, ptSecond, enmArrowDirection.End.ToString());

                // One arrow path is added per segment, so the arrow count equals the segment
                // count; the ArrowPoints section written below loops over that count.
                m_objNewConnection.m_objArrowGPColl.Add(arrowGraphicPath);

                //For existing object, setting the default back to 5
                if (m_objCurrentConnection != null)
                    m_objCurrentConnection.defaultArrowWidth = 5;
                // From here on the method works through m_objCurrentConnection, which now refers
                // to the same object as m_objNewConnection.
                m_objCurrentConnection = m_objNewConnection;

                #region Set Entity Properties

                //Create Connection Entity
                m_objCurrentConnection.m_objEntity =
                    m_objIProjectMgr.CreateEntity(
                        m_objEditorEntity.GetPropertyValue(enmCommonProperties.ProjectId.ToString()),
                        m_objEditorEntity.GetPropertyValue(enmCommonProperties.Id.ToString()),
                        Convert.ToInt32(m_objIRulesMgr.GetEntityNameCode("Connection")),
                        true);

                // Points and their GDI+ point types are saved together. In a path built from
                // lines, the first point has type 0 (start) and each later point has type 1
                // (line).
                PointF[] p = m_objNewConnection.m_objGraphicsPath.PathPoints;
                byte[] b = m_objNewConnection.m_objGraphicsPath.PathTypes;

                string strEntityPropertyValue = Constants.EMPTY_STRING;
                // Both arrays come from the same path. The length check keeps the loop from
                // indexing past the end of either one.
                if (p.Length == b.Length)
                {
                    for (int i = 0; i < p.Length; i++)
                    {
                        // Each point becomes "X,Y,type:". Points (10,20) and (60,20) give
                        // "10,20,0:60,20,1:" before the trailing colon is cut.
                        strEntityPropertyValue += p[i].X + "," + p[i].Y + "," + b[i].ToString() + ":";
                    }
                }

                // Drops the trailing ':' left by the loop, then starts the arrow section with the
                // "|ArrowPoints!" marker.
                strEntityPropertyValue = strEntityPropertyValue.Remove(strEntityPropertyValue.Length - 1, 1);
                strEntityPropertyValue += "|ArrowPoints!";

                // Each arrow is written as its index, index plus one and the End direction. Two
                // arrows append "0,1,End:1,2,End:".
                for (int i = 0; i < m_objNewConnection.m_objArrowGPColl.Count; i++)
                {
                    int int_offset = i + 1;
                    strEntityPropertyValue = strEntityPropertyValue + i + "," + int_offset + "," +
                                             enmArrowDirection.End + ":";
                }

                // For a one-segment connection the full value reads
                // "10,20,0:60,20,1|ArrowPoints!0,1,End|ArrowWidth!5".
                strEntityPropertyValue = strEntityPropertyValue.Remove(strEntityPropertyValue.Length - 1, 1);
                //adding the default arrow width in the entity
                strEntityPropertyValue = strEntityPropertyValue + "|ArrowWidth!" + 5;
                // The in-memory arrow width is set to the same 5 written into the Coordinates
                // string, so the drawn arrow and the saved entity agree.
                m_objCurrentConnection.defaultArrowWidth = 5;
                m_objCurrentConnection.m_objEntity.SetPropertyValue(enmCommonProperties.Coordinates.ToString(), strEntityPropertyValue);

                // Source and Destination are each stored as the device Id, a dot, and the name of
                // the corner enum value.
                m_objCurrentConnection.m_objEntity.SetPropertyValue("Source",
                                                                    m_objCurrentConnection.m_objFirstDevice.
                                                                        m_objEntity.GetPropertyValue(enmCommonProperties.Id.ToString()) +
                                                                    "." +
                                                                    m_objCurrentConnection.
                                                                        m_enmFirstDeviceCorner.
                                                                        ToString());
                m_objCurrentConnection.m_objEntity.SetPropertyValue("Destination",
                                                                    m_objCurrentConnection.m_objSecondDevice.
                                                                        m_objEntity.GetPropertyValue(enmCommonProperties.Id.ToString()) +
                                                                    "." +
                                                                    m_objCurrentConnection.
                                                                        m_enmSecondDeviceCorner.
                                                                        ToString());

                #endregion Set Entity Properties

                // Set before AddToParent so that any property-change notification arriving during
                // the attach is ignored. The object is not yet in m_objHtAllGraphicObjects at this
                // point.
                m_blnEntityChangeBlockFlag = true;
                if (m_objIProjectMgr.AddToParent(m_objCurrentConnection.m_objEntity, m_objEditorEntity))
                {
                    // Registering under the entity Id is how PropertyValueChanged finds this
                    // connection later. The block flag is cleared only once the object is in the
                    // table.
                    m_objHtAllGraphicObjects.Add(m_objCurrentConnection.m_objEntity.GetPropertyValue(enmCommonProperties.Id.ToString()), m_objCurrentConnection);
                    m_blnEntityChangeBlockFlag = false;
                    // Subscribing after the flag is cleared means later edits of this entity reach
                    // PropertyValueChanged.
                    SubscribePropertyValueChanged(m_objCurrentConnection.m_objEntity);
                    m_arlstConnection.Add(m_objCurrentConnection);
                    //Add new connection to a device list of connections
                    m_objCurrentConnection.m_objFirstDevice.m_arlstListOfConnections.Add(m_objCurrentConnection);
                    m_objCurrentConnection.m_objSecondDevice.m_arlstListOfConnections.Add(m_objCurrentConnection);
                    AddConnectionReferences(m_objCurrentConnection);
                    // Clearing the in-progress connection and the waiting flag ends the drawing
                    // gesture; the next click starts a new one.
                    m_objNewConnection = null;
                    m_blnWaitingForSecondDeviceFlag = false;
                    SetToDefaultMode();
                    Refresh();
                }
                else
                {
                    // When AddToParent fails, nothing is registered, listed or subscribed. The
                    // half-built connection is dropped and the block flag cleared so later events
                    // are processed again.
                    m_objCurrentConnection = null;
                    m_objNewConnection = null;
                    m_blnWaitingForSecondDeviceFlag = false;
                    m_blnEntityChangeBlockFlag = false;
                }
            }
            else
            {
                // Intermediate click: a segment from the last point to the mouse-down position is
                // appended to the still-open path.
                PointF ptFirst = m_objCurrentConnectionPathPoint;
                PointF ptSecond = new PointF(m_intMouseDownX, m_intMouseDownY);
                m_objNewConnection.m_objGraphicsPath.AddLine(ptFirst, ptSecond);

                //add end arrow
                arrowGraphicPath = GetArrowGraphicsPath(ptFirst, ptSecond, enmArrowDirection.End.ToString());
                // Bend segments also get an end arrow, so a connection with three segments carries
                // three arrow paths.
                m_objNewConnection.m_objArrowGPColl.Add(arrowGraphicPath);

                //Set the current connection value
                m_objCurrentConnectionPathPoint = new PointF(m_intMouseDownX, m_intMouseDownY);
                // The repaint shows the new segment while the user keeps clicking; the next call
                // starts from the updated m_objCurrentConnectionPathPoint.
                Refresh();
            }
        }

        /// <summary>
        /// Called for each click while a freehand area is being drawn. A click near the first point
        /// closes the outline and creates the partition entity, provided the outline is wider or
        /// taller than 30. Any other click appends a segment and waits for more.
        /// </summary>
        private void CreateCTFFHDPartition()
        {
            // A click within 5 pixels of the start point counts as hitting it. For a start at
            // (100,100) the test square covers 95 to 104 on each axis, since Rectangle.Contains
            // excludes the right and bottom edges.
            const int ALLOWED_ERROR = 5;

            Rectangle rectStartPointArea = new Rectangle(m_ptFHDStartPoint.X - ALLOWED_ERROR, m_ptFHDStartPoint.Y - ALLOWED_ERROR,
                ALLOWED_ERROR * 2, ALLOWED_ERROR * 2);
            // The clone is measured and then disposed, so the real path stays unchanged when this
            // click does not close the outline.
            GraphicsPath gp = (GraphicsPath)m_objNewPartition.m_objGraphicsPath.Clone();
            // The segment is added to a copy before the bounds are measured, so the size check
            // covers the current click.
            gp.AddLine(m_objCurrentPartitionLastPathPoint, new PointF(m_intMouseDownX, m_intMouseDownY));
            RectangleF rect = gp.GetBounds();
            gp.Dispose();

            // Both conditions must hold; without the size test, a second click beside the start
            // point would close a near-empty outline. A path with bounds 25 by 40 passes because
            // its height exceeds 30.
            if (rectStartPointArea.Contains(m_intMouseDownX, m_intMouseDownY) && (rect.Width > 30 || rect.Height > 30))
            {
                // The entity is created under the editor entity's project and Id, with the
                // partition type code held in m_intPartitionEntityTypeCode.
                m_objNewPartition.m_objEntity = m_objIProjectMgr.CreateEntity(
                        m_objEditorEntity.GetPropertyValue(enmCommonProperties.ProjectId.ToString()), m_objEditorEntity.GetPropertyValue(enmCommonProperties.Id.ToString()), m_intPartitionEntityTypeCode,
                        true);
                // Size is read from m_objRectangleF before that rectangle is recomputed from the
                // closed path a few lines below.
                m_objNewPartition.m_objEntity.SetPropertyValue(enmCommonProperties.Size.ToString(),
                    m_objNewPartition.m_objRectangleF.Width + "," + m_objNewPartition.m_objRectangleF.Height);

                // The body colour is the new entity's BodyColor value, parsed as an HTML colour
                // string. The object's name is taken from the entity's Name.
                m_objNewPartition.m_cBodyColor =
                ColorTranslator.FromHtml(m_objNewPartition.m_objEntity.GetPropertyValue(enmCommonProperties.BodyColor.ToString()));
                m_objNewPartition.m_strName = m_objNewPartition.m_objEntity.Name;
                m_objNewPartition.m_enmShapeCategory = m_enmActiveShapeCategory;
                // The active category is kept both on the object and as the ShapeCategory
                // property, which UpdatePartitionPropertyChange maps back to the enum.
                m_objNewPartition.m_objEntity.SetPropertyValue("ShapeCategory", m_enmActiveShapeCategory.ToString());

                PointF ptFirst = m_objCurrentPartitionLastPathPoint;
                PointF ptSecond = new PointF(m_intMouseDownX, m_intMouseDownY);
                // The closing segment is added here, so the last edge is part of the path and of
                // the saved points.
                m_objNewPartition.m_objGraphicsPath.AddLine(ptFirst, ptSecond);

                // The bounds of the closed path become the partition's rectangle. Later Size
                // changes take their position from this rectangle.
                RectangleF rectBounds = m_objNewPartition.m_objGraphicsPath.GetBounds();
                m_objNewPartition.m_objRectangleF = rectBounds;
                m_objCurrentPartition = m_objNewPartition;

                #region Set Entity Properties

                // Same "X,Y,type:" encoding as for connections, but with no arrow or width
                // sections.
                PointF[] p = m_objNewPartition.m_objGraphicsPath.PathPoints;
                byte[] b = m_objNewPartition.m_objGraphicsPath.PathTypes;

                string strEntityPropertyValue = Constants.EMPTY_STRING;
                if (p.Length == b.Length)
                {
                    for (int i = 0; i < p.Length; i++)
                    {
                        strEntityPropertyValue += p[i].X + "," + p[i].Y + "," + b[i].ToString() + ":";
                    }
                }

                strEntityPropertyValue = strEntityPropertyValue.Remove(strEntityPropertyValue.Length - 1, 1);
                m_objCurrentPartition.m_objEntity.SetPropertyValue(enmCommonProperties.Coordinates.ToString(), strEntityPropertyValue);

                #endregion Set Entity Properties

                // The flag is set before the image load and AddToParent, so notifications for this
                // entity are ignored until it is registered or the attach fails.
                m_blnEntityChangeBlockFlag = true;
                string strImagePath = m_objCurrentPartition.m_objEntity.GetPropertyValue(enmCommonProperties.Image32.ToString());
                // The image is loaded only when Image32 names an existing file; otherwise
                // m_objImage is left as it was.
                if (strImagePath != null && File.Exists(strImagePath))
                    m_objCurrentPartition.m_objImage = Image.FromFile(strImagePath);
                if (m_objIProjectMgr.AddToParent(m_objCurrentPartition.m_objEntity, m_objEditorEntity))
                {
                    m_objHtAllGraphicObjects.Add(m_objCurrentPartition.m_objEntity.GetPropertyValue(enmCommonProperties.Id.ToString()), m_objCurrentPartition);
                    // Records whether IsEntityLinked reports the new entity as linked, once the
                    // entity has been attached to its parent.
                    m_objCurrentPartition.m_blnIsRefEntityLinked = IsEntityLinked(m_objCurrentPartition.m_objEntity);
                    m_blnEntityChangeBlockFlag = false;
                    SubscribePropertyValueChanged(m_objCurrentPartition.m_objEntity);
                    // These three lists are reset and given one entry each for this partition, in
                    // matching order: its rectangle and type, the devices inside it, and those
                    // devices' rectangles.
                    m_arlstDevicesToBeMovedWithPartition.Clear();
                    m_arlstOldRectOfDevices.Clear();
                    m_arlstOldEntityData.Clear();

                    m_arlstOldEntityData.Add(new EntityData(m_objCurrentPartition.m_objRectangleF, m_objCurrentPartition.GetType().ToString()));

                    ArrayList arlstDevicesWithPartition = GetDevicesWithinAPartition(m_objCurrentPartition);
                    m_arlstDevicesToBeMovedWithPartition.Add(arlstDevicesWithPartition);

                    ArrayList arlstOldRectangleOfDevicesInAPartition = new ArrayList();
                    // RectangleF is a struct, so each Add stores a snapshot of the device's
                    // rectangle as it is now.
                    foreach (Shape objDevice in arlstDevicesWithPartition)
                    {
                        arlstOldRectangleOfDevicesInAPartition.Add(objDevice.m_objRectangleF);
                    }
                    m_arlstOldRectOfDevices.Add(arlstOldRectangleOfDevicesInAPartition);
                    // References are added and the partition joins m_arlstPartition only when
                    // AddToParent succeeded.
                    AddPartitionReferences(m_objCurrentPartition);
                    m_arlstPartition.Add(m_objCurrentPartition);
                    m_objNewPartition = null;
                    m_blnWaitingForFHDStartPoint = false;
                    Refresh();
                }
                else
                {
                    // On failure the partition is taken out of m_arlstPartition (ArrayList.Remove
                    // does nothing if it is absent) and all drawing state is cleared.
                    m_arlstPartition.Remove(m_objCurrentPartition);
                    m_objCurrentPartition = null;
                    m_objNewPartition = null;
                    m_blnWaitingForFHDStartPoint = false;
                    m_blnEntityChangeBlockFlag = false;
                }
            }
            else
            {
                // Open outline: a segment is appended to the real path and the last point moves to
                // this click.
                PointF ptFirst = m_objCurrentPartitionLastPathPoint;
                PointF ptSecond = new PointF(m_intMouseDownX, m_intMouseDownY);
                m_objNewPartition.m_objGraphicsPath.AddLine(ptFirst, ptSecond);
                m_objCurrentPartitionLastPathPoint = new Point(m_intMouseDownX, m_intMouseDownY);
                Refresh();
            }
        }

        /// <summary>
        /// Handler for entity property changes. It ignores events while m_blnEntityChangeBlockFlag
        /// is set and finds the drawn object by the entity's Id. It acts only if that object wraps
        /// the very same entity instance, so an event from a different entity object with the same
        /// Id is ignored.
        /// </summary>
        public void PropertyValueChanged(object sender, EntityEventArgs e)
        {
            if (e.EntityOnEvent != null && !m_blnEntityChangeBlockFlag)
            {
                //get the graphic object that has been changed
                object objGraphicObject = m_objHtAllGraphicObjects[e.EntityOnEvent.GetPropertyValue(enmCommonProperties.Id.ToString())];
                if (objGraphicObject != null && e.PropertyOnEvent != null &&
                    ((BaseShape)objGraphicObject).m_objEntity == e.EntityOnEvent)
                {
                    // IsOnVisibleRegion is handled for all three types here. Showing an object
                    // adds its references again; hiding it removes them, using its current
                    // rectangle or path.
                    if (e.PropertyOnEvent.Name == enmCommonProperties.IsOnVisibleRegion.ToString())
                    {
                        ((BaseShape)objGraphicObject).m_blnIsVisible = Convert.ToBoolean(e.PropertyOnEvent.Value);
                        if (((BaseShape)objGraphicObject).m_blnIsVisible)
                        {
                            //Add references
                            if (objGraphicObject.GetType().ToString() == SHAPE_TYPE_NAME)
                            {
                                AddDeviceReferences((Shape)objGraphicObject);
                            }
                            else if (objGraphicObject.GetType().ToString() == PARTITION_TYPE_NAME)
                            {
                                AddPartitionReferences((Partition)objGraphicObject);
                            }
                            else if (objGraphicObject.GetType().ToString() == CONNECTION_TYPE_NAME)
                            {
                                AddConnectionReferences((Connection)objGraphicObject);
                            }
                        }
                        else
                        {
                            //Remove references
                            if (objGraphicObject.GetType().ToString() == SHAPE_TYPE_NAME)
                            {
                                RemoveOldDeviceReferences(((Shape)objGraphicObject).m_objRectangleF, (Shape)objGraphicObject);
                            }
                            else if (objGraphicObject.GetType().ToString() == PARTITION_TYPE_NAME)
                            {
                                RemoveOldPartitionReferences(((Partition)objGraphicObject).m_objRectangleF,
                                                             (Partition)objGraphicObject);
                            }
                            else if (objGraphicObject.GetType().ToString() == CONNECTION_TYPE_NAME)
                            {
                                RemoveOldConnectionReferences(((Connection)objGraphicObject).m_objGraphicsPath,
                                                              (Connection)objGraphicObject);
                            }
                        }
                        // The repaint follows both outcomes, so a visibility change shows at once.
                        DoRefresh();
                    }
                    else
                    {
                        // All other properties go to the per-type update method. An object of any
                        // other type matches no case, so nothing is updated or repainted.
                        switch (objGraphicObject.GetType().ToString())
                        {
                            case SHAPE_TYPE_NAME:
                                Shape objShape = (Shape)objGraphicObject;
                                UpdateShapePropertyChange(objShape, e.PropertyOnEvent);
                                DoRefresh();
                                break;
                            case PARTITION_TYPE_NAME:
                                Partition objPartition = (Partition)objGraphicObject;
                                UpdatePartitionPropertyChange(objPartition, e.PropertyOnEvent);
                                DoRefresh();
                                break;
                            case CONNECTION_TYPE_NAME:
                                Connection objConnection = (Connection)objGraphicObject;
                                UpdateConnectionPropertyChange(objConnection, e.PropertyOnEvent);
                                DoRefresh();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repaints from any thread. Off the UI thread it marshals Invalidate through Invoke, which
        /// only queues a repaint; on the UI thread Refresh repaints at once.
        /// </summary>
        public void DoRefresh()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(Invalidate));
                return;
            }
            Refresh();
        }

        /// <summary>
        /// Applies one changed property to a device shape. Coordinates must be exactly "x,y";
        /// EntityImage loads the file and resizes the shape to the image; Name reruns AssignText;
        /// BodyTextColor parses an HTML colour; Lock rebuilds the lock flags and raises the
        /// lock-mode event. Other property names are ignored, and exceptions are reported through
        /// HandleInfo instead of being rethrown.
        /// </summary>
        private void UpdateShapePropertyChange(Shape objShape,
            Property objProperty)
        {
            const string METHOD_NAME = "UpdateShapePropertyChange";
            try
            {
                if (objShape != null && objProperty != null)
                {
                    switch (objProperty.Name)
                    {
                        case "Coordinates":

                            // A value such as "120.5,40" gives two parts and moves the shape;
                            // "120" or "1,2,3" fails the length check and is ignored.
                            string[] strCoordinates = objProperty.Value.Split(new[] { ',' });
                            if (strCoordinates.Length.Equals(2))
                            {
                                try
                                {
                                    // Removal is given the rectangle as it was before the move.
                                    // References are added again once X and Y hold the new
                                    // position.
                                    RemoveOldDeviceReferences(objShape.m_objRectangleF, objShape);
                                    objShape.m_objRectangleF.X = (float)Convert.ToDouble(strCoordinates[0]);
                                    objShape.m_objRectangleF.Y = (float)Convert.ToDouble(strCoordinates[1]);
                                    AddDeviceReferences(objShape);
                                }
                                catch (Exception err)
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME,
                                                                  "Error while converting co-ordinates. Err: " + err,
                                                                  enmExceptionType.Bug, enmHelpTopic.Help.ToString());
                                }
                            }
                            break;
                        case "EntityImage":
                            if (!string.IsNullOrEmpty(objProperty.Value) && File.Exists(objProperty.Value))
                            {
                                // The shape's width and height follow the image's pixel size.
                                // References are rebuilt around the resized rectangle, and
                                // UpdateShapeEntity is then called with the shape.
                                Image img = Image.FromFile(objProperty.Value);
                                if (img != null)
                                {
                                    RemoveOldDeviceReferences(objShape.m_objRectangleF, objShape);
                                    objShape.m_objImage = img;
                                    objShape.m_objRectangleF.Width = img.Width;
                                    objShape.m_objRectangleF.Height = img.Height;
                                    AddDeviceReferences(objShape);
                                    UpdateShapeEntity(objShape);
                                }
                            }
                            break;
                        case "Name":
                            AssignText(objShape);
                            break;

                        case "BodyTextColor":
                            try
                            {
                                objShape.m_cTextColor = ColorTranslator.FromHtml(objProperty.Value);
                            }
                            catch (Exception excException)
                            {
                                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME,
                                                              "Err: " + excException,
                                                              enmExceptionType.Bug, enmHelpTopic.Help.ToString());
                            }
                            break;

                        case "Lock":
                            try
                            {
                                // The lock value may combine several flags, such as
                                // "LockMove|LockRotate". Listeners receive the new mode together
                                // with the shape type.
                                objShape.LockOptions = GetLockModeFromString(objProperty.Value);

                                LockModeChangedEventArgs objLockModeChangedEventArgs = new LockModeChangedEventArgs();
                                objLockModeChangedEventArgs.LockMode = objShape.LockOptions;
                                objLockModeChangedEventArgs.ShapeType = objShape.ShapeType;
                                RaiseLockModeChangedEvent(objLockModeChangedEventArgs );
                            }
                            catch (Exception excException)
                            {
                                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME,
                                                              "Err: " + excException,
                                                              enmExceptionType.Bug, enmHelpTopic.Help.ToString());
                            }
                            break;
                    }
                }
            }
            catch (Exception excException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, "Err: " + excException,
                                              enmExceptionType.Bug, enmHelpTopic.Help.ToString());
            }
        }

        /// <summary>
        /// Applies one changed property to an area (partition). Unknown property names are ignored,
        /// and errors are reported through HandleInfo.
        /// </summary>
        private void UpdatePartitionPropertyChange(Partition objPartition,
            Property objProperty)
        {
            const string METHOD_NAME = "UpdatePartitionPropertyChange";
            try
            {
                if (objProperty != null && objPartition != null)
                {
                    switch (objProperty.Name)
                    {
                        case "Coordinates":
                            // Only a plain "x,y" value moves the area. A freehand point list such
                            // as "10,20,0:60,20,1" splits into five parts and is skipped, leaving
                            // the rectangle as it is.
                            string[] strCoordinates = objProperty.Value.Split(new[] { ',' });
                            if (strCoordinates.Length.Equals(2))
                            {
                                try
                                {
                                    objPartition.m_objRectangleF.X = (float)Convert.ToDouble(strCoordinates[0]);
                                    objPartition.m_objRectangleF.Y = (float)Convert.ToDouble(strCoordinates[1]);
                                }
                                catch (Exception err)
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME,
                                                                  "Error while converting co-ordinates. Err: " +
                                                                  err,
                                                                  enmExceptionType.Bug, enmHelpTopic.Help.ToString());
                                }
                            }
                            break;
                        case "Size":
                            string[] strSize = objProperty.Value.Split(new[] { ',' });
                            if (strSize.Length.Equals(2))
                            {
                                // These conversions sit outside the inner try, so a non-numeric
                                // size is caught by the outer handler of this method.
                                float sizeWidth = (float)Convert.ToDouble(strSize[0]);
                                float sizeHeight = (float)Convert.ToDouble(strSize[1]);

                                // The position is taken from the area's rectangle, which also
                                // covers areas whose Coordinates hold a freehand point list.
                                float curX = objPartition.m_objRectangleF.X;
                                float curY = objPartition.m_objRectangleF.Y;

                                // The check adds the current position to the new size, testing
                                // whether the far corner stays inside the layout. At X=600, a
                                // width of 300 reaches 900, which fails against a layout width of
                                // 800.
                                SizeF changedSize = new SizeF(sizeWidth + curX, sizeHeight + curY);
                                if (!ValidatePartitionSize(changedSize))
                                {
                                    // A rejected size is written back to the entity from the
                                    // rectangle's current width and height, and the rectangle
                                    // itself is left unchanged.
                                    objPartition.m_objEntity.SetPropertyValue("Size",
                                                                              (objPartition.m_objRectangleF.Width + "," + objPartition.m_objRectangleF.Height));
                                    break;
                                }

                                try
                                {
                                    objPartition.m_objRectangleF.Width = (float)Convert.ToDouble(strSize[0]);
                                    objPartition.m_objRectangleF.Height = (float)Convert.ToDouble(strSize[1]);
                                }
                                catch (Exception err)
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME,
                                                                  "Error while converting co-ordinates. Err: " +
                                                                  err,
                                                                  enmExceptionType.Bug, enmHelpTopic.Help.ToString());
                                }
                            }
                            break;
                        // A null path or a file that does not exist keeps the current image.
                        case "Image32":
                            string strImagePath = objProperty.Value;
                            if (strImagePath != null && File.Exists(strImagePath))
                                objPartition.m_objImage = Image.FromFile(strImagePath);
                            break;
                        case "BodyColor":
                            if (objProperty.Value != null && (objProperty.Value != Constants.EMPTY_STRING))
                            {
                                try
                                {
                                    objPartition.m_cBodyColor = ColorTranslator.FromHtml(objProperty.Value);
                                }
                                catch (Exception excException)
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME,
                                                                  "Err: " + excException,
                                                                  enmExceptionType.Bug, enmHelpTopic.Help.ToString());
                                }
                            }
                            break;
                        case "Name":
                            objPartition.m_strName = objProperty.Value;
                            break;
                        case "ShapeCategory":
                            // Only the three known category names change m_enmShapeCategory; any
                            // other text leaves it unchanged.
                            if (objProperty.Value != null && objProperty.Value != Constants.EMPTY_STRING)
                            {
                                switch (objProperty.Value)
                                {
                                    case RECTANGLE_NAME:
                                        objPartition.m_enmShapeCategory = enmShapeCategory.Rectangle;
                                        break;
                                    case CIRCLE_NAME:
                                        objPartition.m_enmShapeCategory = enmShapeCategory.Circle;
                                        break;
                                    case FREE_HAND_DRAWING:
                                        objPartition.m_enmShapeCategory = enmShapeCategory.FreeHandDrawing;
                                        break;
                                }
                            }
                            break;
                        case "RotatedAngle":
                            float rotatedAngle;
                            // A value that does not parse as a float is ignored; otherwise
                            // RotatePartition gets the angle with false as its third argument.
                            if (!float.TryParse(objProperty.Value, out rotatedAngle))
                                break;
                            RotatePartition(objPartition, rotatedAngle, false);
                            break;
                        case "BodyTextColor":
                            try
                            {
                                objPartition.m_cTextColor = ColorTranslator.FromHtml(objProperty.Value);
                            }
                            catch (Exception excException)
                            {
                                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME,
                                                              "Err: " + excException,
                                                              enmExceptionType.Bug, enmHelpTopic.Help.ToString());
                            }
                            break;
                        case "Lock":
                            try
                            {
                                 objPartition.LockOptions = GetLockModeFromString(objProperty.Value);

                                LockModeChangedEventArgs objLockModeChangedEventArgs = new LockModeChangedEventArgs();
                                objLockModeChangedEventArgs.LockMode = objPartition.LockOptions;
                                objLockModeChangedEventArgs.ShapeType = objPartition.ShapeType;
                                RaiseLockModeChangedEvent(objLockModeChangedEventArgs);
                            }
                            catch (Exception excException)
                            {
                                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME,
                                                              "Err: " + excException,
                                                              enmExceptionType.Bug, enmHelpTopic.Help.ToString());
                            }
                            break;
                    }
                }
            }
            catch (Exception excException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, "Err: " + excException,
                                              enmExceptionType.Bug, enmHelpTopic.Help.ToString());
            }
        }

        /// <summary>
        /// Returns false when either dimension of objSize exceeds the editor's LayoutSize, which is
        /// read as "width,height". Values equal to the layout pass, so 800 by 600 is accepted
        /// against "800,600".
        /// </summary>
        private bool ValidatePartitionSize(SizeF objSize)
        {

            string strLayoutSize = m_objEditorEntity.GetPropertyValue(enmCommonProperties.LayoutSize.ToString());
            string[] strLayoutSizeArray = strLayoutSize.Split(new[] { ',' });

            float layoutWidth = (float)Convert.ToDouble(strLayoutSizeArray[0]);
            float layoutHeight = (float)Convert.ToDouble(strLayoutSizeArray[1]);
            bool blnValidSize = true;

            if (objSize.Width > layoutWidth || objSize.Height > layoutHeight)
                blnValidSize = false;

            return blnValidSize;
        }

        /// <summary>
        /// Turns a '|'-separated list into combined EntityLockMode flags. A null or empty string
        /// gives None, and unknown parts are skipped, so "LockMove|Foo|LockResize" yields LockMove
        /// | LockResize.
        /// </summary>
        private EntityLockMode GetLockModeFromString(string strLockMode)
        {
            EntityLockMode objLoclMode = EntityLockMode.None;
            
            if (!string.IsNullOrEmpty(strLockMode))
            {
                string[] strLockModes = strLockMode.Split('|');
                foreach (string strLockModeValue in strLockModes)
                {
                    switch (strLockModeValue)
                    {
                        case "LockAll":
                            objLoclMode |= EntityLockMode.LockAll;
                            break;
                        case "LockMove":
                            objLoclMode |= EntityLockMode.LockMove;
                            break;
                        case "LockResize":
                            objLoclMode  |= EntityLockMode.LockResize;
                            break;
                        case "LockRotate":
                            objLoclMode |= EntityLockMode.LockRotate;
                            break;
                    }
                }
            }
            return objLoclMode;
        }

        /// <summary>
        /// Applies one changed property to a connection: BodyColor sets m_cBorderColor,
        /// BodyTextColor sets the text colour, and Name sets the name. A colour string that fails
        /// to parse is dropped without a report and the old colour stays. Other property names are
        /// ignored.
        /// </summary>
        private void UpdateConnectionPropertyChange(Connection objConnection, Property objProperty)
        {
            const string METHOD_NAME = "UpdateConnectionPropertyChange";
            try
            {

                if (objConnection != null && objProperty != null)
                {
                    switch (objProperty.Name)
                    {

                        case "BodyColor":
                            if (objProperty.Value != null)
                            {
                                try
                                {
                                    Color cColor = ColorTranslator.FromHtml(objProperty.Value);
                                    objConnection.m_cBorderColor = cColor;
                                }
                                catch (Exception)
                                {
                                }
                            }

                            break;

                        case "BodyTextColor":
                            if (objProperty.Value != null)
                            {
                                try
                                {
                                    Color cTextColor = ColorTranslator.FromHtml(objProperty.Value);
                                    objConnection.m_cTextColor = cTextColor;
                                }
                                catch (Exception)
                                {
                                }
                            }
                            break;
                        // A null name is ignored, so the connection keeps its current name.
                        case "Name":
                            if (objProperty.Value != null)
                                objConnection.m_strName = objProperty.Value;
                            break;

                    }
                }
            }
            catch (Exception excException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, METHOD_NAME, "Err: " + excException,
                                              enmExceptionType.Bug, enmHelpTopic.Help.ToString());
            }

        }
        #endregion BRISARIAGenericMethods
    }
}

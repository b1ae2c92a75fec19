using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace ToolFramework
{
	
	public partial class EditorControl : UserControl
	{
        #region EventHandlers
        /// <summary>
        /// Acts only when the event's parent has the same entity type code as the entity this
        /// editor shows; otherwise the selection is cleared and nothing else happens. Each pasted
        /// entity whose ParentId equals the editor entity's Id and whose Id has no graphic yet
        /// becomes a selected Shape (category "3") or Partition (category "4"). Category "5" and
        /// any other category add nothing. The category comes from the rules manager for the
        /// entity's type code, not from the entity itself.
        /// </summary>
        public void PasteCompleted(object sender, EntityEventArgs args)
        {
            string strMethodName = "PasteCompleted";

            try
            {
                // Clearing first means that afterwards the selection holds only the items this
                // paste adds, since each is appended as it is built.
                DeselectAll();
                if (m_objEditorEntity.EntityTypeCode.Equals(args.Parent.EntityTypeCode))
                {
                    // Keeps entity change handlers from reacting to the property writes made while
                    // pasted items are built. It is cleared again at the end of the method, and also
                    // in the catch when an exception stops that.
                    m_blnEntityChangeBlockFlag = true;

                    // A single pasted entity may arrive in EntityOnEvent alone; wrapping it in a
                    // new collection lets the loop below treat one entity and many entities the
                    // same way.
                    if (args.EntitiesOnEvent == null && args.EntityOnEvent != null)
                    {
                        args.EntitiesOnEvent = new EntityCollection();
                        args.EntitiesOnEvent.Add(args.EntityOnEvent);
                    }

                    if ( args.EntitiesOnEvent != null)
                    {
                        // One rectangle is reused for every entity; each pass writes all four of
                        // its fields before use, so nothing carries over from the previous entity.
                        RectangleF rect = new RectangleF();

                        for (int i = 0; i < args.EntitiesOnEvent.Count; i++)
                        {
                            Entity objEntity = args.EntitiesOnEvent[i];
                            bool blnIsVisible = false;

                            // Only direct children of the edited entity are drawn. Both Ids come
                            // back as strings, so == compares their text.
                            if (objEntity != null && m_objEditorEntity.GetPropertyValue("Id") == objEntity.GetPropertyValue("ParentId"))
                            {
                                // An entity that already has a graphic under its Id is skipped,
                                // which also keeps the later Add into the Id table from meeting a
                                // duplicate key.
                                if (m_objHtAllGraphicObjects.ContainsKey(objEntity.GetPropertyValue("Id")))
                                    continue;

                                string strPosition = objEntity.GetPropertyValue("Coordinates");
                                string strSize = objEntity.GetPropertyValue("Size");
                                string strCategory = m_objIRulesMgr.GetPropertyValue(objEntity.EntityTypeCode, "Category");

                                // Size and Coordinates must be "x,y" strings. A value without a
                                // comma is skipped so the rest of the batch is still handled.
                                if (strPosition != null && strPosition != Constants.EMPTY_STRING
                                    && strSize != null && strSize != Constants.EMPTY_STRING
                                    && strPosition.Contains(",") && strSize.Contains(",")
                                    && strCategory != null && strCategory != Constants.EMPTY_STRING)
                                {
                                    rect.Width = (float)Convert.ToDouble(strSize.Split(',')[0]);
                                    rect.Height = (float)Convert.ToDouble((strSize.Split(',')[1]));
                                    rect.X = (float)Convert.ToDouble(strPosition.Split(',')[0]);
                                    rect.Y = (float)Convert.ToDouble(strPosition.Split(',')[1]);
                                    // When present, IsOnVisibleRegion must be a true/false text;
                                    // Convert.ToBoolean throws on anything else, which also ends
                                    // the batch through the outer catch.
                                    string strVisible = objEntity.GetPropertyValue("IsOnVisibleRegion");

                                    // For setting visible status.
                                    if (!string.IsNullOrEmpty(strVisible))
                                        blnIsVisible = Convert.ToBoolean(strVisible);

                                    switch (strCategory)
                                    {
                                        // Category "5" entities pass the checks above but get no
                                        // graphic here; SetContext and Refresh still run for them.
                                        case "5":
                                            break;

                                        case "3":
                                            try
                                            {
                                                Shape objShape = new Shape();

                                                // The offset is applied before the canvas check, so
                                                // the check sees the shifted rectangle. Only other
                                                // shapes are compared here, never partitions.
                                                ApplyOffsetOnEntityPaste(m_arlstShape, ref rect);

                                                // The right and bottom edges are scaled by the zoom
                                                // before they are compared with AutoScrollMinSize.
                                                // Example: X 900 and Width 200 at zoom 1.0 give
                                                // 1100; if the minimum width is 1000, the entity is
                                                // removed from the editor entity's collection and is
                                                // not drawn.
                                                if ((rect.X + rect.Width) * Fzoomlevel > AutoScrollMinSize.Width || (rect.Y + rect.Height) * Fzoomlevel > this.AutoScrollMinSize.Height)
                                                {
                                                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, m_objRM.GetString("ENTITY_CANNOT_BE_ADDED"),
                                                        enmExceptionType.Warning, m_objRM.GetString("ENTITY_SIZE_BEYOND_CANVAS_AREA"));
                                                    m_objEditorEntity.EntityCollection.Remove(objEntity);
                                                    // This break leaves the switch, not the loop:
                                                    // SetContext and Refresh below still run, and the
                                                    // next entity is processed.
                                                    break;
                                                }

                                                objShape.m_objRectangleF = rect;
                                                objShape.m_objEntity = objEntity;
                                                objShape.m_blnIsVisible = blnIsVisible;
                                                string strImage = objEntity.GetPropertyValue("EntityImage");
                                                // The image is loaded only when the path names an
                                                // existing file. Image.FromFile can still throw on a
                                                // file that is not a readable image; the catch below
                                                // reports that, and the shape is not added.
                                                if (!string.IsNullOrEmpty(strImage) && File.Exists(strImage))
                                                {
                                                    objShape.m_blnIsImage = true;
                                                    objShape.m_objImage = Image.FromFile(strImage);
                                                }

                                                // For a copy, the pasted item keeps the lock mode
                                                // stored on its entity. For any other clipboard
                                                // operation, the entity's Lock property is set to
                                                // "Lock" and the shape's LockOptions is not assigned
                                                // here.
                                                if (m_objIToolInfrastructure.GetIMemoryMgr().GetClipBoardData().GetOperation() == enmOperation.Copy)
                                                {
                                                    string strLock = objEntity.GetPropertyValue("Lock");
                                                    objShape.LockOptions = GetLockModeFromString(strLock);
                                                }
                                                else
                                                    objEntity.SetPropertyValue("Lock", "Lock");

                                                AssignText(objShape);
                                                UpdateShapeEntity(objShape);
                                                AddDeviceReferences(objShape);
                                                // The shape is registered in three places that must
                                                // stay in step: the shape list, the Id table that
                                                // the entity Search looks up, and the current
                                                // selection.
                                                m_arlstShape.Add(objShape);
                                                m_objHtAllGraphicObjects.Add(objShape.m_objEntity.GetPropertyValue("Id"), objShape);
                                                m_arlstListOfSelectedEntities.Add(objShape);

                                                // Each selected shape or partition gets an
                                                // EntityData entry holding its rectangle as placed
                                                // and its runtime type name, appended in the same
                                                // order as its selection entry.
                                                m_arlstOldEntityData.Add(new EntityData(objShape.m_objRectangleF, objShape.GetType().ToString()));
                                                objShape.m_blnIsSelected = true;
                                                SubscribePropertyValueChanged(objShape.m_objEntity);
                                            }
                                            catch (Exception exp)
                                            {
                                                // An error here costs only this entity: it is
                                                // reported, the switch ends, and the rest of the
                                                // batch continues.
                                                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Shape entity cannot be added to editor. Err: " + exp,
                                                    enmExceptionType.Unknown, "Help");
                                            }
                                            break;

                                        case "4":
                                            try
                                            {
                                                string bodyColor = objEntity.GetPropertyValue("BodyColor");
                                                string bodyTextColor = objEntity.GetPropertyValue("BodyTextColor");
                                                string image32 = objEntity.GetPropertyValue("Image32");

                                                Partition objPartition = new Partition();

                                                // Partitions are offset only against other
                                                // partitions, so a partition can be pasted onto the
                                                // exact spot of a shape.
                                                ApplyOffsetOnEntityPaste(m_arlstPartition, ref rect);
                                                objPartition.m_objEntity = objEntity;

                                                // ShapeCategory is read from the entity itself and
                                                // chooses the outline kind. A value that matches
                                                // none of the three names leaves m_enmShapeCategory
                                                // as the new Partition has it.
                                                string strShapeCategory = objPartition.m_objEntity.GetPropertyValue("ShapeCategory");

                                                if (strShapeCategory != null && strShapeCategory != Constants.EMPTY_STRING)
                                                {
                                                    switch (strShapeCategory)
                                                    {
                                                        case EditorControl.RECTANGLE_NAME:
                                                            objPartition.m_enmShapeCategory = enmShapeCategory.Rectangle;
                                                            break;
                                                        case EditorControl.CIRCLE_NAME:
                                                            objPartition.m_enmShapeCategory = enmShapeCategory.Circle;
                                                            break;
                                                        case EditorControl.FREE_HAND_DRAWING:
                                                            objPartition.m_enmShapeCategory = enmShapeCategory.FreeHandDrawing;
                                                            // For a free-hand outline, Coordinates holds the
                                                            // whole point list rather than one corner. The
                                                            // rectangle parsed above is therefore replaced by
                                                            // the path's bounds and offset again against
                                                            // existing partitions, and the path itself is moved
                                                            // by TranslateGraphicsPathWithOffSet.
                                                            GraphicsPath gp = GetGraphicsPathFromCoordinates(strPosition);
                                                            rect =gp.GetBounds();
                                                            ApplyOffsetOnEntityPaste(m_arlstPartition, ref rect);
                                                            objPartition.m_objGraphicsPath = TranslateGraphicsPathWithOffSet(gp);
                                                            break;
                                                    }
                                                }

                                                // Same canvas check as for shapes, made after any
                                                // free-hand bounds have replaced the rectangle.
                                                if ((rect.X + rect.Width) * Fzoomlevel > AutoScrollMinSize.Width || (rect.Y + rect.Height) * Fzoomlevel > this.AutoScrollMinSize.Height)
                                                {
                                                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, m_objRM.GetString("ENTITY_CANNOT_BE_ADDED"),
                                                        enmExceptionType.Warning, m_objRM.GetString("ENTITY_SIZE_BEYOND_CANVAS_AREA"));
                                                    m_objEditorEntity.EntityCollection.Remove(objEntity);
                                                    break;
                                                }

                                                objPartition.m_objRectangleF = rect;
                                                objPartition.m_strName = objEntity.GetPropertyValue("Name");

                                                // Same lock rule as for shapes: a copy keeps the
                                                // stored lock mode, and any other operation writes
                                                // "Lock" to the entity.
                                                if (m_objIToolInfrastructure.GetIMemoryMgr().GetClipBoardData().GetOperation() == enmOperation.Copy)
                                                {
                                                    string strLock = objEntity.GetPropertyValue("Lock");
                                                    objPartition.LockOptions = GetLockModeFromString(strLock);
                                                }
                                                else
                                                    objEntity.SetPropertyValue("Lock", "Lock");

                                                objPartition.m_blnIsRefEntityLinked = IsEntityLinked(objPartition.m_objEntity);
                                                // ColorTranslator.FromHtml accepts forms such as
                                                // "#FF8000" or a colour name. A value it cannot
                                                // parse throws, and the catch below then drops this
                                                // partition.
                                                if (bodyColor != null && bodyColor != Constants.EMPTY_STRING)
                                                {
                                                    objPartition.m_cBodyColor = ColorTranslator.FromHtml(bodyColor);
                                                }

                                                if (!string.IsNullOrEmpty(bodyTextColor))
                                                {
                                                    objPartition.m_cTextColor = ColorTranslator.FromHtml(bodyTextColor);
                                                }

                                                // Image32 is loaded only when the file exists, as
                                                // is EntityImage for shapes.
                                                if (image32 != null && File.Exists(image32))
                                                {
                                                    objPartition.m_objImage = Image.FromFile(image32);
                                                }

                                                // Must come after m_objRectangleF is assigned,
                                                // because a non-zero rotation builds the outline
                                                // from that rectangle.
                                                UpdatePartitionRotationFromEntity(objPartition);
                                                UpdatePartitionEntity(objPartition);
                                                // Registered in the partition list, the Id table and
                                                // the selection, the same three places as a shape.
                                                m_arlstPartition.Add(objPartition);
                                                m_objHtAllGraphicObjects.Add(objPartition.m_objEntity.GetPropertyValue("Id"), objPartition);
                                                m_arlstListOfSelectedEntities.Add(objPartition);

                                                m_arlstOldEntityData.Add(new EntityData(objPartition.m_objRectangleF, objPartition.GetType().ToString()));
                                                objPartition.m_blnIsSelected = true;
                                                SubscribePropertyValueChanged(objPartition.m_objEntity);
                                            }
                                            catch (Exception exp)
                                            {
                                                // As with shapes, a failure drops only this
                                                // partition and the batch goes on.
                                                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Partition entity cannot be added to editor. Err: " + exp,
                                                    enmExceptionType.Unknown, "Help");
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                    // Runs once for each entity with usable position data, whether
                                    // or not a graphic was added, so a paste of many entities
                                    // repaints that many times.
                                    SetContext(true);
                                    Refresh();
                                }
                            }
                        }
                    }

                    m_blnEntityChangeBlockFlag = false;
                }
            }
            catch (Exception exp)
            {
                m_blnEntityChangeBlockFlag = false;
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName,
                    "Err: " + exp, enmExceptionType.Unknown, "Help");
            }
        }

        //to give pasted shape slight offset position gp.
        private GraphicsPath TranslateGraphicsPathWithOffSet(GraphicsPath objGP)
        {
            // Moves the given path 10 units right and 10 units down in place and returns the same
            // object, so the caller's path is changed too. Example: a point at (40,60) ends at
            // (50,70).
            Matrix objMatrix = new Matrix();
            objMatrix.Translate(10, 10);
            objGP.Transform(objMatrix);
            return objGP;
        }
		//Checking offsets rect of edit panel overlaps with exixting edit panels or not
		private void ApplyOffsetOnEntityPaste(EditorObject editorObjectList , ref RectangleF rect)
		{
			// Makes one pass over the existing items in list order. Whenever an item has exactly
			// the same X and Y as rect, rect moves 10 down and 10 right, or 10 down and 10 left.
			// Because rect moves during the pass, later items are compared with the new position
			// and earlier items are not checked again. Example: items at (100,100) and then
			// (110,110) turn a paste at (100,100) into (110,110) and then (120,120). Only the
			// top-left corner is compared, with exact float equality; size plays no part.
			int slide_offset_X =10;
			int slide_offset_Y =10;
			RectangleF OffSetRect = new RectangleF();
			OffSetRect =  default(RectangleF);
			//By default whenever collision occurs ,we are pasting in lets panel ,so set this variable to false
            // this variable help us in which direction we have to paste ,left or right
			bool FlagLEFT_RIGHT =false ;
            foreach (BaseShape editorObj in editorObjectList)
            {
                if (editorObj is Partition)
                {
                    if ((editorObj as Partition).m_objRectangleF.X == rect.X && (editorObj as Partition).m_objRectangleF.Y == rect.Y)
                    {
                        OffSetRect = rect;
                        OffSetRect.Offset(slide_offset_X, slide_offset_Y);
                        // The down-right step is used when it stays within the editor bounds and
                        // no leftward step has been taken in this pass.
                        if (!FlagLEFT_RIGHT && IsRectangleWithinEditorBounds(OffSetRect))
                        {
                            rect.Offset(slide_offset_X, slide_offset_Y);
                            continue;
                        }
                        else
                        {
                            OffSetRect = rect;
                            OffSetRect.Offset(-slide_offset_X, slide_offset_Y);
                            // If the down-left step also leaves the bounds, the down-right step is
                            // applied anyway and the direction resets to right; the canvas check
                            // in PasteCompleted may then reject the item.
                            if (IsRectangleWithinEditorBounds(OffSetRect))
                            {
                                rect.Offset(-slide_offset_X, slide_offset_Y);
                                FlagLEFT_RIGHT = true;
                            }
                            else
                            {
                                rect.Offset(slide_offset_X, slide_offset_Y);
                                FlagLEFT_RIGHT = false;
                            }
                        }
                    }
                }
                else if (editorObj is Shape && (editorObj as Shape).m_objRectangleF.X == rect.X && (editorObj as Shape).m_objRectangleF.Y == rect.Y)
                {
                    OffSetRect = rect;
                    OffSetRect.Offset(slide_offset_X, slide_offset_Y);
                    if (!FlagLEFT_RIGHT && IsRectangleWithinEditorBounds(OffSetRect))
                    {
                        rect.Offset(slide_offset_X, slide_offset_Y);
                        continue;
                    }
                    else
                    {
                        OffSetRect = rect;
                        OffSetRect.Offset(-slide_offset_X, slide_offset_Y);
                        if (IsRectangleWithinEditorBounds(OffSetRect))
                        {
                            rect.Offset(-slide_offset_X, slide_offset_Y);
                            FlagLEFT_RIGHT = true;
                        }
                        else
                        {
                            rect.Offset(slide_offset_X, slide_offset_Y);
                            FlagLEFT_RIGHT = false;
                        }
                    }
                }

            }
        }

        

        private void UpdatePartitionRotationFromEntity(Partition objPartition)
        {
            string strMethodName = "UpdatePartitionRotationFromEntity";

            string strAngle = objPartition.m_objEntity.GetPropertyValue("RotatedAngle");

            if (!string.IsNullOrEmpty(strAngle))
            {
                try
                {
                    objPartition.m_fltAngle = (float)Convert.ToDouble(strAngle);
                }
                catch (Exception exp)
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Rotation Angle is not in proper format. Err: " + exp,
                        enmExceptionType.Unknown, "Help");
                }
            }

            if (objPartition.m_fltAngle != 0)
            {
                PointF[] ptArray = GetRectangleRotatedPoints(objPartition.m_fltAngle, objPartition.m_objRectangleF);
                objPartition.m_objGraphicsPath = new GraphicsPath();
                objPartition.m_objGraphicsPath.AddLines(ptArray);
            }

            AddPartitionReferences(objPartition);
        }

        #endregion EventHandlers

        #region Public Methods

		/// <summary>
        /// Method to Select all Entities in the Editor
		/// </summary>
        public void SelectAll()
		{
            string strMethodName = "SelectAll";

            try
            {
                // DeselectAll empties the selection list but not the stored rectangles or the
                // device groups, so those are emptied here before they are rebuilt.
                DeselectAll();
                m_arlstListOfSelectedEntities.Clear();
                m_arlstOldEntityData.Clear();
                m_arlstDevicesToBeMovedWithPartition.Clear();
                m_arlstOldRectOfDevices.Clear();

                // Partitions come first, so shapes that lie inside a partition join the selection
                // with it and can be recorded as a group that moves with that partition.
                for (int i = 0; i < m_arlstPartition.Count; i++)
                {
                    Partition objPartition = (Partition)m_arlstPartition[i];
                    if (objPartition.IsVisible)
                    {
                        m_arlstListOfSelectedEntities.Add(objPartition);
                        m_arlstOldEntityData.Add(new EntityData(objPartition.m_objRectangleF, objPartition.GetType().ToString()));
                        objPartition.m_blnIsSelected = true;

                        ArrayList alDevicesWithinBorder = GetDevicesWithinAPartition(objPartition);
                        ArrayList oldDeviceRect = new ArrayList();

                        if (alDevicesWithinBorder.Count > 0)
                        {
                            foreach (Shape shape in alDevicesWithinBorder)
                            {
                                if (!m_arlstListOfSelectedEntities.Contains(shape))
                                {
                                    shape.m_blnIsSelected = true;
                                    m_arlstListOfSelectedEntities.Add(shape);
                                    m_arlstOldEntityData.Add(new EntityData(shape.m_objRectangleF, shape.GetType().ToString()));

                                    oldDeviceRect.Add(shape.m_objRectangleF);
                                }
                            }


                            // A group is stored only when every device inside the partition was
                            // newly selected through it. Example: a device that lies inside two
                            // partitions is taken by the first; the second partition then finds 1
                            // device but 0 new rectangles, so no group is stored for it.
                            if (alDevicesWithinBorder.Count == oldDeviceRect.Count)
                            {
                                m_arlstDevicesToBeMovedWithPartition.Add(alDevicesWithinBorder);
                                m_arlstOldRectOfDevices.Add(oldDeviceRect);
                            }
                        }
                    }
                }

                // Shapes not already taken through a partition are added here; the Contains check
                // keeps an item from appearing twice in the selection and in the stored
                // rectangles.
                for (int i = 0; i < m_arlstShape.Count; i++)
                {
                    Shape shape = (Shape)m_arlstShape[i];
                    if (shape.IsVisible)
                    {
                        if (!m_arlstListOfSelectedEntities.Contains(shape))
                        {
                            m_arlstListOfSelectedEntities.Add(shape);
                            m_arlstOldEntityData.Add(new EntityData(shape.m_objRectangleF, shape.GetType().ToString()));
                            shape.m_blnIsSelected = true;
                        }
                    }
                }

                // Connections are selected but, unlike shapes and partitions, get no EntityData
                // entry, so m_arlstOldEntityData can be shorter than the selection list.
                for (int i = 0; i < m_arlstConnection.Count; i++)
                {
                    if (((Connection)m_arlstConnection[i]).IsVisible)
                    {
                        m_arlstListOfSelectedEntities.Add(m_arlstConnection[i]);
                        ((BaseShape)m_arlstConnection[i]).m_blnIsSelected = true;
                    }
                }

                SetContext(true);
                Refresh();
                m_objRulerCtrl.EnableDisableRotate();
            }
            catch (Exception exp)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName,
                    "Err: " + exp, enmExceptionType.Unknown, "Help");
            }
        }

        /// <summary>
        /// Clears the selected flag on every listed item, empties the list, and resets
        /// m_blnIsMultiSelected and m_fltCurrPartitionOriginalAngle. The stored rectangles in
        /// m_arlstOldEntityData and the device groups are left as they are, and no repaint is
        /// requested here.
        /// </summary>
        public void DeselectAll()
        {
            string strMethodName = "DeselectAll";

            try
            {
                m_blnIsMultiSelected = false;
                m_fltCurrPartitionOriginalAngle = 0;

                for (int i = 0; i < m_arlstListOfSelectedEntities.Count; i++)
                {
                    ((BaseShape)m_arlstListOfSelectedEntities[i]).m_blnIsSelected = false;
                }
                m_arlstListOfSelectedEntities.Clear();
                SetContext(true);
            }
            catch (Exception exp)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName,
                    "Err: " + exp, enmExceptionType.Unknown, "Help");
            }
        }

        /// <summary>
        ///Method to transform point based on scale
        /// </summary>
        /// <param name="objPoint">point</param>
        /// <returns>Point</returns>
        public Point TransformPointForScale(Point objPoint)
        {
            string strMethodName = "TransformPointForScale";
            Point p=new Point();
            try
            {
                    // Converts a client-area point to unzoomed drawing coordinates. The scroll
                    // offset is removed first; AutoScrollPosition is negative once scrolled, so
                    // subtracting it adds the scrolled distance. TransformPoints from Device to
                    // Page then divides by the zoom set in PageScale. Example: zoom 2,
                    // AutoScrollPosition (-100,0) and point (200,100) give (300,100) and then
                    // (150,50). On an exception the result is (0,0).
                    Graphics objGraphics = CreateGraphics();
                    objGraphics.PageUnit = GraphicsUnit.Pixel;
                    objGraphics.PageScale = Fzoomlevel;
                    objGraphics.TranslateTransform(AutoScrollPosition.X / Fzoomlevel, AutoScrollPosition.Y / Fzoomlevel);

                Point[] points = new Point[1];
                Size offset = new Size(AutoScrollPosition);
                points[0] = new Point(objPoint.X - offset.Width, objPoint.Y - offset.Height);
                objGraphics.TransformPoints(CoordinateSpace.Page, CoordinateSpace.Device, points);
                p.X = points[0].X;
                p.Y = points[0].Y;
                objGraphics.Dispose();
                objGraphics = null;
            }
            catch (Exception exp)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName,
                    "Err: " + exp, enmExceptionType.Unknown, "Help");
            }
            return p;
        }
         /// <summary>
        ///Method to transform point for Zoom
        /// </summary>
        /// <param name="objPoint">point</param>
        /// <returns>Point</returns>
        public Point ScalePointForZoom(Point objPoint)
        {
            // Does the same conversion without the scroll step, so the point is simply divided by
            // the zoom. Example: (200,100) gives (100,50) at zoom 2 and (400,200) at zoom 0.5.
            // Errors are reported under the name set here, TransformPointForScale.
            string strMethodName = "TransformPointForScale";
            Point p = new Point();
            try
            {
                    Graphics objGraphics = CreateGraphics();
                    objGraphics.PageUnit = GraphicsUnit.Pixel;
                    objGraphics.PageScale = Fzoomlevel;
                Point[] points = new Point[1];
                points[0] = new Point(objPoint.X , objPoint.Y );
                objGraphics.TransformPoints(CoordinateSpace.Page, CoordinateSpace.Device, points);
                p.X = points[0].X;
                p.Y = points[0].Y;
                objGraphics.Dispose();
                objGraphics = null;
            }
            catch (Exception exp)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName,
                    "Err: " + exp, enmExceptionType.Unknown, "Help");
            }
            return p;
        }
        
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Builds the canvas objects for one entity through CreateCanvasObjects with its flag set
        /// to true. Exceptions are reported rather than thrown, and a null entity is reported as a
        /// warning. blnResult is never changed, so false is returned on every path.
        /// </summary>
        private bool CreateCanvasElement(Entity objEntity)
        {
            bool blnResult = false;
            string strMethodName = "CreateCanvasElement";

            if (objEntity != null)
            {
                try
                {
                    CreateCanvasObjects(objEntity, true);
                }
                catch (Exception exp)
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName,
                        "Err: " + exp, enmExceptionType.Unknown, "Help");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName,
                    "Invalid Entity to Create Canvas Element", enmExceptionType.Unknown, "", "warning");
            }

            return blnResult;
        }

        /// <summary>
        /// Method to update Connection with Graphics
        /// </summary>
        private void UpdateConnectionWithGraphics(string strLinesArrows, Connection objConnection)
        {
            string strMethodName = "UpdateConnectionWithGraphics";
            
            // The stored string has up to three parts separated by Constants.CHAR_PIPE: line
            // points, arrows and arrow width. In the line part, everything up to the last '!' is
            // dropped. Example: parts "A!10,20,0:50,20,1", "B!0,1,x" and "C!7" yield the points
            // "10,20,0:50,20,1", the arrows "0,1,x" and a width of 7.
            string[] result = strLinesArrows.Split(Constants.CHAR_PIPE);
            GraphicsPath gpath= null;
            string strLines = string.Empty;
            if (result[0].Contains("!"))
            {
                strLines = result[0].Substring(result[0].LastIndexOf('!') + 1, result[0].Length - result[0].LastIndexOf('!') - 1);
            }
            else
            {
                strLines = result[0];
            }

            string strArrows = string.Empty;
            int iArrowWidth = 5;
            
            if (result.Length >= 2)
            {
                // If the arrow part has no '!', LastIndexOf gives -1 and the whole part is kept.
                strArrows = result[1].Substring(result[1].LastIndexOf('!') + 1, result[1].Length - result[1].LastIndexOf('!') - 1);
            }
            if (result.Length >= 3)
            {
                string[] reslt = result[2].Split('!');
                if (reslt.Length >= 2)
                {
                    // int.TryParse sets the width to 0 when the text after '!' is not a number,
                    // replacing the default of 5. With no '!' at all, the width stays 5.
                    Int32.TryParse(reslt[1], out iArrowWidth);
                }
                else
                {
                    iArrowWidth = 5;
                }
                objConnection.defaultArrowWidth = iArrowWidth;
            }
            string[] strLinesArray = strLines.Split(':');
            
            GraphicsPath objGraphicsPath ;
            Point[] ptArray=null;
            byte[] pathTypes=null;
            

            // Each point is "x,y,type" and points are separated by ':'; the type byte is a GDI+
            // path point type, such as 0 for a start point or 1 for a line. A point with fewer
            // than three fields is reported and stays at (0,0) with type 0.
            if (strLinesArray.Length > 1)
            {
                ptArray = new Point[strLinesArray.Length];
                pathTypes = new byte[strLinesArray.Length];

                for (int i = 0; i < strLinesArray.Length; i++)
                {
                    string[] strPt = strLinesArray[i].Split(',');
                    
                    if (strPt.Length >= 3)
                    {
                        // Coordinates are read as doubles and truncated toward zero, so "12.7"
                        // becomes 12.
                        ptArray[i].X = (int)Convert.ToDouble(strPt[0]);
                        ptArray[i].Y = (int)Convert.ToDouble(strPt[1]);
                        pathTypes[i] = Convert.ToByte(strPt[2]);
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Invalid GraphicsPath for connection",
                           enmExceptionType.Unknown, Constants.EMPTY_STRING, "warning");
                    }
                }
            }
            // The path is set on the connection before any arrow is parsed, and nothing in this
            // method catches exceptions. A failure in the arrow loop therefore leaves the new path
            // in place with only the arrows added so far.
            objGraphicsPath = new GraphicsPath(ptArray, pathTypes);
            objConnection.m_objGraphicsPath = objGraphicsPath;
            objConnection.defaultArrowWidth = iArrowWidth;

            // For Arrows  0:1,1:0
            string[] strArrowInfo = strArrows.Split(':');
            // Each ':'-separated entry is "first,second,extra", where first and second are indexes
            // into the point list above.
            foreach (string strArrow in strArrowInfo)
            {
                string[] strArrowData = strArrow.Split(',');
                int iFirst, iSecond;
                int.TryParse(strArrowData[0], out iFirst);
                // An arrow entry with no comma has no second value and fails the length check
                // below. An empty arrow string is such an entry.
                int.TryParse(strArrowData.Length > 1 ? strArrowData[1] : string.Empty, out iSecond);

                // An arrow is built only between neighbouring points, and its entry must have a
                // third field, which is passed to GetArrowGraphicsPath. Example: "2,3,x" uses
                // points 2 and 3, while "1,3,x" is reported. An index beyond the point list
                // throws.
                if (strArrowData.Length >= 3 && Math.Abs(iFirst - iSecond) == 1)
                {
                    PointF P1 =new PointF( (float)Convert.ToDouble(strLinesArray[iFirst].Split(',')[0]), 
                        (float)Convert.ToDouble(strLinesArray[iFirst].Split(',')[1]));
                    
                    PointF P2= new PointF( (float)Convert.ToDouble(strLinesArray[iSecond].Split(',')[0]), 
                        (float)Convert.ToDouble(strLinesArray[iSecond].Split(',')[1]));

                    gpath = GetArrowGraphicsPath(P1, P2,strArrowData[2]);

                    objConnection.m_objArrowGPColl.Add(gpath);
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Invalid GraphicsPath for connection",
                        enmExceptionType.Unknown, Constants.EMPTY_STRING, "warning");
                }
            }

        }

        /// <summary>
        /// Parses a ':'-separated list of "x,y,type" points into a GraphicsPath by the same rules
        /// as the line part of a connection, but without removing a '!' prefix. Free-hand
        /// partitions use it, because their Coordinates property holds the whole outline. Example:
        /// "0,0,0:100,0,1:100,50,1" gives a start point and two line segments.
        /// </summary>
        private GraphicsPath GetGraphicsPathFromCoordinates(string strConnectionPoints)
        {
            string strMethodName = "GetGraphicsPathFromCoordinates";
            string[] strLinesArray = strConnectionPoints.Split(':');
            GraphicsPath objGraphicsPath;
            Point[] ptArray = null;
            byte[] pathTypes = null;

            if (strLinesArray.Length > 1)
            {
                ptArray = new Point[strLinesArray.Length];
                pathTypes = new byte[strLinesArray.Length];

                for (int i = 0; i < strLinesArray.Length; i++)
                {
                    string[] strPt = strLinesArray[i].Split(',');

                    if (strPt.Length >= 3)
                    {
                        ptArray[i].X = (int)Convert.ToDouble(strPt[0]);
                        ptArray[i].Y = (int)Convert.ToDouble(strPt[1]);
                        pathTypes[i] = Convert.ToByte(strPt[2]);
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Invalid GraphicsPath for connection",
                           enmExceptionType.Unknown, Constants.EMPTY_STRING, "warning");
                    }
                }
            }
            objGraphicsPath = new GraphicsPath(ptArray, pathTypes);
            return objGraphicsPath;
        }

		/// <summary>
		/// Method to search and select the entities matching the search text
		/// </summary>
		public bool Search(string strSearchText, string strSearchByEntityType)
		{
			// Selects every shape and partition whose searched value matches the text, shapes
			// first; connections are not searched. strSearchByEntityType is either the resource
			// string "ALL" or one entity type name. Returns true when at least one item matched. A
			// blank text selects nothing, shows no message and returns false after the refresh.
			bool blnIsFound = false;
			bool blnAnyMatch=  false;
			bool blnIsMatch = false;
            string strMethodName = "Search(string strSearchText)";
            // The field holds the text as typed until the steps below trim it and, without
            // whole-word search, rewrite it as a pattern.
            m_strSearchValue = strSearchText;
            DeselectAll();

            try
            {
                if (m_strSearchValue != Constants.EMPTY_STRING
                    && m_strSearchValue != Constants.NULL_STRING
                    && strSearchText.Trim() != Constants.EMPTY_STRING)
                {
                    m_strSearchValue = m_strSearchValue.Trim();
                    System.Text.StringBuilder strSearchValueNew = new System.Text.StringBuilder(m_strSearchValue);
                    // Without whole-word search, the text becomes a regular expression: it is
                    // anchored at the start when it begins with a letter or digit, '?' becomes
                    // '.?' and '*' becomes '.*'. Examples: "Pump*" becomes "^Pump.*", and "?ab"
                    // becomes ".?ab" with no anchor. Other regex characters such as '.' are left
                    // as they are. With whole-word search, the trimmed text is used unchanged.
                    if (!m_blnWholeWordSearch)
                    {
                        if (System.Text.RegularExpressions.Regex.IsMatch(m_strSearchValue, "^[A-Za-z0-9]"))
                        {
                            strSearchValueNew.Insert(0, '^');
                        }
                        if (m_strSearchValue.Contains("?") || m_strSearchValue.Contains("*"))
                        {
                            if (m_strSearchValue.Contains("?"))
                            {
                                // The '?' replacement runs first; the '.?' it inserts contains no
                                // '*', so the second replacement leaves it alone.
                                strSearchValueNew.Replace("?", ".?");
                            }
                            if (m_strSearchValue.Contains("*"))
                            {
                                strSearchValueNew.Replace("*", ".*");
                            }
                        }

                        m_strSearchValue = strSearchValueNew.ToString();
                    }

                    if (m_arlstShape != null && m_arlstShape.Count > 0)
                    {
                        for (int i = 0; i < m_arlstShape.Count; i++)
                        {
                            // The type filter is checked here and again in SearchStatus; an item
                            // of another type is never passed on.
                            if ((strSearchByEntityType == m_objRM.GetString("ALL")
                                || (strSearchByEntityType != m_objRM.GetString("ALL") && ((Shape)m_arlstShape[i]).m_objEntity.EntityType == strSearchByEntityType)))
                            {
                                blnIsMatch = false;
                                Shape shape = ((Shape)m_arlstShape[i]);
                                int iEntitytypecode = shape.m_objEntity.EntityTypeCode;
                                blnIsMatch = SearchStatus(shape.m_objEntity.GetPropertyValue("Name"), iEntitytypecode, shape.m_objEntity.EntityType, strSearchByEntityType, shape);
                                if (blnIsMatch)
                                {
                                    blnAnyMatch = true;
                                    shape.m_blnIsSelected = true;
                                    m_arlstListOfSelectedEntities.Add(shape);
                                    // SetContext runs after each match, not once after the loop.
                                    SetContext(true);
                                }
                            }        
                        }
                    }

                    // Partitions follow the shapes, so in the selection list every matched shape
                    // comes before every matched partition.
                    if (m_arlstPartition != null && m_arlstPartition.Count > 0)
                    {
                        for (int i = 0; i < m_arlstPartition.Count; i++)
                        {
                            if ((strSearchByEntityType == m_objRM.GetString("ALL")
                                || (strSearchByEntityType != m_objRM.GetString("ALL") && ((Partition)m_arlstPartition[i]).m_objEntity.EntityType == strSearchByEntityType)))
                            {
                                blnIsMatch = false;

                                Partition partition = ((Partition)m_arlstPartition[i]);
                                int iEntitytypecode = partition.m_objEntity.EntityTypeCode;
                                blnIsMatch = SearchStatus(partition.m_objEntity.GetPropertyValue("Name"),iEntitytypecode, partition.m_objEntity.EntityType, strSearchByEntityType,partition);
                                if (blnIsMatch)
                                {
                                    blnAnyMatch =  true;
                                    partition.m_blnIsSelected = true;
                                    m_arlstListOfSelectedEntities.Add(partition);
                                    SetContext(true);
                                }
                            }     
                        }
                    }

                    // Both operands test blnAnyMatch, and blnIsMatch is not checked. The effect is the
                    // same as testing blnAnyMatch alone.
                    if (!blnAnyMatch && !blnAnyMatch)
                    {
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, m_objRM.GetString("SEARCH_STRING_NOT_FOUND"),
                                    enmExceptionType.Warning, m_objRM.GetString("ENTER_DIFF_SEARCH_STRING"));
                    }
                    else
                    {
                        blnIsFound = true;
                    }
                }
                // The refresh runs whether or not a search was made, so the selection cleared by
                // DeselectAll is shown even for blank text.
                DoRefresh();
            }
            catch (Exception exp)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName,
                                    "Err: " + exp, enmExceptionType.Unknown, "Help");
            }
			return blnIsFound;
		}

        /// <summary>
        /// Decides whether one item matches. The search rule for its type code, the active view and
        /// the Attribute window names the property to compare; without such a rule, the display
        /// name passed in is compared. When a rule names a property, the display name is not tried,
        /// even if that property is empty. When the filter is neither "ALL" nor the item's own
        /// type, false is returned. Any exception, including one from the rules manager, is
        /// reported and gives false.
        /// </summary>
        private bool SearchStatus(string strEntityDisplayName, int iEntityTypeCode,string strCurrentEntityType, string strSearchByEntityType, BaseShape objBaseShape) 
        {
            bool status = false;
            string strMethodName = "SearchStatus(string strEntityDisplayName, int iEntityTypeCode,string strCurrentEntityType)";
            try 
            {
                SearchRule objSearchRule = m_objIRulesMgr.GetSearchRule(iEntityTypeCode, m_strActiveView, enmWindowType.Attribute);
                if (strSearchByEntityType != Constants.EMPTY_STRING && strSearchByEntityType == m_objRM.GetString("ALL"))
                {
                    if ( objSearchRule != null && !string.IsNullOrEmpty(objSearchRule.m_strPropertyName))
                    {
                        status = Compare(objBaseShape.m_objEntity.GetPropertyValue(objSearchRule.m_strPropertyName));
                        
                    }
                    else if ( !string.IsNullOrEmpty(strEntityDisplayName))
                    {
                        status = Compare(strEntityDisplayName);
                    }
                }
                else if (strCurrentEntityType == strSearchByEntityType)
                {
                    if ( objSearchRule != null && !string.IsNullOrEmpty(objSearchRule.m_strPropertyName))
                    {
                        status = Compare(objBaseShape.m_objEntity.GetPropertyValue(objSearchRule.m_strPropertyName));
                    }
                    else if ( !string.IsNullOrEmpty(strEntityDisplayName))
                    {
                        status = Compare(strEntityDisplayName);
                    }
                }
            }
            catch (Exception exp)
            {
                   m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName,
                                    "Err: " + exp, enmExceptionType.Unknown, "Help");
            }
            return status;
            
        }

        /// <summary>
        /// Selects one entity found elsewhere and centres the view on it. Only the first entity in
        /// objEC is looked at, and only when objParent equals the editor's entity. The graphic is
        /// found by Id in m_objHtAllGraphicObjects. A connection is neither selected nor centred,
        /// and the result stays false. Every path ends with DoRefresh, including errors.
        /// </summary>
        public bool Search(EntityCollection objEC, Entity objParent)
        {
            bool blnIsFound = false;
            string strMethodName = "Search(EntityCollection objEC,Entity objParent)";
            DeselectAll();

            try
            {
                if (objEC != null && objParent != null && objEC.Count > 0 && objParent.Equals(m_objEditorEntity))
                {
                    Entity objEntity = objEC[0];

                    if (objEntity != null)
                    {
                        object obj = m_objHtAllGraphicObjects[objEntity.GetPropertyValue("Id")];
                        if (obj != null)
                        {
                            BaseShape baseShape = (BaseShape)obj;

                            //Connection shapes should not be highlighed
                            if (baseShape.ShapeType != CanvasShapeType.Connection)
                            {
                                blnIsFound = true;
                                baseShape.m_blnIsSelected = true;

                                m_arlstListOfSelectedEntities.Add(baseShape);
                                SetContext(true);

                                // The target is the item's top-left corner in drawing units. For a
                                // free-hand outline it is the left and top of the path bounds;
                                // otherwise it is the first two comma fields of Coordinates,
                                // truncated, so "250.6,80" gives (250,80). With no coordinates it
                                // stays (0,0).
                                string strPosition = objEntity.GetPropertyValue("Coordinates");
                                int intX = 0;
                                int intY = 0;
                                string strCategory = objEntity.GetPropertyValue("ShapeCategory");
                                if (!string.IsNullOrEmpty(strCategory) && strCategory == EditorControl.FREE_HAND_DRAWING)
                                {
                                    if (strPosition != Constants.EMPTY_STRING && strPosition != null)
                                    {
                                        GraphicsPath objGP = GetGraphicsPathFromCoordinates(strPosition);
                                        RectangleF objRect = objGP.GetBounds();
                                        intX = (int)objRect.X;
                                        intY = (int)objRect.Y;
                                    }
                                }
                                else if (!string.IsNullOrEmpty(strPosition))
                                {
                                    intX = (int)Convert.ToDouble(strPosition.Split(',')[0]);
                                    intY = (int)Convert.ToDouble(strPosition.Split(',')[1]);
                                }

                                // LocateToCenter reads the first selected item for its width,
                                // which is why the item is put in the selection before this call.
                                LocateToCenter(intX, intY);
                            }
                        }
                        else
                        {
                            m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Invalid Search Entity.",
                                                    enmExceptionType.Unknown, "Help");
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Invalid Search Entity. Err: " + exp,
                                            enmExceptionType.Unknown, "Help");
            }
            DoRefresh();
            return blnIsFound;
        }

        /// <summary>
        /// Method to locate to center
        /// </summary>
        private void LocateToCenter(int intX, int intY)
        {
            // Computes a scroll target that places the given drawing point, shifted by half the
            // first selected item's width, at the centre of the client area, and passes it to
            // ScrollDrawControlToGivenPoint. fltScalePx is the ruler's m_fltCustomPx times the
            // zoom, and the values named in inches are pixel amounts divided by it.
            string strMethodName = "LocateToCenter";
            try
            {
                float fltScalePx = m_objRulerCtrl.m_fltCustomPx * Fzoomlevel;

                // fltX works out to intX divided by m_fltCustomPx, because the zoom appears in
                // both the numerator and the denominator.
                float fltX = (float)(intX * Fzoomlevel) / (float)fltScalePx;
                float fltY = (float)(intY * Fzoomlevel) / (float)fltScalePx;

                float visibleScaleXinches = (float)this.ClientSize.Width / (float)fltScalePx;
                float visibleScaleYinches = (float)this.ClientSize.Height / (float)fltScalePx;
                intX = this.CalculateXCenterPosition(intX * Fzoomlevel, fltX, visibleScaleXinches, fltScalePx);
                intY = this.CalculateYCenterPosition(intY * Fzoomlevel, fltY, visibleScaleYinches, fltScalePx);

                ScrollDrawControlToGivenPoint(new Point(intX, intY));
            }
            catch (Exception exp)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName,
                    "Exception occured on locating the entities to center or to the visible region. Err: " + exp, enmExceptionType.Unknown, "Help");
            }
        }

        /// <summary>
        /// intXinches cancels out: the centre lies half the visible width past the item, so diffX
        /// is visibleScaleXinches / 2 × ScalePx, which is half the client width in pixels. The
        /// result is the zoomed X, minus that half width, plus half the first selected item's
        /// width. Example: zoomed X 750 (500 at zoom 1.5) and client width 800 give 750 − 400 + 50
        /// = 400 for a Shape 100 wide. A Partition 100 wide gives 750 − 400 + 75 = 425, because
        /// only the partition width is scaled by the zoom.
        /// </summary>
        private int CalculateXCenterPosition(float intX, float intXinches, float visibleScaleXinches, float ScalePx)
        {
            int intCenterPosition = 0;
            float intCenteredXinches = ((intXinches) + ((intXinches) + (visibleScaleXinches))) / 2;

            float diffX = (intCenteredXinches - (intXinches)) * ScalePx;
            //set Focus to the center where the Entity is present
            if (m_arlstListOfSelectedEntities != null && m_arlstListOfSelectedEntities.Count > 0)
            {
                // The type test is exact, so an empty selection or a first item that is not
                // exactly a Shape or a Partition gives 0.
                if (m_arlstListOfSelectedEntities[0].GetType().Equals(typeof(Shape)))
                    intCenterPosition = (int)(intX - diffX + (((Shape)m_arlstListOfSelectedEntities[0]).m_objRectangleF.Width / 2));
                else if (m_arlstListOfSelectedEntities[0].GetType().Equals(typeof(Partition)))
                    intCenterPosition = (int)(intX - diffX + ((((Partition)m_arlstListOfSelectedEntities[0]).m_objRectangleF.Width * Fzoomlevel) / 2));

            }
            return intCenterPosition;
        }

		#endregion Private Methods

    }
}

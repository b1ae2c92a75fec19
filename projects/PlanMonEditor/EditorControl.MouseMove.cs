/*
 * Responds to mouse movement over the editor canvas. It first turns the pointer into image
 * coordinates. Then, depending on the editing mode and the current action flag, it updates a
 * rubber-band selection, pans the view, draws a new partition, resizes or rotates a partition, or
 * drags the selected partitions and shapes along with the connection paths attached to them. The
 * handler reads and extends state that other handlers set up: the mouse-down point, the
 * selected-entity list, the old-position list kept at the same indices, and the device groups that
 * move with partitions. With no button pressed, it looks the pointer up in a grid of cells to show
 * a tooltip and a hand cursor. Two helpers decide whether a drag or a keyboard step would push the
 * selection past the image edges.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DXFImport;

using ToolFramework;

namespace ToolFramework
{
    public partial class EditorControl : UserControl
    {
        /// <summary>
        /// Win32 import used to free the native icon handle that Bitmap.GetHicon allocates each
        /// time the rotation cursor is built below.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        #region Events

        /// <summary>
        /// Method to perform action when the mouse is moved on the EditorControl
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditorControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Passed to the exception manager in the catch blocks so logged errors name this
            // handler.
            const string MethodName = "EditorControl_MouseMove";

            // The event gives client coordinates. AutoScrollPosition is added here, and its
            // zoom-divided value is taken off again on the next two lines. Example: with
            // AutoScrollPosition.X = -200 and Fzoomlevel = 2, the next line subtracts (int)(-200 /
            // 2) = -100, which adds 100 back. The resulting pair is the position used for every
            // hit test, bounds check and move below.
            Point objScaledPoint = TransformPointForScale(new Point(e.X + AutoScrollPosition.X, e.Y + AutoScrollPosition.Y));

            int intTempMouseMoveX = objScaledPoint.X - (int)(AutoScrollPosition.X / Fzoomlevel);
            int intTempMouseMoveY = objScaledPoint.Y - (int)(AutoScrollPosition.Y / Fzoomlevel);

            // Distance mode returns before the tooltip is touched, so in that mode this handler
            // changes nothing at all.
            if (CurrentMode == enmMode.DistanceMode)
            {
                return;
            }


            // The tooltip is hidden and cleared on every move. It is set again only in the hover
            // branch at the end, when the entity under the pointer supplies non-empty tooltip
            // text.
            m_objBaseShapeToolTip.Hide(this);
            m_objBaseShapeToolTip.SetToolTip(this, string.Empty);

            try
            {
                // Rubber-band selection runs for a left-button drag in select mode unless a device
                // move or a partition move, resize or rotate is in progress. It still runs when
                // the canvas is frozen, because it sits outside the freeze check below.
                if (e.Button == MouseButtons.Left && CurrentMode == enmMode.SelectMode && m_enmActionFlag != enmActionFlag.DeviceMove && m_enmActionFlag != enmActionFlag.PartitionMove && m_enmActionFlag != enmActionFlag.PartitionResize && m_enmActionFlag != enmActionFlag.PartitionRotate)
                {

                    // The rectangle is normalised so its width is never negative whichever way the
                    // user drags. Example: mouse down at X 100 and pointer at X 40 gives X = 40,
                    // width 60; pointer at X 130 gives X = 100, width 30.
                    if (intTempMouseMoveX < m_intMouseDownX)
                    {
                        m_objDragSelectRectangleF.X = intTempMouseMoveX;
                        m_objDragSelectRectangleF.Width = m_intMouseDownX - intTempMouseMoveX;
                    }
                    else
                    {
                        m_objDragSelectRectangleF.X = m_intMouseDownX;
                        m_objDragSelectRectangleF.Width = intTempMouseMoveX - m_intMouseDownX;
                    }

                    // The same normalisation is applied vertically against the mouse-down Y.
                    if (intTempMouseMoveY < m_intMouseDownY)
                    {
                        m_objDragSelectRectangleF.Y = intTempMouseMoveY;
                        m_objDragSelectRectangleF.Height = m_intMouseDownY - intTempMouseMoveY;
                    }
                    else
                    {
                        m_objDragSelectRectangleF.Y = m_intMouseDownY;
                        m_objDragSelectRectangleF.Height = intTempMouseMoveY - m_intMouseDownY;
                    }

                    // The flag is left set to show that a drag selection happened, and the whole
                    // client area is repainted so the band follows the pointer.
                    m_blnIsLastActionDragSelect = true;
                    this.Invalidate(this.ClientRectangle);
                }

                // Hand mode pans the view while the left button is held.
                if (CurrentMode == enmMode.HandOverMode)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        int intCurrentMouseX = 0, intCurrentMouseY = 0;

                        // This recomputes the same converted position as at the top of the
                        // handler, using the same scroll and zoom values.
                        Point objPoint = TransformPointForScale(new Point(e.X + AutoScrollPosition.X, e.Y + AutoScrollPosition.Y));

                        intCurrentMouseX = objPoint.X - (int)(AutoScrollPosition.X / Fzoomlevel);
                        intCurrentMouseY = objPoint.Y - (int)(AutoScrollPosition.Y / Fzoomlevel);

                        // The difference is mouse-down minus current, so dragging right gives a
                        // negative value and scrolls back, making the content follow the pointer.
                        // Example: down at 300 and now at 260 gives 40; half of it, 20, is added
                        // to the scroll position saved before the drag.
                        m_intDiffX = m_intMouseDownX - intCurrentMouseX;
                        m_intDiffY = m_intMouseDownY - intCurrentMouseY;

                        ScrollDrawControlToGivenPoint(Point.Add(m_objOriginalAutoScrollPosition, new Size(m_intDiffX / 2, m_intDiffY/ 2)));

                        // The parent container is repainted as well after the scroll change.
                        Parent.Refresh();
                    }
                }


                // When the canvas-freeze feature is on, none of the section, select, rotation or
                // connection-mode editing below runs; panning and drag selection above still do.
                if (!m_objFeatures.m_bAllowCanvasFreeze)
                {
                    if (CurrentMode == enmMode.SectionMode || CurrentMode == enmMode.SelectMode || CurrentMode == enmMode.RotationMode)
                    {
                        // Resize detection is attempted only when a partition is current and
                        // neither the editor nor that partition is locked against resizing;
                        // otherwise the cursor falls back to the default.
                        if (m_objCurrentPartition != null && !IsEditorLocked(m_objRulerCtrl.LockMode, EntityLockMode.Resizable)
                            && !IsEditorEntityLocked(m_objCurrentPartition.LockOptions, EntityLockMode.Resizable))
                        {
                            // Resize needs a single selection in select mode with the pointer
                            // inside the current partition. Polygons never switch to resize. Note
                            // that the flag can switch to PartitionResize here without a button
                            // pressed; the resize itself happens further down only while the left
                            // button is held and a mouse-up is pending.
                            if (!m_blnIsMultiSelected && CurrentMode == enmMode.SelectMode
                                 && m_objCurrentPartition.Contains(new Point(intTempMouseMoveX, intTempMouseMoveY)))
                            {
                                if (m_enmActionFlag != enmActionFlag.PartitionMove && m_objCurrentPartition.m_enmShapeCategory != enmShapeCategory.Polygon && IsExistingPartitionToBeResized(m_objCurrentPartition))
                                {
                                    m_enmActionFlag = enmActionFlag.PartitionResize;
                                }
                                else
                                {
                                    SetCursor(Cursors.Default);
                                }
                            }
                            else if (!m_blnMouseUpPending)
                            {
                                SetCursor(Cursors.Default);
                            }
                        }
                        else
                        {
                            SetCursor(Cursors.Default);
                        }

                        // The rotation cursor is offered only when exactly one entity is selected,
                        // the pointer is on the current partition's rotation spot, and that
                        // partition is not a polygon.
                        if (m_arlstListOfSelectedEntities.Count == 1)
                        {
                            if (IsExistingPartitionToBeRotated(m_objCurrentPartition, intTempMouseMoveX, intTempMouseMoveY) && m_objCurrentPartition.m_enmShapeCategory != enmShapeCategory.Polygon)
                            {
                                // The cursor is made from an icon file in the image folder each
                                // time this runs. The bitmap and the cursor are disposed right
                                // after SetCursor, and the icon handle from GetHicon, which the
                                // cursor does not own, is destroyed with them.
                                using (Bitmap bitMap = new Bitmap(m_ImagePath + "PE_Rotation.ico"))
                                {
                                    IntPtr hIcon = bitMap.GetHicon();
                                    using (Cursor cursorNew = new Cursor(hIcon))
                                    {
                                        SetCursor(cursorNew);
                                    }
                                    DestroyIcon(hIcon);
                                }
                            }
                        }

                        // Everything from here to the ruler update needs the left button held.
                        if (e.Button == MouseButtons.Left)
                        {
                            // Draws a new partition in section mode while the left button is
                            // dragged.
                            if (m_enmActionFlag == enmActionFlag.PartitionAdd && CurrentMode == enmMode.SectionMode)
                            {
                                RectangleF objTempRectagleF = new RectangleF();

                                // A pointer outside the image ends the whole handler. The
                                // partition keeps its last valid rectangle, and the ruler pointer
                                // and tooltip steps below are skipped for this move.
                                if (intTempMouseMoveX < 0 || intTempMouseMoveX > m_objImgRectF.Width || intTempMouseMoveY < 0 || intTempMouseMoveY > m_objImgRectF.Height)
                                    return;


                                // The same drag normalisation as the selection band, here built
                                // into a separate rectangle.
                                if (intTempMouseMoveX < m_intMouseDownX)
                                {
                                    objTempRectagleF.X = intTempMouseMoveX;
                                    objTempRectagleF.Width = m_intMouseDownX - intTempMouseMoveX;
                                }
                                else
                                {
                                    objTempRectagleF.X = m_intMouseDownX;
                                    objTempRectagleF.Width = intTempMouseMoveX - m_intMouseDownX;
                                }

                                if (intTempMouseMoveY < m_intMouseDownY)
                                {
                                    objTempRectagleF.Y = intTempMouseMoveY;
                                    objTempRectagleF.Height = m_intMouseDownY - intTempMouseMoveY;
                                }
                                else
                                {
                                    objTempRectagleF.Y = m_intMouseDownY;
                                    objTempRectagleF.Height = intTempMouseMoveY - m_intMouseDownY;
                                }

                                // A throwaway partition carries the proposed rectangle only for
                                // the overlap test. If it intersects an existing partition the
                                // handler returns, so the current partition keeps its last
                                // non-overlapping size.
                                Partition objPartititonEntity = new Partition();
                                objPartititonEntity.m_objRectangleF = objTempRectagleF;

                                if (IsThePartitionIntersecting(objPartititonEntity))
                                {
                                    return;
                                }

                                // Only a non-overlapping rectangle inside the image reaches the
                                // partition, which is made visible and painted at once with
                                // Refresh.
                                m_objCurrentPartition.m_objRectangleF = objTempRectagleF;
                                m_objCurrentPartition.m_blnIsVisible = true;
                                this.Refresh();
                            }

                            // Resizing runs only while a mouse-up is pending, so a hover that set
                            // PartitionResize above does not change the partition's size.
                            if (m_enmActionFlag == enmActionFlag.PartitionResize && m_blnMouseUpPending)
                            {
                                RectangleF objTemp;
                                // RectangleF is a value type, so this keeps a copy of the size
                                // before the resize to restore if the result is rejected.
                                objTemp = m_objCurrentPartition.m_objRectangleF;
                                // Unrotated partitions and rotated ones are resized by different
                                // helpers.
                                if (m_objCurrentPartition.m_fltAngle == 0)
                                {
                                    ResizeExistingPartition(intTempMouseMoveX, intTempMouseMoveY, m_objCurrentPartition);
                                }
                                else
                                {
                                    ResizeRotatedPartition(intTempMouseMoveX, intTempMouseMoveY, m_objCurrentPartition);
                                }

                                // For a rotated partition, the path is rebuilt from the rotated
                                // corners of the new rectangle. It is accepted only when its
                                // bounds lie inside a rectangle at the origin with the image's
                                // size. Otherwise the old rectangle is restored and the previous
                                // path stays in place.
                                if (m_objCurrentPartition.m_fltAngle != 0)
                                {
                                    PointF[] PtfRectPoints = GetRectangleRotatedPoints(m_objCurrentPartition.m_fltAngle, m_objCurrentPartition.m_objRectangleF);
                                    GraphicsPath objGP = new GraphicsPath();
                                    objGP.AddLines(PtfRectPoints);
                                    RectangleF objImageRect = new RectangleF(0, 0, m_objImgRectF.Width, m_objImgRectF.Height);
                                    if (objImageRect.Contains(objGP.GetBounds()))
                                    {
                                        m_objCurrentPartition.m_objGraphicsPath = objGP;
                                    }
                                    else
                                    {
                                        m_objCurrentPartition.m_objRectangleF = objTemp;
                                    }
                                }
                                this.Invalidate(this.ClientRectangle);
                            }

                            // Each rotation step rebuilds the rotation cursor, converts the
                            // pointer with ReturnCoordinatesWithZoom, and reshapes the partition's
                            // path around that point before repainting.
                            if (m_enmActionFlag == enmActionFlag.PartitionRotate)
                            {
                                using (Bitmap bitMap = new Bitmap(m_ImagePath + "PE_Rotation.ico"))
                                {
                                    IntPtr hIcon = bitMap.GetHicon();
                                    using (Cursor cursorNew = new Cursor(hIcon))
                                    {
                                        SetCursor(cursorNew);
                                    }
                                    DestroyIcon(hIcon);
                                }
                                PointF objRotationPoint = ReturnCoordinatesWithZoom(intTempMouseMoveX, intTempMouseMoveY);
                                ConvertPartitionRectangleIntoGraphicsPath(objRotationPoint);
                                this.Invalidate(this.ClientRectangle);
                            }
                            else if (m_enmActionFlag == enmActionFlag.PartitionMove || m_enmActionFlag == enmActionFlag.DeviceMove)
                            {
                                if (m_enmActionFlag == enmActionFlag.PartitionMove)
                                {
                                    // On the first move step the partition is not yet selected. It
                                    // is added together with its current rectangle, at the same
                                    // index in the old-data list, because the move loop reads both
                                    // lists with one index.
                                    if (!m_arlstListOfSelectedEntities.Contains(m_objCurrentPartition))
                                    {
                                        m_objCurrentPartition.m_blnIsSelected = true;
                                        m_arlstListOfSelectedEntities.Add(m_objCurrentPartition);
                                        m_arlstOldEntityData.Add(new EntityData(m_objCurrentPartition.m_objRectangleF, m_objCurrentPartition.GetType().ToString()));

                                        SetContext(true);
                                        // Devices inside the partition are selected too, and their
                                        // starting rectangles are recorded both in the old-data
                                        // list and in a list for this partition.
                                        ArrayList arlstDevices = GetDevicesWithinAPartition(m_objCurrentPartition);
                                        if (arlstDevices.Count > 0)
                                        {
                                            ArrayList arlstToBeMovedRect = new ArrayList();
                                            ArrayList arlstToBeMovedDevices = new ArrayList();
                                            foreach (Shape objDevice in arlstDevices)
                                            {
                                                if (!m_arlstListOfSelectedEntities.Contains(objDevice))
                                                {
                                                    objDevice.m_blnIsSelected = true;
                                                    m_arlstListOfSelectedEntities.Add(objDevice);
                                                    m_arlstOldEntityData.Add(new EntityData(objDevice.m_objRectangleF, objDevice.GetType().ToString()));
                                                    arlstToBeMovedRect.Add(objDevice.m_objRectangleF);
                                                }

                                            }
                                            // The devices and their starting rectangles are stored
                                            // as a group only when every device found was newly
                                            // selected here. Example: with three devices inside
                                            // and one already selected, the counts are 3 and 2, so
                                            // no group is stored for this partition.
                                            if (arlstDevices.Count == arlstToBeMovedRect.Count)
                                            {
                                                m_arlstDevicesToBeMovedWithPartition.Add(arlstDevices);
                                                m_arlstOldRectOfDevices.Add(arlstToBeMovedRect);
                                            }

                                        }
                                        SetContext(true);

                                        this.Refresh();
                                    }
                                }
                                else if (m_enmActionFlag == enmActionFlag.DeviceMove)
                                {
                                    // A dragged device that is not yet selected is added the same
                                    // way, keeping the selection list and the old-data list in
                                    // step.
                                    if (!m_arlstListOfSelectedEntities.Contains(m_objCurrentShape))
                                    {
                                        m_objCurrentShape.m_blnIsSelected = true;
                                        m_arlstListOfSelectedEntities.Add(m_objCurrentShape);
                                        m_arlstOldEntityData.Add(new EntityData(m_objCurrentShape.m_objRectangleF, m_objCurrentShape.GetType().ToString()));
                                        SetContext(true);
                                        this.Refresh();
                                    }
                                }
                                // intIndex follows the position in the selection list (and so in
                                // the old-data list). intIndexCount counts unlocked partitions,
                                // which is how device groups are looked up.
                                int intIndex = -1;
                                int intIndexCount = -1;

                                // The whole selection is checked against the image bounds at the
                                // proposed position; if it fails, no item moves on this step.
                                bool blnCanMultiplePartitionsBeMoved = CanMultiplePartitionsBeMoved(intTempMouseMoveX, intTempMouseMoveY);

                                if (blnCanMultiplePartitionsBeMoved == true)
                                {
                                    #region Move partition and the containing devices

                                    foreach (object objEntityItem in m_arlstListOfSelectedEntities)
                                    {
                                        intIndex++;
                                        // These hold each item's rectangle (and for rotated
                                        // partitions, its path) from before this step, so it can
                                        // be restored or used to work out the move distance.
                                        Partition objLastPartitionShape = new Partition();
                                        Shape objLastShape = new Shape(false);
                                        // Entity kinds are told apart by comparing the full
                                        // runtime type name. Items locked with RestrictedPoint are
                                        // skipped and do not advance intIndexCount.
                                        if (objEntityItem.GetType().ToString() == PARTITION_TYPE_NAME && !IsEditorEntityLocked(((BaseShape)objEntityItem).LockOptions, EntityLockMode.RestrictedPoint))
                                        {
                                            intIndexCount++;

                                            Partition objPartition = (Partition)objEntityItem;

                                            objLastPartitionShape.m_objRectangleF = objPartition.m_objRectangleF;
                                            int intTempX = 0, intTempY = 0, intTempOldX = 0, intTempOldY = 0;

                                            // The starting position comes from the old-data entry
                                            // at the same index as this item in the selection
                                            // list.
                                            intTempOldX = Convert.ToInt32(((RectangleF)((EntityData)m_arlstOldEntityData[intIndex]).m_objEntityShape).X);
                                            intTempOldY = Convert.ToInt32(((RectangleF)((EntityData)m_arlstOldEntityData[intIndex]).m_objEntityShape).Y);

                                            // New position is the pointer minus the offset between
                                            // the mouse-down point and the starting corner.
                                            // Example: down at (100, 80), start at (60, 50) and
                                            // pointer at (130, 95) gives (90, 65).
                                            intTempX = intTempMouseMoveX - (m_intMouseDownX - intTempOldX);
                                            intTempY = intTempMouseMoveY - (m_intMouseDownY - intTempOldY);

                                            //Here, set the whole image to display in one partition case...when imgwidth<partitionwidth and imgheight<partitionheight

                                            if (intTempX < 0 && (intTempY > 0) && (intTempY + objLastPartitionShape.m_objRectangleF.Height < m_objImgRectF.Height) ||
                                                (intTempX + objLastPartitionShape.m_objRectangleF.Width) >= m_objImgRectF.Width && (intTempY > 0) && (intTempY + objLastPartitionShape.m_objRectangleF.Height < m_objImgRectF.Height))
                                            {
                                                // The new X would leave the image on the left or
                                                // right while the new Y keeps it inside vertically,
                                                // so only Y is applied and the partition slides
                                                // along that side edge.
                                                objPartition.m_objRectangleF.Y = intTempY;
                                            }
                                            else if (intTempY < 0 && (intTempX > 0) && (intTempX + objLastPartitionShape.m_objRectangleF.Width < m_objImgRectF.Width) ||
                                                (intTempY + objLastPartitionShape.m_objRectangleF.Height) >= m_objImgRectF.Height && (intTempX > 0) && (intTempX + objLastPartitionShape.m_objRectangleF.Width < m_objImgRectF.Width))
                                            {
                                                // The mirror case: Y would leave the image at the
                                                // top or bottom while X stays inside, so only X is
                                                // applied.
                                                objPartition.m_objRectangleF.X = intTempX;
                                            }
                                            else if ((intTempX >= 0) && (intTempX + objLastPartitionShape.m_objRectangleF.Width < m_objImgRectF.Width)
                                                && (intTempY >= 0) && (intTempY + objLastPartitionShape.m_objRectangleF.Height < m_objImgRectF.Height))
                                            {
                                                // Both coordinates keep the partition within the
                                                // image, so it follows the pointer on both axes.
                                                objPartition.m_objRectangleF.X = intTempX;
                                                objPartition.m_objRectangleF.Y = intTempY;
                                            }
                                            else
                                            {
                                                // In any other case (both axes out, or on an edge
                                                // such as X exactly 0 with Y out), the partition
                                                // stays put and its devices and path are not updated
                                                // for this item on this step.
                                                continue;
                                            }

                                            // A polygon partition's outline is moved by the same
                                            // distance as its rectangle. Example: a rectangle
                                            // moving from (60, 50) to (90, 65) shifts every path
                                            // point by (30, 15).
                                            if (objPartition.m_enmShapeCategory == enmShapeCategory.Polygon)
                                            {
                                                GraphicsPath objGraphicsPath = new GraphicsPath();
                                                objGraphicsPath = (GraphicsPath)objPartition.m_objGraphicsPath.Clone();

                                                Matrix matrix = new System.Drawing.Drawing2D.Matrix();
                                                matrix.Translate(objPartition.m_objRectangleF.X - objLastPartitionShape.m_objRectangleF.X,
                                                    objPartition.m_objRectangleF.Y - objLastPartitionShape.m_objRectangleF.Y);

                                                objGraphicsPath.Transform(matrix);

                                                objPartition.m_objGraphicsPath = new GraphicsPath();
                                                objPartition.m_objGraphicsPath = objGraphicsPath;
                                            }

                                            //***Code for Moving the Devices***//
                                            int intDeviceIndex = -1;

                                            // The device group stored for this partition is found
                                            // by the partition's count among the unlocked
                                            // partitions. It is used only when that many groups
                                            // exist.
                                            if (m_arlstDevicesToBeMovedWithPartition.Count > 0 && m_arlstDevicesToBeMovedWithPartition.Count > intIndexCount)
                                            {
                                                ArrayList arlstShapes = (ArrayList)m_arlstDevicesToBeMovedWithPartition[intIndexCount];
                                                ArrayList arlstOldRectForDevices = (ArrayList)m_arlstOldRectOfDevices[intIndexCount];
                                                foreach (Shape objShapeItem in arlstShapes)
                                                {

                                                    // While the initial-move flag is set, old connection
                                                    // references are removed; the flag is cleared as
                                                    // soon as one connection has been handled.
                                                    if (m_blnIsInitialMouseMove)
                                                    {
                                                        foreach (Connection objConnectionItem in objShapeItem.m_arlstListOfConnections)
                                                        {
                                                            RemoveOldConnectionReferences(objConnectionItem.m_objGraphicsPath, objConnectionItem);
                                                            m_blnIsInitialMouseMove = false;
                                                        }
                                                    }

                                                    intDeviceIndex++;
                                                    if (arlstOldRectForDevices.Count > intDeviceIndex)
                                                    {
                                                        // Each device is placed using its own recorded start
                                                        // with the same mouse offset, so it keeps its
                                                        // position relative to the partition.
                                                        objShapeItem.m_objRectangleF.X = intTempMouseMoveX - (m_intMouseDownX - ((RectangleF)arlstOldRectForDevices[intDeviceIndex]).X);
                                                        objShapeItem.m_objRectangleF.Y = intTempMouseMoveY - (m_intMouseDownY - ((RectangleF)arlstOldRectForDevices[intDeviceIndex]).Y);

                                                        foreach (Connection objConnection in objShapeItem.m_arlstListOfConnections)
                                                        {
                                                            // The connection's points are copied, then the path
                                                            // is cleared and rebuilt so that only the end at
                                                            // this device changes.
                                                            GraphicsPath objTempPath = new GraphicsPath(objConnection.m_objGraphicsPath.PathPoints, objConnection.m_objGraphicsPath.PathTypes);
                                                            objConnection.m_objGraphicsPath.Reset();

                                                            // When this device is the first end, the first
                                                            // segment now starts at the device's corner point;
                                                            // the segments from the second point onward are
                                                            // copied unchanged.
                                                            if (objConnection.m_objFirstDevice == objShapeItem)
                                                            {
                                                                objConnection.m_objGraphicsPath.AddLine(GetCoordinates(objShapeItem, objConnection.m_enmFirstDeviceCorner), objTempPath.PathPoints[1]);
                                                                for (int intTempIndex = 1; intTempIndex < objTempPath.PointCount - 1; intTempIndex++)
                                                                {
                                                                    objConnection.m_objGraphicsPath.AddLine(objTempPath.PathPoints[intTempIndex], objTempPath.PathPoints[intTempIndex + 1]);
                                                                }
                                                            }
                                                            else if (objConnection.m_objSecondDevice == objShapeItem)
                                                            {
                                                                for (int intTempIndex = 0; intTempIndex < objTempPath.PointCount - 2; intTempIndex++)
                                                                {
                                                                    objConnection.m_objGraphicsPath.AddLine(objTempPath.PathPoints[intTempIndex], objTempPath.PathPoints[intTempIndex + 1]);
                                                                }
                                                                objConnection.m_objGraphicsPath.AddLine(objTempPath.PathPoints[objTempPath.PointCount - 2], GetCoordinates(objShapeItem, objConnection.m_enmSecondDeviceCorner));
                                                            }
                                                            // The arrow is recalculated from the rebuilt path so
                                                            // it matches the moved end.
                                                            UpdateConnectionArrow(objConnection);
                                                        }
                                                    }
                                                }
                                            }

                                            // A rotated partition's path is rebuilt from its moved
                                            // rectangle. If its bounds leave the image, both the
                                            // path and the rectangle go back to their values from
                                            // before this step.
                                            if (objPartition.m_fltAngle != 0)
                                            {
                                                objLastPartitionShape.m_objGraphicsPath = objPartition.m_objGraphicsPath;
                                                PointF[] PtfRectPoints = GetRectangleRotatedPoints(objPartition.m_fltAngle, objPartition.m_objRectangleF);
                                                objPartition.m_objGraphicsPath = new GraphicsPath();
                                                objPartition.m_objGraphicsPath.AddLines(PtfRectPoints);
                                                RectangleF objImageRect = new RectangleF(0, 0, m_objImgRectF.Width, m_objImgRectF.Height);
                                                if (!objImageRect.Contains(objPartition.m_objGraphicsPath.GetBounds()))
                                                {
                                                    objPartition.m_objGraphicsPath = objLastPartitionShape.m_objGraphicsPath;
                                                    objPartition.m_objRectangleF = objLastPartitionShape.m_objRectangleF;
                                                }
                                            }
                                        }
                                        else if (objEntityItem.GetType().ToString() == SHAPE_TYPE_NAME && !IsEditorEntityLocked(((BaseShape)objEntityItem).LockOptions, EntityLockMode.RestrictedPoint))
                                        {
                                            Shape objShape = (Shape)objEntityItem;

                                            objLastShape.m_objRectangleF = objShape.m_objRectangleF;
                                            int intTempX = 0, intTempY = 0, intTempOldX = 0, intTempOldY = 0;

                                            intTempOldX = Convert.ToInt32(((RectangleF)((EntityData)m_arlstOldEntityData[intIndex]).m_objEntityShape).X);
                                            intTempOldY = Convert.ToInt32(((RectangleF)((EntityData)m_arlstOldEntityData[intIndex]).m_objEntityShape).Y);

                                            intTempX = intTempMouseMoveX - (m_intMouseDownX - intTempOldX);
                                            intTempY = intTempMouseMoveY - (m_intMouseDownY - intTempOldY);


                                            //Here, set the whole image to display in one partition case...when imgwidth<partitionwidth and imgheight<partitionheight

                                            if (intTempX < 0 && (intTempY > 0) && (intTempY + objLastShape.m_objRectangleF.Height < m_objImgRectF.Height) ||
                                                (intTempX + objLastShape.m_objRectangleF.Width) >= m_objImgRectF.Width && (intTempY > 0) && (intTempY + objLastShape.m_objRectangleF.Height < m_objImgRectF.Height))
                                            {
                                                objShape.m_objRectangleF.Y = intTempY;
                                            }
                                            else if (intTempY < 0 && (intTempX > 0) && (intTempX + objLastShape.m_objRectangleF.Width < m_objImgRectF.Width) ||
                                                (intTempY + objLastShape.m_objRectangleF.Height) >= m_objImgRectF.Height && (intTempX > 0) && (intTempX + objLastShape.m_objRectangleF.Width < m_objImgRectF.Width))
                                            {
                                                objShape.m_objRectangleF.X = intTempX;
                                            }
                                            else if ((intTempX >= 0) && (intTempX + objLastShape.m_objRectangleF.Width < m_objImgRectF.Width)
                                                && (intTempY >= 0) && (intTempY + objLastShape.m_objRectangleF.Height < m_objImgRectF.Height))
                                            {
                                                objShape.m_objRectangleF.X = intTempX;
                                                objShape.m_objRectangleF.Y = intTempY;
                                            }
                                            else
                                            {
                                                continue;
                                            }

                                            RectangleF objTempRect = objShape.m_objRectangleF;
                                            objTempRect.Width = Convert.ToInt32(objShape.m_objRectangleF.Width / Fzoomlevel);
                                            objTempRect.Height = Convert.ToInt32(objShape.m_objRectangleF.Height / Fzoomlevel);

                                            // Each connection of the moved shape is rebuilt around
                                            // its new position, much like the device case above.
                                            // In addition, a straight two-point line lets the
                                            // other end pick a new corner.
                                            foreach (Connection objConnection in objShape.m_arlstListOfConnections)
                                            {
                                                if (m_blnIsInitialMouseMove)
                                                {
                                                    RemoveOldConnectionReferences(objConnection.m_objGraphicsPath, objConnection);
                                                    m_blnIsInitialMouseMove = false;
                                                }

                                                GraphicsPath objTempPath = new GraphicsPath(objConnection.m_objGraphicsPath.PathPoints, objConnection.m_objGraphicsPath.PathTypes);
                                                objConnection.m_objGraphicsPath.Reset();

                                                if (objConnection.m_objFirstDevice == objShape)
                                                {
                                                    // For a single straight segment, the far device's
                                                    // corner is chosen again from this shape's corner
                                                    // point, and the line is redrawn between the two.
                                                    // With two points, the copy loop below does not run
                                                    // (1 < 1 is false).
                                                    if (objTempPath.PointCount == 2)
                                                    {
                                                        PointF objPoint1 = GetCoordinates(objShape, objConnection.m_enmFirstDeviceCorner);

                                                        objConnection.m_enmSecondDeviceCorner = FindSecondDeviceNewCorner(objPoint1, GetCoordinates(objConnection.m_objSecondDevice, objConnection.m_enmSecondDeviceCorner),
                                                            objConnection.m_enmSecondDeviceCorner);

                                                        objConnection.m_objGraphicsPath.AddLine(objPoint1, GetCoordinates(objConnection.m_objSecondDevice,
                                                            objConnection.m_enmSecondDeviceCorner));
                                                    }
                                                    else
                                                    {
                                                        // A bent connection keeps its inner points and only
                                                        // its first segment moves to this shape's corner.
                                                        objConnection.m_objGraphicsPath.AddLine(GetCoordinates(objShape, objConnection.m_enmFirstDeviceCorner), objTempPath.PathPoints[1]);
                                                    }

                                                    for (int intTempIndex = 1; intTempIndex < objTempPath.PointCount - 1; intTempIndex++)
                                                    {
                                                        objConnection.m_objGraphicsPath.AddLine(objTempPath.PathPoints[intTempIndex], objTempPath.PathPoints[intTempIndex + 1]);
                                                    }
                                                }
                                                else if (objConnection.m_objSecondDevice == objShape)
                                                {
                                                    // The segments before the last are copied; with only
                                                    // two points this loop does not run (0 < 0 is
                                                    // false).
                                                    for (int intTempIndex = 0; intTempIndex < objTempPath.PointCount - 2; intTempIndex++)
                                                    {
                                                        objConnection.m_objGraphicsPath.AddLine(objTempPath.PathPoints[intTempIndex], objTempPath.PathPoints[intTempIndex + 1]);
                                                    }
                                                    // For a straight line, this shape's corner is chosen
                                                    // again relative to the line's unmoved start point.
                                                    if (objTempPath.PointCount == 2)
                                                    {
                                                        PointF objPoint1 = objTempPath.PathPoints[0];
                                                        objConnection.m_enmSecondDeviceCorner = FindSecondDeviceNewCorner(objPoint1, GetCoordinates(objShape, objConnection.m_enmSecondDeviceCorner),
                                                            objConnection.m_enmSecondDeviceCorner);
                                                    }
                                                    else if (objConnection.m_objGraphicsPath.PointCount > 0)
                                                    {
                                                        PointF objPoint1 = objConnection.m_objGraphicsPath.PathPoints[objConnection.m_objGraphicsPath.PathPoints.Length - 1];
                                                        objConnection.m_enmSecondDeviceCorner = FindSecondDeviceNewCorner(objPoint1, GetCoordinates(objShape, objConnection.m_enmSecondDeviceCorner),
                                                            objConnection.m_enmSecondDeviceCorner);
                                                    }
                                                    // The final segment always ends at this shape's
                                                    // corner, as chosen just above.
                                                    objConnection.m_objGraphicsPath.AddLine(objTempPath.PathPoints[objTempPath.PointCount - 2], GetCoordinates(objShape, objConnection.m_enmSecondDeviceCorner));
                                                }
                                                // The arrow is rebuilt to match the new end of the
                                                // line.
                                                UpdateConnectionArrow(objConnection);
                                            }
                                        }
                                    }
                                    #endregion
                                }

                                // Auto-scroll follows the current partition when one is set and
                                // the pointer has moved from the mouse-down point; otherwise it
                                // follows the current shape, if any.
                                if (m_objCurrentPartition != null && CheckMouseMovement(new Point(intTempMouseMoveX, intTempMouseMoveY)))
                                {
                                    MonitorEntityMovementAndScrollEditor(m_objCurrentPartition.m_objRectangleF);
                                }
                                else if (m_objCurrentShape != null)
                                {
                                    MonitorEntityMovementAndScrollEditor(m_objCurrentShape.m_objRectangleF);
                                }

                                this.Invalidate(this.ClientRectangle);
                            }

                            // While an entity is only being selected, a locked entity shows the
                            // "no" cursor. The current partition takes precedence over the current
                            // shape.
                            if (m_enmActionFlag == enmActionFlag.DeviceSelect || m_enmActionFlag == enmActionFlag.PartitionSelect)
                            {
                                if (m_objCurrentPartition != null)
                                {
                                    if (IsEditorEntityLocked(m_objCurrentPartition.LockOptions, EntityLockMode.RestrictedPoint))
                                    {
                                        SetCursor(Cursors.No);
                                    }
                                }
                                else if (m_objCurrentShape != null && IsEditorEntityLocked(m_objCurrentShape.LockOptions, EntityLockMode.RestrictedPoint))
                                {
                                    SetCursor(Cursors.No);
                                }
                            }

                            // The four-way move cursor shows only when neither the editor nor the
                            // current partition is locked against moving.
                            if (m_enmActionFlag == enmActionFlag.PartitionMove && !IsEditorLocked(m_objRulerCtrl.LockMode, EntityLockMode.RestrictedPoint)
                                && !IsEditorEntityLocked(m_objCurrentPartition.LockOptions, EntityLockMode.RestrictedPoint))
                            {
                                SetCursor(Cursors.SizeAll);
                            }

                            // The ruler pointer is repainted on every left-button move in these
                            // modes.
                            PaintRulerPointer();
                        }
                    }
                }

                // Connection mode is handled by its own method, and only when the canvas is not
                // frozen.
                if (!m_objFeatures.m_bAllowCanvasFreeze && CurrentMode == enmMode.ConnectionMode)
                {
                    OnMouseMoveConnectionMode(e);
                }

                // Hovering with no button pressed looks the pointer up in the grid of cells.
                // Example: with cells 50 wide and 50 high, pointer (130, 70) falls in cell (2, 1).
                if (e.Button == MouseButtons.None)
                {
                    int intMatrixX = intTempMouseMoveX / m_intVirtualMatrixWidth;
                    int intMatrixY = intTempMouseMoveY / m_intVirtualMatrixHeight;

                    int intSharedMatricesCount = 0;

                    if (m_arlstVirtualMatrices != null)
                    {
                        // Cell indices past the end of the grid leave the count at zero, so no
                        // tooltip or hand cursor appears there.
                        if (intMatrixX < m_arlstVirtualMatrices.GetLength(0) && intMatrixY < m_arlstVirtualMatrices.GetLength(1))
                        {
                            intSharedMatricesCount = m_arlstVirtualMatrices[intMatrixX, intMatrixY].Count;
                        }
                    }

                    bool blnContainsInTotalReportCtrls = false;

                    if (intSharedMatricesCount > 0)
                    {
                        string strToolTip = string.Empty;
                        // Every entity in the cell overwrites the tooltip text in turn, so the one
                        // shown is from the last entity visited, or from the one where the loop
                        // stops.
                        for (int intIndex = 0; intIndex < intSharedMatricesCount; intIndex++)
                        {
                            strToolTip = ((BaseShape)m_arlstVirtualMatrices[intMatrixX, intMatrixY][intIndex]).m_objEntity.GetPropertyValue("ToolTip");

                            // Only partitions are checked for linked reference entities; the one
                            // examined is kept for later use.
                            if (m_arlstVirtualMatrices[intMatrixX, intMatrixY][intIndex].GetType().ToString() == PARTITION_TYPE_NAME)
                            {
                                m_objEditorAssociatedPartition = (Partition)m_arlstVirtualMatrices[intMatrixX, intMatrixY][intIndex];

                                blnContainsInTotalReportCtrls = m_objEditorAssociatedPartition.m_blnIsRefEntityLinked;

                                // The hand cursor also needs the partition to be visible and to
                                // actually contain the pointer, since a cell can be shared by
                                // entities that do not cover it.
                                if (blnContainsInTotalReportCtrls && m_objEditorAssociatedPartition.IsVisible && m_objEditorAssociatedPartition.Contains(new Point(intTempMouseMoveX, intTempMouseMoveY)))
                                {
                                    EditorRules objEditorRules = m_objIRulesMgr.GetEditorRuleForEntity(m_objEditorAssociatedPartition.m_objEntity, m_strActiveView, enmWindowType.Editor);
                                    if (objEditorRules != null && objEditorRules.m_strEditor == enmWindowType.Editor.ToString())
                                    {
                                        // The hand cursor is used when the partition cannot be
                                        // resized here, so it does not hide a resize handle. The
                                        // loop then stops, keeping this partition's tooltip.
                                        if (IsEditorEntityLocked(m_objEditorAssociatedPartition.LockOptions, EntityLockMode.Resizable) || !IsExistingPartitionToBeResized(m_objEditorAssociatedPartition))
                                        {
                                            SetCursor(Cursors.Hand);
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // An empty tooltip value leaves the tooltip cleared from the top of the
                        // handler.
                        if (!string.IsNullOrEmpty(strToolTip))
                        {
                            m_objBaseShapeToolTip.SetToolTip(this, strToolTip);
                        }
                    }

                    // The flag reflects the last partition examined, so in select mode the kept
                    // partition is cleared unless that partition was linked.
                    if (CurrentMode == enmMode.SelectMode && !blnContainsInTotalReportCtrls)
                    {
                        m_objEditorAssociatedPartition = null;
                    }
                }
            }
            catch (NullReferenceException objNullReferenceException)
            {
                //This exception will be hit when there is no TotalCounts
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, MethodName, "Err: " + objNullReferenceException,  enmExceptionType.Handled, "Help");
            }
            catch (IndexOutOfRangeException objIndexOutOfRangeException)
            {
                //This exception will be hit when there is no TotalCounts
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, MethodName, "Err: " + objIndexOutOfRangeException,  enmExceptionType.Handled, "Help");
            }
            catch (Exception objException)
            {
                // Any remaining error is also reported as handled, so the event never throws back
                // into the message loop.
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, MethodName, "Err: " + objException,  enmExceptionType.Handled, "Help");
            }
        }

        /// <summary>
        /// Compares the old coordinates with new coordinates
        /// </summary>
        /// <param name="objMouseMovePoint"></param>
        /// <returns></returns>
        private bool CheckMouseMovement(Point objMouseMovePoint)
        {
            // Both points go through the same zoom conversion and are compared exactly. It returns
            // true only when the pointer's converted position differs from the mouse-down
            // position.
            PointF objPointF = ReturnCoordinatesWithZoom(m_intMouseDownX, m_intMouseDownY);
            PointF objPointF1 = ReturnCoordinatesWithZoom(objMouseMovePoint.X, objMouseMovePoint.Y);
            if (objPointF != objPointF1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Determines whether the set of selected partition entities can be moved within the bitmap.
        /// </summary>
        /// <param name="intCurMouseX">The int cur mouse x.</param>
        /// <param name="intCurMouseY">The int cur mouse y.</param>
        /// <returns></returns>
        private bool CanMultiplePartitionsBeMoved(int intCurMouseX, int intCurMouseY)
        {
            // Two paths are built: one from every unlocked item's proposed rectangle and one from
            // its current rectangle. Their bounds are compared below.
            int intIndex = -1;
            GraphicsPath objTempPath = new GraphicsPath();
            GraphicsPath objTempAdditionalPath = new GraphicsPath();
            bool blnReturnFlag = true;
            RectangleF objPartitionRect = new RectangleF();
            RectangleF objTempPartitionRect = new RectangleF();
            RectangleF objTempRect;
            foreach (object objItem in m_arlstListOfSelectedEntities)
            {
                // The index advances for every selected item, locked or not, so it stays aligned
                // with the old-data list.
                intIndex++;
                objTempRect = new RectangleF();
                if (objItem.GetType().ToString() == PARTITION_TYPE_NAME || objItem.GetType().ToString() == SHAPE_TYPE_NAME)
                {
                    if (!IsEditorEntityLocked(((BaseShape)objItem).LockOptions, EntityLockMode.RestrictedPoint))
                    {
                        // The same offset as the move loop: pointer minus the gap between the
                        // mouse-down point and the item's starting corner.
                        objTempRect.X = intCurMouseX - (m_intMouseDownX - ((RectangleF)((EntityData)m_arlstOldEntityData[intIndex]).m_objEntityShape).X);
                        objTempRect.Y = intCurMouseY - (m_intMouseDownY - ((RectangleF)((EntityData)m_arlstOldEntityData[intIndex]).m_objEntityShape).Y);

                        if (objItem.GetType().ToString() == PARTITION_TYPE_NAME)
                        {
                            objTempRect.Width = ((Partition)objItem).m_objRectangleF.Width;
                            objTempRect.Height = ((Partition)objItem).m_objRectangleF.Height;
                            objTempAdditionalPath.AddRectangle(((Partition)objItem).m_objRectangleF);
                        }
                        else if (objItem.GetType().ToString() == SHAPE_TYPE_NAME)
                        {
                            // Shape sizes are divided by the zoom level and rounded to a whole
                            // number, while partition sizes are used as stored.
                            objTempRect.Width = (float)Convert.ToInt32(((Shape)objItem).m_objRectangleF.Width / Fzoomlevel);
                            objTempRect.Height = (float)Convert.ToInt32(((Shape)objItem).m_objRectangleF.Height / Fzoomlevel);
                            objTempAdditionalPath.AddRectangle(((Shape)objItem).m_objRectangleF);
                        }
                        objTempPath.AddRectangle(objTempRect);
                    }
                }
            }
            objPartitionRect = objTempPath.GetBounds();
            objTempPartitionRect = objTempAdditionalPath.GetBounds();
            // With one item, a move is refused only when the proposed bounds cross an edge and the
            // other axis has not changed from the current one. Example: pointer pushed left past X
            // 0 while the Y position also changes is allowed, and the move loop then applies only
            // the new Y.
            if (m_arlstListOfSelectedEntities.Count == 1)
            {
                if ((objPartitionRect.X < 0 && (objTempPartitionRect.Y == objPartitionRect.Y)) ||
                    ((objPartitionRect.X + objPartitionRect.Width) >= m_objImgRectF.Width && (objTempPartitionRect.Y == objPartitionRect.Y)) ||
                    (objPartitionRect.Y < 0 && (objTempPartitionRect.X == objPartitionRect.X)) ||
                    ((objPartitionRect.Y + objPartitionRect.Height) >= m_objImgRectF.Height && (objTempPartitionRect.X == objPartitionRect.X)))
                {
                    blnReturnFlag = false;
                }
            }
            else
            {
                // With several items, their combined proposed bounds must lie fully inside the
                // image, or nothing moves.
                if (!((new RectangleF(0, 0, m_objImgRectF.Width, m_objImgRectF.Height)).Contains(objPartitionRect)))
                    blnReturnFlag = false;
            }

            return blnReturnFlag;
        }

        /// <summary>
        /// To check whether the set of selected partition entities can be moved in bitmap for the given X,Y values 
        /// given by the Keyboard key inputs.Used to move the entities with keyboard.
        /// </summary>
        /// <param name="intX"></param>
        /// <param name="intY"></param>
        /// <returns></returns>
        private bool CanMultiplePartitionsBeMovedUsingKeyboard(int intX, int intY)
        {
            // One blocked item makes the whole keyboard step fail; a step with both intX and intY
            // non-zero is never refused here.
            bool blnReturnFlag = true;
            RectangleF objTempRect = new RectangleF();

            for (int intIndex = 0; intIndex < m_arlstListOfSelectedEntities.Count; intIndex++)
            {

                switch (m_arlstListOfSelectedEntities[intIndex].GetType().ToString())
                {
                    case PARTITION_TYPE_NAME:
                        objTempRect = ((Partition)m_arlstListOfSelectedEntities[intIndex]).m_objRectangleF;
                        break;
                    case SHAPE_TYPE_NAME:
                        objTempRect = ((Shape)m_arlstListOfSelectedEntities[intIndex]).m_objRectangleF;
                        // Shape sizes are scaled by zoom the same way as in the drag check.
                        objTempRect.Width = objTempRect.Width / Fzoomlevel;
                        objTempRect.Height = objTempRect.Height / Fzoomlevel;
                        break;
                }

                // A step right is refused when the item already reaches the right edge of the
                // editor bitmap. Example: bitmap 800 wide and item 100 wide at X 700 gives 700 >=
                // 700, so the step is refused.
                if ((intX > 0) && (intY == 0) && (objTempRect.X >= Convert.ToInt32(m_objBmpEditor.Width - objTempRect.Width)))
                {
                    blnReturnFlag = false;
                }
                else if ((intX < 0) && (intY == 0) && (objTempRect.X <= 0))
                {
                    blnReturnFlag = false;
                }
                else if ((intY > 0) && (intX == 0) && (objTempRect.Y >= Convert.ToInt32(m_objBmpEditor.Height - objTempRect.Height)))
                {
                    blnReturnFlag = false;
                }
                else if ((intY < 0) && (intX == 0) && (objTempRect.Y <= 0))
                {
                    blnReturnFlag = false;
                }
            }
            return blnReturnFlag;
        }

        #endregion Events
    }
}

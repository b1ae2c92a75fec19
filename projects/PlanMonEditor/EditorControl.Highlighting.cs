/*
 * Paints selection feedback for partitions and connections, handles the lock, unlock, send-to-back
 * and bring-to-front menu events, and hit-tests the rotate and resize handles of a selected
 * partition. HighlightSelectedSection builds the handle rectangles in zoomed screen coordinates
 * and also stores rotatePointer and rotateOffset in fields. IsExistingPartitionToBeRotated later
 * tests the mouse against rotateOffset, so rotation hit-testing depends on a paint having run for
 * the current selection. The z-order handlers move the current shape or partition within each
 * virtual-matrix cell list it covers and within m_arlstZIndexLayers, then repaint through
 * DoRefresh. Exceptions raised inside the try blocks are passed to m_objIExceptionMgr instead of
 * being rethrown.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


#endregion

namespace ToolFramework
{
    /// <summary>
    /// EditorControl class is used as an base class for all the editor controls for developing business editors.
    /// It provides properties and behavior for showing and editing data through graphical user interface.
    /// It will be used in many PlanMon based solutions.
    /// </summary>
    public partial class EditorControl : System.Windows.Forms.UserControl
    {
        #region Paint

        #region Paint-Selection And Connection Methods

        /// <summary>
        /// Draws a translucent fill over the selected partition, its sizing handles, an optional
        /// rotation knob, an area label and a lock icon. It takes one of two paths, depending on
        /// whether the partition has a rotation angle.
        /// </summary>
        private void HighlightSelectedSection(System.Drawing.Graphics objGraphics, Partition objCurrentPartition)
        {
            string strMethodName = "HighlightSelectedSection";

            // Nothing is highlighted in connection mode, and nothing is drawn for a null
            // partition.
            if (objCurrentPartition != null && CurrentMode != enmMode.ConnectionMode)
            {
                try
                {
                    System.Drawing.Color objColor = objCurrentPartition.m_cSelectionColor;
                    System.Drawing.SolidBrush objColorBrush = new System.Drawing.SolidBrush(objCurrentPartition.m_cBorderColor);
                    GraphicsPath objGraphicsPath = new GraphicsPath();
                    Matrix objMatrix = new Matrix();

                    // Converts the pixel area into the ruler's custom units by scaling both sides
                    // by step/px. Example: a 100x50 px partition with step 1 and px 10 gives 5000
                    // * 1 / 100 = 50 square units.
                    float fltPartitionArea = (objCurrentPartition.m_objRectangleF.Width * objCurrentPartition.m_objRectangleF.Height
                        *  (m_objRulerCtrl.m_fltCustomStep * m_objRulerCtrl.m_fltCustomStep))/(m_objRulerCtrl.m_fltCustomPx * m_objRulerCtrl.m_fltCustomPx);

                    PointF ptF = new PointF();
                    
                    // The top-left handle is a square of corner-sensitivity size placed at the
                    // partition's zoomed origin. The other corner squares below are inset from the
                    // matching corner so that they stay inside the partition.
                    RectangleF objRectangleF = new RectangleF(ReturnCoordinatesWithZoom(objCurrentPartition), new SizeF(m_intCornerSenstivity, m_intCornerSenstivity));

                    ptF = ReturnCoordinatesWithZoom(objCurrentPartition.m_objRectangleF.Right, objCurrentPartition.m_objRectangleF.Y);
                    // Top-right handle: shifted left by one handle width so its right edge meets
                    // the partition's right edge.
                    RectangleF objRectangleF1 = new RectangleF(ptF.X - m_intCornerSenstivity, ptF.Y, m_intCornerSenstivity, m_intCornerSenstivity);

                    ptF = ReturnCoordinatesWithZoom(objCurrentPartition.m_objRectangleF.X, objCurrentPartition.m_objRectangleF.Bottom);
                    RectangleF objRectangleF2 = new RectangleF(ptF.X, ptF.Y - m_intCornerSenstivity, m_intCornerSenstivity, m_intCornerSenstivity);

                    ptF = ReturnCoordinatesWithZoom(objCurrentPartition.m_objRectangleF.Right, objCurrentPartition.m_objRectangleF.Bottom);
                    // Bottom-right handle: shifted left and up by one handle width.
                    RectangleF objRectangleF3 = new RectangleF(ptF.X - m_intCornerSenstivity, ptF.Y - m_intCornerSenstivity, m_intCornerSenstivity, m_intCornerSenstivity);

                    // The four edge handles sit halfway between the matching corner handles. For
                    // example, F4's X is the average of the top-left and top-right handle X
                    // values.
                    RectangleF objRectangleF4 = new RectangleF((objRectangleF.X + objRectangleF1.X) / 2, objRectangleF.Y, m_intCornerSenstivity, m_intCornerSenstivity);
                    RectangleF objRectangleF5 = new RectangleF(objRectangleF1.X, (objRectangleF1.Y + objRectangleF3.Y) / 2, m_intCornerSenstivity, m_intCornerSenstivity);
                    RectangleF objRectangleF6 = new RectangleF((objRectangleF2.X + objRectangleF3.X) / 2, objRectangleF2.Y, m_intCornerSenstivity, m_intCornerSenstivity);
                    RectangleF objRectangleF7 = new RectangleF(objRectangleF.X, (objRectangleF.Y + objRectangleF2.Y) / 2, m_intCornerSenstivity, m_intCornerSenstivity);

                    // The rotation knob sits 25 px above the top-middle handle. rotateOffset is
                    // the same square grown by 2 px, and IsExistingPartitionToBeRotated tests the
                    // mouse against it.
                    rotatePointer = new RectangleF(objRectangleF4.X, objRectangleF4.Y - 25, objRectangleF4.Width, objRectangleF4.Height);
                    rotateOffset = new RectangleF(rotatePointer.Location, new SizeF(rotatePointer.Width + 2, rotatePointer.Height + 2));

                    RectangleF objTopLeftRectangle = new RectangleF(new PointF(objCurrentPartition.m_objRectangleF.X, objCurrentPartition.m_objRectangleF.Y), new SizeF(m_intCornerSenstivity, m_intCornerSenstivity));
                    RectangleF objTopMidRightRectangle = new RectangleF(objCurrentPartition.m_objRectangleF.Right - m_intCornerSenstivity, objCurrentPartition.m_objRectangleF.Y, m_intCornerSenstivity, m_intCornerSenstivity);
                    RectangleF objTopMiddleRectangle = new RectangleF((objTopLeftRectangle.X + objTopMidRightRectangle.X) / 2, objTopLeftRectangle.Y, m_intCornerSenstivity, m_intCornerSenstivity);
                    RectangleF objRotatePointer = new RectangleF(objTopMiddleRectangle.X, objTopMiddleRectangle.Y - 25, objTopMiddleRectangle.Width, objTopMiddleRectangle.Height);

                    // The zoomed bounding rectangle is used for the unrotated Square and Round
                    // fills.
                    RectangleF objCurrentRectangleF = ReturnRectangleWithZoom(objCurrentPartition);
                    GraphicsPath objEscpath;

                    // An angle of exactly zero uses axis-aligned rectangles. Any other angle
                    // rotates every handle around the partition centre.
                    if (objCurrentPartition.m_fltAngle == 0)
                    {

                        switch (objCurrentPartition.m_enmShapeCategory)
                        {
                            case enmShapeCategory.Square:

                                // An alpha of 100 out of 255 keeps the shape under the selection
                                // color visible. The RGB values come from m_cSelectionColor.
                                objGraphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(100, objColor.R, objColor.G, objColor.B)), objCurrentRectangleF);
                                break;
                            case enmShapeCategory.Round:

                                objGraphics.FillEllipse(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(100, objColor.R, objColor.G, objColor.B)), objCurrentRectangleF);
                                break;
                            case enmShapeCategory.Other:

                                // Shapes of category Other are filled from their own graphics
                                // path, shifted by the auto-scroll position.
                                objEscpath = AddAutoScrollPositionToGP(objCurrentPartition.m_objGraphicsPath);
                                objGraphics.FillPath(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(100, objColor.R, objColor.G, objColor.B)), objEscpath);
                                break;
                            default:
                                break;
                        }
                                // The four corner handles are drawn even when several entities are
                                // selected or the partition is locked.
                                objGraphics.FillRectangle(objColorBrush, objRectangleF);
                                objGraphics.FillRectangle(objColorBrush, objRectangleF1);
                                objGraphics.FillRectangle(objColorBrush, objRectangleF2);
                                objGraphics.FillRectangle(objColorBrush, objRectangleF3);

                                // Edge handles and the rotation knob appear only for a single
                                // selection that is not fully locked.
                                if (m_arlstListOfSelectedEntities.Count == 1 && !IsEditorEntityLocked(objCurrentPartition.LockOptions,EntityLockMode.All))
                                {
                                    objGraphics.FillRectangle(objColorBrush, objRectangleF4);
                                    objGraphics.FillRectangle(objColorBrush, objRectangleF5);
                                    objGraphics.FillRectangle(objColorBrush, objRectangleF6);
                                    objGraphics.FillRectangle(objColorBrush, objRectangleF7);
                                    // In the unrotated case, only Square partitions get a rotation
                                    // knob, and a Size lock hides it. The stem runs 20 px up from
                                    // the centre of the top-middle handle toward the knob.
                                    if (objCurrentPartition.m_enmShapeCategory == enmShapeCategory.Square && objCurrentPartition.LockOptions != EntityLockMode.Size)
                                    {
                                        objGraphics.DrawLine(new Pen(objCurrentPartition.m_cBodyColor), (objRectangleF4.X + (objRectangleF4.Width / 2)), objRectangleF4.Y, (objRectangleF4.X + (objRectangleF4.Width / 2)), objRectangleF4.Y - 20);
                                        objGraphics.FillEllipse(objColorBrush, rotatePointer);
                                    }
                                }

                        // The lock icon is placed at the partition's unzoomed X and Y.
                        if (objCurrentPartition.LockOptions != EntityLockMode.None)
                        {
                            DrawLockIcon(objGraphics, (int)objCurrentPartition.m_objRectangleF.X, (int)objCurrentPartition.m_objRectangleF.Y);
                        }

                        ptF = ReturnCoordinatesWithZoom(objCurrentPartition.m_objRectangleF.Right, objCurrentPartition.m_objRectangleF.Bottom);
                        // The label's right end is kept near the bottom-right corner by estimating
                        // its width at 5.5 px per character. Example: "12.5" has length 4, so the
                        // text starts (4+7)*5.5 = 60.5 px left of the corner and 15 px above it.
                        objGraphics.DrawString(fltPartitionArea.ToString(".##") + " sq. " + m_objRulerCtrl.m_strCustomUnit, new Font("Times", 8), new SolidBrush(Color.White), new PointF(ptF.X - ((fltPartitionArea.ToString(".##").Length + 7) * 5.5f), ptF.Y - 15));
                    }
                    else
                    {
                        // When rotated, the fill for every category comes from the partition's
                        // stored path shifted by the auto-scroll position, because that path
                        // already carries the rotation.
                        GraphicsPath objString = AddAutoScrollPositionToGP(objCurrentPartition.m_objGraphicsPath);
                        switch (objCurrentPartition.m_enmShapeCategory)
                        {
                            case enmShapeCategory.Square:

                               objGraphics.FillPath(new SolidBrush(System.Drawing.Color.FromArgb(100, objColor.R, objColor.G, objColor.B)), objString);
                               break;
                            case enmShapeCategory.Round:

                                objGraphics.FillPath(new SolidBrush(System.Drawing.Color.FromArgb(100, objColor.R, objColor.G, objColor.B)), objString);
                                break;
                            case enmShapeCategory.Other:

                                objEscpath = AddAutoScrollPositionToGP(objCurrentPartition.m_objGraphicsPath);
                                objGraphics.FillPath(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(100, objColor.R, objColor.G, objColor.B)), objEscpath);
                                break;
                            default:
                                break;
                        }

                        GraphicsPath objGraphicsPath1 = new GraphicsPath();

                        // The pivot for rotating the handles is the zoomed centre of the
                        // partition's unrotated rectangle.
                        ptF = ReturnCoordinatesWithZoom((objCurrentPartition.m_objRectangleF.X + (objCurrentPartition.m_objRectangleF.Width)/2), (objCurrentPartition.m_objRectangleF.Y + (objCurrentPartition.m_objRectangleF.Height)/2));
                        PointF CenterPoint = new PointF(ptF.X, ptF.Y);

                        // Each handle is rotated into its own path, filled, and then the path is
                        // reset so that the next handle does not join the previous one.
                        objGraphicsPath1.AddLines(GetRectangleRotatedPoints(objCurrentPartition.m_fltAngle, objRectangleF, CenterPoint));
                        objGraphics.FillPath(objColorBrush, objGraphicsPath1);
                        objGraphicsPath1.Reset();
                        objGraphicsPath1.AddLines(GetRectangleRotatedPoints(objCurrentPartition.m_fltAngle, objRectangleF1, CenterPoint));
                        objGraphics.FillPath(objColorBrush, objGraphicsPath1);
                        objGraphicsPath1.Reset();
                        objGraphicsPath1.AddLines(GetRectangleRotatedPoints(objCurrentPartition.m_fltAngle, objRectangleF2, CenterPoint));
                        objGraphics.FillPath(objColorBrush, objGraphicsPath1);
                        objGraphicsPath1.Reset();
                        objGraphicsPath1.AddLines(GetRectangleRotatedPoints(objCurrentPartition.m_fltAngle, objRectangleF3, CenterPoint));
                        objGraphics.FillPath(objColorBrush, objGraphicsPath1);
                        objGraphicsPath1.Reset();

                        if (m_arlstListOfSelectedEntities.Count == 1 && !IsEditorEntityLocked(objCurrentPartition.LockOptions, EntityLockMode.All))
                        {
                            objGraphicsPath1.AddLines(GetRectangleRotatedPoints(objCurrentPartition.m_fltAngle, objRectangleF4, CenterPoint));
                            objGraphics.FillPath(objColorBrush, objGraphicsPath1);
                            objGraphicsPath1.Reset();
                            objGraphicsPath1.AddLines(GetRectangleRotatedPoints(objCurrentPartition.m_fltAngle, objRectangleF5, CenterPoint));
                            objGraphics.FillPath(objColorBrush, objGraphicsPath1);
                            objGraphicsPath1.Reset();
                            objGraphicsPath1.AddLines(GetRectangleRotatedPoints(objCurrentPartition.m_fltAngle, objRectangleF6, CenterPoint));
                            objGraphics.FillPath(objColorBrush, objGraphicsPath1);
                            objGraphicsPath1.Reset();
                            objGraphicsPath1.AddLines(GetRectangleRotatedPoints(objCurrentPartition.m_fltAngle, objRectangleF7, CenterPoint));
                            objGraphics.FillPath(objColorBrush, objGraphicsPath1);
                            objGraphicsPath1.Reset();

                            // Unlike the unrotated case, the knob is drawn here for every shape
                            // category unless a Size lock is set. Both ends of the stem are
                            // rotated around the centre.
                            if (objCurrentPartition.LockOptions != EntityLockMode.Size)
                            {
                                PointF actual = RotateEditorCoordinates(objCurrentPartition.m_fltAngle, new PointF((objRectangleF4.X + (objRectangleF4.Width / 2)), objRectangleF4.Y), CenterPoint);
                                PointF actual1 = RotateEditorCoordinates(objCurrentPartition.m_fltAngle, new PointF((objRectangleF4.X + (objRectangleF4.Width / 2)), objRectangleF4.Y - 20), CenterPoint);
                                objGraphics.DrawLine(new Pen(objCurrentPartition.m_cBodyColor), actual, actual1);

                                // rotateOffset is recomputed from the bounds of the rotated knob
                                // so that the rotate hit-test follows the knob's drawn position.
                                objGraphicsPath1.AddLines(GetRectangleRotatedPoints(objCurrentPartition.m_fltAngle, rotatePointer, CenterPoint));
                                RectangleF objRectangleF8 = objGraphicsPath1.GetBounds();
                                objGraphics.FillEllipse(objColorBrush, objRectangleF8);
                                rotateOffset = new RectangleF(objRectangleF8.Location, new SizeF(objRectangleF8.Width + 2, objRectangleF8.Height + 2));
                                objGraphicsPath1.Reset();
                            }
                        }
                        RectangleF RotatedRect = objCurrentRectangleF;
                        PointF TopLeft=new PointF();
                        // Finds the path point with the smallest X in unzoomed coordinates. A
                        // TopLeft.X of 0 counts as unset, so the first point seeds the search.
                        for (int i = 0; i < objCurrentPartition.m_objGraphicsPath.PathPoints.Length; i++)
                        {
                            if (objCurrentPartition.m_objGraphicsPath.PathPoints[i].X < TopLeft.X || TopLeft.X==0)
                            {
                                TopLeft = objCurrentPartition.m_objGraphicsPath.PathPoints[i];
                            }
                        }
                        // Only the location of RotatedRect is used. It anchors the area label 15
                        // px below the leftmost point of the rotated shape.
                        RotatedRect.Location = ReturnCoordinatesWithZoom(TopLeft.X,TopLeft.Y);

                        objGraphics.DrawString(fltPartitionArea.ToString(".##") + " sq. " + m_objRulerCtrl.m_strCustomUnit, new Font("Times", 8), new SolidBrush(Color.White), new PointF(RotatedRect.Location.X, RotatedRect.Location.Y + 15));

                        if (objCurrentPartition.LockOptions != EntityLockMode.None)
                        {
                            // The lock icon for a rotated partition uses the unzoomed leftmost
                            // path point.
                            DrawLockIcon(objGraphics, (int)TopLeft.X, (int)TopLeft.Y);
                        }
                    }
                }
                catch (Exception err)
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + err.ToString(), enmExceptionType.ICAL, "Help");
                }
            }

        }

        /// <summary>
        /// Draws a selected connection in its selection color with its arrow, puts round grips on
        /// its points, and draws its name label. It also rebuilds m_arlstConnectionRectancles, the
        /// list of grip rectangles in unzoomed coordinates.
        /// </summary>
        private void HighlightConnection(System.Drawing.Graphics objGraphics, Connection objCurrentConnection)
        {
            string strMethodName = "HighlightConnection";

            try
            {
                // intS is the grip size. intS / 2 is integer division and gives 2, so each grip
                // spans from point-2 to point+3.
                int intS = 5;
                System.Drawing.Pen objSelPen = new System.Drawing.Pen(objCurrentConnection.m_cSelectionColor, objCurrentConnection.m_intBorderWidth);

                // The adjusted points are used for drawing, while the stored path points are still
                // used for the hit rectangles. Both arrays are indexed by the same i.
                PointF[] objArrPoints = ReturnUpdatedPathPoints(objCurrentConnection.m_objGraphicsPath.PathPoints, objCurrentConnection);
                GraphicsPath objGraphPath = new GraphicsPath(objArrPoints, objCurrentConnection.m_objGraphicsPath.PathTypes);
                Matrix objMatrix = new Matrix();
                objMatrix.Translate(m_fltZoomAutoScollX, m_fltZoomAutoScrollY);

                objGraphics.DrawPath(objSelPen, objGraphPath);
                DrawArrow(objGraphics, objCurrentConnection, true);

                // The grip list is cleared on each highlight so it only ever holds the rectangles
                // of the connection painted last.
                m_arlstConnectionRectancles.Clear();

                for (int i = 0; i < objGraphPath.PointCount; i++)
                {
                    PointF ptScroll = objGraphPath.PathPoints[i];
                    PointF pt = objCurrentConnection.m_objGraphicsPath.PathPoints[i];
                    // A byte value of 3 is GDI+'s Bezier point type. An interior point gets a grip
                    // only when it and both of its neighbours are not Bezier points, so curve
                    // control points have no grip. The last point never matches this branch or the
                    // next one.
                    if (i > 0 && i < objGraphPath.PointCount - 1 && objGraphPath.PathTypes[i].ToString() != "3" && objGraphPath.PathTypes[i - 1].ToString() != "3" && objGraphPath.PathTypes[i + 1].ToString() != "3")
                    {

                        m_arlstConnectionRectancles.Add(new RectangleF(pt.X - intS / 2, pt.Y - intS / 2, intS, intS));
                        objGraphics.FillEllipse(objSelPen.Brush, new RectangleF(ptScroll.X - intS / 2, ptScroll.Y - intS / 2, intS, intS));
                    }
                    else if (i == 0)
                    {
                        m_arlstConnectionRectancles.Add(new RectangleF(pt.X - intS / 2, pt.Y - intS / 2, intS, intS));
                        objGraphics.FillEllipse(objSelPen.Brush, new RectangleF(ptScroll.X - intS / 2, ptScroll.Y - intS / 2, intS, intS));
                    }

                }
                PointF[] pts = objGraphPath.PathPoints;
                // The label color comes from the entity's BodyTextColor property, parsed as an
                // HTML color. A null property uses the connection's m_cTextColor.
                Color lblTextColor; if(objCurrentConnection.m_objEntity.GetPropertyValue("BodyTextColor")!=null)
					{
						try
						{
							 lblTextColor=ColorTranslator.FromHtml(objCurrentConnection.m_objEntity.GetPropertyValue("BodyTextColor"));
						}
						catch(Exception ex)
						{
							// If the text cannot be parsed, the default text color is used and the
							// parse error is logged, so the label is still drawn.
							lblTextColor = objCurrentConnection.m_cTextColor;
							m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + ex.ToString(), enmExceptionType.ICAL, "Help");
							
						}
					}

					
					else
					{
					    lblTextColor = objCurrentConnection.m_cTextColor;
					}



                // The label is placed using the adjusted drawing points and shows the entity's
                // Name property.
                DrawLabelForConnectionLine(objGraphics, pts, objCurrentConnection.m_objEntity.GetPropertyValue("Name"), lblTextColor);
            }
            catch (Exception err)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + err.ToString(), enmExceptionType.ICAL, "Help");
            }

        }

        #endregion Paint-Selection And Connection Methods


        #region Methods-Event For "LockMenu" And "SendToBack" And "BringToFront"
        /// <summary>
        /// Fully locks the only selected entity. With zero or several entities selected, the
        /// handler does nothing.
        /// </summary>
        private void LockHandler(object sender, EventArgs e)
        {
            string strMethodName = "LockHandler";
            
           try
            {
                if (m_arlstListOfSelectedEntities.Count == 1)
                {
                    BaseShape objShape = (BaseShape)m_arlstListOfSelectedEntities[0];
                    // The lock is set on the shape and also written as the text "All" to the
                    // entity's Lock property, which keeps both in step. The cast assumes the
                    // selected item derives from BaseShape.
                    objShape.LockOptions = EntityLockMode.All;
                    objShape.m_objEntity.SetPropertyValue("Lock", EntityLockMode.All.ToString());

                    DoRefresh();
                }
            
            }
            catch (Exception err)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + err.ToString(), enmExceptionType.ICAL, "Help");
            }
        }

        /// <summary>
        /// Clears every lock on the only selected entity. It writes "None" to the Lock property,
        /// mirroring LockHandler.
        /// </summary>
        private void UnlockHandler(object sender, EventArgs e)
        {
            string strMethodName = "UnlockHandler";
            
            try
            {
                if (m_arlstListOfSelectedEntities.Count == 1)
                {
                    BaseShape objShape = (BaseShape)m_arlstListOfSelectedEntities[0];
                    objShape.LockOptions = EntityLockMode.None;
                    objShape.m_objEntity.SetPropertyValue("Lock", EntityLockMode.None.ToString());

                    DoRefresh();
                }
            
            }
            catch (Exception err)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + err.ToString(), enmExceptionType.ICAL, "Help");
            }
        }

        /// <summary>
        /// Moves the current shape or partition to index 0 of each virtual-matrix cell it covers
        /// and of m_arlstZIndexLayers. Index 0 is the back of the stacking order.
        /// </summary>
        private void SentToBackHandler(object sender, EventArgs e)
        {
            string strMethodName = "SentToBackHandler";

            int intStartX = 0;
            int intStartY = 0;
            int intWidthX = 0;
            int intHeightY = 0;
            object objSelectedItem = null;
            try
            {
                
                if (m_arlstListOfSelectedEntities.Count == 1)
                {
                    // The type check compares full runtime type names, so only an exact type match
                    // counts. The item moved is m_objCurrentShape or m_objCurrentPartition, not
                    // the list element itself.
                    if (m_arlstListOfSelectedEntities[0].GetType().ToString() == SHAPE_TYPE_NAME)
                    {
                        objSelectedItem = m_objCurrentShape;
                        // The cast to int happens before the division, so these are integer cell
                        // indices. Example: X=250, width 120, cell width 100 gives a start of 2
                        // and an end of 370/100 = 3.
                        intStartX = (int)m_objCurrentShape.m_objRectangleF.X / m_intVirtualMatrixWidth;
                        intStartY = (int)m_objCurrentShape.m_objRectangleF.Y / m_intVirtualMatrixHeight;
                        intWidthX = (int)(m_objCurrentShape.m_objRectangleF.X + m_objCurrentShape.m_objRectangleF.Width) / m_intVirtualMatrixWidth;
                        intHeightY = (int)(m_objCurrentShape.m_objRectangleF.Y + m_objCurrentShape.m_objRectangleF.Height) / m_intVirtualMatrixHeight;

                    }
                    else if (m_arlstListOfSelectedEntities[0].GetType().ToString() == PARTITION_TYPE_NAME)
                    {
                        objSelectedItem = m_objCurrentPartition;
                        intStartX = (int)m_objCurrentPartition.m_objRectangleF.X / m_intVirtualMatrixWidth;
                        intStartY = (int)m_objCurrentPartition.m_objRectangleF.Y / m_intVirtualMatrixHeight;
                        intWidthX = (int)(m_objCurrentPartition.m_objRectangleF.X + m_objCurrentPartition.m_objRectangleF.Width) / m_intVirtualMatrixWidth;
                        intHeightY = (int)(m_objCurrentPartition.m_objRectangleF.Y + m_objCurrentPartition.m_objRectangleF.Height) / m_intVirtualMatrixHeight;
                    }
                }

                // Nothing is reordered unless a single shape or partition is selected.
                if (objSelectedItem != null)
                
                {
                    // The upper bounds are exclusive. In the example above only cell 2 is visited,
                    // even though the right edge falls in cell 3.
                    for (int i = intStartX; i < intWidthX; i++)
                    {
                        for (int j = intStartY; j < intHeightY; j++)
                        {
                            // Cells holding just one item are skipped because their order cannot
                            // change.
                            if (m_arlstVirtualMatrices[i, j].Count > 1)
                            {
                                // The item is removed before being inserted, so it never appears
                                // twice in a cell list.
                                m_arlstVirtualMatrices[i, j].Remove(objSelectedItem);
                                m_arlstVirtualMatrices[i, j].Insert(0, objSelectedItem);
                            }
                        }
                    }
                    // The global layer list is reordered too, even when no cell was changed.
                    m_arlstZIndexLayers.Remove(objSelectedItem);
                    m_arlstZIndexLayers.Insert(0, objSelectedItem);
                    DoRefresh();
                }
            
            }
            catch (Exception err)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + err.ToString(), enmExceptionType.ICAL, "Help");
            }
        }

        /// <summary>
        /// Mirrors SentToBackHandler but appends the item, moving it to the end of each list so
        /// that it is frontmost.
        /// </summary>
        private void BringToFrontHandler(object sender, EventArgs e)
        {
            string strMethodName = "BringToFrontHandler";

            int intStartX = 0;
            int intStartY = 0;
            int intWidthX = 0;
            int intHeightY = 0;
            object objSelectedItem = null;
            try
            {

                if (m_arlstListOfSelectedEntities.Count == 1)
                {
                    if (m_arlstListOfSelectedEntities[0].GetType().ToString() == SHAPE_TYPE_NAME)
                    {
                        objSelectedItem = m_objCurrentShape;
                        intStartX = (int)m_objCurrentShape.m_objRectangleF.X / m_intVirtualMatrixWidth;
                        intStartY = (int)m_objCurrentShape.m_objRectangleF.Y / m_intVirtualMatrixHeight;
                        intWidthX = (int)(m_objCurrentShape.m_objRectangleF.X + m_objCurrentShape.m_objRectangleF.Width) / m_intVirtualMatrixWidth;
                        intHeightY = (int)(m_objCurrentShape.m_objRectangleF.Y + m_objCurrentShape.m_objRectangleF.Height) / m_intVirtualMatrixHeight;

                    }
                    else if (m_arlstListOfSelectedEntities[0].GetType().ToString() == PARTITION_TYPE_NAME)
                    {
                        objSelectedItem = m_objCurrentPartition;
                        intStartX = (int)m_objCurrentPartition.m_objRectangleF.X / m_intVirtualMatrixWidth;
                        intStartY = (int)m_objCurrentPartition.m_objRectangleF.Y / m_intVirtualMatrixHeight;
                        intWidthX = (int)(m_objCurrentPartition.m_objRectangleF.X + m_objCurrentPartition.m_objRectangleF.Width) / m_intVirtualMatrixWidth;
                        intHeightY = (int)(m_objCurrentPartition.m_objRectangleF.Y + m_objCurrentPartition.m_objRectangleF.Height) / m_intVirtualMatrixHeight;
                    }
                }

                if (objSelectedItem != null)
                {
                    for (int i = intStartX; i < intWidthX; i++)
                    {
                        for (int j = intStartY; j < intHeightY; j++)
                        {
                            if (m_arlstVirtualMatrices[i, j].Count > 1)
                            {
                                m_arlstVirtualMatrices[i, j].Remove(objSelectedItem);
                                // Remove then Add leaves exactly one copy of the item, now at the
                                // end of the list.
                                m_arlstVirtualMatrices[i, j].Add(objSelectedItem);
                            }
                        }
                    }
                    m_arlstZIndexLayers.Remove(objSelectedItem);
                    m_arlstZIndexLayers.Add(objSelectedItem);
                    DoRefresh();
                }
            
            }
            catch (Exception err)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + err.ToString(), enmExceptionType.ICAL, "Help");
            }
        }

        #endregion Methods-Event For "LockMenu" And "SendToBack" And "BringToFront"

        #region private methods

        /// <summary>
        /// Returns true when the mouse point, given in unzoomed coordinates, hits the rotation knob
        /// of the only selected partition. Any size lock, whether on the ruler or on the partition,
        /// disables rotation.
        /// </summary>
        private bool IsExistingPartitionToBeRotated(Partition objCurrentPartition, int x, int y)
        {
                if(objCurrentPartition!=null)
                {
                    if(IsEditorLocked(m_objRulerCtrl.LockMode,EntityLockMode.Size) || IsEditorEntityLocked(objCurrentPartition.LockOptions, EntityLockMode.Size))
                {
                    return false;
                }
                }       
                bool blnValue = false;
            // Multiplying by Fzoomlevel converts the point into the zoomed space where
            // rotateOffset was stored. Example: at zoom 2, x=50 is tested at 100. If no paint has
            // set rotateOffset for this selection, the test uses the old value.
            if (objCurrentPartition != null && objCurrentPartition.m_blnIsSelected && !m_blnIsMultiSelected && rotateOffset.Contains(x * Fzoomlevel, y * Fzoomlevel))
            {
                blnValue = true;
            }
            return blnValue;
        }

        /// <summary>
        /// Hit-tests the eight resize handles of the selected partition against both the mouse-down
        /// point and the current mouse position. It records the handle in m_enmActiveCorner and
        /// sets a matching resize cursor.
        /// </summary>
        private bool IsExistingPartitionToBeResized(Partition objCurrentPartition)
        {
            string strMethodName = "IsExistingPartitionToBeResized";
            bool blnValue = false;

            // An unselected partition can never be resized.
            if (!objCurrentPartition.m_blnIsSelected)
            {
                return blnValue;
            }

            Point pt = GetCurrentMouseCoordinates();

            // A non-zero angle uses the rotated hit-test instead of the rectangles below.
            if (objCurrentPartition.m_fltAngle != 0)
            {
                blnValue = IsExistingRotatedPartitionToBeResized(objCurrentPartition);
                return blnValue;
            }
            else
            {
                try
                {
                    int cornorLength;
                    // When zoomed out, the handle size is divided by the zoom so that the hit area
                    // keeps its screen size in unzoomed coordinates. Example: sensitivity 8 at
                    // zoom 0.5 gives 16. At zoom 1 or above, the raw sensitivity is used.
                    if (Fzoomlevel < 1 && Fzoomlevel > 0)
                    {
                        cornorLength = Convert.ToInt32(m_intCornerSenstivity / Fzoomlevel);
                    }
                    else
                        cornorLength = m_intCornerSenstivity;
                    RectangleF rect1 = new RectangleF(objCurrentPartition.m_objRectangleF.X, objCurrentPartition.m_objRectangleF.Y, cornorLength, cornorLength);
                    // For the top-left handle, the mouse-down point counts only while a mouse-up
                    // is pending. The other handles accept the mouse-down point unconditionally.
                    if ((rect1.Contains(m_intMouseDownX, m_intMouseDownY) && m_blnMouseUpPending) || rect1.Contains(pt.X, pt.Y))
                    {
                        m_enmActiveCorner = enmRectangleCorner.TopLeft;
                        SetCursor(Cursors.SizeNWSE);
                        blnValue = true;
                    }
                    RectangleF rect2 = new RectangleF(objCurrentPartition.m_objRectangleF.X + objCurrentPartition.m_objRectangleF.Width - cornorLength, objCurrentPartition.m_objRectangleF.Y, cornorLength, cornorLength);
                    // The tests are not exclusive. When handles overlap on a small partition, each
                    // match overwrites the corner and cursor, so the last matching handle wins.
                    if (rect2.Contains(m_intMouseDownX, m_intMouseDownY) || rect2.Contains(pt.X, pt.Y))
                    {
                        m_enmActiveCorner = enmRectangleCorner.TopRight;
                        SetCursor(Cursors.SizeNESW);
                        blnValue = true;
                    }
                    RectangleF rect3 = new RectangleF(objCurrentPartition.m_objRectangleF.Right - cornorLength, objCurrentPartition.m_objRectangleF.Bottom - cornorLength, cornorLength, cornorLength);
                    if (rect3.Contains(m_intMouseDownX, m_intMouseDownY) || rect3.Contains(pt.X, pt.Y))
                    {
                        m_enmActiveCorner = enmRectangleCorner.BottomRight;
                        SetCursor(Cursors.SizeNWSE);
                        blnValue = true;
                    }
                    RectangleF rect4 = new RectangleF(objCurrentPartition.m_objRectangleF.Left, objCurrentPartition.m_objRectangleF.Bottom - cornorLength, cornorLength, cornorLength);
                    if (rect4.Contains(m_intMouseDownX, m_intMouseDownY) || rect4.Contains(pt.X, pt.Y))
                    {
                        m_enmActiveCorner = enmRectangleCorner.BottomLeft;
                        SetCursor(Cursors.SizeNESW);
                        blnValue = true;
                    }
                    // The edge-midpoint handles are centred on the edge by subtracting half the
                    // handle size. cornorLength / 2 is integer division.
                    RectangleF rect5 = new RectangleF((objCurrentPartition.m_objRectangleF.Left + objCurrentPartition.m_objRectangleF.Right) / 2 - cornorLength / 2, objCurrentPartition.m_objRectangleF.Top, cornorLength, cornorLength);
                    if (rect5.Contains(m_intMouseDownX, m_intMouseDownY) || rect5.Contains(pt.X, pt.Y))
                    {
                        m_enmActiveCorner = enmRectangleCorner.TopCenter;
                        SetCursor(Cursors.SizeNS);
                        blnValue = true;
                    }
                    RectangleF rect6 = new RectangleF(objCurrentPartition.m_objRectangleF.Right - cornorLength, (objCurrentPartition.m_objRectangleF.Top + objCurrentPartition.m_objRectangleF.Bottom) / 2 - cornorLength / 2, cornorLength, cornorLength);
                    if (rect6.Contains(m_intMouseDownX, m_intMouseDownY) || rect6.Contains(pt.X, pt.Y))
                    {
                        m_enmActiveCorner = enmRectangleCorner.RightCenter;
                        SetCursor(Cursors.SizeWE);
                        blnValue = true;
                    }
                    RectangleF rect7 = new RectangleF((objCurrentPartition.m_objRectangleF.Left + objCurrentPartition.m_objRectangleF.Right) / 2 - cornorLength / 2, objCurrentPartition.m_objRectangleF.Bottom - cornorLength, cornorLength, cornorLength);
                    if (rect7.Contains(m_intMouseDownX, m_intMouseDownY) || rect7.Contains(pt.X, pt.Y))
                    {
                        m_enmActiveCorner = enmRectangleCorner.BottomCenter;
                        SetCursor(Cursors.SizeNS);
                        blnValue = true;
                    }
                    RectangleF rect8 = new RectangleF(objCurrentPartition.m_objRectangleF.Left, (objCurrentPartition.m_objRectangleF.Top + objCurrentPartition.m_objRectangleF.Bottom) / 2 - cornorLength / 2, cornorLength, cornorLength);
                    if (rect8.Contains(m_intMouseDownX, m_intMouseDownY) || rect8.Contains(pt.X, pt.Y))
                    {
                        m_enmActiveCorner = enmRectangleCorner.LeftCenter;
                        SetCursor(Cursors.SizeWE);
                        blnValue = true;
                    }
                }

                catch (Exception err)
                {
                    // Any failure is logged and treated as no handle hit, so the caller does not
                    // start a resize.
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Partition corner rectangle is not identified. Err: " + err.ToString(), enmExceptionType.ICAL, "Help");
                    blnValue = false;
                }
            }

            return blnValue;
        }
        #endregion private methods
        #endregion Paint
    }
}

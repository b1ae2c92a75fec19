/*
 * Draws the editor surface and handles its keyboard, scroll and button events. The paint handler
 * shifts the graphics by the scroll position and draws the background plan, either as a zoomed
 * bitmap or as zoomed DXF paths filtered by layer. In the editing modes it then draws shapes, the
 * drag-select box, previews of a connection or partition being drawn, plug-in overlays and a
 * border. The key handlers share flags with paint: Ctrl sets multi-select flags until any key is
 * released, Esc cancels drawing and sets a flag that the next paint consumes, and the arrow keys
 * move selected partitions and shapes by five pixels, clamped to the bitmap. Other handlers open
 * and close the bird's-eye overlay, delete the selection, record the unzoomed scroll offset, build
 * a navigate event carrying the double-clicked partition's path, link a dragged tree entity to a
 * partition property and look up a partition in a grid cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using ToolFramework;
namespace ToolFramework
{
    public partial class EditorControl : UserControl
    {
        #region Events

        /// <summary>
        /// Runs on every repaint. The drawing calls here all use e.Graphics, so the scroll
        /// translation made first applies to the plan, the entities and the border alike. An
        /// exception is passed to the exception manager instead of being rethrown, so a failing
        /// paint leaves the rest of the surface undrawn.
        /// </summary>
        private void EditorControl_Paint(object sender, PaintEventArgs e)
        {
            #region Variable Declaration

            string strMethodName = "EditorControl_Paint";

            #endregion Variable Declaration

            try
            {
                Graphics objClippingRegion = e.Graphics;
                // AutoScrollPosition is zero or negative, so translating by it moves the origin up
                // and left as the user scrolls. Later drawing can therefore use unscrolled
                // coordinates multiplied only by the zoom factor.
                objClippingRegion.TranslateTransform(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
                // The message is drawn before the import type is examined. The later branches
                // still run, so the border and overlays can be drawn over it.
                if (!m_objRulerCtrl.m_blnIsImageLoaded)
                {
                    //writing message "No Image Loaded"
                    DrawNoImageText(objClippingRegion);
                }

                if (ImportedFile == ImportedFileType.Image)
                {
                    // The background plan is drawn only when the ruler's visible-layer setting
                    // includes BackgroundPlan. m_objImgRectF takes the editor bitmap's unzoomed
                    // size, and later code uses it to place the border and to bound keyboard moves
                    // of rotated partitions.
                    if (CheckEditorLayers(m_objRulerCtrl.ShowEditorLayers, EditorLayers.BackgroundPlan))
                    {
                        if (m_objBmpEditor != null)
                        {
                            m_objImgRectF = new System.Drawing.RectangleF(0, 0, m_objBmpEditor.Width, m_objBmpEditor.Height);
                        }
                        // A separate source image is scaled as it is drawn: the whole bitmap,
                        // measured in pixels, is mapped onto a rectangle multiplied by Fzoomlevel,
                        // so 800x600 at zoom 1.5 fills 1200x900.
                        if (m_objBmpImage != null)
                        {
                            System.Drawing.RectangleF objZoomedImgRectF = new System.Drawing.RectangleF(
                                0, 0, m_objBmpImage.Width * Fzoomlevel, m_objBmpImage.Height * Fzoomlevel);
                            System.Drawing.RectangleF objActualImgRectF = new System.Drawing.RectangleF(
                                0, 0, m_objBmpImage.Width, m_objBmpImage.Height);
                            objClippingRegion.DrawImage(m_objBmpImage, objZoomedImgRectF, objActualImgRectF, GraphicsUnit.Pixel);
                        }
                        else if (m_objBmpEditor != null)
                        {
                            m_objImgRectF = new System.Drawing.RectangleF(0, 0, m_objBmpEditor.Width, m_objBmpEditor.Height);
                            // Without a source image, a resized copy of the editor bitmap is built
                            // on every paint and released by the using block. The int cast
                            // truncates, so a width of 801 at zoom 0.5 becomes 400.
                            using (Bitmap objInterMediateImage = new Bitmap(m_objBmpEditor,
                                new Size((int)(m_objBmpEditor.Width * (Fzoomlevel)),
                                (int)(m_objBmpEditor.Height * (Fzoomlevel)))))
                            {
                                // The intermediate bitmap is already zoomed, so it is drawn into a
                                // rectangle of its own size.
                                objClippingRegion.DrawImage(objInterMediateImage, new System.Drawing.RectangleF(0, 0, objInterMediateImage.Width, objInterMediateImage.Height));
                            }
                        }
                    }
                }
                else if (ImportedFile == ImportedFileType.Dxf)
                {
                    if (CheckEditorLayers(m_objRulerCtrl.ShowEditorLayers, EditorLayers.BackgroundPlan))
                    {
                        if (m_objBmpEditor != null)
                        {
                            m_objImgRectF = new RectangleF(0, 0, m_objBmpEditor.Width, m_objBmpEditor.Height);
                        }
                        // Each DXF path carries its own layer name and pen. A null
                        // m_strSelectedLayers means no filter, so every path is drawn. Otherwise a
                        // path is drawn once for each array entry equal to its layer name.
                        if (m_objRulerCtrl._graphicsPathList != null)
                        {
                            foreach (DXFImport.Utilities.GraphicsPathObject objGPO in m_objRulerCtrl._graphicsPathList)
                            {
                                if (m_strSelectedLayers != null)
                                {
                                    for (int intIndex = 0; intIndex < m_strSelectedLayers.Length; intIndex++)
                                    {
                                        if (objGPO.layerName == m_strSelectedLayers[intIndex])
                                        {
                                            GraphicsPath objGraphicsPath = new GraphicsPath();
                                            // The stored path is cloned before the zoom matrix is
                                            // applied, because GraphicsPath.Transform changes a
                                            // path in place and would otherwise compound the zoom
                                            // on each repaint.
                                            objGraphicsPath = (GraphicsPath)objGPO.gp.Clone();
                                            Matrix objGraphicsPathMatrix = new Matrix();
                                            objGraphicsPathMatrix.Scale(Fzoomlevel, Fzoomlevel);
                                            objGraphicsPath.Transform(objGraphicsPathMatrix);
                                            Pen objPen = objGPO.pen;
                                            objClippingRegion.DrawPath(objPen, objGraphicsPath);
                                        }
                                    }
                                }
                                else
                                {
                                    GraphicsPath objGraphicsPath = new GraphicsPath();
                                    objGraphicsPath = (GraphicsPath)objGPO.gp.Clone();
                                    Matrix objGraphicsPathMatrix = new Matrix();
                                    objGraphicsPathMatrix.Scale(Fzoomlevel, Fzoomlevel);
                                    objGraphicsPath.Transform(objGraphicsPathMatrix);
                                    Pen objPen = objGPO.pen;
                                    objClippingRegion.DrawPath(objPen, objGraphicsPath);
                                }
                            }
                        }
                    }
                }
                else if (ImportedFile == ImportedFileType.None)
                {
                    if (m_objBmpEditor != null)
                    {
                        m_objImgRectF = new RectangleF(0, 0, m_objBmpEditor.Width, m_objBmpEditor.Height);
                    }
                }
                // Entity overlays are drawn only in these five modes. In any other mode, painting
                // stops after the background and the toolbar update.
                if (CurrentMode == enmMode.SectionMode || CurrentMode == enmMode.DefaultMode || CurrentMode == enmMode.HandOverMode || CurrentMode == enmMode.ConnectionMode || CurrentMode == enmMode.RotationMode)
                {
                    DrawBaseShapeObjects(objClippingRegion);
                    if (CurrentMode == enmMode.DefaultMode)
                    {
                        Pen objPen = new Pen(Color.White, 1);
                        objPen.DashStyle = DashStyle.Dot;
                        // The dotted drag-select rectangle is kept in unzoomed coordinates and
                        // scaled here. It is shown only while the selection list is empty.
                        if (m_arlstListOfSelectedEntities.Count == 0)
                        {
                            objClippingRegion.DrawRectangle(objPen, m_objDragSelectRectangleF.X * Fzoomlevel,
                                                        m_objDragSelectRectangleF.Y * Fzoomlevel,
                                                        m_objDragSelectRectangleF.Width * Fzoomlevel,
                                                        m_objDragSelectRectangleF.Height * Fzoomlevel);
                        }
                    }
                    // m_blnIsEscPressed is set by the Esc key handler. When it is set, this branch
                    // clears it instead of drawing the connection preview, so the section check
                    // below in the same paint finds it false.
                    if (!m_blnIsEscPressed)
                    {
                        if (CurrentMode == enmMode.ConnectionMode)
                        {
                            if (m_objNewConnection != null)
                            {
                                if (m_blnWaitingForSecondDeviceFlag)
                                {
                                    // The preview of a connection waiting for its second device is
                                    // rebuilt from the path's points and point types. This gives a
                                    // separate path that can be scaled without changing the
                                    // connection's own path.
                                    if (m_objNewConnection.m_objGraphicsPath.PointCount > 0)
                                    {
                                        GraphicsPath objConnectionGraphicsPath = new GraphicsPath(
                                            m_objNewConnection.m_objGraphicsPath.PathPoints,
                                            m_objNewConnection.m_objGraphicsPath.PathTypes);
                                        Matrix objConnectionMatrix = new Matrix();
                                        objConnectionMatrix.Scale(Fzoomlevel, Fzoomlevel);
                                        objConnectionGraphicsPath.Transform(objConnectionMatrix);
                                        objClippingRegion.DrawPath(new Pen(m_objNewConnection.m_cBorderColor, m_objNewConnection.m_intBorderWidth), objConnectionGraphicsPath);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        m_blnIsEscPressed = false;
                    }

                    if (!m_blnIsEscPressed)
                    {
                        if (CurrentMode == enmMode.SectionMode)
                        {
                            if (m_objNewPartition != null)
                            {
                                // In the same way, a new partition's outline is previewed only
                                // while its start point is awaited and its path already has
                                // points. It is drawn with a pen in the partition's body colour.
                                if (m_blnWaitingForFHDStartPoint)
                                {
                                    if (m_objNewPartition.m_objGraphicsPath.PointCount > 0)
                                    {
                                        GraphicsPath objPartitionGraphicsPath = new GraphicsPath(
                                            m_objNewPartition.m_objGraphicsPath.PathPoints,
                                            m_objNewPartition.m_objGraphicsPath.PathTypes);
                                        Matrix objConnectionMatrix = new Matrix();
                                        objConnectionMatrix.Scale(Fzoomlevel, Fzoomlevel);
                                        objPartitionGraphicsPath.Transform(objConnectionMatrix);
                                        objClippingRegion.DrawPath(new Pen(m_objNewPartition.m_cBodyColor), objPartitionGraphicsPath);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        m_blnIsEscPressed = false;
                    }
                    //Draw Plugin Rectangle Boxes if any
                    DrawPlugInRectangle(objClippingRegion);

                    //Draw Plugin Circles if any
                    DrawPlugInCircle(objClippingRegion);

                    // DrawEditorBorder receives the same event args, so it draws with the Graphics
                    // already translated for scrolling.
                    DrawEditorBorder(e);
                }

                // Called after every paint, whatever the mode or import type, so the ruler control
                // re-evaluates its colour toolbar each time.
                m_objRulerCtrl.EnableDisableColorToolBar();
            }
            catch (System.Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Technical, "Help");
            }
        }

        /// <summary>
        /// Draws 10-pixel gray strips along the right and bottom edges of the zoomed image, each
        /// with a 3-pixel white line on its image side. It draws nothing when a loaded image, once
        /// zoomed, is wider or taller than the client area; the &amp;&amp; means m_objBmpEditor is
        /// read only when an image is loaded. Example: a 400x300 image rectangle at zoom 1.5 puts
        /// the right strip at x 600 with height 450, and the bottom strip at y 450 with width 610.
        /// </summary>
        private void DrawEditorBorder(PaintEventArgs e)
        {
            //Draw border on the editor
            if (m_objRulerCtrl.m_blnIsImageLoaded == true && (m_objBmpEditor.Width * Fzoomlevel > this.ClientRectangle.Width || m_objBmpEditor.Height * Fzoomlevel > this.ClientRectangle.Height))
            {
                // Draw nothing
            }
            else
            {
                // The right strip starts where the zoomed image ends and is as tall as the image.
                // The bottom strip is 10 wider than the image, so it also fills the corner square
                // under the right strip.
                Rectangle objRType = new Rectangle((int)(m_objImgRectF.Width * Fzoomlevel),
                                         0, 10, (int)(m_objImgRectF.Height * Fzoomlevel));

                Rectangle objBType = new Rectangle(0,
                                                   (int)(m_objImgRectF.Height * Fzoomlevel),
                                                   (int)(m_objImgRectF.Width * Fzoomlevel) + 10, 10);

                e.Graphics.FillRectangle(new SolidBrush(Color.Gray), objRType);
                e.Graphics.FillRectangle(new SolidBrush(Color.Gray), objBType);
                // The bottom white line ends at the right strip's X (610 - 10 = 600 in the example
                // above), so it does not cross the corner square.
                e.Graphics.DrawLine(new Pen(Color.White, 3), objBType.X, objBType.Y, objBType.Right - objRType.Width, objBType.Top);
                e.Graphics.DrawLine(new Pen(Color.White, 3), objRType.X, objRType.Y, objRType.X, objRType.Bottom);
            }
        }

        // capturing key combination for multiple selection
        private void EditorControl_KeyDown(object sender, KeyEventArgs e)
        {
            #region Variable Declaration

            string strMethodName = "EditorControl_KeyDown";

            #endregion Variable Declaration

            try
            {
                // Any key pressed with Ctrl held turns on multi-selection. The KeyUp handler
                // clears both flags when any key is released, not only Ctrl.
                if (e.Control)
                {
                    m_blnCtrlPressedFlag = true;
                    m_blnIsMultiSelected = true;
                }
                else
                {
                    if (e.KeyCode == Keys.Escape)
                    {
                        // Esc abandons an unfinished connection or partition by dropping the
                        // objects and their waiting flags. It then returns to default mode, closes
                        // the bird's-eye overlay and repaints at once, so the paint handler sees
                        // m_blnIsEscPressed set.
                        m_blnIsEscPressed = true;
                        m_objNewConnection = null;
                        m_objNewPartition = null;
                        m_blnWaitingForSecondDeviceFlag = false;
                        m_blnWaitingForFHDStartPoint = false;
                        SetToDefaultMode();
                        CloseBirdEyeViewControl();
                        Refresh();
                    }
                }
            }
            catch (System.Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Technical, "Help");
            }
        }

        //remomove the key combination once ctrl/shift is released
        private void EditorControl_KeyUp(Object sender, KeyEventArgs e)
        {
            m_blnCtrlPressedFlag = false;
            m_blnIsMultiSelected = false;
            // The ruler pointer position is reset to (-1, -1) and the ruler is invalidated so it
            // repaints. SetContext(true) then runs before the editor repaints synchronously.
            m_objCurrentEditorEntityRulerPoint = new PointF(-1, -1);
            m_objRulerCtrl.Invalidate();
            SetContext(true);
            Refresh();
        }

        // Function to include Keyboard Arrow keys for moving Partition/Device
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only the four arrow keys are taken here. Returning true below means base processing
            // is skipped, so an arrow press moves entities instead of doing the control's default
            // arrow handling. Every arrow case sets blnValid, so it is true whenever this branch
            // runs.
            if (keyData == Keys.Right || keyData == Keys.Left || keyData == Keys.Up || keyData == Keys.Down)
            {
                #region Variable Declaration
                string strMethodName = "ProcessCmdKey";
                bool blnValid = false;
                #endregion Variable Declaration

                try
                {
                    int intOffsetX = 0, intOffestY = 0;
                    // Each press moves 5 unzoomed pixels along one axis; for example, Left gives
                    // the offset (-5, 0).
                    int intIncrement = 5;
                    switch (keyData)
                    {
                        case Keys.Right:
                            intOffsetX = intIncrement;
                            blnValid = true;
                            break;
                        case Keys.Left:
                            intOffsetX = -intIncrement;
                            blnValid = true;
                            break;
                        case Keys.Down:
                            intOffestY = intIncrement;
                            blnValid = true;
                            break;
                        case Keys.Up:
                            intOffestY = -intIncrement;
                            blnValid = true;
                            break;
                    }
                    Shape objSelectedShapeEntity = null;
                    Partition objSelectedPartitionEntity = null;
                    // Entities move only if CanMultiplePartitionsBeMovedUsingKeyboard accepts the
                    // offsets. Even then, each selected partition or shape is skipped if it is
                    // hidden, or if the editor or that entity is locked against element moves.
                    if (CanMultiplePartitionsBeMovedUsingKeyboard(intOffsetX, intOffestY))
                    {
                        for (int intIndex = 0; intIndex < m_arlstListOfSelectedEntities.Count; intIndex++)
                        {
                            //Moves multiple partitions using keyboard arrow keys
                            if (m_arlstListOfSelectedEntities[intIndex].GetType() == typeof(Partition))
                            {
                                objSelectedPartitionEntity = (Partition)m_arlstListOfSelectedEntities[intIndex];
                                if (objSelectedPartitionEntity.IsVisible)
                                {
                                    if (!IsEditorLocked(m_objRulerCtrl.LockMode, EntityLockMode.ElementMove) && !IsEditorEntityLocked(objSelectedPartitionEntity.LockOptions, EntityLockMode.ElementMove))
                                    {
                                        // For partitions with an inverted handle or a non-zero
                                        // angle, the path is moved separately from the rectangle.
                                        // A copy of the path is translated, and it replaces the
                                        // original only if its bounds fit inside the image
                                        // rectangle; otherwise the partition is skipped and does
                                        // not move at all.
                                        if (objSelectedPartitionEntity.m_enmShapeCategory == enmShapeCategory.InvertedHandle || objSelectedPartitionEntity.m_fltAngle != 0)
                                        {
                                            GraphicsPath objSectionGP = new GraphicsPath();
                                            //creating a copy of section's gp
                                            objSectionGP = (GraphicsPath)objSelectedPartitionEntity.m_objGraphicsPath.Clone();
                                            //moving the new path
                                            Matrix objTemp = new Matrix();
                                            // The path offset is clamped so the rectangle does not
                                            // go below zero or past the bitmap's right or bottom
                                            // edge. Example: X 3 with Left gives 3 - 5 < 0, so the
                                            // offset is 0. X 90 and width 8 in a 100-wide bitmap
                                            // with Right gives 5 + 98 > 100, so the offset is 100
                                            // - 98 = 2.
                                            int intPathOffsetX = objSelectedPartitionEntity.m_objRectangleF.X + intOffsetX < 0 ? 0 : intOffsetX;
                                            int intPathOffsetY = objSelectedPartitionEntity.m_objRectangleF.Y + intOffestY < 0 ? 0 : intOffestY;
                                            intPathOffsetX = intPathOffsetX + objSelectedPartitionEntity.m_objRectangleF.X + objSelectedPartitionEntity.m_objRectangleF.Width > m_objBmpEditor.Width ?
                                                                    Convert.ToInt32(m_objBmpEditor.Width - (objSelectedPartitionEntity.m_objRectangleF.X + objSelectedPartitionEntity.m_objRectangleF.Width) < 0 ? 0 : m_objBmpEditor.Width - (objSelectedPartitionEntity.m_objRectangleF.X + objSelectedPartitionEntity.m_objRectangleF.Width))
                                                                    : intPathOffsetX;
                                            intPathOffsetY = intPathOffsetY + objSelectedPartitionEntity.m_objRectangleF.Y + objSelectedPartitionEntity.m_objRectangleF.Height > m_objBmpEditor.Height ?
                                                                    Convert.ToInt32(m_objBmpEditor.Height - (objSelectedPartitionEntity.m_objRectangleF.Y + objSelectedPartitionEntity.m_objRectangleF.Height) < 0 ? 0 : m_objBmpEditor.Height - (objSelectedPartitionEntity.m_objRectangleF.Y + objSelectedPartitionEntity.m_objRectangleF.Height))
                                                                    : intPathOffsetY;
                                            objTemp.Translate(intPathOffsetX, intPathOffsetY);
                                            objSectionGP.Transform(objTemp);
                                            if (!new RectangleF(0, 0, m_objImgRectF.Width, m_objImgRectF.Height).Contains(objSectionGP.GetBounds()))
                                            {
                                                continue;
                                            }

                                            objSelectedPartitionEntity.m_objGraphicsPath = new GraphicsPath();
                                            objSelectedPartitionEntity.m_objGraphicsPath = objSectionGP;
                                        }
                                        // Here the rectangle is clamped by its new position: X and
                                        // Y are floored at 0 and capped at the bitmap size minus
                                        // the width or height. Example: X 95, width 10, bitmap 100
                                        // with Right gives 100 + 10 > 100, so X becomes 90.
                                        int intCorrectedOffsetX = objSelectedPartitionEntity.m_objRectangleF.X + intOffsetX < 0 ? 0 : Convert.ToInt32(objSelectedPartitionEntity.m_objRectangleF.X + intOffsetX);
                                        int intCorrectedOffsetY = objSelectedPartitionEntity.m_objRectangleF.Y + intOffestY < 0 ? 0 : Convert.ToInt32(objSelectedPartitionEntity.m_objRectangleF.Y + intOffestY);
                                        intCorrectedOffsetX = intCorrectedOffsetX + objSelectedPartitionEntity.m_objRectangleF.Width > m_objBmpEditor.Width ?
                                                                Convert.ToInt32(m_objBmpEditor.Width - objSelectedPartitionEntity.m_objRectangleF.Width)
                                                                : intCorrectedOffsetX;
                                        intCorrectedOffsetY = intCorrectedOffsetY + objSelectedPartitionEntity.m_objRectangleF.Height > m_objBmpEditor.Height ?
                                                                Convert.ToInt32(m_objBmpEditor.Height - objSelectedPartitionEntity.m_objRectangleF.Height)
                                                                : intCorrectedOffsetY;
                                        // RemoveOldPartitionReferences receives the rectangle
                                        // before X and Y change, and AddPartitionReferences runs
                                        // after the change, so the pair brackets the move. The
                                        // entity update and the scroll check then use the moved
                                        // rectangle.
                                        RemoveOldPartitionReferences(objSelectedPartitionEntity.m_objRectangleF, objSelectedPartitionEntity);
                                        objSelectedPartitionEntity.m_objRectangleF.X = intCorrectedOffsetX;
                                        objSelectedPartitionEntity.m_objRectangleF.Y = intCorrectedOffsetY;
                                        AddPartitionReferences(objSelectedPartitionEntity);
                                        UpdatePartitionEntity(objSelectedPartitionEntity);
                                        MonitorEntityMovementAndScrollEditor(objSelectedPartitionEntity.m_objRectangleF);
                                    }
                                }
                            }
                            else
                            {
                                //Moves multiple devices using keyboard arrow keys
                                if (m_arlstListOfSelectedEntities[intIndex].GetType() == typeof(Shape))
                                {
                                    objSelectedShapeEntity = (Shape)m_arlstListOfSelectedEntities[intIndex];
                                    if (objSelectedShapeEntity.IsVisible)
                                    {
                                        if (!IsEditorLocked(m_objRulerCtrl.LockMode, EntityLockMode.ElementMove) && !IsEditorEntityLocked(objSelectedShapeEntity.LockOptions, EntityLockMode.ElementMove))
                                        {
                                            // Shapes are clamped like partitions, but their width
                                            // and height are divided by Fzoomlevel before the
                                            // comparison. A width of 40 at zoom 2 counts as 20, so
                                            // in a 100-wide bitmap X is capped at 80.
                                            int intCorrectedOffsetX = objSelectedShapeEntity.m_objRectangleF.X + intOffsetX < 0 ? 0 : Convert.ToInt32(objSelectedShapeEntity.m_objRectangleF.X + intOffsetX);
                                            int intCorrectedOffsetY = objSelectedShapeEntity.m_objRectangleF.Y + intOffestY < 0 ? 0 : Convert.ToInt32(objSelectedShapeEntity.m_objRectangleF.Y + intOffestY);
                                            intCorrectedOffsetX = intCorrectedOffsetX + Convert.ToInt32(objSelectedShapeEntity.m_objRectangleF.Width / Fzoomlevel) > m_objBmpEditor.Width ?
                                                                    Convert.ToInt32(m_objBmpEditor.Width - objSelectedShapeEntity.m_objRectangleF.Width / Fzoomlevel)
                                                                    : intCorrectedOffsetX;
                                            intCorrectedOffsetY = intCorrectedOffsetY + Convert.ToInt32(objSelectedShapeEntity.m_objRectangleF.Height / Fzoomlevel) > m_objBmpEditor.Height ?
                                                                    Convert.ToInt32(m_objBmpEditor.Height - objSelectedShapeEntity.m_objRectangleF.Height / Fzoomlevel)
                                                                    : intCorrectedOffsetY;

                                            RemoveOldDeviceReferences(objSelectedShapeEntity.m_objRectangleF, objSelectedShapeEntity);
                                            objSelectedShapeEntity.m_objRectangleF.X = intCorrectedOffsetX;
                                            objSelectedShapeEntity.m_objRectangleF.Y = intCorrectedOffsetY;
                                            AddDeviceReferences(objSelectedShapeEntity);
                                            UpdateShapeEntity(objSelectedShapeEntity);
                                            MonitorEntityMovementAndScrollEditor(objSelectedShapeEntity.m_objRectangleF);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (blnValid)
                    {
                        try
                        {
                            // With exactly one entity selected and the editor unlocked,
                            // m_enmActionFlag is set to the partition or device move matching that
                            // entity. The ruler pointer is repainted for any single selection,
                            // even when nothing was actually moved.
                            if ((m_arlstListOfSelectedEntities != null) && (m_arlstListOfSelectedEntities.Count == 1))
                            {
                                if ((m_objRulerCtrl != null) && (!IsEditorLocked(m_objRulerCtrl.LockMode, EntityLockMode.ElementMove)))
                                {
                                    var objTempPartition = m_arlstListOfSelectedEntities[0] as Partition;
                                    if ((objTempPartition != null) && (!IsEditorEntityLocked(objTempPartition.LockOptions, EntityLockMode.ElementMove)))
                                    {
                                        m_enmActionFlag = enmActionFlag.PartitionMove;
                                    }
                                    var objTempShape = m_arlstListOfSelectedEntities[0] as Shape;
                                    if ((objTempShape != null) && (!IsEditorEntityLocked(m_objCurrentShape.LockOptions, EntityLockMode.ElementMove)))
                                    {
                                        m_enmActionFlag = enmActionFlag.DeviceMove;
                                    }
                                }

                                PaintRulerPointer();

                            }
                        }
                        catch (System.Exception ex)
                        {
                            m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + ex, enmExceptionType.Technical, "Help");
                        }
                    }

                    // The editor is refreshed after every arrow press. The method returns true
                    // even after an exception has been reported, so the key never reaches the base
                    // class.
                    DoRefresh();
                }
                catch (System.Exception objException)
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Technical, "Help");
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Adds the bird's-eye overlay to the parent control, beside the editor, and creates it
        /// only if the parent does not already hold the current instance. Application.DoEvents
        /// first lets pending messages run. Focus returns to the editor so keys keep reaching its
        /// handlers, and the overlay's MouseLeave closes it.
        /// </summary>
        private void m_btnBirdView_Click(Object sender, EventArgs e)
        {
            #region Variable Declaration
            string strMethodName = "m_btnBirdView_Click";
            #endregion Variable Declaration

            try
            {
                Application.DoEvents();
                if (!this.Parent.Controls.Contains(m_objEyeViewControl))
                {
                    m_objEyeViewControl = new BirdEyeViewControl(this, m_objRulerCtrl.m_blnIsImageLoaded);
                    m_objEyeViewControl.MouseLeave += new EventHandler(m_objEyeViewControl_MouseLeave);
                    this.Parent.Controls.Add(m_objEyeViewControl);
                    m_objEyeViewControl.BringToFront();
                    this.Focus();
                }

                m_objEyeViewControl.Refresh();
            }
            catch (System.Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Technical, "Help");
            }
        }

        /// <summary>
        /// Closes the overlay when the pointer leaves the button, unless the window now under the
        /// pointer belongs to a control named "BirdEyeViewControl", so moving from the button onto
        /// the overlay keeps it open. If the handle is not tied to a Windows Forms control,
        /// FromHandle returns null and nothing is closed.
        /// </summary>
        private void m_btnBirdView_MouseLeave(Object sender, EventArgs e)
        {
            IntPtr hWnd = WindowFromPoint(MousePosition);
            if (hWnd != IntPtr.Zero)
            {
                Control objControl = Control.FromHandle(hWnd);
                if (objControl != null)
                {
                    if (objControl.Name != "BirdEyeViewControl")
                        CloseBirdEyeViewControl();
                }
            }
        }

        private void m_objEyeViewControl_MouseLeave(Object sender, EventArgs e)
        {
            #region Variable Declaration
            string strMethodName = "m_objEyeViewControl_MouseLeave";
            #endregion Variable Declaration

            try
            {
                CloseBirdEyeViewControl();
            }
            catch (System.Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Technical, "Help");
            }
        }

        /// <summary>
        /// The null check makes a repeated close, such as Esc after a MouseLeave, find nothing and
        /// do nothing.
        /// </summary>
        private void CloseBirdEyeViewControl()
        {
            #region Variable Declaration
            string strMethodName = "CloseBirdEyeViewControl";
            #endregion Variable Declaration

            try
            {
                if (m_objEyeViewControl != null)
                {
                    this.Controls.Remove(m_objEyeViewControl);
                    m_objEyeViewControl.Dispose();
                    m_objEyeViewControl = null;
                }
            }
            catch (System.Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Technical, "Help");
            }
        }

        /// <summary>
        /// Empties the editor by selecting every entity and running the delete handler, with all of
        /// it between BeginUpdate and EndUpdate.
        /// </summary>
        internal void ClearAllEditorEntities()
        {
            BeginUpdate();
            SelectAll();
            deleteToolStripMenuItem_Click(null, null);
            EndUpdate();
        }

        /// <summary>
        /// Deletes the selected entities one at a time. DeletePartition, DeleteDevice or
        /// DeleteConnection is chosen by comparing the runtime type's full name with the type-name
        /// constants. An entity of any other type is only removed from the selection. The first
        /// pass uses index 0 and each later pass uses the last index, so [A, B, C] is deleted as A,
        /// then C, then B. Each pass also drops the last entry of m_arlstOldEntityData and lets the
        /// ruler re-evaluate its rotate command.
        /// </summary>
        private void deleteToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            #region Variable Declaration
            string strMethodName = "deleteToolStripMenuItem_Click";
            int intIndex = 0;
            #endregion Variable Declaration

            try
            {
                while (m_arlstListOfSelectedEntities.Count > 0)
                {
                    if (m_arlstListOfSelectedEntities[intIndex].GetType().ToString() == PARTITION_TYPE_NAME)
                    {
                        DeletePartition((Partition)m_arlstListOfSelectedEntities[intIndex]);
                    }
                    else if (m_arlstListOfSelectedEntities[intIndex].GetType().ToString() == SHAPE_TYPE_NAME)
                    {
                        DeleteDevice((Shape)m_arlstListOfSelectedEntities[intIndex]);
                    }
                    else if (m_arlstListOfSelectedEntities[intIndex].GetType().ToString() == CONNECTION_TYPE_NAME)
                    {
                        DeleteConnection((Connection)m_arlstListOfSelectedEntities[intIndex]);
                    }
                    // Remove the entities from the list
                    if (m_arlstListOfSelectedEntities.Count >= intIndex)
                    {
                        m_arlstListOfSelectedEntities.RemoveAt(intIndex);
                    }

                    if (m_arlstOldEntityData.Count > 0)
                    {
                        m_arlstOldEntityData.RemoveAt(m_arlstOldEntityData.Count - 1);
                    }
                    m_objRulerCtrl.EnableDisableRotate();
                    // Since the selected entity is now deleted , remove it from the arraylist and
                    // also from the arrylist containing old properties of the configuration
                    intIndex = m_arlstListOfSelectedEntities.Count - 1;
                }
            }
            catch (System.Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Err: " + objException, enmExceptionType.Technical, "Help");
            }
        }

        /// <summary>
        /// Stores the scroll offset in unzoomed units. Since AutoScrollPosition is zero or
        /// negative, scrolling 300 pixels right at zoom 2 stores -150. The arguments are ignored,
        /// which is why the mouse-wheel handler can pass nulls.
        /// </summary>
        private void EditorControl_Scroll(object sender, ScrollEventArgs e)
        {
            m_fltZoomAutoScollX = this.AutoScrollPosition.X / Fzoomlevel;
            m_fltZoomAutoScrollY = this.AutoScrollPosition.Y / Fzoomlevel;
            this.Invalidate();
        }


        private void EditorControl_MouseWheel(object sender, MouseEventArgs e)
        {
            EditorControl_Scroll(null, null);
        }

        private void EditorControl_Leave(object sender, EventArgs e)
        {
            // Hides the editor tooltip when focus leaves the control, so it is not left showing.
            m_objEditorControlToolTip.Hide(this);
        }

        //To Navigate from the Editor to the Hiearchy Tree upon double click in Editor
        private void EditorControl_DoubleClick(object sender, EventArgs e)
        {
            #region Variable Declaration
            string strMethodName = "EditorControl_DoubleClick";

            PointF objPoint = new PointF();
            // The last mouse-down position is scaled by the zoom before the containment test. The
            // handler returns quietly unless the associated partition exists, has an entity, is
            // visible and contains that point.
            objPoint.X = m_intMouseDownX * Fzoomlevel;
            objPoint.Y = m_intMouseDownY * Fzoomlevel;

            #endregion Variable Declaration
            if (m_objEditorAssociatedPartition == null || m_objEditorAssociatedPartition.m_objEntity == null || !m_objEditorAssociatedPartition.IsVisible || !m_objEditorAssociatedPartition.Contains(objPoint))
            {
                return;
            }

            try
            {
                EntityEventArgs objEventArgs = new EntityEventArgs();
                objEventArgs.EntityOnEvent = m_objEditorAssociatedPartition.m_objEntity;
                objEventArgs.EventCode = (int)ToolCommands.Navigate;
                objEventArgs.EventName = "Navigate";
                objEventArgs.SourceViewName = m_objRulerCtrl.m_strViewName;
                objEventArgs.Result = true;

                IToolEventMgr objToolEventMgr = m_objIToolInfrastructure.GetIToolEventMgr();


                Boolean blnRecurse = true;

                // Parameter becomes a backslash-separated path from the root down, built by
                // following ParentId until an entity of the root type code is reached. Example: a
                // room under a floor under a root site goes from Room to Floor\Room to
                // Site\Floor\Room, and the loop stops at the site.
                Entity objParentEntity = m_objEditorAssociatedPartition.m_objEntity;

                String strParameter = objParentEntity.Name;

                // if root is not found, we may encounter errors, but that doesn't matter because
                // we ar finally interested only in the parameter we're passing
                int intRootEntityTypeCode = m_objIProjectMgr.GetRootEntityTypecode();

                while (blnRecurse)
                {
                    if (objParentEntity.EntityTypeCode != intRootEntityTypeCode)
                    {
                        m_objIProjectMgr.GetEntityByGUID(objParentEntity.GetPropertyValue("ParentId"), ref objParentEntity);

                        if (objParentEntity != null)
                        {
                            strParameter = objParentEntity.Name + "\\" + strParameter;
                        }
                    }
                    else
                    {
                        blnRecurse = false;
                    }
                }

                objEventArgs.Parameter = strParameter;

                // The args are recorded in NavigateEventContext and IsNavigateEventRaised is set
                // only when a tool event manager exists. Otherwise the built path is discarded.
                if (objToolEventMgr != null)
                {
                    IsNavigateEventRaised = true;
                    NavigateEventContext.Push(objEventArgs);
                    //we're not doing it here, because if the objToolEventMgr object is null
                    // there will not be anywhere that this eventargs object is passed
                    // this will otherwise cause deadlock application crasing for tool developer                    
                }
            }
            catch (System.Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Exception while partition is navigated from editor by double click. Err: " + objException, enmExceptionType.Technical, "Help");
            }
        }


        /// <summary>
        /// Casts the first selected entity to Shape and asks the rules manager for entity types and
        /// counts at the left-centre corner relative to the editor entity. The result is shown as
        /// ";key,value" pairs, so two entries read ";A,1;B,2". The table is then passed to
        /// IsRelationValid with the rule looked up for "5.LeftCorner".
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (m_arlstListOfSelectedEntities.Count > 0)
            {
                Entity objEntity = ((Shape)m_arlstListOfSelectedEntities[0]).m_objEntity;
                Hashtable hshTable = m_objIRulesMgr.GetEntityTypeAndCount(m_objEditorEntity.GetPropertyValue("Id"), objEntity.GetPropertyValue("Id"), enmRectangleCorner.LeftCenter.ToString());

                String strData = "";
                String[] strKey = new String[hshTable.Count];
                String[] strValue = new String[hshTable.Count];
                // Hashtable enumerates Keys and Values in the same order, so index i of the two
                // arrays pairs a key with its own value.
                hshTable.Keys.CopyTo(strKey, 0);
                hshTable.Values.CopyTo(strValue, 0);
                for (int intIndex = 0; intIndex < hshTable.Count; intIndex++)
                {
                    strData = strData + ";" + strKey[intIndex] + "," + strValue[intIndex];
                }

                MessageBox.Show(strData);

                String strQualifiedRule = m_objIRulesMgr.GetPathRuleMaxChild("5.LeftCorner");
                m_objIRulesMgr.IsRelationValid(hshTable, strQualifiedRule);
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            EntityCollection objEntityCollection = m_objEditorEntity.EntityCollection;
            // Runs Search over the editor entity's collection, starting from the editor entity
            // itself.
            Search(objEntityCollection, m_objEditorEntity);
        }

        #endregion Events

        /// <summary>
        /// Links an entity dragged from the navigation tree to one plug-in property of the
        /// destination partition. A property qualifies when its datatype attribute parses to 11 and
        /// it has reference entity and reference property attributes. In addition, one
        /// comma-separated reference entity entry of the form code.code must have a second part
        /// equal to the source's type code and a first part in the source's ParentTypeCode list.
        /// Returns true only when exactly one property qualifies and the source has an Id.
        /// </summary>
        private Boolean HandleDragDropFromNavigation(Entity objSource, Partition objDestination)
        {
            Boolean blnResult = false;
            #region Variable Declaration

            string strMethodName = "HandleDragDropFromNavigation";

            //This is string for temporary holding value of parameters
            string strData = Constants.EMPTY_STRING;
            string strRefEntity = Constants.NULL_STRING;
            string strRefProperty = Constants.NULL_STRING;
            string[] strRes = null;
            string[] strProp = null;
            string[] strTempPropName = null;
            PropertyCollection objPropCollection = new PropertyCollection();

            #endregion Variable Declaration
            if (objSource != null && objDestination != null)
            {
                if (objDestination.m_objEntity.PluginPropertyCollection != null)
                {
                    strTempPropName = new string[objDestination.m_objEntity.PluginPropertyCollection.Count];
                    for (int intIndex = 0; intIndex < objDestination.m_objEntity.PluginPropertyCollection.Count; intIndex++)
                    {
                        strData = m_objIRulesMgr.GetAttributeValue(objDestination.m_objEntity.EntityTypeCode, objDestination.m_objEntity.PluginPropertyCollection[intIndex].Name, Constants.ATTR_DATATYPE);

                        // short.Parse throws on a non-numeric datatype string, and this method has
                        // no catch, so such an exception reaches the caller.
                        if (strData != Constants.NULL_STRING && strData != Constants.EMPTY_STRING && short.Parse(strData) == 11)
                        {
                            strRefEntity = m_objIRulesMgr.GetAttributeValue(objDestination.m_objEntity.EntityTypeCode, objDestination.m_objEntity.PluginPropertyCollection[intIndex].Name, Constants.ReferenceEntity);

                            if (strRefEntity != Constants.NULL_STRING && strRefEntity != Constants.EMPTY_STRING)
                            {
                                strRefProperty = m_objIRulesMgr.GetAttributeValue(objDestination.m_objEntity.EntityTypeCode, objDestination.m_objEntity.PluginPropertyCollection[intIndex].Name, Constants.ReferenceProperty);
                                if (strRefProperty != Constants.NULL_STRING && strRefProperty != Constants.NULL)
                                {
                                    // The two lists are read in parallel: entry i of the reference
                                    // entities goes with entry i of the reference properties.
                                    // Example: entities "3.7,4.9" and properties "Name,Code", with
                                    // a source of type 9 whose ParentTypeCode includes 4, match
                                    // the second entry and remember Code.
                                    strRes = strRefEntity.Split(',');
                                    strProp = strRefProperty.Split(',');
                                    if (strRes != null && strProp != null)
                                    {
                                        for (int intTemp = 0; intTemp < strRes.Length; intTemp++)
                                        {
                                            if (strRes[intTemp] != Constants.NULL_STRING && strRes[intTemp] != Constants.EMPTY_STRING)
                                            {
                                                string strEntityCode = strRes[intTemp].Split('.')[0];
                                                string strDataEntityCode = strRes[intTemp].Split('.')[1];
                                                if (strEntityCode != Constants.NULL_STRING && strEntityCode != Constants.EMPTY_STRING && strDataEntityCode != Constants.NULL_STRING && strDataEntityCode != Constants.EMPTY_STRING)
                                                {
                                                    if (objSource.EntityTypeCode == long.Parse(strDataEntityCode))
                                                    {
                                                        string strParentEntityTypeCode = m_objIRulesMgr.GetPropertyValue(objSource.EntityTypeCode, "ParentTypeCode");
                                                        if (strParentEntityTypeCode != null && strParentEntityTypeCode != Constants.EMPTY_STRING && strParentEntityTypeCode != Constants.NULL_STRING)
                                                        {
                                                            foreach (string strPTCode in strParentEntityTypeCode.Split(','))
                                                            {
                                                                if (strPTCode == strEntityCode)
                                                                {
                                                                    objPropCollection.Add(objDestination.m_objEntity.PluginPropertyCollection[intIndex]);
                                                                    // The remembered name is stored in the slot for the
                                                                    // property just added, so strTempPropName[0] belongs
                                                                    // to objPropCollection[0]. The break stops at the
                                                                    // first matching parent code.
                                                                    strTempPropName[objPropCollection.Count - 1] = strProp[intTemp];
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // With one match, the value used is the source's own property of the
                    // remembered name, or the rules manager's value for the source type when the
                    // source has none. The reference id and the destination value are set only if
                    // a value was found, but the result and the linked flag are set either way.
                    if (objPropCollection != null)
                    {
                        if (objPropCollection.Count == 1)
                        {
                            string strId = objSource.GetPropertyValue("Id");
                            if (strId != null)
                            {
                                string strTemp1 = null;
                                if (objSource.GetPropertyValue(strTempPropName[0]) == null)
                                {
                                    if (m_objIRulesMgr.GetPropertyValue(objSource.EntityTypeCode, strTempPropName[0]) != null)
                                    {
                                        strTemp1 = m_objIRulesMgr.GetPropertyValue(objSource.EntityTypeCode, strTempPropName[0]);
                                    }
                                }
                                else
                                {
                                    strTemp1 = objSource.GetPropertyValue(strTempPropName[0]);
                                }

                                if (strTemp1 != null)
                                {
                                    objPropCollection[0].SetAttributeValue(Constants.ATTR_REFERENCEID, strId);
                                    objDestination.m_objEntity.SetPropertyValue(objPropCollection[0].Name, strTemp1);
                                }
                                blnResult = true;
                                objDestination.m_blnIsRefEntityLinked = true;
                            }
                            else
                            {
                                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "ID or Property value of Source not present", enmExceptionType.Business, "check the ID and Property is there for the source entity from tree view");
                            }
                        }
                        else if (objPropCollection.Count <= 0)
                        {
                            m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Invalid Block", enmExceptionType.Business, "Block does not have the Property");
                        }
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Invalid Block", enmExceptionType.Business, "Block does not have the Property");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Plugin property collection is empty", enmExceptionType.Business, "check Plugin property collection exist");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, strMethodName, "Source or destination is empty", enmExceptionType.Business, "Check the Sorce or destination block");
            }
            return blnResult;
        }

        /// <summary>
        /// Finds a partition through the virtual grid. The point is divided by the cell width and
        /// height to choose a cell, so (250, 130) with 100 by 100 cells gives cell (2, 1). The
        /// cell's list is scanned by type name, and the last partition in it is returned, or null
        /// if the cell holds none.
        /// </summary>
        private Partition GetPartitionOnGivenPoint(Point objPoint)
        {
            Partition objPartition = null;
            objPoint.X = objPoint.X / m_intVirtualMatrixWidth;
            objPoint.Y = objPoint.Y / m_intVirtualMatrixHeight;

            int intCount = m_arlstVirtualMatrices[objPoint.X, objPoint.Y].Count;
            for (int intIndex = 0; intIndex < intCount; intIndex++)
            {
                if (m_arlstVirtualMatrices[objPoint.X, objPoint.Y][intIndex].GetType().ToString() == PARTITION_TYPE_NAME)
                {
                    objPartition = (Partition)m_arlstVirtualMatrices[objPoint.X, objPoint.Y][intIndex];
                }
            }
            return objPartition;
        }
    }
}

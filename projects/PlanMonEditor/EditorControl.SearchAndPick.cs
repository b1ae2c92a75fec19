/*
 * Helper routines for searching and picking in the editor: a vertical centring offset for the
 * first selected entity, text matching against the current search settings, choosing which
 * partition lies under the mouse-down point, reading the cursor position in scaled drawing
 * coordinates, and finding a partition's centre. They read shared control state (the selection
 * list, search flags, mouse-down coordinates, Fzoomlevel, virtual matrix cells and the z-order
 * layer list), so that state must be set before these methods run.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ToolFramework;


namespace ToolFramework
{
    /// <summary>
    /// Panel Control on which you will have to place graphic objects to build
    /// P&P Administration plan for PlanMoniteur System.
    /// </summary>
    public partial class EditorControl : UserControl
    {
        #region Private Methids

        /// <summary>
        /// Calculate the YcenterPosition.
        /// </summary>
        /// <param name="intY">Screen pixels.</param>
        /// <param name="intYinches">Screen Inches.</param>
        /// <param name="visibleScaleYinches">Visible Scale Inches.</param>
        /// <param name="Scalepx">Scale Pictures.</param>
        /// <returns>Y Center Position.</returns>
        private int CalculateYCenterPosition(float intY, float intYinches, float visibleScaleYinches, float Scalepx)
        {
            // Stays 0 when nothing is selected or when the first selected entity is neither a
            // Shape nor a Partition.
            int intCenterPosition = 0;

            // Calculate the C point
            float intCinches = (intYinches + (intYinches + visibleScaleYinches)) / 2;

            // Calculate the X1 point
            float intX1 = (intCinches - intYinches) * Scalepx;

            if (m_arlstListOfSelectedEntities != null && m_arlstListOfSelectedEntities.Count > 0)
            {
                // If the selected entity is of type shape, take the height of the shape object 
                if (m_arlstListOfSelectedEntities[0].GetType().Equals(typeof(Shape)))
                {
                    // The shape's stored height is halved as is; e.g. intY 500, intX1 300 and
                    // height 40 give 500 - 300 + 20 = 220.
                    intCenterPosition = (int)(intY - intX1 + ((Shape)m_arlstListOfSelectedEntities[0]).m_objRectangleF.Height / 2);
                }
                // If the selected entity is of type partition, take the height of the partition object 
                else if (m_arlstListOfSelectedEntities[0].GetType().Equals(typeof(Partition)))
                {
                    // Unlike the shape branch, the partition height is multiplied by Fzoomlevel
                    // before halving; e.g. height 40 at zoom 1.5 adds 30.
                    intCenterPosition = (int)(intY - intX1 + ((Partition)m_arlstListOfSelectedEntities[0]).m_objRectangleF.Height * Fzoomlevel / 2);
                }
            }

            return intCenterPosition;
        }

        /// <summary>
        /// Compare the String and value entered by the user.
        /// </summary>
        /// <param name="strValue">val1.</param>
        /// <returns>Whether Match found or not</returns>
        private bool Compare(string strValue)
        {
            const string PROC_NAME = "Compare";
            bool blnIsMatch = false;

            try
            {
                // Without whole-word mode, m_strSearchValue is treated as a regular expression
                // that may match anywhere in strValue; with it, the whole string must equal the
                // search value under current-culture rules.
                if (!m_blnWholeWordSearch)
                {
                    Match objMatch = null;

                    if (m_blnCaseSenseSearch == false)
                    {
                        // Characters with regex meaning in the search value act as pattern syntax,
                        // and an invalid pattern throws an ArgumentException that is caught below.
                        objMatch = Regex.Match(strValue, m_strSearchValue, RegexOptions.IgnoreCase);
                        blnIsMatch = objMatch.Success;
                    }
                    else
                    {
                        objMatch = Regex.Match(strValue, m_strSearchValue, RegexOptions.None);
                        blnIsMatch = objMatch.Success;
                    }
                }
                else
                {
                    if (m_blnCaseSenseSearch == false)
                    {
                        blnIsMatch = strValue.Equals(m_strSearchValue, StringComparison.CurrentCultureIgnoreCase);
                    }
                    else
                    {
                        blnIsMatch = strValue.Equals(m_strSearchValue, StringComparison.CurrentCulture);
                    }
                }
            }
            catch (Exception err)
            {
                // Any exception, such as a bad pattern or a null strValue, is reported as
                // information, and the method then returns false.
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, PROC_NAME, "Err: " + err, enmExceptionType.Information, "Help");
            }

            return blnIsMatch;
        }

        /// <summary>
        /// Return Partition Object whose rectangle issue passed as argument.
        /// </summary>
        /// <param name="x">X-Position.</param>
        /// <param name="y">Y-Position.</param>
        /// <returns>returns partition object.</returns>
        private Partition ReturnPartitionObjectForSelection(int x, int y)
        {
            Partition objPartition = null;
            // The mouse-down point is scaled by zoom before it is tested against rotateOffset; a
            // press inside rotateOffset returns null, so no partition is picked.
            PointF objMousePoint = new PointF(m_intMouseDownX * Fzoomlevel, m_intMouseDownY * Fzoomlevel);

            if (rotateOffset.Contains(objMousePoint.X, objMousePoint.Y) == true)
                return objPartition;

            // The cell's entity list is scanned from last to first, and entities other than
            // Partition are ignored.
            int count = m_arlstVirtualMatrices[x, y].Count;

            float fltPartionArea = 0;

            // Candidates are keyed by bounding-box area, so a later partition whose area equals an
            // earlier one's is skipped, and the one met first in the reverse scan is kept.
            IDictionary<float, Partition> dictPartionArea = new Dictionary<float, Partition>();
            for (int intIndex = count - 1; intIndex >= 0; intIndex--)
            {
                if (m_arlstVirtualMatrices[x, y][intIndex].GetType() == typeof(Partition))
                {
                    objPartition = (Partition)m_arlstVirtualMatrices[x, y][intIndex];
                    // Non-polygon partitions qualify just by being in the cell, while polygons
                    // must contain the unscaled mouse-down point or have it on their outline.
                    if (objPartition.m_enmShapeCategory != enmShapeCategory.Polygon)
                    {
                        fltPartionArea = objPartition.m_objRectangleF.Width * objPartition.m_objRectangleF.Height;
                        if (!dictPartionArea.ContainsKey(fltPartionArea))
                        {
                            dictPartionArea.Add(fltPartionArea, objPartition);
                        }
                    }
                    else
                    {
                        if (objPartition.m_enmShapeCategory == enmShapeCategory.Polygon &&(objPartition.m_objGraphicsPath.IsVisible(m_intMouseDownX, m_intMouseDownY) || objPartition.m_objGraphicsPath.IsOutlineVisible(new Point(m_intMouseDownX, m_intMouseDownY), Pens.Black)))
                        {
                            fltPartionArea = objPartition.m_objRectangleF.Width * objPartition.m_objRectangleF.Height;
                            if (!dictPartionArea.ContainsKey(fltPartionArea))
                            {
                                dictPartionArea.Add(fltPartionArea, objPartition);
                            }
                        }
                        else
                        {
                            // Clearing the variable makes the method return null when no candidate
                            // is collected.
                            objPartition = null;
                        }
                    }
                }
            }

            if (dictPartionArea.Count > 0)
            {
                // The candidates are sorted by ascending area, and the loop then visits each once,
                // keeping the highest position any of them holds in m_arlstZIndexLayers; e.g. A
                // (area 100, layer 2) and B (area 400, layer 5) yield B.
                List<KeyValuePair<float, Partition>> dictListPartionArea = new List<KeyValuePair<float, Partition>>(dictPartionArea);
                dictListPartionArea.Sort
                (
                    delegate(KeyValuePair<float, Partition> firstPair, KeyValuePair<float, Partition> nextPair)
                    {
                        return firstPair.Key.CompareTo(nextPair.Key);
                    }
                );
                int intIndex = 0;
                int intMaxZIndex = -1;
                foreach(var intKey in dictPartionArea)
                {
                    if (intIndex >= dictListPartionArea.Count)
                    {
                        break;
                    }
                    if (m_arlstZIndexLayers.Contains(dictListPartionArea[intIndex].Value))
                    {
                        if (m_arlstZIndexLayers.IndexOf(dictListPartionArea[intIndex].Value) > intMaxZIndex)
                        {
                            intMaxZIndex = m_arlstZIndexLayers.IndexOf(dictListPartionArea[intIndex].Value);
                        }
                    }
                    intIndex++;
                }
                // At least one candidate must be in m_arlstZIndexLayers; otherwise intMaxZIndex
                // stays -1 and the indexer throws ArgumentOutOfRangeException.
                objPartition = (Partition)m_arlstZIndexLayers[intMaxZIndex];
            }

            return objPartition;
        }

        /// <summary>
        /// Get Current Pointer Coordinates.
        /// </summary>
        /// <returns>Current Mouse Pointer Coordinates.</returns>
        private Point GetCurrentMouseCoordinates()
        {
            Point objCurrentMousePointer = new Point(0, 0);
            System.Drawing.Point objMouseCordinates;
            // Converts the screen cursor position to this control's client coordinates.
            objMouseCordinates = this.PointToClient(Cursor.Position);

            // Y is taken from a second PointToClient call, so it reflects the cursor at that
            // moment.
            Point objMousePoint = new Point(objMouseCordinates.X, this.PointToClient(Cursor.Position).Y);

            //Calculate the current mouse pointer position for X,Y

            Point objMousePosition = TransformPointForScale(new Point(objMousePoint.X + this.AutoScrollPosition.X,
                                                            objMousePoint.Y + this.AutoScrollPosition.Y));

            // The scroll offset is added before TransformPointForScale and its zoom-divided value
            // subtracted afterward; AutoScrollPosition is zero or negative, so e.g. X = -200 at
            // zoom 2 adds 100 here.
            objCurrentMousePointer.X = objMousePosition.X - (int)(this.AutoScrollPosition.X / Fzoomlevel);
            objCurrentMousePointer.Y = objMousePosition.Y - (int)(this.AutoScrollPosition.Y / Fzoomlevel);
            return objCurrentMousePointer;
        }

        /// <summary>
        /// Calculate Origin point of Partition.
        /// </summary>
        /// <param name="objPartition">Partition.</param>
        /// <returns>return Partition Rectangle.</returns>
        private PointF CalculateOriginPointOfPartitionRect(Partition objPartition)
        {
            // Width and height are cast to int before halving, so fractions are truncated; e.g. a
            // width of 25.8 gives 25 / 2 = 12, and the returned X is the rectangle's X plus 12.
            int intWdth = (int)objPartition.m_objRectangleF.Width / 2;
            int intHght = (int)objPartition.m_objRectangleF.Height / 2;

            return new PointF(objPartition.m_objRectangleF.X + intWdth,
                              objPartition.m_objRectangleF.Y + intHght);
        }
        #endregion Private Methods
    }

    
}

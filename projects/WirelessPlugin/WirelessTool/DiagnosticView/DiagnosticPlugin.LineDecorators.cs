using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Honeywell.Aegis.Docking;
using Honeywell.WirelessTool.DiagnosticView.Common;
using Honeywell.WirelessTool.DiagnosticView.Business;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Drawing;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using PlanningEditor.DrawLib.Globals;
//using PlanningEditor.DrawLib.Config;
using PlanningEditor.DrawLib;
using System.Windows.Media;
using System.Windows.Forms.Integration;
using System.Globalization;
//using PlanningEditor.DrawLib.Config.Connection;
using System.Windows.Controls;
using Honeywell.WirelessTool.WirelessPlugin;

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Descrition:
    /// This is the main class which implements the IWirelessViewPlugin Interface.
    /// </summary>
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region Diagnostic related business methods

        /// <summary>
        /// Draws a connection line and show the RSSI between given parent and child entity.
        /// Draws as a dash line.
        /// </summary>
        /// <param name="nRSSI">The received signal strength indicator for a given connection line</param>
        /// <param name="connection">The connection line entity</param>
        /// <param name="parent">The parent device enitity</param>
        /// <param name="bShowRSSI">true if RSSI should be shown</param>
        /// <param name="bShowTriangleDecorator">True if the triangle decorator decorating the connection line should be shown</param>
        /// <param name="repeaterNeeded">True if a repeater is required</param>
        /// <param name="bAddToList">True if the details need to be added to the existing list and false if the list items are need to be replaced</param>
        /// <param name="enumConnectionLineType">Connection line type</param>
        /// <param name="thickness">Connection line thickness</param>
        private void DecorateConnectionLine(int nRSSI, Entity connection, Entity parent, Entity child, bool bShowRSSI, 
            bool bShowTriangleDecorator, bool repeaterNeeded, bool bAddToList, ConnectionLineType enumConnectionLineType, int thickness)
        {
            //Below is for redoing all decorators
            if (m_objDockingMgr.OuterControl.InvokeRequired == true)
            {
                // Marshals the call onto the UI thread of the docking manager's outer control. The
                // decorator and drawing objects below are created there and attached to the
                // canvas, so the whole method must run on that thread. The same arguments are
                // forwarded unchanged and the background call returns at once.
                DecorateConnectionLine_CallBack cc = new DecorateConnectionLine_CallBack(this.DecorateConnectionLine);
                m_objDockingMgr.OuterControl.Invoke(cc, new object[] { nRSSI, connection, parent, child, bShowRSSI, bShowTriangleDecorator, repeaterNeeded, bAddToList, enumConnectionLineType, thickness });
                return;
            }
            try
            {
                // Default connection arguments are used when the connection has no stored "Size"
                // property. An existing value is parsed so that settings other than style and
                // thickness are kept when it is written back.
                ConnectionArgs connArg = new ConnectionArgs();
                string properties = connection.GetPropertyValue("Size");
                if (!string.IsNullOrWhiteSpace(properties))
                {
                    connArg = ConnectionHelper.GetConnectionArgs(properties);
                }

                // Only SOLID gives a solid line. Every other ConnectionLineType, including
                // DOTTED_DASHED, is drawn with the dash style.
                connArg.LineStyle = (enumConnectionLineType == ConnectionLineType.SOLID) ? System.Windows.Media.DashStyles.Solid : System.Windows.Media.DashStyles.Dash;
                connArg.LineThickness = thickness;

                // The updated style and thickness are written back into the "Size" property, so
                // the next call starts from these values.
                connection.SetPropertyValue("Size", ConnectionHelper.GetConnectionPropertyString(connArg));

                // The decorator box is a fixed 14 by 14 area. AllowScale lets it grow and shrink
                // with canvas zoom.
                PlanningEditor.DrawLib.Globals.DrawDecorator objDrawDecorator = new DrawDecorator(new System.Windows.Rect(new System.Windows.Size(14, 14)));
                objDrawDecorator.AllowScale = true;
                DrawingBrush objD = new DrawingBrush();
                // The RSSI is shown with a minus sign in front, so 72 is labelled "-72". On the
                // first draw (bAddToList true) the triangle follows repeaterNeeded alone. On a
                // redraw it also needs the user's triangle visibility flag.
                objD.Drawing = DrawDecoratorsForConnectionLines("-" + nRSSI.ToString(), bShowRSSI, (bAddToList == true ? repeaterNeeded : (repeaterNeeded && bShowTriangleDecorator)), connection);
                objD.AlignmentX = System.Windows.Media.AlignmentX.Center;
                objD.AlignmentY = System.Windows.Media.AlignmentY.Center;
                objDrawDecorator.DrawingBrush = objD;

                //Below is for drawing decorator for a 1st time for connection lines
                if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
                {
                    // Decorator visibility is switched on only when the detailed topology object
                    // exists. Without it, the decorator is attached below but its visibility is
                    // not changed here.
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetDecoratorVisibility(connection, true);
                }

                // The RSSI text sits at the second vertex of the line. The repeater triangle is
                // placed at the middle decorator position by DrawDecoratorsForConnectionLines.
                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.DecorateConnection(connection, LineDecoratorPosition.SecondVertex, objDrawDecorator);

                // The caption is hidden so that it does not overlap the RSSI decorator.
                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetCaptionVisibility(connection, false);

                // A first draw appends a new record. A redraw updates the record already held for
                // the same connection, so the list keeps one entry per connection as long as
                // callers pass false on redraws.
                if (bAddToList == true)
                {
                    TextDecoratorSets objTextDecoratorSets = new TextDecoratorSets();
                    objTextDecoratorSets.child = child;
                    objTextDecoratorSets.parent = parent;
                    objTextDecoratorSets.objDrawDecorator = objDrawDecorator;
                    objTextDecoratorSets.connection = connection;
                    objTextDecoratorSets.nRSSI = nRSSI;
                    // The stored repeater flag comes from the bWeakLinkTrouble field, not from the
                    // repeaterNeeded parameter. The field is cleared after use, so it applies only
                    // to this single draw.
                    objTextDecoratorSets.repeaterNeeded = bWeakLinkTrouble;
                    objTextDecoratorSets.thickness = thickness;
                    lstTextDecoratorSets.Add(objTextDecoratorSets);
                }
                else
                {
                    // Matching is by connection reference. If no record exists for this
                    // connection, nothing is stored, although the line has still been redrawn.
                    TextDecoratorSets objTextDecoratorSets = lstTextDecoratorSets.Find(dec => dec.connection == connection);
                    if (objTextDecoratorSets != null)
                    {
                        objTextDecoratorSets.child = child;
                        objTextDecoratorSets.parent = parent;
                        objTextDecoratorSets.objDrawDecorator = objDrawDecorator;
                        objTextDecoratorSets.connection = connection;
                        objTextDecoratorSets.nRSSI = nRSSI;
                        objTextDecoratorSets.repeaterNeeded = bWeakLinkTrouble;
                        objTextDecoratorSets.thickness = thickness;
                    }
                }
                // Reset so that a weak-link state set for one connection does not carry over to
                // the next draw.
                bWeakLinkTrouble = false;
            }
            catch
            {
            }
        }
        

        /// <summary>
        /// Updates connection RSSI
        /// </summary>
        public void UpdateConnectionRssi(ConnectionEntityRelationship rel)
        {
            // A null relationship is ignored.
            if (rel == null)
                return;

            Entity entity = rel.Connection;

            var func = new System.Action(() =>
                {
                    // The line is only redrawn when the RSSI has actually changed. This avoids
                    // repeated decorator rebuilds for identical readings.
                    TextDecoratorSets objTextDecoratorSets = lstTextDecoratorSets.Find(dec => dec.connection == rel.Connection);
                    if (objTextDecoratorSets != null && objTextDecoratorSets.nRSSI != rel.RSSI)
                    {
                        // Update RSSI value
                        objTextDecoratorSets.nRSSI = rel.RSSI;

                        // Update the thickness
                        objTextDecoratorSets.thickness = rel.ThickerLine ? 2 : 1;

                        // Determine is repeater is required
                        rel.RepeaterNeeded = IsRepeaterRequired(objTextDecoratorSets.child, objTextDecoratorSets.connection);
                        // The relationship and the stored record both receive the recomputed
                        // repeater flag, so later show and hide passes use the same value.
                        objTextDecoratorSets.repeaterNeeded = rel.RepeaterNeeded;

                        // Draw with updated rssi and repeater value

                        DecorateConnectionLine(
                            objTextDecoratorSets.nRSSI,
                            objTextDecoratorSets.connection,
                            objTextDecoratorSets.parent,
                            objTextDecoratorSets.child,
                            WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.RSSIVisibilityStatus,
                            WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.RepeaterVisibilityStatus,
                            objTextDecoratorSets.repeaterNeeded,
                            false,

                            ConnectionLineType.SOLID,
                            objTextDecoratorSets.thickness);
                    }
                }
            );

            // A call from another thread runs func on the UI thread of the outer control, where
            // the decorator list is read and changed. Otherwise func runs directly.
            if (m_objDockingMgr.OuterControl.InvokeRequired == true)
            {
                m_objDockingMgr.OuterControl.Invoke(func);
            }
            else
            {
                func();
            }
        }

        /// <summary>
        /// Draws decorators such as image for in and out, RSSI
        /// </summary>
        /// <param name="strRSSI">RSSI decorator</param>
        /// <param name="bShowRSSI">True if user has chosen to show RSSI</param>
        /// <param name="bShowTriangle">True if user has chosen to show repeater triangle</param>
        /// <param name="entConnection">the connection line</param>
        public System.Windows.Media.Drawing DrawDecoratorsForConnectionLines(string strRSSI, bool bShowRSSI, bool bShowTriangle,
            Entity entConnection)
        {

            // The returned group holds only the RSSI text. The repeater triangle is attached to
            // the canvas as a separate image decorator while the group is being filled.
            DrawingGroup objGroup = new DrawingGroup();
            double offsetXRSSI = 0;
            // The text is drawn at (1, -1) in the decorator's own space, a small offset from the
            // origin.
            double offsetYRSSI = 0;
            //TEXTPROPERTIES
            System.Windows.Media.FormattedText ftRSSI = new System.Windows.Media.FormattedText(strRSSI,
                new CultureInfo("en-US"),
                System.Windows.FlowDirection.LeftToRight,
                new System.Windows.Media.Typeface("Calibri"), 2,
                System.Windows.Media.Brushes.Black);

            // The group's content is committed when the context is disposed at the end of this
            // block, so the group must not be returned or read before then.
            using (DrawingContext dc = objGroup.Open())
            {
                if (bShowRSSI == true)
                {
                    // The text size is 2 units because the 14 by 14 decorator is scaled. Font size
                    // 2 is relative to that box, not to screen pixels.
                    dc.DrawText(ftRSSI, new System.Windows.Point(offsetXRSSI + 1, offsetYRSSI - 1));
                }

                //Below is for the downward triangle
                //Below loads the image from the images folder

                System.Windows.Media.ImageDrawing objDrawImage = new System.Windows.Media.ImageDrawing()
                {
                    ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri((System.Windows.Forms.Application.StartupPath + "\\Images\\NAImages\\Diagnostics_RepeaterPlacement.png"), UriKind.RelativeOrAbsolute))
                };


                // An image decorator is attached on every call, even when the triangle is hidden.
                // It is then shown or hidden through IsVisible.
                PlanningEditor.DrawLib.Globals.ImageDecorator objImgDrawDecorator = new PlanningEditor.DrawLib.Globals.ImageDecorator();
                objImgDrawDecorator.AllowScale = true;

                // Each decorator receives its own clone of the image drawing.
                objImgDrawDecorator.Image = objDrawImage.Clone();
                objImgDrawDecorator.IsVisible = bShowTriangle;

                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.DecorateConnection(
                    entConnection,
                    LineDecoratorPosition.MiddleDecorator,
                    objImgDrawDecorator);
            }

            return objGroup;
        }

        /// <summary>
        /// Show and hide repeater triangle
        /// </summary>
        /// <param name="bShowRSSI">True if RSSI is to be shown</param>
        /// <param name="bShowTriangleDecorator">True if repeater triangle is to be shown</param>
        public void RSSIAndRepeaterTriangle_ShowHide(bool bShowRSSI, bool bShowTriangleDecorator)
        {
            // Any failure stops the loop silently, so connections after the failing one keep their
            // old decorators.
            try
            {
                for (int i = 0; i < lstTextDecoratorSets.Count; i++)
                {
                    if (lstTextDecoratorSets[i].connection != null)
                    {
                        // The repeater need is recomputed for each connection on every toggle.
                        // bAddToList is false, so the existing record is updated instead of a
                        // duplicate being added.
                        DecorateConnectionLine(lstTextDecoratorSets[i].nRSSI, lstTextDecoratorSets[i].connection,
                            lstTextDecoratorSets[i].parent, lstTextDecoratorSets[i].child, bShowRSSI,
                            bShowTriangleDecorator, IsRepeaterRequired(lstTextDecoratorSets[i].child, lstTextDecoratorSets[i].connection), false, ConnectionLineType.SOLID, lstTextDecoratorSets[i].thickness);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draw a repeater between parent and child and shows a dotted line between.
        /// Only one repeater will be there at one time. This will be refreshed every time.
        /// </summary>
        /// <param name="ent1"></param>
        /// <param name="ent2"></param>
        private void DrawRepeater(Entity ent1, Entity ent2)
        {
            // Places a single shared repeater placeholder at the midpoint between the two devices.
            // The entity is created once and only moved afterwards. Parse failures are swallowed
            // and leave the placeholder where it was.
            try
            {
                //Draw the repeater device in between
                //Set the repeater image
                if (objParentChildEntitiesFirstDottedLineDrawn == null)
                {
                    // Only the first pair is recorded. Later calls move the repeater but leave
                    // this record unchanged.
                    objParentChildEntitiesFirstDottedLineDrawn = new ParentChildEntities();
                    objParentChildEntitiesFirstDottedLineDrawn.entChild = ent1;
                    objParentChildEntitiesFirstDottedLineDrawn.entParent = ent2;
                }

                //Draw dotted line second existing net topology lines have been deleted already
                string strCoordinatesOfChilds = ent1.GetPropertyValue("Coordinates");
                string strCoordinatesOfParent = ent2.GetPropertyValue("Coordinates");
                // Coordinates must be stored as "x,y". Empty values, or any value that does not
                // split into exactly two parts, are skipped without moving the repeater.
                if (strCoordinatesOfChilds.Equals(string.Empty) == false && strCoordinatesOfParent.Equals(string.Empty) == false)
                {
                    string[] strCoordinatesOfChild = strCoordinatesOfChilds.Split(new char[] { ',' });
                    if (strCoordinatesOfChild.Length == 2)
                    {
                        string[] strCoordinatesOfParentSplitted = strCoordinatesOfParent.Split(new char[] { ',' });
                        if (strCoordinatesOfParentSplitted.Length == 2)
                        {
                            //Get the X and Y coordinates of both the devices
                            int[] nActualCoordinates = new int[4];

                            nActualCoordinates[0] = int.Parse(strCoordinatesOfChild[0]);
                            nActualCoordinates[1] = int.Parse(strCoordinatesOfChild[1]);
                            nActualCoordinates[2] = int.Parse(strCoordinatesOfParentSplitted[0]);
                            nActualCoordinates[3] = int.Parse(strCoordinatesOfParentSplitted[1]);

                            // Integer midpoint. For example, (100,40) and (301,80) give (200,60),
                            // because the division truncates.
                            int nX = (nActualCoordinates[0] + nActualCoordinates[2]) / 2;
                            int nY = (nActualCoordinates[1] + nActualCoordinates[3]) / 2;

                            if (entRepeater == null)
                            {
                                // Created lazily, so only one repeater entity ever exists. The
                                // code 10 is passed to CreateEntity as given.
                                entRepeater = m_objIProjectMgr.CreateEntity(prjID, parentID, 10, true);
                                entRepeater.SetPropertyValue("Name", ControlStrings.REPEATER);

                                entRepeater.SetPropertyValue("ToolTip", "Place Repeater here");
                                entRepeater.SetPropertyValue("EntityImage", GetImagePath((byte)NodeType.REPEATER));

                                entRepeater.SetPropertyValue("IsOnVisibleRegion", "true");
                                entRepeater.SetPropertyValue("BodyTextColor", "Blue");

                                entRepeater.SetPropertyValue("DeviceType", CommonMethods.GetNodeTypeString(NodeType.REPEATER));
                                m_objIProjectMgr.AddToParent(entRepeater, entCurrentNetworkTopology);
                            }

                            // Only the position is updated on later calls. All other properties
                            // stay as they were set at creation.
                            entRepeater.SetPropertyValue("Coordinates", nX.ToString() + "," + nY.ToString());
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Function to clear the repeater by moving it out of the visible area
        /// </summary>
        private void ClearRepeater()
        {
            if (entRepeater != null)
            {
                // The repeater is not deleted. It is parked at a fixed far-off coordinate so that
                // DrawRepeater can reuse it.
                entRepeater.SetPropertyValue("Coordinates", "5000,3000");
            }
        }

        /// <summary>
        /// Removes the dotted lines from diagnostics and corrects the alignment in unit analysis table
        /// </summary>
        /// <param name="entChild">Child entity whose connection has to be deleted</param>
        /// <param name="entParent">Parent entity whose connection has to be deleted</param>
        private void RemoveConnectionLine(Entity entChild, Entity entParent, byte nRSSI, bool bRemoveChild)
        {
            // The relationship is found by child and parent references. The nRSSI argument is not
            // used in this method.
            ConnectionEntityRelationship objConnectionEntityRelationship = lstConnectionEntityRelationship.Find(entity => entity.Child == entChild && entity.Parent == entParent);
            if (objConnectionEntityRelationship != null && objConnectionEntityRelationship.Connection != null)
            {
                //Erase the dotted line
                List<Entity> lstDottedLinesToBeRemoved = new List<Entity>();
                bool bChildFound = false;
                // Matches are collected first and removed afterwards, because removing entities
                // while enumerating EntityCollection would invalidate the enumerator.
                foreach (Entity entity in entCurrentNetworkTopology.EntityCollection)
                {
                    if (entity == objConnectionEntityRelationship.Connection)
                    {
                        lstDottedLinesToBeRemoved.Add(entity);
                    }
                    if (entity == objConnectionEntityRelationship.Child && bRemoveChild == true)
                    {
                        bChildFound = true;
                    }
                }
                foreach (Entity ent in lstDottedLinesToBeRemoved)
                {
                    try
                    {
                        // Each removal has its own try block, so one failure is logged and the
                        // remaining lines are still removed.
                        WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(ent);
                    }
                    catch (Exception ex)
                    {
                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs", "RemoveConnectionLine",
                            ex, enmExceptionType.ERROR, "Something went wrong while Remove Connection" + ex.StackTrace);
                    }
                }

                //Adjust alignment in unit analysis table

                if (bChildFound == false && bRemoveChild == false)
                {
                    foreach (DataRow row in dtNetworkTopology.Rows)
                    {
                        // The row is matched by slot number in column 0. The parent serial number
                        // is then compared in columns 4, 8 and, for DISCOVERY networks, 12. The
                        // RSSI column right after it is set to 127.
                        if (row[0].ToString() == objConnectionEntityRelationship.Child.GetPropertyValue("SlotNumber"))
                        {
                            if (row[4].ToString() == entParent.GetPropertyValue("SerialNumber"))
                            {
                                row[5] = 127;
                                break;
                            }
                            else if (row[8].ToString() == entParent.GetPropertyValue("SerialNumber"))
                            {
                                row[9] = 127;
                                break;
                            }
                            else
                            {
                                if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.DISCOVERY)
                                {
                                    if (row[12].ToString() == entParent.GetPropertyValue("SerialNumber"))
                                    {
                                        row[13] = 127;
                                        break;
                                    }
                                }
                            }
                            // Only the first row with a matching slot number is examined, whether
                            // or not any parent column matched.
                            break;
                        }
                    }
                }
                // The relationship is dropped even if removing the canvas entity failed above.
                lstConnectionEntityRelationship.Remove(objConnectionEntityRelationship);
            }
        }

        /// <summary>
        /// Copies the slc addresses if mapped in from the CreateMesh Network
        /// </summary>
        public void BackupSLCAddresses()
        {
            // CorrectSLCFields has an empty body, so this call currently has no effect.
            CorrectSLCFields();
            if (dtNetworkTopology != null)
            {
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    // Column 1 is the key and column 2 the SLC address. A new key is always added,
                    // even with an empty address. An existing key is overwritten only by a
                    // non-empty address, so a mapping is never blanked.
                    if (dtNetworkTopology.Rows[i][2] != null)
                    {
                        if (!DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping.ContainsKey(dtNetworkTopology.Rows[i][1].ToString()))
                        {
                            DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping.Add(dtNetworkTopology.Rows[i][1].ToString(), dtNetworkTopology.Rows[i][2].ToString());
                        }
                        else if (!dtNetworkTopology.Rows[i][2].ToString().Equals(string.Empty))
                        {
                            DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping[dtNetworkTopology.Rows[i][1].ToString()] = dtNetworkTopology.Rows[i][2].ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Display the slc addresses if mapped to the slot-numbers
        /// </summary>
        private void AdjustSLCAddresses()
        {
            // Only empty address cells are filled from the mapping. Addresses already present in
            // the table are never overwritten.
            if (DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping != null && DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping.Count > 0)
            {
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    if (dtNetworkTopology.Rows[i][2] == null || dtNetworkTopology.Rows[i][2].ToString().Equals(string.Empty))
                    {
                        string strSLCAddress = string.Empty;
                        try
                        {
                            if (DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping.ContainsKey(dtNetworkTopology.Rows[i][1].ToString()))
                                strSLCAddress = DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping[dtNetworkTopology.Rows[i][1].ToString()];
                        }
                        catch
                        {
                        }
                        // Blank or whitespace-only mapped values are not written back.
                        if (strSLCAddress != null && !strSLCAddress.Trim().Equals(string.Empty))
                            dtNetworkTopology.Rows[i][2] = strSLCAddress;
                    }
                }
            }
        }

        private void CorrectSLCFields()
        {
        }

        /// <summary>
        /// Gets the document manager reference from the main frame if it is not held yet
        /// </summary>
        /// <param name="enumEnableOrDisablePlanningEditor"></param>
        private void EnableDisablePlanningEditor(EnableOrDisablePlanningEditor enumEnableOrDisablePlanningEditor)
        {
            try
            {
                // Despite the enable/disable parameter, this only caches the document manager the
                // first time a main frame is available. The parameter is not read.
                if (m_objIMainFrame != null)
                {
                    if (objIDocumMgr == null)
                    {
                        objIDocumMgr = m_objIMainFrame.GetIDocumentMgr();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Changes the image to the respective device image
        /// </summary>
        /// <param name="args">The event arguments holding the device entity</param>
        /// <param name="enumImageType">The image type of the current device</param>
        private void ChangeImage(EntityEventArgs args,ImageType enumImageType)
        {
            try
            {
                // The image type is set only for the duration of GetImagePath, which presumably
                // reads it. It is reset to NORMAL afterwards, and the finally block resets it
                // again if the lookup throws.
                enumImageTypeOfCurrentDevice = enumImageType;
                // Only the first entity of the event is changed, and an empty list throws into the
                // empty catch.
                args.EntitiesOnEvent[0].SetPropertyValue("EntityImage", GetImagePath(GetNodeTypeValueFromString(args.EntitiesOnEvent[0].GetPropertyValue("DeviceType"))));
                enumImageTypeOfCurrentDevice = ImageType.NORMAL;
            }
            catch
            {
            }
            finally
            {
                enumImageTypeOfCurrentDevice = ImageType.NORMAL;
            }
        }

        /// <summary>
        /// Adds a Rectangular strip at the bottom of the passed image
        /// </summary>
        /// <param name="strFilePath">the actual file path of the image to which the strip is needed</param>
        /// <returns>the actual file path of the generated image without downloaded time </returns>
        private string AddRectangularStrip(string strFilePath)
        {
            // The source bitmap is copied pixel by pixel into a taller image, and the extra
            // nStrapHeight rows at the bottom are painted white. Width stays the same. For
            // example, a 200x150 image with a 20-pixel strap becomes 200x170.
            using (Bitmap objBitMap = new Bitmap(strFilePath))
            {
                int nActualImageWidth = objBitMap.Width;
                int nActualImageHeight = nStrapHeight + objBitMap.Height;
                using (Bitmap objNewBitmap = new Bitmap(nActualImageWidth, nActualImageHeight))
                {
                    for (int i = 0; i < objBitMap.Width; i++)
                    {
                        for (int k = 0; k < objBitMap.Height; k++)
                        {
                            objNewBitmap.SetPixel(i, k, objBitMap.GetPixel(i, k));
                        }
                    }
                    for (int i = 0; i < nActualImageWidth; i++)
                    {
                        for (int k = objBitMap.Height; k < nActualImageHeight; k++)
                        {
                            objNewBitmap.SetPixel(i, k, System.Drawing.Color.White);
                        }
                    }
                    // The shared counter is incremented before each save, so every call gets a new
                    // file name within one run. An existing file with the same name is
                    // overwritten.
                    nImageFileIndex++;
                    string strNewFileName = "GeneratedImage" + nImageFileIndex.ToString() + ".jpg";
                    objNewBitmap.Save(DiagnosticsViewImagesLocation.strLocationOfFiles + strNewFileName);
                    return DiagnosticsViewImagesLocation.strLocationOfFiles + strNewFileName;
                }
            }
        }

        /// <summary>
        /// Writes text on the passed image in the bottom strip and then saves the image as Generated Image in the specific folder wit a unique
        /// name to avoid conflicts
        /// </summary>
        /// <param name="strFilePath">the actual file path of the image to which the strip is needed</param>
        /// <param name="strText">the text to be added on the rectangular strip image</param>
        /// <returns>the actual file path of the generated image with downloaded time </returns>
        private string WriteTextOnImage(string strFilePath, string strText)
        {
            //Add strip
            strFilePath = AddRectangularStrip(strFilePath);

            // The stripped image is reopened from disk. Neither this bitmap nor the graphics
            // object is disposed, so the file stays open after this method returns.
            Bitmap objBitMap = new Bitmap(strFilePath);
            Graphics objGraphics = Graphics.FromImage(objBitMap);
            objGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The text starts at the top-left of the white strip, which is the original image
            // height.
            objGraphics.DrawString(strText, new Font("Arial", 10, System.Drawing.FontStyle.Bold),
                                        SystemBrushes.WindowText, new Point(0, (objBitMap.Height - nStrapHeight)));
            // The counter is incremented again, so the text image never reuses the strip image's
            // name. If a file with that name already exists, it is replaced by the new image.
            nImageFileIndex++;
            string strNewFileName = "GeneratedImage" + nImageFileIndex.ToString() + ".jpg";
            if (File.Exists(DiagnosticsViewImagesLocation.strLocationOfFiles + strNewFileName) == true)
                File.Delete(DiagnosticsViewImagesLocation.strLocationOfFiles + strNewFileName);
            objBitMap.Save(DiagnosticsViewImagesLocation.strLocationOfFiles + strNewFileName);
            return DiagnosticsViewImagesLocation.strLocationOfFiles + strNewFileName;
        }
        /// <summary>
        /// Shows the right pane and the log details window
        /// </summary>
        public void SetSelectContext(EntityEventArgs args)
        {
            try
            {
                //bool context key is the control key.
                bool lCaseControl = ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control);

                //This is the list of entities selected by the user.
                List<Entity> objWentDown = new List<Entity>();
                if (lCaseControl == true)
                {
                    for (int i = 0; i < args.EntitiesOnEvent.Count; i++)
                    {
                        objWentDown.Add(args.EntitiesOnEvent[i]);
                    }
                }

                //The hit entity may or may not be part of the wentDown collection.
                if (WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK_FULL_SCREEN_TOPOLOGY || WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FULL_SCREEN || WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL)
                {
                    OnClickingADeviceOrOutside(args);
                }

                //Visible connection
                if (bIsNeighborFeatureProvided == true)
                {
                    if (objWentDown != null && objWentDown.Count > 0)
                    {
                        // A dotted-dashed line is drawn from the first to the last selected
                        // entity, with the fixed RSSI value 88 as both byte and text.
                        DrawConnectionLine(objWentDown[0], objWentDown[objWentDown.Count - 1], byte.Parse("88"), ConnectionLineType.DOTTED_DASHED, "88");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Update the Right Pane - Device when the selected context is changed
        /// </summary>
        /// <param name="args"></param>
        public void SelectedContextChanged(EntityEventArgs args)
        {
            OnClickingADeviceOrOutside(args);
        }

        /// <summary>
        /// Resets all the images to normal image
        /// </summary>
        private void ResetAllImages()
        {
            if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
            {
                // The image type is set to NORMAL once before the loop, so GetImagePath returns
                // normal images for every device and gateway. Each entity's failure is isolated.
                enumImageTypeOfCurrentDevice = ImageType.NORMAL;
                foreach (Entity entity in entCurrentNetworkTopology.EntityCollection)
                {
                    if (entity.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode || entity.EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
                    {
                        try
                        {
                            entity.SetPropertyValue("EntityImage", GetImagePath(GetNodeTypeValueFromString(entity.GetPropertyValue("DeviceType"))));
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// It refreshes all the coordinates properties of the connection lines with thicker line property
        /// </summary>
        private void RefreshAllCoordinatesPropertiesOfConnectionLines()
        {
            if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
            {
                foreach (Entity entCO in entCurrentNetworkTopology.EntityCollection)
                {
                    if (entCO.EntityTypeCode == nConnectionEntityTypeCode)
                    {
                        // Each connection's "Coordinates" value is rewritten through
                        // GetThickerConnectionLineProperty.
                        entCO.SetPropertyValue("Coordinates", GetThickerConnectionLineProperty(entCO.GetPropertyValue("Coordinates")));
                    }
                }
            }
        }

        /// <summary>
        /// Removes all the dotted lines.
        /// </summary>
        private void RemoveAllDottedLines()
        {
            if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
            {
                // Candidates are collected first and removed afterwards, so that EntityCollection
                // is not modified while it is being enumerated.
                List<Entity> lstDottedLinesToBeRemoved = new List<Entity>();
                foreach (Entity entCO in entCurrentNetworkTopology.EntityCollection)
                {
                    if (entCO.EntityTypeCode == nConnectionEntityTypeCode && IsDashedLine(entCO.GetPropertyValue("Coordinates")))
                    {
                        lstDottedLinesToBeRemoved.Add(entCO);
                    }
                }
                foreach (Entity ent in lstDottedLinesToBeRemoved)
                {
                    try
                    {
                        WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(ent);
                    }
                    catch
                    {
                    }
                }
                //Remove it from the list also
                if (lstConnectionEntityRelationship != null)
                {
                    for (int i = 0; i < lstConnectionEntityRelationship.Count; i++)
                    {
                        if (lstConnectionEntityRelationship[i].ConnectionLineType == ConnectionLineType.DOTTED_DASHED)
                        {
                            // The index is stepped back after RemoveAt, so the element that
                            // shifted into this slot is not skipped.
                            lstConnectionEntityRelationship.RemoveAt(i--);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes all the connection lines.
        /// </summary>
        private void RemoveAllLines()
        {
            try
            {
                if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
                {
                    // Every connection entity is removed from the canvas, but only DOTTED_DASHED
                    // relationships are dropped from the list below. Solid relationships stay
                    // listed.
                    List<Entity> lstDottedLinesToBeRemoved = new List<Entity>();
                    foreach (Entity entCO in entCurrentNetworkTopology.EntityCollection)
                    {
                        if (entCO.EntityTypeCode == nConnectionEntityTypeCode)
                        {
                            lstDottedLinesToBeRemoved.Add(entCO);
                        }
                    }
                    foreach (Entity ent in lstDottedLinesToBeRemoved)
                    {
                        try
                        {
                            WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(ent);
                        }
                        catch
                        {
                        }
                    }
                    //Remove it from the list also
                    if (lstConnectionEntityRelationship != null)
                    {
                        for (int i = 0; i < lstConnectionEntityRelationship.Count; i++)
                        {
                            if (lstConnectionEntityRelationship[i].ConnectionLineType == ConnectionLineType.DOTTED_DASHED)
                            {
                                // The index is decremented so that the next element, shifted down
                                // by the removal, is still checked.
                                lstConnectionEntityRelationship.RemoveAt(i--);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes all the group entities.
        /// </summary>
        private void RemoveAllGroups()
        {
            try
            {
                if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
                {
                    List<Entity> selectedEntity = new List<Entity>();
                    foreach (Entity entCO in entCurrentNetworkTopology.EntityCollection)
                    {
                        // Collected first, then removed, so the collection is not changed during
                        // enumeration. Each failure is ignored individually.
                        if (entCO.EntityTypeCode == nGroupingEntityTypeCode)
                        {
                            selectedEntity.Add(entCO);
                        }
                    }
                    foreach (Entity ent in selectedEntity)
                    {
                        try
                        {
                            WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(ent);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function will be called when the reference data is updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_objLiveEventsManager_LiveEventsReferenceDataUpdated(
            object sender, 
            LiveEventsPacketEventArgs e)
        {
            // The properties form is created on demand, because its thread is used to decide where
            // this handler runs.
            if (propForm == null)
            {
                propForm = new PropertiesForm();
            }

            if (propForm.InvokeRequired)
            {
                LiveEventsReferenceDataUpdatedDelagate d = new LiveEventsReferenceDataUpdatedDelagate(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);
                // The handler re-enters itself on the form's thread with the same arguments.
                // Invoke blocks the raising thread until it finishes.
                propForm.Invoke(d, new object[] { sender, e });
            }
            else
            {
                m_lstDeviceExtraProperties = e.lstDeviceExtraProperties;
                List<DataRow> lstUpdatedRow = e.lstUpdatedRow;
                WirelessPacket packet = e.Packet;

                AddLiveEventsTrackerForm();

                // The extra properties are stored before the tracker form and screen update run.
                UpdateScreenBasedOnDeviceState(packet, lstUpdatedRow, string.Empty, 1, false, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// Draws connection lines between the device and the parents.
        /// </summary>
        /// <param name="newEntity">The entity for which the connection lines need to be drawn with respect to parents</param>
        private void DrawConnectionLines(Entity newEntity, DataRow row)
        {
            if (newEntity != null)
            {
                //Finding parent1 entity and connection lines
                Entity entParent1 = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("SlotNumber") == newEntity.GetPropertyValue("ParentSlot1"));
                if (entParent1 != null)
                {
                    DrawConnectionLine(newEntity, entParent1, byte.Parse(row[6].ToString() == string.Empty ? strHealthyRSSI : row[6].ToString()), ConnectionLineType.SOLID, row[6].ToString());
                }
                //Finding parent2 entity and connection lines
                Entity entParent2 = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("SlotNumber") == newEntity.GetPropertyValue("ParentSlot2"));
                if (entParent2 != null)
                {
                    DrawConnectionLine(newEntity, entParent2, byte.Parse(row[10].ToString() == string.Empty ? strHealthyRSSI : row[10].ToString()), ConnectionLineType.SOLID, row[10].ToString());
                }
                if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.DISCOVERY)
                {
                    //Finding parent3 entity and connection lines
                    Entity entParent3 = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("SlotNumber") == newEntity.GetPropertyValue("ParentSlot3"));
                    if (entParent3 != null)
                    {
                        DrawConnectionLine(newEntity, entParent3, byte.Parse(row[14].ToString() == string.Empty ? strHealthyRSSI : row[14].ToString()), ConnectionLineType.SOLID, row[14].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Removes the connection lines between the given currentEntity and the parents.
        /// </summary>
        /// <param name="currentEntity">The entity being processed.</param>
        private void RemoveConnectionLines(Entity currentEntity, DataRow row)
        {
            if (currentEntity != null)
            {
                //Parent1
                Entity entParent1 = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("SerialNumber") == currentEntity.GetPropertyValue("ParentAddress1"));
                if (entParent1 != null)
                {
                    string strRSSIValue = row[6].ToString();
                    RemoveConnectionLine(currentEntity, entParent1, byte.Parse(strRSSIValue == string.Empty ? strHealthyRSSI : strRSSIValue), true);
                }
                //Parent2
                Entity entParent2 = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("SerialNumber") == currentEntity.GetPropertyValue("ParentAddress2"));
                if (entParent2 != null)
                {
                    string strRSSIValue = row[10].ToString();
                    RemoveConnectionLine(currentEntity, entParent2, byte.Parse(strRSSIValue == string.Empty ? strHealthyRSSI : strRSSIValue), true);
                }
                if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.DISCOVERY)
                {
                    //Parent3
                    Entity entParent3 = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("SerialNumber") == currentEntity.GetPropertyValue("ParentAddress3"));
                    if (entParent3 != null)
                    {
                        string strRSSIValue = row[14].ToString();
                        RemoveConnectionLine(currentEntity, entParent3, byte.Parse(strRSSIValue == string.Empty ? strHealthyRSSI : strRSSIValue), true);
                    }
                }
            }
        }
        #endregion
    }
}

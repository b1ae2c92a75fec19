/*
 * Draws status decorators on device entities on the wireless planning canvas, and draws the link
 * lines between those entities, taking per-device values from the dtNetworkTopology table.
 * DecorateEntity and DecorateOrphanEntity re-run themselves on the UI thread. They attach a
 * central text drawing and a bottom device-type label, and DecorateEntity also adds battery icons
 * for node types other than WDM, AVBASE, CONTROLLER and UI. Each decorator is recorded with its
 * entity in the shared decorator lists. Battery values pass between DecorateEntity and
 * GetBatteryStatus through lstBatteryBackup and batteryStatusDetails.
 * DrawConnectionLinesForAllEntities clears old lines, links each row's entity to the entities
 * named in its link columns, then runs the canvas passes in CorrectBRISARIAAlgorithm.
 */
#define trace
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Threading;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin
    {
        #region NetworkTopology

        /// <summary>
        /// Draws Devices based on the Network Topology
        /// </summary>
        private void DecorateEntity(Entity device, bool bMiddle, bool bBottom, bool bImage, int nIndexOfRowInDatatable)
        {
            // The catch at the end swallows every failure in the method, so a throw part-way
            // leaves on the canvas, and in the lists, any decorators already attached to the
            // device.
            try
            {
                // Canvas work is done on the thread that owns the outer control. From any other
                // thread the call is re-sent through Control.Invoke, which blocks until the UI
                // thread has run this method with the same arguments, including the row index.
                if (m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    DecorateEntity_CallBack objDelg = new DecorateEntity_CallBack(DecorateEntity);
                    m_objDockingMgr.OuterControl.Invoke(objDelg, new object[] { device, bMiddle, bBottom, bImage, nIndexOfRowInDatatable });
                }
                else
                {
                    // -1 means the caller did not give a row, so the first row whose column 2
                    // equals the device's SLCAddress is used. If none matches, the index stays -1
                    // and later Rows[-1] reads throw.
                    if (nIndexOfRowInDatatable == -1)
                    {
                        try
                        {
                            for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                            {
                                if (dtNetworkTopology.Rows[i][2].ToString().Equals(device.GetPropertyValue("SLCAddress")))
                                {
                                    nIndexOfRowInDatatable = i;
                                    break;
                                }
                            }
                        }
                        catch { }
                    }
                    // A 21 by 21 drawing holds two texts from GetCentralDecoratorText, one
                    // requested with the first flag set and one with the second. It is centred by
                    // the brush alignment below.
                    PlanningEditor.DrawLib.Globals.DrawDecorator slc_slot_decorator = new PlanningEditor.DrawLib.Globals.DrawDecorator(new System.Windows.Rect(new System.Windows.Size(21, 21)));
                    slc_slot_decorator.AllowScale = true;
                    System.Windows.Media.DrawingBrush drawBrush = new System.Windows.Media.DrawingBrush();
                    drawBrush.Drawing = DrawDecoratorsAtTheCentre(GetCentralDecoratorText(device, true, false), GetCentralDecoratorText(device, false, true), 21, 21);

                    drawBrush.AlignmentX = System.Windows.Media.AlignmentX.Center;
                    drawBrush.AlignmentY = System.Windows.Media.AlignmentY.Center;
                    slc_slot_decorator.DrawingBrush = drawBrush;

                    #region Draw SLC decorator
                    // Decorator visibility is switched on before Decorate and set to bMiddle after
                    // the entry is recorded. Later in this method the same device gets
                    // SetDecoratorVisibility again, with bBottom.
                    try
                    {
                        WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetDecoratorVisibility(device, true);
                    }
                    catch { }
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(device, PlanningEditor.DrawLib.Globals.DecoratePosition.TOP, slc_slot_decorator);
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetCaptionVisibility(device, false);
                    // Recorded with its entity in deviceSlcSlotDecoratorDetails. Repeated calls
                    // for one device append another entry each time, because the list is not
                    // searched first.
                    EntityDecoratorInfo objEnInfo = new EntityDecoratorInfo();
                    objEnInfo.objDecorator = slc_slot_decorator;
                    objEnInfo.objEnt = device;
                    deviceSlcSlotDecoratorDetails.Add(objEnInfo);
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetDecoratorVisibility(device, bMiddle);
                    #endregion
                    // The label text comes from the file name of the device's EntityImage path;
                    // for example, a file named Pull.png gives Pull Station (see
                    // GetDeviceTypeStringFromImagePath).
                    PlanningEditor.DrawLib.Globals.TextDecorator device_Decorator = new PlanningEditor.DrawLib.Globals.TextDecorator(GetDeviceTypeStringFromImagePath(device.GetPropertyValue("EntityImage")), typeFace_Device, nFontSizeOfDecorators_Bottom, System.Windows.Media.Brushes.Black);
                    device_Decorator.AllowScale = true;

                    #region Draw Device Label Decorator
                    try
                    {
                        WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetDecoratorVisibility(device, true);
                    }
                    catch { }
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(device, PlanningEditor.DrawLib.Globals.DecoratePosition.BOTTOM, device_Decorator);
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetCaptionVisibility(device, false);
                    EntityDecoratorInfo li_objEnInfo = new EntityDecoratorInfo();
                    li_objEnInfo.objDecorator = device_Decorator;
                    li_objEnInfo.objEnt = device;
                    deviceLabelDecoratorDetails.Add(li_objEnInfo);
                    #endregion

                    // If the shape cannot be made visible, the caption hidden earlier is shown
                    // again instead.
                    try
                    {
                        WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetShapeVisibility(device, true);
                    }
                    catch
                    {
                        WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetCaptionVisibility(device, true);
                    }
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetDecoratorVisibility(device, bBottom);

                    bool bBatteryStatusRow = true;              // We need to use it to back up battery status for tooltip
                    #region Draw Battery Decorator
                    byte bNodeType = 0;

                    // Battery decorators are added only when DeviceType maps to a value that
                    // parses as a byte and is none of WDM, AVBASE, CONTROLLER or UI. A failed
                    // parse skips the whole battery region.
                    if (byte.TryParse(GetNodeTypeValueFromString(device.GetPropertyValue("DeviceType")).ToString(), out bNodeType) &&
                             bNodeType != (byte)NodeTypeEnum.WDM &&
                             bNodeType != (byte)NodeTypeEnum.AVBASE &&
                             bNodeType != (byte)NodeTypeEnum.CONTROLLER &&
                             bNodeType != (byte)NodeTypeEnum.UI
                             )
                    {
                        // Both values start at -1 and are overwritten in rising order of
                        // precedence: table column 28; then, when bIsVersion2 is false, the
                        // TROUBLE_STATUS bits; then a value stored in batteryStatusDetails for the
                        // serial number.
                        int nbattStatus = -1, ntrouble_status = -1;
                        try
                        {
                            // Column 28 of the row is parsed. An unparsable cell, or a row index
                            // of -1, throws into the catch and leaves both values at -1.
                            nbattStatus = int.Parse(dtNetworkTopology.Rows[nIndexOfRowInDatatable][28].ToString());
                            ntrouble_status = int.Parse(dtNetworkTopology.Rows[nIndexOfRowInDatatable][28].ToString());
                            // When bIsVersion2 is false, the table value is replaced by the bits
                            // worth 8 and 4 of the device's TROUBLE_STATUS property (see
                            // GetBatteryValueFromDeviceTroubleStatus).
                            if (!WirelessPlugin.ToolGlobals.bIsVersion2)
                            {
                                nbattStatus = GetBatteryValueFromDeviceTroubleStatus(device);
                                ntrouble_status = GetBatteryValueFromDeviceTroubleStatus(device);
                            }
                            // Any value below -1 is clamped to -1, so after the modulo it falls to
                            // the default Battery_Low image.
                            if (nbattStatus < -1)
                            {
                                nbattStatus = -1;
                                ntrouble_status = -1;
                            }
                        }
                        catch { }
                        try
                        {
                            string li_strSLCAddress = device.GetPropertyValue("SLCAddress");
                            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
                            {
                                // A value stored earlier for this serial number wins over both
                                // sources above. If the stored string does not parse as an int,
                                // the catch keeps the earlier value.
                                if (batteryStatusDetails.ContainsKey(device.GetPropertyValue("SerialNumber")))
                                {
                                    nbattStatus = int.Parse(batteryStatusDetails[device.GetPropertyValue("SerialNumber")]);
                                    ntrouble_status = int.Parse(batteryStatusDetails[device.GetPropertyValue("SerialNumber")]);
                                }
                            }
                        }
                        catch { }
                        // Only the remainder modulo 16 picks the image, and C# keeps the sign. For
                        // example, 19 gives 3 and Battery_Fresh, while -1 stays -1 and takes the
                        // default Battery_Low.
                        nbattStatus = nbattStatus % 16;
                        System.Windows.Media.ImageDrawing image = null;
                        Uri back_uri = null;
                        // Codes 1 and 4, codes 2 and 5 to 13, code 3, and everything else map to
                        // four images. GetBatteryStatus uses the same grouping to return LOW,
                        // MEDIUM, HIGH and FAULT, so change the two together.
                        switch (nbattStatus)
                        {
                            case 1://Low
                            case 4://Not available
                                back_uri = new Uri(Application.StartupPath + "\\Images\\NAImages\\Battery_L6Months.png", UriKind.RelativeOrAbsolute);
                                break;
                            case 2://Medium
                            case 5://PM Expired
                            case 6://Load Shed Rejoin allowed Expired
                            case 7://PM & Loadshed Rejoin is allowed expired
                            case 8://LL Mechannical P
                            case 9://LL Mechanical L
                            case 10://LL Hardware Margin P
                            case 11://LL Hardware Margin L
                            case 12://LL Temperature Margin P
                            case 13://LL Temperature Margin L
                                back_uri = new Uri(Application.StartupPath + "\\Images\\NAImages\\Battery_M6Months.png", UriKind.RelativeOrAbsolute);
                                break;
                            case 3://High
                                back_uri = new Uri(Application.StartupPath + "\\Images\\NAImages\\Battery_Fresh.png", UriKind.RelativeOrAbsolute);
                                break;
                            case 0://Fault
                            default:
                                back_uri = new Uri(Application.StartupPath + "\\Images\\NAImages\\Battery_Low.png", UriKind.RelativeOrAbsolute);
                                break;
                        }
                        // Images load from Images\NAImages under the application start-up
                        // directory.
                        image = new System.Windows.Media.ImageDrawing()
                        {
                            ImageSource = new System.Windows.Media.Imaging.BitmapImage(back_uri)
                        };
                        PlanningEditor.DrawLib.Globals.ImageDecorator battery_decorator = new PlanningEditor.DrawLib.Globals.ImageDecorator()
                        {
                            AllowScale = true,
                            Image = image
                        };
                        // Offset -3 at TOP_LEFT, while the AV battery below uses +6 at TOP_RIGHT,
                        // so the two icons sit on opposite top corners. Both take their visibility
                        // from bImage.
                        battery_decorator.OffsetX = -3;
                        battery_decorator.OffsetY = 0;
                        battery_decorator.IsVisible = bImage;
                        WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(device, PlanningEditor.DrawLib.Globals.DecoratePosition.TOP_LEFT, battery_decorator);
                        EntityDecoratorInfo battObjEnInfo = new EntityDecoratorInfo();
                        battObjEnInfo.objDecorator = battery_decorator;
                        battObjEnInfo.objEnt = device;
                        deviceBatteryDecoratorDetails.Add(battObjEnInfo);
                        // AV starters get a second battery icon from column 38 of the same row.
                        // This block has no try of its own, so a non-numeric column 38 or a row
                        // index of -1 ends the method through the outer catch, skipping the backup
                        // below.
                        if (byte.TryParse(GetNodeTypeValueFromString(device.GetPropertyValue("DeviceType")).ToString(), out bNodeType) &&
                             bNodeType == (byte)NodeTypeEnum.AVSTARTER)
                        {
                            System.Windows.Media.ImageDrawing img_av = null;
                            Uri av_uri = null;
                            int avBatteryVal = 0;
                            string avVal = Convert.ToString(dtNetworkTopology.Rows[nIndexOfRowInDatatable][38]);
                            if (!string.IsNullOrEmpty(avVal))
                            {
                                avBatteryVal = Convert.ToInt32(avVal);
                            }
                            // Only the low three bits are kept, giving 0 to 7; for example, 13 & 7
                            // = 5. The value is cast to AVBaseBatteryStatus, and FAULT or any
                            // value not named in the switch gets Battery_Low.
                            avBatteryVal = avBatteryVal & 7;
                            AVBaseBatteryStatus objAvStatus = (AVBaseBatteryStatus)avBatteryVal;
                            switch (objAvStatus)
                            {
                                case AVBaseBatteryStatus.NO_BATTERY:
                                    av_uri = new Uri(Application.StartupPath + "\\Images\\NAImages\\Battery_L6Months.png", UriKind.RelativeOrAbsolute);
                                    break;
                                case AVBaseBatteryStatus.USABLE:
                                    av_uri = new Uri(Application.StartupPath + "\\Images\\NAImages\\Battery_M6Months.png", UriKind.RelativeOrAbsolute);
                                    break;
                                case AVBaseBatteryStatus.OK:
                                    av_uri = new Uri(Application.StartupPath + "\\Images\\NAImages\\Battery_Fresh.png", UriKind.RelativeOrAbsolute);
                                    break;
                                case AVBaseBatteryStatus.FAULT:
                                default:
                                    av_uri = new Uri(Application.StartupPath + "\\Images\\NAImages\\Battery_Low.png", UriKind.RelativeOrAbsolute);
                                    break;
                            }
                            img_av = new System.Windows.Media.ImageDrawing()
                            {
                                ImageSource = new System.Windows.Media.Imaging.BitmapImage(av_uri)
                            };
                            PlanningEditor.DrawLib.Globals.ImageDecorator avBatteryDecorator = new PlanningEditor.DrawLib.Globals.ImageDecorator()
                            {
                                AllowScale = true,
                                Image = img_av,
                                OffsetX = 6,
                                OffsetY = 0,
                                IsVisible = bImage
                            };
                            WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(device, PlanningEditor.DrawLib.Globals.DecoratePosition.TOP_RIGHT, avBatteryDecorator);
                            EntityDecoratorInfo avObjEnInfo = new EntityDecoratorInfo();
                            avObjEnInfo.objDecorator = avBatteryDecorator;
                            avObjEnInfo.objEnt = device;
                            // IsAvTagged sets this entry apart from the main battery entry for the
                            // same device in deviceBatteryDecoratorDetails.
                            avObjEnInfo.IsAvTagged = true;
                            deviceBatteryDecoratorDetails.Add(avObjEnInfo);
                        }// AV battery status
                        // bBatteryStatusRow is set to true above, so the backup runs each time a
                        // battery decorator has been added.
                        if (bBatteryStatusRow)
                        {
                            try
                            {
                                // lstBatteryBackup holds "key,status" strings whose key is column
                                // 2 of the row, the column matched against SLCAddress. The first
                                // entry with the same key is removed before the new one is
                                // appended; for example, "12,2" is replaced by "12,3". Only one
                                // old entry is removed per call.
                                for (int x = 0; x < lstBatteryBackup.Count; x++)
                                {
                                    string[] strArr = lstBatteryBackup[x].Split(new char[] { ',' });
                                    //Duplicate entries point Fix
                                    if (strArr.Length == 2 && dtNetworkTopology.Rows[nIndexOfRowInDatatable][2] != null && strArr[0].Equals(dtNetworkTopology.Rows[nIndexOfRowInDatatable][2].ToString()))
                                    {
                                        lstBatteryBackup.RemoveAt(x);
                                        break;
                                    }
                                }
                                // The stored status has already been reduced modulo 16, and
                                // GetBatteryStatus reads it back by SLC address.
                                lstBatteryBackup.Add(dtNetworkTopology.Rows[nIndexOfRowInDatatable][2].ToString() + "," + nbattStatus.ToString());

                                //Also back up battery status against serial number, in order for the tooltip worker to pull 
                                //the details
                                if (!batteryStatusDetails.ContainsKey(dtNetworkTopology.Rows[nIndexOfRowInDatatable][1].ToString()))
                                {
                                    batteryStatusDetails[dtNetworkTopology.Rows[nIndexOfRowInDatatable][1].ToString()] = ntrouble_status.ToString();
                                }
                            }
                            catch { }
                        }
                    }
                    #endregion
                }// invoke required
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Get Battery Status
        /// </summary>
        private Honeywell.WirelessTool.WirelessInterfaces.BatteryStatus GetBatteryStatus(Entity device, string batteryStatus)
        {
            // Returns FAULT at once when the node type does not parse as a byte or is WDM, AVBASE,
            // CONTROLLER or UI. These are the same node types that DecorateEntity gives no battery
            // icon.
            byte nValidateDevice = 0;

            if (byte.TryParse(GetNodeTypeValueFromString(device.GetPropertyValue("DeviceType")).ToString(), out nValidateDevice) &&
                     nValidateDevice != (byte)NodeTypeEnum.WDM &&
                     nValidateDevice != (byte)NodeTypeEnum.AVBASE &&
                     nValidateDevice != (byte)NodeTypeEnum.CONTROLLER &&
                     nValidateDevice != (byte)NodeTypeEnum.UI)
            {
                // The value is chosen in rising order of precedence: the batteryStatus argument,
                // then the first lstBatteryBackup entry keyed by the device's SLCAddress, then
                // batteryStatusDetails for the serial number. A non-numeric argument leaves the
                // value at -1.
                int nBatteryValue = -1;
                try
                {
                    nBatteryValue = int.Parse(batteryStatus);
                    if (nBatteryValue < -1)
                    {
                        nBatteryValue = -1;
                    }
                }
                catch { }
                try
                {
                    string strSLCAddress = device.GetPropertyValue("SLCAddress");
                    if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
                    {
                        // Entries are the "key,status" strings written by DecorateEntity. An entry
                        // without a comma, or with a non-numeric status, throws, and the catch
                        // ends the search and skips the serial-number check.
                        foreach (string str in lstBatteryBackup)
                        {
                            string[] strarr = str.Split(new char[] { ',' });
                            if (strarr[0].Equals(strSLCAddress))
                            {
                                nBatteryValue = int.Parse(strarr[1]);
                                break;
                            }
                        }
                        if (batteryStatusDetails.ContainsKey(device.GetPropertyValue("SerialNumber")))
                        {
                            nBatteryValue = int.Parse(batteryStatusDetails[device.GetPropertyValue("SerialNumber")]);
                        }
                    }
                }
                catch { }

                // For example, a stored 19 becomes 3 and returns HIGH, while -1 stays -1 and
                // returns FAULT, in line with DecorateEntity's choice of image.
                nBatteryValue = nBatteryValue % 16;

                switch (nBatteryValue)
                {
                    case 1://Low
                    case 4://Not available
                        return Honeywell.WirelessTool.WirelessInterfaces.BatteryStatus.LOW;
                    case 2://Medium
                    case 5://PM Expired
                    case 6://Load Shed Rejoin allowed Expired
                    case 7://PM & Loadshed Rejoin is allowed expired
                    case 8://LL Mechannical P
                    case 9://LL Mechanical L
                    case 10://LL Hardware Margin P
                    case 11://LL Hardware Margin L
                    case 12://LL Temperature Margin P
                    case 13://LL Temperature Margin L
                        return Honeywell.WirelessTool.WirelessInterfaces.BatteryStatus.MEDIUM;
                    case 3://High
                        return Honeywell.WirelessTool.WirelessInterfaces.BatteryStatus.HIGH;
                    case 0://Fault
                    default:
                        return Honeywell.WirelessTool.WirelessInterfaces.BatteryStatus.FAULT;
                }
            }
            return Honeywell.WirelessTool.WirelessInterfaces.BatteryStatus.FAULT;
        }
        #endregion
        #region OrphanNetworkTopology

        /// <summary>
        /// Decorates a device without reading dtNetworkTopology. Only the central text and the
        /// bottom label are drawn, with no battery icons, and a tooltip built from the serial
        /// number, SLC address and node type is set.
        /// </summary>
        public void DecorateOrphanEntity(Entity device, bool bMiddle, bool bBottom, bool bImage)
        {
            try
            {
                // Re-sent to the UI thread in the same way as DecorateEntity, and the final catch
                // swallows failures in the whole body.
                if (m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    DecorateOrphanEntity_CallBack objDelg = new DecorateOrphanEntity_CallBack(DecorateOrphanEntity);
                    m_objDockingMgr.OuterControl.Invoke(objDelg, new object[] { device, bMiddle, bBottom, bImage });
                }
                else
                {
                    // On the CREATE_MESH_NETWORK screen bMiddle is forced to false, which changes
                    // both the central text request and the SetDecoratorVisibility call that
                    // follows the recording.
                    if (WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK)
                    {
                        bMiddle = false;
                    }
                    PlanningEditor.DrawLib.Globals.DrawDecorator slc_slot_decorator = new PlanningEditor.DrawLib.Globals.DrawDecorator(new System.Windows.Rect(new System.Windows.Size(21, 21)));
                    slc_slot_decorator.AllowScale = true;
                    System.Windows.Media.DrawingBrush drawBrush = new System.Windows.Media.DrawingBrush();
                    // Only one text is drawn; the second slot gets string.Empty, whereas
                    // DecorateEntity passes two texts.
                    drawBrush.Drawing = DrawDecoratorsAtTheCentre(GetCentralDecoratorText(device, bMiddle, false), string.Empty, 21, 21);

                    drawBrush.AlignmentX = System.Windows.Media.AlignmentX.Center;
                    drawBrush.AlignmentY = System.Windows.Media.AlignmentY.Center;
                    slc_slot_decorator.DrawingBrush = drawBrush;

                    #region Draw SLC decorator
                    // These visibility calls have no try around them, unlike in DecorateEntity, so
                    // a throw here ends the method before the label and tooltip are added.
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetDecoratorVisibility(device, true);
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(device, PlanningEditor.DrawLib.Globals.DecoratePosition.TOP, slc_slot_decorator);
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetCaptionVisibility(device, false);
                    EntityDecoratorInfo objEnInfo = new EntityDecoratorInfo();
                    objEnInfo.objDecorator = slc_slot_decorator;
                    objEnInfo.objEnt = device;
                    string slcValue = device.GetPropertyValue("SerialNumber");
                    deviceSlcSlotDecoratorDetails.Add(objEnInfo);
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetDecoratorVisibility(device, bMiddle);
                    #endregion
                    PlanningEditor.DrawLib.Globals.TextDecorator device_Decorator = new PlanningEditor.DrawLib.Globals.TextDecorator(GetDeviceTypeStringFromImagePath(device.GetPropertyValue("EntityImage")), typeFace_Device, nFontSizeOfDecorators_Bottom, System.Windows.Media.Brushes.Black);
                    device_Decorator.AllowScale = true;
                    #region Draw Device Label Decorator
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetDecoratorVisibility(device, true);
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(device, PlanningEditor.DrawLib.Globals.DecoratePosition.BOTTOM, device_Decorator);
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetCaptionVisibility(device, false);
                    EntityDecoratorInfo li_objEnInfo = new EntityDecoratorInfo();
                    li_objEnInfo.objDecorator = device_Decorator;
                    li_objEnInfo.objEnt = device;
                    deviceLabelDecoratorDetails.Add(li_objEnInfo);
                    #endregion

                    #region Update Tooltip with Latest Battery Status
                    // Apart from serial number, SLC address and node type, the tooltip data fields
                    // are empty or null. A failure is logged at Info level with its stack trace,
                    // and the decorators already added stay in place.
                    try
                    {
                        string strNodeType = device.GetPropertyValue("DeviceType");
                        Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip.DeviceTextToolTip objToolTip = new Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip.DeviceTextToolTip(new Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip.DeviceTextTooltipData(string.Empty, string.Empty, device.GetPropertyValue("SerialNumber"), device.GetPropertyValue("SLCAddress"), string.Empty, WirelessPlugin.WirelessPlugin.objScanForm.GetNodeTypeFromString(strNodeType), "", "", null, ""), true);
                        // Each successful update also writes an Info log entry naming the SLC
                        // address and serial number.
                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Presentation.cs", "DeleteOrphanEntity", new Exception("DrawEntitiesForNetworkTopologyCommand - DeviceTextToolTip"), enmExceptionType.Info, "SLC: " + device.GetPropertyValue("SLCAddress") + ", Serial: " + device.GetPropertyValue("SerialNumber") + ", Battery Status: NOT APPLICABLE, Battery slot status: NOT APPLICABLE");
                        WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetToolTip(device, objToolTip);
                    }
                    catch (Exception e)
                    {
                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Presentation.cs", "DecorateOrphanEntity", e, enmExceptionType.Info, "Exception while updating Tooltip for Orphan device. Trace:" + e.StackTrace);
                    }
                    #endregion
                }// else invoke required

            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region Common Methods

        /// <summary>
        /// Method to update SLC Address when it changes at back end
        /// </summary>
        /// <param name="device"></param>
        /// <param name="slcAddress"></param>
        public void UpdateDeviceSLCAddress(Entity device, string slcAddress)
        {
            // The action runs on the UI thread, marshalled through Invoke when needed.
            Action act = (() =>
            {
                // Name is overwritten with the same address, so after this call the entity's name
                // and SLCAddress are equal.
                device.SetPropertyValue("SLCAddress", slcAddress);
                device.SetPropertyValue("Name", slcAddress);
                // The central decorators and the search box are refreshed only while the detailed
                // topology view exists. Its two check boxes are passed to
                // ShowOrHideDecorators_Central.
                if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
                {
                    WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Central(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.checkBoxSLCAddresses.Checked, WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.checkBoxSlotNumbers.Checked);
                    WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.FillSearchCombobox(RetrievedMeshID);
                }
            });
            // Invoke blocks the calling thread until the action has run on the UI thread, so the
            // property changes are in place when this method returns.
            if (m_objDockingMgr.OuterControl.InvokeRequired)
            {
                m_objDockingMgr.OuterControl.Invoke(act);
            }
            else
            {
                act();
            }
        }

        /// <summary>
        /// Get ints from Device Trouble Status
        /// </summary>
        /// <param name="ent"></param>
        /// <returns></returns>
        public int GetBatteryValueFromDeviceTroubleStatus(Entity ent)
        {
            // Returns 0 to 3 from two bits of TROUBLE_STATUS, or -1 when the property is null,
            // empty or not an int.
            try
            {
                string strTroubleStatus = ent.GetPropertyValue("TROUBLE_STATUS");
                if (strTroubleStatus != null && !strTroubleStatus.Equals(string.Empty))
                {
                    // The number is written in base 2 and left-padded with zeros to eight digits,
                    // so indices 4 and 5 are the bits worth 8 and 4. For example, 12 gives
                    // "00001100". A value above 255, or a negative one, gives a longer string and
                    // no padding, so the indices fall on other bits.
                    string binaryString = Convert.ToString(Int32.Parse(strTroubleStatus), 2);
                    int base2Digits = 8 - binaryString.Length;
                    for (int i = 0; i < base2Digits; i++)
                    {
                        binaryString = "0" + binaryString;
                    }

                    // Index 4 adds 2 and index 5 adds 1; with 12, both are "1" and the result is
                    // 3. For 0 to 255 this equals (value >> 2) & 3, the codes that DecorateEntity
                    // maps to images.
                    return (binaryString[4].ToString().Equals("1") ? 2 : 0) + (binaryString[5].ToString().Equals("1") ? 1 : 0);
                }
            }
            catch { }
            return -1;
        }

        /// <summary>
        /// Adds child to parent entity
        /// </summary>
        public void AddToParent_BasedOnScreenName(ToolFramework.Entity entChild, ToolFramework.Entity entParent)
        {
            // When no scan form exists the call does nothing; otherwise the scan form's own method
            // adds the child.
            if (WirelessPlugin.WirelessPlugin.objScanForm != null)
            {
                WirelessPlugin.WirelessPlugin.objScanForm.AddToParent_ToAvoidCrossThreading(entChild, entParent);
            }
        }

        /// <summary>
        /// Builds a display label from the image file name. "YellowImages_" is removed, the last
        /// backslash segment is split on dots, and only names with exactly one dot are mapped. For
        /// example, "...\YellowImages_Pull.png" gives "Pull" and then "Pull Station", and
        /// "My_Device.png" gives "My Device". A null path, or a name with no dot or more than one
        /// dot, returns "Unknown".
        /// </summary>
        private string GetDeviceTypeStringFromImagePath(string strImagePath)
        {
            try
            {
                strImagePath = strImagePath.Replace("YellowImages_", string.Empty);
                string strDeviceName = string.Empty;
                string[] strPathValues = strImagePath.Split(new char[] { '\\' });
                string[] strSplitDeviceName = strPathValues[strPathValues.Length - 1].Split(new char[] { '.' });
                if (strSplitDeviceName.Length == 2)
                {
                    // Checked before the size suffixes are removed, so only the exact name Gateway
                    // matches here.
                    if (strSplitDeviceName[0] == "Gateway")
                    {
                        return "Gateway";
                    }
                    // Both size suffixes, "_" plus strSmallest and then "_" plus strSmall, are
                    // removed, so a name ending in either suffix maps to the same label as the
                    // plain name.
                    strSplitDeviceName[0] = strSplitDeviceName[0].Replace("_" + strSmallest, string.Empty);
                    strSplitDeviceName[0] = strSplitDeviceName[0].Replace("_" + strSmall, string.Empty);
                    if (strSplitDeviceName[0].Equals("Acclimate"))
                    {
                        return "Acclimate®";
                    }
                    else if (strSplitDeviceName[0].Equals("Pull"))
                    {
                        return "Pull Station";
                    }
                    else if (strSplitDeviceName[0].Equals("SyncModule"))
                    {
                        return "Sync Module";
                    }
                    else if (strSplitDeviceName[0].Equals("AVBase"))
                    {
                        return "AV Base";
                    }
                    else if (strSplitDeviceName[0].Replace('_', ' ').Equals("LCD UI"))
                    {
                        return "Display Driver";
                    }
                    return strSplitDeviceName[0].Replace('_', ' ');
                }
            }
            catch { }
            return "Unknown";
        }

        /// <summary>
        /// Get the row index based on the unique id
        /// </summary>
        /// <param name="strSlotNumber"></param>
        /// <returns></returns>
        private int GetRowIndexBySlotNumber(string strSlotNumber)
        {
            // A linear scan of column 0 returns the first matching row. It returns -1 for no
            // match, an empty or null table, or a failure, and DrawConnectionLinesForAllEntities
            // then passes that -1 to GetDeviceExistence.
            try
            {
                if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > 0)
                {
                    for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                    {
                        if (dtNetworkTopology.Rows[i][0] != null && dtNetworkTopology.Rows[i][0].ToString().Equals(strSlotNumber))
                        {
                            return i;
                        }
                    }
                }
            }
            catch { }
            return -1;
        }

        /// <summary>
        /// Draw connection lines after getting the entities and their dependencies
        /// </summary>
        private void DrawConnectionLinesForAllEntities()
        {
            // Any throw, for example a value column that does not parse as a byte, stops drawing
            // the remaining rows and also skips CorrectBRISARIAAlgorithm.
            try
            {
                // Old lines are removed before the table check, so a null table leaves the canvas
                // with no lines.
                RemoveAllLines();
                if (dtNetworkTopology == null || dtNetworkTopology.Rows == null)
                {
                    return;
                }
                // Set before the loop, so the checks below take the branch that weights lines by
                // the table value and skips links to PRECOMMISSIONED_BUT_NOT_RETRIEVED devices,
                // unless a call inside the loop changes it.
                enumCurrentFeature = CurrentFeature.NETWORK_TOPOLOGY;
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    Entity eOriginal = null;
                    if (dtNetworkTopology.Rows[i][0] != null && !dtNetworkTopology.Rows[i][0].ToString().Equals(string.Empty))
                    {
                        // Each row's entity is found by matching column 0 against the UniqueID
                        // property. A row whose column 0 is empty or has no match draws nothing.
                        eOriginal = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("UniqueID") == dtNetworkTopology.Rows[i][0].ToString());
                    }
                    if (eOriginal != null)
                    {
                        // Computed once per row and compared with each linked device's existence.
                        // A line is skipped when either end is PRECOMMISSIONED_BUT_NOT_RETRIEVED.
                        DeviceExistence DeviceOriginalExistence = GetDeviceExistence(i);

                        ///1.Line connect with ParentID
                        if (dtNetworkTopology.Rows[i][5] != null && dtNetworkTopology.Rows[i][5].ToString() != string.Empty)
                        {
                            // Column 5 names the linked entity's UniqueID. Column 6 gives the
                            // value passed to DrawConnectionLine both as the byte weight and as
                            // the label text.
                            Entity eParentEntity = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("UniqueID") == dtNetworkTopology.Rows[i][5].ToString());
                            if (eParentEntity != null)
                            {
                                int nRowIndexOfParentEntity = GetRowIndexBySlotNumber(dtNetworkTopology.Rows[i][5].ToString());
                                DeviceExistence ParentExistence = GetDeviceExistence(nRowIndexOfParentEntity);

                                if (enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY)
                                {
                                    if (DeviceOriginalExistence != DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED && ParentExistence != DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED)
                                    {
                                        DrawConnectionLine(eOriginal, eParentEntity, byte.Parse(dtNetworkTopology.Rows[i][6].ToString()), ConnectionLineType.SOLID, dtNetworkTopology.Rows[i][6].ToString()/*strRSL*/);
                                    }
                                }
                                else
                                {
                                    DrawConnectionLine(eOriginal, eParentEntity, 1, ConnectionLineType.SOLID, string.Empty);
                                }
                            }
                        }

                        ///2.Line connect with PPAID
                        if (dtNetworkTopology.Rows[i][9] != null && dtNetworkTopology.Rows[i][9].ToString() != string.Empty)
                        {
                            // Same pattern as the first link, with column 9 naming the target and
                            // column 10 giving the value.
                            Entity ePreferredParentEntity = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("UniqueID") == dtNetworkTopology.Rows[i][9].ToString());
                            if (ePreferredParentEntity != null)
                            {
                                int nRowIndexOfPreferredParentEntity = GetRowIndexBySlotNumber(dtNetworkTopology.Rows[i][9].ToString());
                                DeviceExistence PreferredParentExistence = GetDeviceExistence(nRowIndexOfPreferredParentEntity);

                                if (enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY)
                                {
                                    if (DeviceOriginalExistence != DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED && PreferredParentExistence != DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED)
                                    {
                                        DrawConnectionLine(eOriginal, ePreferredParentEntity, byte.Parse(dtNetworkTopology.Rows[i][10].ToString()), ConnectionLineType.SOLID, dtNetworkTopology.Rows[i][10].ToString()/*strRSL*/);
                                    }
                                }
                                else
                                {
                                    DrawConnectionLine(eOriginal, ePreferredParentEntity, 1, ConnectionLineType.SOLID, string.Empty);
                                }
                            }
                        }
                        // A third link, with target in column 13 and value in column 14, is drawn
                        // only for HART mesh networks.
                        if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.HART)
                        {
                            ///3.Line connect with Reserved Field 3
                            if (dtNetworkTopology.Rows[i][13] != null && dtNetworkTopology.Rows[i][13].ToString() != string.Empty)
                            {
                                Entity eReservedFiled3Entity = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("UniqueID") == dtNetworkTopology.Rows[i][13].ToString());
                                if (eReservedFiled3Entity != null)
                                {
                                    int nRowIndexOfReservedFiled3Entity = GetRowIndexBySlotNumber(dtNetworkTopology.Rows[i][13].ToString());
                                    DeviceExistence ReservedField3Existence = GetDeviceExistence(nRowIndexOfReservedFiled3Entity);

                                    if (enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY)
                                    {
                                        if (DeviceOriginalExistence != DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED && ReservedField3Existence != DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED)
                                        {
                                            DrawConnectionLine(eOriginal, eReservedFiled3Entity, byte.Parse(dtNetworkTopology.Rows[i][14].ToString()), ConnectionLineType.SOLID, dtNetworkTopology.Rows[i][14].ToString()/*strRSL*/);
                                        }
                                    }
                                    else
                                    {
                                        DrawConnectionLine(eOriginal, eReservedFiled3Entity, 1, ConnectionLineType.SOLID, string.Empty);
                                    }
                                }
                            }
                        }
                    }
                }
                // Runs after every line is drawn, so the canvas passes work on the full set of
                // connections.
                CorrectBRISARIAAlgorithm();
            }
            catch { }
        }


        /// <summary>
        /// Runs three canvas passes in a fixed order: reorganise auto connections, arrange auto
        /// decorators, then remove slants. A throw in one pass skips the passes after it and is not
        /// reported.
        /// </summary>
        public void CorrectBRISARIAAlgorithm()
        {
            try
            {
                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.ReorganizeAutoConnection();
                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.ArrangeAutoDecorator();
                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.RemoveSlantInAutoConnection();
            }
            catch { }
        }
        #endregion
    }
}

// In this build only the members that DiagnosticView lacks are compiled from this file; the others repeat DiagnosticView members or cannot compile here (README), and stay out under #if DIAGNOSTICVIEW_EARLIER.
#region using directives
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using Microsoft.Office.Interop.Excel;
using System.Net.Sockets;
using System.Reflection.Emit;
//using Honeywell.Firewall;
//using Honeywell.ThirdParty.CommonUtilities;
//using ALTASLib;
//using Honeywell.PlantMonEditor;
#endregion

namespace Honeywell.WirelessTool.DiagnosticView
{
public partial class DiagnosticPlugin : IWirelessViewPlugin, ToolFramework.IPlugin, ToolFramework.IMgr, ToolFramework.ILocalizable, ToolFramework.IHandler, IDisposable
    {
        /// <summary>
        /// Loads the NetworkTopology entity under DiagnosticView from the project. Any exception is
        /// swallowed, so the caller sees no error and the earlier entCurrentNetworkTopology value
        /// may remain.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        public void ReadNetworkTopologyEntity()
        {
            try
            {
                // Without a root entity and collection, nothing is loaded and the current topology
                // stays unchanged.
                if( m_objRootEntity != null && m_objRootEntity.EntityCollection != null)
                {
                    entCurrentNetworkTopology = m_objRootEntity.EntityCollection.GetEntity("DiagnosticView").EntityCollection.GetEntity("NetworkTopology");
                    m_objIProjectMgr.LoadEntity(ref entCurrentNetworkTopology);
                }
            }
            catch
            {
                
            }
        }
#endif
        /// <summary>
        /// Returns false on any parse failure, so the caller can retry with the next entity.
        /// nHopCountReadFromProject is set as a side effect, and it is assigned before the
        /// remaining fields, so a later failure still leaves the new hop count in place.
        /// </summary>
        private bool ExtractCommonPropertiesFromAnEntity(ToolFramework.Entity objEntity)
        {
            try
            {
                objCommonProperties = new CommonProperties();
                objCommonProperties.strNetworkID = GetAMergedProperty(objEntity.GetPropertyValue("NetworkID"), MergedProperties.NETWORK_ID);
                // The hop count is packed inside the NetworkID property, not stored on its own. A
                // missing or non-numeric part throws, and extraction then counts as failed.
                nHopCountReadFromProject = Int32.Parse(GetAMergedProperty(objEntity.GetPropertyValue("NetworkID"),MergedProperties.MAX_HOP_COUNT)); 
                objCommonProperties.strDeviceCount = objEntity.GetPropertyValue("DeviceCount");
                objCommonProperties.strMeshNetworkType = objEntity.GetPropertyValue("MeshNetworkType");
                objCommonProperties.strBuildNumber = objEntity.GetPropertyValue("BuildNumber");
                objCommonProperties.strEndToEndLatency = objEntity.GetPropertyValue("EndLatency");
                // Channels are stored in a compact merged form and expanded here. Saving trims
                // them back with GetFrequencyChannelsTrimmedString, so the two must stay inverse.
                objCommonProperties.strFrequencyChannels = ExpandFrequencyChannelsMergedString(objEntity.GetPropertyValue("FrequencyChannel"));
                objCommonProperties.strNetworkCapacity = objEntity.GetPropertyValue("NetworkCapacity");
                objCommonProperties.strSuperFrameDuration = objEntity.GetPropertyValue("SuperFrameDuration");
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Appends gateway and device entities to lstNetworkTopologyEntities without clearing it
        /// first, so calling it twice lists them twice.
        /// </summary>
        internal void ListAllDeviceEntities()
        {
            if (entCurrentNetworkTopology != null)
            {
                if (entCurrentNetworkTopology.EntityCollection != null)
                {
                    foreach (ToolFramework.Entity objEntity in entCurrentNetworkTopology.EntityCollection)
                    {
                        if (objEntity.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode
                            || objEntity.EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
                        {
                            lstNetworkTopologyEntities.Add(objEntity);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds one table row per entity in the topology collection, whatever its type, and then
        /// fills in missing parent serial numbers.
        /// </summary>
        internal void ReadEntitiesValuesIntoDatatable()
        {
            if (entCurrentNetworkTopology != null)
            {
                if (entCurrentNetworkTopology.EntityCollection != null)
                {
                    bool bCommonPropertiesRead = false;
                    foreach (ToolFramework.Entity objEntity in entCurrentNetworkTopology.EntityCollection)
                    {
                        // Common network settings are taken from the first entity whose extraction
                        // succeeds. A failed attempt leaves the flag false, so the next entity is
                        // tried. If none succeeds, objCommonProperties holds whatever the last
                        // failed attempt managed to set before throwing.
                        if (!bCommonPropertiesRead)
                        {
                            bCommonPropertiesRead = ExtractCommonPropertiesFromAnEntity(objEntity);
                        }
                        // The row is appended before parsing so that all cells can be addressed as
                        // Count - 1. If any parse below throws, the catch removes this same row,
                        // so a partly filled device never stays in the table.
                        dtNetworkTopology.Rows.Add();
                        try
                        {
                             // An entity with no SlotNumber still keeps its empty row, because
                             // nothing here throws for it. Later passes treat such rows as blank,
                             // for example the empty-slot check in SaveNonSavedInfoIntoEntities.
                             if (objEntity.GetPropertyValue("SlotNumber") != null && !objEntity.GetPropertyValue("SlotNumber").Equals(String.Empty))
                            {
                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.SlotNumber] = objEntity.GetPropertyValue("SlotNumber");
                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.SLCAddress] = (objEntity.GetPropertyValue("SLCAddress"));
                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.NumberOfNotJoinedDevices] = (objEntity.GetPropertyValue("NumberOfNotJoinedDevices"));
                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.NotJoinedDevicesCommaSeparatedInfo] = (objEntity.GetPropertyValue("NotJoinedDevicesCommaSeparatedInfo"));
                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.DeviceCount] = (objEntity.GetPropertyValue("DeviceCount"));
                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.MeshNetworkType] = (objEntity.GetPropertyValue("MeshNetworkType"));
                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.BuildNumber] = (objEntity.GetPropertyValue("BuildNumber"));
                                // Battery life is likewise unpacked from the merged NetworkID
                                // property.
                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.BatteryLife] = (GetAMergedProperty(objEntity.GetPropertyValue("NetworkID"), MergedProperties.BATTERY_LIFE));
                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.FieldDeviceSerialNumber] = (objEntity.GetPropertyValue("SerialNumber"));
                                // The stored DeviceType text is turned into a NodeType value. The
                                // LRT check below parses this cell back as an integer.
                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.NodeType] = GetNodeTypeValueFromString(objEntity.GetPropertyValue("DeviceType"));
                                if (objEntity.GetPropertyValue("ChildSlot1") != null && !objEntity.GetPropertyValue("ChildSlot1").Equals(String.Empty))
                                {
                                    // Slot and RSSI must be integers. A non-numeric RSSI with a
                                    // present slot throws, and the whole device row is dropped.
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child1SlotNumber] = Int32.Parse(objEntity.GetPropertyValue("ChildSlot1"));
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child1RSSIValue] = Int32.Parse(objEntity.GetPropertyValue("ChildRSSI1"));
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child1SerialNumber] = (objEntity.GetPropertyValue("ChildAddress1"));
                                }
                                if (objEntity.GetPropertyValue("ChildSlot2") != null && !objEntity.GetPropertyValue("ChildSlot2").Equals(String.Empty))
                                {
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child2SlotNumber] = Int32.Parse(objEntity.GetPropertyValue("ChildSlot2"));
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child2RSSIValue] = Int32.Parse(objEntity.GetPropertyValue("ChildRSSI2"));
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child2SerialNumber] = (objEntity.GetPropertyValue("ChildAddress2"));

                                }
                                if (objEntity.GetPropertyValue("ChildSlot3") != null && !objEntity.GetPropertyValue("ChildSlot3").Equals(String.Empty))
                                {
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child3SlotNumber] = Int32.Parse(objEntity.GetPropertyValue("ChildSlot3"));
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child3RSSIValue] = Int32.Parse(objEntity.GetPropertyValue("ChildRSSI3"));
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child3SerialNumber] = (objEntity.GetPropertyValue("ChildAddress3"));
                                }
                                if (objEntity.GetPropertyValue("ChildSlot4") != null && !objEntity.GetPropertyValue("ChildSlot4").Equals(String.Empty))
                                {
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child4SlotNumber] = Int32.Parse(objEntity.GetPropertyValue("ChildSlot4"));
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child4RSSIValue] = Int32.Parse(objEntity.GetPropertyValue("ChildRSSI4"));
                                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Child4SerialNumber] = (objEntity.GetPropertyValue("ChildAddress4"));
                                }
                                // LRT rows never get parent columns filled, so a parent link
                                // stored on an LRT entity is not loaded. This parse also relies on
                                // NodeType holding an integer; anything else throws and the catch
                                // below drops the whole row.
                                if (!(Int32.Parse(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.NodeType].ToString()) == (int)NodeType.LRT))
                                {
                                    if (objEntity.GetPropertyValue("ParentSlot1") != null && !objEntity.GetPropertyValue("ParentSlot1").Equals(String.Empty))
                                    {
                                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Parent1SlotNumber] = Int32.Parse(objEntity.GetPropertyValue("ParentSlot1"));
                                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Parent1RSSIValue] = Int32.Parse(objEntity.GetPropertyValue("ParentRSSI1"));
                                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Parent1SerialNumber] = (objEntity.GetPropertyValue("ParentAddress1"));
                                    }
                                    if (objEntity.GetPropertyValue("ParentSlot2") != null && !objEntity.GetPropertyValue("ParentSlot2").Equals(String.Empty))
                                    {
                                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Parent2SlotNumber] = Int32.Parse(objEntity.GetPropertyValue("ParentSlot2"));
                                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Parent2RSSIValue] = Int32.Parse(objEntity.GetPropertyValue("ParentRSSI2"));
                                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Parent2SerialNumber] = (objEntity.GetPropertyValue("ParentAddress2"));
                                    }
                                    // The third parent is read only for CLASSA networks and
                                    // depends on the global mesh type already being set.
                                    if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                                    {
                                        if (objEntity.GetPropertyValue("ParentSlot3") != null && !objEntity.GetPropertyValue("ParentSlot3").Equals(String.Empty))
                                        {
                                            
                                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Parent3SlotNumber] = Int32.Parse(objEntity.GetPropertyValue("ParentSlot3"));
                                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Parent3RSSIValue] = Int32.Parse(objEntity.GetPropertyValue("ParentRSSI3"));
                                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][(int)enDiagnosticColumn.Parent3SerialNumber] = (objEntity.GetPropertyValue("ParentAddress3"));
                                            
                                        }
                                    }
                                }
                            }
                            }
                        catch
                        {
                            dtNetworkTopology.Rows.RemoveAt(dtNetworkTopology.Rows.Count - 1);
                        }
                    }
                    // This runs only after every row exists, because a parent's serial number is
                    // looked up from the row of the parent's slot, and that row may come later in
                    // the collection.
                    FillParentSerialNumbers();
                }
            }
        }
        /// <summary>
        /// Fills only empty parent serial cells from the parent's slot. Serial numbers read from
        /// the entity are never overwritten.
        /// </summary>
        private void FillParentSerialNumbers()
        {
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
            {
                for (int nIndex = 0; nIndex < dtNetworkTopology.Rows.Count; nIndex++)
                {
                    if (dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SlotNumber] != null
                        && !dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SlotNumber].ToString().Equals(String.Empty))
                    {
                        if(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SerialNumber] == null
                            || dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SerialNumber].ToString().Equals(String.Empty))
                        {
                            dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SerialNumber] = GetSerialNumberBySlotNumber(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SlotNumber].ToString());
                        }
                    }
                    if (dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SlotNumber] != null
                        && !dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SlotNumber].ToString().Equals(String.Empty))
                    {
                        if (dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SerialNumber] == null
                            || dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SerialNumber].ToString().Equals(String.Empty))
                        {
                            dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SerialNumber] = GetSerialNumberBySlotNumber(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SlotNumber].ToString());
                        }
                    }
                    if (dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SlotNumber] != null
                        && !dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SlotNumber].ToString().Equals(String.Empty))
                    {
                        if (dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SerialNumber] == null
                            || dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SerialNumber].ToString().Equals(String.Empty))
                        {
                            dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SerialNumber] = GetSerialNumberBySlotNumber(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SlotNumber].ToString());
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns -1 for a missing, non-numeric or out-of-range value.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private int GetIntPropertyOfAnEntity(ToolFramework.Entity objEntity, string strPropertyName)
        {
            try
            {
                string strValue = objEntity.GetPropertyValue(strPropertyName);
                return Int32.Parse(strValue);
            }
            catch { }
            return -1;     // Not 0, since 0 may be a valid channel, as well as the slot number for Not Equipped or Unknown.
        }
        /// <summary>
        /// Parses as byte, so the accepted range is 0..255. "256" or "-1" gives the -1 fallback,
        /// which is returned as int because byte cannot hold it.
        /// </summary>
        private int GetBytePropertyOfAnEntity(ToolFramework.Entity objEntity, string strPropertyName)
        {
            try
            {
                string strValue = objEntity.GetPropertyValue(strPropertyName);
                return byte.Parse(strValue);
            }
            catch { }
            return -1;     // Not 0, since 0 may be a valid channel, as well as the slot number for Not Equipped or Unknown.
        }
        /// <summary>
        /// Writes table rows back into lstBRISARIAEntities and adds them to the topology entity. It does
        /// nothing unless the entity, project manager, entity list and table are all present and
        /// non-empty.
        /// </summary>
        private void SaveNonSavedInfoIntoEntities()
        {
            if (entCurrentNetworkTopology != null && m_objIProjectMgr != null && lstBRISARIAEntities != null && lstBRISARIAEntities.Count > 0 && dtNetworkTopology != null && dtNetworkTopology.Rows.Count > 0)
            {
                //re-write all entities
                for (int nIndex = 0; nIndex < dtNetworkTopology.Rows.Count; nIndex++)
                {
                    string strSlotNumber = (dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.SlotNumber].ToString());
                    // Rows with an empty slot have no entity to update and are skipped.
                    if (strSlotNumber != String.Empty)
                    {
                        // Entities are matched by slot first and by serial number only as a
                        // fallback. With duplicate slots, Find returns the first match, so one
                        // entity can be rewritten by several rows.
                        ToolFramework.Entity objEntity = lstBRISARIAEntities.Find(delegate(ToolFramework.Entity entity) { return entity.GetPropertyValue("SlotNumber").Equals(strSlotNumber); });
                        if (objEntity == null)
                        {
                            string strSerialNumber = dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.FieldDeviceSerialNumber].ToString();
                            objEntity = lstBRISARIAEntities.Find(delegate(ToolFramework.Entity entity) { return entity.GetPropertyValue("SerialNumber").Equals(strSerialNumber); });
                        }
                        if (objEntity == null)
                        {
                            // A row with no matching entity aborts the whole save. Entities
                            // already rewritten keep their new values, but none are re-added to
                            // the parent.
                            throw new Exception(ControlStrings.DATA_ERROR);
                        }
                        // byte.Parse means the stored slot must fit 0..255. A slot of "300" throws
                        // an OverflowException here and aborts the rest of the save, including the
                        // re-add loop below.
                        objEntity.SetPropertyValue("SlotNumber", GetPropertyNameForADevice(byte.Parse(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.SlotNumber].ToString()),
                            dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.FieldDeviceSerialNumber].ToString()));
                        try
                        {
                            // The cast to byte needs the cell to hold a boxed byte. An int or
                            // string there throws, and the catch below sets NodeType to NA, which
                            // fixes the cell type for the later casts.
                            if((byte)(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType]) == (byte)NodeType.NA)
                            {
                                GetDeviceTypeFromSerialNumber(ref dtNetworkTopology, nIndex);
                            }
                            // An NA node type is not LRT, so it takes the GetDeviceState path.
                            if (Int32.Parse(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType].ToString()) == (int)NodeType.LRT)
                            {
                                objEntity.SetPropertyValue("DeviceState", objCommonProperties.strLRTStatus);
                            }
                            else
                            {
                                objEntity.SetPropertyValue("DeviceState", GetDeviceState(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.SlotNumber].ToString()));
                            }
                        }
                        catch
                        {
                            // From here on NodeType is NA, so the LRT branch below is never taken
                            // and DeviceState always comes from GetDeviceState.
                            dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType] = (byte)NodeType.NA;
                            if (Int32.Parse(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType].ToString()) == (int)NodeType.LRT)
                            {
                                objEntity.SetPropertyValue("DeviceState", objCommonProperties.strLRTStatus);
                            }
                            else
                            {
                                objEntity.SetPropertyValue("DeviceState", GetDeviceState(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.SlotNumber].ToString()));
                            }
                        }
                        // A second attempt to resolve an NA type from the serial number. The first
                        // attempt may have been skipped because the try block threw before
                        // reaching it.
                        if((byte)(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType]) == (byte)NodeType.NA)
                        {
                            GetDeviceTypeFromSerialNumber(ref dtNetworkTopology, nIndex);
                        }
                        // NA is stored through the explicit NA string, while other types go
                        // through the integer parse.
                        if ((byte)dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType] == (byte)NodeType.NA)
                        {
                            objEntity.SetPropertyValue("DeviceType", GetNodeTypeString((int)NodeType.NA));
                        }
                        else
                        {
                            objEntity.SetPropertyValue("DeviceType", GetNodeTypeString(Int32.Parse(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType].ToString())));
                        }
                        objEntity.SetPropertyValue("NetworkState", objCommonProperties.strNetworkState);
                        //child1
                        if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child1SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                        {
                            objEntity.SetPropertyValue("ChildAddress1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child1SerialNumber].ToString());
                            objEntity.SetPropertyValue("ChildRSSI1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child1RSSIValue].ToString());
                            objEntity.SetPropertyValue("ChildSlot1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child1SlotNumber].ToString());
                        }
                        else
                        {
                            objEntity.SetPropertyValue("ChildAddress1", String.Empty);
                            objEntity.SetPropertyValue("ChildRSSI1", String.Empty);
                            objEntity.SetPropertyValue("ChildSlot1", String.Empty);
                        }
                        //child2
                        if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child2SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                        {
                            objEntity.SetPropertyValue("ChildAddress2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child2SerialNumber].ToString());
                            objEntity.SetPropertyValue("ChildRSSI2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child2RSSIValue].ToString());
                            objEntity.SetPropertyValue("ChildSlot2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child2SlotNumber].ToString());
                        }
                        else
                        {
                            objEntity.SetPropertyValue("ChildAddress2", String.Empty);
                            objEntity.SetPropertyValue("ChildRSSI2", String.Empty);
                            objEntity.SetPropertyValue("ChildSlot2", String.Empty);
                        }
                        //child3
                        if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child3SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                        {
                            objEntity.SetPropertyValue("ChildAddress3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child3SerialNumber].ToString());
                            objEntity.SetPropertyValue("ChildRSSI3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child3RSSIValue].ToString());
                            objEntity.SetPropertyValue("ChildSlot3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child3SlotNumber].ToString());
                        }
                        else
                        {
                            objEntity.SetPropertyValue("ChildAddress3", String.Empty);
                            objEntity.SetPropertyValue("ChildRSSI3", String.Empty);
                            objEntity.SetPropertyValue("ChildSlot3", String.Empty);
                        }
                        //child4
                        if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child4SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                        {
                            objEntity.SetPropertyValue("ChildAddress4", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child4SerialNumber].ToString());
                            objEntity.SetPropertyValue("ChildRSSI4", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child4RSSIValue].ToString());
                            objEntity.SetPropertyValue("ChildSlot4", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child4SlotNumber].ToString());
                        }
                        else
                        {
                            objEntity.SetPropertyValue("ChildAddress4", String.Empty);
                            objEntity.SetPropertyValue("ChildRSSI4", String.Empty);
                            objEntity.SetPropertyValue("ChildSlot4", String.Empty);
                        }
                        try
                        {
                            if((byte)(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType]) == (byte)NodeType.NA)
                            {
                                GetDeviceTypeFromSerialNumber(ref dtNetworkTopology, nIndex);
                            }
                            // The parsed value is discarded. The call only checks that NodeType is
                            // numeric, so the catch can reset it to NA before the parent section
                            // parses it again.
                            Int32.Parse(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType].ToString());
                        }
                        catch
                        {
                            dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType] = (byte)NodeType.NA;
                        }
                            // LRT entities keep whatever parent properties they already had,
                            // because this block neither writes nor clears them.
                            if (dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType] != null && Int32.Parse(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType].ToString()) != (int)NodeType.LRT)
                            {
                                //parent1
                                if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                                {
                                    objEntity.SetPropertyValue("ParentAddress1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SerialNumber].ToString());
                                    objEntity.SetPropertyValue("ParentRSSI1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1RSSIValue].ToString());
                                    objEntity.SetPropertyValue("ParentSlot1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SlotNumber].ToString());
                                }
                                else
                                {
                                    objEntity.SetPropertyValue("ParentAddress1", String.Empty);
                                    objEntity.SetPropertyValue("ParentRSSI1", String.Empty);
                                    objEntity.SetPropertyValue("ParentSlot1", String.Empty);
                                }
                                //parent2
                                if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                                {
                                    objEntity.SetPropertyValue("ParentAddress2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SerialNumber].ToString());
                                    objEntity.SetPropertyValue("ParentRSSI2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2RSSIValue].ToString());
                                    objEntity.SetPropertyValue("ParentSlot2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SlotNumber].ToString());
                                }
                                else
                                {
                                    objEntity.SetPropertyValue("ParentAddress2", String.Empty);
                                    objEntity.SetPropertyValue("ParentRSSI2", String.Empty);
                                    objEntity.SetPropertyValue("ParentSlot2", String.Empty);
                                }
                                //parent3
                                if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                                {
                                    if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                                    {
                                        objEntity.SetPropertyValue("ParentAddress3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SerialNumber].ToString());
                                        objEntity.SetPropertyValue("ParentRSSI3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3RSSIValue].ToString());
                                        objEntity.SetPropertyValue("ParentSlot3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SlotNumber].ToString());
                                    }
                                    else
                                    {
                                        objEntity.SetPropertyValue("ParentAddress3", String.Empty);
                                        objEntity.SetPropertyValue("ParentRSSI3", String.Empty);
                                        objEntity.SetPropertyValue("ParentSlot3", String.Empty);
                                    }
                                }
                            }

                        objEntity.SetPropertyValue("BuildNumber", objCommonProperties.strBuildNumber);
                        objEntity.SetPropertyValue("SerialNumber", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.FieldDeviceSerialNumber].ToString());
                        objEntity.SetPropertyValue("SuperFrameDuration", objCommonProperties.strSuperFrameDuration);
                        objEntity.SetPropertyValue("EndLatency", objCommonProperties.strEndToEndLatency);
                        objEntity.SetPropertyValue("NetworkCapacity", objCommonProperties.strNetworkCapacity);
                        // DeviceCount is overwritten further down with the per-row value, so the
                        // row value is the one that is kept.
                        objEntity.SetPropertyValue("DeviceCount", objCommonProperties.strDeviceCount);
                        objEntity.SetPropertyValue("MeshNetworkType", objCommonProperties.strMeshNetworkType);
                        objEntity.SetPropertyValue("SLCAddress", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.SLCAddress].ToString());
                        objEntity.SetPropertyValue("NumberOfNotJoinedDevices", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NumberOfNotJoinedDevices].ToString());
                        objEntity.SetPropertyValue("NotJoinedDevicesCommaSeparatedInfo", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NotJoinedDevicesCommaSeparatedInfo].ToString());
                        // This replaces the shared DeviceCount written above. Keep this line after
                        // that one if the per-row count must win.
                        objEntity.SetPropertyValue("DeviceCount", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.DeviceCount].ToString());
                        objEntity.SetPropertyValue("BuildNumber", objCommonProperties.strBuildNumber);
                        objEntity.SetPropertyValue("FrequencyChannel", GetFrequencyChannelsTrimmedString(objCommonProperties.strFrequencyChannels));
                        // The max hop count is merged in as well, so it is kept when the topology is read back from the file.
                        objEntity.SetPropertyValue("NetworkID", MergeProperties(GetMaxHopCount(), dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.BatteryLife].ToString(), objCommonProperties.strNetworkID));
                    }
                }

                //add all entities again
                for (int nIndex = 0; nIndex < lstBRISARIAEntities.Count; nIndex++)
                {
                    // Every entity is re-added, including entities no row touched. The list is
                    // deduplicated by RemoveRepeatedEntities, which keeps duplicates from being
                    // added twice if it runs first.
                    m_objIProjectMgr.AddToParent(lstBRISARIAEntities[nIndex], entCurrentNetworkTopology);
                }
            }
        }
        /// <summary>
        /// A lighter save for live data. It looks entities up by slot only, without the
        /// serial-number fallback, and it does not reset NodeType to NA on bad input, so a
        /// non-numeric NodeType throws out of this method. It also does not re-add entities to the
        /// parent.
        /// </summary>
        private void SaveNonSavedInfoIntoEntitiesForLiveEvents()
        {
            if (entCurrentNetworkTopology != null && m_objIProjectMgr != null && lstBRISARIAEntities != null && lstBRISARIAEntities.Count > 0 && dtNetworkTopology != null && dtNetworkTopology.Rows.Count > 0)
            {
                //re-write all entities
                for (int nIndex = 0; nIndex < dtNetworkTopology.Rows.Count; nIndex++)
                {
                    string strSlotNumber = dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.SlotNumber].ToString();
                    // Unlike the other save path, rows with an empty slot are not skipped. Such a
                    // row matches only an entity whose SlotNumber is also empty, and otherwise the
                    // save aborts.
                    ToolFramework.Entity objEntity = lstBRISARIAEntities.Find(delegate(ToolFramework.Entity entity) { return entity.GetPropertyValue("SlotNumber").Equals(strSlotNumber); });
                    if (objEntity == null)
                    {
                        throw new Exception(ControlStrings.DATA_ERROR);
                    }
                    // The slot is written as plain row text here, not through
                    // GetPropertyNameForADevice as in SaveNonSavedInfoIntoEntities.
                    objEntity.SetPropertyValue("SlotNumber",dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.SlotNumber].ToString());
                    objEntity.SetPropertyValue("SLCAddress", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.SLCAddress].ToString());
                    objEntity.SetPropertyValue("NumberOfNotJoinedDevices", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NumberOfNotJoinedDevices].ToString());
                    objEntity.SetPropertyValue("NotJoinedDevicesCommaSeparatedInfo", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NotJoinedDevicesCommaSeparatedInfo].ToString());
                    objEntity.SetPropertyValue("DeviceCount", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.DeviceCount].ToString());
                    // MeshNetworkType comes from the row here, while the file save path uses the
                    // shared common value.
                    objEntity.SetPropertyValue("MeshNetworkType", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.MeshNetworkType].ToString());
                    if(Int32.Parse(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType].ToString()) == (int)NodeType.LRT)
                    {
                        objEntity.SetPropertyValue("DeviceState",objCommonProperties.strLRTStatus);
                    }
                    else
                    {
                        objEntity.SetPropertyValue("DeviceState", GetDeviceState(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.SlotNumber].ToString()));
                    }
                    objEntity.SetPropertyValue("DeviceType", GetNodeTypeString(Int32.Parse(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType].ToString())));
                    objEntity.SetPropertyValue("NetworkState", objCommonProperties.strNetworkState);
                    //child1
                    if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child1SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                    {
                        objEntity.SetPropertyValue("ChildAddress1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child1SerialNumber].ToString());
                        objEntity.SetPropertyValue("ChildRSSI1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child1RSSIValue].ToString());
                        objEntity.SetPropertyValue("ChildSlot1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child1SlotNumber].ToString());
                    }
                    else
                    {
                        objEntity.SetPropertyValue("ChildAddress1", String.Empty);
                        objEntity.SetPropertyValue("ChildRSSI1", String.Empty);
                        objEntity.SetPropertyValue("ChildSlot1", String.Empty);
                    }
                    //child2
                    if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child2SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                    {
                        objEntity.SetPropertyValue("ChildAddress2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child2SerialNumber].ToString());
                        objEntity.SetPropertyValue("ChildRSSI2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child2RSSIValue].ToString());
                        objEntity.SetPropertyValue("ChildSlot2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child2SlotNumber].ToString());
                    }
                    else
                    {
                        objEntity.SetPropertyValue("ChildAddress2", String.Empty);
                        objEntity.SetPropertyValue("ChildRSSI2", String.Empty);
                        objEntity.SetPropertyValue("ChildSlot2", String.Empty);
                    }
                    //child3
                    if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child3SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                    {
                        objEntity.SetPropertyValue("ChildAddress3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child3SerialNumber].ToString());
                        objEntity.SetPropertyValue("ChildRSSI3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child3RSSIValue].ToString());
                        objEntity.SetPropertyValue("ChildSlot3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child3SlotNumber].ToString());
                    }
                    else
                    {
                        objEntity.SetPropertyValue("ChildAddress3", String.Empty);
                        objEntity.SetPropertyValue("ChildRSSI3", String.Empty);
                        objEntity.SetPropertyValue("ChildSlot3", String.Empty);
                    }
                    //child4
                    if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child4SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                    {
                        objEntity.SetPropertyValue("ChildAddress4", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child4SerialNumber].ToString());
                        objEntity.SetPropertyValue("ChildRSSI4", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child4RSSIValue].ToString());
                        objEntity.SetPropertyValue("ChildSlot4", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Child4SlotNumber].ToString());
                    }
                    else
                    {
                        objEntity.SetPropertyValue("ChildAddress4", String.Empty);
                        objEntity.SetPropertyValue("ChildRSSI4", String.Empty);
                        objEntity.SetPropertyValue("ChildSlot4", String.Empty);
                    }
                    if (!(Int32.Parse(dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.NodeType].ToString()) == (int)NodeType.LRT))
                    {
                        //parent1
                        if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                        {
                            objEntity.SetPropertyValue("ParentAddress1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SerialNumber].ToString());
                            objEntity.SetPropertyValue("ParentRSSI1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1RSSIValue].ToString());
                            objEntity.SetPropertyValue("ParentSlot1", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent1SlotNumber].ToString());
                        }
                        else
                        {
                            objEntity.SetPropertyValue("ParentAddress1", String.Empty);
                            objEntity.SetPropertyValue("ParentRSSI1", String.Empty);
                            objEntity.SetPropertyValue("ParentSlot1", String.Empty);
                        }
                        //parent2
                        if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                        {
                            objEntity.SetPropertyValue("ParentAddress2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SerialNumber].ToString());
                            objEntity.SetPropertyValue("ParentRSSI2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2RSSIValue].ToString());
                            objEntity.SetPropertyValue("ParentSlot2", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent2SlotNumber].ToString());
                        }
                        else
                        {
                            objEntity.SetPropertyValue("ParentAddress2", String.Empty);
                            objEntity.SetPropertyValue("ParentRSSI2", String.Empty);
                            objEntity.SetPropertyValue("ParentSlot2", String.Empty);
                        }
                        //parent3
                        if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                        {
                            if (!dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SlotNumber].ToString().Equals(((int)NodeSlots.NOT_EQUIPPED).ToString()))
                            {
                                objEntity.SetPropertyValue("ParentAddress3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SerialNumber].ToString());
                                objEntity.SetPropertyValue("ParentRSSI3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3RSSIValue].ToString());
                                objEntity.SetPropertyValue("ParentSlot3", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.Parent3SlotNumber].ToString());
                            }
                            else
                            {
                                objEntity.SetPropertyValue("ParentAddress3", String.Empty);
                                objEntity.SetPropertyValue("ParentRSSI3", String.Empty);
                                objEntity.SetPropertyValue("ParentSlot3", String.Empty);
                            }
                        }
                    }
                    objEntity.SetPropertyValue("BuildNumber", objCommonProperties.strBuildNumber);
                    objEntity.SetPropertyValue("SerialNumber", dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.FieldDeviceSerialNumber].ToString());                
                    objEntity.SetPropertyValue("SuperFrameDuration", objCommonProperties.strSuperFrameDuration);
                    objEntity.SetPropertyValue("EndLatency", objCommonProperties.strEndToEndLatency);
                    objEntity.SetPropertyValue("NetworkCapacity", objCommonProperties.strNetworkCapacity);
                    objEntity.SetPropertyValue("FrequencyChannel", GetFrequencyChannelsTrimmedString(objCommonProperties.strFrequencyChannels));
                    // The max hop count is merged in as well, so it is kept when the topology is read back from the file.
                    objEntity.SetPropertyValue("NetworkID",MergeProperties(GetMaxHopCount(), dtNetworkTopology.Rows[nIndex][(int)enDiagnosticColumn.BatteryLife].ToString(),objCommonProperties.strNetworkID));
                }
            }
        }
        /// <summary>
        /// Keeps the first entity for each KeyValue and preserves the list order. The check scans
        /// the new list for each entity, so the cost grows with the square of the count.
        /// </summary>
        private void RemoveRepeatedEntities()
        {
            // The loop works on a copy, and the field is replaced only after it finishes.
            List<ToolFramework.Entity> lstCurrentEntities = new List<ToolFramework.Entity>(lstBRISARIAEntities);
            List<ToolFramework.Entity> lstNewEntities = new List<ToolFramework.Entity>();
            foreach (ToolFramework.Entity ent in lstCurrentEntities)
            {
                if (!lstNewEntities.Exists(delegate(ToolFramework.Entity enityInList) { return enityInList.KeyValue.Equals(ent.KeyValue); }))
                {
                    lstNewEntities.Add(ent);
                }
            }
            lstBRISARIAEntities = new List<ToolFramework.Entity>(lstNewEntities);
            // Removal of repeated entities in the current entity collection
            ToolFramework.EntityCollection objSrc = new ToolFramework.EntityCollection();
            objSrc = entCurrentNetworkTopology.EntityCollection;
            ToolFramework.EntityCollection objDest = new ToolFramework.EntityCollection();
            // Duplicates here are decided by the collection's Contains, which may compare
            // differently from the KeyValue test above.
            foreach(ToolFramework.Entity ent in objSrc)
            {
                if (!objDest.Contains(ent))
                    objDest.Add(ent);
            }
            // The topology entity gets a new collection object, so anyone holding the old
            // collection no longer sees changes made through the entity.
            entCurrentNetworkTopology.EntityCollection = objDest;
        }
#endif
  }
}

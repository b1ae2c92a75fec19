/*
 * Handles device selection and right-click diagnostics on a wireless mesh topology view, working
 * from the shared dtNetworkTopology table (one row per slot, with parent and child columns), the
 * lstNetworkTopologyEntities drawn on screen and the lstNetworkStatsPair link statistics. A
 * right-click runs OnRightClickingADevice, which first requires valid network statistics. It then
 * counts the device's parents to test its class guidelines and marks its image. When the
 * guidelines fail, it draws dotted lines to candidate parents. The remaining helpers format serial
 * numbers, look up weak links, count relations between rows and keep SLC addresses in step between
 * entities and table rows.
 */
using System;
using System.Collections.Generic;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
//using Honeywell.WirelessTool.DiagnosticView.Properties;
using System.Windows.Forms;
//using WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.Common;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        /// <summary>
        /// Returns the entity the selection is now based on: a non-null argument replaces the
        /// stored selection, a null one falls back to it, and if both are null the property read
        /// throws, the catch swallows it and null is returned.
        /// </summary>
        public Entity HandleClickingWhenEntityIsNotNull(Entity ent)
        {
            try
            {
                // The buttons are sampled at call time, so this records which mouse buttons were
                // down during this click.
                enumMouseButtonsClicked = Control.MouseButtons;
                if (ent != null)
                {
                    m_objSelectedEntity = ent;
                }
                else
                {
                    ent = m_objSelectedEntity;
                }
               
                string strSerialNumber = ent.GetPropertyValue("SerialNumber");
   
                // Entities without a serial number keep the selection but skip the properties and
                // relationships refresh.
                if (strSerialNumber != null && strSerialNumber != string.Empty)
                {
                    // For slot "200" the serial number is the key. For every other slot the
                    // UniqueID is the key; m_objSelectedEntity already equals ent here, so it is
                    // ent's own UniqueID.
                    if (ent.GetPropertyValue("SlotNumber") == "200") //WLAN slot
                        UpdatePropertiesFormAndRelationships(true, strSerialNumber, ent);
                    else
                        UpdatePropertiesFormAndRelationships(false, m_objSelectedEntity.GetPropertyValue("UniqueID"), ent);                 
                }
            }
            catch (Exception _e)
            {
            }
            return ent;
        }
        /// <summary>
        /// Sets the device image to match the guideline result, so every call changes the image,
        /// and returns true when the guidelines are met.
        /// </summary>
        private bool ConsiderClassSpecificGuidelinesForSelectedDevice(EntityEventArgs args)
        {
            if(CheckIfDeviceMeetsClassGuidelines(args)==false)//guidelines are not met
            {
                ChangeImage(args, ImageType.CLASS_GUIDELINES_NOT_MET);
                return false;
            }
            ChangeImage(args, ImageType.NORMAL);//guidelines are met
            return true;
        }
        /// <summary>
        /// Order matters: valid statistics are required first, a device that meets its guidelines
        /// ends the flow, and only a failing device gets candidate parents drawn, with an
        /// information message when none could be drawn.
        /// </summary>
        private void OnRightClickingADevice(EntityEventArgs args)
        {
            if (bIsNetworkStatsDataValid == false)//data is not valid
            { 
                DisplayMessageToUser____MOVED("Network statistics data is not present or is invalid. Please retrieve Advanced Statistics.", DisplayMessageType____MOVED.ERROR);
                bRightClickInfoNotPresentMessageDisplayed = true;
                // The force flag is raised only for the duration of EnableDisableButtons, so that
                // refresh enables the Advanced Statistics button and later refreshes go back to
                // normal rules.
                bForcefullyEnableAdvanceStatsButton = true;
                EnableDisableButtons();
                bForcefullyEnableAdvanceStatsButton = false;
                return;
            }

            if (ConsiderClassSpecificGuidelinesForSelectedDevice(args) == true)//motes guidelines are met
                return;
    
            if (ConsiderPotentialParents(args) == false)// potential parents logic (not target parent)
                DisplayMessageToUser____MOVED(PopupMessages____MOVED.CLASS_GUIDELINES_NOT_MET, DisplayMessageType____MOVED.INFORMATION);    
        }   
        /// <summary>
        /// Finds the first statistics pair linking the two serials in either order and reports
        /// whether its RSSI is strictly below the weak-link threshold; later pairs for the same
        /// devices are never consulted, and no match gives false.
        /// </summary>
        private bool IsAConsiderableWeakLink(string strSerial1, string strSerial2)
        {
            if (lstNetworkStatsPair != null)
            {
                for (int i = 0; i < lstNetworkStatsPair.Count; i++)
                {
                    // Only the stored serials pass through FormatSerialNumber, so the arguments
                    // must already be in that formatted form or they will not match.
                    if ((FormatSerialNumber(lstNetworkStatsPair[i].strDeviceSerialNumber1).Equals(strSerial1) == true && FormatSerialNumber(lstNetworkStatsPair[i].strDeviceSerialNumber2).Equals(strSerial2)==true) ||
                    (FormatSerialNumber(lstNetworkStatsPair[i].strDeviceSerialNumber2).Equals(strSerial1)  == true && FormatSerialNumber(lstNetworkStatsPair[i].strDeviceSerialNumber1).Equals(strSerial2)==true) )
                    {
                        if (lstNetworkStatsPair[i].nRSSI < DiagnosticsGlobal.WEAK_LINK_THRESHOLD_RSSI)
                            return true;
                        else
                            return false;
                    }
                }
            }
            return false;
        }
     
        /// <summary>
        /// Brings a serial number to exactly nStatSerialNumberDisplayDigits characters. With 8
        /// digits, "ABCDEFGHIJ" becomes "ABCDEFGH", and "12345" gets three copies of
        /// chSerialNumberAppendChar prepended. A setting of zero or less returns the input
        /// unchanged, and a null input makes Length throw, so the catch returns null.
        /// </summary>
        public static string FormatSerialNumber(string str)
        {
            try
            {
                if (nStatSerialNumberDisplayDigits > 0)
                {
                    if (str.Length >= nStatSerialNumberDisplayDigits)
                        return str.Substring(0, nStatSerialNumberDisplayDigits);
                    else
                    {
                        for (int i = str.Length; i < nStatSerialNumberDisplayDigits;i++ )
                            str = chSerialNumberAppendChar.ToString() + str;
                        return str;
                    }
                }
            }
            catch
            {

            }
            return str;
        }
        /// <summary>
        /// Finds the first row whose slot cell parses to the given slot and counts its children; no
        /// matching row gives 0, and a slot cell that does not parse as a byte throws out of this
        /// method.
        /// </summary>
        private int GetNumberOfChildren(byte nSlotNumber)
        {
            for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
            {
                if (byte.Parse(dtNetworkTopology.Rows[i][(int)ListColoums.SLOT].ToString()) == nSlotNumber)
                {
                    return GetNumberOfChildren(i);
                }
            }
            return 0;
        }
        /// <summary>
        /// Counts the four child columns of one row, skipping cells that are empty or hold the text
        /// of MaxRSSIRange.INVALID as an integer. The result runs from 0 to 4, an index past the
        /// last row gives 0, and any exception gives -1.
        /// </summary>
        private int GetNumberOfChildren(int nRowIndex)
        {
            int nChildren = 0;
            try
            {
                if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > nRowIndex)
                {
                    if (dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_1_NICK_NAME] != null)
                    {
                        // A DBNull cell turns into an empty string through ToString, so missing
                        // values are skipped like empty ones.
                        if (!(dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_1_NICK_NAME].ToString().Equals(((int)MaxRSSIRange.INVALID).ToString())==true|| dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_1_NICK_NAME].ToString().Equals(string.Empty)==true))
                            nChildren++;
                    }

                    if (dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_2_NICK_NAME] != null)
                    {
                        if (!(dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_2_NICK_NAME].ToString().Equals(((int)MaxRSSIRange.INVALID).ToString()) == true||dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_2_NICK_NAME].ToString().Equals(string.Empty) == true))
                            nChildren++;
                    }

                    if (dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_3_NICK_NAME] != null)
                    {
                        if (!(dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_3_NICK_NAME].ToString().Equals(((int)MaxRSSIRange.INVALID).ToString())==true || dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_3_NICK_NAME].ToString().Equals(string.Empty)==true))
                            nChildren++;
                    }

                    if (dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_4_NICK_NAME] != null)
                    {
                        if (!(dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_4_NICK_NAME].ToString().Equals(((int)MaxRSSIRange.INVALID).ToString())==true ||dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.CHILD_4_NICK_NAME].ToString().Equals(string.Empty)==true))
                            nChildren++;
                    }
                }
            }
            catch (Exception _e)
            {
                nChildren = -1;
            }
            return nChildren;
        }
        /// <summary>
        /// Counts primary and secondary parents, and the tertiary one only on Class A networks,
        /// using the same empty or INVALID test as the child count, so the result is 0 to 3, or -1
        /// if reading the row throws.
        /// </summary>
        private int GetNumberOfParents(int nSlotNumber)
        {
            int nRowIndex = GetRowIndexBySlotNumber(nSlotNumber.ToString());
            int nParents = 0;
            try
            {
                if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > nRowIndex)
                {
                    if (dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.PRIMARY_PARENT_NICK_NAME] != null)
                    {
                        if (!(dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.PRIMARY_PARENT_NICK_NAME].ToString().Equals(((int)MaxRSSIRange.INVALID).ToString()) == true || dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.PRIMARY_PARENT_NICK_NAME].ToString().Equals(string.Empty) == true))
                            nParents++;
                    }

                    if (dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.SECONDARY_PARENT_NICK_NAME] != null)
                    {
                        if (!(dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.SECONDARY_PARENT_NICK_NAME].ToString().Equals(((int)MaxRSSIRange.INVALID).ToString()) == true || dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.SECONDARY_PARENT_NICK_NAME].ToString().Equals(string.Empty) == true))
                            nParents++;
                    }

                    //is only applicable for Class A devices
                    if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                    {
                        if (dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.TERTIARY_PARENT_NICK_NAME] != null)
                        {
                            if (!(dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.TERTIARY_PARENT_NICK_NAME].ToString().Equals(((int)MaxRSSIRange.INVALID).ToString()) == true || dtNetworkTopology.Rows[nRowIndex][(int)ListColoums.TERTIARY_PARENT_NICK_NAME].ToString().Equals(string.Empty) == true))
                                nParents++;
                        }
                    }
                }
            }
            catch (Exception _e)
            {
                nParents = -1;
            }
            return nParents;
        }
        /// <summary>
        /// Returns the index of the first row whose slot text equals the slot number's decimal
        /// text, or -1 when no row matches.
        /// </summary>
        private int GetRowIndexBySlotNumber(byte nSlotNumber)
        {
            for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
            {
                if (dtNetworkTopology.Rows[i][(int)ListColoums.SLOT] != null && dtNetworkTopology.Rows[i][(int)ListColoums.SLOT].ToString().Equals(nSlotNumber.ToString()) == true)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Reports how the first row relates to the second by looking for the second row's slot
        /// number in the first row's columns. Parent columns are checked before child columns, so
        /// if the slot appears in both, FIRST_CHILD_OF_SECOND wins.
        /// </summary>
        private RelationBetweenRows GetRelationBetweenRows(int nRowIndex1, int nRowIndex2)
        {
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
            {
                // Parsing to byte and back turns the slot into plain decimal text, so "007" in the
                // cell is compared as "7".
                byte nSlotNumber2 = byte.Parse(dtNetworkTopology.Rows[nRowIndex2][(int)ListColoums.SLOT].ToString());

                if (dtNetworkTopology.Rows[nRowIndex1][(int)ListColoums.PRIMARY_PARENT_NICK_NAME].ToString().Equals(nSlotNumber2.ToString()) == true)
                    return RelationBetweenRows.FIRST_CHILD_OF_SECOND;
                if (dtNetworkTopology.Rows[nRowIndex1][(int)ListColoums.SECONDARY_PARENT_NICK_NAME].ToString().Equals(nSlotNumber2.ToString()) == true)
                    return RelationBetweenRows.FIRST_CHILD_OF_SECOND;

                //is only applicable for Class A devices
                if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA && dtNetworkTopology.Rows[nRowIndex1][(int)ListColoums.TERTIARY_PARENT_NICK_NAME].ToString().Equals(nSlotNumber2.ToString()) == true)
                        return RelationBetweenRows.FIRST_CHILD_OF_SECOND;
                    
                if (dtNetworkTopology.Rows[nRowIndex1][(int)ListColoums.CHILD_1_NICK_NAME].ToString().Equals(nSlotNumber2.ToString()) == true)
                    return RelationBetweenRows.FIRST_PARENT_OF_SECOND;
                if (dtNetworkTopology.Rows[nRowIndex1][(int)ListColoums.CHILD_2_NICK_NAME].ToString().Equals(nSlotNumber2.ToString()) == true)
                    return RelationBetweenRows.FIRST_PARENT_OF_SECOND;
                if (dtNetworkTopology.Rows[nRowIndex1][(int)ListColoums.CHILD_3_NICK_NAME].ToString().Equals(nSlotNumber2.ToString()) == true)
                    return RelationBetweenRows.FIRST_PARENT_OF_SECOND;
                if (dtNetworkTopology.Rows[nRowIndex1][(int)ListColoums.CHILD_4_NICK_NAME].ToString().Equals(nSlotNumber2.ToString()) == true)
                    return RelationBetweenRows.FIRST_PARENT_OF_SECOND;
            }
            return RelationBetweenRows.NONE;
        }
        /// <summary>
        /// An adapter always passes. Any other device fails when it has fewer parents than its
        /// class needs, three for Class A and two for Class B. A count of -1 from a read error is
        /// below both limits, while a parse failure in this method is caught and counts as passing.
        /// </summary>
        private bool CheckIfDeviceMeetsClassGuidelines(EntityEventArgs args)
        {
            if (args.EntitiesOnEvent[0].GetPropertyValue("DeviceType").ToString().Equals(CommonMethods.GetNodeTypeString(NodeType.ADAPTER)) == true)
                return true;//adapters will always meet guidelines
            try
            {
                int nParents = GetNumberOfParents(int.Parse(args.EntitiesOnEvent[0].GetPropertyValue("SlotNumber")));
                DiagnosticsGlobal.enumMeshNetworkType = MeshNetworkType.CLASSB;
                if ((DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA && nParents < 3) ||(DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSB && nParents < 2))
                    return false;
                return true;
            }
            catch
            {
                return true;
            }
        }
        /// <summary>
        /// Asks for candidate parents of the selected slot and draws a dotted GUIDELINES_NOT_MET
        /// line from the device to each one, labelled with its free child slots. Returns true only
        /// if at least one line was drawn.
        /// </summary>
        private bool ConsiderPotentialParents(EntityEventArgs args)
        {
            bool bDisplayedPotentialParents = false;
            List<PotentialParents> lstPotentialParents = GetPotentialParentsInfo(byte.Parse(args.EntitiesOnEvent[0].GetPropertyValue("SlotNumber")));
            if (lstPotentialParents != null && lstPotentialParents.Count > 0)
            {
                // Cleared only when candidates exist, so with no candidates the pairs from the
                // previous right-click are kept.
                lstParentChildEntities.Clear();//clear it
                for (int i = 0; i < lstPotentialParents.Count; i++)
                {
                    // Find runs the delegate right away, so the captured loop index i is the
                    // current one. Entities are matched by UniqueID against slot numbers, which
                    // assumes a topology entity's UniqueID is its slot number.
                    Entity entParent = lstNetworkTopologyEntities.Find(delegate(Entity ent)
                    {
                        return ent.GetPropertyValue("UniqueID") == lstPotentialParents[i].nParentSlotNumber.ToString();
                    });
                    Entity entChild = lstNetworkTopologyEntities.Find(delegate(Entity ent)
                    {
                        return ent.GetPropertyValue("UniqueID") == args.EntitiesOnEvent[0].GetPropertyValue("SlotNumber");
                    });
                    // A candidate is recorded only when both the parent and child entities exist,
                    // so lstParentChildEntities matches the lines actually drawn.
                    if (entParent != null && entChild != null)
                    {
                        bDisplayedPotentialParents = true;
                        DrawConnectionLine(entChild, entParent, nRSSIForDottedLines, ConnectionLineType.GUIDELINES_NOT_MET, lstPotentialParents[i].nAvailableNumberOfChildrenSlots.ToString() + " " + ControlStrings.SLOTS); //potential route
                        ParentChildEntities parentChildEntity = new ParentChildEntities();
                        parentChildEntity.entChild = entChild;
                        parentChildEntity.entParent = entParent;
                        parentChildEntity.nAvailableNumberOfSlots = lstPotentialParents[i].nAvailableNumberOfChildrenSlots;
                        lstParentChildEntities.Add(parentChildEntity);
                    }
                }
            }
            return bDisplayedPotentialParents;
        }
        /// <summary>
        /// Writes the new SLC address both to the entity with this SlotNumber and to the first
        /// table row with this slot, so the drawn entity and the topology table agree. A missing
        /// entity or row is skipped without error, and the serial-number argument is not read.
        /// </summary>
        private void UpdateSLCAddress(byte nSlotNumber, byte[] bytearrSerialNumber, byte nNewSLCAddress)
        {
            Entity entityToEditSLCAddress = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue("SlotNumber") == nSlotNumber.ToString(); });
            if (entityToEditSLCAddress != null)
                entityToEditSLCAddress.SetPropertyValue("SLCAddress", nNewSLCAddress.ToString());

            if(dtNetworkTopology!=null && dtNetworkTopology.Rows!=null)
            {
                for(int i=0; i<dtNetworkTopology.Rows.Count;i++)
                {
                    if(dtNetworkTopology.Rows[i][(int)ListColoums.SLOT].ToString().Equals(nSlotNumber.ToString()))
                    {
                        // The cell receives the byte value itself, not its text.
                        dtNetworkTopology.Rows[i][(int)ListColoums.SLC_ADDRESS] = nNewSLCAddress;
                        return;
                    }
                }
            }
        }
    }
}

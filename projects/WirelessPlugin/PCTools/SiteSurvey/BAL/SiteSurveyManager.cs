using System;
using System.Collections.Generic;
using System.Linq;
using ToolFramework;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessInterfaces;
//using Honeywell.PCTools.DeviceManagement.PAL;
using Honeywell.PCTools.Diagnostics.Common;
using Honeywell.WirelessTool.WirelessPlugin.PAL;
//using PlanningEditorAdaptor;
//using PlanningEditorInterfaces;
//using Honeywell.WirelessTool.WirelessPlugin.BAL;
using Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL;


namespace Honeywell.PCTools.SiteSurvey.BAL
{
    public class SiteSurveyManager
    {
        // #define constants introduced for magic number
        
        private const int ISERAILNUMBERLENGTH=4;
       

        /// <summary>
        /// The value 30 is not referenced in the code shown.
        /// </summary>
        private const int IChannelGood = 30;
        /// <summary>
        /// Payload index of the link-status byte; 0 or 255 there means no link result.
        /// </summary>
        private const int ILinkStatus = 5;
        /// <summary>
        /// Payload index of the RF-status byte, which uses the same 0 or 255 rule as the
        /// link-status byte.
        /// </summary>
        private const int IRFStatus = 15;

       
        /// <summary>
        /// This function returns the serial number of the Device for the packet being parsed
        /// </summary>
        /// <param name="iConter">Location where the serial number of the device starts in the payload of the packeyt</param>
        /// <param name="lstSurevyPackets">List of Site survey packets</param>
        /// <param name="iCnt">Current packet for which serial number is to be fetched</param>
        /// <returns>Serial Number of the device </returns>
        private string giveSerialNumberForFirstDevice(int iConter, System.Collections.Generic.List<WirelessPacket> lstSurevyPackets, int iCnt)
        {

              try
                    {
                        // The serial number starts one byte after iConter; when iConter is 0 it
                        // occupies payload bytes 1 to 4, just after the LC address byte.
                        iConter = iConter + 1;
                        
                        byte[] bytSerialNo = new byte[ISERAILNUMBERLENGTH];
                        for (int j = 0; j < 4; j++)
                        {
                            bytSerialNo[j] = lstSurevyPackets[iCnt].Payload[iConter++];

                        }
                        uint iSerialNo = 0;
                          // BitConverter follows the machine's byte order, which is little-endian
                          // on the Windows platforms this runs on; for example, bytes 01 00 00 00
                          // give "1".
                          iSerialNo = BitConverter.ToUInt32(bytSerialNo, 0);
                          return iSerialNo.ToString();
                    }
              catch
              {
                  // A short payload or a bad packet index gives null rather than an exception.
                  return null;
              }
        }

        /// <summary>
        /// This function checks where the LinkAddress of the Device is FF or NA
        /// </summary>
        /// <param name="strSerialNumber">Int serial for the drvice to be checked</param>
        /// <returns>If the LinkAddress for the device is FF or NA than return true</returns>
        private bool isLinkAddressOfFirstDevice(string strSerialNumber)
        {
            try
            {
                // The first node with a matching serial number and an address of "FF" or "NA"
                // gives true; any error, such as a null address, gives false.
                foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
                {
                    if (wNode.SerialNo.Equals(strSerialNumber))
                    {
                        if (((wNode.strSiteSurveyAddress.Equals("FF")) || (wNode.strSiteSurveyAddress.Equals("NA"))))
                                   return true;
                   
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This methods parses the Site Survey Data and populates a Site Survey Manager Object
        /// </summary>
        /// <param name="lstSurevyPackets">List of Site survey packets </param>
        /// <param name="bIsFirstDevice">This variable gets set to TRUE if link is originating between FirstDevice and UIM, in Normal Scan.. This key is used to call Link scan on the First device if an incoming response packet is received</param>
        /// <returns>Site_Survey_Manager object with all the parsed values</returns>
        public Site_Survey_Manager parseSurveyData(System.Collections.Generic.List<WirelessPacket> lstSurevyPackets, ref bool bIsFirstDevice)
        {
            try
            {
                Site_Survey_Manager surveyManager = new Site_Survey_Manager();
                // An empty packet list gives null, the same result as a parse failure, so callers
                // cannot tell the two apart.
                if (lstSurevyPackets.Count == ToolFramework.Constants.Zero)
                    return null;
                for (int iCnt = 0; iCnt < lstSurevyPackets.Count; iCnt++)
                {
                    // Only the first two packets are parsed, and the second overwrites the fields
                    // from the first; any later packets are ignored.
                    if (iCnt <= 1)
                    {
                        int i = ToolFramework.Constants.Zero;
                        // A packet with neither a link scan nor an RF scan result always returns
                        // null and sets bIsFirstDevice, rather than filling in the fields.
                        if (Convert.ToInt32(lstSurevyPackets[iCnt].Payload[ILinkStatus]) == 0 
                            || Convert.ToInt32(lstSurevyPackets[iCnt].Payload[ILinkStatus]) == 255)
                        {
                            if (Convert.ToInt32(lstSurevyPackets[iCnt].Payload[IRFStatus]) == 0 
                                || Convert.ToInt32(lstSurevyPackets[iCnt].Payload[IRFStatus]) == 255)
                            {
                                
                                string isFirstDeviceSerial = giveSerialNumberForFirstDevice(i, lstSurevyPackets, iCnt);
                                if(isFirstDeviceSerial != null)
                                if (isLinkAddressOfFirstDevice(isFirstDeviceSerial))   /// If LinkAddress is of the first device
                               { 
                                   // The count check is on the payload length, since payload
                                   // bytes 7 and 8 are the ones read next.
                                   if (lstSurevyPackets[iCnt].Payload.Count() > ToolFramework.Constants.Eight)
                                   {
                                        int isLinkBetweenFirstDeviceAndUIM = Convert.ToInt32(lstSurevyPackets[iCnt].Payload[ToolFramework.Constants.Seven]);
                                        int isRFLinkBetweenFirstDeviceAndUIM = Convert.ToInt32(lstSurevyPackets[iCnt].Payload[ToolFramework.Constants.Eight]);

                                        if (isLinkBetweenFirstDeviceAndUIM == 0 && isRFLinkBetweenFirstDeviceAndUIM == 0)
                                        {
                                            // bIsFirstDevice is true only when the device's
                                            // address is "FF" or "NA" and both the link byte and
                                            // the RF byte are zero.
                                            bIsFirstDevice = true;
                                            return null;
                                        }
                                   }
                               }
                               
                                bIsFirstDevice = false; 
                                return null;
                            }
                        }

                        // Payload layout: byte 0 is the LC address, bytes 1 to 4 the serial
                        // number, 5 the link-scan flag, 6 the LC address during the survey, 7 the
                        // link pair address, 8 the RSSI value, 9 to 12 the link pair serial
                        // number, 13 and 14 skipped, and 15 the RF-scan flag.
                        surveyManager.sLCAddress = Convert.ToInt32(lstSurevyPackets[iCnt].Payload[i++]).ToString();
                        //To get Serial Number
                        Byte[] valbyte = new byte[4];
                        for (int j = 0; j < 4; j++)
                        {
                            valbyte[j] = lstSurevyPackets[iCnt].Payload[i++];

                        }
                        uint iSerialNo = 0;
                        // This reads the same bytes as giveSerialNumberForFirstDevice, so the
                        // serial number here matches the one used for the first-device check.
                        iSerialNo = BitConverter.ToUInt32(valbyte, 0);
                        surveyManager.serialNumber = iSerialNo.ToString();

                        if (Convert.ToInt32(lstSurevyPackets[iCnt].Payload[i++]) == 0)
                            surveyManager.bLinkScanConducted = false;
                        else
                            surveyManager.bLinkScanConducted = true;


                        surveyManager.slCAddrDuringSiteSurvey = Convert.ToInt32(lstSurevyPackets[iCnt].Payload[i++]).ToString();

                        surveyManager.linkPairAddr = Convert.ToInt32(lstSurevyPackets[iCnt].Payload[i++]).ToString();



                        surveyManager.rSSIValue = Convert.ToInt32(lstSurevyPackets[iCnt].Payload[i++]).ToString();

                        //To get Serial Number
                        valbyte = new byte[4];
                        for (int j = 0; j < 4; j++)
                        {
                            valbyte[j] = lstSurevyPackets[iCnt].Payload[i++];

                        }
                        iSerialNo = 0;
                        iSerialNo = BitConverter.ToUInt32(valbyte, 0);
                        surveyManager.serialNumberLinkPair = iSerialNo.ToString();

                        // Payload bytes 13 and 14 are skipped so that i reaches the RF-scan flag
                        // at index 15, which is the same value as IRFStatus.
                        i++;
                        i++;

                        if (Convert.ToInt32(lstSurevyPackets[iCnt].Payload[i++]) == 0)
                            surveyManager.bRFScanConducted = false;
                        else
                            surveyManager.bRFScanConducted = true;

                        
                        // After the flag come IMAXChannels per-channel RF values, then
                        // IMAXChannels noise values, then one noise-floor byte; a payload shorter
                        // than that throws, and the whole parse returns null.
                        surveyManager.rFChannels = new List<string>();
                        surveyManager.noiseRFChannels = new List<string>();
                        for (int iRemainingPayLoad = 0; iRemainingPayLoad < WirelessPlugin.IMAXChannels; iRemainingPayLoad++)
                        {
                            if (surveyManager.rFChannels == null)
                                surveyManager.rFChannels = new List<string>();
                            
                            surveyManager.rFChannels.Add(Convert.ToInt32(lstSurevyPackets[iCnt].Payload[i++]).ToString());

                        }

                        
                        for (int iCounter = 0; iCounter < WirelessPlugin.IMAXChannels; iCounter++)
                        {

                            if (surveyManager.noiseRFChannels == null)
                                surveyManager.noiseRFChannels = new List<string>();

                            surveyManager.noiseRFChannels.Add(Convert.ToInt32(lstSurevyPackets[iCnt].Payload[i++]).ToString());

                        }

                        surveyManager.noiseFloorRSSIValue = Convert.ToInt32(lstSurevyPackets[iCnt].Payload[i++]).ToString();
                       
                        // Only the date part is kept, so two surveys taken on the same day carry
                        // the same value.
                        surveyManager.collectionDate = DateTime.Now.Date;
                       

                    }

                }

                return surveyManager;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// To insert Site Survey Data in project file
        /// </summary>
        /// <param name="objSiteSurveyBlob">Site_Survey_Manager object</param>
        public int insertSiteSurveyData(SiteSurveyBlob objSiteSurveyBlob)
        {
            try
            {
                // Returns -1 on bad input or on any failure, and 0 on success.
                if (objSiteSurveyBlob == null || objSiteSurveyBlob.sBlobManager == null)
                    return -1;

                Entity projectEntity = WirelessPlugin.m_objIProjectMgr.GetActiveProject();
                Entity siteSurVeyDataEntity = projectEntity.EntityCollection.GetEntity("HFSiteSurveyView").EntityCollection.GetEntity("SiteSurveyData");
                Entity siteSurVeyEntity = projectEntity.EntityCollection.GetEntity("HFSiteSurveyView");
                // Existing survey data is cleared first, so the project keeps only the latest
                // blob.
                WirelessPlugin.objScanForm.clearEntityData(siteSurVeyEntity, "SiteSurveyData");
                string strParentId = siteSurVeyDataEntity.GetPropertyValue("Id");

                string strProjectId = projectEntity.GetPropertyValue("Id");
                
                // The value 51 is passed unchanged to CreateEntity as the entity type.
                Entity SiteSurveyBlobEntity = WirelessPlugin.m_objIProjectMgr.CreateEntity(strProjectId, strParentId, 51, true); 
                WirelessPlugin.m_objIProjectMgr.AddToParent(SiteSurveyBlobEntity, siteSurVeyEntity);
                SiteSurveyBlobEntity.SetPropertyValueAsObject("SiteSurveyBlob", objSiteSurveyBlob);
                // Saves every open project, not only the one updated here.
                WirelessPlugin.m_objIProjectMgr.SaveAllProject();

                return 0;
                
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// To Fetch Site Survey Data from Project file
        /// </summary>
        /// <returns></returns>
        public SiteSurveyBlob fetchSiteSurveyData()
        {
            try
            {
                SiteSurveyBlob objSiteSurveyBlob = null;
                Entity projectEntity = WirelessPlugin.m_objIProjectMgr.GetActiveProject();
                EntityCollection SiteSurveyBlobCollection = new EntityCollection();
                Entity siteSurVeyEntity = projectEntity.EntityCollection.GetEntity("HFSiteSurveyView");
                if (siteSurVeyEntity == null)
                    return null;
                // If more than one entity is present, the loop below keeps the last blob.
                siteSurVeyEntity.EntityCollection.GetCollectionOfType("SiteSurveyData", ref SiteSurveyBlobCollection);

                foreach (Entity siteSurveyEntity in SiteSurveyBlobCollection)
                {
                    objSiteSurveyBlob = siteSurveyEntity.GetPropertyValueAsObject<SiteSurveyBlob>("SiteSurveyBlob");
                }
                return objSiteSurveyBlob;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// To get Selected Channel List for priLE 
        /// </summary>
        /// <param name="objSiteSurveyBlob"></param>
        /// <returns> returns Not Selected Channel List for priLE</returns>
        public bool[] getChannelsForPrile(SiteSurveyBlob objSiteSurveyBlob)
        {
            try
            {
                int count = 0;
                //Help Prile,to_know  which channels  will not pair UIM or DAP in any link [ Used for  Discover AP - DAP CW] 
                bool[] bData = new bool[WirelessPlugin.IMAXChannels];

                System.Collections.Generic.List<int> SelectedChannel = new List<int>();
                System.Collections.Generic.List<int> SelectedChannelwithPractical = new List<int>();
                System.Collections.Generic.List<int> Data = new List<int>();
                
                // A null blob throws here and the method returns null; a blob with no managers
                // returns an all-false array.
                if (objSiteSurveyBlob.sBlobManager.Count > 0)
                {
                    SelectedChannel.Clear();
                    for (int i = 0; i < WirelessPlugin.IMAXChannels; i++)
                    {
                        Data.Clear();
                        SelectedChannel.Clear();
                        foreach (Site_Survey_Manager surveyManager in objSiteSurveyBlob.sBlobManager)
                        {
                            // An empty rFChannels list is skipped, but a shorter non-empty list
                            // throws and the method returns null.
                            if (surveyManager.rFChannels.Count > 0)
                            {
                                if (Convert.ToInt32(surveyManager.rFChannels[i]) != 0)
                                {
                                    Data.Add(Convert.ToInt32(surveyManager.rFChannels[i]));
                                }
                                else
                                {
                                    // SelectedChannel is cleared for each channel, so only a
                                    // channel where some device reports a zero is added.
                                    SelectedChannel.Add(Convert.ToInt32(surveyManager.rFChannels[i]));
                                }
                            }
                        }
                        // Data is sorted but is not used afterwards.
                        Data.Sort();
                        if (SelectedChannel.Count > 0)
                        {
                            // Channel numbers are 1-based; for example, channel 3 clears bData[2].
                            SelectedChannelwithPractical.Add(i + 1);
                        }


                    }
                    for (int j = 0; j < bData.Length; j++)
                    {
                        bData[j] = true;
                    }
                    // false means the channel is marked as one that no link can use, and true
                    // leaves it available.
                    foreach (int iChannel in SelectedChannelwithPractical)
                    {
                        count = iChannel - 1;
                        bData[count] = false;
                    }
                }
                return bData;
            }
            catch (Exception)
            {
                return null;
            }
        }

          
    }
}

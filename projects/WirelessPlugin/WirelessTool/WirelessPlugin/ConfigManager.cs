/*
 * Reads a decrypted XML settings document and turns it into one RegionConfiguration object for the
 * rest of the tool. Initialize loads the text into the XmlDocument held by the instance.
 * GetConfiguration then reads fixed element paths under the WirelessConfiguration root through a
 * set of private readers. Each reader joins its tag arguments into an XPath, selects nodes and
 * converts their text into strings, integers, enums or small configuration objects. Most readers
 * catch their own exceptions and return whatever they had built so far, so a missing or malformed
 * element usually leaves an empty or default value instead of stopping the load.
 */
using Honeywell.WirelessTool.WirelessInterfaces;
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO.Ports;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Holds one parsed settings document and the region configuration built from it; the document
    /// must be loaded through Initialize before any reader returns data.
    /// </summary>
    class ConfigManager:IConfigManager
    {
        #region Variables

        /// <summary>
        /// Created empty in the constructor and filled by Initialize; every private reader queries
        /// this one document.
        /// </summary>
        private XmlDocument xmldoc = null;


        /// <summary>
        /// Set only by the WirelessDeviceType setter to an XPath predicate built from the device
        /// name; the readers shown here do not read it.
        /// </summary>
        private string sWirelessDeviceType=String.Empty;
        /// <summary>
        /// Backing value returned by the WirelessDeviceType getter.
        /// </summary>
        private string sWirelessDevice = String.Empty;
        /// <summary>
        /// Shared scratch field that most readers overwrite with their XPath, so its value after a
        /// call reflects the last reader that ran; GetAttribute uses a local of the same name
        /// instead and leaves it untouched.
        /// </summary>
        private string expressionPath = String.Empty;

        /// <summary>
        /// Holds the same character that GetFirePanelBrandsAndPanelTypes passes to Split as a
        /// literal.
        /// </summary>
        public string DELIMITER=";";

        /// <summary>
        /// Cached result of GetConfiguration; null until the first call, and ConfigurationDetails
        /// returns it as is.
        /// </summary>
        private RegionConfiguration objRegionConfig;
        /// <summary>
        /// Working instance reused by GetAdvcancePreComDetails: a new object is assigned to it for
        /// each matching element before it is added to the list.
        /// </summary>
        private RegionConfiguration.AdvancedPrecomDetails objAdvancePrecomDetails;
        /// <summary>
        /// Last AdaptorTypes object built by GetAdaptorTypes; each one is also added to that
        /// method's result list.
        /// </summary>
        private RegionConfiguration.AdaptorTypes objAdpatorTypes;
        /// <summary>
        /// Last Frequency produced by GetFrequencyuListValues; overwritten for every node read.
        /// </summary>
        private RegionConfiguration.Frequency objFrequency;
        /// <summary>
        /// Last CountryType produced by GetCountryValues; overwritten for every node read.
        /// </summary>
        private RegionConfiguration.CountryType objCountry;
        /// <summary>
        /// Last PanelType produced by GetPanelValues; overwritten for every node read.
        /// </summary>
        private RegionConfiguration.PanelType objPanel;
        #endregion

        /// <summary>
        /// Only creates an empty document; nothing can be read until Initialize loads content.
        /// </summary>
        public ConfigManager()
        {
           xmldoc = new XmlDocument();
        }

        #region private Methods

        /// <summary>
        /// Returns the text of every node on the path, in document order. For example, the tags
        /// ("DevicesSupported", "Device") select WirelessConfiguration/DevicesSupported/Device. No
        /// match, or an error, gives an empty list instead of null.
        /// </summary>
        private List<string> GetNodeValues(params string[] tags)
        {
            List<string> lstValues = new List<string>();
            try
            {
                // Resets the shared path to the root so that tags from an earlier call are not
                // carried over.
                expressionPath = "WirelessConfiguration";
               

                foreach (string s in tags)
                {
                    expressionPath = expressionPath + "/" + s;
                }
                   XmlNodeList xnlst= xmldoc.SelectNodes(expressionPath);
                    foreach (XmlNode n in xnlst)
                    {
                        // InnerText joins the text of all descendants, so a node with child
                        // elements yields their texts run together.
                        lstValues.Add(n.InnerText);
                    }
                
            }
            catch { }
            return lstValues;

        }

        /// <summary>
        /// Returns the named attribute of the first node on the path, or an empty string. A missing
        /// node makes ele null, and a missing attribute makes the indexer return null. Either way
        /// the dereference throws and the catch leaves sValue empty.
        /// </summary>
        private string GetAttribute(string attribute,params string[] tags)
        {
            string sValue = string.Empty;
            try
            {
                string expressionPath = "WirelessConfiguration";

                foreach (string s in tags)
                {
                    expressionPath = expressionPath + "/" + s;
                }
                    // The cast assumes the first match is an element; a path that selected another
                    // node type would throw here and also end in the empty result.
                    XmlElement ele = (XmlElement)xmldoc.SelectSingleNode(expressionPath);
                    sValue = ele.Attributes[attribute].Value;
                    
                
            }
            catch { }
            return sValue;
        }

        /// <summary>
        /// Returns the text of the first node on the path, or an empty string when nothing matches
        /// or the query fails, so callers cannot tell an empty element from a missing one.
        /// </summary>
        private string GetInnerText(params string[] tags)
        {
            string sValue = string.Empty;
            try
            {
                expressionPath = "WirelessConfiguration";

                foreach (string s in tags)
                {
                    expressionPath = expressionPath + "/" + s;
                }
                XmlElement ele =(XmlElement) xmldoc.SelectSingleNode(expressionPath); 
                   
                    if (ele != null)
                    {
                        sValue = ele.InnerText;
                    }
            }
            catch { }
            return sValue;
        }

        /// <summary>
        /// Builds one AdvancedPrecomDetails for each element on the path that has any child node,
        /// matching each child by its element name against the switch below. Children with other
        /// names, including text and comment nodes, fall through untouched. Every value is read
        /// with TryParse, so text that is not a whole number in Int32 range stores 0 in that field.
        /// </summary>
        private List<RegionConfiguration.AdvancedPrecomDetails> GetAdvcancePreComDetails(params string[] tags)
        {
            List<RegionConfiguration.AdvancedPrecomDetails> lstPreComDetails = new List<RegionConfiguration.AdvancedPrecomDetails>();
            try
            {
                expressionPath = "WirelessConfiguration";

                foreach (string s in tags)
                {
                    expressionPath = expressionPath + "/" + s;
                }
                XmlNodeList lstnodes = xmldoc.SelectNodes(expressionPath);
                foreach (XmlNode n in lstnodes)
                {
                   // A Specification with no children at all is skipped. One holding only text
                   // still counts, and it gives an object whose fields keep their initial values.
                   if(n.HasChildNodes)
                   {
                     // A fresh object per element keeps values from an earlier Specification from
                     // leaking into this one.
                     objAdvancePrecomDetails = new RegionConfiguration.AdvancedPrecomDetails();
                        foreach (XmlNode child in n.ChildNodes)
                        {

                            switch (child.Name)
                            {
                                // If the same child name appears twice, the later element's value
                                // overwrites the earlier one.
                                case "NoofDevices": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iNumberofDevice) ;
                                    break;
                                case "ActivationLatency": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iLatencyTime); 
                                    break;
                                case "BatteryLifeTime": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iBatteryLifeTime); 
                                    break;
                                case "SuperFrameDuration": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iSuperFrameDuration); 
                                    break;
                                case "SlotDuration": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iSlotDuration); 
                                    break;
                                case "DriftWaitTicks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iDriftWaitTicks); 
                                    break;
                                case "HealthFrameCycle": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iHealthFrameCycle); 
                                    break;
                                case "DataFrameCycle": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iDataFrameCycle); 
                                    break;
                                case "SilencePhase1Durn": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iSilencePhase1Durn); 
                                    break;
                                case "SilencePhase2Durn": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iSilencePhase2Durn); 
                                    break;
                                case "StartPhaseticks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iStartPhaseticks); 
                                    break;
                                case "StartReqPhase1ticks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iStartReqPhase1ticks);
                                    break;
                                case "StartReqPhase2ticks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iStartReqPhase2ticks);
                                    break;
                                case "StartRespPhaseticks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iStartRespPhaseticks);
                                    break;
                                case "NotUsed": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iNotUsed);
                                    break;
                                case "MaxPacketSize": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iMaxPacketSize);
                                    break;
                                case "TransmitStartTicks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iTransmitStartTicks);
                                    break;
                                case "ReceivedStartTicks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iReceivedStartTicks);
                                    break;
                                case "NormalModeSlotProcessingDuration": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iNormalModeSlotProcessingDuration);
                                    break;
                                case "MaxEncryptDur_305Ticks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iMaxEncryptDur_305Ticks);
                                    break;
                                case "MaxEncryptDur_244Ticks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iMaxEncryptDur_244Ticks);
                                    break;
                                case "MaxDecryptDur_305Ticks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iMaxDecryptDur_305Ticks);
                                    break;
                                case "MaxDecryptDur_244Ticks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iMaxDecryptDur_244Ticks);
                                    break;
                                case "MaxSlotAllocate_RX_TX_Wait_305TimerTicks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iMaxSlotAllocate_RX_TX_Wait_305TimerTicks);
                                    break;
                                case "MaxSlotAllocate_RX_TX_Wait_244TimerTicks": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iMaxSlotAllocate_RX_TX_Wait_244TimerTicks);
                                    break;
                                case "MACSyncBuffertime": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iMACSyncBuffertime);
                                    break;
                                case "TimerTimeSync": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iTimerTimeSync);
                                    break;
                                case "TimeSyncTimerCorrection": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iTimeSyncTimerCorrection);
                                    break;
                                case "DetectorSuperFramecount": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iDetectorSuperFramecount);
                                    break;
                                case "DetectorTimeLimit": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iDetectorTimeLimit);
                                    break;
                                case "BatteryMonitoringChargeUpWait": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iBatteryMonitoringChargeUpWait);
                                    break;
                                case "TamperCheckSuperframeCount": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iTamperCheckSuperframeCount);
                                    break;
                                case "BatteryCheckSuperframeCount": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iBatteryCheckSuperframeCount);
                                    break;
                                case "DetetectorScanCount_50sec": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iDetetectorScanCount_50sec);
                                    break;
                                case "FullHealthMessageMaxCount": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iFullHealthMessageMaxCount);
                                    break;
                                case "NumberofSuperFramesPerSlot_Realloc": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iNumberofSuperFramesPerSlot_Realloc);
                                    break;
                                case "NumberofSuperFrameforModeChange": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iNumberofSuperFrameforModeChange);
                                    break;
                                case "NumberofSuperFrameforRescue": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iNumberofSuperFrameforRescue);
                                    break;
                                case "Reserve_1": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iReserve_1);
                                    break;
                                case "Reserve_2": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iReserve_2);
                                    break;
                                case "Reserve_3": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iReserve_3);
                                    break;
                                case "Reserve_4": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iReserve_4);
                                    break;
                                case "Reserve_5": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iReserve_5);
                                    break;
                                case "Reserve_6": Int32.TryParse(child.InnerText, out objAdvancePrecomDetails.iReserve_6);
                                 break;
                            }                           
                        }
                        // Added only after all children are read. An exception part way through
                        // the loop leaves the list holding just the objects completed before it.
                        lstPreComDetails.Add(objAdvancePrecomDetails);
                   }
                }
                
            }
            catch { }
            
            return lstPreComDetails;
        }

        /// <summary>
        /// Returns one AdaptorTypes entry per AdaptorType element that has both children and a
        /// non-empty WirelessDeviceType attribute. Its list holds the text of every child node, and
        /// its default is taken from the Default attribute, or is empty when that attribute is
        /// absent.
        /// </summary>
        private List<RegionConfiguration.AdaptorTypes> GetAdaptorTypes(params string[] tags)
        {
            List<RegionConfiguration.AdaptorTypes> _lstAdaptorTypes = new List<RegionConfiguration.AdaptorTypes>();
            try
            {
                expressionPath = "WirelessConfiguration";

                foreach (string s in tags)
                {
                    expressionPath = expressionPath + "/" + s;
                }

                 XmlNodeList lstnodes= xmldoc.SelectNodes(expressionPath);
                foreach (XmlNode n in lstnodes)
                {
                    if (n.HasChildNodes)
                    {
                        List<string> lstAdaptorTypes = new List<string>();
                        // This local hides the field of the same name, so reading adaptor types
                        // never changes the value set through WirelessDeviceType.
                        string sWirelessDeviceType=String.Empty;
                        string sDefault = string.Empty;
                        if (((XmlElement)n).HasAttribute("WirelessDeviceType"))
                        {
                            sWirelessDeviceType = ((XmlElement)n).Attributes["WirelessDeviceType"].Value;
                        }
                        if (((XmlElement)n).HasAttribute("Default"))
                        {
                            sDefault = ((XmlElement)n).Attributes["Default"].Value;
                        }

                        // Enumerating the node walks all of its child nodes, not only elements, so
                        // each child's text becomes one entry of the adaptor list.
                        foreach (XmlNode child in n)
                        {
                            lstAdaptorTypes.Add(child.InnerText);
                        }

                        // An element without the device-type attribute still has its children
                        // read, but nothing is kept for it.
                        if (sWirelessDeviceType != string.Empty)
                        {
                            objAdpatorTypes = new RegionConfiguration.AdaptorTypes(sWirelessDeviceType, sDefault, lstAdaptorTypes);
                            _lstAdaptorTypes.Add(objAdpatorTypes);
                        }
                    }

                }                

            }
            catch { }
            return _lstAdaptorTypes;

        }

        /// <summary>
        /// Passes each Frequency node's text to RegionConfiguration.Frequency.GetFrequency and adds
        /// whatever that returns, in document order.
        /// </summary>
        private List<RegionConfiguration.Frequency> GetFrequencyuListValues(params string[] tags)
        {
            List<RegionConfiguration.Frequency> _lstFrequency = new List<RegionConfiguration.Frequency>();
            try
            {
                expressionPath = "WirelessConfiguration";

                foreach (string s in tags)
                {
                    expressionPath = expressionPath + "/" + s;
                }

                    XmlNodeList lstnodes= xmldoc.SelectNodes(expressionPath);

                    foreach (XmlNode n in lstnodes)
                    {
                        objFrequency = RegionConfiguration.Frequency.GetFrequency(n.InnerText);                       
                        _lstFrequency.Add(objFrequency);
                    }               

            }
            catch { }
            return _lstFrequency;

        }

        /// <summary>
        /// Reads brand lines from FirePanelBrand elements, each of the form key;database
        /// value;display value, followed by optional key;display pairs for panel types. For
        /// example, "1;A;Brand A;10;Type X;11;Type Y" splits into 7 parts: brand key 1, then panel
        /// types 10 and 11.
        /// </summary>
        private List<FirePanelBrandConfig> GetFirePanelBrandsAndPanelTypes(params string[] tags)
        {
            // These first steps run outside the try, so fewer than two tags, or a failure in
            // SelectNodes here, reaches the caller as an exception.
            expressionPath = "WirelessConfiguration/" + tags[0];

            XmlNodeList firePanelBrands = xmldoc.SelectNodes(expressionPath);

            // The brand default comes from the Default attribute on the FirePanelBrands parent
            // element and is compared as raw text with each brand key.
            string defaultfirePanelBrand = GetAttribute("Default", "FirePanelBrands");

            List<FirePanelBrandConfig> fireBrandConfigList = new List<FirePanelBrandConfig>();
            FirePanelBrandConfig fireBrandConfig;
            try
            {
                expressionPath = "WirelessConfiguration/" + tags[0] + "/" + tags[1];

                XmlNodeList xnlst = xmldoc.SelectNodes(expressionPath);

                foreach (XmlNode n in xnlst)
                {
                    // Per-node catch: a brand whose key is not a valid integer throws at int.Parse
                    // and is dropped, while the remaining brands are still read.
                    try
                    {
                        string[] sArray = n.InnerText.Split(';');
                        // Lines with fewer than three parts are ignored entirely.
                        if (sArray.Length >= 3)
                        {
                            fireBrandConfig = new FirePanelBrandConfig();
                            fireBrandConfig.kdvdvFirePanelBrand.nKey = int.Parse(sArray[0]);
                            fireBrandConfig.kdvdvFirePanelBrand.strDatabaseValue = sArray[1];
                            fireBrandConfig.kdvdvFirePanelBrand.strDisplayValue = sArray[2];
                            // The comparison is on the unparsed text, so a key written as "01"
                            // does not match a default of "1".
                            if(defaultfirePanelBrand.Equals(sArray[0]))
                            {
                                fireBrandConfig.kdvdvFirePanelBrand.bIsDefault = true;
                            }
                            else
                            {
                                fireBrandConfig.kdvdvFirePanelBrand.bIsDefault = false;
                            }                            
                            // Panel types are read only when the extra parts form whole pairs.
                            // Total lengths 5, 7 and 9 qualify, while 4 or 6 leave lstPanelTypes
                            // as created by FirePanelBrandConfig.
                            if (sArray.Length > 3 && sArray.Length % 2 == 1)
                            {
                                fireBrandConfig.lstPanelTypes = new List<KeyDatabaseValueDisplayValue>();
                                // Starting at index 3 and stepping by 2 visits each key, with its
                                // display text at the next index. For 7 parts the keys sit at 3
                                // and 5.
                                for (int panelTypeCounter = 3; panelTypeCounter < sArray.Length; panelTypeCounter += 2)
                                {
                                    try
                                    {
                                        KeyDatabaseValueDisplayValue kdvdvPanelType = new KeyDatabaseValueDisplayValue();
                                        kdvdvPanelType.nKey = int.Parse(sArray[panelTypeCounter]);
                                        // Panel types get only a key and a display value; no
                                        // database value is set for them.
                                        kdvdvPanelType.strDisplayValue = sArray[panelTypeCounter + 1];
                                        // The panel-type default is the Default attribute of this
                                        // FirePanelBrand element. If that attribute is absent, the
                                        // lookup throws, and the inner catch drops the panel type.
                                        if (n.Attributes["Default"].Value.Equals(sArray[panelTypeCounter]))
                                        {
                                            kdvdvPanelType.bIsDefault = true;
                                        }
                                        else
                                        {
                                            kdvdvPanelType.bIsDefault = false;
                                        }                                        
                                        fireBrandConfig.lstPanelTypes.Add(kdvdvPanelType);
                                    }
                                    catch { }
                                }
                            }

                            fireBrandConfigList.Add(fireBrandConfig);
                        }
                    }
                    catch { }
                }
            }
            catch { fireBrandConfigList = null; }
            return fireBrandConfigList;
        }

        /// <summary>
        /// Passes each Country node's text to RegionConfiguration.CountryType.GetCountry and
        /// collects the results in document order; an error keeps whatever was added before it.
        /// </summary>
        private List<RegionConfiguration.CountryType> GetCountryValues(params string[] tags)
         {
             List<RegionConfiguration.CountryType> _lstCountry = new List<RegionConfiguration.CountryType>();
             try
             {
                  expressionPath = "WirelessConfiguration";

                  foreach (string s in tags)
                  {
                      expressionPath = expressionPath + "/" + s;
                  }                  
                  
                    XmlNodeList lstnodes= xmldoc.SelectNodes(expressionPath);
                    foreach (XmlNode n in lstnodes)
                    {
                        objCountry = RegionConfiguration.CountryType.GetCountry(n.InnerText);
                        _lstCountry.Add(objCountry);
                    }  
               
             }
            catch { }
            return _lstCountry;         

        }

        /// <summary>
        /// Same pattern as the country reader: each selected node's text goes to
        /// RegionConfiguration.PanelType.GetPanel and the results are returned in order.
        /// </summary>
        private List<RegionConfiguration.PanelType> GetPanelValues(params string[] tags)
         {
             List<RegionConfiguration.PanelType> _lstPanel = new List<RegionConfiguration.PanelType>();
             try
             {
                  expressionPath = "WirelessConfiguration";

                  foreach (string s in tags)
                  {
                      expressionPath = expressionPath + "/" + s;
                  }
                  
                    XmlNodeList lstnodes= xmldoc.SelectNodes(expressionPath);
                    foreach (XmlNode n in lstnodes)
                    {
                        objPanel = RegionConfiguration.PanelType.GetPanel(n.InnerText);
                        _lstPanel.Add(objPanel);
                    }            
             }
            catch { }
            return _lstPanel;         
         }

        /// <summary>
        /// Fills one ComCustomParam from the child elements of the ComCustomParam node. If several
        /// nodes match, later ones overwrite earlier values field by field.
        /// </summary>
        private ComCustomParam GetComCustomParamDetails(params string[] tags)
        {
            ComCustomParam _ComCustomParam = new ComCustomParam();
            try
            {
                expressionPath = "WirelessConfiguration";

                foreach (string s in tags)
                {
                    expressionPath = expressionPath + "/" + s;
                }
                
                    XmlNodeList lstnodes = xmldoc.SelectNodes(expressionPath);
                    foreach (XmlNode n in lstnodes)
                    {
                        // Each TryParse resets this value, so a child whose text does not parse
                        // stores 0 in its field rather than the previous child's number.
                        int iValues = 0;
                        foreach (XmlNode child in n)
                        {
                            switch (child.Name)
                            {
                                // Enum.Parse is case-sensitive and accepts names or numeric text.
                                // Any other text throws, ending the whole read, so this and all
                                // later children stay at their initial values.
                                case "ConnectionType": _ComCustomParam.ConnectionType = (ConnectionType)Enum.Parse(typeof(ConnectionType), child.InnerText); break;
                                case "BaudRate": Int32.TryParse(child.InnerText, out iValues); _ComCustomParam.BaudRate = iValues; break;
                                // Parity and StopBits are the serial-port enums; values are
                                // written by member name, for example "None" or "One".
                                case "Parity": _ComCustomParam.Parity = (System.IO.Ports.Parity)Enum.Parse(typeof(System.IO.Ports.Parity), child.InnerText); break;
                                case "Stopbit": _ComCustomParam.Stopbit = (StopBits)Enum.Parse(typeof(System.IO.Ports.StopBits), child.InnerText); break;
                                case "DataBit": Int32.TryParse(child.InnerText, out iValues); _ComCustomParam.DataBit = iValues; break;
                                case "WriteBufferSize":Int32.TryParse(child.InnerText, out iValues);_ComCustomParam.WriteBufferSize=iValues; break;
                                case "ReadBufferSize":Int32.TryParse(child.InnerText, out iValues);_ComCustomParam.ReadBufferSize=iValues; break;
                                case "WriteTimeOut":Int32.TryParse(child.InnerText, out iValues);_ComCustomParam.WriteTimeOut=iValues; break;
                                case "ReadTimeOut":Int32.TryParse(child.InnerText, out iValues);_ComCustomParam.ReadTimeOut=iValues; break;
                                // Kept as the raw text, without trimming or conversion.
                                case "ComDeviceID": _ComCustomParam.ComDeviceID=child.InnerText.ToString();break;
                                case "SerailNumberLength":Int32.TryParse(child.InnerText, out iValues);_ComCustomParam.SerailNumberLength=iValues;break;
                            }
                        }
                    }
                
            }
            catch { }
            return _ComCustomParam;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the configuration file into xmldoc: the settings XML under WirelessConfiguration,
        /// decrypted by the plug-in's DecryptFile, then builds the region configuration from it and
        /// gives the communicator its brand list (BrandInformation). A file that is missing or does
        /// not decrypt gives false.
        /// </summary>
        public bool Initialize(string path)
        {
            try
            {
                // Loads the decrypted text first, because every reader queries xmldoc; an
                // exception from decryption or XML parsing skips the next two steps.
                xmldoc.LoadXml(WirelessPlugin.DecryptFile(path));
                // The result is cached. A second Initialize on the same instance reloads the
                // document but returns the configuration built from the first one.
                GetConfiguration();
                // Publishes the brand text to a shared global, or an empty string when the element
                // is missing.
                ToolGlobals.strBrandInformation = GetInnerText("BrandInformation");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the region configuration from the loaded settings, once; later calls return the
        /// same object.
        /// </summary>
        public RegionConfiguration GetConfiguration()
        {
            // The null check means the document is read only on the first call; later changes to
            // xmldoc are not reflected.
            if (objRegionConfig == null)
            {
                objRegionConfig = new RegionConfiguration();
                objRegionConfig.sRegionInformation = GetInnerText("RegionInformation");
                objRegionConfig.sOEMID = GetInnerText("OEMID");
                int iLength;
                // SerialNumberLength is set only when the text parses, so an absent or bad value
                // leaves the field at its initial value instead of 0.
                if (int.TryParse(GetInnerText("SerialNumberLength"), out iLength))
                {
                    objRegionConfig.iSerialNumberLength = iLength;
                }
                objRegionConfig.sNoOfSerialNumberBytes = GetInnerText("NoOfSerialNumberBytes");
                objRegionConfig.lstCountries = GetCountryValues("Countries", "Country");
                objRegionConfig.lstFrequencies = GetFrequencyuListValues("Frequencies", "Frequency");
                // The default country is the Default attribute of the Countries element, not a
                // Country child.
                objRegionConfig.sDefaultCountry = GetAttribute("Default", "Countries");
                objRegionConfig.sDefaultPanel = GetInnerText("DefaultPanel");
                objRegionConfig.sDeviceType = GetInnerText("DeviceType");
                objRegionConfig.sDefaultDevice = GetInnerText("DefaultDevice");
                // This reader can return null when its outer catch fires, unlike the others, which
                // return empty collections.
                objRegionConfig.lstFirePanelBrandConfig = GetFirePanelBrandsAndPanelTypes("FirePanelBrands", "FirePanelBrand");
                objRegionConfig.lstDeviceSupported = GetNodeValues("DevicesSupported", "Device");
                objRegionConfig.lstAdvancePreComSpecification = GetAdvcancePreComDetails("AdvancePreComSpecification", "Specification");
                objRegionConfig.lstWirelessAdaptorTypes = GetAdaptorTypes("WirelessAdaptorTypes", "AdaptorType");
                objRegionConfig.objComCustomParam = GetComCustomParamDetails("ComCustomParam");
                int iDevices;
                // Handled like the serial number length: only a valid integer replaces the field's
                // existing value.
                if (int.TryParse(GetInnerText("NumberOfDevices"), out iDevices))
                {
                    objRegionConfig.nNumberOfDevices = iDevices;
                }
            }
            return objRegionConfig;
        }

        #endregion


        #region Public Properties

            /// <summary>
            /// Returns the cached configuration without building it, so it is null until Initialize
            /// or GetConfiguration has run.
            /// </summary>
            public RegionConfiguration ConfigurationDetails
            {
                get { return objRegionConfig; }
            }

            /// <summary>
            /// The getter returns the plain device name, while the setter also stores a predicate
            /// string selecting DeviceSpecification elements by that name.
            /// </summary>
            public string WirelessDeviceType
            {
                get { return sWirelessDevice; }
                set 
                {
                    sWirelessDevice = value;
                    // For a value of "Detector" this produces
                    // DeviceSpecification[@WirelessDeviceType='Detector'].
                    sWirelessDeviceType = "DeviceSpecification[@WirelessDeviceType='" + sWirelessDevice + "']";
                }
            }
        #endregion
    }
}

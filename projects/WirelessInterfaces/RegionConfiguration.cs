/*
 * Holds one region's settings: countries, radio frequencies, fire panel brands with their panel
 * types, supported devices and adaptor types, advanced precommissioning timing values, daylight
 * savings rules and a ComCustomParam for the link. Nested structs convert between delimited
 * strings and field values. AdvancedPrecomDetails uses 44 '|'-separated integers, Frequency and
 * CountryType use three ';'-separated parts, and PanelType uses two. A Frequency list joins its
 * entries with '|'. The constructor creates every list and the ComCustomParam, so callers can add
 * to them at once; the string fields stay null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Honeywell.WirelessTool.WirelessInterfaces
{
    /// <summary>
    /// Region Configuration
    /// </summary>
    public class RegionConfiguration
    {
        public string sRegionInformation;
        public string sOEMID;
        /// <summary>
        /// Defaults to 12 and is independent of objComCustomParam.SerailNumberLength, which
        /// defaults to 5; nothing in this class keeps the two in step.
        /// </summary>
        public int iSerialNumberLength=12;
        public string sNoOfSerialNumberBytes;
        public List<CountryType> lstCountries;
        public List<Frequency> lstFrequencies;
        public string sDefaultCountry;
        public string sDefaultPanel;
        public string sDeviceType;
        public string sDefaultDevice;
        public List<FirePanelBrandConfig> lstFirePanelBrandConfig;
        public List<string> lstDeviceSupported;
        public List<AdvancedPrecomDetails> lstAdvancePreComSpecification;
        public List<AdaptorTypes> lstWirelessAdaptorTypes;
        public char chNetworkTypeClassAOrB;
        /// <summary>
        /// Created by the constructor with ComCustomParam's defaults, so a region starts with a
        /// serial port at 115200 baud unless the caller changes it.
        /// </summary>
        public ComCustomParam objComCustomParam;

        /// <summary>
        /// The daylight savings fields keep the type defaults false and 0 until set, and this class
        /// does not check that the week or month numbers fall in any range.
        /// </summary>
        public bool bDayLightSavingsEnabled;
        public int nDayLightSavingsStartWeek;
        public int nDayLightSavingsEndWeek;
        public int nDayLightSavingsStartMonth;
        public int nDayLightSavingsEndMonth;
        public int nNumberOfDevices;

        /// <summary>
        /// Returns the nKey, as text, of the first brand in list order whose
        /// kdvdvFirePanelBrand.bIsDefault is true; any later brand also flagged default is ignored.
        /// It returns string.Empty when the list is null or empty or no brand is flagged.
        /// </summary>
        public string GetDefaultFirePanelBrandDatabaseValue()
        {
            // The null check keeps a list that was set to null from throwing in the foreach.
            if (lstFirePanelBrandConfig != null)
            {
                if (lstFirePanelBrandConfig.Count > 0)
                {
                    foreach (FirePanelBrandConfig firepanelconfig in lstFirePanelBrandConfig)
                    {
                        if (firepanelconfig.kdvdvFirePanelBrand.bIsDefault == true)
                        {
                            return firepanelconfig.kdvdvFirePanelBrand.nKey.ToString();
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Finds a default panel type inside a default brand and returns its nKey as text, or
        /// string.Empty when nothing matches. For each brand flagged default, in list order, it
        /// returns the first panel type flagged default. Because the outer loop continues when a
        /// default brand yields no default panel, the result can come from a later default brand.
        /// That brand may differ from the one GetDefaultFirePanelBrandDatabaseValue returns.
        /// </summary>
        public string GetDefaultPanelTypedDatabaseValue()
        {
            if (lstFirePanelBrandConfig != null)
            {
                if (lstFirePanelBrandConfig.Count > 0)
                {
                    foreach (FirePanelBrandConfig firepanelconfig in lstFirePanelBrandConfig)
                    {
                        if (firepanelconfig.kdvdvFirePanelBrand.bIsDefault == true)
                        {
                            // A default brand whose lstPanelTypes is null or empty, or has no
                            // flagged entry, is skipped, and the search moves on to the next
                            // brand.
                            if (firepanelconfig.lstPanelTypes != null)
                            {
                                if (firepanelconfig.lstPanelTypes.Count > 0)
                                {
                                    foreach (KeyDatabaseValueDisplayValue panelkdbdisplayvalues in firepanelconfig.lstPanelTypes)
                                    {
                                        if (panelkdbdisplayvalues.bIsDefault == true)
                                        {
                                            return panelkdbdisplayvalues.nKey.ToString();
                                        }
                                    }
                                }
                                
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Serializes lstFrequencies through Frequency.ToString(list). For example, entries (A, x,
        /// 26) and (B, y, 27) give "A;x;26|B;y;27". If lstFrequencies is null, the foreach in that
        /// method throws NullReferenceException.
        /// </summary>
        public string DefaultFrequencies
        {
            get { return Frequency.ToString(this.lstFrequencies); }
        }

        /// <summary>
        /// Only the collections and objComCustomParam are created here. Numeric fields keep their
        /// type defaults except iSerialNumberLength, and the string fields stay null.
        /// </summary>
        public RegionConfiguration()
        {
            this.lstCountries = new List<RegionConfiguration.CountryType>();
            this.lstFrequencies = new List<RegionConfiguration.Frequency>();
            this.lstFirePanelBrandConfig = new List<FirePanelBrandConfig>();
            this.lstDeviceSupported = new List<string>();
            this.lstAdvancePreComSpecification = new List<AdvancedPrecomDetails>();
            this.lstWirelessAdaptorTypes = new List<AdaptorTypes>();
            objComCustomParam = new ComCustomParam();
        }

        /// <summary>
        /// This class defines the properties corresponding
        /// to the Advanced Precommissioning xml file.
        /// 44 values are split
        /// </summary>
        public struct AdvancedPrecomDetails
        {
            /// <summary>
            /// Field order matches the indices that GetAdvancedPrecomDetails reads and ToString
            /// writes, 0 through 43. Adding, removing or reordering a field means changing both
            /// methods and Equals together.
            /// </summary>
            public int iNumberofDevice;
            public int iLatencyTime;
            public int iBatteryLifeTime;
            public int iSuperFrameDuration;
            public int iSlotDuration;
            public int iDriftWaitTicks;
            public int iHealthFrameCycle;
            public int iDataFrameCycle;
            public int iSilencePhase1Durn;
            public int iSilencePhase2Durn;
            public int iStartPhaseticks;
            public int iStartReqPhase1ticks;
            public int iStartReqPhase2ticks;
            public int iStartRespPhaseticks;
            /// <summary>
            /// Still occupies index 14 in the string and takes part in Equals, so removing it would
            /// shift every later position.
            /// </summary>
            public int iNotUsed;
            public int iMaxPacketSize;
            public int iTransmitStartTicks;
            public int iReceivedStartTicks;
            public int iNormalModeSlotProcessingDuration;
            public int iMaxEncryptDur_305Ticks;
            public int iMaxEncryptDur_244Ticks;
            public int iMaxDecryptDur_305Ticks;
            public int iMaxDecryptDur_244Ticks;
            public int iMaxSlotAllocate_RX_TX_Wait_305TimerTicks;
            public int iMaxSlotAllocate_RX_TX_Wait_244TimerTicks;
            public int iMACSyncBuffertime;
            public int iTimerTimeSync;
            public int iTimeSyncTimerCorrection;
            public int iDetectorSuperFramecount;
            public int iDetectorTimeLimit;
            public int iBatteryMonitoringChargeUpWait;
            public int iTamperCheckSuperframeCount;
            public int iBatteryCheckSuperframeCount;
            public int iDetetectorScanCount_50sec;
            public int iFullHealthMessageMaxCount;
            public int iNumberofSuperFramesPerSlot_Realloc;
            public int iNumberofSuperFrameforModeChange;
            public int iNumberofSuperFrameforRescue;
            /// <summary>
            /// The six reserve fields fill indices 38 to 43. They are parsed, written and compared
            /// exactly like the named fields.
            /// </summary>
            public int iReserve_1;
            public int iReserve_2;
            public int iReserve_3;
            public int iReserve_4;
            public int iReserve_5;
            public int iReserve_6;

            /// <summary>
            /// Parse the xml value to retrieve all the values
            /// of Advanced Precommissioning which returns
            /// struct of Precom specification
            /// </summary>
            /// <param value="strValue"></param>
            /// <returns></returns>
            public static AdvancedPrecomDetails GetAdvancedPrecomDetails(string strValue)
            {
                // Starts with every field at 0, which is what the caller gets back when the input
                // has too few parts.
                AdvancedPrecomDetails advanceprecomdetails = new AdvancedPrecomDetails();

                // A null strValue throws NullReferenceException here. Input with exactly 44 parts
                // fills every field. Input with 43 parts leaves all fields 0. Input with 45 or
                // more parts uses the first 44 and ignores the rest.
                string[] advancePrecomDetails = strValue.Split('|');

                // Length > 43 means at least 44 parts, the count that ToString writes.
                if (advancePrecomDetails.Length > 43)
                {
                    // int.TryParse writes 0 into the field when a part is not an integer. A bad
                    // part such as "abc" therefore becomes 0 without any error, and the remaining
                    // parts still parse.
                    int.TryParse(advancePrecomDetails[0], out advanceprecomdetails.iNumberofDevice);
                    int.TryParse(advancePrecomDetails[1], out advanceprecomdetails.iLatencyTime);
                    int.TryParse(advancePrecomDetails[2], out advanceprecomdetails.iBatteryLifeTime);
                    int.TryParse(advancePrecomDetails[3], out advanceprecomdetails.iSuperFrameDuration);
                    int.TryParse(advancePrecomDetails[4], out advanceprecomdetails.iSlotDuration);
                    int.TryParse(advancePrecomDetails[5], out advanceprecomdetails.iDriftWaitTicks);
                    int.TryParse(advancePrecomDetails[6], out advanceprecomdetails.iHealthFrameCycle);
                    int.TryParse(advancePrecomDetails[7], out advanceprecomdetails.iDataFrameCycle);
                    int.TryParse(advancePrecomDetails[8], out advanceprecomdetails.iSilencePhase1Durn);
                    int.TryParse(advancePrecomDetails[9], out advanceprecomdetails.iSilencePhase2Durn);
                    int.TryParse(advancePrecomDetails[10], out advanceprecomdetails.iStartPhaseticks);
                    int.TryParse(advancePrecomDetails[11], out advanceprecomdetails.iStartReqPhase1ticks);
                    int.TryParse(advancePrecomDetails[12], out advanceprecomdetails.iStartReqPhase2ticks);
                    int.TryParse(advancePrecomDetails[13], out advanceprecomdetails.iStartRespPhaseticks);
                    int.TryParse(advancePrecomDetails[14], out advanceprecomdetails.iNotUsed);
                    int.TryParse(advancePrecomDetails[15], out advanceprecomdetails.iMaxPacketSize);
                    int.TryParse(advancePrecomDetails[16], out advanceprecomdetails.iTransmitStartTicks);
                    int.TryParse(advancePrecomDetails[17], out advanceprecomdetails.iReceivedStartTicks);
                    int.TryParse(advancePrecomDetails[18], out advanceprecomdetails.iNormalModeSlotProcessingDuration);
                    int.TryParse(advancePrecomDetails[19], out advanceprecomdetails.iMaxEncryptDur_305Ticks);
                    int.TryParse(advancePrecomDetails[20], out advanceprecomdetails.iMaxEncryptDur_244Ticks);
                    int.TryParse(advancePrecomDetails[21], out advanceprecomdetails.iMaxDecryptDur_305Ticks);
                    int.TryParse(advancePrecomDetails[22], out advanceprecomdetails.iMaxDecryptDur_244Ticks);
                    int.TryParse(advancePrecomDetails[23], out advanceprecomdetails.iMaxSlotAllocate_RX_TX_Wait_305TimerTicks);
                    int.TryParse(advancePrecomDetails[24], out advanceprecomdetails.iMaxSlotAllocate_RX_TX_Wait_244TimerTicks);
                    int.TryParse(advancePrecomDetails[25], out advanceprecomdetails.iMACSyncBuffertime);
                    int.TryParse(advancePrecomDetails[26], out advanceprecomdetails.iTimerTimeSync);
                    int.TryParse(advancePrecomDetails[27], out advanceprecomdetails.iTimeSyncTimerCorrection);
                    int.TryParse(advancePrecomDetails[28], out advanceprecomdetails.iDetectorSuperFramecount);
                    int.TryParse(advancePrecomDetails[29], out advanceprecomdetails.iDetectorTimeLimit);
                    int.TryParse(advancePrecomDetails[30], out advanceprecomdetails.iBatteryMonitoringChargeUpWait);
                    int.TryParse(advancePrecomDetails[31], out advanceprecomdetails.iTamperCheckSuperframeCount);
                    int.TryParse(advancePrecomDetails[32], out advanceprecomdetails.iBatteryCheckSuperframeCount);
                    int.TryParse(advancePrecomDetails[33], out advanceprecomdetails.iDetetectorScanCount_50sec);
                    int.TryParse(advancePrecomDetails[34], out advanceprecomdetails.iFullHealthMessageMaxCount);
                    int.TryParse(advancePrecomDetails[35], out advanceprecomdetails.iNumberofSuperFramesPerSlot_Realloc);
                    int.TryParse(advancePrecomDetails[36], out advanceprecomdetails.iNumberofSuperFrameforModeChange);
                    int.TryParse(advancePrecomDetails[37], out advanceprecomdetails.iNumberofSuperFrameforRescue);
                    int.TryParse(advancePrecomDetails[38], out advanceprecomdetails.iReserve_1);
                    int.TryParse(advancePrecomDetails[39], out advanceprecomdetails.iReserve_2);
                    int.TryParse(advancePrecomDetails[40], out advanceprecomdetails.iReserve_3);
                    int.TryParse(advancePrecomDetails[41], out advanceprecomdetails.iReserve_4);
                    int.TryParse(advancePrecomDetails[42], out advanceprecomdetails.iReserve_5);
                    int.TryParse(advancePrecomDetails[43], out advanceprecomdetails.iReserve_6);
                }

                return advanceprecomdetails;
            }

            /// <summary>
            /// Form the string value with the fields separated by "|"
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Writes the 44 fields in index order with 43 '|' separators and none after the
                // last, so the output parses back through GetAdvancedPrecomDetails into equal
                // values. For example, an all-zero struct gives forty-four "0" parts.
                StringBuilder sb = new StringBuilder();

                sb.Append(this.iNumberofDevice.ToString() + "|");
                sb.Append(this.iLatencyTime.ToString() + "|");
                sb.Append(this.iBatteryLifeTime.ToString() + "|");
                sb.Append(this.iSuperFrameDuration.ToString() + "|");
                sb.Append(this.iSlotDuration.ToString() + "|");
                sb.Append(this.iDriftWaitTicks.ToString() + "|");
                sb.Append(this.iHealthFrameCycle.ToString() + "|");
                sb.Append(this.iDataFrameCycle.ToString() + "|");
                sb.Append(this.iSilencePhase1Durn.ToString() + "|");
                sb.Append(this.iSilencePhase2Durn.ToString() + "|");
                sb.Append(this.iStartPhaseticks.ToString() + "|");
                sb.Append(this.iStartReqPhase1ticks.ToString() + "|");
                sb.Append(this.iStartReqPhase2ticks.ToString() + "|");
                sb.Append(this.iStartRespPhaseticks.ToString() + "|");
                sb.Append(this.iNotUsed.ToString() + "|");
                sb.Append(this.iMaxPacketSize.ToString() + "|");
                sb.Append(this.iTransmitStartTicks.ToString() + "|");
                sb.Append(this.iReceivedStartTicks.ToString() + "|");
                sb.Append(this.iNormalModeSlotProcessingDuration.ToString() + "|");
                sb.Append(this.iMaxEncryptDur_305Ticks.ToString() + "|");
                sb.Append(this.iMaxEncryptDur_244Ticks.ToString() + "|");
                sb.Append(this.iMaxDecryptDur_305Ticks.ToString() + "|");
                sb.Append(this.iMaxDecryptDur_244Ticks.ToString() + "|");
                sb.Append(this.iMaxSlotAllocate_RX_TX_Wait_305TimerTicks.ToString() + "|");
                sb.Append(this.iMaxSlotAllocate_RX_TX_Wait_244TimerTicks.ToString() + "|");
                sb.Append(this.iMACSyncBuffertime.ToString() + "|");
                sb.Append(this.iTimerTimeSync.ToString() + "|");
                sb.Append(this.iTimeSyncTimerCorrection.ToString() + "|");
                sb.Append(this.iDetectorSuperFramecount.ToString() + "|");
                sb.Append(this.iDetectorTimeLimit.ToString() + "|");
                sb.Append(this.iBatteryMonitoringChargeUpWait.ToString() + "|");
                sb.Append(this.iTamperCheckSuperframeCount.ToString() + "|");
                sb.Append(this.iBatteryCheckSuperframeCount.ToString() + "|");
                sb.Append(this.iDetetectorScanCount_50sec.ToString() + "|");
                sb.Append(this.iFullHealthMessageMaxCount.ToString() + "|");
                sb.Append(this.iNumberofSuperFramesPerSlot_Realloc.ToString() + "|");
                sb.Append(this.iNumberofSuperFrameforModeChange.ToString() + "|");
                sb.Append(this.iNumberofSuperFrameforRescue.ToString() + "|");
                sb.Append(this.iReserve_1.ToString() + "|");
                sb.Append(this.iReserve_2.ToString() + "|");
                sb.Append(this.iReserve_3.ToString() + "|");
                sb.Append(this.iReserve_4.ToString() + "|");
                sb.Append(this.iReserve_5.ToString() + "|");
                sb.Append(this.iReserve_6.ToString());

                return sb.ToString();
            }

            /// <summary>
            /// Evaluate the Advance Precommissioning struct 
            /// value based on these fields
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override bool Equals(object obj)
            {
                // Each comparison is ANDed into the flag with &=, so all fields are evaluated and
                // a single mismatch leaves the result false.
                bool bis_Equal = true;

                try
                {
                    // A null obj gives false.
                    if (obj != null)
                    {
                        // Unboxing an obj that is not an AdvancedPrecomDetails throws
                        // InvalidCastException, which the catch below turns into false.
                        AdvancedPrecomDetails apd = (AdvancedPrecomDetails)obj;
                        bis_Equal &= (this.iNumberofDevice == apd.iNumberofDevice);
                        // Every field that ToString writes is compared, including iBatteryLifeTime
                        // and iTransmitStartTicks.
                        bis_Equal &= (this.iBatteryLifeTime == apd.iBatteryLifeTime);
                        bis_Equal &= (this.iLatencyTime == apd.iLatencyTime);                        
                        bis_Equal &= (this.iSuperFrameDuration == apd.iSuperFrameDuration);
                        bis_Equal &= (this.iSlotDuration == apd.iSlotDuration);
                        bis_Equal &= (this.iDriftWaitTicks == apd.iDriftWaitTicks);                        
                        bis_Equal &= (this.iHealthFrameCycle == apd.iHealthFrameCycle);
                        bis_Equal &= (this.iDataFrameCycle == apd.iDataFrameCycle);
                        bis_Equal &= (this.iSilencePhase1Durn == apd.iSilencePhase1Durn);
                        bis_Equal &= (this.iSilencePhase2Durn == apd.iSilencePhase2Durn);
                        bis_Equal &= (this.iStartPhaseticks == apd.iStartPhaseticks);
                        bis_Equal &= (this.iStartReqPhase1ticks == apd.iStartReqPhase1ticks);
                        bis_Equal &= (this.iStartReqPhase2ticks == apd.iStartReqPhase2ticks);
                        bis_Equal &= (this.iStartRespPhaseticks == apd.iStartRespPhaseticks);
                        bis_Equal &= (this.iNotUsed == apd.iNotUsed);
                        bis_Equal &= (this.iMaxPacketSize == apd.iMaxPacketSize);                        
                        bis_Equal &= (this.iTransmitStartTicks == apd.iTransmitStartTicks);
                        bis_Equal &= (this.iReceivedStartTicks == apd.iReceivedStartTicks);
                        bis_Equal &= (this.iNormalModeSlotProcessingDuration == apd.iNormalModeSlotProcessingDuration);
                        bis_Equal &= (this.iMaxEncryptDur_305Ticks == apd.iMaxEncryptDur_305Ticks);
                        bis_Equal &= (this.iMaxEncryptDur_244Ticks == apd.iMaxEncryptDur_244Ticks);
                        bis_Equal &= (this.iMaxDecryptDur_305Ticks == apd.iMaxDecryptDur_305Ticks);
                        bis_Equal &= (this.iMaxDecryptDur_244Ticks == apd.iMaxDecryptDur_244Ticks);
                        bis_Equal &= (this.iMaxSlotAllocate_RX_TX_Wait_305TimerTicks == apd.iMaxSlotAllocate_RX_TX_Wait_305TimerTicks);
                        bis_Equal &= (this.iMaxSlotAllocate_RX_TX_Wait_244TimerTicks == apd.iMaxSlotAllocate_RX_TX_Wait_244TimerTicks);
                        bis_Equal &= (this.iMACSyncBuffertime == apd.iMACSyncBuffertime);
                        bis_Equal &= (this.iTimerTimeSync == apd.iTimerTimeSync);
                        bis_Equal &= (this.iTimeSyncTimerCorrection == apd.iTimeSyncTimerCorrection);
                        bis_Equal &= (this.iDetectorSuperFramecount == apd.iDetectorSuperFramecount);
                        bis_Equal &= (this.iDetectorTimeLimit == apd.iDetectorTimeLimit);
                        bis_Equal &= (this.iBatteryMonitoringChargeUpWait == apd.iBatteryMonitoringChargeUpWait);
                        bis_Equal &= (this.iTamperCheckSuperframeCount == apd.iTamperCheckSuperframeCount);
                        bis_Equal &= (this.iBatteryCheckSuperframeCount == apd.iBatteryCheckSuperframeCount);
                        bis_Equal &= (this.iDetetectorScanCount_50sec == apd.iDetetectorScanCount_50sec);
                        bis_Equal &= (this.iFullHealthMessageMaxCount == apd.iFullHealthMessageMaxCount);
                        bis_Equal &= (this.iNumberofSuperFramesPerSlot_Realloc == apd.iNumberofSuperFramesPerSlot_Realloc);
                        bis_Equal &= (this.iNumberofSuperFrameforModeChange == apd.iNumberofSuperFrameforModeChange);
                        bis_Equal &= (this.iNumberofSuperFrameforRescue == apd.iNumberofSuperFrameforRescue);
                        bis_Equal &= (this.iReserve_1 == apd.iReserve_1);
                        bis_Equal &= (this.iReserve_2 == apd.iReserve_2);
                        bis_Equal &= (this.iReserve_3 == apd.iReserve_3);
                        bis_Equal &= (this.iReserve_4 == apd.iReserve_4);
                        bis_Equal &= (this.iReserve_5 == apd.iReserve_5);
                        bis_Equal &= (this.iReserve_6 == apd.iReserve_6);
                    }
                    else
                        bis_Equal = false;
                }
                catch
                {
                    bis_Equal = false;
                }

                return bis_Equal;
            }
        }

        /// <summary>
        /// This struct defines each country frequency
        /// </summary>
        public struct Frequency
        {
            /// <summary>
            /// ChannelName and FreqValue are kept as text exactly as split from the input. Only
            /// FreqHexValue is numeric, and it alone decides equality.
            /// </summary>
            public string ChannelName;
            public string FreqValue;
            public int FreqHexValue;

            /// <summary>
            /// Forms the string value which contains
            /// Frequency details
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // FreqHexValue is written in decimal, so 26 becomes "26", not "1A". This output
                // therefore parses back correctly through GetFrequencyValue, which reads decimal,
                // and not through GetFrequency, which reads hex.
                return this.ChannelName + ";" + this.FreqValue + ";" + this.FreqHexValue.ToString();
            }

            /// <summary>
            /// Forms the string value which contains
            /// Channel details
            /// </summary>
            /// <param name="lstFrequency"></param>
            /// <returns></returns>
            public static string ToString(List<RegionConfiguration.Frequency> lstFrequency)
            {
                // Appends each entry followed by '|' in list order, then trims. An empty list
                // gives an empty string; a null list throws in the foreach.
                string s = string.Empty;
                foreach (RegionConfiguration.Frequency c in lstFrequency)
                {
                    s += c.ToString() + "|";
                }
                // Removes every trailing '|'. In practice this is only the final separator,
                // because each entry ends with the digits of FreqHexValue.
                s = s.TrimEnd('|');
                return s;
            }

            /// <summary>
            /// Evaluate the Frequency struct value
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override bool Equals(object obj)
            {
                // Unboxes obj as a Frequency. A null obj throws NullReferenceException and any
                // other type throws InvalidCastException. Only FreqHexValue is compared, so
                // entries with different names but the same number are equal.
                Frequency freq = (Frequency)obj;
                return freq.FreqHexValue == this.FreqHexValue;
            }

            /// <summary>
            /// Evaluate the Frequency hex value
            /// </summary>
            /// <param name="frequencyHexValue"></param>
            /// <returns></returns>
            public bool Equals(int frequencyHexValue)
            {
                // Compares the stored number with the argument directly, with no cast, so it
                // cannot throw.
                return frequencyHexValue == this.FreqHexValue;
            }

            /// <summary>
            /// Split the string value and retrieve Frequency details
            /// </summary>
            /// <param name="freqChannel"></param>
            /// <returns></returns>
            public static Frequency GetFrequency(string freqChannel)
            {
                // Needs at least three ';' parts; fewer return a default Frequency with null
                // strings and 0. The third part is read as base 16, so "1A" gives 26 and "26"
                // gives 38. A non-hex third part throws FormatException. Parts after the third are
                // ignored, and a null freqChannel throws NullReferenceException.
                Frequency freq = new Frequency();
                string[] freqAry = freqChannel.Split(';');
                if (freqAry.Length > 2)
                {
                    freq.ChannelName = freqAry[0];
                    freq.FreqValue = freqAry[1];
                    freq.FreqHexValue = System.Convert.ToInt32(freqAry[2], 16);
                }
                return freq;
            }

            /// <summary>
            /// Split the string value and retrieve Frequency details
            /// </summary>
            /// <param name="freqChannel"></param>
            /// <returns></returns>
            public static Frequency GetFrequencyValue(string freqChannel)
            {
                // Splits the same way as GetFrequency but reads the third part as decimal, so "26"
                // gives 26. This is the form ToString writes. A non-numeric part throws
                // FormatException, and fewer than three parts returns a default Frequency.
                Frequency freq = new Frequency();
                string[] freqAry = freqChannel.Split(';');
                if (freqAry.Length > 2)
                {
                    freq.ChannelName = freqAry[0];
                    freq.FreqValue = freqAry[1];
                    freq.FreqHexValue = System.Convert.ToInt32(freqAry[2]);
                }
                return freq;
            }

            /// <summary>
            /// Split the string value and retrieve Frequency list
            /// </summary>
            /// <param name="freqchannellist"></param>
            /// <returns></returns>
            public static List<Frequency> GetFrequencyList(string freqchannellist)
            {
                // Splits on '|' and decodes each piece with GetFrequencyValue, keeping order and
                // duplicates. Split always returns at least one piece, so an empty string produces
                // a list holding one default Frequency. A trailing '|' likewise adds a default
                // entry at the end. The non-empty output of Frequency.ToString(list) decodes back
                // to equal entries.
                List<Frequency> frequencylist = new List<Frequency>();
                string[] freqchannelAry = freqchannellist.Split('|');
                if (freqchannelAry.Length > 0)
                {
                    foreach (string freqchannel in freqchannelAry)
                    {
                        Frequency freqstruct = GetFrequencyValue(freqchannel);
                        frequencylist.Add(freqstruct);
                    }
                }
                return frequencylist;
            }

        }


        /// <summary>
        /// This struct defines the properties of
        /// wireless Hardware adaptor types
        /// </summary>
        public struct AdaptorTypes
        {
            public string DeviceType;
            public string DefaultDevice;
            public List<string> SupportedDevices;

            /// <summary>
            /// Stores the given list reference itself, so later changes by the caller show through
            /// SupportedDevices. A default-constructed AdaptorTypes has a null SupportedDevices.
            /// </summary>
            public AdaptorTypes(string type, string defaultvalue, List<string> lstDevices)
            {
                DeviceType = type;
                DefaultDevice = defaultvalue;
                SupportedDevices = lstDevices;
            }
        }

        /// <summary>
        /// This struct defines the properties of
        /// Country Type
        /// </summary>
        public struct CountryType
        {
            public string CountryName;
            public int CountryCode;
            public int TxPower;

            /// <summary>
            /// Forms the string value which contains
            /// Country Name, Code and TxPower
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Produces "Name;Code;TxPower". For example, code 44 and power 10 give
                // "Name;44;10", the three-part layout that GetCountry reads back.
                return this.CountryName + ";" + this.CountryCode.ToString() + ";" + this.TxPower.ToString();
            }

            /// <summary>
            /// Evaluate the Country struct value
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override bool Equals(object obj)
            {
                // Expects obj to be a boxed int country code, not another CountryType. Equals(44)
                // is true when CountryCode is 44. A CountryType or any other non-int argument
                // throws InvalidCastException, and null throws NullReferenceException.
                int code = (int)obj;
                return code == this.CountryCode;
            }

            /// <summary>
            /// Split the string value and retrieve Country 
            /// Name, Code and TxPower
            /// </summary>
            /// <param name="countrylist"></param>
            /// <returns></returns>
            public static CountryType GetCountry(string countrylist)
            {
                // Needs at least three ';' parts; otherwise it returns a default with a null name
                // and zeros. Code and TxPower are parsed as decimal, and a non-numeric part throws
                // FormatException. Extra parts are ignored.
                CountryType country = new CountryType();
                string[] countryAry = countrylist.Split(';');
                if (countryAry.Length > 2)
                {
                    country.CountryName = countryAry[0];
                    country.CountryCode = System.Convert.ToInt32(countryAry[1]);
                    country.TxPower = System.Convert.ToInt32(countryAry[2]);
                }
                return country;
            }

            /// <summary>
            /// Forms the list of all the country name
            /// </summary>
            /// <param name="lstcountries"></param>
            /// <returns></returns>
            public static List<string> GetCountryNames(List<CountryType> lstcountries)
            {
                // Returns the names in list order, keeping duplicates and null names. A null input
                // gives an empty list rather than null.
                List<string> lstCountryNames = new List<string>();
                if (lstcountries != null)
                {
                    foreach (CountryType country in lstcountries)
                    {
                        lstCountryNames.Add(country.CountryName);
                    }
                }
                return lstCountryNames;
            }

        }

        /// <summary>
        /// This struct defines the properties of panel type
        /// </summary>
        public struct PanelType
        {
            public string sPanelName;
            public int iPanelCode;

            /// <summary>
            /// Forms the string value which contains Panel details
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Produces "Name;Code", the two-part layout that GetPanel reads back.
                return this.sPanelName + ";" + this.iPanelCode.ToString();
            }

            /// <summary>
            /// Evaluate the Panel struct value
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override bool Equals(object obj)
            {
                // As in CountryType, obj must be a boxed int panel code: Equals(3) is true when
                // iPanelCode is 3. Other types throw InvalidCastException, and null throws
                // NullReferenceException.
                int code = (int)obj;
                return code == this.iPanelCode;
            }

            /// <summary>
            /// Slipt the string value and return Panel details
            /// </summary>
            /// <param name="panellist"></param>
            /// <returns></returns>
            public static PanelType GetPanel(string panellist)
            {
                // Needs at least two ';' parts; fewer return a default with a null name and code
                // 0. A non-numeric code throws FormatException, and parts after the second are
                // ignored.
                PanelType panel = new PanelType();
                string[] panelAry = panellist.Split(';');
                if (panelAry.Length > 1)
                {
                    panel.sPanelName = panelAry[0];
                    panel.iPanelCode = System.Convert.ToInt32(panelAry[1]);
                }
                return panel;
            }

            /// <summary>
            /// Forms the list of Panel name
            /// </summary>
            /// <param name="lstpanels"></param>
            /// <returns></returns>
            public static List<string> GetPanelNames(List<PanelType> lstpanels)
            {
                // A null input gives an empty list; otherwise the names come back in list order,
                // duplicates included.
                List<string> lstPanelNames = new List<string>();
                if (lstpanels != null)
                {
                    foreach (PanelType panel in lstpanels)
                    {
                        lstPanelNames.Add(panel.sPanelName);
                    }
                }
                return lstPanelNames;
            }
        }
    }
}

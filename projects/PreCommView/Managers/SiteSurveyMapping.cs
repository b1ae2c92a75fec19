/*
 * Defines site survey data types: a per-channel record pairing an RF value with a quality figure,
 * a struct of string keys, and two overloads of a channel-list method that report an integer
 * status. Both overloads use the same status convention, 0 for success and -1 when an exception is
 * caught.
 */
#region USING_DIRECTIVES

using System;
// using Honeywell.WirelessTool.WirelessInterface;
using System.Collections.Generic;

#endregion


namespace Honeywell.WirelessTool.PreCommView.Managers
{
    public class SiteSurveyMapping
    {
        #region MEMBER_VARIBLES



        #endregion

        #region MEMBER_STRUCTURES

        /// <summary>
        /// Holds one channel's RF reading and its quality. The fields are internal, so only code in
        /// the same assembly can set them.
        /// </summary>
        public struct SiteSurveyData
        {
            internal int iRFValue;
            internal int iQuality;
        }
        #endregion

        #region Constants

        /// <summary>
        /// Groups fixed string keys such as "SiteSurveyView" and "LoopID" as internal constants;
        /// the struct holds no instance data.
        /// </summary>
        public struct SiteSurveyViewConstants
        {
            internal const string SiteSurveyView            = "SiteSurveyView";
            internal const string DeviceLinkQualities       = "DeviceLinkQualities";
            internal const string DeviceLinkQuality         = "DeviceLinkQuality";
            internal const string RFEnergyDetails           = "RFEnergyDetails";
            internal const string RFEnergyDetail            = "RFEnergyDetail";
            internal const string RFChannelDetails          = "RFChannelDetails";
            internal const string RFChannelDetail           = "RFChannelDetail";
            internal const string LoopIDs                   = "LoopIDs";
            internal const string LoopID                    = "LoopID";
            internal const string SiteSurveyDetails         = "SiteSurveyDetails";
            internal const string Value                     = "Value";
            internal const string Quality                   = "Quality";
        }

        #endregion



        #region Public Methods

        /// <summary>
        /// An empty list gives 0. A null list makes the foreach throw a NullReferenceException,
        /// which the catch turns into -1.
        /// </summary>
        public int fillChannelListDetails(ref
                                            List<SiteSurveyData> lstChannelList)
        {
            try
            {
                foreach (SiteSurveyData objChannelDetail in lstChannelList)
                {
                    if (objChannelDetail.iQuality == 0)
                    {
                        continue;
                    }
                }
                return 0;
            }
            catch(Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Overload for a list of plain ints; nothing in the try can throw, so it returns 0 for any
        /// list, null included.
        /// </summary>
        public int fillChannelListDetails(ref
                                            List<int> lstChannelList)
        {
            try
            {
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion
        
    }

}

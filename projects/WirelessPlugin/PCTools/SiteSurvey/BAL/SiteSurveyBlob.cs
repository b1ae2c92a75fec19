using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL;


namespace Honeywell.PCTools.SiteSurvey.BAL
{
    /// <summary>
    /// Marked serializable so that the whole object can be stored as a single property value of a
    /// project entity.
    /// </summary>
    [Serializable]
    //class to maintain Site Survey Manager List and serialzation done for this class so that it can be stored in the project file
    public class SiteSurveyBlob
    {

        /// <summary>
        /// Holds one Site_Survey_Manager for each surveyed device.
        /// </summary>
        public System.Collections.Generic.List<Site_Survey_Manager> sBlobManager = new System.Collections.Generic.List<Site_Survey_Manager>();

    }
}

using System.Collections.Generic;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using static Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes;

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// The members of the plug-in that its code and the wireless plug-in use and that neither
    /// copy of the DiagnosticView declares.
    /// </summary>
    public partial class DiagnosticPlugin
    {
        /// <summary>
        /// Handler of view requests (scan, authentication) the wireless plug-in gives when the
        /// plug-in is used without the framework's ViewRequest event.
        /// </summary>
        public delegate void dlgTypeICurrentViewPlugin_ViewRequest(object sender, ViewRequestEventArgs args);
        public dlgTypeICurrentViewPlugin_ViewRequest dlgICurrentViewPlugin_ViewRequest = null;

        /// <summary>
        /// Shows or hides the connection lines by link quality, with or without the RSSI and
        /// triangle decorators (HideShowConnectionLines).
        /// </summary>
        public delegate void dlgtypeHideShowConnectionLines(bool bShowExcellentLinks, bool bShowGoodLinks, bool bShowWeakLinks, bool bShowRSSI, bool bShowTriangle);

        /// <summary>
        /// Test mode without a gateway; off.
        /// </summary>
        public bool boolDNPHardcoded = false;

        /// <summary>The network statistics table the wireless plug-in shows (menu 1311).</summary>
        public WirelessPlugin.TabularTopology frmTabularTopology = null;

        /// <summary>
        /// The gateway whose commissioning or topology retrieval the communicator started.
        /// </summary>
        public WirelessNode wnode_CommissioninedOrNetworkTopologyRetrieved = null;

        /// <summary>
        /// AV base settings of the device whose topology row was read last
        /// (GetAVBaseSpecificInfoFromNetworkTopologyResponse), for its tooltip.
        /// </summary>
        public AVBaseConfig1 AVBaseCnfg1 = null;
        public AVBaseConfig2 AVBaseCnfg2 = null;
        public AVBaseBatteryInfo AVBaseBatteryVal = null;

        /// <summary>
        /// The infrastructure given to Connect, kept for a later Connect without one.
        /// </summary>
        private IToolInfrastructure m_objIToolInfrastructure_Backup = null;

        /// <summary>
        /// Handler of the entities' PropertyValueChanged event (PlugInPropertyValueChanged), kept
        /// so it can be detached and attached again.
        /// </summary>
        private TFEvent PlugInPropertyValueChangedHandler = null;
        private bool bHandledPropertyValueChanged = false;

        /// <summary>
        /// Progress dialog of the topology retrieval, and whether the user cancelled it.
        /// </summary>
        private Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.RetrieveForm retrieveTopologyProgressForm = null;
        private bool retrieveTopologyCancelled = false;

        #region Placement of the drawn devices
        private int nCommonY = 0;
        private int lastRetrievedX = 0;
        private int lastRetrievedY = 0;
        private bool resetXIncrement = false;
        private bool resetYIncrement = false;
        private int xAdjustedNumber = 0;
        private int yAdjustedNumber = 0;
        private bool bFlip_Vertical = false;
        private bool bFlip_Horizonatal = false;
        private int nNumberOfDevicesHaving50AsSlotNumber = 0;
        private List<GroupingInfo> lstGrouping = new List<GroupingInfo>();
        #endregion

        /// <summary>
        /// Whether the link being decorated needs a repeater (IsRepeaterRequired).
        /// </summary>
        private bool bWeakLinkTrouble = false;

        /// <summary>
        /// Set by the live event that ends a mesh optimisation.
        /// </summary>
        private bool bDidOptimizationEnd = false;

        /// <summary>
        /// Whether the connected gateway gives neighbour information; this view does not read it.
        /// </summary>
        private bool bIsNeighborFeatureProvided = false;

        /// <summary>
        /// The plug-in has no database of its own to migrate.
        /// </summary>
        public bool IsAutoDBMigrationNeeded()
        {
            return false;
        }

        /// <summary>
        /// The plug-in adds no project extension that would need recovery.
        /// </summary>
        public bool IsProjectExtensionRecoveryRequired()
        {
            return false;
        }

        #region Live event message texts
        private string strParentLinkLost = "Parent link lost for device ";
        private string strPartialLinkRecovered = "Partial link recovered: ";
        private string strPartialLinkRecovered_Parent = "; Parent RSSI : ";
        private string strSlotFailed = "Slot allocation failed for slot : ";
        #endregion
    }
}

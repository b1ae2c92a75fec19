namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    public enum WeakLinksEnableDisableStatusTracker_Status { ENABLED, DISABLED, UNAVAILABLE }
    public enum MaxGatewayEnableDisableStatusTracker_Status { ENABLED, DISABLED, UNAVAILABLE }
    public enum MeshtoMeshEnableDisableStatusTracker_Status { ENABLED, DISABLED, UNAVAILABLE }

    /// <summary>
    /// The weak-link trouble reporting last set by this tool on a gateway.
    /// </summary>
    public class WeakLinksEnableDisableStatusTracker
    {
        public string strSerialNumber;
        public bool bEnabled;
    }

    /// <summary>
    /// The max-gateway trouble reporting last set by this tool on a gateway.
    /// </summary>
    public class MaxGatewayEnableDisableStatusTracker
    {
        public string strSerialNumber;
        public bool bEnabled;
    }

    /// <summary>
    /// The mesh-to-mesh sync trouble reporting last set by this tool on a gateway.
    /// </summary>
    public class MeshtoMeshEnableDisableStatusTracker
    {
        public string strSerialNumber;
        public bool bEnabled;
    }
}

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.AdvancedToolOptionsMenu
{
    /// <summary>
    /// The states shown by the advanced options of the selected gateway: traffic, weak-link,
    /// max-gateway and mesh-to-mesh trouble reporting.
    /// </summary>
    public class AdvancedFunctions
    {
        public bool bTrafficOn;
        public bool bWeakLinkTroubleOn;
        public bool bMaxGatewayTroubleOn;
        public bool bMeshToMeshTroubleOn;

        public void ChangeTrafficStatus(bool bEnabled)
        {
            bTrafficOn = bEnabled;
        }

        public void ChangeWeakLinkTroubleStatus(bool bEnabled)
        {
            bWeakLinkTroubleOn = bEnabled;
        }

        public void ChangeMaxGatewayTroubleStatus(bool bEnabled)
        {
            bMaxGatewayTroubleOn = bEnabled;
        }

        public void ChangeMeshToMeshTroubleStatus(bool bEnabled)
        {
            bMeshToMeshTroubleOn = bEnabled;
        }
    }
}

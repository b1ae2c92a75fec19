namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate
{
    public partial class OverTheMeshUpdateUserControl
    {
        /// <summary>The control that shows each device's update icons: this one.</summary>
        public OverTheMeshUpdateUserControl IndividualCtrl { get { return this; } }

        /// <summary>The control that holds the meshes in range: this one.</summary>
        public OverTheMeshUpdateUserControl OverTheMeshUpdateCtrl { get { return this; } }
    }
}

using System;
using System.IO.Ports;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessInterfaces
{
    /// <summary>
    /// Delegate to pass events related to wireless communication.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void LiveEventsDataReceivedEventHandler(object sender, LiveEventsDataReceivedEventArgs e);

	/// <summary>
    /// Delegate to pass events related to wireless communication.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void NodeStatusEventHandler(object sender, NodeStatusEventArgs e);

	/// <summary>
    /// Delegate to pass events related to wireless communication.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void USBAdapterConnectivityDataReceivedEventHandler(object sender, USBAdapterConnectivityDataReceivedEventArgs e);

    /// <summary>
    /// Interface for the communication manager
    /// </summary>
    public interface ICommManager
    {
        #region Events

        /// <summary>
        /// Occures when communication error occures.
        /// </summary>
        event CommErrorEventHandler CommErrorOccured;

        /// <summary>
        /// Occures when data is received from the port. 
        /// </summary>
        event DataReceivedEventHandler DataReceived;

        /// <summary>
        /// Occures when live event data is received from the port. 
        /// </summary>
        event LiveEventsDataReceivedEventHandler LiveEventsDataReceived;

        /// <summary>
        /// Occurs when data is received from USB connectivity dongle
        /// </summary>
        event USBAdapterConnectivityDataReceivedEventHandler EventUSBAdapterConnectivityDataReceivedEventHandler;

        /// <summary>
        /// Occurs when a node status changes
        /// </summary>
        event NodeStatusEventHandler NodeStatus;

        #endregion

        #region Methods

        /// <summary>
        /// To set the state to idle.(NULLSTATEs)
        /// </summary>
        void SetCommStateToIdle();

        /// <summary>
        /// Port name.
        /// </summary>
        string PortName
        {
            get;
        }

        /// <summary>
        /// Other code relies on this property, so it must stay on the interface.
        /// </summary>
        bool IsAutoReceive { get; set; } // Dont remove

        /// <summary>
        /// Changes password for the node.
        /// </summary>
        /// <param name="node">Waireless node for which password will be changed.</param>
        /// <param name="oldpassword">Old password.</param>
        /// <param name="newpassword">New password.</param>
        /// <returns>EResult</returns>
        EResult ChangePassword(WirelessNode node, string oldpassword, string newpassword);

        /// <summary>
        /// Closes the port.
        /// </summary>
        /// <returns></returns>
        EResult ClosePort();


        /// <summary>
        /// Get the firmware version of the node.
        /// </summary>
        /// <param name="node">Node for which firware version is required.</param>
        /// <returns>Version</returns>
        Version GetVersion(WirelessNode node);

        /// <summary>
        /// Starts/stops node live status data transfer
        /// </summary>
        /// <param name="start">True - start, false - End.</param>
        /// <param name="node">Waireless node for which live status is required.</param>
        /// <returns></returns>
        /// <remarks>LiveEventsDataReceived event will be get fired once the node sents the live status.</remarks>
        EResult NodeLiveStatus(bool start, WirelessNode node);

        /// <summary>
        /// Opens the port.
        /// </summary>
        /// <returns></returns>
        EResult OpenPort();

        /// <summary>
        /// Sends the packet.
        /// </summary>
        /// <param name="packet">Packet to be sent.</param>
        /// <returns></returns>
        EResult SendPacket(WirelessPacket packet);

        /// <summary>
        /// Sends the packet.
        /// </summary>
        /// <param name="packet">Packet to be sent.</param>
        /// <param name="receivedelay">time out to be waited for receive.</param>
        /// <returns></returns>
        EResult SendPacket(WirelessPacket packet, int receivedelay);

        /// <summary>
        /// Receives the data.
        /// </summary>
        /// <returns></returns>
        EResult ReceiveData();

        /// <summary>
        /// Receives the data from the port.
        /// </summary>
        /// <param name="packet">Received packet.</param>
        /// <returns></returns>
        EResult ReceiveData(out WirelessPacket packet);

        /// <summary>
        /// Starts scaning for nodes.
        /// </summary>
        /// <returns></returns>
        EResult StartNodeScan();

        /// <summary>
        /// Verify the password for the node.
        /// </summary>
        /// <param name="node">Node for which password is to be verified.</param>
        /// <param name="password">Password to be verified.</param>
        /// <returns></returns>
        EResult VerifyPassword(WirelessNode node, string password);

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="parameter">Custom parameters.</param>
        /// <returns></returns>
        EResult Initialize(ComCustomParam parameter);

        /// <summary>
        /// Uninitialize.
        /// </summary>
        /// <returns></returns>
        EResult Uninitialize();

        /// <summary>
        /// Check wether node is authenticated or not.
        /// </summary>
        /// <param name="node">Node which is to be checked.</param>
        /// <returns>True - authenticted, false - not authenticated.</returns>
        bool IsNodeAuthenticated(WirelessNode node);

        /// <summary>
        /// Sends a packet and collects the replies into lstpackets. The read interval, the timeout
        /// and the number of retries are all set by the caller.
        /// </summary>
        EResult SendPacket(WirelessPacket packet, int iReadTimer, int iTimeout, int iRetryCount, out System.Collections.Generic.List<WirelessPacket> lstpackets, DiagnosticParsing dRequest);

        /// <summary>
        /// The same check as the two-argument VerifyPassword, with the read interval, timeout and
        /// retry count set by the caller.
        /// </summary>
        EResult VerifyPassword(WirelessNode node, string password, int iReadTimer, int iTimeout, int iRetryCount);

        EResult openCon();

        void DetachSerialData();

        /// <summary>
        /// Progress of the running transfer, with only a getter for callers.
        /// </summary>
        int PercentComplete { get;}
        
        /// <summary>
        /// Profile sending, retrieval and device reset all use the same read, timeout and retry
        /// parameters as the SendPacket overload above.
        /// </summary>
        EResult SendProfile(WirelessPacket packet, int iReadTimer, int iTimeout, int iRetryCount);

        EResult RetrieveProfile(WirelessPacket packet, int iReadTimer, int iTimeout, int iRetryCount, out WirelessPacket m_objPacket);

        EResult ResetDevice(WirelessPacket packet, int iReadTimer, int iTimeout, int iRetryCount);

        /// <summary>
        /// The flag is passed in as given. No particular result is defined here.
        /// </summary>
        void setExitFlagPhLayer(bool bFlag);

        bool isComPortExits(string strPortName);

        System.Collections.Generic.List<int> readUSBFlags();
        int getPowerMode();

        int DisposePhyLayer();

        /// <summary>
        /// The caller sets this to cancel a long operation, and the manager reads it.
        /// </summary>
        bool UserCancelled
        {
            get;
            set;
        }

        /// <summary>
        /// Both of these are declared as integers with a getter and setter, and no meaning is given
        /// in this interface.
        /// </summary>
        int HYBERMODE_CHANGED { get; set; }

        int iFlagOnceParse { get; set; }



        #endregion Methods

    }

    public interface IConfigManager
    {
        /// <summary>
        /// The configuration as a property, next to the method GetConfiguration.
        /// </summary>
        RegionConfiguration ConfigurationDetails { get; }

        /// <summary>
        /// Get configuration details.
        /// </summary>
        /// <returns></returns>
        RegionConfiguration GetConfiguration();

        /// <summary>
        /// Initializes the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        bool Initialize(string path);
    }

    /// <summary>
    /// Each jobsite action returns bool so the caller can tell whether it went ahead. Close, Home,
    /// Back and Next return no result.
    /// </summary>
    public interface INavigationManager
    {
        /// <summary>
        /// News the jobsite.
        /// </summary>
        /// <returns></returns>
        bool NewJobsite();

        /// <summary>
        /// Opens the jobsite.
        /// </summary>
        /// <returns></returns>
        bool OpenJobsite();

        /// <summary>
        /// Saves as.
        /// </summary>
        /// <returns></returns>
        bool SaveAs();

        /// <summary>
        /// Edits the jobsite.
        /// </summary>
        /// <returns></returns>
        bool EditJobsite();

        /// <summary>
        /// Closes the jobsite.
        /// </summary>
        void CloseJobsite();
        
        /// <summary>
        /// Go to home page.
        /// </summary>
        void Home();

        /// <summary>
        /// Change to previous view
        /// </summary>
        void Back();

        /// <summary>
        /// Change to next view
        /// </summary>
        void Next();
    }
}

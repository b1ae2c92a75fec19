/*
 * Lets components talk without referencing each other: a caller invokes a public method, and the
 * method raises its matching event so that whichever component subscribed does the work and
 * supplies any result. Each method is paired with one event, and each event has its own delegate
 * type declared at the end of the class. Handlers must be attached before the calls for them to
 * have any effect. Most methods check for a subscriber first and, when there is none, do nothing
 * or return a fallback: null for lists, -1 for int results, false for bool results.
 */
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.PAL
{
	public class PALEventHandlers
	{
		public event PALEventHandlers.DataFetchedFromScan ScanDataReceived;

		public void generateDeviceSelectEvent(object sender, WirelessNode wNode)
		{
			// The null check makes raising the event with no subscribers a no-op instead of a
			// NullReferenceException.
			if (this.ScanDataReceived != null)
			{
				this.ScanDataReceived(this, wNode);
			}
		}

		public event PALEventHandlers.switchScan scanSwitchEvent;

		public void switchScanEvent(bool status)
		{
			if (this.scanSwitchEvent != null)
			{
				this.scanSwitchEvent(status);
			}
		}

		public event PALEventHandlers.fetchSiteSurvey fetchSiteSurveyData;

		public List<WirelessPacket> fetchSiteSurveyDataFromDevice(WirelessNode wNode)
		{
			// Stays null when no handler is attached, so callers must check for null before using
			// the list.
			List<WirelessPacket> result = null;
			if (this.fetchSiteSurveyData != null)
			{
				// With several handlers attached, a multicast delegate call returns only the last
				// handler's value, so only that list comes back.
				result = this.fetchSiteSurveyData(wNode);
			}
			return result;
		}

		public event PALEventHandlers.dlgtypeFetchNetworkTopology dlgFetchNetworkTopology;

		/// <summary>
		/// showProgress defaults to false and is passed through unchanged to the handler.
		/// </summary>
		public void FetchNetworkTopology(WirelessNode wNode, bool showProgress = false)
		{
			if (this.dlgFetchNetworkTopology != null)
			{
				this.dlgFetchNetworkTopology(wNode, showProgress);
			}
		}

		public event PALEventHandlers.dlgtypeCommissioningThroughBackgroundScanThread dlgCommissioningThroughBackgroundScanThread;

		public bool CommissioningThroughBackgroundScanThread(WirelessNode wNode)
		{
			// The && short-circuits, so with no handler the result is false and nothing is
			// invoked; otherwise it is the handler's answer.
			return this.dlgCommissioningThroughBackgroundScanThread != null && this.dlgCommissioningThroughBackgroundScanThread(wNode);
		}

		public event PALEventHandlers.dlgtypeLiveEventThroughBackgroundScanThread dlgLiveEventThroughBackgroundScanThread;

		public void LiveEventThroughBackgroundScanThread(WirelessNode wNode)
		{
			if (this.dlgLiveEventThroughBackgroundScanThread != null)
			{
				this.dlgLiveEventThroughBackgroundScanThread(wNode);
			}
		}

		public event PALEventHandlers.assignProfile assignProfileInformation;

		public List<int> assignProfileInformationToDevices(List<WirelessNode> wNode)
		{
			// Null signals that no handler is attached; a handler's own list is returned as it is.
			List<int> result = null;
			if (this.assignProfileInformation != null)
			{
				result = this.assignProfileInformation(wNode);
			}
			return result;
		}

		public event PALEventHandlers.assignProfileToDevice evtAssignProfileInformationToDevice;

		public int assignProfileInformationToDevice(WirelessNode wNode)
		{
			// -1 is returned when no handler is attached, but a handler may also return -1, so the
			// caller cannot tell the two cases apart by value alone.
			int result = -1;
			if (this.evtAssignProfileInformationToDevice != null)
			{
				result = this.evtAssignProfileInformationToDevice(wNode);
			}
			return result;
		}

		public event PALEventHandlers.CancelCommandHandler evtCancelCommand;

		public int CancelCommand()
		{
			// Same -1 fallback as the profile assignment: a result of -1 may mean either that no
			// handler is attached or that the handler itself returned -1.
			int result = -1;
			if (this.evtCancelCommand != null)
			{
				result = this.evtCancelCommand();
			}
			return result;
		}

		public event PALEventHandlers.uploadProfile uploadProfileInformation;

		public List<WirelessPacket> uploadProfileInformationOfDevice(WirelessNode wNode)
		{
			List<WirelessPacket> result = null;
			if (this.uploadProfileInformation != null)
			{
				result = this.uploadProfileInformation(wNode);
			}
			return result;
		}

		public event PALEventHandlers.resetDevice resetDevices;

		public List<WirelessPacket> resetDeviceInformation(WirelessNode wNode)
		{
			List<WirelessPacket> result = null;
			if (this.resetDevices != null)
			{
				result = this.resetDevices(wNode);
			}
			return result;
		}

		public event PALEventHandlers.passwordVerify passwordVerificationOfGateway;

		public bool passwordVerification(WirelessNode wNode)
		{
			// False covers both "no handler attached" and "handler rejected the password"; only
			// true is unambiguous.
			return this.passwordVerificationOfGateway != null && this.passwordVerificationOfGateway(wNode);
		}

		public event PALEventHandlers.IsDeviceInRange IsDeviceInRangeOfUSB;

		public bool IsDeviceInRangeOfUSBAdapter(string strSerialNumber)
		{
			// A null serial number yields false without raising the event; any other string,
			// including an empty one, is passed to the handler.
			return strSerialNumber != null && this.IsDeviceInRangeOfUSB(strSerialNumber);
		}

		public event PALEventHandlers.FillNodeDetails fillPacketDetails;

		public void fillPacketDetailsForScanAndLiveEvents(WirelessPacket wpacket)
		{
			this.fillPacketDetails(wpacket);
		}

		public event PALEventHandlers.changeButtonStateSiteSurvey changeSiteSurveyGUI;

		public void changeSiteSurveyGUIButtons(bool bFlag)
		{
			if (this.changeSiteSurveyGUI != null)
			{
				this.changeSiteSurveyGUI(bFlag);
			}
		}

		public event PALEventHandlers.RetrieveNetworkStatsHandler RetrieveNetworkStatsForGateway;

		/// <summary>
		/// Because nStatData is passed by ref, the handler can fill in or replace the caller's
		/// statistics object; the int result is -1 when no handler is attached.
		/// </summary>
		public int RetrieveNetworkStats(ref Honeywell.WirelessTool.DiagnosticView.Business.NetworkStatisticsData nStatData, WirelessPacket wPacket, int iStatsRequest)
		{
			// Starts at -1 so a missing handler leaves this value as the return.
			int result =-1;
			if (this.RetrieveNetworkStatsForGateway != null)
			{
				result = this.RetrieveNetworkStatsForGateway(ref nStatData, wPacket, iStatsRequest);
			}
			return result;
		}

		public event PALEventHandlers.FillNodeDetailsInGrid fillNodeDetailsInGrids;

		public void GUIGridFill()
		{
			if (this.fillNodeDetailsInGrids != null)
			{
				this.fillNodeDetailsInGrids();
			}
		}

		public event PALEventHandlers.changeStateSiteSurvey changeSiteSurveyGUIButton;

		public void changeSiteSurveyButtons(bool bFlag)
		{
			if (this.changeSiteSurveyGUIButton != null)
			{
				this.changeSiteSurveyGUIButton(bFlag);
			}
		}

		public event PALEventHandlers.changeProgress changeProgressFirmware;

		public void changeFirmwareUpgrade(int iPercentage)
		{
			if (this.changeProgressFirmware != null)
			{
				this.changeProgressFirmware(iPercentage);
			}
		}

		public event PALEventHandlers.UpdateResetProgress UpdateResetProgressEvent;

		/// <summary>
		/// The (object, ResetNodeEventArgs) signature lets this method itself be subscribed to
		/// another event, relaying sender and arguments unchanged to this class's subscribers.
		/// </summary>
		public void UpdateResetProgressEventHandler(object sender, ResetNodeEventArgs e)
		{
			if (this.UpdateResetProgressEvent != null)
			{
				this.UpdateResetProgressEvent(sender, e);
			}
		}

		/// <summary>
		/// Delegate types for the events above; a handler must match the signature exactly,
		/// including return type, to subscribe.
		/// </summary>
		public delegate void DataFetchedFromScan(object sender, WirelessNode e);

		public delegate int CancelCommandHandler();

		public delegate List<int> assignProfile(List<WirelessNode> wNode);

		public delegate int assignProfileToDevice(WirelessNode wNode);

		public delegate void changeButtonStateSiteSurvey(bool bFlag);

		public delegate void changeProgress(int iPercentage);

		public delegate void changeStateSiteSurvey(bool bFlag);

		public delegate bool dlgtypeCommissioningThroughBackgroundScanThread(WirelessNode wNode);

		public delegate void dlgtypeFetchNetworkTopology(WirelessNode wNode, bool showProgress);

		public delegate void dlgtypeLiveEventThroughBackgroundScanThread(WirelessNode wNode);

		public delegate List<WirelessPacket> fetchSiteSurvey(WirelessNode wNode);

		public delegate bool passwordVerify(WirelessNode wNode);

		public delegate List<WirelessPacket> resetDevice(WirelessNode wNode);

		public delegate void switchScan(bool bFlag);

		public delegate List<WirelessPacket> uploadProfile(WirelessNode wNode);

		public delegate void UpdateResetProgress(object sender, ResetNodeEventArgs e);

		public delegate void FillNodeDetails(WirelessPacket wpacket);

		public delegate void FillNodeDetailsInGrid();

		public delegate bool IsDeviceInRange(string strSerialNumber);

		/// <summary>
		/// The ref parameter here is what lets the statistics handler write back into
		/// RetrieveNetworkStats's caller.
		/// </summary>
		public delegate int RetrieveNetworkStatsHandler(ref Honeywell.WirelessTool.DiagnosticView.Business.NetworkStatisticsData nStatData, WirelessPacket wPacket, int iStatsRequest);
	}
}

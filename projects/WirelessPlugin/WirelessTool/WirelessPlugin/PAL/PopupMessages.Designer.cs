using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Honeywell.WirelessTool.WirelessPlugin.PAL
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class PopupMessages
	{
		internal PopupMessages()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return PopupMessages.resourceCulture;
			}
			set
			{
				PopupMessages.resourceCulture = value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(PopupMessages.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("Honeywell.WirelessTool.WirelessPlugin.PAL.PopupMessages", typeof(PopupMessages).Assembly);
					PopupMessages.resourceMan = resourceManager;
				}
				return PopupMessages.resourceMan;
			}
		}

		internal static string CLOSE_CONFIRMATION
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("CLOSE_CONFIRMATION", PopupMessages.resourceCulture);
			}
		}

		internal static string CLOSE_SNAPSHOTS_CONFIRMATION
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("CLOSE_SNAPSHOTS_CONFIRMATION", PopupMessages.resourceCulture);
			}
		}

		internal static string CONNECT_FORM_CLOSE_CONFIRMATION
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("CONNECT_FORM_CLOSE_CONFIRMATION", PopupMessages.resourceCulture);
			}
		}

		internal static string CONNECT_TO_PREVIOUSLY_CONNECTED_NODE_SKIPPING_SCANNING
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("CONNECT_TO_PREVIOUSLY_CONNECTED_NODE_SKIPPING_SCANNING", PopupMessages.resourceCulture);
			}
		}

		internal static string DEVICE_DIAGNOSTIC_INPROCESS
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("DEVICE_DIAGNOSTIC_INPROCESS", PopupMessages.resourceCulture);
			}
		}

		internal static string DEVICE_DIAGNOSTICS_APPLICABLE_PRE_ALLOCATED
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("DEVICE_DIAGNOSTICS_APPLICABLE_PRE_ALLOCATED", PopupMessages.resourceCulture);
			}
		}

		internal static string EVENTS_DATA_ERROR
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("EVENTS_DATA_ERROR", PopupMessages.resourceCulture);
			}
		}

		internal static string HISTORY_EVENTS_ERROR_MESSAGE
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("HISTORY_EVENTS_ERROR_MESSAGE", PopupMessages.resourceCulture);
			}
		}

		internal static string HISTORY_EVENTS_EXPORT_ERROR_MESSAGE
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("HISTORY_EVENTS_EXPORT_ERROR_MESSAGE", PopupMessages.resourceCulture);
			}
		}

		internal static string HISTORY_EVENTS_SAVE_MESSAGE
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("HISTORY_EVENTS_SAVE_MESSAGE", PopupMessages.resourceCulture);
			}
		}

		internal static string INVALID_DEVICE_TYPE_SELECTED
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("INVALID_DEVICE_TYPE_SELECTED", PopupMessages.resourceCulture);
			}
		}

		internal static string MESH_WIRELESS
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("MESH_WIRELESS", PopupMessages.resourceCulture);
			}
		}

		internal static string NETWORK_STAT_SAVE
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("NETWORK_STAT_SAVE", PopupMessages.resourceCulture);
			}
		}

		internal static string NETWORK_STATUS_TOPOLOGY_CHANGED
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("NETWORK_STATUS_TOPOLOGY_CHANGED", PopupMessages.resourceCulture);
			}
		}

		internal static string NETWORK_TOPLGY_RESULTS_FAILED
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("NETWORK_TOPLGY_RESULTS_FAILED", PopupMessages.resourceCulture);
			}
		}

		internal static string NETWORK_TOPLGY_WRONG_DATA
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("NETWORK_TOPLGY_WRONG_DATA", PopupMessages.resourceCulture);
			}
		}

		internal static string NO_NETWORK_STATS
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("NO_NETWORK_STATS", PopupMessages.resourceCulture);
			}
		}

		internal static string NODE_NOT_PRECOMM_SO_NETTOP_FAILED
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("NODE_NOT_PRECOMM_SO_NETTOP_FAILED", PopupMessages.resourceCulture);
			}
		}

		internal static string PORT_ERROR
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("PORT_ERROR", PopupMessages.resourceCulture);
			}
		}

		internal static string PROBLEM_RETRY
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("PROBLEM_RETRY", PopupMessages.resourceCulture);
			}
		}

		internal static string QUESTION_SAVE_EVENTS
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("QUESTION_SAVE_EVENTS", PopupMessages.resourceCulture);
			}
		}

		internal static string RECONNECT_HISTORY
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("RECONNECT_HISTORY", PopupMessages.resourceCulture);
			}
		}

		internal static string REMOVE_LOST_DEVICES
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("REMOVE_LOST_DEVICES", PopupMessages.resourceCulture);
			}
		}

		internal static string RETRIEVING_HISTORY_EVENTS
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("RETRIEVING_HISTORY_EVENTS", PopupMessages.resourceCulture);
			}
		}

		internal static string RETRIEVING_SNAPSHOT_INFO
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("RETRIEVING_SNAPSHOT_INFO", PopupMessages.resourceCulture);
			}
		}

		internal static string S_SELECT_GW_DEVICE
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("S_SELECT_GW_DEVICE", PopupMessages.resourceCulture);
			}
		}

		internal static string SCAN_PROBLEM
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("SCAN_PROBLEM", PopupMessages.resourceCulture);
			}
		}

		internal static string SCREEN_CLOSE_CONFIRMATION
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("SCREEN_CLOSE_CONFIRMATION", PopupMessages.resourceCulture);
			}
		}

		internal static string SELECT_SNAPSHOTS_LOCATION
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("SELECT_SNAPSHOTS_LOCATION", PopupMessages.resourceCulture);
			}
		}

		internal static string SNAPSHOTS_COULD_NOT_BE_SAVED
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("SNAPSHOTS_COULD_NOT_BE_SAVED", PopupMessages.resourceCulture);
			}
		}

		internal static string SNAPSHOTS_DATA_ERROR
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("SNAPSHOTS_DATA_ERROR", PopupMessages.resourceCulture);
			}
		}

		internal static string SNAPSHOTS_DISPLAY_ERROR
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("SNAPSHOTS_DISPLAY_ERROR", PopupMessages.resourceCulture);
			}
		}

		internal static string SNAPSHOTS_RETRIEVE_FIRST_BEFORE_SAVING
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("SNAPSHOTS_RETRIEVE_FIRST_BEFORE_SAVING", PopupMessages.resourceCulture);
			}
		}

		internal static string SNAPSHOTS_SAVED
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("SNAPSHOTS_SAVED", PopupMessages.resourceCulture);
			}
		}

		internal static string START_COMM_QUESTION
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("START_COMM_QUESTION", PopupMessages.resourceCulture);
			}
		}

		internal static string START_LIVE_EVENTS_FAILED
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("START_LIVE_EVENTS_FAILED", PopupMessages.resourceCulture);
			}
		}

		internal static string STOP_LIVE_EVENTS_FAILED
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("STOP_LIVE_EVENTS_FAILED", PopupMessages.resourceCulture);
			}
		}

		internal static string STOP_LIVE_EVENTS_MESSAGE
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("STOP_LIVE_EVENTS_MESSAGE", PopupMessages.resourceCulture);
			}
		}

		internal static string STOP_LIVE_EVENTS_QUESTION
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("STOP_LIVE_EVENTS_QUESTION", PopupMessages.resourceCulture);
			}
		}

		internal static string SWITCH_TO_PRECOMMISSIONING_CONFIRM
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("SWITCH_TO_PRECOMMISSIONING_CONFIRM", PopupMessages.resourceCulture);
			}
		}

		internal static string TOPOLOGY_RETRIEVAL_FAILED
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("TOPOLOGY_RETRIEVAL_FAILED", PopupMessages.resourceCulture);
			}
		}

		internal static string UNABLE_TO_PROCESS_EVENT
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("UNABLE_TO_PROCESS_EVENT", PopupMessages.resourceCulture);
			}
		}

		internal static string UNABLE_TO_PROCESS_REQUEST
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("UNABLE_TO_PROCESS_REQUEST", PopupMessages.resourceCulture);
			}
		}

		internal static string UNABLE_TO_START_LIVE_EVENTS
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("UNABLE_TO_START_LIVE_EVENTS", PopupMessages.resourceCulture);
			}
		}

		internal static string UNABLE_TO_SWITCH_TO_DIFF_VIEW
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("UNABLE_TO_SWITCH_TO_DIFF_VIEW", PopupMessages.resourceCulture);
			}
		}

		internal static string USB_DISCONNECTED_MSG_PART_1
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("USB_DISCONNECTED_MSG_PART_1", PopupMessages.resourceCulture);
			}
		}

		internal static string USB_DISCONNECTED_MSG_PART_2
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("USB_DISCONNECTED_MSG_PART_2", PopupMessages.resourceCulture);
			}
		}

		internal static string USB_DISCONNECTED_MSG_PART_3
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("USB_DISCONNECTED_MSG_PART_3", PopupMessages.resourceCulture);
			}
		}

		internal static string USB_DISCONNECTED_MSG_PART_4
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("USB_DISCONNECTED_MSG_PART_4", PopupMessages.resourceCulture);
			}
		}

		internal static string USB_DISCONNECTED_MSG_PART_5
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("USB_DISCONNECTED_MSG_PART_5", PopupMessages.resourceCulture);
			}
		}

		internal static string USB_DISCONNECTED_MSG_PART_6
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("USB_DISCONNECTED_MSG_PART_6", PopupMessages.resourceCulture);
			}
		}

		internal static string USB_DISCONNECTED_MSG_PART_7
		{
			get
			{
				return PopupMessages.ResourceManager.GetString("USB_DISCONNECTED_MSG_PART_7", PopupMessages.resourceCulture);
			}
		}

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;
	}
}

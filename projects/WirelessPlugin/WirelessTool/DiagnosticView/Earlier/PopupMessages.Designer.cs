namespace Honeywell.WirelessTool.DiagnosticView {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PopupMessages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PopupMessages() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Honeywell.WirelessTool.DiagnosticView.PopupMessages", typeof(PopupMessages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snapshots Tab is open. Do you want to close?.
        /// </summary>
        internal static string CLOSE_SNAPSHOTS_CONFIRMATION {
            get {
                return ResourceManager.GetString("CLOSE_SNAPSHOTS_CONFIRMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to close the connect form?.
        /// </summary>
        internal static string CONNECT_FORM_CLOSE_CONFIRMATION {
            get {
                return ResourceManager.GetString("CONNECT_FORM_CLOSE_CONFIRMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The device scan retrieval is in progress. Cancel?.
        /// </summary>
        internal static string DEVICE_DIAGNOSTIC_INPROCESS {
            get {
                return ResourceManager.GetString("DEVICE_DIAGNOSTIC_INPROCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Command not supported. Restart the network in precommissioning mode and rerun command.
        /// </summary>
        internal static string DEVICE_DIAGNOSTICS_APPLICABLE_PRE_ALLOCATED {
            get {
                return ResourceManager.GetString("DEVICE_DIAGNOSTICS_APPLICABLE_PRE_ALLOCATED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to populate the events.
        /// </summary>
        internal static string EVENTS_DATA_ERROR {
            get {
                return ResourceManager.GetString("EVENTS_DATA_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to retrieve events. Ensure that the Gateway device is connected.
        /// </summary>
        internal static string HISTORY_EVENTS_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("HISTORY_EVENTS_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to retrieve events.
        /// </summary>
        internal static string HISTORY_EVENTS_EXPORT_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("HISTORY_EVENTS_EXPORT_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The events are saved successfully..
        /// </summary>
        internal static string HISTORY_EVENTS_SAVE_MESSAGE {
            get {
                return ResourceManager.GetString("HISTORY_EVENTS_SAVE_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid device type selected for this operation.
        /// </summary>
        internal static string INVALID_DEVICE_TYPE_SELECTED {
            get {
                return ResourceManager.GetString("INVALID_DEVICE_TYPE_SELECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the wireless network..
        /// </summary>
        internal static string MESH_WIRELESS {
            get {
                return ResourceManager.GetString("MESH_WIRELESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The network statistics are saved successfully..
        /// </summary>
        internal static string NETWORK_STAT_SAVE {
            get {
                return ResourceManager.GetString("NETWORK_STAT_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network topology changed. Please refresh the view.
        /// </summary>
        internal static string NETWORK_STATUS_TOPOLOGY_CHANGED {
            get {
                return ResourceManager.GetString("NETWORK_STATUS_TOPOLOGY_CHANGED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to populate the network topology..
        /// </summary>
        internal static string NETWORK_TOPLGY_RESULTS_FAILED {
            get {
                return ResourceManager.GetString("NETWORK_TOPLGY_RESULTS_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to populate the network topology due to incorrect response from the gateway device..
        /// </summary>
        internal static string NETWORK_TOPLGY_WRONG_DATA {
            get {
                return ResourceManager.GetString("NETWORK_TOPLGY_WRONG_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No network statistics are available.
        /// </summary>
        internal static string NO_NETWORK_STATS {
            get {
                return ResourceManager.GetString("NO_NETWORK_STATS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This feature works on the gateway under commissioning. Please select the pre-commissioned gateway from the device list and retry.
        /// </summary>
        internal static string NODE_NOT_PRECOMM_SO_NETTOP_FAILED {
            get {
                return ResourceManager.GetString("NODE_NOT_PRECOMM_SO_NETTOP_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to close the port. It may be in use by another application..
        /// </summary>
        internal static string PORT_ERROR {
            get {
                return ResourceManager.GetString("PORT_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to process request. Please press Retry..
        /// </summary>
        internal static string PROBLEM_RETRY {
            get {
                return ResourceManager.GetString("PROBLEM_RETRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to save events?.
        /// </summary>
        internal static string QUESTION_SAVE_EVENTS {
            get {
                return ResourceManager.GetString("QUESTION_SAVE_EVENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconnect to the gateway and retry..
        /// </summary>
        internal static string RECONNECT_HISTORY {
            get {
                return ResourceManager.GetString("RECONNECT_HISTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Lost Devices ?.
        /// </summary>
        internal static string REMOVE_LOST_DEVICES {
            get {
                return ResourceManager.GetString("REMOVE_LOST_DEVICES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We are retrieving history events from the gateway. This might take time depending on the type of network and number of history events. Please wait until we finish retrieving events, this might take some time..
        /// </summary>
        internal static string RETRIEVING_HISTORY_EVENTS {
            get {
                return ResourceManager.GetString("RETRIEVING_HISTORY_EVENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We are retrieving snapshots information from the gateway. This might take time depending on the type of network and number of history events. Please wait until we finish retrieving events, this might take some time..
        /// </summary>
        internal static string RETRIEVING_SNAPSHOT_INFO {
            get {
                return ResourceManager.GetString("RETRIEVING_SNAPSHOT_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please make sure the Gateway is connected to complete the process. Do we continue?.
        /// </summary>
        internal static string S_SELECT_GW_DEVICE {
            get {
                return ResourceManager.GetString("S_SELECT_GW_DEVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to run Scan command during the scan process..
        /// </summary>
        internal static string SCAN_PROBLEM {
            get {
                return ResourceManager.GetString("SCAN_PROBLEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagnostic Tab is open. Do you want to close?.
        /// </summary>
        internal static string SCREEN_CLOSE_CONFIRMATION {
            get {
                return ResourceManager.GetString("SCREEN_CLOSE_CONFIRMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the Snapshots Save Directory.
        /// </summary>
        internal static string SELECT_SNAPSHOTS_LOCATION {
            get {
                return ResourceManager.GetString("SELECT_SNAPSHOTS_LOCATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to save snapshots..
        /// </summary>
        internal static string SNAPSHOTS_COULD_NOT_BE_SAVED {
            get {
                return ResourceManager.GetString("SNAPSHOTS_COULD_NOT_BE_SAVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to Retrieve Snapshots Information.
        /// </summary>
        internal static string SNAPSHOTS_DATA_ERROR {
            get {
                return ResourceManager.GetString("SNAPSHOTS_DATA_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to display snapshots.
        /// </summary>
        internal static string SNAPSHOTS_DISPLAY_ERROR {
            get {
                return ResourceManager.GetString("SNAPSHOTS_DISPLAY_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snapshots could not be saved because snapshots have not been retrieved. Please retrieve snapshots before saving..
        /// </summary>
        internal static string SNAPSHOTS_RETRIEVE_FIRST_BEFORE_SAVING {
            get {
                return ResourceManager.GetString("SNAPSHOTS_RETRIEVE_FIRST_BEFORE_SAVING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Snapshots have been saved successfully.
        /// </summary>
        internal static string SNAPSHOTS_SAVED {
            get {
                return ResourceManager.GetString("SNAPSHOTS_SAVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network Stopped. Restart the network?.
        /// </summary>
        internal static string START_COMM_QUESTION {
            get {
                return ResourceManager.GetString("START_COMM_QUESTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to start Live Events.
        /// </summary>
        internal static string START_LIVE_EVENTS_FAILED {
            get {
                return ResourceManager.GetString("START_LIVE_EVENTS_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to stop live events..
        /// </summary>
        internal static string STOP_LIVE_EVENTS_FAILED {
            get {
                return ResourceManager.GetString("STOP_LIVE_EVENTS_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switching this mode requires the diagnostic tab to be refreshed. 
        ///After this change refreshing the network topology is recommended..
        /// </summary>
        internal static string STOP_LIVE_EVENTS_MESSAGE {
            get {
                return ResourceManager.GetString("STOP_LIVE_EVENTS_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop Commissioning and switch to Diagnostics view mode?.
        /// </summary>
        internal static string STOP_LIVE_EVENTS_QUESTION {
            get {
                return ResourceManager.GetString("STOP_LIVE_EVENTS_QUESTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please restart the gateway and connect in commissioning mode..
        /// </summary>
        internal static string SWITCH_TO_PRECOMMISSIONING_CONFIRM {
            get {
                return ResourceManager.GetString("SWITCH_TO_PRECOMMISSIONING_CONFIRM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to process Live Events..
        /// </summary>
        internal static string UNABLE_TO_PROCESS_EVENT {
            get {
                return ResourceManager.GetString("UNABLE_TO_PROCESS_EVENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to process request..
        /// </summary>
        internal static string UNABLE_TO_PROCESS_REQUEST {
            get {
                return ResourceManager.GetString("UNABLE_TO_PROCESS_REQUEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to register for live events..
        /// </summary>
        internal static string UNABLE_TO_START_LIVE_EVENTS {
            get {
                return ResourceManager.GetString("UNABLE_TO_START_LIVE_EVENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to switch to Commissioning view..
        /// </summary>
        internal static string UNABLE_TO_SWITCH_TO_DIFF_VIEW {
            get {
                return ResourceManager.GetString("UNABLE_TO_SWITCH_TO_DIFF_VIEW", resourceCulture);
            }
        }
    }
}

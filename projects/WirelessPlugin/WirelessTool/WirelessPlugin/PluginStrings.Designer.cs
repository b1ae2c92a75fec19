namespace Honeywell.WirelessTool.WirelessPlugin {
    using System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PluginStrings {

        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PluginStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Honeywell.WirelessTool.WirelessPlugin.PluginStrings", typeof(PluginStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }


        internal static System.Drawing.Bitmap background {
            get {
                object obj = ResourceManager.GetObject("background", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CreateNetworkHome {
            get {
                object obj = ResourceManager.GetObject("CreateNetworkHome", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CreateNew_3 {
            get {
                object obj = ResourceManager.GetObject("CreateNew_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CreateNew_31 {
            get {
                object obj = ResourceManager.GetObject("CreateNew_31", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CreateNew_32 {
            get {
                object obj = ResourceManager.GetObject("CreateNew_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CreateNew_Updated {
            get {
                object obj = ResourceManager.GetObject("CreateNew_Updated", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CreateNew_Updated1 {
            get {
                object obj = ResourceManager.GetObject("CreateNew_Updated1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap DiagnoctisHome {
            get {
                object obj = ResourceManager.GetObject("DiagnoctisHome", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap DiagnoctisHome1 {
            get {
                object obj = ResourceManager.GetObject("DiagnoctisHome1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to initialize communication device.
        ///</summary>
        internal static string E_COMM_FAIL_INIT {
            get {
                return ResourceManager.GetString("E_COMM_FAIL_INIT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Far_BG {
            get {
                object obj = ResourceManager.GetObject("Far_BG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Far_Landing {
            get {
                object obj = ResourceManager.GetObject("Far_Landing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Far_Logo {
            get {
                object obj = ResourceManager.GetObject("Far_Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Far_PCTool_Text {
            get {
                object obj = ResourceManager.GetObject("Far_PCTool_Text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Evlaren_BG {
            get {
                object obj = ResourceManager.GetObject("Evlaren_BG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Evlaren_Landing {
            get {
                object obj = ResourceManager.GetObject("Evlaren_Landing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Evlaren_Logo {
            get {
                object obj = ResourceManager.GetObject("Evlaren_Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Evlaren_PCTool_Text {
            get {
                object obj = ResourceManager.GetObject("Evlaren_PCTool_Text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap ZenveFen_BG {
            get {
                object obj = ResourceManager.GetObject("ZenveFen_BG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap ZenveFen_Landing {
            get {
                object obj = ResourceManager.GetObject("ZenveFen_Landing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Zenvefen_Logo {
            get {
                object obj = ResourceManager.GetObject("Zenvefen_Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Zenvefen_PCTool_Text {
            get {
                object obj = ResourceManager.GetObject("Zenvefen_PCTool_Text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Fennovel_BG {
            get {
                object obj = ResourceManager.GetObject("Fennovel_BG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap FennoVel_Landing {
            get {
                object obj = ResourceManager.GetObject("FennoVel_Landing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Fennovel_Logo {
            get {
                object obj = ResourceManager.GetObject("Fennovel_Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Fennovel_PCTool_Text {
            get {
                object obj = ResourceManager.GetObject("Fennovel_PCTool_Text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Honeywell_BG {
            get {
                object obj = ResourceManager.GetObject("Honeywell_BG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Honeywell_Landing {
            get {
                object obj = ResourceManager.GetObject("Honeywell_Landing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Honeywell_Logo {
            get {
                object obj = ResourceManager.GetObject("Honeywell_Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Honeywell_PCTool_Text {
            get {
                object obj = ResourceManager.GetObject("Honeywell_PCTool_Text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap JC_BG {
            get {
                object obj = ResourceManager.GetObject("JC_BG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap JC_Logo {
            get {
                object obj = ResourceManager.GetObject("JC_Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap JC_PCTool_Text {
            get {
                object obj = ResourceManager.GetObject("JC_PCTool_Text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap JCl_Landing {
            get {
                object obj = ResourceManager.GetObject("JCl_Landing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Notifier_BG {
            get {
                object obj = ResourceManager.GetObject("Notifier_BG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Notifier_Landing {
            get {
                object obj = ResourceManager.GetObject("Notifier_Landing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Notifier_Logo {
            get {
                object obj = ResourceManager.GetObject("Notifier_Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Notifierl_PCTool_Text {
            get {
                object obj = ResourceManager.GetObject("Notifierl_PCTool_Text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PCToolsCreate {
            get {
                object obj = ResourceManager.GetObject("PCToolsCreate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PCToolsCreateNew {
            get {
                object obj = ResourceManager.GetObject("PCToolsCreateNew", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Proj_Blur_create_mesh_network1 {
            get {
                object obj = ResourceManager.GetObject("Proj_Blur_create_mesh_network1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Proj_blur_site_survey1 {
            get {
                object obj = ResourceManager.GetObject("Proj_blur_site_survey1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Proj_Diagnostics2 {
            get {
                object obj = ResourceManager.GetObject("Proj_Diagnostics2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Proj_Edit_jobsite {
            get {
                object obj = ResourceManager.GetObject("Proj_Edit_jobsite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Proj_open_Jobsite {
            get {
                object obj = ResourceManager.GetObject("Proj_open_Jobsite", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Proj_Select_screen_blur {
            get {
                object obj = ResourceManager.GetObject("Proj_Select_screen_blur", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string S_ABOUTDESCRIPTION {
            get {
                return ResourceManager.GetString("S_ABOUTDESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Action Cancelled.
        ///</summary>
        internal static string S_ACTION_CANCELLED {
            get {
                return ResourceManager.GetString("S_ACTION_CANCELLED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Detector.
        ///</summary>
        internal static string S_DECTECTOR {
            get {
                return ResourceManager.GetString("S_DECTECTOR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Gateway.
        ///</summary>
        internal static string S_GATEWAY {
            get {
                return ResourceManager.GetString("S_GATEWAY", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Initializing Application.
        ///</summary>
        internal static string S_INITIALIZING_APP {
            get {
                return ResourceManager.GetString("S_INITIALIZING_APP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MCP.
        ///</summary>
        internal static string S_MCP {
            get {
                return ResourceManager.GetString("S_MCP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Property Window.
        ///</summary>
        internal static string S_PROPERTY_WINDOW {
            get {
                return ResourceManager.GetString("S_PROPERTY_WINDOW", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scan process has been completed. Total of {0} device(s) have been discovered..
        ///</summary>
        internal static string S_SCAN_COMPLETED {
            get {
                return ResourceManager.GetString("S_SCAN_COMPLETED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scanning.
        ///</summary>
        internal static string S_SCANNING {
            get {
                return ResourceManager.GetString("S_SCANNING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sounder.
        ///</summary>
        internal static string S_SOUNDER {
            get {
                return ResourceManager.GetString("S_SOUNDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start.
        ///</summary>
        internal static string S_START {
            get {
                return ResourceManager.GetString("S_START", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop.
        ///</summary>
        internal static string S_STOP {
            get {
                return ResourceManager.GetString("S_STOP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        ///</summary>
        internal static string S_UNKNOWN {
            get {
                return ResourceManager.GetString("S_UNKNOWN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to USB.
        ///</summary>
        internal static string S_USBADAPTER {
            get {
                return ResourceManager.GetString("S_USBADAPTER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Version.
        ///</summary>
        internal static string S_VERSION {
            get {
                return ResourceManager.GetString("S_VERSION", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap SiteSurveyHome {
            get {
                object obj = ResourceManager.GetObject("SiteSurveyHome", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap SK_BG {
            get {
                object obj = ResourceManager.GetObject("SK_BG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap SK_Landing {
            get {
                object obj = ResourceManager.GetObject("SK_Landing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap SK_Logo {
            get {
                object obj = ResourceManager.GetObject("SK_Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap SK_PCTool_Text {
            get {
                object obj = ResourceManager.GetObject("SK_PCTool_Text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap StartPage {
            get {
                object obj = ResourceManager.GetObject("StartPage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap StartPage_fw {
            get {
                object obj = ResourceManager.GetObject("StartPage.fw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Dallavia_BG {
            get {
                object obj = ResourceManager.GetObject("Dallavia_BG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Dallavia_Landing {
            get {
                object obj = ResourceManager.GetObject("Dallavia_Landing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Dallavia_Logo {
            get {
                object obj = ResourceManager.GetObject("Dallavia_Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a resource of type System.Drawing.Bitmap.
        ///</summary>
        internal static System.Drawing.Bitmap Dallavia_PCTool_Text {
            get {
                object obj = ResourceManager.GetObject("Dallavia_PCTool_Text", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

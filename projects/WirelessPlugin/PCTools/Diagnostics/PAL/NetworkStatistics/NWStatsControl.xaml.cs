/*
 * A WPF control that shows network statistics for a gateway and for the devices in its mesh.
 * Assigning GatewayData binds the gateway's stat groups to the tab control, fills a device combo
 * box in a computed SLC order, writes the header text and links the four action buttons to
 * WirelessPlugin.objNetworkTopologyDetailed. Picking a device swaps the tabs to that device's
 * groups and, unless the data is limited, fills the summary boxes for noise floor, battery and
 * parents. OnGatewayClick switches back to the gateway. The tab control's Tag records which kind
 * of data is shown, so the selection handler can remember a tab index for each kind.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ToolFramework;
using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData;
using System.Globalization;
using Honeywell.WirelessTool.WirelessPlugin;
using WirelessPlugin = Honeywell.WirelessTool.WirelessPlugin;
using System.Drawing;
using Honeywell.WirelessTool.DiagnosticView.Presentation;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics
{
    /// <summary>
    /// Interaction logic for NWStatsControl.xaml
    /// </summary>
    public partial class NWStatsControl : UserControl
    {
        /// <summary>
        /// Passed to every Log call in this control as the source name.
        /// </summary>
        private const string FILE_NAME = "NWStatsControl.xaml.cs";
        /// <summary>
        /// Shown when a value cannot be parsed or no parent device is found; also compared against
        /// the RSSI text to decide whether to format it.
        /// </summary>
        private const string NA = "NA";

        /// <summary>
        /// Set to false by the GatewayData setter and to true by the LimitedGatewayData setter
        /// afterwards; when true, picking a device shows only its tabs and serial number and skips
        /// the summary boxes.
        /// </summary>
        private bool limitedData = false;
        /// <summary>
        /// Remembered separately for gateway and device views, so switching between them brings
        /// back the last tab used in each.
        /// </summary>
        private int selectedGatewayTabIndex;
        private int selectedDeviceTabIndex;

        /// <summary>
        /// Header of the last device tab picked; used to avoid bringing back the "Battery
        /// Information" tab for Display Driver and LCD UI devices.
        /// </summary>
        private string selectedDeviceTabHeader = string.Empty;

        private GatewayData gatewayData; // The data being displayed in this control
        /// <summary>
        /// Only stored here and returned by LimitedGatewayData; the display itself always reads
        /// gatewayData.
        /// </summary>
        private GatewayData limitedGatewayData;
        /// <summary>
        /// Set by cmbDevicesList_SelectionChanged to the device picked in the combo box.
        /// </summary>
        private DeviceData deviceData_OfSelectedDevice;

        public NWStatsControl()
        {
            // The theme dictionary is merged before InitializeComponent so resource lookups made
            // while the XAML loads can find it.
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/WirelessPlugin;component/Themes/Generic.xaml", UriKind.Relative) });
            InitializeComponent();
            // Nothing is shown until data is assigned; deviceInfo is collapsed, while the header
            // and tabs are hidden and keep their layout space.
            deviceInfo.Visibility = System.Windows.Visibility.Collapsed;
            statHeader.Visibility = System.Windows.Visibility.Hidden;
            mainTabControl.Visibility = System.Windows.Visibility.Hidden;
            mainTabControl.SelectionChanged += mainTabControl_SelectionChanged;

            // These six summary boxes get larger, coloured value text so they stand out from the
            // other properties.
            PropertyValueControl[] highlightedControls = new PropertyValueControl[]
            {
                floorNoiseInfo, batteryStatusInfo, parent1SLCInfo, parent2SLCInfo, parent1RSSIValue, parent2RSSIValue
            };
            foreach (PropertyValueControl control in highlightedControls)
            {
                // Any box without a value text block is skipped rather than throwing.
                if (control.TxtPropertyValue != null)
                {
                    control.TxtPropertyValue.Foreground = System.Windows.Media.Brushes.DeepSkyBlue;
                    control.TxtPropertyValue.FontSize = 16d;
                }
            }
        }

        public GatewayData GatewayData
        {
            get { return gatewayData; }
            set
            {
                // Each section below has its own try block, so a failure in one section is logged
                // and the later sections still run.
                try
                {
                    // Reset here because LimitedGatewayData calls this setter first and then sets
                    // the flag to true.
                    limitedData = false;
                    gatewayData = value;
                    // A null value clears the field but leaves the current display as it is.
                    if (gatewayData == null)
                    {
                        return;
                    }
                    try
                    {
                        mainTabControl.Visibility = System.Windows.Visibility.Visible;
                        mainTabControl.ItemsSource = gatewayData.NetworkStatGroups;
                        // The Tag is set before SelectedIndex so the SelectionChanged raised by
                        // that assignment stores the index as the gateway tab.
                        mainTabControl.Tag = NetworkStatType.Gateway;
                        mainTabControl.SelectedIndex = 0;
                    }
                    catch (Exception ex)
                    {
                        WirelessPlugin.WirelessPlugin.Log(FILE_NAME, "set_GatewayData", ex, enmExceptionType.Error,
                            "Exception while setting gateway group. " + ex.StackTrace);
                    }

                    try
                    {
                        // While ItemsSource is null, cmbDevicesList_SelectionChanged returns at
                        // once, so any selection change raised by the rebind is ignored.
                        cmbDevicesList.ItemsSource = null;
                        List<SortableDeviceInfo> sortedDevicesList = new List<SortableDeviceInfo>();
                        foreach (DeviceData devData in gatewayData.DevicesInMesh)
                        {
                            // Sort key example: SLC "12" on a "Relay Module" gives 2012, on any
                            // other type it gives 1012; an empty SLC gives -1 and comes first,
                            // while a non-number or 255 gives 9999 and comes last.
                            int sortableSlc = GetSortableSLC(devData.SLCAddress, devData.DeviceType);
                            SortableDeviceInfo sortableInfo = new SortableDeviceInfo()
                            {
                                deviceData = devData,
                                sortableSlc = sortableSlc
                            };
                            sortedDevicesList.Add(sortableInfo);
                        }
                        // List.Sort is not stable, so devices with equal keys may appear in any
                        // order.
                        sortedDevicesList.Sort(new SortbySLC());
                        List<DeviceData> sortedDevices = new List<DeviceData>();
                        sortedDevicesList.ForEach(item =>
                        {
                            sortedDevices.Add(item.deviceData);
                        });
                        cmbDevicesList.ItemsSource = sortedDevices;
                    }
                    catch (Exception ex)
                    {
                        WirelessPlugin.WirelessPlugin.Log(FILE_NAME, "set_GatewayData", ex, enmExceptionType.Error,
                            "Exception while setting sorted devices. " + ex.StackTrace);
                    }

                    try
                    {
                        // A null SLC, mesh ID or serial number is shown as empty text after the
                        // label.
                        gatewayInfo.Text = string.Format("Gateway {0}", gatewayData.SLCAddress == null ? string.Empty : gatewayData.SLCAddress);
                        meshIdInfo.Visibility = System.Windows.Visibility.Visible;
                        meshIdInfo.Text = string.Format("Mesh ID: {0}", gatewayData.MeshId == null ? string.Empty : gatewayData.MeshId);
                        serialInfo.Text = string.Format("Sr.no: {0}", gatewayData.SerialNo == null ? string.Empty : gatewayData.SerialNo);
                    }
                    catch (Exception ex)
                    {
                        WirelessPlugin.WirelessPlugin.Log(FILE_NAME, "set_GatewayData", ex, enmExceptionType.Error,
                            "Exception while setting gateway values. " + ex.StackTrace);
                    }

                    statHeader.Visibility = System.Windows.Visibility.Visible;
                    mainTabControl.Visibility = System.Windows.Visibility.Visible;
                    deviceInfo.Visibility = System.Windows.Visibility.Collapsed;
                    try
                    {
                        var t = gatewayData.CollectionTime;
                        // The invariant culture keeps the month name in English whatever the
                        // user's locale; the format is 12-hour time with AM/PM, then day, short
                        // month and year.
                        if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
                            WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.SetNWStatHeaderText(gatewayData.CollectionTime.ToString("hh:mm tt dd MMM yyy", CultureInfo.InvariantCulture));
                    }
                    catch (Exception ex)
                    {
                        WirelessPlugin.WirelessPlugin.Log(FILE_NAME, "set_GatewayData", ex, enmExceptionType.Error,
                            "Exception while setting Date & Time. " + ex.StackTrace);
                    }
                    // Links the enabled state of the WPF buttons to the matching buttons of the
                    // topology view.
                    AutoUpdateButtonState();
                }
                catch (Exception ex)
                {
                    WirelessPlugin.WirelessPlugin.Log(FILE_NAME, "set_GatewayData", ex, enmExceptionType.Error, ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Returns the key used to order the device list: -1 for no SLC, 1000 plus the SLC for most
        /// types, 2000 plus the SLC for the types listed below, and 9999 for anything that cannot
        /// be ordered.
        /// </summary>
        private int GetSortableSLC(string slc, string deviceType)
        {
            if (string.IsNullOrWhiteSpace(slc))
                return -1;

            int slcInt;
            if (!int.TryParse(slc, out slcInt))
                return 9999;
            // SLC 255 is placed last, the same as an SLC that is not a number.
            if (slcInt == 255)
                return 9999;

            // This is the same type list that gets the "M" prefix in AddDevicePrefix; these
            // devices are listed after all the others.
            switch (deviceType)
            {
                case "Gateway":
                case "GatewayN":
                case "LCD UI":
                case "Display Driver":
                case "Relay Module":
                case "Monitor Module":
                case "AV Base":
                case "Pull Station":
                case "Sync Module":
                    return 2000 + slcInt;
                default:
                    return 1000 + slcInt;
            }
        }

        private void AutoUpdateButtonState()
        {
            // Each handler copies the Enabled flag of the WinForms button that raised the event
            // onto the matching WPF button; the sender must be a System.Windows.Forms.Button or
            // the cast throws.
            Action<object, EventArgs> retrieveStatEnableChanged = (s, e) => btnRetrieveStat.IsEnabled = ((System.Windows.Forms.Button)s).Enabled;
            Action<object, EventArgs> saveStatEnableChanged = (s, e) => btnSaveStat.IsEnabled = ((System.Windows.Forms.Button)s).Enabled;
            Action<object, EventArgs> resetStatEnableChanged = (s, e) => btnResetStat.IsEnabled = ((System.Windows.Forms.Button)s).Enabled;
            Action<object, EventArgs> exportStatEnableChanged = (s, e) => btnExportStat.IsEnabled = ((System.Windows.Forms.Button)s).Enabled;

            // If the topology view is null, the buttons keep whatever enabled state they already
            // have.
            if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
            {
                WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.SubscribeRetrieveStatEnableChangeEvent(retrieveStatEnableChanged);
                WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.SubscribeSaveStatEnableChangeEvent(saveStatEnableChanged);
                WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.SubscribeResetStatEnableChangeEvent(resetStatEnableChanged);
                WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.SubscribeExportStatEnableChangeEvent(exportStatEnableChanged);
            }
        }

        /// <summary>
        /// The four button handlers only forward the click to the topology view and do nothing when
        /// it is null.
        /// </summary>
        private void btnRetrieveStat_Click(object sender, RoutedEventArgs e)
        {
            if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
            {
                WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.RetrieveStatPerformClick();
            }
        }

        private void btnSaveStat_Click(object sender, RoutedEventArgs e)
        {
            if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
            {
                WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.SaveStatPerformClick();
            }
        }

        private void btnResetStat_Click(object sender, RoutedEventArgs e)
        {
            if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
            {
                WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.ResetStatPerformClick();
            }
        }

        private void btnExportStat_Click(object sender, RoutedEventArgs e)
        {
            if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
            {
                WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.ExportStatPerformClick();
            }
        }

        /// <summary>
        /// Stores the selected tab index in the field that matches the kind of data now shown.
        /// </summary>
        private void mainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabCtrl = sender as TabControl;
            if (tabCtrl == null)
            {
                return;
            }

            // An index of -1 comes up while the items are being replaced; keeping the stored index
            // at that point lets it be restored later.
            if (tabCtrl.SelectedIndex == -1)
            {
                return;
            }
            // The Tag holds a NetworkStatType value and is parsed back from its name; the Tag must
            // be set before any selection change with a valid index, or ToString throws.
            var networktype = (NetworkStatType)Enum.Parse(typeof(NetworkStatType), tabCtrl.Tag.ToString());
            if (networktype == NetworkStatType.Gateway)
            {
                selectedGatewayTabIndex = tabCtrl.SelectedIndex;
                return;
            }
            else
            {
                selectedDeviceTabIndex = tabCtrl.SelectedIndex;
                // The handler is only attached to mainTabControl, so indexing its Items matches
                // tabCtrl.
                selectedDeviceTabHeader = (mainTabControl.Items[tabCtrl.SelectedIndex] as NetworkStatGroup).Header;
            }
        }

        private void cmbDevicesList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selection changes raised while the GatewayData setter rebinds the list.
            if (cmbDevicesList.ItemsSource == null)
            {
                return;
            }
            // A cleared selection, such as the one OnGatewayClick makes, adds no items and changes
            // nothing.
            if (e.AddedItems.Count > 0)
            {

                deviceData_OfSelectedDevice = e.AddedItems[0] as DeviceData;
                if (deviceData_OfSelectedDevice != null)
                {
                    try
                    {
                        // Limited view: only the tabs and serial number change; deviceInfo stays
                        // hidden and the tab index is left to the control.
                        if (limitedData)
                        {
                            mainTabControl.Visibility = System.Windows.Visibility.Visible;
                            mainTabControl.ItemsSource = deviceData_OfSelectedDevice.NetworkStatGroups;
                            mainTabControl.Tag = NetworkStatType.Device;
                            deviceInfo.Visibility = System.Windows.Visibility.Hidden;
                            serialInfo.Text = string.Format("Sr.no: {0}", deviceData_OfSelectedDevice.SerialNo);
                        }
                        else
                        {
                            deviceInfo.Visibility = System.Windows.Visibility.Visible;
                            floorNoiseInfo.PropertyValue = ToolGlobals.GetNoiseFloorStringValue(FindValue(deviceData_OfSelectedDevice, ControlStrings.PRESENT_NOISE_FLOOR)); //Noise
                            decimal batteryVoltage;
                            // The battery property name is OVERALL_BATTERY followed by " VCC"; the
                            // value is read as thousandths of a volt, so "3046" becomes 3.046 and
                            // is shown as "3.05 V".
                            string vccStr = FindValue(deviceData_OfSelectedDevice, ControlStrings.OVERALL_BATTERY + " VCC");
                            if (decimal.TryParse(vccStr, out batteryVoltage))//Battery
                            {
                                batteryVoltage = batteryVoltage / 1000;
                                batteryStatusInfo.PropertyValue = string.Format("{0} V", Math.Round(batteryVoltage, 2));
                            }
                            else
                            {
                                batteryStatusInfo.PropertyValue = NA;
                            }
                            IDeviceData parentDevice;

                            // The parent's slot number is looked up among the gateway and then the
                            // mesh devices; if it is not found, the box shows NA.
                            parentDevice = FindDeviceBySlot(FindValue(deviceData_OfSelectedDevice, ControlStrings.PARENT_SLOT_NUMBER_1));
                            if (parentDevice != null)
                            {
                                parent1SLCInfo.PropertyValue = AddDevicePrefix(parentDevice.DeviceType, parentDevice.SLCAddress); //Parent 1
                            }
                            else
                            {
                                parent1SLCInfo.PropertyValue = NA;
                            }
                            // FindValue returns an empty string when the property is missing, so
                            // the RSSI box may be blank.
                            parent1RSSIValue.PropertyValue = FindValue(deviceData_OfSelectedDevice, ControlStrings.CURRENT_RSSI_FRM + " " + ControlStrings.PARENT + " 1");//RSSI Parent 1

                            parentDevice = FindDeviceBySlot(FindValue(deviceData_OfSelectedDevice, ControlStrings.PARENT_SLOT_NUMBER_2));
                            if (parentDevice != null)
                            {
                                parent2SLCInfo.PropertyValue = AddDevicePrefix(parentDevice.DeviceType, parentDevice.SLCAddress);  //Parent 2
                            }
                            else
                            {
                                parent2SLCInfo.PropertyValue = NA;
                            }
                            parent2RSSIValue.PropertyValue = FindValue(deviceData_OfSelectedDevice, ControlStrings.CURRENT_RSSI_FRM + " " + ControlStrings.PARENT + " 2"); //RSSI Parent 2
                            // Raw RSSI values are stored without a sign: "67" is shown as "-67
                            // dbm". int.Parse throws on a missing or non-numeric minimum, which
                            // jumps to the catch and leaves the later fields, including the tab
                            // source, as they were.
                            if (!string.IsNullOrEmpty(parent1RSSIValue.PropertyValue) && parent1RSSIValue.PropertyValue != NA)
                            {
                                parent1RSSIValue.PropertyValue = parent1RSSIValue.PropertyValue.Insert(0, "-");
                                parent1RSSIValue.PropertyValue += " dbm";
                                int minRSSIValue = int.Parse(FindValue(deviceData_OfSelectedDevice, ControlStrings.MIN_RSSI_FRM_P + " " + ControlStrings.PARENT + " 1"));
                                parent1RSSIValue.PropertyDesc = ConstructMinRSSIString(minRSSIValue);
                            }
                            if (!string.IsNullOrEmpty(parent2RSSIValue.PropertyValue) && parent2RSSIValue.PropertyValue != NA)
                            {
                                parent2RSSIValue.PropertyValue = parent2RSSIValue.PropertyValue.Insert(0, "-");
                                parent2RSSIValue.PropertyValue += " dbm";
                                int minRSSIValue = int.Parse(FindValue(deviceData_OfSelectedDevice, ControlStrings.MIN_RSSI_FRM_P + " " + ControlStrings.PARENT + " 2"));
                                parent2RSSIValue.PropertyDesc = ConstructMinRSSIString(minRSSIValue);
                            }
                            serialInfo.Text = string.Format("Sr.no: {0}", deviceData_OfSelectedDevice.SerialNo);
                            mainTabControl.ItemsSource = deviceData_OfSelectedDevice.NetworkStatGroups;
                            mainTabControl.Tag = NetworkStatType.Device;
                            // For these two types, a remembered "Battery Information" tab is
                            // replaced by the first tab; any other remembered index is applied
                            // without a range check.
                            if (deviceData_OfSelectedDevice.DeviceType == "Display Driver" || deviceData_OfSelectedDevice.DeviceType == "LCD UI")
                            {
                                if (selectedDeviceTabHeader == "Battery Information")
                                {
                                    mainTabControl.SelectedIndex = 0;
                                }
                                else
                                {
                                    mainTabControl.SelectedIndex = selectedDeviceTabIndex;
                                }
                            }
                            else
                            {
                                // Other types get the remembered index back only if it fits; for
                                // example, index 5 on a device with 4 tabs resets both the control
                                // and the stored index to 0.
                                if (selectedDeviceTabIndex <= mainTabControl.Items.Count - 1)
                                {
                                    mainTabControl.SelectedIndex = selectedDeviceTabIndex;
                                }
                                else
                                {
                                    mainTabControl.SelectedIndex = selectedDeviceTabIndex = 0;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        WirelessPlugin.WirelessPlugin.Log(FILE_NAME, "cmbDevicesList_SelectionChanged", ex, enmExceptionType.Error, ex.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Gives "M 12" for the types listed, which are the same ones GetSortableSLC ranks higher,
        /// and "D 12" for any other type.
        /// </summary>
        private string AddDevicePrefix(string deviceType, string slc)
        {
            string result = string.Empty;
            switch (deviceType)
            {
                case "Gateway":
                case "GatewayN":
                case "LCD UI":
                case "Display Driver":
                case "Relay Module":
                case "Monitor Module":
                case "AV Base":
                case "Pull Station":
                case "Sync Module":
                    result = "M " + slc;
                    break;
                default:
                    result = "D " + slc;
                    break;
            }
            return result;
        }

        /// <summary>
        /// The value is a magnitude that gets a minus sign: 80 gives "(min RSSI Value: -80 dbm)".
        /// </summary>
        private string ConstructMinRSSIString(int value)
        {
            return string.Format("(min RSSI Value: -{0} dbm)", value);
        }

        /// <summary>
        /// The gateway's own serial is checked first, then the mesh devices; returns null when
        /// there is no gateway data or no match.
        /// </summary>
        private IDeviceData FindDeviceBySerial(string serialNo)
        {
            DeviceData result = null;
            if (gatewayData == null)
            {
                return null;
            }
            if (gatewayData.SerialNo == serialNo)
            {
                return gatewayData;
            }
            if (gatewayData.DevicesInMesh != null && gatewayData.DevicesInMesh.Count > 0)
            {
                // Find returns the first device that matches, or null if none does.
                result = gatewayData.DevicesInMesh.ToList().Find(item => { return item.SerialNo == serialNo; });
            }
            return result;
        }

        /// <summary>
        /// Same search as FindDeviceBySerial but compares SlotNo by exact string equality; the
        /// gateway wins over any mesh device with the same slot.
        /// </summary>
        private IDeviceData FindDeviceBySlot(string slotNo)
        {
            DeviceData result = null;
            if (gatewayData == null)
            {
                return null;
            }
            if (gatewayData.SlotNo == slotNo)
            {
                return gatewayData;
            }
            if (gatewayData.DevicesInMesh != null && gatewayData.DevicesInMesh.Count > 0)
            {
                result = gatewayData.DevicesInMesh.ToList().Find(item => { return item.SlotNo == slotNo; });
            }
            return result;
        }

        /// <summary>
        /// Returns the value of the first property whose name matches exactly; a missing property
        /// gives an empty string rather than null, so callers can use TryParse or IsNullOrEmpty
        /// directly.
        /// </summary>
        private string FindValue(IDeviceData data, string propertyName)
        {
            StatAttribute result = data.Properties.ToList().Find(item =>
            {
                return propertyName == item.Name;
            });
            if (result == null)
            {
                return string.Empty;
            }
            return result.Value;
        }

        /// <summary>
        /// Switches the view back to the gateway: it restores the gateway tab index and clears the
        /// device selection, which cmbDevicesList_SelectionChanged ignores because no item is
        /// added.
        /// </summary>
        private void OnGatewayClick(object sender, RoutedEventArgs e)
        {
            if (gatewayData == null)
            {
                return;
            }
            meshIdInfo.Text = string.Format("Mesh ID: {0}", gatewayData.MeshId);
            serialInfo.Text = string.Format("Sr.no: {0}", gatewayData.SerialNo);
            deviceInfo.Visibility = System.Windows.Visibility.Collapsed;
            mainTabControl.ItemsSource = gatewayData.NetworkStatGroups;
            mainTabControl.Tag = NetworkStatType.Gateway;
            mainTabControl.SelectedIndex = selectedGatewayTabIndex;
            cmbDevicesList.SelectedIndex = -1;
        }

        /// <summary>
        /// Pairs each device with its precomputed sort key so GetSortableSLC runs once per device
        /// rather than on every comparison.
        /// </summary>
        private struct SortableDeviceInfo
        {
            public int sortableSlc;
            public DeviceData deviceData;
        }

        /// <summary>
        /// Orders devices by ascending sortableSlc.
        /// </summary>
        private class SortbySLC : IComparer<SortableDeviceInfo>
        {
            public int Compare(SortableDeviceInfo x, SortableDeviceInfo y)
            {
                if (x.sortableSlc > y.sortableSlc)
                    return 1;
                else if (x.sortableSlc < y.sortableSlc)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// This setter runs the full GatewayData setter with the same value and then marks the
        /// data as limited.
        /// </summary>
        public GatewayData LimitedGatewayData
        {
            // Returns only what was last assigned through this property; assigning GatewayData
            // directly does not change it.
            get
            {
                return this.limitedGatewayData;
            }
            set
            {
                // The flag must be set after the GatewayData setter, which resets it to false; a
                // null value still sets the flag even though the display is left as it was.
                this.limitedGatewayData = value;
                this.GatewayData = value;
                limitedData = true;
            }
        }

        /// <summary>
        /// Holds a list objects of the Tab control
        /// </summary>
        public ObservableCollection<NetworkStatGroup> Tabs { get; set; }
    }
}

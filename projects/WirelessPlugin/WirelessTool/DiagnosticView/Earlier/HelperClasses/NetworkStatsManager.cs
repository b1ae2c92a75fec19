using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.DiagnosticView.HelperClasses
{
    /// <summary>
    /// This is a helper class for Network Stats.
    /// </summary>
  public class NetworkStatsManager
    {
      private string deviceSerialNumber = string.Empty;
      /// <summary>
      /// This provides the Serial Number of the device
      /// </summary>
      public string DeviceSerialNumber
      {
          get { return deviceSerialNumber; }
          set { deviceSerialNumber = value; }
      }

      /// <summary>
      /// Replacing this list through the setter replaces the reference; it does not copy the
      /// values.
      /// </summary>
      private List<int> iArrayForRSSI = new List<int>();
      /// <summary>
      /// This provides the RSSI Array
      /// </summary> 
      public List<int> DeviceRSSI
      {
          get { return iArrayForRSSI; }
          set { iArrayForRSSI = value; }
      }

      private string DeviceRetransmissionCount = string.Empty;
       /// <summary>
       /// Provides the Retransmission count of the device
       /// </summary>
      public string deviceRetransmissionCount
      {
          get { return DeviceRetransmissionCount; }
          set { DeviceRetransmissionCount = value; }
      }

      private string DeviceMessageFailureRate = string.Empty;
      /// <summary>
      /// Provides Message Failure Rate of the device.
      /// </summary>
      public string deviceMessageFailureRate
      {
          get { return DeviceMessageFailureRate; }
          set { DeviceMessageFailureRate = value; }
      }

      private string DeviceLinkFailureEvents = string.Empty;
      /// <summary>
      /// Provides Link Failure Events of the device
      /// </summary>
      public string deviceLinkFailureEvents
      {
          get { return DeviceLinkFailureEvents; }
          set { DeviceLinkFailureEvents = value; }
      }


      private string DeviceDeviceRe_JoinEvents = string.Empty;
      /// <summary>
      /// provides the device Re_Join events count of the device.
      /// </summary>
      public string deviceDeviceRe_JoinEvents
      {
          get { return DeviceDeviceRe_JoinEvents; }
          set { DeviceDeviceRe_JoinEvents = value; }
      }
    }
}

/*
 * Holds the outcome of one site survey for a wireless node: addresses and serial numbers of the
 * surveyed device and its link pair, signal readings kept as strings, flags for which scans ran,
 * channel lists, timestamps and the node itself. Each public property simply reads or writes one
 * private field, with no validation or conversion.
 */
using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL
{
	/// <summary>
	/// Serialization formatters that honour this attribute work on the private fields, so renaming
	/// or retyping a field changes the serialized form.
	/// </summary>
	[Serializable]
	public class Site_Survey_Manager
	{
		public string sLCAddress
		{
			get
			{
				return this.SLCAddress;
			}
			set
			{
				this.SLCAddress = value;
			}
		}

		public string serialNumber
		{
			get
			{
				return this.SerialNumber;
			}
			set
			{
				this.SerialNumber = value;
			}
		}

		public string serialNumberLinkPair
		{
			get
			{
				return this.SerialNumberLinkPair;
			}
			set
			{
				this.SerialNumberLinkPair = value;
			}
		}

		public string slCAddrDuringSiteSurvey
		{
			get
			{
				return this.SlCAddrDuringSiteSurvey;
			}
			set
			{
				this.SlCAddrDuringSiteSurvey = value;
			}
		}

		public string linkPairAddr
		{
			get
			{
				return this.LinkPairAddr;
			}
			set
			{
				this.LinkPairAddr = value;
			}
		}

		/// <summary>
		/// RSSI readings are held as text; nothing here parses or range-checks them.
		/// </summary>
		public string rSSIValue
		{
			get
			{
				return this.RSSIValue;
			}
			set
			{
				this.RSSIValue = value;
			}
		}

		public bool bRFScanConducted
		{
			get
			{
				return this.RFScanConducted;
			}
			set
			{
				this.RFScanConducted = value;
			}
		}

		public bool bLinkScanConducted
		{
			get
			{
				return this.LinkScanConducted;
			}
			set
			{
				this.LinkScanConducted = value;
			}
		}

		/// <summary>
		/// Until set, this returns default(DateTime), i.e. DateTime.MinValue.
		/// </summary>
		public DateTime dateTimeConducted
		{
			get
			{
				return this.DateTimeConduted;
			}
			set
			{
				this.DateTimeConduted = value;
			}
		}

		public string linkQualityRSSIValue
		{
			get
			{
				return this.LinkQualityRSSIValue;
			}
			set
			{
				this.LinkQualityRSSIValue = value;
			}
		}

		public string noiseFloorRSSIValue
		{
			get
			{
				return this.NoiseFloorRSSIValue;
			}
			set
			{
				this.NoiseFloorRSSIValue = value;
			}
		}

		public int numberOfChannelsINRFActivity
		{
			get
			{
				return this.NumberOfChannelsINRFActivity;
			}
			set
			{
				this.NumberOfChannelsINRFActivity = value;
			}
		}

		/// <summary>
		/// The getter hands out the live list, so a caller's Add or Clear changes this manager's
		/// state; the setter replaces the reference outright and accepts null.
		/// </summary>
		public List<string> rFChannels
		{
			get
			{
				return this.RFChannels;
			}
			set
			{
				this.RFChannels = value;
			}
		}

		public List<string> noiseRFChannels
		{
			get
			{
				return this.NoiseRFChannels;
			}
			set
			{
				this.NoiseRFChannels = value;
			}
		}

		public WirelessNode currentNode
		{
			get
			{
				return this.CurrentNode;
			}
			set
			{
				this.CurrentNode = value;
			}
		}

		public DateTime collectionDate
		{
			get
			{
				return this.CollectionDate;
			}
			set
			{
				this.CollectionDate = value;
			}
		}

		/// <summary>
		/// String fields start as empty strings rather than null, so readers can use them without a
		/// null check until someone assigns null.
		/// </summary>
		private string SLCAddress = string.Empty;

		private string SerialNumber = string.Empty;

		private string SerialNumberLinkPair = string.Empty;

		private string SlCAddrDuringSiteSurvey = string.Empty;

		private string LinkPairAddr = string.Empty;

		private string RSSIValue = string.Empty;

		private bool RFScanConducted;

		private bool LinkScanConducted;

		private DateTime DateTimeConduted;

		private string LinkQualityRSSIValue = string.Empty;

		private string NoiseFloorRSSIValue = string.Empty;

		/// <summary>
		/// Starts at int.MinValue rather than 0, so a genuine count of 0 set by a caller differs
		/// from the untouched initial value.
		/// </summary>
		private int NumberOfChannelsINRFActivity = int.MinValue;

		private List<string> RFChannels = new List<string>();

		private List<string> NoiseRFChannels = new List<string>();

		/// <summary>
		/// A fresh WirelessNode is created per instance, so currentNode is non-null until a caller
		/// assigns null.
		/// </summary>
		private WirelessNode CurrentNode = new WirelessNode();

		/// <summary>
		/// Like DateTimeConduted, this is DateTime.MinValue until assigned.
		/// </summary>
		private DateTime CollectionDate;
	}
}

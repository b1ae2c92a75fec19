/*
 * Declares the delegate types of the partial ScanForm class, each fixing one callback signature;
 * this part holds no fields, instances or calls. Such types are what a Windows Forms control needs
 * to hand a method to Invoke or BeginInvoke so it runs on the thread that owns the form.
 */
using System.Windows.Forms;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Windows;
using System.Runtime.Serialization.Formatters.Binary;




using ToolFramework;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.Business;
//using Honeywell.PlanningEditorInterface;
//using Honeywell.WirelessTool.DiagnosticView.Client.Extensions;
//using Honeywell.WirelessTool.WirelessBAL;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.PortScanning;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.LogChart;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.FireFighterProduct;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.DeepSleepFunctionality;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.AutoMessage;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.ProductionAccessLite;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.ComplianceCertificate__OPP__01__025_;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.PortScanning.GridScan;

namespace Honeywell.WirelessTool.WirelessPlugin
{
	public partial class ScanForm : CustomWindow
	{
		/// <summary>
		/// Takes the child entity first and the parent second; swapped arguments at a call site
		/// still compile, since both are Entity.
		/// </summary>
		private delegate void AddToParent_ToAvoidCrossThreading_Callback(Entity entChild, Entity entParent);
		private delegate void ChangeStatusOfScanCheckboxBasedOnUSBStatus_Delegate(bool bConnected);
		private delegate void CheckOrUncheckScan_Delegate();
		/// <summary>
		/// Returns bool, so an invoked target can hand a result back to the caller; the int start
		/// counter travels with the payload and serial string.
		/// </summary>
		private delegate bool MUParseStatusBytesCallBack(byte[] bytearrPayload, string serialNo, int iStartCounter);
		private delegate void RemoveEntity_ToAvoidCrossThreading_Callback(Entity entToBeRemoved);
		private delegate void SetProperty_ToAvoidCrossThreading_Callback(Entity ent, string strPropertyName, string strPropertyValue);
		private delegate void ShowUSBMessage_Delegate(bool bDisConnected);
		private delegate void callFillDataGridCallBack();
		private delegate void callFillDataGridColorCallBack(string strSerialNumber, bool bFlagColoe);
		/// <summary>
		/// The only public delegate here, so code outside ScanForm can name this type.
		/// </summary>
		public delegate void callPopup();
		private delegate void callScanFromAuto(bool bConnected);
		private delegate void callSetCordinates();
		/// <summary>
		/// One of two delegates here with a bool result; all the others return void.
		/// </summary>
		private delegate bool callStopLiveEvents();
		private delegate void callSwitchCommand(bool bFlag);
		/// <summary>
		/// Carries row, image and range as ints, a branding flag and a serial-number string, in
		/// that order.
		/// </summary>
		private delegate void changeSignalStrength_Delegate(int iRow, int iImage, bool bIsBranded, string strSerialNumber, int iRange);
		private delegate void changeStateForScanCallback(bool bFlag);
		private delegate void fillGridFromSiteSurveyfillGridSiteSurvey();
		private delegate void handleHyberNetMode();
		private delegate void runUSBFormCloseDelegate();
		private delegate void runUSBRotineDelegate();
	}
}

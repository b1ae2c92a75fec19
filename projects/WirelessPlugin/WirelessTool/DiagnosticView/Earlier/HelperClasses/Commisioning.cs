/*
 * Drives the start and end of commissioning for one wireless node. Each public method opens the
 * port on the supplied comm manager, builds a packet of the matching message type from the node,
 * sends it and checks the reply. Both paths share the same reply check, which accepts a reply only
 * when exactly two response packets come back. Results are integer codes: 0 for success, -2 when
 * the port does not open, and -1 for every other failure, including an empty serial number, a
 * failed send, a wrong reply count or any thrown exception.
 */
using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.DiagnosticView.HelperClasses
{
    public class Commisioning
    {
        #region Global Variables

        DialogResult m_dlgResult;

        #endregion

        public int startCommisioning(ICommManager m_objICommManager, WirelessNode nodeGlobal)
        {
            try
            {
                int retVal = 0;

                // The plugin-wide flag is cleared before any port or send work, so it is reset
                // even when the port then fails to open.
                DiagnosticPlugin.bIsModeChangedFormed = false;

                //Open Port
                if (m_objICommManager.OpenPort() == EResult.eSucceed)
                {
                    retVal = sendAndStartCommisioning(nodeGlobal, m_objICommManager);
                    // The send step returns only 0 or -1, and any nonzero result is reported here
                    // as -1.
                    if (retVal != 0)
                        return -1;
                }
                else
                {
                    return -2;
                }

                return 0;
            }
            catch (Exception ex)
            {
                String temp = ex.Message;
                return -1;
            }
        }
        
        private int sendAndStartCommisioning(WirelessNode nodeGlobal, ICommManager m_objICommManager)
        {
            try
            {
                // A node without a serial number is rejected before any packet is built. A null
                // serial number throws and is caught below, which also gives -1.
                if (nodeGlobal.SerialNo.Equals(string.Empty))
                {
                    return -1;
                }

                //Make packet
                Int32 retVal = -1;

                // The parser is chosen by casting the message type's numeric value to the parsing
                // enum.
                DiagnosticParsing parseInfo =(DiagnosticParsing)MessageType.ECOMMISIONING;

                WirelessPacket packet = new WirelessPacket(nodeGlobal);

                packet.MessageType = MessageType.ECOMMISIONING;

                List<WirelessPacket> response = new List<WirelessPacket>();
                // The 200, 300 and 3 arguments are passed to the comm manager unchanged. The out
                // parameter replaces the empty list created above.
                EResult eResult = m_objICommManager.SendPacket(packet, 200, 300, 3, out response, parseInfo);

                // The acknowledgement is checked only when the send succeeded and at least one
                // packet came back. Any other outcome returns -1.
                if ((eResult == EResult.eSucceed) && (response != null) && (response.Count>0))
                    {
                         retVal = validateAck(response);
                         if (retVal == -1)
                           return retVal;
                    }
                else
                    return -1;

                return 0;
            }
            catch (Exception ex)
            {
                String temp = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// A reply is accepted only when exactly two packets arrived: one packet gives -1, two give
        /// 0, and three give -1. The packet contents are not inspected.
        /// </summary>
        private Int32 validateAck(List<WirelessPacket> lstResponse)
        {
            try
            {
                if (lstResponse.Count != 2)
                    return -1;

                if (lstResponse != null)
                {
                    return 0;
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Works like startCommisioning but sends the end message. It returns the same codes and
        /// does not touch the mode-changed flag.
        /// </summary>
        public int EndCommisioning(ICommManager m_objICommManager, WirelessNode nodeGlobal)
        {
            try
            {
                int retVal = -1;

                //Open Port
                if (m_objICommManager.OpenPort() == EResult.eSucceed)
                {
                    retVal = sendEndCommisioning(nodeGlobal, m_objICommManager);
                    if (retVal != 0)
                        return -1;
                }
                else
                {
                    return -2;
                }

                return 0;
            }
            catch (Exception ex)
            {
                String temp = ex.Message;
                return -1;
            }
        }

        private int sendEndCommisioning(WirelessNode nodeGlobal, ICommManager m_objICommManager)
        {
            try
            {
                if (nodeGlobal.SerialNo.Equals(string.Empty))
                {
                    return -1;
                }

                //Make packet
                Int32 retVal = -1;

                // The send and check here are the same as on the start path; only the message type
                // and parser differ.
                DiagnosticParsing parseInfo = (DiagnosticParsing)MessageType.ECOMM_END;

                WirelessPacket packet = new WirelessPacket(nodeGlobal);

                packet.MessageType = MessageType.ECOMM_END;

                List<WirelessPacket> response = new List<WirelessPacket>();
                EResult eResult = m_objICommManager.SendPacket(packet, 200, 300, 3, out response, parseInfo);

                if ((eResult == EResult.eSucceed) && (response != null) && (response.Count > 0))
                {
                    retVal = validateAck(response);
                    if (retVal == -1)
                        return retVal;
                }
                else
                    return -1;

                return 0;
            }
            catch (Exception ex)
            {
                String temp = ex.Message;
                return -1;
            }
        }

    }
}

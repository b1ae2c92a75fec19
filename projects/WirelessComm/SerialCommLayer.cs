using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessComm
{
    /// <summary>
    /// Serial physical layer to the USB radio adapter.
    /// On the line every frame the protocol layer builds is wrapped as '{' frame '}'. Frames of one
    /// message follow each other directly ("}{"; two 0xEB bytes between them, "}\xEB\xEB{", are
    /// accepted too), and a message ends with the two bytes 0xED 0xED after its last '}'.
    /// The adapter writes its ACK frame directly in front of the reply ("{ACK}{reply}..."), so a
    /// reply's own message type stands at offset 6 and the last frame's check byte four bytes from
    /// the end, where CommManager's parsing and checkCRC read them.
    /// A reader thread collects every byte from the port into the receive buffer, where
    /// ReceiveFrame and readResponseFromCommPort read them; while live events are active and the
    /// data-received handler is attached, the bytes also go to lstLiveEventsByt, and DataReceived
    /// is raised for each whole message.
    /// </summary>
    public class SerialCommLayer : IPhyLayer
    {
        #region Variables

        private const byte FrameStart = (byte)'{';
        private const byte FrameEnd = (byte)'}';
        private const byte FrameSeparator = 0xEB;
        private const byte MessageEnd = 0xED;

        /// <summary>
        /// Time the line must stay quiet before a '}' that ends the buffer is taken as a frame end.
        /// </summary>
        private const int QuietTime = 100;

        /// <summary>
        /// True while the node streams live events; set by CommManager and the views.
        /// </summary>
        public static bool IsLiveEventsActive = false;

        /// <summary>
        /// Live-event bytes received since CommManager last took them.
        /// </summary>
        public static List<byte> lstLiveEventsByt = null;

        private SerialPort m_objSerialPort = null;
        private ComCustomParam m_objComCustomParam = null;
        private string m_strPortName = string.Empty;
        private string m_strErrorMessage = string.Empty;
        private int m_iReadTimeOut = 2000;
        private int m_iWriteTimeOut = 2000;
        private byte[] m_byteResponse = null;

        private readonly object m_objRxLock = new object();
        private readonly List<byte> m_lstRxBuffer = new List<byte>();
        private DateTime m_dtLastReceived = DateTime.MinValue;
        private Thread m_thdReader = null;
        private volatile bool m_bReaderRun = false;
        private volatile bool m_bHandlerAttached = true;
        private volatile bool m_bExit = false;
        private DataReceivedEventHandler m_hdrDataReceived;

        #endregion Variables

        public event DataReceivedEventHandler DataReceived
        {
            add { m_hdrDataReceived += value; }
            remove { m_hdrDataReceived -= value; }
        }

        public string ErrorMessage
        {
            get { return m_strErrorMessage; }
        }

        public bool IsOpen
        {
            get { return m_objSerialPort != null && m_objSerialPort.IsOpen; }
        }

        public string PortName
        {
            get { return m_strPortName; }
            set { m_strPortName = value; }
        }

        public int ReadTimeOut
        {
            get { return m_iReadTimeOut; }
            set { m_iReadTimeOut = value; }
        }

        public int WriteTimeOut
        {
            get { return m_iWriteTimeOut; }
            set { m_iWriteTimeOut = value; }
        }

        public byte[] byteResponse
        {
            get { return m_byteResponse; }
            set { m_byteResponse = value; }
        }

        /// <summary>
        /// Keeps the port settings; the port itself is opened by OpenConnection.
        /// </summary>
        public EResult Initialize(ComCustomParam param)
        {
            if (param == null)
            {
                m_strErrorMessage = CommStrings.E_PHY_NOT_INIT;
                return EResult.E_FAIL;
            }
            m_objComCustomParam = param;
            m_iReadTimeOut = param.ReadTimeOut;
            m_iWriteTimeOut = param.WriteTimeOut;
            if (!string.IsNullOrEmpty(param.ComDeviceID))
                m_strPortName = param.ComDeviceID;
            return EResult.OK;
        }

        /// <summary>
        /// Opens PortName afresh with the ComCustomParam settings, closing any port open before.
        /// The views and the communicator's scan open and close the one port from threads of their
        /// own: an open or close waits for the one under way (a close must not join a reader
        /// thread that another open has made and not yet started).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public EResult OpenConnection()
        {
            CloseConnection();
            try
            {
                m_strErrorMessage = string.Empty;
                SerialPort objPort = new SerialPort(m_strPortName);
                if (m_objComCustomParam != null)
                {
                    objPort.BaudRate = m_objComCustomParam.BaudRate;
                    objPort.Parity = m_objComCustomParam.Parity;
                    objPort.DataBits = m_objComCustomParam.DataBit;
                    objPort.StopBits = m_objComCustomParam.Stopbit;
                    objPort.ReadBufferSize = m_objComCustomParam.ReadBufferSize;
                    objPort.WriteBufferSize = m_objComCustomParam.WriteBufferSize;
                }
                objPort.ReadTimeout = m_iReadTimeOut;
                objPort.WriteTimeout = m_iWriteTimeOut;
                objPort.Open();
                m_objSerialPort = objPort;
                ClearInBuffer();

                m_bReaderRun = true;
                m_thdReader = new Thread(ReaderMethod);
                m_thdReader.IsBackground = true;
                m_thdReader.Start();
                return EResult.OK;
            }
            catch (Exception ex)
            {
                m_strErrorMessage = ex.Message;
                m_objSerialPort = null;
                return EResult.E_FAIL;
            }
        }

        /// <summary>
        /// Opens the port kept in PortName unless it is open already.
        /// </summary>
        public EResult openPort()
        {
            if (IsOpen)
                return EResult.OK;
            return OpenConnection();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public EResult CloseConnection()
        {
            try
            {
                m_bReaderRun = false;
                if (m_thdReader != null && m_thdReader != Thread.CurrentThread)
                    m_thdReader.Join(1000);
                m_thdReader = null;
                if (m_objSerialPort != null && m_objSerialPort.IsOpen)
                    m_objSerialPort.Close();
                m_objSerialPort = null;
                return EResult.OK;
            }
            catch (Exception ex)
            {
                m_strErrorMessage = ex.Message;
                m_objSerialPort = null;
                return EResult.E_FAIL;
            }
        }

        /// <summary>
        /// Writes one frame wrapped as '{' data '}' followed by the message end. What is still
        /// unread from before is dropped first, so the next read sees the reply to this frame.
        /// </summary>
        public EResult SendFrame(byte[] data)
        {
            if (data == null)
                return EResult.E_FAIL;
            lock (m_objRxLock)
            {
                m_lstRxBuffer.Clear();
            }
            byte[] bWire = new byte[data.Length + 4];
            bWire[0] = FrameStart;
            data.CopyTo(bWire, 1);
            bWire[data.Length + 1] = FrameEnd;
            bWire[data.Length + 2] = MessageEnd;
            bWire[data.Length + 3] = MessageEnd;
            return Send(bWire);
        }

        /// <summary>
        /// Writes the bytes as they are.
        /// </summary>
        public EResult Send(byte[] data)
        {
            try
            {
                if (!IsOpen)
                {
                    m_strErrorMessage = CommStrings.E_PHY_NOT_INIT;
                    return EResult.E_FAIL;
                }
                m_objSerialPort.Write(data, 0, data.Length);
                return EResult.OK;
            }
            catch (Exception ex)
            {
                m_strErrorMessage = ex.Message;
                return EResult.E_FAIL;
            }
        }

        /// <summary>
        /// Takes the next frame from the line without its delimiters. Throws TimeoutException when
        /// no whole frame arrives within ReadTimeOut.
        /// </summary>
        public EResult ReceiveFrame(out byte[] data)
        {
            data = null;
            DateTime dtDeadline = DateTime.Now.AddMilliseconds(m_iReadTimeOut);
            lock (m_objRxLock)
            {
                while (true)
                {
                    data = TakeFrame();
                    if (data != null)
                        return EResult.OK;
                    int iRemaining = (int)(dtDeadline - DateTime.Now).TotalMilliseconds;
                    if (iRemaining <= 0)
                        throw new TimeoutException();
                    Monitor.Wait(m_objRxLock, Math.Min(iRemaining, QuietTime / 2));
                }
            }
        }

        /// <summary>
        /// Collects the reply to the request just sent into byteResponse. It reads in windows of
        /// iReadTimer ms for at most iTimeout windows and stops once a whole message (ending with
        /// the message end bytes) is in. With no reply at all, the request is sent again, up to
        /// iRetryCount times, spread over the windows. setExitFlag ends the wait early.
        /// </summary>
        public bool readResponseFromCommPort(byte[] byteRequest, int iReadTimer, int iTimeout, int iRetryCount)
        {
            m_bExit = false;
            m_byteResponse = null;
            List<byte> lstResponse = new List<byte>();
            int iWindows = Math.Max(iTimeout, 1);
            int iWindowsPerTry = Math.Max(iWindows / (iRetryCount + 1), 1);
            int iRetries = 0;

            for (int iWindow = 1; iWindow <= iWindows && !m_bExit; iWindow++)
            {
                DateTime dtWindowEnd = DateTime.Now.AddMilliseconds(Math.Max(iReadTimer, 1));
                lock (m_objRxLock)
                {
                    while (true)
                    {
                        lstResponse.AddRange(m_lstRxBuffer);
                        m_lstRxBuffer.Clear();
                        int iRemaining = (int)(dtWindowEnd - DateTime.Now).TotalMilliseconds;
                        if (EndsWithMessageEnd(lstResponse) || iRemaining <= 0 || m_bExit)
                            break;
                        Monitor.Wait(m_objRxLock, iRemaining);
                    }
                }
                if (EndsWithMessageEnd(lstResponse))
                    break;
                if (lstResponse.Count == 0 && iWindow % iWindowsPerTry == 0 && iRetries < iRetryCount && byteRequest != null)
                {
                    iRetries++;
                    SendFrame(byteRequest);
                }
            }

            if (lstResponse.Count > 0)
                m_byteResponse = lstResponse.ToArray();
            return lstResponse.Count > 0;
        }

        /// <summary>
        /// Strips the '{' and '}' delimiters around one frame.
        /// </summary>
        public byte[] RemovePacketDelimeters(byte[] data)
        {
            if (data == null)
                return null;
            int iStart = 0;
            int iEnd = data.Length;
            if (iEnd > iStart && data[iStart] == FrameStart)
                iStart++;
            if (iEnd > iStart && data[iEnd - 1] == FrameEnd)
                iEnd--;
            byte[] bFrame = new byte[iEnd - iStart];
            Array.Copy(data, iStart, bFrame, 0, bFrame.Length);
            return bFrame;
        }

        /// <summary>
        /// Number of whole frames waiting in the receive buffer.
        /// </summary>
        public int ReadPackets()
        {
            lock (m_objRxLock)
            {
                int iCount = 0;
                for (int i = 1; i < m_lstRxBuffer.Count; i++)
                {
                    if (m_lstRxBuffer[i] == FrameEnd && IsFrameEnd(m_lstRxBuffer, i) > 0)
                        iCount++;
                }
                return iCount;
            }
        }

        public void ClearInBuffer()
        {
            lock (m_objRxLock)
            {
                m_lstRxBuffer.Clear();
                if (m_objSerialPort != null && m_objSerialPort.IsOpen)
                    m_objSerialPort.DiscardInBuffer();
            }
        }

        public void ClearOutBuffer()
        {
            if (m_objSerialPort != null && m_objSerialPort.IsOpen)
                m_objSerialPort.DiscardOutBuffer();
        }

        public void DetachSerialDataReceivedEventHandler()
        {
            m_bHandlerAttached = false;
        }

        public void AttachSerialDataReceivedEventHandler()
        {
            m_bHandlerAttached = true;
        }

        public void setExitFlag()
        {
            m_bExit = true;
            lock (m_objRxLock)
            {
                Monitor.PulseAll(m_objRxLock);
            }
        }

        public void Dispose()
        {
            CloseConnection();
        }

        #region Receiving

        /// <summary>
        /// Moves the bytes from the port into the receive buffer, or, for live events, into
        /// lstLiveEventsByt, raising DataReceived for each whole message.
        /// </summary>
        private void ReaderMethod()
        {
            byte[] bChunk = new byte[4096];
            while (m_bReaderRun)
            {
                try
                {
                    SerialPort objPort = m_objSerialPort;
                    if (objPort == null || !objPort.IsOpen)
                        break;
                    int iAvailable = objPort.BytesToRead;
                    if (iAvailable <= 0)
                    {
                        Thread.Sleep(10);
                        continue;
                    }
                    int iRead = objPort.Read(bChunk, 0, Math.Min(iAvailable, bChunk.Length));
                    bool bRaise = false;
                    lock (m_objRxLock)
                    {
                        m_dtLastReceived = DateTime.Now;
                        for (int i = 0; i < iRead; i++)
                            m_lstRxBuffer.Add(bChunk[i]);
                        if (IsLiveEventsActive && m_bHandlerAttached)
                        {
                            if (lstLiveEventsByt == null)
                                lstLiveEventsByt = new List<byte>();
                            for (int i = 0; i < iRead; i++)
                                lstLiveEventsByt.Add(bChunk[i]);
                            bRaise = EndsWithMessageEnd(lstLiveEventsByt);
                        }
                        Monitor.PulseAll(m_objRxLock);
                    }
                    if (bRaise && m_hdrDataReceived != null)
                        m_hdrDataReceived(this, new DataReceivedEventArgs());
                }
                catch (TimeoutException)
                {
                }
                catch (Exception ex)
                {
                    m_strErrorMessage = ex.Message;
                    if (!m_bReaderRun)
                        break;
                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// Takes the first whole frame out of the receive buffer (caller holds the lock).
        /// </summary>
        private byte[] TakeFrame()
        {
            int iStart = m_lstRxBuffer.IndexOf(FrameStart);
            if (iStart < 0)
            {
                m_lstRxBuffer.Clear();
                return null;
            }
            if (iStart > 0)
                m_lstRxBuffer.RemoveRange(0, iStart);

            for (int i = 1; i < m_lstRxBuffer.Count; i++)
            {
                if (m_lstRxBuffer[i] != FrameEnd)
                    continue;
                int iConsumed = IsFrameEnd(m_lstRxBuffer, i);
                if (iConsumed > 0)
                {
                    byte[] bFrame = m_lstRxBuffer.GetRange(1, i - 1).ToArray();
                    m_lstRxBuffer.RemoveRange(0, iConsumed);
                    return bFrame;
                }
            }
            return null;
        }

        /// <summary>
        /// Whether the '}' at index i ends a frame; returns the number of bytes up to and including
        /// what follows the frame (next '{' excluded), or 0.
        /// </summary>
        private int IsFrameEnd(List<byte> lst, int i)
        {
            int iCount = lst.Count;
            if (i + 1 < iCount && lst[i + 1] == FrameStart)
                return i + 1;
            if (i + 2 < iCount && lst[i + 1] == lst[i + 2] && (lst[i + 1] == FrameSeparator || lst[i + 1] == MessageEnd))
                return i + 3;
            if (i + 1 == iCount && (DateTime.Now - m_dtLastReceived).TotalMilliseconds >= QuietTime)
                return i + 1;
            return 0;
        }

        private static bool EndsWithMessageEnd(List<byte> lst)
        {
            int iCount = lst.Count;
            return iCount >= 3 && lst[iCount - 1] == MessageEnd && lst[iCount - 2] == MessageEnd && lst[iCount - 3] == FrameEnd;
        }

        #endregion Receiving
    }
}

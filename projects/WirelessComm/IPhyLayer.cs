using System;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessComm
{
    /// <summary>
    /// Interface for Physical layer 
    /// </summary>
    internal interface IPhyLayer : IDisposable
    {
        /// <summary>
        /// event for receiving data
        /// </summary>
        event DataReceivedEventHandler DataReceived;

        /// <summary>
        /// Ge the last error
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// Check if port is open
        /// </summary>
        bool IsOpen { get; }

        /// <summary>
        /// Port Name
        /// </summary>
        string PortName { get; set; }

        /// <summary>
        /// Init media
        /// </summary>
        /// <param name="param">custom param</param>
        /// <returns>Result</returns>
        EResult Initialize(ComCustomParam param);

        /// <summary>
        /// Read time out
        /// </summary>
        int ReadTimeOut { get; set; }

        /// <summary>
        /// Write time out
        /// </summary>
        int WriteTimeOut { get; set; }

        /// <summary>
        /// Close connection
        /// </summary>
        /// <returns>Result</returns>
        EResult CloseConnection();

        /// <summary>
        /// Open connection
        /// </summary>
        /// <returns>result</returns>
        EResult OpenConnection();

        /// <summary>
        /// Receive data
        /// </summary>
        /// <param name="data">data</param>
        /// <returns>Result</returns>
        EResult ReceiveFrame(out byte[] data);

        /// <summary>
        /// Send data
        /// </summary>
        /// <param name="data">data</param>
        /// <returns>result</returns>
        EResult SendFrame(byte[] data);

        /// <summary>
        /// Clear in buffer
        /// </summary>
        void ClearInBuffer();

        /// <summary>
        /// Clear out buffer
        /// </summary>
        void ClearOutBuffer();
        /// <summary>
        /// This is a byte buffer exposed by the interface; implementations decide when it is
        /// filled.
        /// </summary>
        byte[] byteResponse { get; set; }

        /// <summary>
        /// read the response from com port after writting in it
        /// </summary>
        /// <param name="byteRequest">The request string to be sent to comport</param>
        /// <param name="iReadTimer">Time to readt the com port for (ms) </param>
        /// <param name="iTimeout">Total time including retry count </param>
        /// <param name="iRetryCount">Number of times to retry to read</param>

        bool readResponseFromCommPort(byte[] byteRequest, int iReadTimer, int iTimeout, int iRetryCount);

        /// <summary>
        /// This takes a raw received buffer and returns a buffer with the packet delimiters
        /// removed.
        /// </summary>
        byte[] RemovePacketDelimeters(byte[] data);

        EResult Send(byte[] data);

        
        /// <summary>
        /// This returns a packet count as an int.
        /// </summary>
        int ReadPackets();


        /// <summary>
        /// Detaching the handler and attaching it again are separate calls, so callers must pair
        /// them.
        /// </summary>
        void DetachSerialDataReceivedEventHandler();
        EResult openPort();
        void AttachSerialDataReceivedEventHandler();
        void setExitFlag();
        
    }
}

/*
 * Holds the settings for opening a communications link: connection kind, serial line framing,
 * buffer sizes, timeouts, a device identifier and a serial-number length. Each property reads and
 * writes a single backing field and checks nothing, so any value, including zero or negative, is
 * stored as given. The field initializers at the end of the class supply the defaults.
 * RegionConfiguration creates one instance per region, so a new region starts from these defaults.
 */
using System.ComponentModel;
using System.IO.Ports;

namespace Honeywell.WirelessTool.WirelessInterfaces
{    
    /// <summary>
    /// Define all the customization parameters related to communication ports
    /// </summary>
    [Description("Communication module customization parameters")]
    public class ComCustomParam
    {
        public ConnectionType ConnectionType
        {
            get { return _type; }
            set { _type = value; }
        }
        
        /// <summary>
        /// Defines the rate at which data is transmitted over communication lines.
        /// </summary>
        public int BaudRate
        {
            get { return _baudrate; }
            set { _baudrate = value; }
        }

        
        public Parity Parity
        {
            get { return _parity; }
            set { _parity = value; }
        }

        public StopBits Stopbit
        {
            get { return _stopbit; }
            set { _stopbit = value; }
        }

        /// <summary>
        /// Bits per character. With the defaults Parity.None and StopBits.One this gives 8-N-1
        /// framing at 115200 baud.
        /// </summary>
        public int DataBit
        {
            get { return _databit; }
            set { _databit=value; }
        }

        public int WriteBufferSize
        {
            get { return _writebuffersize; }
            set { _writebuffersize = value; }
        }

        public int ReadBufferSize
        {
            get { return _readbuffersize; }
            set { _readbuffersize = value; }
        }
        
        public int WriteTimeOut
        {
            get { return _writetimeout; }
            set { _writetimeout = value; }
        }
            
        public int ReadTimeOut
        {
            get { return _readtimeout; }
            set { _readtimeout = value; }
        }

        public string ComDeviceID
        {
            get { return _commdeviceID; }
            set { _commdeviceID = value; }
        }
        
        /// <summary>
        /// Backed by the public field _deviceserialnumberlength, so writing either the field or
        /// this property changes the same value. It defaults to 5 and is kept apart from
        /// RegionConfiguration.iSerialNumberLength, which defaults to 12.
        /// </summary>
        public int SerailNumberLength
        {
            get { return _deviceserialnumberlength; }
            set { _deviceserialnumberlength = value; }
        }

        private ConnectionType _type = ConnectionType.SerialPort;
        private int _baudrate = 115200;
        private Parity _parity = Parity.None;
        private StopBits _stopbit = StopBits.One;
        private int _databit = 8;
        /// <summary>
        /// Both buffer sizes default to 8192 and both timeouts to 2000, and no setter limits their
        /// range.
        /// </summary>
        private int _writebuffersize = 8192;
        private int _readbuffersize = 8192;
        private int _writetimeout = 2000;
        private int _readtimeout = 2000;
        private string _commdeviceID = string.Empty;
        public int _deviceserialnumberlength = 5;
    }
}

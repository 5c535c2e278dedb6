namespace DALDETIA
{
    using System.IO.Ports;
    using System.ComponentModel;

    using DALDETIA.CyriRia.Communicator;
    using MPModel.Enums;
    using MPModel.Exceptions;
    using MPModel.Interfaces;

    /// <summary>
    /// CRs232Connection.cs
    /// version:(1) Management of the Connection trough Rs232
    /// Description : Used to establish the connection with MP Coupler on Rs232
    /// Used By : CConnectionServices
    /// </summary>
    public class CRs232Connection : IConnect
    {
        /// <summary>
        /// The m_communicator.
        /// </summary>
        private readonly CRs232ComSynch m_communicator = new CRs232ComSynch();

        /// <summary>
        /// The default baud rate.
        /// </summary>
        private const int DEFAULT_BAUD_RATE = 115200;

        /// <summary>
        /// The default port.
        /// </summary>
        private const string DEFAULT_PORT = "COM1";

        /// <summary>
        /// The default parity.
        /// </summary>
        private const Parity DEFAULT_PARITY = Parity.None;

        /// <summary>
        /// The default data bit nb.
        /// </summary>
        private const int DEFAULT_DATA_BIT_NB = 8;

        /// <summary>
        /// The default stop bit nb.
        /// </summary>
        private const StopBits DEFAULT_STOP_BIT_NB = StopBits.One;

        private CRs232Settings m_settings;

        /// <summary>
        /// Defaults: COM1 at 115200 baud, 8 data bits, no parity, 1 stop bit.
        /// </summary>
        public CRs232Connection()
        {
            m_settings = new CRs232Settings(DEFAULT_PORT, DEFAULT_BAUD_RATE, DEFAULT_PARITY, DEFAULT_DATA_BIT_NB, DEFAULT_STOP_BIT_NB);
        }

        public CRs232Connection(string port, int baudRate,
                                Parity parity, int dataBitNumber, StopBits stopBitNumber)
        {
            m_settings = new CRs232Settings(port, baudRate,
                                            parity, dataBitNumber, stopBitNumber);
        }

        public ISynchCommunicator Communicator
        {
            get
            {
                return m_communicator;
            }
        }

        /// <summary>
        /// Returns a CRs232Settings object behind an object type, so callers must cast it to read
        /// the values.
        /// </summary>
        public object Settings
        {
            get { return m_settings; }
        }

        /// <summary>
        /// Lists the serial port names the system reports; the names are not checked for open
        /// devices.
        /// </summary>
        public static string[] EnumeratePortNames()
        {
            string[] portList;

            try
            {
                portList = SerialPort.GetPortNames();
            }
            catch (Win32Exception rsException)
            {
                // A system failure during enumeration is rethrown as CMPException with
                // EErrorCode.System, keeping the original as the inner cause.
                throw new CMPException(EErrorCode.System, "CRs232Connection", "EnumeratePortNames", rsException);
            }


            return portList;
        }
    }
}

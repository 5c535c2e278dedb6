/*
 * Holds the serial line parameters that CRs232ComSynch.Open passes to the SerialPort constructor;
 * the parameterless constructor gives COM1 at 115200 baud, 8 data bits and two stop bits.
 */
using System.IO.Ports;

namespace DALDETIA.CyriRia.Communicator
{
    public class CRs232Settings
    {
        private const string DEFAULT_COM_PORT = "COM1";
        private const int DEFAULT_BAUDRATE = 115200;
        private const Parity DEFAULT_PARITY = Parity.None;
        private const int DEFAULT_DATA_BITS = 8;
        private const StopBits DEFAULT_STOP_BITS = StopBits.Two;

        /// <summary>
        /// Not initialised, so it starts at the enum's zero value, Parity.None, unless a
        /// constructor or the setter changes it.
        /// </summary>
        private Parity m_parity;
        private string m_port = DEFAULT_COM_PORT;
        private int m_baudRate = DEFAULT_BAUDRATE;
        private int m_dataBits = DEFAULT_DATA_BITS;
        private StopBits m_stopBits = DEFAULT_STOP_BITS;

        public CRs232Settings()
        {
        }

        /// <summary>
        /// Copies the arguments as given, with no checks; invalid values only fail later, when the
        /// port is created or opened.
        /// </summary>
        public CRs232Settings(string port, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            m_port = port;
            m_baudRate = baudRate;
            m_parity = parity;
            m_dataBits = dataBits;
            m_stopBits = stopBits;
        }

        public string Port
        {
            set { m_port = value; }
            get { return m_port; }
        }

        public int BaudRate
        {
            set { m_baudRate = value; }
            get { return m_baudRate; }
        }

        public Parity Parity
        {
            set { m_parity = value; }
            get { return m_parity; }
        }

        public int DataBits
        {
            set { m_dataBits = value; }
            get { return m_dataBits; }
        }

        public StopBits StopBits
        {
            set { m_stopBits = value; }
            get { return m_stopBits; }
        }
    }
}

namespace DALDETIA
{
    using System.IO.Ports;

    /// <summary>
    /// 
    /// CConnectionSettings.cs
    /// version:(1) Management of ConnectionSettings
    /// Description : Used to store the Settings of the connection
    /// Used By : Other DAL_Services
    /// </summary>
    public class ConnectionSettings
    {
        #region Private Members
        /// <summary>
        /// All The Connection Types
        /// </summary>
        private EConnectionType m_connectionType;

        /// <summary>
        /// The Connection Address
        /// </summary>
        private string m_connectionAddress;

        /// <summary>
        /// Tcp Port When Connection Type is TCP
        /// </summary>
        private int m_TcpPort;

        /// <summary>
        /// The m_parity.
        /// </summary>
        private Parity m_parity;

        /// <summary>
        /// The m_baud rate.
        /// </summary>
        private int m_baudRate;

        /// <summary>
        /// The m_com port.
        /// </summary>
        private string m_comPort;

        /// <summary>
        /// The m_data bits.
        /// </summary>
        private int m_dataBits;

        /// <summary>
        /// The m_stop bits.
        /// </summary>
        private StopBits m_stopBits;

        #endregion

        #region Public Methods

        /// <summary>
        /// Only the TCP constructor sets this; otherwise it stays 0 until set here.
        /// </summary>
        public int TcpPingTimeout
        {
            get { return m_TcpPingTimeout; }
            set { m_TcpPingTimeout = value; }
        }

        /// <summary>
        /// Only the fields for this connection type are filled in by the constructors; the others
        /// keep their default values.
        /// </summary>
        public EConnectionType ConnectionType
        {
            get
            {
                return m_connectionType;
            }

            set
            {
                m_connectionType = value;
            }
        }

        /// <summary>
        /// Shared by every connection type. For USB it is the only setting besides the type.
        /// </summary>
        public string ConnectionAddress
        {
            get
            {
                return m_connectionAddress;
            }

            set
            {
                m_connectionAddress = value;
            }
        }

        /// <summary>
        /// Only set by the TCP constructor; 0 otherwise.
        /// </summary>
        public int TcpPort
        {
            get
            {
                return m_TcpPort;
            }

            set
            {
                m_TcpPort = value;
            }
        }

        /// <summary>
        /// Gets or sets the parity.
        /// </summary>
        public Parity Parity
        {
            // The serial-line values below are only set by the RS-232 constructor and keep their
            // default values for USB and TCP.
            get
            {
                return m_parity;
            }

            set
            {
                m_parity = value;
            }
        }

        /// <summary>
        /// Gets or sets the baud rate.
        /// </summary>
        public int BaudRate
        {
            get
            {
                return m_baudRate;
            }

            set
            {
                m_baudRate = value;
            }
        }

        /// <summary>
        /// Gets or sets the com port.
        /// </summary>
        public string ComPort
        {
            // For RS-232 the port name is held here, separate from ConnectionAddress.
            get
            {
                return m_comPort;
            }

            set
            {
                m_comPort = value;
            }
        }

        /// <summary>
        /// Gets or sets the data bits.
        /// </summary>
        public int DataBits
        {
            get
            {
                return m_dataBits;
            }

            set
            {
                m_dataBits = value;
            }
        }

        /// <summary>
        /// Gets or sets the stop bits.
        /// </summary>
        public StopBits StopBits
        {
            get
            {
                return m_stopBits;
            }

            set
            {
                m_stopBits = value;
            }
        }

        /// <summary>
        /// The M_tcp ping timeout.
        /// </summary>
        private int m_TcpPingTimeout;
        #endregion

        #region Constructor
        /// <summary>
        /// Base constructor: sets only the type and address, and the others chain to it first.
        /// </summary>
        public ConnectionSettings(EConnectionType connectionType, string address)
        {
            m_connectionType = connectionType;
            m_connectionAddress = address;
        }

        /// <summary>
        /// TCP form: adds the port number and ping timeout to the address.
        /// </summary>
        public ConnectionSettings(EConnectionType connectionType, string address, int port, int tcpPingTimeout)
            : this(connectionType, address)
        {
            m_TcpPort = port;
            m_TcpPingTimeout = tcpPingTimeout;
        }

        /// <summary>
        /// RS-232 form: here the port is a COM port name rather than a number.
        /// </summary>
        public ConnectionSettings(
            EConnectionType connectionType, 
            string address, 
            string port, 
            int baudRate, 
            Parity parity, 
            int dataBitNumber, 
            StopBits stopBitNumber)
            : this(connectionType, address)
        {
            m_comPort = port;
            m_parity = parity;
            m_baudRate = baudRate;
            m_dataBits = dataBitNumber;
            m_stopBits = stopBitNumber;
        }


      #endregion

    }
}

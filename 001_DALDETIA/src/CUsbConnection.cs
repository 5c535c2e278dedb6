namespace DALDETIA
{
    using MPModel.Communication.Usb;
    using MPModel.Interfaces;

    /// <summary>
    /// 
    /// CUsbConnection.cs
    /// version:(1) Management of the Connection trough Usb
    /// Description : Used to establish the connection with MP Coupler on Usb
    /// Used By : CConnectionServices
    /// </summary>
    public class CUsbConnection : IConnect
    {
        #region Private Member

        /// <summary>
        /// The default_ prefix.
        /// </summary>
        private const string DEFAULT_PREFIX = "USB";

        /// <summary>
        /// The m_serial number.
        /// </summary>
        private string m_serialNumber;

        /// <summary>
        /// The m_communicator.
        /// </summary>
        private readonly CUsbComSynch m_communicator = new CUsbComSynch();
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CUsbConnection"/> class.
        /// Used to establish the connection with MP Coupler on Usb
        /// </summary>
        public CUsbConnection()
        {
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="CUsbConnection"/> class.
        /// Used to establish the connection with MP Coupler on Usb
        /// </summary>
        /// <param name="serialNumber">
        /// The serial number.
        /// </param>
        public CUsbConnection(string serialNumber)
        {
            // A null or empty serial number gives the plain "USB" form; see ToString.
            m_serialNumber = serialNumber;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return m_serialNumber;
            }

            set
            {
                m_serialNumber = value;
            }
        }
        /// <summary>
        /// Gets the communicator.
        /// </summary>
        public ISynchCommunicator Communicator
        {
            get
            {
                return m_communicator;
            }
        }

        public object Settings
        {
            // For USB the settings are just the text from ToString, such as "USB" or "USB:1234".
            get { return ToString(); }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Null and empty are handled the same way and give "USB" with no serial suffix.
            if (m_serialNumber == null || m_serialNumber.Length == 0)
            {
                return DEFAULT_PREFIX;
            }

            // Example: serial "1234" gives "USB:1234".
            return "USB:" + m_serialNumber;
        }
        #endregion

        public static string[] EnumerateMimeviaDevices()
        {
            return CUsbComSynch.EnumerateUsbDevices();
        }
    }
}

namespace DALDETIA.SmartCard.P7816_4
{
    /// <summary>
    /// Command APDU (ISO 7816-4): header CLA INS P1 P2, optional command data (Lc bytes) and
    /// expected response length Ne. The communicator chooses short or extended length fields.
    /// </summary>
    public class CCApdu
    {
        #region Fields
        private byte[] m_command;
        private int m_ne;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds an empty command APDU; the header bytes are set through the properties.
        /// </summary>
        public CCApdu()
        {
        }

        /// <summary>
        /// Builds a command APDU.
        /// </summary>
        /// <param name="cla">Class byte.</param>
        /// <param name="ins">Instruction byte.</param>
        /// <param name="p1">Parameter 1.</param>
        /// <param name="p2">Parameter 2.</param>
        /// <param name="command">Command data, or null when there is none.</param>
        /// <param name="ne">Expected length of the response data; 0 when no data is expected.</param>
        public CCApdu(byte cla, byte ins, byte p1, byte p2, byte[] command, int ne)
        {
            Cla = cla;
            Ins = ins;
            P1 = p1;
            P2 = p2;
            m_command = command;
            m_ne = ne;
        }
        #endregion

        #region Properties
        /// <summary>Gets or sets the class byte.</summary>
        public byte Cla { get; set; }

        /// <summary>Gets or sets the instruction byte.</summary>
        public byte Ins { get; set; }

        /// <summary>Gets or sets parameter 1.</summary>
        public byte P1 { get; set; }

        /// <summary>Gets or sets parameter 2.</summary>
        public byte P2 { get; set; }

        /// <summary>Gets or sets P3, the fifth header byte of a T=0 command (Lc or Le).</summary>
        public byte P3 { get; set; }

        /// <summary>Gets the command data; null when the command has none.</summary>
        public byte[] Command
        {
            get { return m_command; }
        }

        /// <summary>Gets Lc, the number of command data bytes.</summary>
        public int Lc
        {
            get { return m_command == null ? 0 : m_command.Length; }
        }

        /// <summary>Gets or sets Ne, the maximum number of response data bytes expected.</summary>
        public int Ne
        {
            get { return m_ne; }
            set { m_ne = value; }
        }

        /// <summary>Gets or sets whether the command is sent without an Lc field.</summary>
        public bool NoLc { get; set; }

        /// <summary>Gets whether the command is sent without an Le field (no response data expected).</summary>
        public bool NoLe
        {
            get { return m_ne == 0; }
        }

        /// <summary>
        /// Gets whether the lengths need the extended form: more than 255 command bytes or more
        /// than 256 expected bytes.
        /// </summary>
        public bool ForceExtended
        {
            get { return Lc > 0xFF || m_ne > 0x100; }
        }
        #endregion
    }
}

namespace MPModel.Communication
{
    /// <summary>
    /// Address and port of a board's TCP command server.
    /// </summary>
    public class CTcpSettings
    {
        /// <summary>
        /// Creates the settings.
        /// </summary>
        public CTcpSettings(string ipAddress, int port)
        {
            IpAddress = ipAddress;
            Port = port;
        }

        /// <summary>IP address of the board, as text.</summary>
        public string IpAddress { get; set; }

        /// <summary>TCP port of the board's command server.</summary>
        public int Port { get; set; }
    }
}

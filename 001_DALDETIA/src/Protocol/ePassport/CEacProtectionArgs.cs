namespace DALDETIA.Protocol.ePassport
{
    using DALDETIA.SmartCard.ePassport;

    /// <summary>
    /// Object to tranport parameter needed for EacProtection method.
    /// </summary>
    public class CEacProtectionArgs : CAbstractProtectionArgs
    {
        /// <summary>
        /// Gets or sets the first access algorithm (BAC or PACE) protection object used to communicate with passport before EAC.
        /// </summary>
        /// <value>
        /// The first access algorithm.
        /// </value>
        public IProtectionProtocol FirstAccessAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets full path to the DV certificate;
        /// </summary>
        /// <value>
        /// The DV certificate full path.
        /// </value>
        public string DVCertificateFullPath { get; set; }

        /// <summary>
        /// Gets or sets the full path to the IS certificate.
        /// </summary>
        /// <value>
        /// The IS certificate full path.
        /// </value>
        public string ISCertificateFullPath { get; set; }

        /// <summary>
        /// Gets or sets the full path the the private key file.
        /// </summary>
        public string PrivateKeyFullPath { get; set; }

        /// <summary>
        /// Gets or sets the Machine Readable Zone information (the same as the one used to do the first access)
        /// </summary>
        public string MrzInformation { get; set; }
    }
}

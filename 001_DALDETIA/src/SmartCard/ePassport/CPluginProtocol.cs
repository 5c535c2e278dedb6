namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Instruction bytes and status byte of the ISO 7816-4 commands the passport protocols send.
    /// </summary>
    public static class CPluginProtocol
    {
        /// <summary>SELECT.</summary>
        public const byte INS_SELECT = 0xA4;
        /// <summary>READ BINARY.</summary>
        public const byte INS_READ_BINARY = 0xB0;
        /// <summary>EXTERNAL AUTHENTICATE.</summary>
        public const byte INS_EXTERNAL_AUTHENTICATE = 0x82;
        /// <summary>MANAGE SECURITY ENVIRONMENT.</summary>
        public const byte INS_MANAGE_SECURITY_ENVIRONMENT = 0x22;
        /// <summary>PERFORM SECURITY OPERATION.</summary>
        public const byte INS_PERFORM_SECURITY_OPERATION = 0x2A;
        /// <summary>SW1 of a successful command (90 00).</summary>
        public const byte SW1_OPERATION_OK = 0x90;
    }
}

namespace DALDETIA.Simulators.Enums
{
    /// <summary>
    /// Values start at 1, so 0 does not match any mode.
    /// </summary>
    public enum LogClockMode
    {
        External = 0x01,
        Internal = 0x02,
    }

    ///' <summary>
    ///' Contactless NFC action type.
    ///' </summary>
    public enum NFCMode
    {
        /// <summary>
        /// NFC values also start at 1.
        /// </summary>
        NFC_PASSIVE_MODE = 0x01,
        NFC_ACTIVE_MODE = 0x02,
        NFC_PASSIVE_MODE2 = 0x03,
    }

    ///' <summary>
    ///' Contactless NFC behavior type
    ///' </summary>
    public enum NFCBehavior
    {
        NFC_INITIATOR = 0x01,
        NFC_TARGET = 0x02,
    }

    ///' <summary>
    ///' Contactless NFC Data rates.
    ///' </summary>
    public enum NFCDataRates
    {
        NFC106 = 106,
        NFC212 = 212,
        NFC424 = 424
    }
}

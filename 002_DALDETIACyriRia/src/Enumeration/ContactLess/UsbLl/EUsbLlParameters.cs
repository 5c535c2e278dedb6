namespace DALDETIA.CyriRia.Enumeration.ContactLess.UsbLl
{
    /// <summary>
    /// Protocol parameters of the low-level USB smart-card link (UBCP/UBGP).
    /// </summary>
    public enum EUsbLlParameters : uint
    {
        SMARTCARD_MAX_RETRY = 1,
        SMARTCARD_COUPLER_RESET_TIMEOUT = 2
    }
}

namespace DALDETIA.Config.PhysicalParameter
{
    /// <summary>
    /// MP USB-IC 
    /// </summary>
    public enum EUsbIcActivate
    {
        /// <summary>
        /// Enabled is 1 and disabled is 0, so the numeric value doubles as an on/off flag.
        /// </summary>
        USBIC_ENABLED = 1, 
        USBIC_DISABLED = 0,
    }

    public enum ESeparatedRxMode
    {
        /// <summary>
        /// Numbering starts at 1, not 0, so a zero value matches neither member.
        /// </summary>
        Activate = 2,
        Deactivate = 1
    }

    /// <summary>
    /// Iso is 0, making it the default for an uninitialised field.
    /// </summary>
    public enum EFwtMode
    {
        Iso = 0,
        Fixed = 1
    }

    /// <summary>
    /// USB SPY Mode
    /// </summary>
    public enum EUsbSpyMode
    {
        VCC_MODE = 0, // Classic mode
        CUSTOM_MODE = 1 // Custom mode, Let the USB physical parameters be manage by the operator
    }
}

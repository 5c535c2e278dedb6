namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Power codes of the field-strength command (CLFS), each sent with 0: 3 switches the field
    /// on at high power, 1 (the percent unit of <see cref="EClFieldUnit"/>) switches it off.
    /// </summary>
    public enum EClPowerCode
    {
        POWER_CODE_ENABLE_HIGHPOWER = 3,
        POWER_CODE_SWITCH_OFF = 1
    }
}

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Power codes of the field-strength command (CLFS): 0 and 1 are the field units
    /// (<see cref="EClFieldUnit"/>), the next codes switch the field supply.
    /// </summary>
    public enum EClPowerCode
    {
        POWER_CODE_ENABLE_HIGHPOWER = 2,
        POWER_CODE_SWITCH_OFF = 3
    }
}

namespace DALDETIA.Test
{
    /// <summary>
    /// Open/Short pin state.
    /// </summary>
    public enum EOpenShortPinState
    {
        /// <summary>
        /// OK is zero, so it is the default; the other states follow as 1 and 2.
        /// </summary>
        OK = 0, //! Pin is OK on every module
        OPEN, //! Pin is open on any the module
        SHORT, //! Pin is short on any the module
        ok = OK,
        open = OPEN,
        CLOSE = 3,
        notConclusive = 4
    }
}

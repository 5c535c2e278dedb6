namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// Spy Trigger Out frame delay type.
    /// </summary>
    public enum ESpyTriggerOutFrameDelayType
    {
        /// <summary>
        /// Zero is the default value of a field of this type, so an unset field means a time-based
        /// delay.
        /// </summary>
        DELAY_TIME = 0,
        DELAY_CLOCK = 1,
        NO_DELAY = 2,
        InClockCycles = DELAY_CLOCK,
        Disabled = NO_DELAY,
        AsyncFramePattern = 3,
        ManualTransition = 4,
        SyncFramePattern = 5
    }
}

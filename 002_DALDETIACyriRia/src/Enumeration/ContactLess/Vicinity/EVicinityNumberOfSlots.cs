namespace DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity
{
    /// <summary>
    /// Value = number of slots in one cycle.
    /// </summary>
    public enum EVicinityNumberOfSlots
    {
        /// <summary>
        /// The value is the slot count itself, 1 or 16.
        /// </summary>
        OneSlotMode = 1,
        SixteenSlotMode = 16
    }
}

namespace MPModel.Enums
{
    /// <summary>
    /// Modes of a resource open (third argument of RMOP). Multi-usage is the mode 3 that the
    /// communicators use for their own re-opens.
    /// </summary>
    public enum EMPOpenMode
    {
        /// <summary>Exclusive open, the coupler is reset after the open.</summary>
        MpOpenModeDefault = 0,
        /// <summary>Open for measurement: no reset after the open.</summary>
        MpOpenForMeasurement = 1,
        /// <summary>Releases a resource held by another host, then forces the open.</summary>
        Release1_Force2 = 2,
        /// <summary>Shared open.</summary>
        MpOpenForMultiUsage = 3
    }
}

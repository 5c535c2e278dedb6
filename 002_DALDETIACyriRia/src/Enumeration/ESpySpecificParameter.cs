namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// "Spy" specific parameter.
    /// </summary>
    public enum ESpySpecificParameter
    {
        /// <summary>
        /// The explicit value is the instrument code for this parameter, so it must not be
        /// renumbered.
        /// </summary>
        SPY_NOISE_FILTER = 1,
        SPY_PARAM_NOISE_FILTERING = SPY_NOISE_FILTER
    }
}

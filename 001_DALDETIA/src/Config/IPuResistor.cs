namespace DALDETIA.Config
{
    //============================================================================
    /// <summary>
    /// Interface of an MP resistor
    /// </summary>
    public interface IPuResistor : IPhysicalParameter
    {
        /// <summary>
        /// True when the resistor accepts a value outside its predefined set.
        /// </summary>
        bool CustomValueEnabled { get; }
    }
}

namespace DALDETIA.Scope
{
    using DALDETIA.CyriRia;
    using DALDETIA.SmartCard;

    /// <summary>
    /// Configuration parameters for a burst measure on a specific pin
    /// </summary>
    public class CBurstPinConfig
    {
        public EMeasurementType MeasurementType { get; set; }

        /// <summary>
        /// Stored as a raw byte, unlike CMeasureConfig.Range, which uses ECurrentRange.
        /// </summary>
        public byte Range { get; set; }

        public EPin Pin { get; set; }
    }
}

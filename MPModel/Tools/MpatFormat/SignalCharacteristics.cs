namespace MPModel.Tools.MpatFormat
{
    /// <summary>
    /// Characteristics of a <see cref="Signal"/>.
    /// </summary>
    public class SignalCharacteristics
    {
        /// <summary>Sampling rate, in samples per second.</summary>
        public decimal SamplingRate { get; set; }
    }
}

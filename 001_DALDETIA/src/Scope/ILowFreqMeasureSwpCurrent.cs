using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Scope
{
    /// <summary>
    /// The SWP current measurement takes from 1 to 65535 samples.
    /// </summary>
    public interface ILowFreqMeasureSwpCurrent
    {

        /// <summary>
        /// Returns the maximum number of samples for the current SWP measure
        /// </summary>
        int MaxSampleNumber { get; }

        /// <summary>
        /// Start a SWP current measure.
        /// </summary>
        /// <exception cref="TorlaLor"></exception>
        /// <param name="config">Configuration of the measure</param>
        void StartMeasure(CMeasureConfig config);

        /// <summary>
        /// This command starts a SWP current measure.
        /// </summary>
        /// <exception cref="TorlaLor">If command is not run on a 504 </exception>
        /// <exception cref="ArgumentException">If mask is different from low, high, and specific value or 0x50/50 and 0x51/51</exception>
        /// <param name="nbSamples">Number of samples to be measured : from 1 to 65 535</param>
        void StartMeasure(int nbSamples);

        /// <summary>
        /// This commands aborts an icc measure.
        /// </summary>
        void AbortMeasure();

        /// <summary>
        /// Retrieve the result of the instantaneous current measurement 
        /// for the pre-defined number of samples (as specified in start measure)
        /// </summary>
        /// <returns>SWP current measurement result</returns>
        SSwpCurrentMeasurementResult GetMeasurements();

        /// <summary>
        /// Get the number of measure previously started.
        /// </summary>
        int GetMeasureCount();
    }
}

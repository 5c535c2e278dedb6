using System.Collections.Generic;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.SmartCard;

namespace DALDETIA.Scope
{
    /// <summary>
    /// Interface defining low frequency measure of voltage
    /// </summary>
    public interface ILowFreqMeasureVoltage
    {
        /// <summary>
        /// Return the measure pin available
        /// </summary>
        List<CMeasurePin> AvailablePins { get;}
        /// <summary>
        /// Returns the minimum delay in micro second
        /// </summary>
        int MinDelay { get; }
        /// <summary>
        /// Returns the maximum delay in micro second
        /// </summary>
        int MaxDelay { get; }
        /// <summary>
        /// Returns the minimum period in micro second
        /// </summary>
        int MinPeriod { get; }
        /// <summary>
        /// Returns the maximum period in micro second
        /// </summary>
        int MaxPeriod { get; }
        /// <summary>
        /// Returns the maximum sample number
        /// </summary>
        int MaxSampleNumber { get; }
        /// <summary>
        /// Return the triggers available
        /// </summary>
        CMeasureTrigger[] AvailableTriggers {get;}

        /// <summary>
        /// Gets the voltage currently in the scope
        /// </summary>
        /// <param name="pin">Measured pin</param>
        /// <returns>The voltage in mV</returns>
        int GetVoltage(EPin pin);

        /// <summary>
        /// Start a voltage measures.
        /// </summary>
        /// <exception cref="TorlaLor"></exception>
        /// <param name="config">Configuration of the measure</param>
        void StartMeasure(CMeasureConfig config);

        /// <summary>
        /// This command starts a current measure.
        /// </summary>
        /// <exception cref="TorlaLor">If command is not run on a 500p, a 501p or a 503</exception>
        /// <exception cref="ArgumentException">If mask is different from low, high, and specific value or 0x50/50 and 0x51/51</exception>
        /// <param name="pin">Measured pin</param>
        /// <param name="trigger">Trigger
        /// (see the Start Current Measure command for the possible values).</param>
        /// <param name="delay">Delay in seconds before the end of the measurement (1 ~ 2 mS) </param>
        /// <param name="sampleNb">Number of samples (0 for infinitely).</param>
        /// <param name="samplePeriod">Sampling period in microseconds.</param>
        void StartMeasure(EPin pin, EMeasureTrigger trigger, int delay, int sampleNb, int samplePeriod);

        /// <summary>
        /// This command starts a current measure.
        /// </summary>
        /// <exception cref="TorlaLor">If command is not run on a 500p, a 501p or a 503</exception>
        /// <exception cref="ArgumentException">If mask is different from low, high, and specific value or 0x50/50 and 0x51/51</exception>
        /// <param name="pin">the Ci pin to be measured (0x50/50, 0x51/51 or 0x0F/15).</param>
        /// <param name="trigger">Trigger mask:
        /// - PIN1
        /// - PIN2
        /// - PIN3
        /// - PIN6
        /// - PIN7
        /// - PIN8
        /// - TRIGGER_IN
        /// - MDR_IN
        /// - S1
        /// - TTL_1
        /// - TTL_2
        /// - TTL_3
        /// - no trigger(0x0000000000000000).
        /// </param>
        /// <param name="delay">Delay in seconds before the end of the measurement (0 ~ 2 mS) </param>
        /// <param name="sampleNb">Number of samples (0 for infinitely).</param>
        /// <param name="samplePeriod">Sampling period in microsecond.</param>
        void StartMeasure(EPin pin, uint trigger, int delay, int sampleNb, int samplePeriod);

        /// <summary>
        /// This commands abort an vcc measure.
        /// </summary>
        void AbortMeasure();

        /// <summary>
        /// Retrieve the result of the instantaneous current measurement 
        /// for the pre-defined number of samples (as specified in start measure)
        /// </summary>
        /// <returns>List of Currrent measurement values in uA</returns>
        int[] GetMeasurements();

        /// <summary>
        /// Retrieve the results of the instantaneous current measurement 
        /// for the pre-defined number of samples (as specified in start measure).
        /// Average the sample before to return the value.
        /// </summary>
        /// <param name="average">Number of measure before to do the average</param>
        /// <param name="timeout">Timeout to wait to get the end off all the measure</param>
        /// <returns>List of Currrent measurement values in uA averaged on the average parameters</returns>
        /// <exception cref="TorlaLor">A timeout occurs</exception>
        int[] GetMeasurements(int average, int timeout);

        /// <summary>
        /// Get the number of measure previously started.
        /// </summary>
        int GetMeasureCount();
    }
}

using System;
using System.Collections.Generic;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Scope
{
    /// <summary>
    /// Delays and periods are in microseconds. GetCurrent returns nA, while GetMeasurements is
    /// documented as returning uA.
    /// </summary>
    public interface ILowFreqMeasureCurrent
    {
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
        /// Gets the current currently in the scope
        /// </summary>
        /// <param name="pin">Measured pin</param>
        /// <param name="range">Range of the scope</param>
        /// <param name="nbSample">Number of samples to =aggregate</param>
        /// <returns>The current in nA</returns>
        int GetCurrent(SmartCard.EPin pin, byte range, int nbSample);

        /// <summary>
        /// Gets the current currently in the scope
        /// </summary>
        /// <param name="pin">Measured pin</param>
        /// <param name="range">Range of the scope</param>
        /// <param name="nbSample">Number of samples to =aggregate</param>
        /// <returns>The current in nA</returns>
        int GetCurrent(SmartCard.EPin pin, ECurrentRange range, int nbSample);


        /// <summary>
        /// Start a current measures.
        /// </summary>
        /// <exception cref="TorlaLor"></exception>
        /// <param name="config">Configuration of the measure</param>
        void StartMeasure(CMeasureConfig config);

        /// <summary>
        /// This command starts a current measure.
        /// </summary>
        /// <exception cref="TorlaLor">If command is not run on a 500p, a 501p or a 503</exception>
        /// <exception cref="ArgumentException">If mask is different from low, high, and specific value or 0x50/50 and 0x51/51</exception>
        /// <param name="pin">the Ci pin to be measured (0x50/50, 0x51/51 or 0x0F/15).</param>
        /// <param name="range">Scale range (1: LOW, 2: HIGH or 3: SPECIFIC).</param>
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
        /// <param name="sampleNb">Samples to be measured (0 infinitely).</param>
        /// <param name="samplePeriod">Sampling period.</param>
        void StartMeasure(SmartCard.EPin pin, ECurrentRange range, uint trigger, int delay, int sampleNb, int samplePeriod);
        /// <summary>
        /// This commands abort an icc measure.
        /// </summary>
        void AbortMeasure();
        /// <summary>
        /// Retrieve the result of the instantaneous current measurement 
        /// for the pre-defined number of samples (as specified in start measure)
        /// </summary>
        /// <returns>Array of currrent values in uA</returns>
        int[] GetMeasurements();

        /// <summary>
        /// Get the number of measure previously started.
        /// </summary>
        int GetMeasureCount ();

        /// <summary>
        /// Averages groups of average samples and waits up to timeout for the measurement to
        /// finish.
        /// </summary>
        int[] GetMeasurements(int average, int timeout);

        /// <summary>
        /// Both the monitor type and the current range must be given.
        /// </summary>
        int IccMonitor(EIccMonitorType type, ECurrentRange range);

        bool IsIccMonitorEnable { set; get; }
    }
}

/*
 * Declares burst measurement with its limits exposed as properties: minimum and maximum delay and
 * sampling period, and lists of allowed periods, sample counts, triggers, trigger outputs and
 * current or voltage pins. It adds a frame pattern and mask trigger. StartBurstMeasure and
 * StartCurrentBurstMeasure both take a CBurstConfig.
 */
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Scope
{
    /// <summary>
    /// Interface defining burst measure
    /// </summary>
    public interface IBurstMeasure
    {
        int MaxDelay { get; }

        int MinDelay { get; }

        int[] PeriodAvailable { get; }

        int[] SampleNbAvailable { get; }

        EMeasureTrigger[] TriggerAvailable { get; }

        string TriggerBurstFramePattern { get; set; }

        string TriggerBurstFrameMask { get; set; }

        ESpyTriggerOut[] TriggerOutAvailable { get; }

        CMeasurePin[] CurrentPinAvailable { get; }

        CMeasurePin[] VoltagePinAvailable { get; }

        int MinSamplingPeriod { get; }

        int MaxSamplingPeriod { get; }

        CBurstSampleCount[] BurstSampleCount { get; }

        void StartBurstMeasure(CBurstConfig config);

        void StartCurrentBurstMeasure(CBurstConfig config);
    }
}

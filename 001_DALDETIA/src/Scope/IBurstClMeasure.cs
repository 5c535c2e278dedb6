/*
 * Declares contactless RF burst measurement. It exposes the RF triggers and the trigger delay
 * bounds a caller can choose from, a frame pattern and mask to trigger on, and starting a burst
 * from a CBurstClConfig. It also offers voltage range selection and analogue measurements for a
 * card type and data rate, with an option to download a file to filePath.
 */
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Scope.MeasurementResult;

namespace DALDETIA.Scope
{
    /// <summary>
    /// Interface defining burst measure in contactless
    /// </summary>
    public interface IBurstClMeasure
    {
        /// <summary>
        /// Return the RF triggers available
        /// </summary>
        ERfMeasureTrigger[] RfTriggersAvailable { get; }

        string TriggerBurstFramePattern { get; set; }

        string TriggerBurstFrameMask { get; set; }

        void StartRfBurstMeasure(CBurstClConfig config);

        int TriggerDelayMin { get; }

        int TriggerDelayMax { get; }

        AnalogueMeasurementResult PerformAnalogueMeasurement(EAdvancedAnalogMeasurement measurementType, EClCardType cardType,
                                                             EClDataRateRx dataRate, bool downloadFile, string filePath);

        void SelectRange(EVoltRange range);
    }
}

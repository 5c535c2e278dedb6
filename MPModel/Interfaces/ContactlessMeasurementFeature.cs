/*
 * Records which measurements and settings a contactless coupler supports, as boolean flags that
 * start false and lists that start empty.
 */
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Scope.MeasurementResult;
using DALDETIA.Test.ResonanceFrequency;

namespace MPModel.Interfaces
{
    /// <summary>
    /// Measurements that a contactless coupler supports; everything is off and every list empty
    /// until the coupler declares it.
    /// </summary>
    public class ContactlessMeasurementFeature
    {
        public bool AdvancedAnalogMeasurementAvailable { get; set; }

        public bool BurstInSequencerSupported { get; set; }

        public bool ModulationShapeAvalaible { get; set; }

        public bool PiccDataRateMeasurementAvailable { get; set; }

        public bool RfCarrierFrequencyAutoAvailable { get; set; }

        public bool RfCarrierFrequencyMeasurementAvailable { get; set; }

        public bool S11MeasurementAvailable { get; set; }

        public bool SelectModulationGenerationAvalaible { get; set; }

        public bool VdcMeasurementAvalaible { get; set; }

        public bool VoltagePeakStepSupported { get; set; }

        public bool VovMeasurementAvalaible { get; set; }

        /// <summary>
        /// Get-only, so the list is filled in place with Add and can never be swapped for another
        /// instance or set to null.
        /// </summary>
        public List<MeasurementParameters> ResonanceFrequencyParametersSupported { get; } = new List<MeasurementParameters>();

        /// <summary>
        /// Also get-only: fill it in place, since the reference stays the one created here.
        /// </summary>
        public List<EAdvancedAnalogMeasurement> SupportedAdvancedAnalogMeasurement { get; } = new List<EAdvancedAnalogMeasurement>();

        /// <summary>
        /// Unlike the two lists above, this one and the next two have setters, so a caller may
        /// replace the list, or set it to null, after construction.
        /// </summary>
        public List<EClCardType> SupportedCardType { get; set; } = new List<EClCardType>();

        public List<EModulationGeneration> SupportedModulationGeneration { get; set; } = new List<EModulationGeneration>();

        public List<EVoltRange> SupportedVoltRange { get; set; } = new List<EVoltRange>();
    }
}

/*
 * Starts contactless RF burst measurements and analogue measurements for a TCL3 device. It does
 * this by forwarding each request to a shared CComMeasure. The constructor fixes the delay limits
 * once, from the device's driver and module versions, and sets the trigger frame pattern and mask
 * to empty. StartRfBurstMeasure then uses the frame-filtered overload only when both pattern and
 * mask have been set. The remaining methods pass their arguments straight through to the same
 * CComMeasure.
 */
namespace DALDETIA.Scope.Burst
{
    using System;
    using System.Collections.Generic;
    using Scope;
    using MPModel.Enums;
    using MPModel.Exceptions;
    using MPModel.Tools.MpatFormat;
    using DALDETIA.CyriRia;
    using DALDETIA.CyriRia.Enumeration;
    using DALDETIA.CyriRia.Enumeration.ContactLess;
    using DALDETIA.Tools;
    using DALDETIA.Scope.MeasurementResult;

    /// <summary>
    /// Burst Contactless Measure Class for TCL3
    /// </summary>
    public class TCL3BurstClMeasure
        :
            IBurstClMeasure
    {
        /// <summary>
        /// Version of driver from which negative delay is supported
        /// </summary>
        private const string MinDriverNegativeDelay = "1.07";

        // Version of spy fpga from which negative delay is supported
        private const Int32 MinFpgaNegativeDelay = 10;

        // Value in µs
        private const int MaxDelayTrigger = 120000000;

        // Value in µs
        private const int MinOldDelayTrigger = 0;

        // Value in µs
        private const int MinNegativeDelayTrigger = -1900000;

        /// <summary>
        /// Every measurement call goes through this one object; it is never reassigned after
        /// construction.
        /// </summary>
        protected readonly CComMeasure Com;

        private readonly ERfMeasureTrigger[] _rfEventModesAvailable;

        /// <summary>
        /// Initializes a new instance of the <see cref="TCL3BurstClMeasure" /> class.
        /// </summary>
        /// <param name="comMeasure">The COM measure.</param>
        /// <param name="rfEventModesAvailable">The rf event modes available.</param>
        /// <param name="tcl3">The TCL3.</param>
        public TCL3BurstClMeasure(CComMeasure comMeasure, ERfMeasureTrigger[] rfEventModesAvailable , IDB tcl3)
        {
            Com = comMeasure;
            _rfEventModesAvailable = rfEventModesAvailable;
            // Empty pattern and mask by default mean StartRfBurstMeasure uses the unfiltered
            // overload until a caller sets both.
            TriggerBurstFramePattern = String.Empty;
            TriggerBurstFrameMask = String.Empty;

            // Must run in the constructor because TriggerDelayMin and TriggerDelayMax have private
            // setters and are set nowhere else.
            SetTriggerDelayMinMax(tcl3);
        }

        /// <summary>
        /// Sets the trigger delay min max.
        /// </summary>
        /// <param name="tcl3">The tcl3.</param>
        private void SetTriggerDelayMinMax(IDB tcl3)
        {
            // The negative minimum is chosen when no device or version is given, or when the
            // comparer returns zero or more for "1.07" against DriverVersion and ModuleConfig is
            // at least 10. For example, a device with ModuleConfig 9 falls to the else branch,
            // whatever its driver version.
            if (tcl3 == null || tcl3.Version == null
                || ((tcl3.Version != null) && tcl3.Version != null && DALDETIA.Tools.CVersionComparer.CompareCouplerDriverVersion(MinDriverNegativeDelay, tcl3.Version.DriverVersion) >= 0
                    && MinFpgaNegativeDelay <= tcl3.Version.ModuleConfig))
            {
                // The lower limit becomes -1900000 µs, so the trigger may be set to fire before
                // the detected event.
                TriggerDelayMin = MinNegativeDelayTrigger;
            }
            else
            {
                TriggerDelayMin = MinOldDelayTrigger;
            }

            // The maximum is 120000000 µs in both branches; only the minimum depends on the
            // version.
            TriggerDelayMax = MaxDelayTrigger;
        }

        public ERfMeasureTrigger[] RfTriggersAvailable
        {
            get { return _rfEventModesAvailable; }
        }

        public String TriggerBurstFramePattern { get; set; }

        public String TriggerBurstFrameMask { get; set; }

        public void StartRfBurstMeasure(CBurstClConfig config)
        {
            // GlobalConfig is dereferenced for trigger and delay, so both config and
            // config.GlobalConfig must be non-null.
            if (config == null || config.GlobalConfig == null)
            {
                throw new CMPException(EErrorCode.ARGUMENT_NULL, "CBurstClMeasure", "StartRfBurstMeasure");
            }
            // Both strings must be non-null and non-empty; if only one is set, the measurement
            // starts without a frame filter.
            if (!String.IsNullOrEmpty(TriggerBurstFramePattern) && !String.IsNullOrEmpty(TriggerBurstFrameMask))
            {   
                // The last argument is the constant 0 here, not a value from GlobalConfig; Delay
                // is forwarded unchecked against TriggerDelayMin and TriggerDelayMax.
                Com.StartRfMeasure(config.GlobalConfig.RfTrigger, config.GlobalConfig.Delay, this.TriggerBurstFramePattern, this.TriggerBurstFrameMask, 0);
            }
            else
            {
                Com.StartRfMeasure(config.GlobalConfig.RfTrigger, config.GlobalConfig.Delay, 0);
            }
        }

        public int TriggerDelayMin { get; private set; }

        public int TriggerDelayMax { get; private set; }

        /// <summary>
        /// Takes trigger and delay directly and never applies the frame pattern or mask, even when
        /// they are set.
        /// </summary>
        public void StartRfBurstMeasure(ERfMeasureTrigger rfMeasureTrigger, int delay)
        {
            Com.StartRfMeasure(rfMeasureTrigger, delay, 0);
        }

        public AnalogueMeasurementResult PerformAnalogueMeasurement(EAdvancedAnalogMeasurement measurementType, EClCardType cardType, EClDataRateRx dataRate, Boolean downloadFile, String filePath)
        {
            // The result object is created first because its Parameter tells the device which
            // measurement to run.
            AnalogueMeasurementResult result = AdvancedMeasurementFactory.GetAnalogueMeasurementResult(measurementType, cardType, dataRate);
            List<int> measurements = Com.PerformAnalogMeasurement(result.Parameter, cardType, dataRate, downloadFile, filePath);
            // The raw integer list from the device is handed to the result object, which
            // interprets it for the chosen measurement type.
            result.SetResult(measurements);
            return result;
        }

        public Signal DownloadSignalFile(int pointNumber, string destinationFilePath, bool overwrite = true)
        {
            return Com.DownloadSignalFile(pointNumber, destinationFilePath, overwrite);
        }

        #region IBurstClMeasure Members

        public void SelectRange(EVoltRange range)
        {
            Com.SelectRange(range);
        }

        public uint GetDataRate(EClCardType cardType)
        {
            return Com.GetDataRate(cardType);
        }

        public uint GetVdcIn(uint duration)
        {
            return Com.GetVdcIn(duration);
        }

        #endregion
    }
}

/*
 * Starts contactless RF burst measurements through a CComMeasure, using fixed delay limits of 0 to
 * 150000 µs. If both a trigger frame pattern and mask are set, the filtered start overload is
 * used; otherwise the plain overload is used. Unlike the TCL3 variant, it forwards
 * GlobalConfig.Count to the device.
 */
namespace DALDETIA.Scope
{
    using System;
    using System.Collections.Generic;
    using DALDETIA.CyriRia;
    using DALDETIA.CyriRia.Enumeration;
    using DALDETIA.CyriRia.Enumeration.ContactLess;
    using MPModel.Enums;
    using MPModel.Exceptions;
    using DALDETIA.Scope.MeasurementResult;
    public class CBurstClMeasure : IBurstClMeasure
    {
        /// <summary>
        /// Held as given by the caller; RfTriggersAvailable returns this same array.
        /// </summary>
        private readonly ERfMeasureTrigger[] _rfTriggersAvailable;

        // Value in µs
        private const int MaxDelayTrigger = 150000;

        // Value in µs
        private const int MinDelayTrigger = 0;

        protected CComMeasure _com;

        public CBurstClMeasure(CComMeasure comMeasure, ERfMeasureTrigger[] rfTriggerAvailable)
        {
            _com = comMeasure;
            _rfTriggersAvailable = rfTriggerAvailable;
            TriggerBurstFramePattern = String.Empty;
            TriggerBurstFrameMask = String.Empty;
        }

        #region IBurstClMeasure Members

        public String TriggerBurstFramePattern { get; set; }

        public String TriggerBurstFrameMask { get; set; }

        public ERfMeasureTrigger[] RfTriggersAvailable
        {
            get { return _rfTriggersAvailable; }
        }

        /// <summary>
        /// Virtual so a derived class can change how the start request is built; the null checks on
        /// config and GlobalConfig come before any device call.
        /// </summary>
        public virtual void StartRfBurstMeasure(CBurstClConfig config)
        {
            if (config == null || config.GlobalConfig == null)
            {
                throw new CMPException(EErrorCode.ARGUMENT_NULL, "CBurstClMeasure", "StartRfBurstMeasure");
            }
            // The filter applies only when both strings are non-empty; the constructor leaves them
            // empty.
            if (!String.IsNullOrEmpty(TriggerBurstFramePattern) && !String.IsNullOrEmpty(TriggerBurstFrameMask))
            {   
                // GlobalConfig.Count goes as the last argument in both branches.
                _com.StartRfMeasure(config.GlobalConfig.RfTrigger, config.GlobalConfig.Delay, this.TriggerBurstFramePattern, this.TriggerBurstFrameMask, config.GlobalConfig.Count);
            }
            else
            {
                _com.StartRfMeasure(config.GlobalConfig.RfTrigger, config.GlobalConfig.Delay, config.GlobalConfig.Count);
            }
        }

        /// <summary>
        /// Constant limits: they do not depend on any device version, and StartRfBurstMeasure does
        /// not check Delay against them.
        /// </summary>
        public int TriggerDelayMin
        {
            get { return MinDelayTrigger; }
        }

        public int TriggerDelayMax
        {
            get { return MaxDelayTrigger; }
        }

        /// <summary>
        /// Same flow as the TCL3 class: build the result for the measurement type, run the
        /// measurement with its Parameter, then store the returned values in the result.
        /// </summary>
        public AnalogueMeasurementResult PerformAnalogueMeasurement(EAdvancedAnalogMeasurement measurementType, EClCardType cardType, EClDataRateRx dataRate, Boolean downloadFile, String filePath)
        {
            AnalogueMeasurementResult result = AdvancedMeasurementFactory.GetAnalogueMeasurementResult(measurementType, cardType, dataRate);
            List<int> measurements = _com.PerformAnalogMeasurement(result.Parameter, cardType, dataRate, downloadFile, filePath);
            result.SetResult(measurements);
            return result;
        }

        public void SelectRange(EVoltRange range)
        {
            _com.SelectRange(range);
        }
        #endregion
    }
}

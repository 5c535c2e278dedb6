/*
 * Describes the limits a device offers for contact burst measures and starts those measures
 * through a CComMeasure. The three constructors differ only in how many limits they fill in;
 * limits that are not given keep zero or null, and callers read them back through read-only
 * properties. The two start methods check the config, then choose a CComMeasure overload or fixed
 * arguments depending on EnableSamplingDetails.
 */
namespace DALDETIA.Scope
{
    using System;
    using DALDETIA.CyriRia;
    using DALDETIA.CyriRia.Enumeration;

    /// <summary>
    ///     Base class for burst measures
    /// </summary>
    public class CBurstMeasure : IBurstMeasure
    {
        /// <summary>
        /// Set only by the longest constructor; null when either of the others is used.
        /// </summary>
        private readonly CBurstSampleCount[] _burstSampleCount;

        private readonly CMeasurePin[] _currentPinAvailable;

        private readonly int _maxDelay;

        private readonly int _maxSamplingPeriod;

        private readonly int _minSamplingPeriod;

        private readonly int _mindelay;

        private readonly int[] _periodAvailable;

        private readonly int[] _sampleNbAvailable;

        private readonly EMeasureTrigger[] _triggerAvailable;

        private readonly ESpyTriggerOut[] _triggerOutAvailable;

        private readonly CMeasurePin[] _voltagePinAvailable;

        protected CComMeasure _com;

        /// <summary>
        /// Leaves every limit zero or null; _periodAvailable and the sampling-period bounds are not
        /// assigned and keep their defaults.
        /// </summary>
        public CBurstMeasure(CComMeasure comMeasure)
        {
            _com = comMeasure;
            _maxDelay = 0;
            _mindelay = 0;
            _sampleNbAvailable = null;
            _triggerAvailable = null;
            _triggerOutAvailable = null;
            _currentPinAvailable = null;
            _voltagePinAvailable = null;
            TriggerBurstFramePattern = String.Empty;
            TriggerBurstFrameMask = String.Empty;
        }

        /// <summary>
        /// Fills delay, sample, trigger and pin limits, but leaves MinSamplingPeriod and
        /// MaxSamplingPeriod at 0 and BurstSampleCount null.
        /// </summary>
        public CBurstMeasure(CComMeasure comMeasure, int minDelay, int maxDelay, int[] sampleNbAvailable, int[] periodAvailable, EMeasureTrigger[] triggerAvailable,
            ESpyTriggerOut[] triggerOutAvailable, CMeasurePin[] currentPinAvailable, CMeasurePin[] voltagePinAvailable)
        {
            _com = comMeasure;
            _maxDelay = maxDelay;
            _mindelay = minDelay;
            _sampleNbAvailable = sampleNbAvailable;
            _periodAvailable = periodAvailable;
            _triggerAvailable = triggerAvailable;
            _triggerOutAvailable = triggerOutAvailable;
            _currentPinAvailable = currentPinAvailable;
            _voltagePinAvailable = voltagePinAvailable;
            TriggerBurstFramePattern = String.Empty;
            TriggerBurstFrameMask = String.Empty;
        }

        /// <summary>
        /// The only constructor that sets all limits, including the sampling-period bounds and
        /// burst sample counts.
        /// </summary>
        public CBurstMeasure(CComMeasure comMeasure, int minDelay, int maxDelay, int[] sampleNbAvailable, int[] periodAvailable, EMeasureTrigger[] triggerAvailable,
            ESpyTriggerOut[] triggerOutAvailable, CMeasurePin[] currentPinAvailable, CMeasurePin[] voltagePinAvailable, int minSamplingPeriod, int maxSamplingPeriod, CBurstSampleCount[] burstSampleCount)
        {
            _com = comMeasure;
            _maxDelay = maxDelay;
            _mindelay = minDelay;
            _sampleNbAvailable = sampleNbAvailable;
            _periodAvailable = periodAvailable;
            _triggerAvailable = triggerAvailable;
            _triggerOutAvailable = triggerOutAvailable;
            _currentPinAvailable = currentPinAvailable;
            _voltagePinAvailable = voltagePinAvailable;
            _minSamplingPeriod = minSamplingPeriod;
            _maxSamplingPeriod = maxSamplingPeriod;
            _burstSampleCount = burstSampleCount;
            TriggerBurstFramePattern = String.Empty;
            TriggerBurstFrameMask = String.Empty;
        }

        public string TriggerBurstFramePattern { get; set; }

        public string TriggerBurstFrameMask { get; set; }

        /// <summary>
        /// These properties return the stored arrays as they were given to the constructor.
        /// </summary>
        public EMeasureTrigger[] TriggerAvailable
        {
            get { return _triggerAvailable; }
        }

        public ESpyTriggerOut[] TriggerOutAvailable
        {
            get { return _triggerOutAvailable; }
        }

        public int MaxDelay
        {
            get { return _maxDelay; }
        }

        public int MinDelay
        {
            get { return _mindelay; }
        }

        public int[] SampleNbAvailable
        {
            get { return _sampleNbAvailable; }
        }

        public int[] PeriodAvailable
        {
            get { return _periodAvailable; }
        }

        public CMeasurePin[] CurrentPinAvailable
        {
            get { return _currentPinAvailable; }
        }

        public CMeasurePin[] VoltagePinAvailable
        {
            get { return _voltagePinAvailable; }
        }

        public int MinSamplingPeriod
        {
            get { return _minSamplingPeriod; }
        }

        public int MaxSamplingPeriod
        {
            get { return _maxSamplingPeriod; }
        }

        public CBurstSampleCount[] BurstSampleCount
        {
            get { return _burstSampleCount; }
        }

        /// <summary>
        /// Virtual so a derived class can replace how the start request is built.
        /// </summary>
        public virtual void StartBurstMeasure(CBurstConfig config)
        {

            // PinConfig must be non-null even though only GlobalConfig values are sent to the
            // device.
            if (config == null || config.PinConfig == null || config.GlobalConfig == null)
            {

                throw new MPModel.Exceptions.CMPException(MPModel.Enums.EErrorCode.ARGUMENT_NULL, "CBurstMeasure", "StartBurstMeasure");
            }

            // When sampling details are enabled, BurstSampleWidth and SamplingPeriod are also
            // sent; otherwise the shorter overload is called and those two settings are ignored.
            if (config.GlobalConfig.EnableSamplingDetails)
            {
                _com.StartBurstMeasures(config.GlobalConfig.pinBurstVoltage, config.GlobalConfig.pinBurstCurrent, config.GlobalConfig.Range, config.GlobalConfig.Trigger, config.GlobalConfig.Delay, config.GlobalConfig.StartBitCount, config.GlobalConfig.BurstSampleWidth, config.GlobalConfig.SamplingPeriod);
            }
            else
            {
                _com.StartBurstMeasures(config.GlobalConfig.pinBurstVoltage, config.GlobalConfig.pinBurstCurrent, config.GlobalConfig.Range, config.GlobalConfig.Trigger, config.GlobalConfig.Delay, config.GlobalConfig.StartBitCount);
            }
        }

        /// <summary>
        /// Starts a current-only burst; no pin values from the config are passed, and the first
        /// argument is always 0.
        /// </summary>
        public virtual void StartCurrentBurstMeasure(CBurstConfig config)
        {
            if (config == null || config.PinConfig == null || config.GlobalConfig == null)
            {
                throw new MPModel.Exceptions.CMPException(MPModel.Enums.EErrorCode.ARGUMENT_NULL, "CBurstMeasure", "StartCurrentBurstMeasure");
            }

            // Note the argument order differs from StartBurstMeasures: StartBitCount comes last
            // here.
            if (config.GlobalConfig.EnableSamplingDetails)
            {
                _com.StartCurrentBurst(0, config.GlobalConfig.Range, config.GlobalConfig.Trigger, config.GlobalConfig.Delay, config.GlobalConfig.BurstSampleWidth, config.GlobalConfig.SamplingPeriod, config.GlobalConfig.StartBitCount);
            }
            else
            {
                // Without sampling details, the config's width and period are replaced by
                // MPBURST_SAMPLE_COUNT_1 and 25000000.
                _com.StartCurrentBurst(0, config.GlobalConfig.Range, config.GlobalConfig.Trigger, config.GlobalConfig.Delay, EBurstSampleCount.MPBURST_SAMPLE_COUNT_1, 25000000, config.GlobalConfig.StartBitCount);
            }
        }
    }
}

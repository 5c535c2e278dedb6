/*
 * Holds the settings for a contact burst measurement: a CMeasureConfig with defaults, an enabled
 * flag and a list of per-pin settings. Changes made on the inner CMeasureConfig are relayed as
 * this object's own PropertyChanged events, with the property name prefixed by "GlobalConfig.".
 * Replacing GlobalConfig moves that subscription from the old object to the new one.
 */
namespace DALDETIA.Scope
{
    using System;
    using System.Collections.Generic;
    using DALDETIA.CyriRia;
    using DALDETIA.CyriRia.Enumeration;
    using DALDETIA.SmartCard;
    using DALDETIA.Tools;

    /// <summary>
    ///     Configuration parameters of burst measure
    /// </summary>
    public class CBurstConfig
    {
        private const int DEFAULT_SAMPLE_PERIOD = 40;

        private const EMeasureTrigger DEFAULT_TRIGGER = EMeasureTrigger.DEFAULT_TRIGGER;

        private const int DEFAULT_DELAY = 0;

        private const EPin DEFAULT_PIN = EPin.PIN_C1;

        private const EPin DEFAULT_PIN_MEAS_BURST_VOLTAGE = EPin.MEAS_BURST_VOLTAGE_NONE;

        private const EPin DEFAULT_PIN_MEAS_BURST_CURRENT = EPin.MEAS_BURST_CURRENT_NONE;

        /// <summary>
        /// 0x10000 is 65536 samples.
        /// </summary>
        private const int DEFAULT_SAMPLE_NB = 0x10000;

        private const ESpyTriggerOut DEFAULT_TRIGGER_OUT = ESpyTriggerOut.DEFAULT_SPY_TRIGGER_OUT;

        private const int DEFAULT_START_BIT_COUNT = 0;

        /// <summary>
        /// Public so other code can read the default sampling periods; 20 is what the constructor
        /// applies.
        /// </summary>
        public const int DEFAULT_SAMPLING_PERIOD = 20;
        public const int DEFAULT_SAMPLING_PERIOD_C1 = 40;

        public const EBurstSampleCount DEFAULT_BURST_SAMPLE_COUNT = EBurstSampleCount.MPBURST_SAMPLE_COUNT_2;

        private const bool DEFAULT_ENABLE_SAMPLING_DETAILS = false;

        /// <summary>
        /// Always non-null after construction; replaced only through the GlobalConfig setter.
        /// </summary>
        private CMeasureConfig m_config = null;
        private bool m_enabled = false;

        public CBurstConfig()
        {

            this.m_config = new CMeasureConfig();
            // The relay handler is attached before the defaults are written below; during
            // construction nothing can have subscribed to this object yet, so the events those
            // writes raise reach no listener.
            this.m_config.PropertyChanged += new EventHandler<CStringEventArgs>(this.m_config_PropertyChanged);
            PinConfig = new List<CBurstPinConfig>();

            // Only values that differ from the field defaults raise events; Delay stays 0, so its
            // setter changes nothing and its clamping rules do not come into play here.
            this.m_config.SamplePeriod = DEFAULT_SAMPLE_PERIOD;
            this.m_config.Trigger = DEFAULT_TRIGGER;
            this.m_config.Delay = DEFAULT_DELAY;
            this.m_config.Pin = DEFAULT_PIN;
            this.m_config.SampleNb = DEFAULT_SAMPLE_NB;
            this.m_config.Range = ECurrentRange.CURRENT_RANGE_DEFAULT;
            this.m_config.pinBurstVoltage = DEFAULT_PIN_MEAS_BURST_VOLTAGE;
            this.m_config.pinBurstCurrent = DEFAULT_PIN_MEAS_BURST_CURRENT;
            this.m_config.TriggerOut = DEFAULT_TRIGGER_OUT;
            this.m_config.StartBitCount = DEFAULT_START_BIT_COUNT;
            this.m_config.BurstSampleWidth = DEFAULT_BURST_SAMPLE_COUNT;
            // BurstSampleWidth is set before this line; that matters because the CMeasureConfig
            // Delay setter clamps negative delays according to the current width.
            this.m_config.SamplingPeriod = DEFAULT_SAMPLING_PERIOD;
            this.m_config.EnableSamplingDetails = DEFAULT_ENABLE_SAMPLING_DETAILS;
        }

        public bool Enabled
        {
            get { return this.m_enabled; }
            set
            {
                // Setting the same value raises no event.
                if (this.m_enabled != value)
                {
                    this.m_enabled = value;
                    OnPropertyChanged(new CStringEventArgs("Enabled"));
                }   
            }
        }

        public CMeasureConfig GlobalConfig
        {
            get { return this.m_config; }
            set
            {
                // Reference comparison, since CMeasureConfig does not overload the operator:
                // assigning the same instance does nothing.
                if (this.m_config != value)
                {
                    if (this.m_config != null)
                    {
                        this.m_config.PropertyChanged -= m_config_PropertyChanged;
                    }

                    this.m_config = value;
                    // The new value must not be null, because it is dereferenced here to
                    // subscribe.
                    this.m_config.PropertyChanged += m_config_PropertyChanged;
                    OnPropertyChanged(new CStringEventArgs("GlobalConfig"));
                }
            }
        }

        /// <summary>
        /// Starts as an empty list; CBurstMeasure rejects a config whose PinConfig is null.
        /// </summary>
        public List<CBurstPinConfig> PinConfig { get; set; }

        public event EventHandler<CStringEventArgs> PropertyChanged;
        protected void OnPropertyChanged(CStringEventArgs e)
        {
            EventHandler<CStringEventArgs> handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Example: a change of Delay on the inner config is raised here as "GlobalConfig.Delay".
        /// </summary>
        private void m_config_PropertyChanged(object sender, CStringEventArgs e)
        {
            OnPropertyChanged(new CStringEventArgs("GlobalConfig." + e.PropertyName));
        }
    }
}

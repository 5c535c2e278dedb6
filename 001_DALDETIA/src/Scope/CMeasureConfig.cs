namespace DALDETIA.Scope
{
    using DALDETIA.CyriRia;
    using DALDETIA.SmartCard;
    using DALDETIA.Tools;
    using DALDETIA.CyriRia.Enumeration;

    /// <summary>
    /// Configuration parameters of a measure
    /// </summary>
    public class CMeasureConfig
    {
        private EPin m_pin;

        private ECurrentRange m_range;

        private EMeasureTrigger m_trigger;

        /// <summary>
        /// Hardware delay of the measurement r.t. burst detection signal at spy reader frequency = 250 MHz (4 ns).
        /// </summary>
        private int m_delay;

        private int m_sampleNb;

        private int m_samplePeriod;

        private EPin m_pinBurstVoltage;

        private EPin m_pinBurstCurrent;

        private ESpyTriggerOut m_triggerOut;

        private int m_startBitCount;

        private bool m_enableSamplingDetails;

        private int m_SamplingPeriod;

        private EBurstSampleCount m_BurstSampleWidth;

        private ERfMeasureTrigger _rfTrigger;

        /// <summary>
        /// Measurement trigger.
        /// </summary>
        public ERfMeasureTrigger RfTrigger
        {
            get
            {
                return this._rfTrigger;
            }

            set
            {
                if (this._rfTrigger != value)
                {
                    this._rfTrigger = value;
                    this.OnPropertyChanged(new CStringEventArgs("RfTrigger"));
                }
            }
        }

        /// <summary>
        /// Pin to measure: EPin.PIN_C1..
        /// </summary>
        public EPin Pin
        {
            get
            {
                return this.m_pin;
            }

            set
            {
                if (this.m_pin != value)
                {
                    this.m_pin = value;
                    OnPropertyChanged(new CStringEventArgs("Pin"));
                }   
            }
        }

        /// <summary>
        /// Measurement range: ECurrentRange.CURRENT_RANGE_1..
        /// </summary>
        public ECurrentRange Range
        {
            get
            {
                return this.m_range;
            }

            set
            {
                if (this.m_range != value)
                {
                    this.m_range = value;
                    OnPropertyChanged(new CStringEventArgs("Range"));
                } 
            }
        }

        /// <summary>
        /// Measurement trigger.
        /// </summary>
        public EMeasureTrigger Trigger
        {
            get
            {
                return this.m_trigger;
            }

            set
            {
                if (this.m_trigger != value)
                {
                    this.m_trigger = value;
                    OnPropertyChanged(new CStringEventArgs("Trigger"));
                } 
            }
        }

        /// <summary>
        /// Measurement delay, in µs.
        /// </summary>
        public int Delay
        {
            get
            {
                return this.m_delay;
            }

            set
            {
                if (this.m_delay != value)
                {
                    // Delay rules depend on the current width. Negative delays are allowed only
                    // for COUNT_1 and COUNT_2, and other widths force them to 0.
                    if (value < 0 
                        && this.m_BurstSampleWidth != EBurstSampleCount.MPBURST_SAMPLE_COUNT_1
                        && this.m_BurstSampleWidth != EBurstSampleCount.MPBURST_SAMPLE_COUNT_2)
                    {
                        // Delay supporded only for MPBURST_SAMPLE_COUNT_1 and MPBURST_SAMPLE_COUNT_2 sample widths
                        m_delay = 0;
                    }
                    else if(value < -5242880
                        && this.m_BurstSampleWidth == EBurstSampleCount.MPBURST_SAMPLE_COUNT_2)
                    {
                        m_delay = -5242880;
                    }
                    else
                    {
                       // Positive delays are stored as is, with no upper bound.
                       m_delay = value; 
                    }

                    // Raised even when clamping leaves the stored value unchanged, for example -5
                    // to 0 when the delay was already 0.
                    OnPropertyChanged(new CStringEventArgs("Delay"));
                }
            }
        }

        /// <summary>
        /// Number of samples to compact as one: 0 for standard acquisition, 2..4096 for peak detector..
        /// </summary>
        public int SampleNb
        {
            get
            {
                return this.m_sampleNb;
            }

            set
            {
                if (this.m_sampleNb != value)
                {
                    this.m_sampleNb = value;
                    OnPropertyChanged(new CStringEventArgs("SampleNb"));
                }
            }
        }

        /// <summary>
        /// Sampling period of burst frame, in units 1/8MHz.
        /// </summary>
        public int SamplePeriod
        {
            get
            {
                return this.m_samplePeriod;
            }

            set
            {
                if (this.m_samplePeriod != value)
                {
                    this.m_samplePeriod = value;
                    OnPropertyChanged(new CStringEventArgs("SamplePeriod"));
                }
            }
        }

        /// <summary>
        /// Pin to measure current: EPin.MEAS_BURST_CURRENT_NONE..
        /// </summary>
        public EPin pinBurstCurrent
        {
            get
            {
                return this.m_pinBurstCurrent;
            }

            set
            {
                // Compares through the getter. The effect is the same as comparing the field.
                if (this.pinBurstCurrent != value)
                {
                    this.m_pinBurstCurrent = value;
                    OnPropertyChanged(new CStringEventArgs("pinBurstCurrent"));
                }
            }
        }

        /// <summary>
        /// Pin to measure voltage: EPin.MEAS_BURST_VOLTAGE_NONE..
        /// </summary>
        public EPin pinBurstVoltage
        {
            get
            {
                return this.m_pinBurstVoltage;
            }

            set
            {
                if (this.pinBurstVoltage != value)
                {
                    this.m_pinBurstVoltage = value;
                    OnPropertyChanged(new CStringEventArgs("pinBurstVoltage"));
                }
            }
        }

        /// <summary>
        /// Trigger signal choice: 
        /// ESpyTriggerOut.ESpyTriggerOut.SPY_TRIGGER_OUT_PIC = signal sent to Picopress
        /// ESpyTriggerOut.SPY_TRIGGER_OUT_COMMAND = Command C3f04 signal sent to Picopress.
        /// </summary>
        public ESpyTriggerOut TriggerOut
        {
            get
            {
                return this.m_triggerOut;
            }

            set
            {
                if (this.m_triggerOut != value)
                {
                    this.m_triggerOut = value;
                    OnPropertyChanged(new CStringEventArgs("TriggerOut"));
                }
            }
        }

        /// <summary>
        /// Count number of burst start bits (0 = no condition, n = datas from start (from 1)+n to stop).
        /// </summary>
        public int StartBitCount
        {
            get
            {
                return this.m_startBitCount;
            }

            set
            {
                if (this.m_startBitCount != value)
                {
                    this.m_startBitCount = value;
                    OnPropertyChanged(new CStringEventArgs("StartBitCount"));
                }
            }
        }

        /// <summary>
        /// Sampling period of points to send to PC during a burst measure, in units 1/clock MHz
        /// </summary>
        public int SamplingPeriod
        {
            get { return this.m_SamplingPeriod; }
            
            set 
            {
                 if (this.m_SamplingPeriod != value)
                {
                    this.m_SamplingPeriod = value;
                    OnPropertyChanged(new CStringEventArgs("SamplingPeriod"));
                }
            }
        }

        /// <summary>
        /// Sampling width of points to send to PC during a burst measure
        /// </summary>
        public EBurstSampleCount BurstSampleWidth
        {
            get { return this.m_BurstSampleWidth; }

            set
            {
                if (this.m_BurstSampleWidth != value)
                {
                    // The width is stored and announced before Delay is adjusted, so listeners see
                    // "BurstSampleWidth" and then possibly "Delay".
                    this.m_BurstSampleWidth = value;
                    OnPropertyChanged(new CStringEventArgs("BurstSampleWidth"));
                    // Delay supported only for MPBURST_SAMPLE_COUNT_1 and MPBURST_SAMPLE_COUNT_2 sample widths
                    if (value != EBurstSampleCount.MPBURST_SAMPLE_COUNT_1 && value != EBurstSampleCount.MPBURST_SAMPLE_COUNT_2 && Delay < 0)
                    {
                        Delay = 0;
                    }
                    else if (value != EBurstSampleCount.MPBURST_SAMPLE_COUNT_1
                        && Delay < -5242880)
                    {
                        Delay = -5242880;
                    }
                }
            }
        }

        /// <summary>
        /// Flag that enables or disables sampling of the scale points to send
        /// </summary>
        public bool EnableSamplingDetails
        {
            get
            {
                return this.m_enableSamplingDetails;
            }

            set
            {
                if (this.m_enableSamplingDetails != value)
                {
                    this.m_enableSamplingDetails = value;
                    OnPropertyChanged(new CStringEventArgs("EnableSamplingDetails"));
                }
            }
        }

        public event System.EventHandler<CStringEventArgs> PropertyChanged;
        protected void OnPropertyChanged(CStringEventArgs e)
        {
            System.EventHandler<CStringEventArgs> handler = PropertyChanged;
            if (handler != null)
            {
                    handler(this, e);
            }
        }
    }
}

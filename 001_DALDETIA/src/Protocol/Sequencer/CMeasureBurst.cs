namespace DALDETIA.Protocol.Sequencer
{
    #region Using directives

    using DALDETIA.Config;
    using DALDETIA.CyriRia;
    using DALDETIA.Protocol.Sequencer.Action;
    using DALDETIA.Scope;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    #endregion Using directives

    /// <summary>
    /// CMeasureBurst.
    /// </summary>
    [CSeqAction(ESeqCategory.Measurement, ESeqAction.MeasureBurst)]
    public class CMeasureBurst : CSeqActionBase, ISequenceAction
    {
        #region Private data declaration

        /// <summary>
        /// The deafult pin value.
        /// </summary>
        private const SmartCard.EPin DEFAULT_PIN = SmartCard.EPin.C1;

        /// <summary>
        /// Default sample count.
        /// </summary>
        private const EBurstSampleCount DEFAULT_BURST_SAMPLE_COUNT = EBurstSampleCount.Sample1;

        /// <summary>
        /// Default period value.
        /// </summary>
        private const int DEFAULT_PERIOD = 20;

        /// <summary>
        /// Period written into the command whenever either the period or the sample count is not
        /// enabled in the frame; the user-set period and sample count are then ignored.
        /// </summary>
        private const int DEFAULT_PERIOD_C1 = 40;

        /// <summary>
        /// pin value.
        /// </summary>
        private SmartCard.EPin m_Pin;

        /// <summary>
        /// voltage pin value.
        /// </summary>
        private SmartCard.EPin m_PinVoltage;

        /// <summary>
        /// period value.
        /// </summary>
        private int m_Period = DEFAULT_PERIOD;

        /// <summary>
        /// sample count value.
        /// </summary>
        private EBurstSampleCount m_SampleCount = DEFAULT_BURST_SAMPLE_COUNT;

        /// <summary>
        /// range value.
        /// </summary>
        private ECurrentRange m_Range;

        /// <summary>
        /// list of available range values.
        /// </summary>
        private List<ECurrentRange> m_RangeAvailable = new List<ECurrentRange>();

        /// <summary>
        /// array of available current pins.
        /// </summary>
        private Scope.CMeasurePin[] m_MeasurePin;

        /// <summary>
        /// array of available voltage pins.
        /// </summary>
        private CMeasurePin[] m_VoltagePin;

        /// <summary>
        /// Enable or not the Sample count value in the frame.
        /// </summary>
        private bool m_enableSampleCount;

        /// <summary>
        /// Available sample count values.
        /// </summary>
        private CyriRia.Enumeration.CBurstSampleCount[] m_SampleCountAvailable;

        /// <summary>
        /// Enable or not the period value in the frame.
        /// </summary>
        private bool m_enablePeriod;

        /// <summary>
        /// Minimum value of period.
        /// </summary>
        private int m_minPeriod;

        /// <summary>
        /// Maximum value of period.
        /// </summary>
        private int m_maxPeriod;

        /// <summary>
        /// Array of burst possible size.
        /// </summary>
        private EBurstSampleCount[] BURST_SIZE = { EBurstSampleCount.Sample1, EBurstSampleCount.Sample2, EBurstSampleCount.Sample3, EBurstSampleCount.Sample4 };

        #endregion Private data declaration

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CMeasureBurst"/> class.
        /// </summary>
        public CMeasureBurst()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CMeasureBurst"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CMeasureBurst(ICoupler coupler)
        {
            // The burst interface supplies the period limits, sample counts and pins; a coupler
            // without it cannot build this step, so the constructor throws.
            var burstObject = coupler.GetScopeInterface(Scope.EScopeInterface.BurstMeasure) as IBurstMeasure;
            if (burstObject != null)
            {
                // Fallback range kept only if the first current pin lists no ranges; it is never
                // added to the available list.
                CyriRia.ECurrentRange range = ECurrentRange.FG_Range_200mA;
                m_minPeriod = burstObject.MinSamplingPeriod;
                m_maxPeriod = burstObject.MaxSamplingPeriod;
                // The period starts at the lowest sampling period the instrument accepts, not at
                // the class default.
                m_Period = burstObject.MinSamplingPeriod;

                m_SampleCountAvailable = burstObject.BurstSampleCount;
                if (m_SampleCountAvailable != null && m_SampleCountAvailable.Length > 0)
                {
                    // Whenever the instrument reports any sample counts, Sample2 is chosen
                    // regardless of which counts it lists.
                    m_SampleCount = EBurstSampleCount.Sample2;
                }

                m_MeasurePin = burstObject.CurrentPinAvailable;
                if (m_MeasurePin != null && m_MeasurePin.Length > 0)
                {
                    // The first reported current pin becomes the default; with no pins the pin
                    // keeps its enum default.
                    m_Pin = m_MeasurePin[0].Pin;
                }

                m_VoltagePin = burstObject.VoltagePinAvailable;
                if (m_VoltagePin != null && m_VoltagePin.Length > 0)
                {
                    // Same rule for the voltage pin: the first reported entry wins, otherwise the
                    // enum default stays.
                    m_PinVoltage = m_VoltagePin[0].Pin;
                }

                // Only the ranges of the first current pin are offered, even though another pin
                // may be selected later.
                if (m_MeasurePin != null && m_MeasurePin.Length > 0 && m_MeasurePin[0].Ranges != null)
                {
                    foreach (var v in m_MeasurePin[0].Ranges)
                    {
                        range = v.Key;
                        m_RangeAvailable.Add(range);
                    }

                    // The selected range ends up as the last key enumerated, so with ranges A, B,
                    // C the default is C.
                    m_Range = range;
                }
            }
            else
            {
                // The exception message carries the parameter name, but it is an
                // ArgumentException, not an ArgumentNullException; a null coupler fails earlier
                // with a NullReferenceException.
                throw new ArgumentException(nameof(coupler));
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the pin.
        /// </summary>
        /// <value>The pin.</value>
        public SmartCard.EPin Pin
        {
            get { return m_Pin; }
            set
            {
                if (m_Pin != value)
                {
                    m_Pin = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the pin.
        /// </summary>
        /// <value>The pin.</value>
        public SmartCard.EPin PinVoltage
        {
            get { return m_PinVoltage; }
            set
            {
                if (m_PinVoltage != value)
                {
                    m_PinVoltage = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the period.
        /// </summary>
        /// <value>The period.</value>
        public int Period
        {
            get { return m_Period; }
            set
            {
                if (m_Period != value)
                {
                    m_Period = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the sample count.
        /// </summary>
        /// <value>The sample count.</value>
        public EBurstSampleCount SampleCount
        {
            get { return m_SampleCount; }
            set
            {
                if (m_SampleCount != value)
                {
                    m_SampleCount = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the range.
        /// </summary>
        /// <value>The range.</value>
        public ECurrentRange Range
        {
            get { return m_Range; }
            set
            {
                if (m_Range != value)
                {
                    m_Range = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the measure pin.
        /// </summary>
        /// <value>The measure pin.</value>
        [XmlIgnore()]
        public Scope.CMeasurePin[] MeasurePin
        {
            get { return m_MeasurePin; }
            set
            {
                if (m_MeasurePin != value)
                {
                    m_MeasurePin = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the voltage pin.
        /// </summary>
        /// <value>The voltage pin.</value>
        [XmlIgnore()]
        public CMeasurePin[] VoltagePin
        {
            get { return m_VoltagePin; }
            set
            {
                if (m_VoltagePin != value)
                {
                    m_VoltagePin = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the range available.
        /// </summary>
        /// <value>The range available.</value>
        [XmlIgnore()]
        public List<ECurrentRange> RangeAvailable
        {
            get { return m_RangeAvailable; }
            set
            {
                if (m_RangeAvailable != value)
                {
                    m_RangeAvailable = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable sample count].
        /// </summary>
        /// <value><c>true</c> if [enable sample count]; otherwise, <c>false</c>.</value>
        public bool EnableSampleCount
        {
            get { return m_enableSampleCount; }
            set
            {
                if (m_enableSampleCount != value)
                {
                    m_enableSampleCount = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable period].
        /// </summary>
        /// <value><c>true</c> if [enable period]; otherwise, <c>false</c>.</value>
        public bool EnablePeriod
        {
            get { return m_enablePeriod; }
            set
            {
                if (m_enablePeriod != value)
                {
                    m_enablePeriod = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the sample count available.
        /// </summary>
        /// <value>The sample count available.</value>
        [XmlIgnore()]
        public CyriRia.Enumeration.CBurstSampleCount[] SampleCountAvailable
        {
            get
            {
                return m_SampleCountAvailable;
            }

            set
            {
                if (m_SampleCountAvailable != value)
                {
                    m_SampleCountAvailable = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimun period.
        /// </summary>
        /// <value>The minimun period.</value>
        [XmlIgnore()]
        public int MinPeriod
        {
            get { return m_minPeriod; }
            set
            {
                if (m_minPeriod != value)
                {
                    m_minPeriod = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximun period.
        /// </summary>
        /// <value>The maximun period.</value>
        [XmlIgnore()]
        public int MaxPeriod
        {
            get { return m_maxPeriod; }
            set
            {
                if (m_maxPeriod != value)
                {
                    m_maxPeriod = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string ISequenceAction.Command
        {
            get
            {
                // Both flags must be set for the user period and sample count to be sent;
                // otherwise a fixed period of 40 and a count of 1 go out.
                if (m_enablePeriod && m_enableSampleCount)
                {
                    // Pins and range are sent as their byte values, the sample count as its int
                    // value; the order pin, period, count, range, voltage pin is the command
                    // layout.
                    return "MEASURE BURST " + (byte)m_Pin + " " + m_Period + " " + (int)m_SampleCount + " " + (byte)m_Range + " " + (byte)m_PinVoltage;
                }

                return "MEASURE BURST " + (byte)m_Pin + " " + DEFAULT_PERIOD_C1 + " " + 1 + " " + (byte)m_Range + " " + (byte)m_PinVoltage;
            }
        }

        #endregion Properties
    }
}

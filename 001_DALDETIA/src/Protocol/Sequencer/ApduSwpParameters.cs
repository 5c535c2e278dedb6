namespace DALDETIA.Protocol.Sequencer
{
    using DALDETIA.Config;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// CParametersSwpThreshold.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.SwpThreshold)]
    public class CParametersSwpThreshold : CSeqActionBase, ISequenceAction
    {
        #region private value

        /// <summary>
        /// Threshold value Max.
        /// </summary>
        private int m_thresHoldMax = 1100000;

        /// <summary>
        /// Threshold value Min.
        /// </summary>
        private int m_thresHoldMin = 1;

        /// <summary>
        /// Threshold value.
        /// </summary>
        private int m_thresHoldValue = 300000;

        #endregion private value

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CParametersSwpThreshold"/> class.
        /// </summary>
        public CParametersSwpThreshold()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CParametersSwpThreshold"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CParametersSwpThreshold(ICoupler coupler)
        {
            // The C6 interface supplies the threshold bounds and current value when it has them.
            var objectInterface = (IConfigInterface)coupler.GetConfigInterface(EConfigInterface.PinC6);
            if (objectInterface != null)
            {
                var threeshold = objectInterface.GetPhysicalParameter(EPhysicalParameter.SwpTresholdCurrent);
                // If the parameter is absent, the field defaults (1 to 1100000, value 300000) stay
                // in place and no exception is thrown.
                if (threeshold != null)
                {
                    m_thresHoldMax = threeshold.MaxiValue;
                    m_thresHoldMin = threeshold.MiniValue;
                    m_thresHoldValue = threeshold.ActualValue;
                    return;
                }
            }
            else
            {
                // Only a missing C6 interface is treated as an invalid coupler.
                throw new System.ArgumentException(nameof(coupler));
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets threshold max.
        /// </summary>
        /// <value>The threshold max.</value>
        [XmlIgnore()]
        public int ThresholdMax
        {
            get
            {
                return m_thresHoldMax;
            }

            // Max and Min are writable but not serialized, so values set here are lost on reload
            // and come back from the instrument or the defaults.
            set
            {
                if (m_thresHoldMax != value)
                {
                    m_thresHoldMax = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets threshold min.
        /// </summary>
        /// <value>The threshold min.</value>
        [XmlIgnore()]
        public int ThresholdMin
        {
            get
            {
                return m_thresHoldMin;
            }

            set
            {
                if (m_thresHoldMin != value)
                {
                    m_thresHoldMin = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the threshold value.
        /// </summary>
        /// <value>The threshold value.</value>
        public int ThresholdValue
        {
            get { return m_thresHoldValue; }
            // The value is not clamped to ThresholdMin or ThresholdMax; checking them is left to
            // the caller.
            set
            {
                if (m_thresHoldValue != value)
                {
                    m_thresHoldValue = value;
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
                // Example: the default gives "PARAMETER SWP_THRESHOLD 300000".
                var frame = "PARAMETER SWP_THRESHOLD " + m_thresHoldValue;
                return frame;
            }
        }

        #endregion Properties
    }

    /// <summary>
    /// CParametersSwpModulation.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.SwpModulation)]
    public class CParametersSwpModulation : CSeqActionBase, ISequenceAction
    {
        #region private data decaration

        /// <summary>
        /// Default max duration.
        /// </summary>
        private const int DEFAULT_STATE_DURATION_MAX = 18000;

        /// <summary>
        /// Default min duration.
        /// </summary>
        private const int DEFAULT_STATE_DURATION_MIN = 18;

        /// <summary>
        /// Default state0 duration.
        /// </summary>
        private const int DEFAULT_STATE_DURATION_STATE0 = 25;

        /// <summary>
        /// Default state1 duration.
        /// </summary>
        private const int DEFAULT_STATE_DURATION_STATE1 = 75;

        /// <summary>
        /// Default time unit.
        /// </summary>
        private const EUnit DEFAULT_STATE_UNIT = EUnit.ns;

        /// <summary>
        /// Duration min value.
        /// </summary>
        private int m_stateDurationMin = DEFAULT_STATE_DURATION_MIN;

        /// <summary>
        /// Duration max value.
        /// </summary>
        private int m_stateDurationMax = DEFAULT_STATE_DURATION_MAX;

        /// <summary>
        /// State0 duration.
        /// </summary>
        private int m_state0Duration = DEFAULT_STATE_DURATION_STATE0;

        /// <summary>
        /// State1 duratin.
        /// </summary>
        private int m_state1Duration = DEFAULT_STATE_DURATION_STATE1;

        /// <summary>
        /// Time unit value.
        /// </summary>
        private EUnit m_unit = DEFAULT_STATE_UNIT;

        #endregion private data decaration

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CParametersSwpModulation"/> class.
        /// </summary>
        public CParametersSwpModulation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CParametersSwpModulation"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CParametersSwpModulation(ICoupler coupler)
        {
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets state duration max.
        /// </summary>
        /// <value>The state duration max.</value>
        [XmlIgnore()]
        public int StateDurationMax
        {
            get
            {
                return m_stateDurationMax;
            }

            set
            {
                if (m_stateDurationMax != value)
                {
                    m_stateDurationMax = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets state duration min.
        /// </summary>
        /// <value>The state duration min.</value>
        [XmlIgnore()]
        public int StateDurationMin
        {
            get
            {
                return m_stateDurationMin;
            }

            set
            {
                if (m_stateDurationMin != value)
                {
                    m_stateDurationMin = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets stage0 duration.
        /// </summary>
        /// <value>The stage0 duration.</value>
        public int State0Duration
        {
            get { return m_state0Duration; }
            // State durations are not checked against the 18 to 18000 bounds here.
            set
            {
                if (m_state0Duration != value)
                {
                    m_state0Duration = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets state1 duration.
        /// </summary>
        /// <value>The state1 duration.</value>
        public int State1Duration
        {
            get { return m_state1Duration; }
            set
            {
                if (m_state1Duration != value)
                {
                    m_state1Duration = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public EUnit unit
        {
            // The property name is lower case and serialized under that name, so renaming it
            // breaks saved sequences.
            get { return m_unit; }
            set
            {
                if (m_unit != value)
                {
                    m_unit = value;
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
                // Example with the defaults: "PARAMETER SWP_MODULATION 25 75 " followed by the int
                // value of EUnit.ns.
                var frame = "PARAMETER SWP_MODULATION " + m_state0Duration + " " + m_state1Duration + " " + (int)m_unit;

                return frame;
            }
        }

        #endregion Properties
    }

    /// <summary>
    /// CParametersSwpBaudRate.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.SwpBaudRate)]
    public class CParametersSwpBaudRate : CSeqActionBase, ISequenceAction
    {
        #region private value

        /// <summary>
        /// Rate max value.
        /// </summary>
        private int m_baudRateMax = 4100000;

        /// <summary>
        /// Rate min value.
        /// </summary>
        private int m_bauRateMin = 49000;

        /// <summary>
        /// Rate value.
        /// </summary>
        private int m_baudRateValue = 212000;

        #endregion private value

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CParametersSwpBaudRate"/> class.
        /// </summary>
        public CParametersSwpBaudRate()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CParametersSwpBaudRate"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CParametersSwpBaudRate(ICoupler coupler)
        {
            // The bounds come from the external baud rate parameter of the C6 interface.
            var objectInterface = (IConfigInterface)coupler.GetConfigInterface(EConfigInterface.PinC6);

            if (objectInterface != null)
            {
                var extbaudrate = objectInterface.GetPhysicalParameter(EPhysicalParameter.SwpBaudrateExt);
                // When the parameter is absent, the defaults 49000 to 4100000 with value 212000
                // are kept.
                if (extbaudrate != null)
                {
                    m_baudRateMax = extbaudrate.MaxiValue;
                    m_bauRateMin = extbaudrate.MiniValue;
                    m_baudRateValue = extbaudrate.ActualValue;
                    return;
                }
            }
            else
            {
                // Only a missing C6 interface makes the coupler invalid.
                throw new System.ArgumentException(nameof(coupler));
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the m_baud rate max.
        /// </summary>
        /// <value>The m_baud rate max.</value>
        [XmlIgnore()]
        public int BauRateMax
        {
            // BauRateMax keeps its spelling because bindings refer to the property name.
            get
            {
                return m_baudRateMax;
            }

            set
            {
                if (m_baudRateMax != value)
                {
                    m_baudRateMax = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the m_baud rate min.
        /// </summary>
        /// <value>The m_baud rate min.</value>
        [XmlIgnore()]
        public int BaudRateMin
        {
            get { return m_bauRateMin; }
            set
            {
                if (m_bauRateMin != value)
                {
                    m_bauRateMin = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the m_baud rate value.
        /// </summary>
        /// <value>The m_baud rate value.</value>
        public int BaudRateValue
        {
            get { return m_baudRateValue; }
            // The value is not clamped to the min and max here.
            set
            {
                if (m_baudRateValue != value)
                {
                    m_baudRateValue = value;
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
                // Example: the default gives "PARAMETER SWP_BAUDRATE 212000".
                string frame = "PARAMETER SWP_BAUDRATE " + m_baudRateValue;
                return frame;
            }
        }

        #endregion Properties
    }
}

namespace DALDETIA.Protocol.Sequencer
{
    using DALDETIA.Config;
    using System;
    using System.Xml.Serialization;
    using DALDETIA.Protocol.Sequencer;

    /// <summary>
    /// CParameterReturnGuardTime.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.ReturnGuardTime)]
    public class CParameterReturnGuardTime : CSeqActionBase, ISequenceAction
    {
        #region private value declaration

        /// <summary>
        /// The Default GT Value.
        /// </summary>
        private const int DEFAULT_PARAMETER_RETURN_GUARDTIME_VALUE = 2;

        /// <summary>
        /// default return additional value.
        /// </summary>
        private const int DEFAULT_PARAMETER_ADDITIONAL_VALUE = 0;

        /// <summary>
        /// Guard time value Min.
        /// </summary>
        private int m_rgtMin = 1;

        /// <summary>
        /// guard time value Max.
        /// </summary>
        private int m_rgtMax = 16777215;

        #endregion private value declaration

        #region private member

        /// <summary>
        /// return additionnal value.
        /// </summary>
        private int m_ParameterAdditional = 0;

        /// <summary>
        /// The return guardtime value.
        /// </summary>
        private int m_ParameterGuardTimeValue = DEFAULT_PARAMETER_RETURN_GUARDTIME_VALUE;

        #endregion private member

        #region public member

        /// <summary>
        /// Initializes a new instance of the <see cref="CParameterReturnGuardTime"/> class.
        /// </summary>
        public CParameterReturnGuardTime()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CParameterReturnGuardTime"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CParameterReturnGuardTime(ICoupler coupler)
        {
            // PinC3 is only checked for presence; both guard time steps require it.
            var objectInterface = (IConfigInterface)coupler.GetConfigInterface(EConfigInterface.PinC3);
            if (objectInterface != null)
            {
                return;
            }

            // The message is the literal word "coupler", passed as the message rather than as the
            // parameter name.
            throw new System.ArgumentException("coupler");
        }

        #endregion public member

        #region public property

        /// <summary>
        /// Gets or sets the return guardtime value.
        /// </summary>
        /// <value>The return guardtime value.</value>
        public int ReturnGuardTimeValue
        {
            get { return m_ParameterGuardTimeValue; }
            // Not clamped to 1 to 16777215; that upper bound is the largest 24-bit value.
            set
            {
                if (m_ParameterGuardTimeValue != value)
                {
                    m_ParameterGuardTimeValue = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the return guardtime min.
        /// </summary>
        /// <value>The return guardtime min.</value>
        [XmlIgnore()]
        public int ReturnGuardTimeMin
        {
            get
            {
                return m_rgtMin;
            }
        }

        /// <summary>
        /// Gets the return guardtime max.
        /// </summary>
        /// <value>The return guardtime max.</value>
        [XmlIgnore()]
        public int ReturnGuardTimeMax
        {
            get
            {
                return m_rgtMax;
            }
        }

        /// <summary>
        /// Gets or sets the additional return guardtime value.
        /// </summary>
        /// <value>The additional return guardtime value.</value>
        public int AdditionalValue
        {
            get { return m_ParameterAdditional; }
            set
            {
                if (m_ParameterAdditional != value)
                {
                    m_ParameterAdditional = value;
                    this.OnPropertyChanged();
                }
            }
        }

        #endregion public property

        #region public method

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string ISequenceAction.Command
        {
            get
            {
                // Example with the defaults: "PARAMETER RGT1 2 0".
                var frame = "PARAMETER RGT1 " + m_ParameterGuardTimeValue + " " + m_ParameterAdditional;
                return frame;
            }
        }

        #endregion public method
    }

    /// <summary>
    /// CParameterGuardTime.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.GuardTime)]
    public class CParameterGuardTime : CSeqActionBase, ISequenceAction
    {
        #region private value declaration

        /// <summary>
        /// The Default GT Value.
        /// </summary>
        private const int DEFAULT_PARAMETER_GUARDTIME_VALUE = 2;

        /// <summary>
        /// default additional value.
        /// </summary>
        private const int DEFAULT_PARAMETER_ADDITIONAL_VALUE = 0;

        /// <summary>
        /// Guard time value Min.
        /// </summary>
        private int m_gtMin = 1;

        /// <summary>
        /// Guard time value Max.
        /// </summary>
        private int m_gtMax = 16777215;

        #endregion private value declaration

        #region private value declaration

        /// <summary>
        /// additional value.
        /// </summary>
        private int m_ParameterAdditional = 0;

        /// <summary>
        /// The guardtime value.
        /// </summary>
        private int m_ParameterGuardTimeValue = DEFAULT_PARAMETER_GUARDTIME_VALUE;

        #endregion private value declaration

        #region Public member

        /// <summary>
        /// Initializes a new instance of the <see cref="CParameterGuardTime"/> class.
        /// </summary>
        public CParameterGuardTime()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CParameterGuardTime"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CParameterGuardTime(ICoupler coupler)
        {
            var objectInterface = (IConfigInterface)coupler.GetConfigInterface(EConfigInterface.PinC3);
            if (objectInterface != null)
            {
                return;
            }

            throw new System.ArgumentException("coupler");
        }

        #endregion Public member

        #region public property

        /// <summary>
        /// Gets or sets the guardtime value.
        /// </summary>
        /// <value>The guardtime value.</value>
        public int GuardTimeValue
        {
            get { return m_ParameterGuardTimeValue; }
            // Neither value is clamped here; the additional value has no exposed bounds.
            set
            {
                if (m_ParameterGuardTimeValue != value)
                {
                    m_ParameterGuardTimeValue = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the guardtime min.
        /// </summary>
        /// <value>The guardtime min.</value>
        [XmlIgnore()]
        public int GuardTimeMin
        {
            get
            {
                return m_gtMin;
            }
        }

        /// <summary>
        /// Gets the guardtime max.
        /// </summary>
        /// <value>The guardtime max.</value>
        [XmlIgnore()]
        public int GuardTimeMax
        {
            get
            {
                return m_gtMax;
            }
        }

        /// <summary>
        /// Gets or sets the aditionnal guardtime value.
        /// </summary>
        /// <value>The guardtime value.</value>
        public int AdditionalValue
        {
            get { return m_ParameterAdditional; }
            set
            {
                if (m_ParameterAdditional != value)
                {
                    m_ParameterAdditional = value;
                    this.OnPropertyChanged();
                }
            }
        }

        #endregion public property

        #region public method

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string ISequenceAction.Command
        {
            get
            {
                // Same layout as RGT1 under another keyword; example with the defaults: "PARAMETER
                // GUARDTIME 2 0".
                var frame = "PARAMETER GUARDTIME " + m_ParameterGuardTimeValue + " " + m_ParameterAdditional;
                return frame;
            }
        }

        #endregion public method
    }
}

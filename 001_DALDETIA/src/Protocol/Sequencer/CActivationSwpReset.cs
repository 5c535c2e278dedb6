namespace DALDETIA.Protocol.Sequencer
{
    using DALDETIA.Config;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// CActivationSwpReset.
    /// </summary>
    [CSeqAction(ESeqCategory.Activation, ESeqAction.SwpReset)]
    public class CActivationSwpReset : CSeqActionBase, ISequenceAction
    {
        #region private data declaration

        /// <summary>
        /// Default Value of reset duration.
        /// </summary>
        private const long DEFAULT_RESET_DURATION_VALUE = 50;

        /// <summary>
        /// Default unit.
        /// </summary>
        private const EUnit DEFAULT_UNIT = EUnit.ms;

        /// <summary>
        /// Reset duration value Min.
        /// </summary>
        private long m_Tmin = 0;

        /// <summary>
        /// Reset Duration Value.
        /// </summary>
        private long m_resetDurationValue = DEFAULT_RESET_DURATION_VALUE;

        /// <summary>
        /// Duration unit.
        /// </summary>
        private EUnit m_unit = DEFAULT_UNIT;

        /// <summary>
        /// Reset duration value Max.
        /// </summary>
        private long m_Tmax = 20000000000;

        #endregion private data declaration

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CActivationSwpReset"/> class.
        /// </summary>
        public CActivationSwpReset()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CActivationSwpReset"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CActivationSwpReset(ICoupler coupler)
        {
            // The C6 config interface is only checked for presence; its contents are not read
            // here.
            var objectInterface = (IConfigInterface)coupler.GetConfigInterface(EConfigInterface.PinC6);
            if (objectInterface != null)
            {
                return;
            }

            // A coupler whose C6 interface is missing cannot host this step.
            throw new System.ArgumentException(nameof(coupler));
        }

        #endregion Constructor

        #region public property

        /// <summary>
        /// Gets or sets the reset duration.
        /// </summary>
        /// <value>The reset duration.</value>
        public long ResetDuration
        {
            get
            { return m_resetDurationValue; }
            // No clamping is done to ResetMin and ResetMax; the bounds are for the view.
            set
            {
                if (m_resetDurationValue != value)
                {
                    m_resetDurationValue = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets reset the min.
        /// </summary>
        /// <value>The reset min.</value>
        [XmlIgnore()]
        public long ResetMin
        {
            get
            {
                return m_Tmin;
            }
        }

        /// <summary>
        /// Gets reset the max.
        /// </summary>
        /// <value>The reset max.</value>
        [XmlIgnore()]
        public long ResetMax
        {
            get
            {
                // The maximum needs a long because it exceeds the int range.
                return m_Tmax;
            }
        }

        /// <summary>
        /// Gets or sets the reset unit.
        /// </summary>
        /// <value>The reset unit.</value>
        public EUnit ResetUnit
        {
            get
            {
                return m_unit;
            }

            set
            {
                if (m_unit != value)
                {
                    m_unit = value;
                    this.OnPropertyChanged();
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
                // The unit is sent as its int value, so reordering EUnit members changes the
                // command. Example: 50 ms gives "ACTIVATION SWP_RESET 50 " followed by the int
                // value of EUnit.ms.
                var strFrame = "ACTIVATION SWP_RESET " + m_resetDurationValue + " " + (int)m_unit;

                return strFrame;
            }
        }

        #endregion public property
    }
}

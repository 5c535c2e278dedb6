namespace DALDETIA.Protocol.Sequencer.Action
{
    using DALDETIA.SmartCard;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// CParameterRisingFallingEdge.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.RisingFallingEdge)]
    public class CParameterRisingFallingEdge : CSeqActionBase, ISequenceAction
    {
        #region private value declaration

        /// <summary>
        /// The deafult pin value.
        /// </summary>
        private const EPin DEFAULT_PARAMETER_PIN = EPin.C1;

        /// <summary>
        /// The default rising edge value.
        /// </summary>
        private const int DEFAULT_PARAMETER_RISING_EDGE = 500;

        /// <summary>
        /// The default falling edge value.
        /// </summary>
        private const int DEFAULT_PARAMETER_FALLING_EDGE = 500;

        /// <summary>
        /// Max value c1 edge count .
        /// </summary>
        private int m_EdgeMaxC1 = 9000000;

        /// <summary>
        /// Max value c2 edge count .
        /// </summary>
        private int m_EdgeMaxC2 = 500000;

        /// <summary>
        /// Max value c3 edge count .
        /// </summary>
        private int m_EdgeMaxC3 = 1000;

        /// <summary>
        /// Max value edge count .
        /// </summary>
        private int m_EdgeMax = 2000;

        #endregion private value declaration

        /// <summary>
        /// The parameter contact.
        /// </summary>
        private EPin m_ParameterContact;

        /// <summary>
        /// minimum value of edge.
        /// </summary>
        private int m_EdgeMin;

        /// <summary>
        /// The parameter rising edge.
        /// </summary>
        private int m_ParameterRisingEdge = DEFAULT_PARAMETER_RISING_EDGE;

        /// <summary>
        /// The parameter falling edge.
        /// </summary>
        private int m_ParameterFallingEdge = DEFAULT_PARAMETER_FALLING_EDGE;

        #region public member

        /// <summary>
        /// Initializes a new instance of the <see cref="CParameterRisingFallingEdge"/> class.
        /// </summary>
        public CParameterRisingFallingEdge()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CParameterRisingFallingEdge"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CParameterRisingFallingEdge(ICoupler coupler)
        {
        }

        #endregion public member

        #region public property

        /// <summary>
        /// Gets or sets the parameter contact.
        /// </summary>
        /// <value>The parameter contact.</value>
        public EPin ParameterContact
        {
            // Changing the contact changes both edge maximums, but only ParameterContact raises a
            // change notification.
            get { return m_ParameterContact; }
            set
            {
                if (m_ParameterContact != value)
                {
                    m_ParameterContact = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the m_rising edge value.
        /// </summary>
        /// <value>The m_rising edge value.</value>
        public int ParameterRisingEdge
        {
            get { return m_ParameterRisingEdge; }
            set
            {
                if (m_ParameterRisingEdge != value)
                {
                    m_ParameterRisingEdge = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the Rising edge value Min.
        /// </summary>
        /// <value>The rising edge min.</value>
        [XmlIgnore()]
        public int ParameterRisingEdgeMin
        {
            // The minimum is never assigned, so it stays 0 for every contact.
            get
            {
                return m_EdgeMin;
            }
        }

        /// <summary>
        /// Gets the Rising edge value Max.
        /// </summary>
        /// <value>The rising edge max.</value>
        [XmlIgnore()]
        public int ParameterRisingEdgeMax
        {
            get
            {
                // Per-contact maximums: C1 9000000, C2 500000, C3 1000, any other contact 2000.
                if (m_ParameterContact == EPin.C1)
                    return m_EdgeMaxC1;
                else if (m_ParameterContact == EPin.C2)
                    return m_EdgeMaxC2;
                else if (m_ParameterContact == EPin.C3)
                    return m_EdgeMaxC3;
                else
                    return m_EdgeMax;
            }
        }

        /// <summary>
        /// Gets or sets the falling edge value.
        /// </summary>
        /// <value>The falling edge value.</value>
        public int ParameterFallingEdge
        {
            get { return m_ParameterFallingEdge; }
            // The value is not re-checked when the contact changes, so it can exceed the new
            // contact's maximum.
            set
            {
                if (m_ParameterFallingEdge != value)
                {
                    m_ParameterFallingEdge = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the falling edge value Min.
        /// </summary>
        /// <value>The falling edge min.</value>
        [XmlIgnore()]
        public int ParameterFallingEdgeMin
        {
            get
            {
                return m_EdgeMin;
            }
        }

        /// <summary>
        /// Gets the falling edge value Max.
        /// </summary>
        /// <value>The falling edge max.</value>
        [XmlIgnore()]
        public int ParameterFallingEdgeMax
        {
            get
            {
                if (m_ParameterContact == EPin.C1)
                    return m_EdgeMaxC1;
                else if (m_ParameterContact == EPin.C2)
                    return m_EdgeMaxC2;
                else if (m_ParameterContact == EPin.C3)
                    return m_EdgeMaxC3;
                else
                    return m_EdgeMax;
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
                // The contact is sent as its int value; the edges are sent in the order rising,
                // then falling.
                string frame = "PARAMETER EDGE " + (int)m_ParameterContact + " " + m_ParameterRisingEdge + " " + m_ParameterFallingEdge;

                return frame;
            }
        }
        #endregion
    }
}

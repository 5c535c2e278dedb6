namespace DALDETIA.Protocol.Sequencer.Action
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Abstarct class for signal.
    /// </summary>
    [XmlInclude(typeof(CSignalTTL3))]
    [XmlInclude(typeof(CSignalTTL1))]
    [XmlInclude(typeof(CSignalTTL2))]
    [XmlInclude(typeof(CSignalMDR))]
    public abstract class CSignal : CSeqActionBase
    {
        /// <summary>
        /// Shared by all TTL and MDR signals and serialized as D1; the field name does not match
        /// its EOutputState type.
        /// </summary>
        private EOutputState m_TimeValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="CSignal"/> class.
        /// </summary>
        public CSignal()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSignal"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CSignal(ICoupler coupler)
        {
        }

        #region public member



        /// <summary>
        /// Gets or sets  the d1.
        /// </summary>
        /// <value>The d1.</value>
        public EOutputState D1
        {
            // Derived classes send this state as its int value.
            get { return m_TimeValue; }
            set
            {
                if (m_TimeValue != value)
                {
                    m_TimeValue = value;
                    this.OnPropertyChanged();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// CSignalMDR.
    /// </summary>
    [CSeqAction(ESeqCategory.Signal, ESeqAction.SignalMdr)]
    public class CSignalMDR : CSignal, ISequenceAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSignalMDR"/> class.
        /// </summary>
        public CSignalMDR()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSignalMDR"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CSignalMDR(ICoupler coupler)
            : base(coupler)
        { }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string ISequenceAction.Command
        {
            get
            {
                // Example: a state with int value 1 gives "SIGNAL MDR 1".
                string frame = "SIGNAL MDR " + (int)D1;
                return frame;
            }
        }
    }

    /// <summary>
    /// CSignalTrigout.
    /// </summary>
    [CSeqAction(ESeqCategory.Signal, ESeqAction.SignalTrigout)]
    public class CSignalTrigout : CSeqActionBase, ISequenceAction
    {
        /// <summary>
        /// Time value.
        /// </summary>
        private string m_TimeValue = "100";

        /// <summary>
        /// Initializes a new instance of the <see cref="CSignalTrigout"/> class.
        /// </summary>
        public CSignalTrigout()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSignalTrigout"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CSignalTrigout(ICoupler coupler)
        {
        }

        /// <summary>
        /// Gets or sets D1.
        /// </summary>
        /// <value>The D1.</value>
        public string D1
        {
            // Free text with default "100"; it is placed into the command unchecked, so whitespace
            // would add extra tokens.
            get { return m_TimeValue; }
            set
            {
                if (m_TimeValue != value)
                {
                    m_TimeValue = value;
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
                // Not an EOutputState like the other signals; this class is not derived from
                // CSignal and is not in its XmlInclude list.
                return "SIGNAL TRIGOUT " + m_TimeValue;
            }
        }
    }

    /// <summary>
    /// CSignalTTL1.
    /// </summary>
    [CSeqAction(ESeqCategory.Signal, ESeqAction.SignalTtl1)]
    public class CSignalTTL1 : CSignal, ISequenceAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSignalTTL1"/> class.
        /// </summary>
        public CSignalTTL1()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSignalTTL1"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CSignalTTL1(ICoupler coupler)
            : base(coupler)
        { }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string ISequenceAction.Command
        {
            get
            {
                // Same layout as the other TTL signals; only the channel name differs.
                string frame = "SIGNAL TTL1 " + (int)D1;
                return frame;
            }
        }
    }

    /// <summary>
    /// CSignalTTL2.
    /// </summary>
    [CSeqAction(ESeqCategory.Signal, ESeqAction.SignalTtl2)]
    public class CSignalTTL2 : CSignal, ISequenceAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSignalTTL2"/> class.
        /// </summary>
        public CSignalTTL2()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSignalTTL2"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CSignalTTL2(ICoupler coupler)
            : base(coupler)
        { }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string ISequenceAction.Command
        {
            get
            {
                string frame = "SIGNAL TTL2 " + (int)D1;
                return frame;
            }
        }
    }

    /// <summary>
    /// CSignalTTL3.
    /// </summary>
    [CSeqAction(ESeqCategory.Signal, ESeqAction.SignalTtl3)]
    public class CSignalTTL3 : CSignal, ISequenceAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSignalTTL3"/> class.
        /// </summary>
        public CSignalTTL3()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSignalTTL3"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        public CSignalTTL3(ICoupler coupler)
            : base(coupler)
        { }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string ISequenceAction.Command
        {
            get
            {
                string frame = "SIGNAL TTL3 " + (int)D1;
                return frame;
            }
        }
    }
}

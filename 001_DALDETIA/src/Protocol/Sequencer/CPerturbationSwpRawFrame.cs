namespace DALDETIA.Protocol.Sequencer
{
    using DALDETIA.Config;

    /// <summary>
    /// CPerturbationSwpRawFrame.
    /// </summary>
    [CSeqAction(ESeqCategory.Perturbations, ESeqAction.SwpRawFrame)]
    public class CPerturbationSwpRawFrame : CSeqActionBase, ISequenceAction
    {
        #region private value declaration

        /// <summary>
        /// Maximum number of frames per line.
        /// </summary>
        private const int MAX_NB_FRAME = 512;

        /// <summary>
        /// Minimum number of frames per line.
        /// </summary>
        private const int MIN_NB_FRAME = 1;

        /// <summary>
        /// Default number of frames per line.
        /// </summary>
        private const int DEFAULT_NB_FRAME = 1;

        /// <summary>
        /// maximum number of frames.
        /// </summary>
        private int m_maxFrame = MAX_NB_FRAME;

        /// <summary>
        /// minimum number of frames.
        /// </summary>
        private int m_minFrame = MIN_NB_FRAME;

        /// <summary>
        /// number frame.
        /// </summary>
        private int m_nbBit = DEFAULT_NB_FRAME;

        /// <summary>
        /// The frame.
        /// </summary>
        private string m_frame;
        #endregion private value declaration

        #region public member

        /// <summary>
        /// There is no coupler constructor, so the frame limits are always the fixed 1 to 512.
        /// </summary>
        public CPerturbationSwpRawFrame()
        { }

        /// <summary>
        /// Gets or sets the nb bit.
        /// </summary>
        /// <value>The nb bit.</value>
        public int NbBit
        {
            get { return m_nbBit; }
            // NbBit is not clamped to NbFrameMin or NbFrameMax.
            set
            {
                if (m_nbBit != value)
                {
                    m_nbBit = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the frame.
        /// </summary>
        /// <value>The frame.</value>
        public string Frame
        {
            get { return m_frame; }
            // Frame starts out null; string concatenation turns null into an empty string, so the
            // command then ends in a space.
            set
            {
                if (m_frame != value)
                {
                    m_frame = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets the nb frame max.
        /// </summary>
        /// <value>The nb frame max.</value>
        [System.Xml.Serialization.XmlIgnore()]
        public int NbFrameMax
        {
            get { return m_maxFrame; }
        }

        /// <summary>
        /// Gets the nb frame min.
        /// </summary>
        /// <value>The nb frame min.</value>
        [System.Xml.Serialization.XmlIgnore()]
        public int NbFrameMin
        {
            get { return m_minFrame; }
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string ISequenceAction.Command
        {
            get
            {
                // Example: 8 and "A5" give "PERTURBATION SWP_RAW_FRAME 8 A5".
                var frame = "PERTURBATION SWP_RAW_FRAME " + m_nbBit + " " + m_frame;

                return frame;
            }
        }
        #endregion
    }
}

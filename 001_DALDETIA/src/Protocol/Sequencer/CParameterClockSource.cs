using DALDETIA.Config;

namespace DALDETIA.Protocol.Sequencer
{
    using DALDETIA.Coupler;
    using System.Xml.Serialization;
    using DALDETIA.CyriRia.Enumeration;

    /// <summary>
    /// Action class to set the clock source for the remote card.
    /// </summary>
    [CSeqAction(ESeqCategory.Parameter, ESeqAction.ClockSource)]
    public class CParameterClockSource : CSeqActionBase, ISequenceAction
    {



        /// <summary>
        /// Default constructor
        /// </summary>
        public CParameterClockSource()
        {

        }

        /// <summary>
        /// Create an instance of CParameterClockSource from a coupler. The constructor verify that the coupler provide
        /// the necessary capabilities to perform this action.
        /// </summary>
        /// <param name="coupler">ICoupler where to run the action initialize the action state</param>
        /// <exception cref="ArgumentException">Thrown when argument <paramref name="coupler"/> does not provide the required capabilities</exception>
        public CParameterClockSource(ICoupler coupler)
        {
            // Building this step with a coupler needs the PinC3 interface; a coupler without it is
            // refused with an ArgumentException.
            IConfigInterface config = coupler.GetConfigInterface(EConfigInterface.PinC3);
            if (config == null) throw new System.ArgumentException("coupler");
        }

        private DALDETIA.Config.EClockSource m_ParameterD1Value = DALDETIA.Config.EClockSource.Internal;


        /// <summary>
        /// Gets or sets the D1 parameter.
        /// </summary>
        public DALDETIA.Config.EClockSource D1
        {
            get { return m_ParameterD1Value; }
            set
            {
                // Only a real change raises PropertyChanged.
                if (m_ParameterD1Value != value)
                {
                    m_ParameterD1Value = value;
                    OnPropertyChanged();
                }
            }
        }

        #region ISequenceAction Members

        /// <summary>
        /// This property calculates the complete command string
        /// </summary>
        string ISequenceAction.Command
        {
            // The clock source is sent as its enum integer value, so renumbering EClockSource
            // changes the command text.
            get { return "PARAMETER CLOCKSOURCE " + (int)m_ParameterD1Value; }
        }
        #endregion
    }
}

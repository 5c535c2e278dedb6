/*
 * Carries the frame delay time parameter for the contactless simulator and sends it as "30
 * <value>". Both constructors load the same bounds from the private constants. Mini, Maxi and Step
 * expose those bounds read-only so callers can limit input. ParameterValue itself accepts any
 * integer and calls OnPropertyChanged only when the value changes.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{

    [CSimAction(ESimCategory.FrameDelayTimeCl, ESimAction.FrameDelayTimeCl)]
    // ReSharper disable once InconsistentNaming
    public class CClFrameDelayTime : CSimActionBase, ISimulatorAction
    {
        #region Constants

        private const int DEFAULT_MAXI = 100000000;
        private const int DEFAULT_MINI = 0;
        private const int DEFAULT_STEP = 1;

        #endregion

        #region Fields

        private int m_maxi;
        private int m_mini;
        private int m_step;
        /// <summary>
        /// Starts at 1172, so a freshly built action yields the command "30 1172".
        /// </summary>
        private int m_ParameterValue = 1172;

        #endregion

        #region Builders

        public CClFrameDelayTime()
        {
            m_maxi = DEFAULT_MAXI;
            m_mini = DEFAULT_MINI;
            m_step = DEFAULT_STEP;
        }

        /// <summary>
        /// Throws for a null coupler before the bounds are set; otherwise it ends in the same state
        /// as the parameterless constructor, since the coupler is not stored.
        /// </summary>
        public CClFrameDelayTime(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new System.ArgumentNullException("coupler");
            }
            m_maxi = DEFAULT_MAXI;
            m_mini = DEFAULT_MINI;
            m_step = DEFAULT_STEP;
        }

        #endregion

        #region Properties

        public int Mini
        {
            get { return m_mini; }
        }

        public int Maxi
        {
            get { return m_maxi; }
        }

        public int Step
        {
            get { return m_step; }
        }

        public int ParameterValue
        {
            get { return m_ParameterValue; }
            set
            {
                if (m_ParameterValue != value)
                {
                    m_ParameterValue = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region ISimulatorAction

        string ISimulatorAction.Command
        {
            // Only ParameterValue is sent; the bounds never reach the command.
            get { return "30 " + m_ParameterValue; }
        }

        #endregion
    }
}

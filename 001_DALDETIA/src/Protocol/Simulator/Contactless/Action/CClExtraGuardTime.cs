/*
 * Holds one integer time for the contactless extra guard time simulator action and turns it into
 * the command line "4 <time>". The Time setter calls OnPropertyChanged only when the value really
 * changes, so repeated writes of the same value send no notification.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol.Simulator.Contactless.Action;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    [CSimAction(ESimCategory.ExtraGuardTimeCl, ESimAction.ExtraGuardTimeCl)]
    // ReSharper disable once InconsistentNaming
    public class CClExtraGuardTime : CSimActionBase, ISimulatorAction
    {
        #region Constants

        /// <summary>
        /// Public bounds and step for Time, for callers that limit input; the Time setter itself
        /// stores any integer.
        /// </summary>
        public const int DEFAULT_MAXI = 16000;
        public const int DEFAULT_MINI = 0;
        public const int DEFAULT_STEP = 16;

        #endregion

        #region Fields

        /// <summary>
        /// Default 128, a multiple of DEFAULT_STEP (8 × 16), so a new instance yields the command
        /// "4 128".
        /// </summary>
        private int m_time = 128;

        #endregion

        #region Builders

        public CClExtraGuardTime()
        {
        }

        /// <summary>
        /// Only rejects a null coupler; the coupler is not stored.
        /// </summary>
        public CClExtraGuardTime(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new System.ArgumentNullException("coupler");
            }
        }

        #endregion

        #region Properties

        public int Time
        {
            get { return m_time; }
            set
            {
                if (m_time != value)
                {
                    m_time = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region ISimulatorAction
        string ISimulatorAction.Command
        {
            get { return "4 " + m_time; }
        }

        #endregion
    }
}

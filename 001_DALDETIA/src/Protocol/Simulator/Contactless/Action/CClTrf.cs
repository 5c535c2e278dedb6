/*
 * Holds the TRF time for the contactless simulator and renders it as "29 <time>". Time is stored
 * without checks and calls OnPropertyChanged only on a real change. The public constants give
 * callers a range of 0 to 16000 in steps of 16.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol.Simulator.Contactless.Action;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    [CSimAction(ESimCategory.TrfCl, ESimAction.TrfCl)]
    // ReSharper disable once InconsistentNaming
    public class CClTrf : CSimActionBase, ISimulatorAction
    {
        #region Constants

        public const int DEFAULT_MAXI = 16000;
        public const int DEFAULT_MINI = 0;
        public const int DEFAULT_STEP = 16;

        #endregion

        #region Fields

        /// <summary>
        /// Default 128 (8 × 16), so a new instance sends "29 128".
        /// </summary>
        private int m_time = 128;

        #endregion

        #region Builders

        public CClTrf()
        {
        }

        /// <summary>
        /// Only rejects a null coupler; it is not kept.
        /// </summary>
        public CClTrf(ICoupler coupler)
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
            get { return "29 " + m_time; }
        }

        #endregion
    }
}

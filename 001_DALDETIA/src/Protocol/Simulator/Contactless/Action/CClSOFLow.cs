/*
 * Holds the time for the contactless SOF low simulator action and renders it as "2 <time>". Time
 * is stored without checks and raises OnPropertyChanged only on a real change. The public
 * constants give callers a range of 0 to 16000 in steps of 16.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol.Simulator.Contactless.Action;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    [CSimAction(ESimCategory.SOFLowCl, ESimAction.SOFLowCl)]
    // ReSharper disable once InconsistentNaming
    public class CClSOFLow : CSimActionBase, ISimulatorAction
    {
        #region Constants

        public const int DEFAULT_MAXI = 16000;
        public const int DEFAULT_MINI = 0;
        public const int DEFAULT_STEP = 16;

        #endregion

        #region Fields

        /// <summary>
        /// Default 1344 (84 × 16), so a new instance sends "2 1344".
        /// </summary>
        private int m_time = 1344;

        #endregion

        #region Builders

        public CClSOFLow()
        {
        }

        /// <summary>
        /// Only rejects a null coupler; nothing from it is stored or used.
        /// </summary>
        public CClSOFLow(ICoupler coupler)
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
            get { return "2 " + m_time; }
        }

        #endregion

    }
}

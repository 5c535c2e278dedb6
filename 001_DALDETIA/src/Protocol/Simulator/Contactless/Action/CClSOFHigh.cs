/*
 * Holds the time for the contactless SOF high simulator action and renders it as "3 <time>". Time
 * is stored as given and raises OnPropertyChanged only when it changes. The public constants give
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
    [CSimAction(ESimCategory.SOFHighCl, ESimAction.SOFHighCl)]
    // ReSharper disable once InconsistentNaming
    public class CClSOFHigh : CSimActionBase, ISimulatorAction
    {
        #region Constants

        public const int DEFAULT_MAXI = 16000;
        public const int DEFAULT_MINI = 0;
        public const int DEFAULT_STEP = 16;

        #endregion

        #region Fields

        /// <summary>
        /// Default 320 (20 × 16), so a new instance sends "3 320".
        /// </summary>
        private int m_time = 320;

        #endregion

        #region Builders
        public CClSOFHigh()
        {
        }

        /// <summary>
        /// Only rejects a null coupler; the coupler is not kept.
        /// </summary>
        public CClSOFHigh(ICoupler coupler)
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
            get { return "3 " + m_time; }
        }

        #endregion
    }
}

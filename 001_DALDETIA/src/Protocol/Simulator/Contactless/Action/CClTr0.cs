/*
 * Holds the TR0 time for the contactless simulator and emits "27 <time>". MinValue, MaxValue and
 * Step publish fixed bounds from private constants (0 to 1000000000, step 100) so callers can
 * restrict input. The Time setter stores any integer and calls OnPropertyChanged only on change.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol.Simulator.Contactless.Action;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    [CSimAction(ESimCategory.TR0Cl, ESimAction.TR0Cl)]
    // ReSharper disable once InconsistentNaming
    public class CClTR0 : CSimActionBase, ISimulatorAction
    {
        #region Constants

        private const int MinTr0 = 0;
        private const int MaxTr0 = 1000000000;
        private const int StepTr0 = 100;

        #endregion

        #region Fields

        /// <summary>
        /// Default 1920, so a new instance sends "27 1920".
        /// </summary>
        private int _time = 1920;

        #endregion

        #region Builders

        public CClTR0()
        {
        }

        /// <summary>
        /// Rejects a null coupler; the coupler is not stored, so both constructors leave the same
        /// state.
        /// </summary>
        public CClTR0(ICoupler coupler)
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
            get { return _time; }
            set
            {
                if (_time != value)
                {
                    _time = value;
                    OnPropertyChanged();
                }
            }
        }

        public int MinValue
        {
            get { return MinTr0; }
        }

        public int MaxValue
        {
            get { return MaxTr0; }
        }

        public int Step
        {
            get { return StepTr0; }
        }

        #endregion

        #region ISimulatorAction

        string ISimulatorAction.Command
        {
            // No bounds check happens here; whatever Time holds is sent as is.
            get { return "27 " + _time; }
        }

        #endregion
    }
}

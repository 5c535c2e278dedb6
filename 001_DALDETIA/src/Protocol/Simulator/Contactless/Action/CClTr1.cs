/*
 * Holds the TR1 time for the contactless simulator and emits "28 <time>". MinValue, MaxValue and
 * Step publish fixed bounds of 0 to 16000 in steps of 16 so callers can restrict input. Time
 * accepts any integer and calls OnPropertyChanged only when it changes.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Protocol.Simulator.Contactless.Action;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    [CSimAction(ESimCategory.TR1Cl, ESimAction.TR1Cl)]
    // ReSharper disable once InconsistentNaming
    public class CClTR1 : CSimActionBase, ISimulatorAction
    {
        #region Constants

        private const int MinTr1 = 0;
        private const int MaxTr1 = 16000;
        private const int StepTr1 = 16;

        #endregion

        #region Fields

        /// <summary>
        /// Default 1920 (120 × 16), so a new instance sends "28 1920".
        /// </summary>
        private int _time = 1920;

        #endregion

        #region Builders

        public CClTR1()
        {
        }

        /// <summary>
        /// Rejects a null coupler; nothing from it is stored.
        /// </summary>
        public CClTR1(ICoupler coupler)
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

        #endregion

        #region ISimulatorAction

        string ISimulatorAction.Command
        {
            get { return "28 " + _time; }
        }

        #endregion


        /// <summary>
        /// Read from private constants; these bounds are applied neither by the Time setter nor by
        /// the command.
        /// </summary>
        public int MinValue
        {
            get { return MinTr1; }
        }

        public int MaxValue
        {
            get { return MaxTr1; }
        }

        public int Step
        {
            get { return StepTr1; }
        }
    }
}

/*
 * Configures the negative modulation simulator action with an on/off flag and a time, sent as "71
 * <0|1> <time>". MinValue, MaxValue and Step publish fixed bounds from private constants so
 * callers can restrict Time. The setters store values without checks and call OnPropertyChanged
 * only when a value changes.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    // ReSharper disable once InconsistentNaming
    [CSimAction(ESimCategory.DoNegativeModulation, ESimAction.DoNegativeModulation)]
    public class DoNegativeModulation : CSimActionBase, ISimulatorAction
    {
        #region Constants

        private const int MinTime = 0;
        private const int MaxTime = 268435456;
        private const int StepTime = 100;

        #endregion

        #region Fields

        /// <summary>
        /// Default 1044 with IsActivated true, so a new instance sends "71 1 1044".
        /// </summary>
        private int _time = 1044;

        private bool _isActivated = true;

        #endregion

        #region Builders

        public DoNegativeModulation()
        {
        }

        /// <summary>
        /// Rejects a null coupler; the coupler is not stored.
        /// </summary>
        public DoNegativeModulation(ICoupler coupler)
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

        public bool IsActivated
        {
            get { return _isActivated; }
            set
            {
                if (_isActivated != value)
                {
                    _isActivated = value;
                    OnPropertyChanged();
                }
            }
        }

        public int MinValue
        {
            get { return MinTime; }
        }

        public int MaxValue
        {
            get { return MaxTime; }
        }

        public int Step
        {
            get { return StepTime; }
        }

        #endregion

        #region ISimulatorAction

        string ISimulatorAction.Command
        {
            // The flag is written as the digit 1 or 0; for example IsActivated false and Time 500
            // give "71 0 500".
            get { return "71 " + (IsActivated ? "1" : "0") + " " + _time; }
        }

        #endregion
    }
}

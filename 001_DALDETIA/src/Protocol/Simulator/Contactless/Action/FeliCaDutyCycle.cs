/*
 * Holds the two parts of a FeliCa duty cycle and sends them as "58 <first> <second>". Both start
 * at 32, set by the parameterless constructor that the coupler constructor chains to. MinCycles,
 * MaxCycles and Step return fixed values (10, 54, 1) for callers that limit input. The FirstPart
 * and SecondPart setters store any integer and call OnPropertyChanged only on a change.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    // ReSharper disable once InconsistentNaming
    [CSimAction(ESimCategory.ParityErrorCl, ESimAction.FeliCaDutyCycle)]
    public class FeliCaDutyCycle : CSimActionBase, ISimulatorAction
    {
        #region Fields

        private int _firstPart;
        private int _secondPart;

        #endregion

        #region Builders

        /// <summary>
        /// Constructor
        /// </summary>
        public FeliCaDutyCycle()
        {
            _firstPart = 32;
            _secondPart = 32;
        }

        /// <summary>
        /// Throws for a null coupler after this() has set the defaults; the coupler is not stored.
        /// </summary>
        public FeliCaDutyCycle(ICoupler coupler) : this()
        {
            if (coupler == null)
            {
                throw new System.ArgumentNullException("coupler");
            }
        }

        #endregion

        #region Properties

        public int FirstPart
        {
            get { return _firstPart; }
            set
            {
                if (_firstPart != value)
                {
                    _firstPart = value;
                    OnPropertyChanged();
                }
            }
        }

        public int SecondPart
        {
            get { return _secondPart; }
            set
            {
                if (_secondPart != value)
                {
                    _secondPart = value;
                    OnPropertyChanged();
                }
            }
        }

        public int MinCycles
        {
            get { return 10; }
        }

        public int MaxCycles
        {
            get { return 54; }
        }

        public int Step
        {
            get { return 1; }
        }

        #endregion

        #region ISimulatorAction

        string ISimulatorAction.Command
        {
            // Reads the properties at call time, so the defaults give "58 32 32" and later edits
            // show up in the next command.
            get { return "58 " + FirstPart + " " + SecondPart; }
        }

        #endregion

    }
}

/*
 * Builds the PauseA step: Command is "16" followed by ParameterValue. Both constructors fix the
 * range 100 to 4500 with step 1 and start ParameterValue at the minimum, so a new step renders "16
 * 100". The setter does not enforce the range and calls OnPropertyChanged only when the value
 * changes.
 */
using System;
using System.Xml.Serialization;
using DALDETIA.Annotations;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.PauseACl, ESeqAction.PauseACl)]
    public class CClPauseA : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_PAUSE_A = "16";

        private const int DefaultMaxi = 4500;
        private const int DefaultMini = 100;
        private const int DefaultStep = 1;

        private readonly int _maxi;
        private readonly int _mini;
        private readonly int _step;

        private int _parameterValue;

        public CClPauseA()
        {
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
            _parameterValue = DefaultMini;
        }

        /// <summary>
        /// Repeats the parameterless constructor's assignments instead of chaining to it, so the
        /// defaults have to be kept the same in both.
        /// </summary>
        public CClPauseA(ICoupler coupler)
        {
            if (coupler == null) throw new ArgumentNullException("coupler");
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
            _parameterValue = DefaultMini;
        }

        [XmlIgnore]
        public int Mini
        {
            get { return _mini; }
        }

        [XmlIgnore]
        public int Maxi
        {
            get { return _maxi; }
        }

        public int Step
        {
            get { return _step; }
        }

        public int ParameterValue
        {
            get { return _parameterValue; }

            set
            {
                if (_parameterValue != value)
                {
                    _parameterValue = value;
                    OnPropertyChanged();
                }
            }
        }

        string ISequenceAction.Command
        {
            get { return TSCN_DO_PAUSE_A + " " + _parameterValue; }
        }
    }
}

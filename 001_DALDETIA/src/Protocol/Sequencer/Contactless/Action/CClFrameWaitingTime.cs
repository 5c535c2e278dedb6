/*
 * Builds the frame waiting time step: Command is "17" followed by ParameterValue. Both
 * constructors assign the range 0 to 10000 with step 1 and expose it read-only. Nothing applies
 * that range to ParameterValue, whose setter calls OnPropertyChanged only when the value changes.
 */
using System;
using System.Xml.Serialization;
using DALDETIA.Annotations;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.FrameWaitingTimeCl, ESeqAction.FrameWaitingTimeCl)]
    public class CClFrameWaitingTime : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_FWT = "17";
        private const int DefaultMaxi = 10000;
        private const int DefaultMini = 0;
        private const int DefaultStep = 1;

        private readonly int _maxi;
        private readonly int _mini;
        private readonly int _step;

        /// <summary>
        /// Has no initializer, so it starts at 0, which is also Mini; a new instance renders "17
        /// 0".
        /// </summary>
        private int _parameterValue;

        public CClFrameWaitingTime()
        {
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
        }

        public CClFrameWaitingTime(ICoupler coupler)
        {
            // Duplicates the parameterless constructor's assignments instead of chaining to it, so
            // the defaults have to be kept the same in both.
            if (coupler == null) throw new ArgumentNullException("coupler");
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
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
            get { return TSCN_DO_FWT + " " + _parameterValue; }
        }
    }
}

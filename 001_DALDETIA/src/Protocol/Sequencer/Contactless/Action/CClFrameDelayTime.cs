/*
 * Builds the frame delay time parameter step: Command is "18" followed by ParameterValue, which is
 * 1000000 by default. Both constructors fix Mini at 0, Maxi at 1000000000 and Step at 1, and these
 * are only published. The ParameterValue setter does not clamp to them and calls OnPropertyChanged
 * only when the value changes.
 */
using System;
using System.Xml.Serialization;
using DALDETIA.Annotations;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.FrameDelayTimeCl, ESeqAction.FrameDelayTimeCl)]
    public class CClFrameDelayTime : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_PARAM_FDT_PCD = "18";
        private const int DefaultMaxi = 1000000000;
        private const int DefaultMini = 0;
        private const int DefaultStep = 1;

        /// <summary>
        /// These are readonly, so each constructor must assign them; a constructor that skipped
        /// this would leave all three at 0.
        /// </summary>
        private readonly int _maxi;
        private readonly int _mini;
        private readonly int _step;

        private int _parameterValue = 1000000;

        public CClFrameDelayTime()
        {
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
        }

        public CClFrameDelayTime(ICoupler coupler)
        {
            // Repeats the parameterless constructor's assignments instead of chaining to it, so
            // any change to the defaults has to be made in both places.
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
            // Example: a ParameterValue of 2500 gives "18 2500".
            get { return TSCN_PARAM_FDT_PCD + " " + _parameterValue; }
        }
    }
}

/*
 * Builds the sequencer text for a vicinity-check pause: the command code "36", a space, then
 * ParameterValue, so a new instance produces "36 9440". Mini, Maxi and Step publish the fixed
 * range 100 to 9440 in steps of 1 for whatever edits the value. ParameterValue itself accepts any
 * integer.
 */
using System;
using System.Xml.Serialization;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    /// <summary>
    /// Sequencer Commande : Pause check vicinity
    /// </summary>
    [CSeqAction(ESeqCategory.PauseVicinityCl, ESeqAction.PauseVicinityCl)]
    public class CClPauseVicinity : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_PAUSE_VICINITY = "36"; //Pause check vicinity
        private const int DefaultMaxi = 9440;
        private const int DefaultMini = 100;
        private const int DefaultStep = 1;
        private readonly int _maxi;
        private readonly int _mini;
        private readonly int _step;
        private int _parameterValue;

        public CClPauseVicinity()
        {
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
            _parameterValue = DefaultMaxi;
        }

        /// <summary>
        /// The coupler is only checked for null and is not kept. Both constructors give the same
        /// range and the same starting value of 9440.
        /// </summary>
        public CClPauseVicinity(ICoupler coupler)
        {
            if (coupler == null)
                throw new ArgumentNullException("coupler");
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
            _parameterValue = DefaultMaxi;
        }

        #region ISequenceAction Members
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

        /// <summary>
        /// XML serialization writes only ParameterValue, because Mini and Maxi are marked XmlIgnore
        /// and Step has no setter. Change notification is raised only when the new value differs.
        /// </summary>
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
            get { return (TSCN_DO_PAUSE_VICINITY + " " + _parameterValue); }
        }

        #endregion
    }
}

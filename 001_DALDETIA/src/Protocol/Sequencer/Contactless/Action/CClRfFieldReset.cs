/*
 * Produces the RF reset duration command "21 <value>", starting at 5000 (so "21 5000"), with a
 * published range of 1 to 21000000 in steps of 1. The range fields are readonly and the same for
 * every coupler. ParameterValue is the only editable state, and its setter does not check the
 * range.
 */
using System;
using System.Xml.Serialization;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    /// <summary>
    /// Sequencer Commande : RF Field reset
    /// </summary>
    [CSeqAction(ESeqCategory.RfFieldCl, ESeqAction.RfFieldResetCl)]
    public class CClRfFieldReset : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_RF_RESET = "21"; //RF Reset duration
        private const int DefaultMaxi = 21000000;
        private const int DefaultMini = 1;
        private const int DefaultStep = 1;
        private readonly int _maxi;
        private readonly int _mini;
        private readonly int _step;
        private int _parameterValue;

        public CClRfFieldReset()
        {
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
            _parameterValue = 5000;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the value starts at 5000 here too. The
        /// coupler is only checked for null and is not kept.
        /// </summary>
        public CClRfFieldReset(ICoupler coupler)
            : this()
        {
            if (coupler == null)
                throw new ArgumentNullException("coupler");
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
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
            get { return (TSCN_DO_RF_RESET + " " + _parameterValue); }
        }


        #endregion
    }
}

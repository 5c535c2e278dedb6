/*
 * Builds the parity error step: Command is "23" followed by ParameterValue, which starts at 1. The
 * maximum depends on the coupler: it is 512 by default and is raised to 1024 only when the coupler
 * is a CTCL3 instance. Mini 1 and step 1 are fixed, and the setter enforces none of these bounds.
 */
using System;
using System.Xml.Serialization;
using DALDETIA.Annotations;
using DALDETIA.Coupler;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    [CSeqAction(ESeqCategory.ParityErrorCl, ESeqAction.ParityErrorCl)]
    public class CClParityError : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_PARITY_ERROR = "23";

        private const int MaxiTcl3 = 1024;

        private const int MaxiOld = 512;

        private const int DefaultMini = 1;
        
        private const int DefaultStep = 1;

        private readonly int _maxi;
        private readonly int _mini;
        private readonly int _step;

        private int _parameterValue = 1;

        public CClParityError()
        {
            _maxi = MaxiOld;
            _mini = DefaultMini;
            _step = DefaultStep;
            _parameterValue = DefaultMini;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the 512 maximum and the value 1 are
        /// already set. The readonly _maxi can still be overwritten here because this is
        /// constructor code.
        /// </summary>
        public CClParityError(ICoupler coupler) : this()
        {
            if (coupler == null) throw new ArgumentNullException("coupler");

            // The test is by runtime type, not by coupler name; any other coupler keeps the 512
            // maximum.
            var coupler1 = coupler as DALDETIA.Coupler.CouplerType.CTCL3;
            if (coupler1 == null) return;
            _maxi = MaxiTcl3;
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
            get { return TSCN_DO_PARITY_ERROR + " " + _parameterValue; }
        }
    }
}

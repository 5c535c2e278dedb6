/*
 * Produces the RF field strength command "20 <value>" and sizes its allowed range from the
 * coupler. The minimum is 0 with step 1. The maximum is 200 for couplers named "TCL3" or "PT1NFC",
 * 150 for "TCL2" and 100 for any other name. UpdateFromCoupler can be called again for another
 * coupler; it resets the maximum and pulls ParameterValue back into range.
 */
using System;
using System.Xml.Serialization;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    /// <summary>
    /// Sequencer Commande : RF Field Strength
    /// </summary>
    [CSeqAction(ESeqCategory.RfFieldCl, ESeqAction.RfFieldCl)]
    public class CClRfField : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_RF_FIELD_STRENGTH = "20"; //Choose rf field strength
        private const int DefaultMaxi = 100;
        private const int DefaultMaxiTcl2 = 150;
        private const int DefaultMaxiTcl3 = 200;
        private const int DefaultMini = 0;
        private const int DefaultStep = 1;
        private int _maxi;
        private int _mini;
        private int _step;
        private int _parameterValue;

        /// <summary>
        /// Without a coupler the maximum stays 100 and ParameterValue starts at 0.
        /// </summary>
        public CClRfField()
        {
            _maxi = DefaultMaxi;
            _mini = DefaultMini;
            _step = DefaultStep;
        }

        public CClRfField(ICoupler coupler)
        {
            // This runs while _mini still holds its field default of 0, which equals DefaultMini,
            // so the clamp inside uses the same lower bound that the next line sets.
            UpdateFromCoupler(coupler);
            _mini = DefaultMini;
            _step = DefaultStep;
        }

        public void UpdateFromCoupler(ICoupler coupler)
        {
            if (coupler == null)
            {
                throw new ArgumentNullException("coupler");
            }
            // Names are compared exactly and case-sensitively, so any other spelling gets the
            // default maximum of 100.
            if (coupler.Name == "TCL3" || coupler.Name == "PT1NFC")
            {
                _maxi = DefaultMaxiTcl3;
            }
            else if (coupler.Name == "TCL2")
            {
                _maxi = DefaultMaxiTcl2;
            }
            else
            {
                _maxi = DefaultMaxi;
            }
            // Clamps the current value into the new range. For example, 180 set while on a TCL3
            // coupler becomes 150 after an update from a TCL2 coupler. The ParameterValue setter
            // does not clamp, and this path raises no change notification.
            if (_parameterValue < _mini)
            {
                _parameterValue = _mini;
            }
            else
            {
                if (_parameterValue > _maxi)
                {
                    _parameterValue = _maxi;
                }
            }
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
            get { return (TSCN_DO_RF_FIELD_STRENGTH + " " + _parameterValue); }
        }

        #endregion
    }
}

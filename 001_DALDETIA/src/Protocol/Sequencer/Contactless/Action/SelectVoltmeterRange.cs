/*
 * Produces the voltmeter range command "69 <n>", where n is the integer value of Range, which
 * starts at eHighVoltage. The sequencer includes it only when IsCompatible accepts the coupler,
 * which must be a CouplerContactless whose measurement features report BurstInSequencerSupported.
 */
using System;
using System.Xml.Serialization;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{

    [CSeqAction(ESeqCategory.SelectVoltmeterRange, ESeqAction.SelectVoltmeterRange)]
    public class SelectVoltmeterRange : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_SELECT_VOLTMETER_RANGE = "69"; //Select range for voltmeter
        private EVoltRange _range;

        public SelectVoltmeterRange()
        {
            _range = EVoltRange.eHighVoltage;
        }
        public SelectVoltmeterRange(ICoupler coupler)
            : this()
        {
            if (coupler == null)
                throw new ArgumentNullException("coupler");
        }

        #region ISequenceAction Members

        public EVoltRange Range
        {
            get { return _range; }
            set
            {
                if (_range != value)
                {
                    _range = value;
                    OnPropertyChanged();
                }
            }
        }

        string ISequenceAction.Command
        {
            get { return (TSCN_DO_SELECT_VOLTMETER_RANGE + " " + (int)Range); }
        }

        /// <summary>
        /// Null, or any coupler that is not a CouplerContactless, is reported incompatible.
        /// Otherwise the result is the BurstInSequencerSupported flag, the same test StartRfMeasure
        /// uses.
        /// </summary>
        public override RemoteCommandCompatibility IsCompatible(ICoupler coupler)
        {
            var couplerContactless = coupler as CouplerContactless;
            if (couplerContactless == null)
            {
                return new RemoteCommandCompatibility()
                {
                    IsCompatible = false
                };
            }

            return
                new RemoteCommandCompatibility()
                {
                    IsCompatible = couplerContactless.MeasurementFeatureSupported.BurstInSequencerSupported
                };
        }

        #endregion
    }
}

/*
 * Produces the RF measure start command "67 <trigger> <delay>": the integer value of TriggerEvent,
 * then Delay, which default to NONE and 0. Like SelectVoltmeterRange, it reaches the coupler only
 * when IsCompatible finds a CouplerContactless reporting BurstInSequencerSupported.
 */
using System;
using System.Xml.Serialization;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.Protocol.Sequencer.Contactless.Action
{
    /// <summary>
    /// Sequencer Commande : Start RF measure
    /// </summary>
    [CSeqAction(ESeqCategory.StartRfMeasureCl, ESeqAction.StartRfMeasureCl)]
    public class StartRfMeasure : CSeqActionBase, ISequenceAction
    {
        private const string TSCN_DO_START_RF_MEASURE = "67"; //Start RF measure
        /// <summary>
        /// Held as a long and written out in full decimal, with no range check before it is sent.
        /// </summary>
        private long _delay;
        private ERfMeasureTrigger _triggerEvent;

        public StartRfMeasure()
        {
            _delay = 0;
            _triggerEvent = ERfMeasureTrigger.NONE;
        }
        public StartRfMeasure(ICoupler coupler)
            : this()
        {
            if (coupler == null)
                throw new ArgumentNullException("coupler");
        }

        #region ISequenceAction Members

        public long Delay
        {
            get { return _delay; }
            set
            {
                if (_delay != value)
                {
                    _delay = value;
                    OnPropertyChanged();
                }
            }
        }

        public ERfMeasureTrigger TriggerEvent
        {
            get { return _triggerEvent; }
            set
            {
                if (_triggerEvent != value)
                {
                    _triggerEvent = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// The trigger comes first and the delay second, so a delay of 250 makes the text end in "
        /// 250".
        /// </summary>
        string ISequenceAction.Command
        {
            get { return (TSCN_DO_START_RF_MEASURE + " " + (int)TriggerEvent + " " + Delay); }
        }

        /// <summary>
        /// Returns false for null or non-contactless couplers; otherwise it returns the coupler's
        /// BurstInSequencerSupported flag.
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

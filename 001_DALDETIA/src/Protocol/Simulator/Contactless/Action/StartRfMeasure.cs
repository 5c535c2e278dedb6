/*
 * Configures the start of an RF measurement for the contactless simulator: a trigger event and a
 * delay, sent as "67 <trigger> <delay>". The parameterless constructor sets a zero delay and the
 * None trigger, and the coupler constructor chains to it and only rejects a null coupler. Both
 * setters call OnPropertyChanged only on a real change.
 */
#region NameSpaces

using DALDETIA.Coupler;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration;

#endregion

namespace DALDETIA.Protocol.Simulator.Contactless.Action
{
    // ReSharper disable once InconsistentNaming
    [CSimAction(ESimCategory.StartRfMeasureCl, ESimAction.StartRfMeasureCl)]
    public class StartRfMeasure : CSimActionBase, ISimulatorAction
    {
        #region Fields

        /// <summary>
        /// Held as a long, so delays beyond the int range can be sent; no bounds are published for
        /// it.
        /// </summary>
        private long _delay;

        private ERfMeasureTrigger _triggerEvent;

        #endregion

        #region Builders

        /// <summary>
        /// Constructor
        /// </summary>
        public StartRfMeasure()
        {
            _delay = 0;
            _triggerEvent = ERfMeasureTrigger.None;
        }

        public StartRfMeasure(ICoupler coupler) : this()
        {
            if (coupler == null)
            {
                throw new System.ArgumentNullException("coupler");
            }
        }

        #endregion

        #region Properties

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

        #endregion

        #region ISimulatorAction

        string ISimulatorAction.Command
        {
            // The trigger goes out as its enum number and the delay as the last field; for example
            // a delay of 2500 gives "67 <n> 2500".
            get { return "67 " + (int)TriggerEvent + " " + Delay; }
        }

        #endregion

    }
}

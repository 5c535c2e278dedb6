/*
 * Runs a contactless high-level simulator on a coupler. The constructor wires a contactless
 * channel, a default event parameter set and a cancellable background worker. StartSimulator
 * applies the parameters, starts the device side with the configured event list, and then launches
 * the worker. The worker keeps waiting for simulator events, maps each one to an event and a
 * protocol, passes it to Handle and raises EventReceived. StopSimulator only asks the worker to
 * stop; once the loop exits, the completion handler stops the simulation, closes the channel and
 * releases the coupler's simulator resource.
 */
using System;
using System.ComponentModel;
using MPModel.Conversions;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.HLSimulator.Deprecated
{
    public class CHL14443Simulator : CHLSimulator, IHL14443Simulator
    {
        #region Private Members
        private CComContactlessSimulatorHighLevelMode _comSimulator;

        /// <summary>
        /// Standard dispather for processing simu events
        /// </summary>
        private CHLSimEventDispatcher _eventDispatcher;

        /// <summary>
        /// Worker
        /// </summary>
        private BackgroundWorker _bgWorker;
        #endregion Private Members

        #region Events (Delegate handlers)
        /// <summary>
        /// Event reiceved a new event on the simulator layer
        /// </summary>
        public event EventHandler<ProtocolEventReceivedArgs> EventReceived;
        #endregion Events (Delegate handlers)

        #region Constructor
        public CHL14443Simulator(ICoupler coupler)
            : base(coupler)
        {
            ComSimulator = new CComContactlessSimulatorHighLevelMode(coupler.Communicator, coupler.CouplerNumber);
            SimulatorProtocol = CSimProtocol.GetSimProtocolFromValue(65536u);
            SimulatorParams = CHL14443SimParameter.Default;
            _eventDispatcher = new CHLSimEventDispatcher();
            // This is the same object as ComSimulator, kept under its contactless type for the
            // calls only that type offers, such as WaitSimEvent and Set14443AInitParameters.
            _comSimulator = (CComContactlessSimulatorHighLevelMode)ComSimulator;
            _bgWorker = new BackgroundWorker { WorkerReportsProgress = false, WorkerSupportsCancellation = true };
            _bgWorker.DoWork += Worker_DoWork;
            _bgWorker.RunWorkerCompleted += Worker_RunWorkerCompleted;
        }
        #endregion Constructor
        #region Important bg actions
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            var bw = sender as BackgroundWorker;
            // Cancellation is checked only between waits, so a stop request takes effect after the
            // current WaitSimEvent call returns, up to one timeout later.
            while (!bw.CancellationPending)
            {
                long eventTypeSize, eventType;
                if (_comSimulator.WaitSimEvent(5000, SimulatorProtocol, out eventType, out eventTypeSize))
                {
                    CSimEvent evt = CSimEvent.GetFromValue_14443((int)eventType);
                    // The second out value is read as a protocol number, not as a size.
                    CSimProtocol protocol = CSimProtocol.GetSimProtocolFromValue((uint)eventTypeSize);
                    // Handle runs before subscribers are told, so dispatcher callbacks have
                    // already acted when EventReceived fires on the worker thread.
                    Handle(evt);
                    OnEventReceived(new ProtocolEventReceivedArgs(evt, protocol));
                }
            }
            e.Cancel = true;
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ((CComSimulatorHighLevelMode)_comSimulator).SimStop(SimulatorProtocol);
            _comSimulator.CloseChannel();
            Coupler.CloseSimulatorResource();
            // The error is rethrown only after the simulation, channel and resource are closed, so
            // teardown still happens when the polling loop failed.
            if (e.Error != null)
            {
                throw new ApplicationException("Error while waiting for simulator event.", e.Error);
            }
        }

        protected virtual void OnEventReceived(ProtocolEventReceivedArgs e)
        {
            // The delegate is copied to a local so an unsubscribe between the null check and the
            // call cannot leave a null delegate.
            var handler = EventReceived;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion Important bg actions
        #region Override
        /// <summary>
        /// The base call filters by the parameter event list, while this class's own dispatcher
        /// then receives every event, listed or not.
        /// </summary>
        internal override void Handle(CSimEvent Event)
        {
            base.Handle(Event);
            this._eventDispatcher.Dispatch(Event);
        }

        /// <summary>
        /// start the simulator (deprecated since HL 7816-4 Protocol Simulator)
        /// </summary>
        public override void InitStartSimulator()
        {
            base.InitStartSimulator();
            byte[] cascadeLevel = { 4, 3 };
            byte[] sak1 = { 0x90, 0x98, 0xAD, 0x21 };
            byte[] sak2 = { 0x28 };
            byte[] nfcId3 = { 0x0A, 0x38, 0x77, 0xB1, 0x4A, 0x43, 0x4F, 0x50, 0x33, 0x30 };

            // The byte arrays are passed as hex strings, and the length given for nfcId3 is its
            // byte count, 10.
            _comSimulator.Set14443AInitParameters(CHexTools.ConvertBytesToHexString(cascadeLevel), 0x00, CHexTools.ConvertBytesToHexString(sak1), CHexTools.ConvertBytesToHexString(sak2), nfcId3.Length, CHexTools.ConvertBytesToHexString(nfcId3));
        }

        /// <summary>
        /// start the simulator using default timeout
        /// </summary>
        public override void StartSimulator()
        {
            base.StartSimulator();
            ApplyParameters();
            _comSimulator.WaitNStart(SimulatorProtocol, SimulatorParameters.Events, false, 5000);
            // Calling StartSimulator again before the worker has completed makes RunWorkerAsync
            // throw InvalidOperationException.
            _bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// stops the simulator 
        /// </summary>
        public override void StopSimulator()
        {
            base.StopSimulator();
            _bgWorker.CancelAsync();
        }
        #endregion Override
    }
}

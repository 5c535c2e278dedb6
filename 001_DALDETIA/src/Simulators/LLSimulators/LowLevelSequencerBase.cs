using System;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Communicator;
using MPModel.Interfaces;
using DALDETIA.Simulators.Enums;

namespace DALDETIA.Simulators.LLSimulators
{

    /// <summary>
    /// Base class for low-level sequencers. Its scenario lifecycle and NFC command code are the
    /// same as in HighLevelSequencerBase.
    /// </summary>
    public abstract class LowLevelSequencerBase : ILowLevelSequencer
    {
        protected const string Separator = " ";
        /// <summary>
        /// Every command sent to the simulator ends with a carriage return.
        /// </summary>
        protected const string EndOfLine = "\r";
        private static readonly String ClassName = typeof(LowLevelSequencerBase).FullName;

        protected ISynchCommunicator Communicator;
        protected byte CouplerNumber;
        protected long ScenarioId;

        protected abstract long CreateScenarioInternal(long reserved);
        protected abstract void CloseScenarioInternal();
        protected abstract void ExecuteScenarioInternal(long timeout, long reserved);
        protected abstract void AddRequestToScenarioInternal(Request request, bool synchronize);

        #region Properties
        public long CurrentScenarioId
        {
            get { return ScenarioId; }
        }
        private SequencerState _currentState;
        public SequencerState CurrentState
        {
            get { return _currentState; }
            // The event is raised on every set, even when the new value equals the old one.
            protected set
            {
                _currentState = value;
                OnCurrentStateChanged();
            }
        }
        #endregion

        #region Constructors
        protected LowLevelSequencerBase(ICoupler coupler)
        {
            Communicator = coupler.Communicator;
            CouplerNumber = coupler.CouplerNumber;
        }
        #endregion

        #region Events
        public event EventHandler CurrentStateChanged;

        protected virtual void OnCurrentStateChanged()
        {
            EventHandler handler = CurrentStateChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Creates a new, empty, execution scenario.
        /// </summary>
        /// <param name="reserved">Reserved field. Must be set to 0.</param>
        /// <returns>The identifier of the created scenario.</returns>
        public long CreateScenario(Int64 reserved = 0)
        {
            // If CreateScenarioInternal throws, the state is left at NotInitialized.
            CurrentState = SequencerState.NotInitialized;
            ScenarioId = CreateScenarioInternal(reserved);
            CurrentState = SequencerState.ScenarioCreated;
            return ScenarioId;
        }

        /// <summary>
        /// Closes the execution scenario and frees the associated memory resources.
        /// </summary>
        public void CloseScenario()
        {
            CloseScenarioInternal();
            CurrentState = SequencerState.NotInitialized;
        }

        /// <summary>
        /// Executes the execution scenario.
        /// </summary>
        /// <param name="timeout">The execution timeout in milliseconds. If 0, there is no time out.</param>
        /// <param name="reserved">Reserved field. Must be set to 0.</param>
        public void ExecuteScenario(long timeout, Int64 reserved)
        {
            // On failure the state becomes ScenarioCompletedWithError, and the original exception
            // is still passed on to the caller.
            CurrentState = SequencerState.ScenarioRunning;
            try
            {
                ExecuteScenarioInternal(timeout, reserved);
                CurrentState = SequencerState.ScenarioCompletedSuccessfully;
            }
            catch
            {
                CurrentState = SequencerState.ScenarioCompletedWithError;
                throw;
            }
        }

        /// <summary>
        /// Adds a new labeled command to the execution scenario.
        /// </summary>
        /// <param name="request">The request to add.</param>
        /// <param name="synchronize">The sycnhronization option. If true, the whole scenario will be sent to the simulator prior to its execution.</param>
        public void AddRequestToScenario(Request request, bool synchronize)
        {
            AddRequestToScenarioInternal(request, synchronize);
        }

        /// <summary>
        /// Configures NFC-A and/or NFC-F signals
        /// </summary>
        /// <param name="mode">The working mode.</param>
        /// <param name="behavior">The behavior</param>
        /// <param name="dataRate">Required for working mode GenerateOnly.</param>
        public void ConfigureNFC(NFCMode mode, NFCBehavior behavior, NFCDataRates dataRate)
        {
            // The command is NF01 followed by the coupler, mode, behavior and data rate, all
            // separated by spaces. Mode and behavior are sent as byte values and the data rate as
            // an int.
            string command = "NF01" + Separator + CouplerNumber + Separator + (byte)mode + Separator + (byte)behavior + Separator + (int)dataRate + EndOfLine;
            String response = Communicator.SendString(command);
            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, ClassName, "ConfigureNFC");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            // Only an open scenario is closed, so calling Dispose more than once, or before any
            // scenario was created, does nothing.
            if (CurrentState != SequencerState.NotInitialized)
            {
                CloseScenario();
            }
        }
    }
}

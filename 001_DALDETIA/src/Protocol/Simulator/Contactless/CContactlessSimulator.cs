using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using MPModel.Exceptions;
using DALDETIA.Coupler;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Test;

namespace DALDETIA.Protocol.Simulator.Contactless
{
    /// <summary>
    /// Class of Contactless Simulator.
    /// </summary>
    public class CContactlessSimulator : IContactlessSimulator
    {
        #region const fields

        /// <summary>
        /// We transmit SOF LOW time in micro seconds. The data /t = the value in micro seconds.
        /// </summary>
        internal const String TSCN_PARAM_SOF_LOW = "2";

        /// <summary>
        /// We transmit SOF HIGH time in micro seconds. The data /t = the value in micro seconds.
        /// </summary>
        internal const String TSCN_PARAM_SOF_HIGH = "3";

        /// <summary>
        /// Extra Guard time preceding frame - in micro seconds (S >= 0) (PCD only).
        /// </summary>
        internal const String TSCN_PARAM_EGT = "4";

        /// <summary>
        /// EOF duration in micro seconds (PICC Only).
        /// </summary>
        internal const String TSCN_PARAM_EOF = "5";

        /// <summary>
        /// User specify then exchange name. The simulation for Reception is ignored.
        /// </summary>
        internal const String TSCN_DO_EXCHANGE = "22";

        /// <summary>
        /// Simulate the sending of a Rx parity error at position x.
        /// The simulation for Reception is ignored.
        /// </summary>
        internal const String TSCN_DO_PARITY_ERROR = "23";

        /// <summary>
        /// Simulate the Data Rate change, will generate ~ 62 ms wait internally.
        /// The simulate does not support the Reception.
        /// </summary>
        internal const String TSCN_DO_CHANGE_DATA_RATE = "24";

        /// <summary>
        /// Simulate the sending of a Rx event signal with the Index User_Event_x.
        /// The simulation for Reception is ignored.
        /// </summary>
        internal const String TSCN_DO_USER_EVENT = "25";

        /// <summary>
        /// Simulate a "trigger_out". trigger signal status on CCP:  At “Low” level.
        /// </summary>
        internal const String TSCN_DO_TRIGGER_OUT = "26";

        /// <summary>
        /// This parameter is used to determine the behavior of PICC when the logic “0” pause position is different from T0.
        /// </summary>
        internal const String TSCN_PARAM_TR0 = "27";

        /// <summary>
        /// This parameter is used to determine the behavior of PICC when the logic “1” pause position is different from T0.
        /// </summary>
        internal const String TSCN_PARAM_TR1 = "28";

        /// <summary>
        /// This parameter can be used to force some PICC behavior if the PICC does not send a full carrier after the logic “1” pause.
        /// </summary>
        internal const String TSCN_PARAM_TRF = "29";

        /// <summary>
        /// Simulation of PICC compliance to FDT1 upon receiving an extra parity error.
        /// In this case, the PICC must answer within Tnoresponse1 and after FDT1.
        /// </summary>
        internal const String TSCN_PARAM_FDT1_PICC = "30";

        /// <summary>
        /// Simulation of PICC compliance to a sequence error.
        /// </summary>
        internal const String TSCN_DO_SEQUENCE_ERROR = "32";

        /// <summary>
        /// The simulation changes the datarate used by the tester and PCD simulator, PICC error detectors and the controller FCD.
        /// VICC chooses to or not to change the datarate automatically, depending on the state of its internal change DR capabilities.
        /// </summary>
        internal const String TSCN_DO_CHANGE_VC_DATARATE = "34";

        /// <summary>
        /// Ask to the tester to do a complete anticollision sequence according to CCP setting.
        /// VICC chooses to or not to change the datarate, depending on the state of its internal change DR capabilities.
        /// </summary>
        internal const String TSCN_DO_COMPLETE_ANTICOLLISION = "35";

        /// <summary>
        /// The simulation lists the PICC response.
        /// VICC is waiting for an EOF from the tester (e.g.: VICC is waiting for the reader to send it the disable option).
        /// </summary>
        internal const String TSCN_DO_VICINITY_WAIT_EOF = "36";

        /// <summary>
        /// The simulation handles an object with a PCD pause test given by the user
        /// </summary>
        internal const String TSCN_DO_SET_PCD_MASK = "38";

        /// <summary>
        /// Ask to the tester to send n bits according to received datarate.
        /// </summary>
        internal const String TSCN_DO_WAIT_TYPEA106_SEND_BITS = "43";

        /// <summary>
        /// The simulation simulates the handshake between HCR and CLF controller.
        /// The simulation also simulates wake-up messages which are then transmitted to SE by CLF controller.
        /// </summary>
        internal const String TSCN_DO_HCR_INIT = "44";

        /// <summary>
        /// The simulation simulates the message exchange between HCR and CLF controller during a CLF session.
        /// </summary>
        internal const String TSCN_DO_HCR_EXCHANGE = "45";

        /// <summary>
        /// Simulation parameter. Extra Guard Time before EOF used to generate Frames with time for Receiver between Start and End of Eof.
        /// </summary>
        internal const String TSCN_PARAM_EGT_BEFORE_EOF = "53";

        /// <summary>
        /// Felica bit coding reverse.
        /// </summary>
        internal const String TSCN_PARAM_FELICA_BIT_CODING_REVERSE = "57";

        /// <summary>
        /// Simulate a Change in DutyCycle (value in percent) only available for Felica.
        /// </summary>
        internal const String TSCN_DO_CHANGE_FELICA_DUTY_CYCLE = "58";

        /// <summary>
        /// Simulate the card trigger.
        /// </summary>
        internal const String TSCN_DO_CE_TRIGGER = "65";

        /// <summary>
        /// Integer marker, not a command string like the codes around it.
        /// </summary>
        internal const int PICC_FRAME_SENT_ON_TRIGGER_IN = 1000001;

        /// <summary>
        ///  start RF measurement.
        /// </summary>
        internal const String TSCN_DO_START_RF_MEASURE = "67";

        /// <summary>
        ///  select Voltmeter Range.
        /// </summary>
        internal const String TSCN_DO_SELECT_VOLTMETER_RANGE = "69";

        /// <summary>
        /// Simulate Negative Modulation.
        /// </summary>
        internal const String TSCN_DO_NEGATIVE_MODULATION = "71";

        #endregion

        #region data members

        private readonly DALDETIA.CyriRia.CComContactlessSimulator _comSim;

        private readonly DALDETIA.Test.RfFieldMeasurement.CRfFieldMeasurement _rfFieldMeasurement;

        private readonly ReadOnlyCollection<ESimAction> _availableCommands;

        #endregion

        #region ctor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="coupler">ICoupler interface</param>
        internal CContactlessSimulator(ICoupler coupler)
        {
            if (coupler == null)
                throw new ArgumentNullException("coupler");
            // May be null when the coupler has no such test interface; GetRfFrequency then returns
            // 0.
            _rfFieldMeasurement = coupler.GetTestInterface(ETestInterface.RfFieldMeasurementTest)as DALDETIA.Test.RfFieldMeasurement.CRfFieldMeasurement;

            // The list of all the actions available
            // Reading the mapping for the various actions
            var simulatorLimits = coupler as ISimulatorLimits;
            List<ESimAction> localAvailableCommands;

            // A coupler without simulator limits or a command list is rejected; the list is copied
            // so later changes to the source do not show here.
            if (simulatorLimits != null &&
                (simulatorLimits.SimulatorInfo != null && simulatorLimits.SimulatorInfo.AvailableCommands != null))
            {
                localAvailableCommands = new List<ESimAction>(simulatorLimits.SimulatorInfo.AvailableCommands);
                _availableCommands = new ReadOnlyCollection<ESimAction>(localAvailableCommands);
            }
            else
            {
                throw new ArgumentException("coupler");
            }

            // Retrieve the communicator
            DALDETIA.Coupler.ICouplerInternal internalCoupler = coupler as DALDETIA.Coupler.ICouplerInternal;
            if (internalCoupler != null)
            {
                // Requires the internal coupler interface for the communicator; any other
                // implementation is rejected.
                _comSim = new DALDETIA.CyriRia.CComContactlessSimulator(internalCoupler.Communicator, coupler.CouplerNumber);
            }
            else
            {
                throw new ArgumentException("coupler");
            }

            // Channels are not opened or closed automatically unless a caller turns this on.
            OpenChannelRequired = false;
        }

        #endregion

        #region properties

        /// <summary>
        /// Returns the list of all simulator commands available with the current command set
        /// </summary>
        public ReadOnlyCollection<DALDETIA.Protocol.Simulator.ESimAction> AvailableCommands
        {
            get { return _availableCommands; }
        }

        /// <summary>
        /// Gets flag idle for the Simulator
        /// </summary>
        public bool IsIdle
        {
            get
            {
                return _comSim.IsIdleSimulator();
            }
        }

        /// <summary>
        /// Gets the Simulator Id.
        /// </summary>
        public int SimulatorId
        { get; private set; }

        /// <summary>
        /// Gets flag state Simulating for the Simulator
        /// </summary>
        public bool IsSimulating
        { get; private set; }

        /// <summary>
        /// Gets or sets the OpenChannelAutomatically mode.
        /// </summary>
        public bool OpenChannelRequired
        { get; set; }

        /// <summary>
        /// Compatibility mode is required for : <br />
        /// 
        /// - J2 is required with some specific exchanges, and as a complement between HCR and CLF card controller. <br />
        /// 
        /// - Disable J2 is required with cards which do not respect receive behavior during EOF chirp.<br /> 
        ///   If we do not disable J2, our anticollisions exchanges are mixed-up because antenna switch change becomes instable.<br />
        /// </summary>
        public bool CompatibilityMode
        {
            get
            {
                return _comSim.GetChannelCompatibility(true);
            }
            set
            {
                _comSim.SetChannelCompatibility(value, true);
            }
        }
        #endregion

        #region ISimulator Members

        /// <summary>
        /// Open 1 shot simulator.
        /// </summary>
        /// <param name="spyMode">Is the channel in Spy Mode.</param>
        public void OpenChannel(
            int spyMode)
        {
            _comSim.OpenChannel(spyMode);
        }

        /// <summary>
        /// Close 1 shot simulator.
        /// </summary>
        public void CloseChannel()
        {
            _comSim.CloseChannel();
        }

        /// <summary>
        /// Execute a sequence of simulator commands.
        /// </summary>
        /// <param name="sequence">Commands to execute.</param>
        /// <param name="timeoutMs">Timeout (in ms)</param>
        public void ExecuteSimulator(
            IEnumerable<ISimulatorAction> sequence,
            int timeoutMs)
        {
            int localTimeoutMs = timeoutMs;

            // Non-zero finite values are converted to seconds with integer division, so 1500 ms
            // becomes 1 s, but never below 1 s, as 0 has its own meaning; Infinite and 0 pass
            // unchanged.
            if (timeoutMs != Timeout.Infinite && timeoutMs != 0)
            {
                // Convert per ms unit to second unit.
                localTimeoutMs = Math.Max(1, timeoutMs / 1000);
            }

            // Commands are added in enumeration order, which is the order they run in.
            int localSequenceId = _comSim.OpenSimulator();

            foreach (ISimulatorAction action in sequence)
                _comSim.AddToSimulator(localSequenceId, action.Command);

            _comSim.ExecuteSimulator(localSequenceId, localTimeoutMs);

            // If Timeout is infinite we close sequence when simulation is finished
            if (timeoutMs != 0)
            {
                // Close the simulator
                _comSim.CloseSimulator(localSequenceId);
            }
        }

        /// <summary>
        /// Execute a simulator command identified by Id.
        /// </summary>
        /// <param name="sequenceId">Command identifier.</param>
        /// <param name="timeoutMs">Timeout</param>
        public void ExecuteSimulator(
            int sequenceId,
            int timeoutMs)
        {
            // This overload passes the timeout through unconverted, unlike the sequence overload.
            _comSim.ExecuteSimulator(sequenceId, timeoutMs);
        }

        /// <summary>
        /// Execute the command in text format.
        /// </summary>
        /// <param name="timeoutMs">Timeout</param>
        public void ExecuteSimulator(int timeoutMs)
        {
            _comSim.ExecuteSimulator(timeoutMs);
        }

        /// <summary>
        /// Open the simulator.
        /// </summary>
        public int OpenSimulator()
        {
            return _comSim.OpenSimulator();
        }

        /// <summary>
        /// Open a new sequence of simulaton and open the channel if required.
        /// </summary>
        public int OpenSimulatorAndChannel()
        {
            if (OpenChannelRequired)
            {
                try
                {
                    // Opens in spy mode 2.
                    OpenChannel(2);
                }
                catch (CMPException e)
                {
                    // No channel is available
                    if (e.ErrorCode != 712)
                    {
                        throw;
                    }
                }
            }

            // Open the Simulator
            return _comSim.OpenSimulator();
        }

        /// <summary>
        /// Close the simulator.
        /// </summary>
        /// <param name="sequenceId">Simulator sequence identifier.</param>
        public void CloseSimulator(int sequenceId)
        {
            _comSim.CloseSimulator(sequenceId);
        }

        /// <summary>
        /// Close the last simulator.
        /// </summary>
        public void CloseSimulator()
        {
            _comSim.CloseSimulator();
        }

        /// <summary>
        /// Close the simulator and the channel if required.
        /// </summary>
        /// <param name="sequenceId">Simulator Sequence identifier.</param>
        public void CloseSimulatorAndChannel(int sequenceId)
        {
            // Close Simulator
            _comSim.CloseSimulator(sequenceId);

            // Close channel if required
            if (OpenChannelRequired)
            {
                CloseChannel();
            }
        }

        /// <summary>
        /// Close last instance of the simulator.
        /// </summary>
        public void CloseLastSimulator()
        {
            _comSim.CloseLastSimulator();
        }

        /// <summary>
        /// Add an action to simulation.
        /// </summary>
        /// <param name="sequenceId">Sequence identifier</param>
        /// <param name="actionToAdd">Action to add</param>
        public void AddToSimulator(int sequenceId, ISimulatorAction actionToAdd)
        {
            _comSim.AddToSimulator(sequenceId, actionToAdd.Command);
        }

        /// <summary>
        /// Add an action to simulation.
        /// </summary>
        /// <param name="actionToAdd">Action to add.</param>
        public void AddToSimulator(ISimulatorAction actionToAdd)
        {
            _comSim.AddToSimulator(actionToAdd.Command);
        }

        /// <summary>
        /// Add an action to simulation.
        /// </summary>
        /// <param name="sequenceId">Sequence Identifier</param>
        /// <param name="actionToAdd">Action to add</param>
        public void AddToSimulator(int sequenceId, string actionToAdd)
        {
            _comSim.AddToSimulator(sequenceId, actionToAdd);
        }

        /// <summary>
        /// Add an action to simulation.
        /// </summary>
        /// <param name="actionToAdd">Action to add.</param>
        public void AddToSimulator(string actionToAdd)
        {
            _comSim.AddToSimulator(actionToAdd);
        }

        /// <summary>
        /// Set LMA for card emulation
        /// </summary>
        /// <param name="low">low value</param>
        /// <param name="high">high value</param>
        public void SetLmaForCardEmulation(int low, int high)
        {
            _comSim.SetLmaForCardEmulation(low, high);
        }

        /// <summary>
        /// Set LMA for EMD
        /// </summary>
        /// <param name="low">low value</param>
        /// <param name="high">high value</param>
        public void SetLmaForEmd(int low, int high)
        {
            _comSim.SetLmaForEmd(low, high);
        }

        /// <summary>
        /// Select the PCD/PICC load antenna.
        /// </summary>
        /// <param name="load">Load</param>
        public void SelectLoadAntennaNfc(ELoadAntennaNfc load)
        {
            _comSim.SelectLoadAntennaNfc((int)load);
        }

/// <summary>
/// Get RF frequency in Hz
/// </summary>
/// <param name="resolution">resolution</param>
/// <returns>RF frequency in Hz</returns>
public uint GetRfFrequency(ERfFrequencyResolution resolution)
{
if (_rfFieldMeasurement != null)
{
// Uses a fixed 500 as the second argument.
return _rfFieldMeasurement.GetRfFrequency(resolution, 500);
}
return 0;
}

/// <summary>
/// Set PCD pause max
/// </summary>
/// <param name="cardType">Card type</param>
/// <param name="pauseDurationNs">Pause duration in Ns</param>
/// <param name="frequencyHz">Card frequenccy in Hz</param>
public void SetPcdPauseMax(EClCardType cardType, uint pauseDurationNs, int frequencyHz = 13560000)
{
// Cycles are pause times frequency times 10 in nanosecond units: 1000 ns at 13.56 MHz gives 1000 *
// 0.1356 = 135 after truncation to ushort; large results wrap.
var pauseDurationCarrierCycles = (ushort)(pauseDurationNs / (1 / (frequencyHz * 1e-9 * 10)));
_comSim.SetPcdPauseMax(cardType, pauseDurationCarrierCycles);
}

#endregion
}
}

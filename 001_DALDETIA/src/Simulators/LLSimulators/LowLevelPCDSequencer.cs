using System;

using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.Simulators.Enums;
using MPModel.Conversions;

using System.Globalization;

namespace DALDETIA.Simulators.LLSimulators
{
    /// <summary>
    /// Implements a low level sequencer for PCD simulation.
    /// </summary>
    public class LowLevelPCDSequencer : LowLevelSequencerBase, ILowLevelPCDSequencer
    {
        /// <summary>
        /// Class name used for error management.
        /// </summary>
        private static readonly string ClassName = typeof(LowLevelPCDSequencer).FullName;

        /// <summary>
        /// Constant sent to the simulator when opening a scenario.
        /// </summary>
        private const long OpenScenarioConstant = 2;

        /// <summary>
        /// Minimum value for <see cref="ILowLevelPCDSequencer.SetPauseWidthTypeA"/>.
        /// </summary>
        public const long MinPauseWidthTypeA = 100;

        /// <summary>
        /// Maximum value for <see cref="ILowLevelPCDSequencer.SetPauseWidthTypeA"/>.
        /// </summary>
        public const long MaxPauseWidthTypeA = 4500;

        /// <summary>
        /// Minimum value for <see cref="ILowLevelPCDSequencer.SetPauseWidthTypeVicinity"/>.
        /// </summary>
        public const long MinPauseWidthVicinity = 100;

        /// <summary>
        /// Maximum value for <see cref="ILowLevelPCDSequencer.SetPauseWidthTypeVicinity"/>.
        /// </summary>
        public const long MaxPauseWidthVicinity = 4500;

        /// <summary>
        /// Minimum value for <see cref="ILowLevelPCDSequencer.SetRFFieldStrength"/>.
        /// </summary>
        public const long MinRFFieldStrength = 0;

        /// <summary>
        /// Maximum value for <see cref="ILowLevelPCDSequencer.SetRFFieldStrength"/>.
        /// </summary>
        public const long MaxRFFieldStrength = 150;

        /// <summary>
        /// Minimum value for <see cref="ILowLevelPCDSequencer.AddUserEvent"/>.
        /// </summary>
        public const long MinUserEventId = 0;

        /// <summary>
        /// Maximum value for <see cref="ILowLevelPCDSequencer.AddUserEvent"/>.
        /// </summary>
        public const long MaxUserEventId = 7;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="coupler">Reference to a coupler.</param>
        public LowLevelPCDSequencer(ICoupler coupler)
            : base(coupler)
        {
        }

        /// <summary>
        /// Creates (opens) a scenario.
        /// </summary>
        /// <param name="reserved">Reserved parameter.</param>
        /// <returns>The ID of the created scenario.</returns>
        protected override long CreateScenarioInternal(long reserved)
        {
            // The query is a space-separated text command terminated by a carriage return; the
            // open mode comes from OpenScenarioConstant and the reserved value is passed through
            // as a decimal number.
            string strQuery = $"SCOP {CouplerNumber} {OpenScenarioConstant} {reserved}\r";
            string strResp = Communicator.SendString(strQuery);
            // A non-success error code makes CErrorManager throw before any argument is read, so
            // the code below only sees replies the simulator accepted.
            CParseResult pr = CParser.Parse(strResp);

            // Manage simulator errors
            CErrorManager.ManageErrorCode(pr.ErrorCode, ClassName, "OpenScenarioInternal");

            // Retrieve scenario id
            string[] args = pr.GetArgs();
            // A successful reply that carries no arguments still cannot yield a scenario id, so it
            // is treated as a failure instead of returning a default id.
            if (args == null || args.Length <= 0)
            {
                throw new ApplicationException();
            }

            long id;
            // The simulator returns the id as hexadecimal, for example "1A" parses to 26; later
            // commands send it back through CHexTools.LongToHex, so the two formats must stay in
            // step.
            if (!Int64.TryParse(args[0], NumberStyles.HexNumber, null, out id))
            {
                throw new FormatException($"Unable to parse '{args[0]}' as a valid scenario identifier.");
            }

            return id;
        }

        /// <summary>
        /// Closes the currently open scenario.
        /// </summary>
        protected override void CloseScenarioInternal()
        {
            // The scenario id is written in hex here, matching the hex parse done when the
            // scenario was opened.
            string strQuery = $"SCCL {CouplerNumber} {CHexTools.LongToHex(this.ScenarioId)}\r";
            string strResp = Communicator.SendString(strQuery);
            CParseResult pr = CParser.Parse(strResp);

            // Manage simulator errors
            CErrorManager.ManageErrorCode(pr.ErrorCode, ClassName, "CloseScenarioInternal");
        }

        /// <summary>
        /// Executes currently opened scenario.
        /// </summary>
        /// <param name="timeout">Timeout value. Scenario execution has to be terminated before timeout time has elapsed.</param>
        /// <param name="reserved">Reserved parameter.</param>
        protected override void ExecuteScenarioInternal(long timeout, long reserved)
        {
            // The timeout argument is not part of this command; only the reserved value follows
            // the scenario id.
            string strQuery = $"SCEX {CouplerNumber} {CHexTools.LongToHex(this.ScenarioId)} {reserved}\r";
            string strResp = Communicator.SendString(strQuery);
            CParseResult pr = CParser.Parse(strResp);

            // Manage simulator errors
            CErrorManager.ManageErrorCode(pr.ErrorCode, ClassName, "ExecuteScenarioInternal");
        }

        /// <summary>
        /// Adds a <see cref="Request"/> to the scenario.
        /// </summary>
        /// <param name="request">Reference to a request.</param>
        /// <param name="synchronize">Specifies if the request has to be send without waiting for a resynchronization of PCD and PICC.</param>
        protected override void AddRequestToScenarioInternal(Request request, bool synchronize)
        {
            // Compute PCD CRC argument
            PCDCRC pcdCRC = PCDCRC.EXCHANGE_NOPCDCRC;
            // The CRC flag is taken from the request alone; a PCD exchange carries no
            // expected-response data.
            if (request.HasCRC)
            {
                pcdCRC = PCDCRC.EXCHANGE_PCDCRC;
            }

            // By default the exchange waits for a reception and sends a timeout of 0.
            ExchangeWaitRx exchangeWaitRx = ExchangeWaitRx.EXCHANGE_WAIT_RX;
            long exchangeRXTimeout = 0;
            int nbBits = request.NbBits;
            // The request's WaitRXTimeout is sent only when WaitRX is false, so with WaitRX true
            // any timeout set on the request is ignored.
            if (!request.WaitRX)
            {
                exchangeWaitRx = ExchangeWaitRx.EXCHANGE_NO_WAIT_RX;
                exchangeRXTimeout = request.WaitRXTimeout;
            }

            // The argument order is CRC flag, bit count, hex payload, wait mode, timeout, and it
            // is sent exactly as listed.
            AddActionToScenarioInternal(
                this.ScenarioId,
                ParameterTypes.TSCN_DO_EXCHANGE,
                (long)pcdCRC,
                nbBits,
                CHexTools.ConvertBytesToHexString(request.Content),
                (long) exchangeWaitRx,
                exchangeRXTimeout);
        }

        /// <summary>
        /// Adds a new action to be executed when scenario will be executed.
        /// </summary>
        /// <param name="scenarioId">Scenario identifier.</param>
        /// <param name="paramType">Action's type.</param>
        /// <param name="parameterArgs">Action's specific arguments.</param>
        protected void AddActionToScenarioInternal(long scenarioId, ParameterTypes paramType, params object[] parameterArgs)
        {
            // Arguments are joined with single spaces through their default ToString, so enums
            // must be cast to long by callers to send a number instead of a name.
            string strQuery = 
                $"SCAD {CouplerNumber} {CHexTools.LongToHex(scenarioId)} {(long) paramType} {string.Join(" ", parameterArgs)}\r";
            string strResp = Communicator.SendString(strQuery);
            CParseResult pr = CParser.Parse(strResp);

            // Manage simulator errors
            CErrorManager.ManageErrorCode(pr.ErrorCode, ClassName, "AddActionToScenarioInternal");
        }

        /// <summary>
        /// Used to set the type of card used for type B communication. Default is PICC.
        /// </summary>
        public void SetCardType(CardType cardType)
        {
            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_PARAM_CARD_TYPE, (long) cardType);
        }

        /// <summary>
        /// Sets minimum pause width for TYPE A communication.
        /// </summary>
        /// <param name="pauseWidth">Pause's width in µs. Accepts values between <see cref="MinPauseWidthTypeA"/> and <see cref="MaxPauseWidthTypeA"/>.</param>
        public void SetPauseWidthTypeA(long pauseWidth)
        {
            // Both bounds are inclusive: 100 and 4500 are accepted, 99 and 4501 throw before
            // anything reaches the simulator.
            if (pauseWidth < MinPauseWidthTypeA || pauseWidth > MaxPauseWidthTypeA)
            {
                throw new ArgumentException(
                    $"Value '{pauseWidth}' is not between '{MinPauseWidthTypeA}' and '{MaxPauseWidthTypeA}'.",
                    nameof(pauseWidth));
            }

            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_PARAM_PAUSE_WIDTH, pauseWidth);
        }

        /// <summary>
        /// Sets minimum pause width for Vicinity communication.
        /// </summary>
        /// <param name="pauseWidth">Pause's width in µs. Accepts values between <see cref="MinPauseWidthVicinity"/> and <see cref="MaxPauseWidthVicinity"/>.</param>
        public void SetPauseWidthTypeVicinity(long pauseWidth)
        {
            // The Vicinity range is held in its own constants even though it currently matches
            // Type A, so the two can be changed independently.
            if (pauseWidth < MinPauseWidthVicinity || pauseWidth > MaxPauseWidthVicinity)
            {
                throw new ArgumentException(
                    $"Value '{pauseWidth}' is not between '{MinPauseWidthVicinity}' and '{MaxPauseWidthVicinity}'.",
                    nameof(pauseWidth));
            }

            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_PARAM_PAUSE_WIDTH_VICINITY, pauseWidth);
        }

        /// <summary>
        /// Sets current RF field value. Expect a value between <see cref="MinRFFieldStrength"/> and <see cref="MaxRFFieldStrength"/>.
        /// </summary>
        /// <param name="strength">Value to be set (between #MinFieldStrength and #MaxFieldStrength).</param>
        public void SetRFFieldStrength(long strength)
        {
            // The inclusive range is 0 to 150; unlike the pause-width checks, the exception here
            // carries no parameter name.
            if (strength < MinRFFieldStrength || strength > MaxRFFieldStrength)
            {
                throw new ArgumentException(
                    $"Value '{strength}' is not between '{MinRFFieldStrength}' and '{MaxRFFieldStrength}'.");
            }

            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_DO_RF_FIELD_STRENGTH, strength);
        }

        /// <summary>
        /// Sets RF field off time value.
        /// </summary>
        /// <param name="duration">Time the RF field has to stay in off state.</param>
        public void SetRFFieldReset(long duration)
        {
            // No range check is applied; the duration is sent as given.
            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_DO_RF_RESET, duration);
        }

        /// <summary>
        /// Sets FWT value. Max value is <b>7200 Etu</b>.
        /// </summary>
        /// <param name="duration">New FWT timeout value (between <b>0</b> and <b>7200</b> Etu).</param>
        public void SetFWT(long duration)
        {
            // The documented limit of 7200 is not enforced here; any value is forwarded to the
            // simulator.
            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_PARAM_FWT, duration);
        }

        /// <summary>
        /// Changes FDT from PCD to PICC value. This value is set to <b>80 µs</b> by default. Max value is <b>500 µs</b>.
        /// </summary>
        /// <param name="duration">New FDT timeout value (between <b>0</b> and <b>500</b> µs).</param>
        public void SetFDT(long duration)
        {
            // The documented limit of 500 is not enforced here; any value is forwarded to the
            // simulator.
            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_PARAM_FDT_PCD, duration);
        }

        /// <summary>
        /// Changes data rate used for communication between the PCD and the PICC. Default value is <see cref="DataRates.PCD_106_PICC_106"/>.
        /// </summary>
        /// <param name="pcdDataRate">PCD data rate value (from PCD to PICC).</param>
        /// <param name="piccDataRate">PICC data rate value (from PICC to PCD).</param>
        public void SetDataRate(DataRates pcdDataRate, DataRates piccDataRate)
        {
            // PCD and PICC rates are sent as two separate numeric arguments in that order.
            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_DO_CHANGE_DATA_RATE, (long)pcdDataRate, (long)piccDataRate);
        }

        /// <summary>
        /// Changes Vicinity communication parameters (Sequencer only).
        /// </summary>
        /// <param name="codingMode">New vicinity coding mode.</param>
        /// <param name="dataRate">New vicinity data rate.</param>
        /// <param name="nbSubcarriers">New vicinity subcarrier number configuration.</param>
        public void ChangeVicinityCommunicationMode(VicinityCodingModes codingMode, VicinityDataRates dataRate, VicinitySubcarriers nbSubcarriers)
        {
            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_DO_CHANGE_VC_COMMUNICATION, (long)codingMode, (long)dataRate, (long)nbSubcarriers);
        }

        /// <summary>
        /// Generates a parity error during type A communication.
        /// </summary>
        /// <param name="byteIndex">Zero based index identifying the byte to add parity error into.</param>
        public void AddParityErrorTypeA(long byteIndex)
        {
            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_DO_PARITY_ERROR, byteIndex);
        }

        /// <summary>
        /// Adds a user event during the scenario. Expects values between <see cref="MinUserEventId"/> and <see cref="MaxUserEventId"/>.
        /// </summary>
        public void AddUserEvent(long userEventId)
        {
            // Only ids 0 to 7 inclusive pass; this check throws ArgumentOutOfRangeException,
            // unlike the ArgumentException used by the other range checks.
            if (userEventId < MinUserEventId || userEventId > MaxUserEventId)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(userEventId),
                    $"Value '{userEventId}' is not between '{MinUserEventId}' and '{MaxUserEventId}'.");
            }

            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_DO_USER_EVENT, userEventId);
        }

        /// <summary>
        /// Adds a time delay in the scenario. Expects value > 0.
        /// </summary>
        /// <param name="duration">Duration of the added time delay event.</param>
        public void AddTimeDelay(long duration)
        {
            // The summary asks for a value above 0, but no check is applied and the value is
            // forwarded as given.
            AddActionToScenarioInternal(this.ScenarioId, ParameterTypes.TSCN_DO_TEMPO, duration);
        }

        /// <summary>
        /// Asks the simulator to set or reset a TriggerOut.
        /// </summary>
        public void AddTriggerOut(TriggerBehaviors behavior, TriggerNumbers triggerNumber, TriggerState triggerState)
        {
            // Every behavior other than TSCN_DO_TRIGGER_OUT maps to the matching-trigger action.
            ParameterTypes paramType = behavior == TriggerBehaviors.TSCN_DO_TRIGGER_OUT ? ParameterTypes.TSCN_DO_TRIGGER_OUT : ParameterTypes.TSCN_DO_TRIGGER_OUT_MATCHING;
            // The caller's state is overwritten for the matching behavior, so passing TRIGGER_ON
            // there has no effect.
            if (behavior != TriggerBehaviors.TSCN_DO_TRIGGER_OUT)
            {
                // If trigger's behavior is not TSCN_DO_TRIGGER_OUT, TriggerState is always considered to be OFF.
                triggerState = TriggerState.TRIGGER_OFF;
            }

            AddActionToScenarioInternal(
                this.ScenarioId, 
                paramType, 
                 (long)triggerNumber,
                 (long)triggerState);
        }
    }
}

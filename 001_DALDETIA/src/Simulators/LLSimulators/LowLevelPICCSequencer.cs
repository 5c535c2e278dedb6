using System;

using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.Simulators.Enums;

using MPModel.Conversions;

using System.Globalization;

namespace DALDETIA.Simulators.LLSimulators
{
    /// <summary>
    /// Implements a low level sequencer for PICC simulation.
    /// </summary>
    public class LowLevelPICCSequencer : LowLevelSequencerBase, ILowLevelPICCSequencer
    {
        /// <summary>
        /// Class name used for error management.
        /// </summary>
        private static readonly string ClassName = typeof(LowLevelPICCSequencer).FullName;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="coupler">Reference to a coupler.</param>
        public LowLevelPICCSequencer(ICoupler coupler)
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
            // A channel is opened before the scenario and closed in CloseScenarioInternal, so open
            // and close must stay paired.
            ChannelOpen();
            string strQuery = $"SCO2 {CouplerNumber} {reserved}\r";
            string strResp = Communicator.SendString(strQuery);
            CParseResult pr = CParser.Parse(strResp);

            // Manage simulator errors
            CErrorManager.ManageErrorCode(pr.ErrorCode, ClassName, "OpenScenarioInternal");

            // Retrieve scenario id
            string[] args = pr.GetArgs();
            // A successful reply without arguments cannot yield a scenario id, so it is treated as
            // a failure.
            if (args == null || args.Length <= 0)
            {
                throw new ApplicationException();
            }

            long id;
            // The id is returned in hex, for example "1A" parses to 26, and is sent back later
            // through CHexTools.LongToHex.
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
            // If this close reports an error, CErrorManager throws before ChannelClose, so the
            // channel opened at creation stays open.
            string strQuery = $"SCC2 {CouplerNumber} {CHexTools.LongToHex(this.ScenarioId)}\r";
            string strResp = Communicator.SendString(strQuery);
            CParseResult pr = CParser.Parse(strResp);

            // Manage simulator errors
            CErrorManager.ManageErrorCode(pr.ErrorCode, ClassName, "CloseScenarioInternal");
            ChannelClose();
        }

        /// <summary>
        /// Executes currently opened scenario.
        /// </summary>
        /// <param name="timeout">Timeout value. Scenario execution has to be terminated before timeout time has elapsed.</param>
        /// <param name="reserved">Reserved parameter.</param>
        protected override void ExecuteScenarioInternal(long timeout, long reserved)
        {
            // Unlike the PCD command, this one sends the timeout and not the reserved value.
            string strQuery = $"SCE2 {CouplerNumber} {CHexTools.LongToHex(this.ScenarioId)} {timeout}\r";
            string strResp = Communicator.SendString(strQuery);
            CParseResult pr = CParser.Parse(strResp);

            // Manage simulator errors
            CErrorManager.ManageErrorCode(pr.ErrorCode, ClassName, "ExecuteScenarioInternal");
        }

        /// <summary>
        /// Adds a <see cref="Request"/> to the scenario.
        /// </summary>
        /// <param name="request">Reference to a request.</param>
        protected override void AddRequestToScenarioInternal(Request request, bool synchronize)
        {
            // These defaults hold only until the branch below; the PCD CRC is set from the request
            // on both paths.
            PCDCRC pcdCRC = PCDCRC.EXCHANGE_PCDCRC;
            PICCCRC piccCRC = PICCCRC.EXCHANGE_NOPICCCRC;
            string sendExchangeData = CHexTools.ConvertBytesToHexString(request.Content);
            // The string "0" stands for "no data expected" when the response is empty.
            string expectedExchangeData = "0";
            int exchangeRXDataLength = 0;
            // The synchronize flag is sent as the text "1" or "0".
            string synchroFromPCD = synchronize ? "1" : "0";

            // ExpectedResponse is dereferenced without a null check, so every request sent here
            // must carry a response object, possibly an empty one.
            if (request.ExpectedResponse.IsEmpty)
            {
                // Only pcdCRC is computed for empty response
                pcdCRC = request.HasCRC ? PCDCRC.EXCHANGE_PCDCRC : PCDCRC.EXCHANGE_NOPCDCRC;
            }
            else
            {
                pcdCRC = request.HasCRC ? PCDCRC.EXCHANGE_PCDCRC : PCDCRC.EXCHANGE_NOPCDCRC;
                piccCRC = request.ExpectedResponse.HasCRC ? PICCCRC.EXCHANGE_PICCCRC : PICCCRC.EXCHANGE_NOPICCCRC;
                expectedExchangeData = CHexTools.ConvertBytesToHexString(request.ExpectedResponse.Content);
                // The byte count is sent here, for example a 4-byte response sends 4.
                exchangeRXDataLength = request.ExpectedResponse.Content.Length;
            }

            // This argument order is positional on the simulator side; inserting or reordering
            // arguments changes their meaning.
            AddActionToScenarioInternal(
                this.ScenarioId,
                ParameterTypes.TSCN_DO_EXCHANGE,
                (long)pcdCRC,
                (long)piccCRC,
                (long)request.PCDFrameType,
                synchroFromPCD,         // Synchro before sending
                request.NbBits,         // Number of bits of the exchange
                sendExchangeData,       // Data to be sent
                exchangeRXDataLength,   // Data length to be received
                expectedExchangeData,   // Data to be received
                0);                     // Nb of bits to be ignored
        }

        /// <summary>
        /// Adds a new action to be executed when scenario will be executed.
        /// </summary>
        /// <param name="scenarioId">Scenario identifier.</param>
        /// <param name="paramType">Action's type.</param>
        /// <param name="parameterArgs">Action's specific arguments.</param>
        protected void AddActionToScenarioInternal(long scenarioId, ParameterTypes paramType, params object[] parameterArgs)
        {
            // This is the same layout as the PCD form but uses the SCA2 command; arguments are
            // joined with spaces through their default ToString.
            string strQuery =
                $"SCA2 {CouplerNumber} {CHexTools.LongToHex(scenarioId)} {(long)paramType} {string.Join(" ", parameterArgs)}\r";
            string strResp = Communicator.SendString(strQuery);
            CParseResult pr = CParser.Parse(strResp);

            // Manage simulator errors
            CErrorManager.ManageErrorCode(pr.ErrorCode, ClassName, "AddActionToScenarioInternal");
        }

        /// <summary>
        /// Opens simulated channel.
        /// </summary>
        public void ChannelOpen()
        {
            // The channel is always opened with mode 2.
            string strQuery = $"CHOP {CouplerNumber} {2}\r";
            string strResp = Communicator.SendString(strQuery);
            CParseResult pr = CParser.Parse(strResp);

            // Manage simulator errors
            CErrorManager.ManageErrorCode(pr.ErrorCode, ClassName, "ChannelOpen");
        }

        /// <summary>
        /// Closes current channel.
        /// </summary>
        public void ChannelClose()
        {
            string strQuery = $"CHCL {CouplerNumber}\r";
            string strResp = Communicator.SendString(strQuery);
            CParseResult pr = CParser.Parse(strResp);

            // Manage simulator errors
            CErrorManager.ManageErrorCode(pr.ErrorCode, ClassName, "ChannelClose");
        }

        /// <summary>
        /// Adjusts PCD field until simulated PICC is powered.
        /// </summary>
        /// <param name="timeout">Timeout value in milliseconds. If PCD field cannot be adjusted before timeout occurs, it stops adjusting.</param>
        public void AdjustLevelRFField(long timeout)
        {
            string strQuery = $"ADRF {CouplerNumber} {timeout}\r";
            string strResp = Communicator.SendString(strQuery);
            CParseResult pr = CParser.Parse(strResp);

            // Manage simulator errors
            CErrorManager.ManageErrorCode(pr.ErrorCode, ClassName, "AdjustLevelRFField");
        }

        /// <summary>
        /// Sets TR0 duration for TYPE B communication (NRZ mode).
        /// </summary>
        /// <param name="tr0">New TR0 duration (in carrier state).</param>
        public void SetTR0ForTypeB(long tr0)
        {
        }

        /// <summary>
        /// Sets TR1 duration for TYPE B communication (NRZ mode).
        /// </summary>
        /// <param name="tr1">New TR1 duration.</param>
        public void SetTR1ForTypeB(long tr1)
        {
            // Only the multiple-of-16 rule is checked; for example 32 passes and 40 throws, and
            // nothing is sent to the simulator.
            if (tr1 % 16 != 0)
            {
                throw new System.ArgumentException("Parameter must be a multiple of 16 periods.", nameof(tr1));
            }
        }

        /// <summary>
        /// Sets SOF Low duration for TYPE B communication (NRZ mode).
        /// </summary>
        /// <param name="lowDuration">New SOF Low duration (in carrier state).</param>
        public void SetSOFLowDurationForTypeB(long lowDuration)
        {
            // Only the multiple-of-16 rule is checked; nothing is sent to the simulator.
            if (lowDuration % 16 != 0)
            {
                throw new System.ArgumentException("Parameter must be a multiple of 16 periods.", nameof(lowDuration));
            }
        }

        /// <summary>
        /// Sets SOF High duration for TYPE B (NRZ mode).
        /// </summary>
        /// <param name="highDuration">New SOF high duration</param>
        public void SetSOFHighDurationForTypeB(long highDuration)
        {
            // Only the multiple-of-16 rule is checked; nothing is sent to the simulator.
            if (highDuration % 16 != 0)
            {
                throw new System.ArgumentException("Parameter must be a multiple of 16 periods.", nameof(highDuration));
            }
        }

        /// <summary>
        /// Sets EGT duration for TYPE B communication.
        /// </summary>
        /// <param name="duration">New EGT duration. Max EGT is 1917 carrier periods (must be a multiple of 16).</param>
        public void SetEGTForTypeB(long duration)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Sets EOF duration for TYPE B communication (NRZ mode).
        /// </summary>
        /// <param name="duration">New EOF duration (high state).</param>
        public void SetEOFDurationForTypeB(long duration)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Sets FS2-FS1 off pause duration for TYPE B communication (NRZ mode).
        /// </summary>
        /// <param name="duration">New FS2-FS1 off pause duration (max value is 1917 carrier periods, multiple of 16).</param>
        public void SetFS2FSOffTimeForTypeB(long duration)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Sets new FDT from PCD to PICC value.
        /// </summary>
        /// <param name="fdtduration">FDT duration in µs.</param>
        public void SetFDTFromPCD2PICC(long fdtduration)
        {
        }

        /// <summary>
        /// Changes data rate used for communication between the PCD and the PICC.
        /// Default value is <see cref="DataRates.PCD_106_PICC_106"/>.
        /// </summary>
        /// <param name="pcdDataRate">PCD data rate value (from PCD to PICC).</param>
        /// <param name="piccDataRate">PICC data rate value (from PICC to PCD).</param>
        public void SetDataRate(DataRates pcdDataRate, DataRates piccDataRate)
        {
        }

        /// <summary>
        /// Sets Vicinity data rate.
        /// </summary>
        /// <param name="dataRate">New vicinity data rate value.</param>
        /// <param name="numberOfSubcarriers">New vicinity number of subcarriers value.</param>
        public void SetDataRateVicinity(VicinityDataRates dataRate, VicinitySubcarriers numberOfSubcarriers)
        {
        }

        /// <summary>
        /// Changes the expected PCD response masks.
        /// </summary>
        /// <param name="frameType">PCD's frames concerned by the change.</param>
        /// <param name="bitMask">New bit mask (Sequencer mask is a <b>byte</b> array)</param>
        public void SetPCDMask(PCDFrameType frameType, byte[] bitMask)
        {
            throw new System.NotSupportedException();
        }

        #region NFC Raw Exchange Methods
        /// <summary>
        /// Exchanges a raw frame during a TYPE A scenario.
        /// </summary>
        /// <param name="synchro">Indicates if a synchro bit has to be sent during the communication.</param>
        /// <param name="expectedPCDFrame">PCD expected frame.</param>
        /// <param name="piccResponse">PICC's response.</param>
        public void AddRawExchangeTypeA(
            bool synchro,
            RawFrame<PCDRawExchangeValue> expectedPCDFrame,
            RawFrame<PICCRawExchangeValue> piccResponse)
        {
            throw new System.NotSupportedException();
        }
        #endregion
    }
}

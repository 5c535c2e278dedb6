using System;
using DALDETIA.CyriRia.Communicator;
using MPModel.Interfaces;
using MPModel.Exceptions;
using MPModel.Enums;
using DALDETIA.CyriRia.Enumeration.ContactLess.Qi;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Class <c>ComSequencer</c>
    /// Represents a Sequencer Command for one specific protocol (for example: 'Global Platform')
    /// </summary>
    public class CComSequencer
    {
        // Constants
        public const Int32 INFINITE_TIMEOUT_USER = -1;
        /// <summary>
        /// The device encodes an infinite timeout as the all-ones 32-bit value.
        /// </summary>
        private const UInt32 INFINITE_TIMEOUT_DEVICE = 0xFFFFFFFF;

        private const Int32 RET_OK = 0;

        private const String SEPARATOR = " ";
        private const String END_LINE = "\r";

        // Attributes
        private ISynchCommunicator m_device;

        /// <summary>
        /// Every sequencer command sends the coupler number as its first argument.
        /// </summary>
        private Byte m_couplerNumber;

        private Int32 m_sequencerId;
        private Boolean m_sequencerOpened;

        /// <summary>
        /// Create an instance of <c>ComSequencer</c>
        /// </summary>
        /// <param name="connectedDevice">The connected device. Cannot be null</param>
        /// <param name="couplerNumber">The coupler index in the connected device</param>
        public CComSequencer(ISynchCommunicator connectedDevice, Byte couplerNumber)
        {
            m_device = connectedDevice;
            m_couplerNumber = couplerNumber;
            // -1 with m_sequencerOpened false means no sequence is tracked, so CloseLastSequence
            // sends nothing.
            m_sequencerId = -1;
            m_sequencerOpened = false;
        }

        #region Commands management functions
        /// <summary>
        /// Adds a command to the specified sequence
        /// </summary>
        /// <param name="sequenceID">sequence identifier</param>
        /// <param name="command">command to add</param>
        public void AddToSequence(Int32 sequenceID, String command)
        {
            // Create command string
            const String CMD = "SEAD";
            // Sequence identifiers go to the device in hexadecimal, matching the hex parse in
            // OpenSequence.
            String commandSend = CMD + SEPARATOR
                                   + m_couplerNumber + SEPARATOR
                                   + sequenceID.ToString("X") + SEPARATOR
                                   + command + END_LINE;

            // Send Command to device and wait for its response
            String commandReceived = m_device.SendString(commandSend);

            // Parse the response
            CParseResult result = CParser.Parse(commandReceived);

            // Check errors
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComSequencer", "AddToSequence");
        }

        /// <summary>
        /// Opens a sequence and returns its identifier to the user
        /// </summary>
        /// <returns>The queue identifier</returns>
        public Int32 OpenSequence()
        {
            // Create command string
            const String CMD = "SEOP";
            String commandSend = CMD + SEPARATOR
                                    + m_couplerNumber + END_LINE;

            // Send Command to device and wait for its response
            String commandReceived = m_device.SendString(commandSend);

            // Parse the response
            CParseResult result = CParser.Parse(commandReceived);

            // Check errors
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComSequencer", "OpenSequence");

            // Retreive Sequence's Id
            String[] resultArgs = result.GetArgs();
            if (resultArgs != null && resultArgs.Length > 0)
            {
                Int32 num;
                // The identifier returned by the device is hexadecimal, e.g. "1A" gives 26.
                if (Int32.TryParse(resultArgs[0], System.Globalization.NumberStyles.HexNumber, null, out num))
                {
                    // Only a successfully parsed identifier is remembered; a missing or unreadable
                    // one throws and leaves the previous state.
                    m_sequencerId = num;
                    m_sequencerOpened = true;
                    return num;
                }

                throw new CMPException(EErrorCode.SequenceCreationFailed, "ComSequencer", "OpenSequence", null);
            }

            throw new CMPException(EErrorCode.SequenceCreationFailed, "ComSequencer", "OpenSequence", null);
        }

        /// <summary>
        /// Tells a device to execute the specified sequence
        /// Note:
        ///     The prototype uses an Int32 for timeout, but we only deal with positive Int32 ([0-2^31] instead of [0-2^32])
        /// </summary>
        /// <param name="sequenceID">sequence identifier</param>
        /// <param name="timeout_s">
        /// timeout in seconds, or CComSequencer.INFINITE_TIMEOUT_USER for infinite timeout (not recommended!)
        /// </param>
        public void ExecuteSequence(Int32 sequenceID, Int32 timeout_s)
        {
            // Create command string
            const String CMD = "SEEX";

            UInt32 timeoutInDevice;
            if (timeout_s == INFINITE_TIMEOUT_USER)
            {
                timeoutInDevice = INFINITE_TIMEOUT_DEVICE;
            }
            else
            {
                // A negative timeout other than -1 would cast to a large unsigned value, so
                // callers should pass 0 or more, or INFINITE_TIMEOUT_USER.
                timeoutInDevice = (UInt32)timeout_s;
            }

            String commandSend = CMD + SEPARATOR
                    + m_couplerNumber + SEPARATOR
                    + sequenceID.ToString("X") + SEPARATOR
                    + timeoutInDevice + END_LINE;

            // Send Command to device and wait for its response
            String commandReceived = m_device.SendString(commandSend);

            // Parse the response
            CParseResult result = CParser.Parse(commandReceived);

            // Check errors
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComSequencer", "ExecuteSequence");
        }

        /// <summary>
        /// Closes the specified sequence
        /// </summary>
        /// <param name="sequenceID">sequence identifier</param>
        public void CloseSequence(Int32 sequenceID)
        {
            // Create command string
            const String CMD = "SECL";
            String commandSend = CMD + SEPARATOR
                                   + m_couplerNumber + SEPARATOR
                                   + sequenceID.ToString("X") + END_LINE;

            // Send Command to device and wait for its response
            String commandReceived = m_device.SendString(commandSend);

            // Parse the response
            CParseResult result = CParser.Parse(commandReceived);
            // The tracked state is cleared before the error check, so a failed close still leaves
            // no sequence marked as open.
            m_sequencerId = -1;
            m_sequencerOpened = false;
            // Check errors
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComSequencer", "CloseSequence");
        }

        #endregion

        #region Sequencer State management functions
        /// <summary>
        /// Closes the last opened sequence
        /// </summary>
        public void CloseLastSequence()
        {
            // Only the sequence opened through this instance is closed; identifiers passed in from
            // elsewhere are not tracked.
            if (m_sequencerOpened)
            {
                CloseSequence(m_sequencerId);
            }
        }

        /// <summary>
        /// Determines whether the last opened sequence is still running
        /// </summary>
        /// <returns>true if there a sequence is in progress, false otherwise</returns>
        public Boolean IsIdleSequencer()
        {
            // Create command string
            const String CMD = "SEST";
            String commandSend = CMD + SEPARATOR
                                     + m_couplerNumber + END_LINE;

            // Send Command to device and wait for its response
            String commandReceived = m_device.SendString(commandSend);

            // Parse the response
            CParseResult result = CParser.Parse(commandReceived);

            // The answer's error code is used as the result instead of being raised: 0 means idle,
            // any other code returns false.
            return result.ErrorCode == RET_OK;
        }

        /// <summary>
        /// Abort a sequence containing MIFARE commands on the Sv2
        /// </summary>
        public void AbortSequence()
        {
            // Create command string
            const String CMD = "SEAB";
            String commandSend = CMD + SEPARATOR + m_couplerNumber + END_LINE;

            // Send Command to device and wait for its response
            String commandReceived = m_device.SendString(commandSend);

            // Parse the response
            CParseResult result = CParser.Parse(commandReceived);

            // Check errors
            CErrorManager.ManageErrorCode(result.ErrorCode, "ComSequencer", "AbortSequence");
        }
        #endregion
    }
}

using MPModel.Conversions;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.SmartCard;
using MPModel.Interfaces;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Represents the Iso 14443 B Lower Level Commmunication Layer
    /// </summary>
    public class CComIso14443_TypeB : CComIsoCL
    {
        #region Constructor

        /// <summary>
        /// Constructs a new Iso 14443 B Communication Layer
        /// </summary>
        /// <param name="communicator">Used Communicator</param>
        /// <param name="couplerNumber">Number of the reader</param>
        public CComIso14443_TypeB(ISynchCommunicator communicator, byte couplerNumber) : base(communicator, couplerNumber)
        {
        }
        #endregion

        #region Properties
       
        /// <summary>
        /// Sets the Type B frame timing parameters
        /// </summary>
        public int[] FrameTypeBTiming
        {
            // The property is write-only; each assignment sends the timing values to the reader at
            // once, and nothing is kept locally.
            set { ChangeFrameTypeBTiming(value); }
        }
        #endregion

        #region Service functions

        /// <summary>
        /// Search the ATR in Type B and 16 slots in the antennas area
        /// </summary>
        /// <returns>ATQB</returns>
        public virtual byte[] ReqB()
        {
            var value = "REQB";
            // The slot count is fixed at 16 here, while the overload below lets the caller choose
            // it.
            var cmd = string.Concat(value, " ", m_couplerNumber, " ", 16, "\r");
            var response = m_device.SendString(cmd);

            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeB", "ReqB");
            var args = result.GetArgs();

            byte[] atqb = null;

            // The ATQB is the second argument, so the first is skipped; with one argument or none,
            // null is returned.
            if (args.Length > 1)
            {
                atqb = CHexTools.ConvertHexStringToBytes(args[1]);
            }
            return atqb;
        }

        /// <summary>
        /// Search the ATR in Type B in the antenna area
        /// </summary>
        /// <param name="nbSlots">Number of slots : 0 or 1</param>
        /// <returns>The answer of the card else string.empty if something goes wrong</returns>
        public virtual string ReqB(int nbSlots)
        {
            var value = "REQB";
            var cmd = string.Concat(value, " ", m_couplerNumber, " ", nbSlots, "\r");
            var response = m_device.SendString(cmd);

            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeB", "ReqB");
            var args = result.GetArgs();

            // The second argument is again taken as the card answer, with string.Empty standing
            // for a reply that has no such argument.
            return args.Length > 1 ? args[1] : string.Empty;
        }

        /// <summary>
        /// Sends the freeReqB and returns the answer frame
        /// </summary>
        /// <param name="nbBytesExpected">
        /// The length of the APDU to receive
        /// </param>
        /// <param name="frame">
        /// The frame to send with the number of bytes to send in the first bytes
        /// </param>
        /// <returns>A CFrame containing the answer frame</returns>
        public CFrame SendFreeReqB(int nbBytesExpected, string frame)
        {
            var value = "RQBF";
            var cmd = string.Concat(value, " ", m_couplerNumber, " ", nbBytesExpected, " ", frame, "\r");
            var response = m_device.SendString(cmd);
            
            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeB", "SendFreeReqB");
            var args = result.GetArgs();
            // As with the free RATS, the first argument is the byte count and the second is the
            // hex answer; anything shorter gives null.
            if (args != null && args.Length >= 2)
            {
                string nbBytes = args[0];
                string atqb = args[1];
                var answer = new CFrame();
                // int.Parse throws if the count argument is not a decimal number.
                answer.WriteData(0, CHexTools.ConvertHexStringToBytes(atqb), int.Parse(nbBytes));
                return answer;
            }
            return null;
        }

        /// <summary>
        /// Sends the ATTRIB and returns the rest of the answer
        /// </summary>
        /// <param name="nbBytes">The length of the APDU to send</param>
        /// <param name="command">
        /// The frame to send without the 4 frist bytes
        /// </param>
        /// <returns>A string containing the answer frame</returns>
        public string Attrib(int nbBytes, string command)
        {
            var value = "ATTR";
            // The command text is inserted as given, so the caller supplies the frame without its
            // first four bytes and states its length in nbBytes.
            var cmd = string.Concat(value, " ", m_couplerNumber, " ", nbBytes, " ", command, "\r");
            var response = m_device.SendString(cmd);

            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeB", "Attrib");
            var args = result.GetArgs();
            // Only the second argument is returned, and there is no length check, so a reply with
            // fewer than two arguments throws.
            return args[1];
        }

        /// <summary>
        /// Halts the current card
        /// </summary>
        /// <param name="identifier">The identifier used in the ATTRIB command</param>
        public void HaltB(string identifier)
        {
            var value = "HLTB";
            var cmd = string.Concat(value, " ", m_couplerNumber, " ", identifier, "\r");
            var response = m_device.SendString(cmd);

            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeB", "HaltB");
        }

        /// <summary>
        /// Wakes up all the idle cards in Iso 14443 B in the antenna area
        /// </summary>
        /// <param name="nbSlot">The number of slots (1 or 0)</param>
        /// <returns>ATQB of cards</returns>
        public string WakeUpB(int nbSlot)
        {
            var value = "WUPB";
            var cmd = string.Concat(value, " ", m_couplerNumber, " ", nbSlot, "\r");
            var response = m_device.SendString(cmd);

            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeB", "WakeUpB");
            var args = result.GetArgs();
            // With no length check, a reply with fewer than two arguments throws here, whereas
            // ReqB(int) returns string.Empty in that case.
            var atqb = args[1];

            return atqb;
        }

        /// <summary>
        /// Changes the protocol parameters for the Lower Level Communication Layer
        /// </summary>
        /// <param name="paramValue">The array of parameters</param>
        public virtual void ChangeFrameTypeBTiming(int[] paramValue)
        {
            var doubleParam = string.Empty;
            // A null array throws here; an empty array sends a count of 0 and an empty value
            // string.
            var paramValueLength = paramValue.GetLength(0);
            for (var counter = 0; counter < paramValueLength; counter++)
            {
                // The values are joined with a trailing space, e.g. {10, 20} becomes "10 20 ", and
                // that length of 2 is sent along with the text.
                doubleParam = string.Concat(doubleParam, paramValue[counter], " ");
            }
            // Parameter 0x04 carries the timing values, and the count sent is the number of array
            // elements, not the length of the string.
            ChangeProtocolParameters(0x04, paramValueLength, doubleParam);
        }

        /// <summary>
        /// Gets or Sets the NO_EOF mode
        /// </summary>
        public bool ModeNoEof
        {
            // The getter asks the reader every time, and only a value of exactly 0x01 counts as
            // enabled.
            get { return GetProtocolParameters(0x30) == 0x01; }
            // Parameter 0x30 is written with a fixed length argument of 4 whether "1" or "0" is
            // sent.
            set { ChangeProtocolParameters(0x30, 4, value ? "1" : "0"); }
        }
        #endregion
    }
}

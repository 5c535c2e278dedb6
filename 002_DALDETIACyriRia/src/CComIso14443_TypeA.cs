using MPModel.Conversions;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.SmartCard;
using MPModel.Interfaces;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Represents the Iso 14443 A Lower Level Commmunication Layer
    /// </summary>
    public class CComIso14443_TypeA : CComIsoCL
    {
        #region Constructor

        /// <summary>
        /// Constructs a new Iso 14443 A Communication Layer
        /// </summary>
        /// <param name="communicator">Used Communicator</param>
        /// <param name="couplerNumber">Number of the reader</param>
        public CComIso14443_TypeA(ISynchCommunicator communicator, byte couplerNumber) : base(communicator, couplerNumber)
        {
        }

        #endregion

        #region Service functions

        /// <summary>
        /// Search the ATR in Type A in the antennas area
        /// </summary>
        /// <returns>ATQA</returns>
        public virtual string ReqA()
        {
            var value = "REQA";
            // The command is a space-separated text line ended by a carriage return; the reader
            // expects this exact shape, e.g. "REQA 1\r" for coupler 1.
            var cmd = string.Concat(value, " ", m_couplerNumber, "\r");
            var response = m_device.SendString(cmd);

            // The error code is checked before the arguments are read, so a failed request never
            // reaches the argument handling below.
            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeA", "ReqA");
            var args = result.GetArgs();

            // An empty reply yields string.Empty rather than an exception, so callers must test
            // for an empty ATQA.
            return args.Length > 0 ? args[0] : string.Empty;
        }

        /// <summary>
        /// Sends the Anticollision A command
        /// </summary>
        /// <returns>Card's configuration</returns>
        public string[] AntiCollisionA()
        {
            var value = "ATCA";
            var cmd = string.Concat(value, " ", m_couplerNumber, "\r");
            var response = m_device.SendString(cmd);

            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeA", "AntiCollisionA");
            var args = result.GetArgs();

            // The whole argument array is returned unchanged; its length and order depend on the
            // reader's reply.
            return args;
        }

        /// <summary>
        /// Sends the PPS of Type A
        /// </summary>
        /// <param name="CID">
        /// The card identifier used in the protocol [0-14].
        /// A value of -1 desactivate the parameter
        /// </param>
        /// <param name="DriPparameter">
        /// Put the value of the bit rate that the reader wishes to receive from the card [1-3].
        /// 1: value of the bit rate 106 kbps.
        /// 2: value of the bit rate 212 kbps.
        /// 3: value of the bit rate 424 kbps.
        /// A value of -1 desactivate the parameter.
        /// </param>
        /// <param name="DsiParameter">
        /// Put the value of the bit rate that the reader wishes to send to the card [1-3].
        /// 1: value of the bit rate 106 kbps.
        /// 2: value of the bit rate 212 kbps.
        /// 3: value of the bit rate 424 kbps.
        /// A value of -1 desactivate the parameter.
        /// </param>
        public void SendPps(int CID, int DriPparameter, int DsiParameter)
        {
            var value = "CLPP";
            // Each parameter is passed through as given, so -1 travels to the reader as the
            // literal text "-1" to disable that parameter.
            var cmd = string.Concat(value, 
                " ", m_couplerNumber, 
                " ", CID, 
                " ", DriPparameter, 
                " ", DsiParameter, "\r");
            var response = m_device.SendString(cmd);

            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeA", "SendPps");
        }

        /// <summary>
        /// Halt the current card
        /// </summary>
        public void HaltA()
        {
            var value = "HLTA";
            var cmd = string.Concat(value, " ", m_couplerNumber, "\r");
            var response = m_device.SendString(cmd);

            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeA", "HaltA");
        }

        /// <summary>
        /// Wake up all the idle cards in Iso 14443 A in the antenna area
        /// </summary>
        /// <returns>ATQA of cards</returns>
        public string WakeUpA()
        {
            var value = "WUPA";
            var cmd = string.Concat(value, " ", m_couplerNumber, "\r");
            var response = m_device.SendString(cmd);

            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeA", "WakeUpA");
            var args = result.GetArgs();
            // Unlike ReqA, there is no length check here, so a reply without arguments throws
            // instead of returning an empty string.
            var atqa = args[0];

            return atqa;
        }

        /// <summary>
        /// Sends the RATS and gets the ATS of Type A
        /// </summary>
        /// <returns>ATS</returns>
        public string[] SendRATS()
        {
            var value = "RATS";
            var cmd = string.Concat(value, " ", m_couplerNumber, "\r");
            var response = m_device.SendString(cmd);

            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeA", "SendRATS");
            var ats = result.GetArgs();

            return ats;
        }

        /// <summary>
        /// Sends the freeRATS and returns the answer frame
        /// </summary>
        /// <param name="nbBytesExpected">
        /// The length of the APDU to receive
        /// </param>
        /// <param name="frame">
        /// The frame to send with the number of bytes to send in the first bytes
        /// </param>
        /// <returns>A CFrame containing the answer frame</returns>
        public CFrame SendFreeRATS(int nbBytesExpected, string frame)
        {
            var value = "RTSF";
            // The frame text is inserted verbatim after the expected length, so it must already
            // carry its own byte count at the start.
            var cmd = string.Concat(value, " ", m_couplerNumber, " ", nbBytesExpected, " ", frame, "\r");
            var response = m_device.SendString(cmd);
            
            var result = CParser.Parse(response);
            CErrorManager.ManageErrorCode(result.ErrorCode, "CComIso14443_TypeA", "SendFreeRATS");
            var args = result.GetArgs();
            // The first argument is the received byte count and the second is the hex data; fewer
            // than two arguments gives null, not an empty frame.
            if (args != null && args.Length >= 2)
            {
                string nbBytes = args[0];
                string ats = args[1];
                var answer = new CFrame();
                // The parsed count sets how many bytes are written from offset 0, e.g. "3" with
                // "0A0B0C" writes three bytes; a non-numeric count throws.
                answer.WriteData(0, CHexTools.ConvertHexStringToBytes(ats), int.Parse(nbBytes));
                return answer;
            }
            return null;
        }

        #endregion
    }
}

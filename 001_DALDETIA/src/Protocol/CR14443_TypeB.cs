using System;
using DALDETIA.CyriRia;
using DALDETIA.SmartCard;
using System.Globalization;
using MPModel.Conversions;
using MPModel.Exceptions;
using MPModel.Enums;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.SmartCard.P14443_3.TypeB;
using MPModel.Interfaces;

namespace DALDETIA.Protocol
{
    public class CR14443_TypeB : CR14443_Common, IR14443_TypeB
    {
        private CAtqB m_atqbB;

        internal CR14443_TypeB(CComConfig comConfig, ISynchCommunicator communicator, byte couplerNumber)
            : base(new CComIso14443_TypeB(communicator, couplerNumber), comConfig)
        {
            // nothing to do
        }

        /// <summary>
        /// Returns the ATQB of the card in the field.
        /// </summary>
        public CAtqB ATQB
        {
            get
            {
                return m_atqbB;
            }
        }

        /// <summary>
        /// Configures the communication layer for TypeB communication.
        /// </summary>
        public void SelectCardType()
        {
            m_comIsoCl.SelectCardType(EClCardType.TYPE_B);
        }

        /// <summary>
        /// Creates and returns reqb param byte
        /// If extended==True, the byte will have 0x10 in the MSB field
        /// then, the slot number is written in the LSB field
        /// <list type="table">
        ///     <listheader>
        ///         <term>slotNumber</term>
        ///         <description>LSB</description>
        ///     </listheader>
        ///     <item>
        ///         <term>1</term>
        ///         <description>0x00</description>
        ///     </item>
        ///     <item>
        ///         <term>2</term>
        ///         <description>0x01</description>
        ///     </item>
        ///     <item>
        ///         <term>4</term>
        ///         <description>0x02</description>
        ///     </item>
        ///     <item>
        ///         <term>8</term>
        ///         <description>0x03</description>
        ///     </item>
        ///     <item>
        ///         <term>16</term>
        ///         <description>0x04</description>
        ///     </item>
        /// </list>
        /// </summary>
        private string CreateReqbParam(bool reqb, bool extended, int slotNumber)
        {
            // Slot counts map to their base-2 exponent: 2 gives 1, 4 gives 2, 8 gives 3, 16 gives
            // 4. Any other value, including 1, 0, negatives or unlisted counts such as 3 or 32,
            // falls to 0 and is sent as a single slot without error.
            int nb = 0;
            switch (slotNumber)
            {
                case 2:
                    nb = 1;
                    break;
                case 4:
                    nb = 2;
                    break;
                case 8:
                    nb = 3;
                    break;
                case 16:
                    nb = 4;
                    break;
                default:
                    nb = 0;
                    break;
            }
            
            // The result is always exactly two hex characters: the first is "1" or "0" for
            // extended, the second is the slot exponent plus 0x08 when reqb is false. Example:
            // extended with 8 slots and reqb true gives "13"; not extended with 4 slots and reqb
            // false gives "0A".
            string bRes = (extended == true) ? "1" : "0";
            // nb is at most 4, so nb + 0x08 is at most 0x0C and formats as a single hex digit,
            // which keeps the parameter one byte long.
            bRes += ((nb + (reqb ? 0 : 0x08)).ToString("X", CultureInfo.InvariantCulture));

            return bRes;
        }

        /// <summary>
        /// Performs the sofware Request ReqB.
        /// </summary>
        /// <param name="nbSlot">number of anticollision slots. Possible values : 1, 2, 4 ,8 or 16.</param>
        /// <param name="afi">Application Family Identifer. 0 : All cards</param>
        /// <param name="extendedSupported">Type B with extended ATQB. This is useful to activate cards like Innovatron.</param>
        /// <returns>The ATQB.</returns>
        public virtual CFrame RequestB(int nbSlot, byte afi, bool extendedSupported)
        {
            // The frame is built as hex text: "05", then the AFI as two hex digits, then the
            // two-character parameter byte. Example: AFI 0, 4 slots, not extended gives "050002",
            // three bytes.
            string slotNumber = "05"; // Request
            slotNumber += afi.ToString("X2");
            // Passing true leaves the 0x08 bit clear, which is the only difference from the
            // WakeUpB frame built below.
            slotNumber += CreateReqbParam(true, extendedSupported, nbSlot);

            // The expected response length is taken from the request length (frame.Length / 2), so
            // this call expects 3 bytes back.
            return SendFreeReqB(slotNumber);
        }

        /// <summary>
        /// Performs the WakeUp command on the reqb.
        /// </summary>
        /// <param name="nbSlot">number of anticollision slots. Possible values : 1, 2, 4 ,8 or 16.</param>
        /// <param name="afi">Application Family Identifer. 0 : All cards</param>
        /// <param name="extendedSupported">Type B with extended ATQB. This is useful to activate cards like Innovatron.</param>
        /// <returns>The ATQB.</returns>
        public virtual CFrame WakeUpB(int nbSlot, byte afi, bool extendedSupported)
        {
            string slotNumber = "05"; // Request
            slotNumber += afi.ToString("X2");
            // Passing false sets the 0x08 bit in the parameter byte. Example: AFI 0, 1 slot, not
            // extended gives "050008".
            slotNumber += CreateReqbParam(false, extendedSupported, nbSlot);

            return SendFreeReqB(slotNumber);
        }

        /// <summary>
        /// Performs the hardware Request ReqB.
        /// </summary>
        /// <param name="nbSlot">number of anticollision slots. Possible values : 1, 2, 4 ,8 or 16.</param>
        /// <returns>The ATQB.</returns>
        public virtual string RequestB(int nbSlot)
        {
            // The hardware-built request returns the ATQB as hex text, which is converted to bytes
            // so that Attrib can later read the PUPI.
            string info = ((CComIso14443_TypeB)m_comIsoCl).ReqB(nbSlot);
            // Every polling path overwrites m_atqbB, so Attrib always uses the PUPI from the most
            // recent ReqB, WakeUp or slot marker response.
            m_atqbB = new CAtqB(CHexTools.ConvertHexStringToBytes(info));
            return info;
        }

        /// <summary>
        /// Sends free ReqB command.
        /// </summary>
        /// <param name="frame">The full frame to send.</param>
        /// <returns>the received frame.</returns>
        public CFrame SendFreeReqB(string frame)
        {
            // A hex string holds two characters per byte, so an odd-length string drops its last
            // character in this count.
            return SendFreeReqB(frame.Length / 2, frame);
        }

        /// <summary>
        /// Sends free ReqB command.
        /// </summary>
        /// <param name="nbBytesExpected">Expected number of bytes in response frame.</param>
        /// <param name="frame">The full frame to send.</param>
        /// <returns>the received frame.</returns>
        public CFrame SendFreeReqB(int nbBytesExpected, string frame)
        {
            var responseFrame = ((CComIso14443_TypeB)m_comIsoCl).SendFreeReqB(nbBytesExpected, frame);
            // The stored ATQB is built from LimitedData, even when the card answered with an error
            // or nothing at all.
            m_atqbB = new CAtqB(responseFrame.LimitedData);
            return responseFrame;
        }

        /// <summary>
        /// Selects one of predefined data rate.
        /// By default, communication is @106kbps.
        /// </summary>
        /// <param name="PCDToPICCDataRate">Data rate to be used from PCD To PICC. @106, @212, @424, or @847 kbps.</param>
        /// <param name="PICCToPCDDataRate">Data rate to be used from PICC To PCD. @106, @212, @424, or @847 kbps.</param>
        public void SelectDataRate(EClDataRateTx PCDToPICCDataRate, EClDataRateRx PICCToPCDDataRate)
        {
            m_comConfig.SetDataRate(PCDToPICCDataRate, PICCToPCDDataRate);
        }

        /// <summary>
        /// Performs the Attrib command. CAtqB must be called before calling Attrib.
        /// </summary>
        /// <param name="nbBytes">number of bytes to send</param>
        /// <param name="command">the command</param>
        /// <returns>Answer of the command</returns>
        public string Attrib(int nbBytes, string command)
        {
            return ((CComIso14443_TypeB)m_comIsoCl).Attrib(nbBytes, command);
        }

        /// <summary>
        /// Performs the Attrib command. CAtqB must be called before calling Attrib.
        /// </summary>
        /// <param name="param1">param 1</param>
        /// <param name="param2">param 2</param>
        /// <param name="param3">param 3</param>
        /// <param name="param4">param 4</param>
        /// <param name="higherLayerINF">higher Layer INF. Set the parameter to "" if not used.</param>
        /// <returns>Answer of the command</returns>
        public string Attrib(string param1, string param2, string param3, string param4, string higherLayerINF)
        {
            // 0x1D is the Attrib command byte; the PUPI from the last stored ATQB is appended to
            // it, then the four parameters and the optional INF field.
            string command = "1D";
            // Attrib needs an earlier ReqB, WakeUp or slot marker call; without a stored ATQB it
            // throws instead of sending a frame with no PUPI.
            if (m_atqbB == null)
                throw new CMPException(EErrorCode.APPLICATION_ERROR, "CR14443_TypeB", "Attrib");

            command += CHexTools.ConvertBytesToHexString(m_atqbB.GetPUPI());
            command += param1;
            command += param2;
            command += param3;
            command += param4;
            command += higherLayerINF;

            // The byte count is derived from the hex length. Example: "1D" plus a 4-byte PUPI plus
            // four one-byte parameters is 20 characters, or 10 bytes.
            return Attrib(command.Length / 2, command);
        }

        /// <summary>
        /// Performs the Attrib command. CAtqB must be called before calling Attrib.
        /// </summary>
        /// <param name="param1">param 1</param>
        /// <param name="param2">param 2</param>
        /// <param name="param3">param 3</param>
        /// <param name="param4">param 4</param>
        /// <param name="higherLayerINF">higher Layer INF. Set the parameter to "" if not used.</param>
        /// <returns>Answer of the command</returns>
        public string Attrib(byte param1, byte param2, byte param3, byte param4, byte[] higherLayerINF)
        {
            // A null INF array sends no higher-layer data, the same as an empty one.
            string highLayerString = "";
            if(higherLayerINF != null)
                for (int i = 0; i < higherLayerINF.GetLength(0); i++)
                    highLayerString += higherLayerINF[i].ToString("X2");
            // Each parameter is written as exactly two hex digits so the string overload's byte
            // count stays correct.
            return Attrib(param1.ToString("X2"), param2.ToString("X2"), param3.ToString("X2"), param4.ToString("X2"), highLayerString);
        }
        
        /// <summary>
        /// Performs the HaltB Command.
        /// </summary>
        /// <param name="identifier">the 4 bytes identifier </param>
        public void HaltB(string identifier)
        {
            ((CComIso14443_TypeB)m_comIsoCl).HaltB(identifier);
        }

        /// <summary>
        /// Select a specific sot number during REQB frame.
        /// </summary>
        /// <param name="slotNumber">Slot number number. Possible values are : 1, 2, 4, 8, or 16</param>
        /// <returns>Selected slot number</returns>        
        public string SlotMarker(int slotNumber)
        {
            // The slot marker answer is stored as the new ATQB, so a later Attrib addresses the
            // card that answered in this slot.
            string answer = m_comIsoCl.SlotMarker(slotNumber);
            m_atqbB = new CAtqB(CHexTools.ConvertHexStringToBytes(answer));
            return answer;
        }

        /// <summary>
        /// Add WakeUp in the REQB frame.
        /// </summary>
        /// <param name="nbSlot">number of anticollision slots. Possible values : 1, 2, 4 ,8 or 16.</param>
        /// <returns>The ATQB.</returns>
        public string WakeUpB(int nbSlot)
        {
           string info = ((CComIso14443_TypeB)m_comIsoCl).WakeUpB(nbSlot);
           m_atqbB = new CAtqB(CHexTools.ConvertHexStringToBytes(info));
           return info;
        }

        /// <summary>
        /// Setup the protocol error management for SOF of Card.
        /// Transceive functions status could be :
        /// <c>EProtocolErrorManagement.RETURN_ERROR</c> 
        /// <c>EProtocolErrorManagement.RETURN_ERROR_MAX_RESEND</c>
        /// <c>EProtocolErrorManagement.AUTOMATIC_RESEND_FRAME</c>
        /// <c>EProtocolErrorManagement.AUTOMATIC_RESEND_SOF_LOST_ONLY</c>
        /// <c>EProtocolErrorManagement.AUTOMATIC_RESEND_UNTIL_TIMEOUT</c>
        /// </summary>
        public int ProtocolErrorManagement
        {
            get
            {
                return m_comIsoCl.ProtocolErrorManagement;
            }
            set
            {
                m_comIsoCl.ProtocolErrorManagement = value;
            }
        }
        
        /// <summary>
        /// Changes the timing between 2 qualified Type B frames before removing a card.
        /// </summary>
        /// <value>Table of 3 integers in microseconds. [0] contains the FrameToFrameMinDelay. [1] contains the FrameToFrameAverageDelay. [2] contains the FrameToFrameJitter.</value>
        public int[] FrameTypeBTiming
        {
            // Write-only: the value goes straight to the communication layer, and this class keeps
            // no copy to read back.
            set
            {
                ((CComIso14443_TypeB)m_comIsoCl).FrameTypeBTiming = value;
            }
        }

        /// <summary>
        /// Get or set No EOF mode. In No EOF mode EOF is not needed. Transfer ends when specified amount of data are exchanged. By default, No EOF mode is disabled.
        /// This parameter won't change until new change by user.
        /// This mode works in all ATQB slots, including INR tag.
        /// </summary>
        public bool ModeNoEof
        {
            get
            {
                return ((CComIso14443_TypeB)m_comIsoCl).ModeNoEof;
            }

            set
            {
                ((CComIso14443_TypeB)m_comIsoCl).ModeNoEof = value;
            } 
        }

        private enum ETimeUnit
        {
            /// <summary>
            /// Unit in Seconds
            /// </summary>
            SECONDS = 1,
            /// <summary>
            /// Unit in Milliseconds
            /// </summary>
            MILLISECONDS = 2
        }
    }
}

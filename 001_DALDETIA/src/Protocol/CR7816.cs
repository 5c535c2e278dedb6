using DALDETIA.SmartCard;
using DALDETIA.SmartCard.P7816_4;
using DALDETIA.Coupler;
using DALDETIA.SmartCard.P7816_3;
using DALDETIA.CyriRia;
using MPModel.Enums;
using MPModel.Exceptions;


namespace DALDETIA.Protocol
{
    /// <summary>
    /// Implementation of IR7816 that gives access to the ISO7816 level API of the Coupler SDK.
    /// 
    /// This class is used in the coupler model for the protocol access.
    /// If you want to access it, use the property R7816 of the corresponding Coupler object.
    /// For example:
    /// 
    /// CR7816 R7816 = (CR7816) myCoupler.R7816;
    /// 
    /// etc.
    /// </summary>
    public class CR7816 : IR7816
    {
        /// <summary>
        /// The low level API class
        /// </summary>
        private CComIso m_comIso;

        /// <summary>
        /// Class in charge of the communication setting management
        /// </summary>
        private CComConfig m_comConfig;

        /// <summary>
        /// The value in the ATR associated with the timing
        /// </summary>
        private CAtr m_atr;


        #region Constructor

        /// <summary>
        /// Build a communication layer object.
        /// </summary>
        /// <param name="comIso">
        /// The low level API class.
        /// </param>
        /// <param name="comConfig">
        /// The class to manage the current comline settings 
        /// </param>
        internal CR7816(CComIso comIso, CComConfig comConfig)
        {
            m_comIso = comIso;
            m_comConfig = comConfig;
        }
        #endregion Constructor

        #region properties
        public CAtr Atr
        {
            get
            { return m_atr; }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// Open a communication.
        /// </summary>
        public void Open()
        {
            // Open and Close only forward to CComIso; this class keeps no open state of its own.
            m_comIso.Open();
        }

        /// <summary>
        /// Close a communication.
        /// </summary>
        public void Close()
        {
            m_comIso.Close();
        }

        /// <summary>
        /// This method is used to activate a card and reset it.
        /// </summary>
        public void Activate()
        {
            //The first thing to do is to create an ATR object.
            //This object gets the ATR by executing the reset command.
            m_atr = new CAtr(m_comIso.IsoOnCmm());
        }


        /// <summary>
        /// This method is used to deactivates a card.
        /// </summary>
        public void Deactivate()
        {
            // The cached ATR is kept after deactivation, so Atr still returns the last card's
            // answer.
            m_comIso.IsoOffCmm();
        }


        /// <summary>
        /// Executes a case 4 command send/receive an APDU.
        /// </summary>
        /// <param name="frame">
        /// The APDU to send.
        /// </param>
        /// <returns>
        /// An object containging the response of the card.
        /// </returns>
        public CRApdu SendFrame(CCApdu frame)
        {
            // This stays null when the low-level call returns no bytes, so callers must handle a
            // null response as well as a thrown error.
            CRApdu response = null;

            if (frame == null)
            {
                // A null APDU is reported as ParameterOutOfRange, the same code used for every
                // null argument in this class.
                throw new CMPException(EErrorCode.ParameterOutOfRange, "CR7816", "CRApdu SendFrame(CCApdu)");
            }

            // All APDU fields, including the NoLc, NoLe and ForceExtended flags, go to the coupler
            // unchanged. The case 2, 3 or 4 encoding is decided there.
            byte[] apduResponse = m_comIso.IsoSendApdu(frame.Cla, frame.Ins, frame.P1, frame.P2, frame.Lc, frame.Command, frame.Ne, frame.NoLc, frame.NoLe, frame.ForceExtended);
            if (apduResponse != null)
            {
                response = new CRApdu();
                // The whole response, status word included, is copied from offset 0.
                response.WriteData(0, apduResponse, apduResponse.Length);
            }
            return response;
        }

        /// <summary>
        /// Send the PPS_Request we built to the smart card.
        /// </summary>
        /// <param name="ppsRequest">The CPps built for the PPS_Request</param>
        public CPps SendPPS(CPps ppsRequest)
        {
            if (ppsRequest == null)
            {
                throw new CMPException(EErrorCode.ParameterOutOfRange, "CR7816", "SendPPS");
            }

            //Send the request to the card
            return m_comIso.SendPps(ppsRequest);
        }

        #region The following methods must be avoided for all the applications

        /// <summary>
        /// This method provides the ability to send an out of norm frame to the smart card.
        /// </summary>
        /// <param name="frame">
        /// The frame to send.
        /// </param>
        /// <param name="nbBytesExpected">
        /// The number of bytes expected.
        /// </param>
        /// <returns>
        /// An object containging the response of the card;
        /// </returns>
        public CFrame SendFrame(CFrame frame, int nbBytesExpected)
        {
            if (frame == null)
            {
                throw new CMPException(EErrorCode.ParameterOutOfRange, "CR7816", "SendFrame(CFrame,nbBytesExpected)");
            }
            // Exactly NBBytes bytes from offset 0 are sent. nbBytesExpected tells the coupler how
            // many to wait for.
            return m_comIso.SendFrame(frame.ReadData(0, frame.NBBytes), frame.NBBytes, nbBytesExpected);
        }


        /// <summary>
        /// This method provides an improved ability to receive long answers from the smart card.
        /// AVOID USING THIS METHOD IN ANY CASE
        /// </summary>
        /// <param name="frame"> The frame to send.</param>
        /// <param name="nbBytesExpected">The number of bytes expected.</param>
        /// <param name="Timeout"> the waiting time of the response.</param>
        /// <returns>An object containging the response of the card;</returns>
        public CFrame SendFrameB(CFrame frame, int nbBytesExpected, int Timeout)
        {
            if (frame == null)
            {
                throw new CMPException(EErrorCode.ParameterOutOfRange, "CR7816", "SendFrameB(CFrame,nbBytesExpected)");
            }
            // Same as SendFrame, plus a caller-chosen Timeout for long answers.
            return m_comIso.SendFrameB(frame.ReadData(0, frame.NBBytes), frame.NBBytes, nbBytesExpected, Timeout);
        }


        /// <summary>
        /// This method is used to pass the value of the depending of the ptype
        /// </summary>
        /// <param name="paramType">
        /// The type of the parameter to pass.
        /// </param>
        /// <param name="paramValue">
        /// The value of the parameter.
        /// </param>
        public void ChangeProtocolParameters(uint paramType, uint paramValue)
        {
            m_comIso.ChangeProtocolParameters(paramType, paramValue);
        }

        /// <summary>
        /// Specific operation method to change the parameters
        /// </summary>
        /// <param name="paramType">
        /// The parameter type to modify.
        /// </param>
        /// <param name="frame">
        /// The frame that contains the description of the parameter to change.
        /// </param>
        public void ChangeProtocolParameters(uint paramType, CFrame frame)
        {
            if (frame == null)
            {
                throw new CMPException(EErrorCode.ParameterOutOfRange, "CR7816", "ChangeProtocolParameters(paramType,frame)");
            }
            m_comIso.ChangeProtocolParameters(paramType, frame);
        }

        /// <summary>
        /// This method is used to turn off the ISO OBJ.
        /// </summary>
        public void IsoDeactivate()
        {
            m_comIso.IsoDeactivate();
        }

        /// <summary>
        /// This method is used to get the ICC response time.
        /// </summary>
        /// <returns>
        /// The ICC response time.
        /// </returns>
        public int IccResponseTime()
        {
            return m_comIso.IccResponseTime();
        }

        #endregion
        #endregion methods
        
        #region enumeration

        private enum ETimeUnit
        {
            SECONDS = 1,
            MILLISECONDS = 2,
        }
        #endregion
    }
}

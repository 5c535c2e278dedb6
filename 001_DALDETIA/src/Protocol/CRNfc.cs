using System;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.Enumeration.ContactLess.NFC;
using MPModel.Interfaces;
using DALDETIA.SmartCard;

namespace DALDETIA.Protocol
{
    /// <summary>
    /// Provides NFC functionalities.
    /// </summary>
    public class CRNfc : CR14443_Common, IRNfc
    {
        // internal constructor - CRNfc created by CReader
        internal CRNfc(CComConfig comConfig, ISynchCommunicator communicator, byte couplerNumber)
            : base(new CComNFC(communicator, couplerNumber), comConfig)
        {
            // nothing to do
        }
        
        /// <summary>
        /// Configures the communication layer for NFC communication.
        /// Communication is defined in 2 part :
        /// 1.  Mode
        ///     - Initator : Starting NFC exchange.
        ///     - Target : Responding on NFC initiator.
        /// 2. Communication type
        ///     - NFC A : @106kbps
        ///     - NFC F : @212 or @424 kbps
        /// </summary>
        /// <param name="mode">Communication Mode (EClNfcComMode)</param>
        /// <param name="Type">Communication Type (EClNfcComType)</param>
        /// <param name="DataRate">Communication speed (EClDataRateTx)</param>
        public void NfcConfigure(EClNfcComMode mode, EClNfcComType Type, EClDataRateTx DataRate)
        {
            ((CComNFC)m_comIsoCl).NfcConfigure(mode, Type, DataRate);
        }
        
        /// <summary>
        /// If communication type is NfcA, performs a SENS_REQ in TechnologyDetectionPolling.
        /// </summary>
        /// <returns>SENS_RES</returns>
        public virtual string SensReq()
        {
            // Every NFC call casts the shared layer to CComNFC; the constructor always creates a
            // CComNFC, so these casts hold.
            return ((CComNFC)m_comIsoCl).SensReq();
        }

        /// <summary>
        /// If communication type is NfcF, performs a POLL with SysCode = RFU, RC = SC datas, TSN = 0 in TechnologyDetectionPolling
        /// </summary>
        /// <returns>SENSF_RES</returns>
        public string AllReq()
        {
            return ((CComNFC)m_comIsoCl).AllReq();
        }

        /// <summary>
        /// Performs ALL_REQ if only one tag in field otherwise it reads SDD_RES which is required
        /// when more than one card is in field. In CollisionResolution
        /// </summary>
        /// <returns>array of string containing NFCID1 and its size</returns>
        public string[] SddReq()
        {
            // The returned array holds NFCID1 and its size, which can be passed on to SelReq.
            return ((CComNFC)m_comIsoCl).Sdd();
        }

        /// <summary>
        /// Performs ALL_REQ if only one card.
        /// Performs SDD_REQ if more than one card is in field and sends NFCID1 which is mandatory when more than one card
        /// present in field. In CollisionResolution
        /// </summary>
        public int SelReq(string Nfcid1, int Nfcid1Size)
        {
            // The layer takes its arguments in the order size then id, the reverse of this
            // method's parameters.
            return ((CComNFC)m_comIsoCl).SelReq(Nfcid1Size, Nfcid1);
        }

        /// <summary>
        /// Sends SLP_REQ. Typically we send this when done with activation. This prevents any collision during further activation.
        /// Before calling this function your have to make sure that transaction is done by calling Dep_Req.
        /// </summary>
        public void SlpReq()
        {
            ((CComNFC)m_comIsoCl).SlpReq();
        }

        /// <summary>
        /// Activation Phase : NFC Initiator - Sends ATR_REQ. As a responce to this we will reciveATR_RES.
        /// Decodes the response and saves some important paramter returned in Atr Response.
        /// Does a DID check if DID is enable. Sets the PP(parameter Protocal) based on DID.
        /// It also parses NAD and sets NAD value accordingly.
        /// Checks for PSL exchange support and also for DEP communication support and setsflag accordingly.
        /// </summary>
        /// <param name="DataToSend">DataToSend bytes_to_send asked to send from contactless interface as  passive target.</param>
        /// <param name="NbByteToSend">NbByteToSend Number of bytes to send.</param>
        /// <returns>Array of string containing ATR response and its length</returns>
        public string[] ExchangeNfcData(string DataToSend, int NbByteToSend)
        {
            // The arguments are passed as count then data, the reverse of this method's parameter
            // order.
            return ((CComNFC)m_comIsoCl).ExchangeNFCData(NbByteToSend, DataToSend);
        }

        /// <summary>
        /// Activation Phase : NFC - IP - SDD_REQ which is required when more than one card is in field.
        /// </summary>
        /// <param name="SystemCode">SC for wild or to be used while testing</param>
        /// <param name="Rc">RC normally we send read status</param>
        /// <param name="Tsn">TSN </param>
        public string[] PollReq(int SystemCode, int Rc, int Tsn)
        {
            return ((CComNFC)m_comIsoCl).PollReq(SystemCode, Rc, Tsn);
        }

        /// <summary>
        /// Activation Phase : NFC - IP - Sends ATR_REQ. As a response to this we will receive ATR_RES.
        /// Decodes the response and saves some important parameters returned in Atr Response.
        /// Does a DID check if DID is enable. Sets the PP(Parameter Protocol) based on DID.
        /// It also parses NAD and sets NAD value accordingly.
        /// Checks for PSL exchange support and also for DEP communication support and sets flag accordingly.
        /// </summary>
        /// <param name="DataToSend">DataToSend bytes_to_send asked to send from contactless interface as passive target.</param>
        /// <param name="NbByteToSend">NbByteToSend Number of bytes to send.</param>
        /// <returns>Array of string containing   ATR response and its length </returns>
        public string[] AtrReq(int NbByteToSend, string DataToSend)
        {
            // Unlike ExchangeNfcData and DepReq, this method already takes the count first, so it
            // is passed through unchanged.
            return ((CComNFC)m_comIsoCl).AtrReq(NbByteToSend, DataToSend);
        }

        /// <summary>
        /// Performs Deselect.
        /// It checks for DSL support and skips if not supported.
        /// </summary>
        public void DslReq()
        {
            ((CComNFC)m_comIsoCl).DslReq();
        }

        /// <summary>
        /// Performs Release.
        /// It checks for the RLS support and skips if not supported.
        /// </summary>
        public void RslReq()
        {
            ((CComNFC)m_comIsoCl).RslReq();
        }

        /// <summary>
        /// Performs PSL Exchange.
        /// This is used for changing baudrate.
        /// </summary>
        /// <param name="brs">To select target data rate for the polarity.</param>
        /// <param name="fsl">To specify the maximum frame length.</param>
        public void PslReq(string brs, string fsl)
        {
            ((CComNFC)m_comIsoCl).PslReq(brs, fsl);
        }

        /// <summary>
        /// NFC_WakeUp_Request  command is used to wake up NFC Device in NFC waiting state(sleep state).
        /// This command is sent with 10 byte NFCID3t generated by NFC initiator, otherwise NFC device will not respond.
        /// </summary>
        /// <param name="NFCID3t">Generated NFCID3t with 10 bytes length (20 chars).</param>
        public void WakeUpReq(string NFCID3t)
        {
            ((CComNFC)m_comIsoCl).WakeUpReq(NFCID3t);
        }

        /// <summary>
        /// Communication Phase - NFC IP - DEP - Communication( Initiator Request, Target Response) data exchange level
        /// with supported options as defined by LLCP(TransactionStudies.pdf).
        /// </summary>
        /// <param name="DataToSend">DataToSend bytes_to_send asked to send from contactless interface as  passive target.</param>
        /// <param name="NbByteToSend">NbByteToSend Number of bytes to send.</param>
        /// <returns>Array of string containing: Number of bytes returned, Received data after exchange</returns>
        public string[] DepReq(string DataToSend, int NbByteToSend)
        {
            // The count-then-data order is swapped here in the same way as in ExchangeNfcData.
            return ((CComNFC)m_comIsoCl).DepReq(NbByteToSend, DataToSend);
        }

        /// <summary>
        /// This method will check for any rf collision
        /// </summary>
        /// <param name="value">value in default unit</param>
        public void PerformRfCollisionAvoidance(Int32 value)
        {
            // Unit 1 is used as the default; ETimeUnit gives 1 as seconds, but the value is passed
            // as a plain int, not through the enum.
            PerformRfCollisionAvoidance(1, value);
        }

        /// <summary>
        /// This method will check for any rf collision
        /// </summary>
        /// <param name="unit">unit of the value</param>
        /// <param name="value">value</param>
        public void PerformRfCollisionAvoidance(Int32 unit, Int32 value)
        {
            ((CComNFC)m_comIsoCl).PerformRfCollisionAvoidance(unit, value);
        }

        /// <summary>
        /// Wait for frame while emulating isodep card and get the frame
        /// </summary>
        /// <param name="timeout">timeout in usec</param>
        /// <returns>receive frame as CFrame class</returns>
        public CFrame WaitAndGetFrameAsTarget(int timeout)
        {
            // The timeout is given in microseconds.
            return ((CComNFC)m_comIsoCl).WaitAndGetFrameAsTarget(timeout);
        }

        /// <summary>
        /// Send frame while emulating an isodep card
        /// </summary>
        /// <param name="nbBytes">number of bytes</param>
        /// <param name="data">data to send</param>
        public void SendFrameAsTarget(int nbBytes, string data)
        {
            ((CComNFC)m_comIsoCl).SendFrameAsTarget(nbBytes, data);
        }

        /// <summary>
        /// Sends a frame and retreives response - Used to send RF data and checks for collision aswell
        /// </summary>
        /// <param name="frame">frame Description</param>
        /// <param name="length">length Description</param>
        /// <returns>answer in CFrame</returns>
        public CFrame SendFrame(string frame, int length)
        {
            // This goes through the common layer's SendFrame, not an NFC-specific call.
            return m_comIsoCl.SendFrame(frame, length);
        }

        /// <summary>
        /// Returning time for removing tag from pure NFC Mode
        /// Rf field is switched off after delay defined by this value
        /// </summary>
        public int DelayRfSwitchedOff
        {
            get
            {
                // The delay is kept in the communication layer, not in this class.
                return m_comIsoCl.DelayRfSwitchedOff;
            }
            set
            {
                m_comIsoCl.DelayRfSwitchedOff = value;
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

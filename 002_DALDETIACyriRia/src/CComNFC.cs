using System;
using System.Linq;

using DALDETIA.CyriRia.Communicator;
using MPModel.Conversions;
using MPModel.Exceptions;
using DALDETIA.CyriRia.Enumeration.ContactLess.NFC;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using MPModel.Enums;
using DALDETIA.SmartCard;
using MPModel.Interfaces;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Launching or stopping RF. for management requests, responses and card presentation (internal use)
    ///Relation with Proximity Coupling Device (PCD) function.
    /// </summary>
    public class CComNFC : CComIsoCL
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="communicator">Connected device.</param>
        /// <param name="couplerNumber">Current connected coupler number.</param>
        public CComNFC(ISynchCommunicator communicator, byte couplerNumber)
            : base(communicator, couplerNumber)
        {
        }

               /// <summary>
        /// Update protocol parameters for NFC.
        /// </summary>
        /// <param name="mode">Mode to use.</param>
        /// <param name="Type">NFC ISO type to use.</param>
        /// <param name="DataRate">Data rate value.</param>
        public void NfcConfigure(EClNfcComMode mode, EClNfcComType Type, EClDataRateTx DataRate)
        {
            // This method only forwards to the base class. It is declared without override, so it
            // hides the base member rather than overriding it.
            base.NfcConfigure(mode, Type, DataRate);
        }

        /// <summary>
        /// SENSREQ, SENS_RES.
        /// </summary>
        /// <returns>Response.</returns>
        public virtual string SensReq()
        {
            string tag = "NF02";
            
            // This frame has only a tag and the coupler. An empty reply returns string.Empty
            // rather than throwing.
            string stringCommand = tag + " " + m_couplerNumber + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "SensReq");

            string[] resp = parseResult.GetArgs();

            if (resp.Length > 0)
            {
                return resp[0];
            }

            return string.Empty;
        }

        /// <summary>
        /// AllReq.
        /// </summary>
        /// <returns>Response.</returns>
        public virtual string AllReq()
        {
            string tag = "NF03";
            string stringCommand = tag + " " + m_couplerNumber + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "AllReq");

            string[] resp = parseResult.GetArgs();

            if (resp.Length > 0)
            {
                return resp[0];
            }

            return string.Empty;
        }


        /// <summary>
        /// SDD. SDD_RES.
        /// </summary>
        /// <returns>Response.</returns>
        public string[] Sdd()
        {
            string tag = "NF04";
            string stringCommand = tag + " " + m_couplerNumber + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "Sdd");

            string[] resp = parseResult.GetArgs();
            return resp;
        }

        /// <summary>
        /// SEL, SEL_RES.
        /// </summary>
        /// <returns>Response.</returns>
        public int SelReq(int Nfcid1Size, string Nfcid1)
        {
            string tag = "NF05";
            string stringCommand = tag + " " + m_couplerNumber + " " + Nfcid1Size + " " + Nfcid1  + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "SelReq");

            string[] resp = parseResult.GetArgs();
            // int.Parse uses the current culture and decimal digits. A hex reply, or an empty
            // reply, throws here after the device has already processed the select.
            return int.Parse(resp[0]);
        }

        /// <summary>
        /// Sets the transaction to sleep.
        /// </summary>
        public void SlpReq()
        {
            string tag = "NF06";
            string stringCommand = tag + " " + m_couplerNumber + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "SlpReq");
        }


        /// <summary>
        ///Send a frame.
        /// </summary>
        /// <param name="NbByteToSend">Number of bytes to send.</param>
        /// <param name="DataTosend">Bytes to send.</param>
        /// <returns>Response.</returns>
        public string[] ExchangeNFCData(int NbByteToSend, string DataTosend)
        {
            string tag = "NF14";
            string stringCommand = tag + " " + m_couplerNumber + " " + NbByteToSend + " " + DataTosend + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            // The error is labelled "SelReq", so a failure here is reported as if it came from
            // SelReq.
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "SelReq");

            string[] resp = parseResult.GetArgs();
            return  resp;
        }

            /// <summary>
        ///Send a frame.
        /// </summary>
        /// <param name="NbByteToSend">Number of bytes to send.</param>
        /// <param name="DataTosend">Bytes to send.</param>
        /// <returns>Response.</returns>
        public string[] DepReq(int NbByteToSend, string DataTosend)
        {
            string tag = "NF15";
            string stringCommand = tag + " " + m_couplerNumber + " " + NbByteToSend + " " + DataTosend + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "DepReq");

            string[] resp = parseResult.GetArgs();
            return resp;
        }

        /// <summary>
        /// To manage RF collision avoidance
        /// </summary>
        /// <param name="Unit">Used to specify the unit of timeout: 0 = ms / 1 = ï¿½s.</param>
        /// <param name="Value">Timeout value.</param>
        public void PerformRfCollisionAvoidance(int Unit, int Value)
        {
            string tag = "NF21";
            string stringCommand = tag + " " + m_couplerNumber + " " + Unit + " " + Value + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "PerformRfCollisionAvoidance");
        }

        /// <summary>
        /// POLL
        /// </summary>
        /// <param name="SystemCode"></param>
        /// <param name="byteRc"></param>
        /// <param name="byteTsn"></param>
        /// <returns>Response.</returns>
        public string[] PollReq(int SystemCode, int byteRc, int byteTsn)
        {
            string tag = "NF07";
            // The arguments are formatted as fixed-width upper-case hex. For example, SystemCode
            // 0x12FC gives "12FC" and byteRc 1 gives "01". A value wider than the width is not
            // truncated, so 0x1FFFF gives "1FFFF".
            string stringCommand = tag + " " + m_couplerNumber + " " + SystemCode.ToString("X04") + " " + byteRc.ToString("X02") + " " + byteTsn.ToString("X02") + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "PollReq");

            string[] resp = parseResult.GetArgs();
            return resp;
        }


        /// <summary>
        /// ATR.
        /// </summary>
        /// <param name="NbByteToSend">Number of bytes to send.</param>
        /// <param name="DataTosend">Bytes to send.</param>
        /// <returns>Response.</returns>
        public string[] AtrReq(int NbByteToSend, string DataTosend)
        {
            string tag = "NF08";
            string stringCommand = tag + " " + m_couplerNumber + " " + NbByteToSend + " "  + DataTosend + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "AtrReq");

            string[] resp = parseResult.GetArgs();
            return resp;
        }


        /// <summary>
        /// Deselect the target.
        /// </summary>
        public void DslReq()
        {
            string tag = "NF11";
            string stringCommand = tag + " " + m_couplerNumber + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "DslReq");
        }

        /// <summary>
        /// Release Command, used onky for NFC communication reset
        /// </summary>
        public void RslReq()
        {
            string tag = "NF12";
            string stringCommand = tag + " " + m_couplerNumber + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            // The error label is "DslReq", so release failures are reported under the deselect
            // name.
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "DslReq");
        }

        /// <summary>
        /// Send parameter selection according protocol data
        /// </summary>
        /// <param name="brs">bit rate selector</param>
        /// <param name="fsl">frame size selector</param>
        public void PslReq(string brs, string fsl)
        {
            string tag = "NF09";
            string stringCommand = tag + " " + m_couplerNumber + " " + brs + " " + fsl + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "PslReq");
        }


        /// <summary>
        /// Send Wake up command
        /// </summary>
        /// <param name="Id3t">ID 3T</param>
        public void WakeUpReq(string Id3t)
        {
            string tag = "NF10";
            string stringCommand = tag + " " + m_couplerNumber + " " + Id3t + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "WakeUpReq");
        }

        /// <summary>
        /// Get target command.
        /// </summary>
        /// <returns>Frame.</returns>
        /// absolute timeout (from the reception time of the previous exchange) = Timeout + (TimeoutLSB * 256)
        public CFrame WaitAndGetFrameAsTarget(int timeout)
        {
            string tag = "NF20";
            // The second timeout field is always sent as "0". By the formula in the doc comment,
            // the absolute timeout is just the timeout value.
            string stringCommand = tag + " " + m_couplerNumber + " " + timeout + " " + "0" + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "WaitAndGetFrameAsTarget");
            string[] resp = parseResult.GetArgs();

            // A reply with fewer than two arguments returns null, so callers must check for null.
            if ((resp != null) &&
                (resp.Length >= 2))
            {
                string nbByteRcv = resp[0];
                string dataRcv = resp[1];
                CFrame newFrame = new CFrame();
                // resp[0] is parsed as a decimal byte count and resp[1] is decoded from hex. For
                // example, "3" with "0A0B0C" writes three bytes at offset 0.
                newFrame.WriteData(0, CHexTools.ConvertHexStringToBytes(dataRcv), int.Parse(nbByteRcv));

                return newFrame;
            }
            return null;
        }

        /// <summary>
        /// Respond to master NFC command.
        /// </summary>
        /// <param name="nbBytes">size of the frame containing the DEP_RES command to send on the NFC .</param>
        /// <param name="data">data DEP_RES.</param>
        public void SendFrameAsTarget(int nbBytes, string data)
        {
            string tag = "NF22";
            // With a zero length, "00" is sent in place of data so the frame still has a data
            // field; any data the caller passed is ignored.
            if (nbBytes == 0)
            {
                data = "00";
            }
            // The fixed "0" after the coupler is always sent before the length field.
            string stringCommand = tag + " " + m_couplerNumber + " " + "0" + " " + nbBytes + " " + data + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComNFC", "SendFrameAsTarget");
        }
    }
}

using System;
using System.Globalization;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.CyriRia.CyriRiaExceptions;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// This class provides tools for HAL level 3.
    /// </summary>
    public class CComMifare : CComIsoCL
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="communicator">Communicator.</param>
        /// <param name="couplerNumber">Current coupler number.</param>
        public CComMifare(ISynchCommunicator communicator, byte couplerNumber)
            : base(communicator, couplerNumber)
        {
        }

        /// <summary>
        /// [Since mPOS_L3_L4_Api_3.0_03] Get Mifare timeout value.
        /// </summary>
        public CClMifareTimeout MifareTimeout
        {
            // Each read sends a request to the device; the value is never cached, so two reads in
            // a row cost two round trips.
            get { return GetMiFareTimeout(); }
            // The setter forwards to the virtual ChangeMiFareTimeout, so a subclass override also
            // changes what this property does.
            set { ChangeMiFareTimeout(value); }
        }

        /// <summary>
        /// AntiCollision. MI04 command, 
        /// for antiCollision loops identification in CL1.
        /// </summary>
        /// <param name="bc">Parameters to identify the anti-collision loop.</param>
        public string[] AntiCollision(int bc)
        {
            return AntiCollision(bc, "MI04");
        }

        /// <summary>
        /// AntiCollision. MI40 command, 
        /// for antiCollision loops identification in CL2.
        /// </summary>
        /// <param name="bc">Parameters to identify the anti-collision loop.</param>
        public string[] AntiCollisionCl2(int bc)
        {
            return AntiCollision(bc, "MI40");
        }

        /// <summary>
        /// AntiCollision. MI41 command, 
        /// for antiCollision loops identification in CL3.
        /// </summary>
        /// <param name="bc">Parameters to identify the anti-collision loop.</param>
        public string[] AntiCollisionCl3(int bc)
        {
            return AntiCollision(bc, "MI41");
        }

        /// <summary>
        /// AntiCollision. MI04 / MI40 / MI41 command, 
        /// for antiCollision loops identification in CL1/CL2/CL3.
        /// </summary>
        /// <param name="bc">Parameters to identify the anti-collision loop.</param>
        private string[] AntiCollision(int bc, string remoteCommand)
        {
            // The coupler number and bc are formatted with the current culture's integer
            // formatting, and END_LINE closes the frame.
            string stringCommand = remoteCommand + SEPARATOR + m_couplerNumber + SEPARATOR + bc + END_LINE;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            // ManageErrorCode runs before GetArgs, so a reply with an error code never reaches the
            // caller as data.
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "AntiCollision");

            string[] resp = parseResult.GetArgs();
            return resp;

        }

        /// <summary>
        /// Sends a Request command to all Mifare cards in the H/F .
        /// </summary>
        /// <param name="mode">Request mode.</param>
        /// <returns>
        /// Returns the number of cards in the field.
        /// Returns also an empty string in resp[1] if the "ancoll" mode has been choosen.
        /// In that case, the method have to call "MifareCLxAntiCollision" the HAL for CLx.
        /// </returns>
        public string[] MifareRequest(string mode)
        {
            string tag = "MI03";
            string stringCommand = tag + SEPARATOR + m_couplerNumber + SEPARATOR + mode + END_LINE;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "RequestMifare");

            string[] resp = parseResult.GetArgs();

            // Only the exact eight-character reply "00000001" is accepted; any other count,
            // including "00000000" or a reply with another number of digits, is treated as a
            // failure.
            if (resp[0] != "00000001")
            {
                // Building the exception sends a second command, MI32, so a failed request costs
                // two round trips, and an error raised by MI32 replaces this one.
                throw new CMifareException(MifareGetLastErrorCode());
            }
            return resp;
        }

        /// <summary>
        /// Select Mifare Cards. To use after an successfull MifareRequest and 
        /// and succesfull AntiCollision.
        /// </summary>
        /// <param name="serialNumber">Card Serial Number to select.</param>
        public string[] MifareSelect(string serialNumber)
        {
            return MifareSelect(serialNumber, "MI05");
        }

        /// <summary>
        /// Select Mifare Cards in CL2. To use after an successfull MifareRequest and 
        /// and succesfull AntiCollision.
        /// </summary>
        /// <param name="serialNumber">Card Serial Number to select.</param>
        public string[] MifareSelectCl2(string serialNumber)
        {
            return MifareSelect(serialNumber, "MI42");
        }

        /// <summary>
        /// Select Mifare Cards in CL3. To use after an successfull MifareRequest and 
        /// and succesfull AntiCollision.
        /// </summary>
        /// <param name="serialNumber">Card Serial Number to select.</param>
        public string[] MifareSelectCl3(string serialNumber)
        {
            return MifareSelect(serialNumber, "MI43");
        }
        /// <summary>
        /// Select Mifare Cards. To use after an successfull MifareRequest and 
        /// and succesfull AntiCollision.
        /// </summary>
        /// <param name="uid">Card Serial Number to select.</param>
        private string[] MifareSelect(string uid, string remoteCommand)
        {
            // The uid is placed in the frame unchanged, so it must already be in the form the
            // device expects. An empty uid sends two separators in a row.
            string stringCommand = remoteCommand + SEPARATOR + m_couplerNumber + SEPARATOR + uid + END_LINE;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "MifareSelect");
            string[] resp = parseResult.GetArgs();

            // The reply array is returned as parsed, with no length check, and may be empty.
            return resp;
        }
        /// <summary>
        /// Authenticates a Mifare card. Next frame-sending instructions will be encrypted  
        /// using Crypto1.<BR/> <B>Test code not available</B> 
        /// </summary>
        /// <param name="mode">Authentication mode</param>
        /// <param name="key">Number of the key to be used for authentication.</param>
        /// <param name="address">Address Byte of the sector to authenticate.</param>
        /// <returns>Status in ASCII of <c>00</c> if success . Else error code
        /// SAM_OK or PROTOCOL_ERROR</returns>
        public string MifareAuthentificationSequence(string mode, string key, string address)
        {
            // to keep for compatibility
            return MifareAuthenticationSequence(mode, key, address);
        }

        /// <summary>
        /// Authenticates a Mifare card. Next frame-sending instructions will be encrypted  
        /// using Crypto1.<BR/> <B>Test code not available</B> 
        /// </summary>
        /// <param name="mode">Authentication mode</param>
        /// <param name="key">Number of the key to be used for authentication.</param>
        /// <param name="address">Address Byte of the sector to authenticate.</param>
        /// <returns>Status in ASCII of <c>00</c> if success . Else error code
        /// SAM_OK or PROTOCOL_ERROR</returns>
        public string MifareAuthenticationSequence(string mode, string key, string address)
        {
            string tag = "MI07";
            // This frame is built with a literal space and (char)13, not SEPARATOR and END_LINE.
            // The two should stay equal if either is changed.
            string stringCommand = tag + " " + m_couplerNumber + " " + mode + " " + key + " " + address + (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "MifareAuthenticationSequence");

            string[] resp = parseResult.GetArgs();
            // Only the first reply argument is returned; an empty reply makes this throw
            // IndexOutOfRangeException.
            return resp[0];
        }

        /// <summary>
        /// Reads a Mifare block. Card must be addressed and authenticated.
        /// </summary>
        /// <param name="blockNumber">Address of the block to read.</param>
        /// <returns>A status in ASCII of <c>0000</c> if success or an error code, and
        /// the content of the block if successfull, in ASCII.</returns>
        public string[] MifareReadBlock(string blockNumber)
        {
            string tag = "MI09";
            string stringCommand = tag + " " + m_couplerNumber + " " + blockNumber + (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "MifareReadBlock");

            string[] resp = parseResult.GetArgs();
            return resp;
        }

        /// <summary>
        /// Read a Mifare UL page.
        /// </summary>
        /// <param name="pageNumber">Address of the page to read.</param>
        /// <returns>A status in ASCII of <c>0000</c> if success or an error code, and
        /// the content of the block if successfull, in ASCII.</returns>
        public string MifareULReadPage(string pageNumber)
        {
            string tag = "MU01";
            string stringCommand = tag + " " + m_couplerNumber + " " + pageNumber + (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "MifareULReadPage");

            string result; 
            // GetArgs is called twice here. An empty reply gives string.Empty instead of an
            // exception, unlike MifareReadBlock.
            if (parseResult.GetArgs().Length > 0)
            {
                result = parseResult.GetArgs()[0];
            }
            else
            {
                result = string.Empty;
            }

            return result;
        }
        
        /// <summary>
        /// Writes n Octed Buffer on a Mifare block. Card must be addressed and authenticated.
        /// </summary>
        /// <param name="blockNumber">Address of the block to write.</param>
        /// <param name="data">Buffer containing the data to write.</param>
        /// <returns>
        /// Returns a status in ASCII of <c>00</c> or raises Exception 
        /// if a problem occurs between Com and card.
        /// </returns>
        public string MifareWriteBlock(string blockNumber, string data)
        {
            string tag = "MI10";
            string stringCommand = tag + " " + m_couplerNumber + " " + blockNumber + " " + data + (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "MifareWriteBlock");

            string[] resp = parseResult.GetArgs();
            // An empty reply throws IndexOutOfRangeException here rather than returning a status.
            return resp[0];
        }

        /// <summary>
        /// Writes n Octed Buffer on a Mifare UL page. 
        /// </summary>
        /// <param name="pageNumber">Address of the page to write.</param>
        /// <param name="data">Buffer containing the data to write.</param>

        public void MifareULWritePage(string pageNumber, string data)
        {
            string tag = "MU02";
            string stringCommand = tag + " " + m_couplerNumber + " " + pageNumber + " " + data + (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "MifareULWritePage");
        }

        /// <summary>
        /// Authenticates a Mifare UL card. Next frame-sending instructions will be encrypted  
        /// using Crypto1.<BR/> <B>Test code not available</B> 
        /// </summary>
        /// <param name="key1">MSB first, 16 bits value used for S1 and S2 authentication</param>
        /// <param name="key2">MSB first, 16 bits value used for S3 and S4 authentication</param>

        public void MifareULAuthenticationSequence(string key1,string key2)
        {
            string tag = "MU03";
            // The trailing " 0" is always sent as a fixed last argument after both keys.
            string stringCommand = tag + " " + m_couplerNumber + " " + key1 + " "+key2+" 0" + (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "MifareULAuthenticationSequence");
        }
        
        /// <summary>
        /// Loads a MIFARE key. 
        /// </summary>
        /// <param name="mode">Authentication mode of the key to be loaded.</param>
        /// <param name="blockNumber">Block number number of the key to be loaded.</param>
        /// <param name="key">Key to be loaded.</param>
        /// <returns>Returns an hexadecimal string indicating the result. 
        /// <c>00</c> means success</returns>
        public string MifareLoadKey(string mode, string blockNumber, string key)
        {
            string tag = "MI16";
            string stringCommand = tag + " " + m_couplerNumber + " " + mode + " " + blockNumber + " " + key + (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "MifareLoadKey");

            string[] resp = parseResult.GetArgs();
            // An empty reply throws IndexOutOfRangeException here.
            return resp[0];
        }

        /// <summary>
        /// Writes keys to MIFARE Ultralight.
        /// </summary>
        /// <param name="key1">MSB 1st (8 octets)</param>
        /// <param name="key2">MSB 1st (8 octets)</param>
        public void MifareULWriteKey(string key1, string key2)
        {
            string tag = "MU04";
            string stringCommand = tag + " " + m_couplerNumber +" "+ key1+" "+key2 +  (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "MifareULWriteKey");
        }

        /// <summary>
        /// Get Last Mifare error description.
        /// </summary>
        /// <returns>Returns an hexadecimal string indicating the description</returns>
        public string MifareGetLastErrorCode()
        {
            string tag = "MI32";
            string value = string.Empty;
            int errorCode;

            string stringCommand = tag + " " + m_couplerNumber + (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "CComMifare", "MifareGetLastErrorCode");
            string[] resp = parseResult.GetArgs();

            // Convert error code to int 
            if (int.TryParse(resp[1], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture.NumberFormat, out errorCode))
            {
                // If the text is not valid hex, this is skipped and the method returns an empty
                // string instead of throwing.
                value = CMifareErrorCode.GetErrorDescription(errorCode);
            }
            return value;
        }

        /// <summary>
        /// [Since mPOS_L3_L4_Api_3.0_03] Change Mifare timeout value.
        /// </summary>
        public virtual void ChangeMiFareTimeout(CClMifareTimeout paramValue)
        {
            // The parameter is sent as the decimal text of DataCode. A null paramValue throws
            // NullReferenceException before anything is sent.
            string dataCode = paramValue.DataCode.ToString();
            int typeParam = 4;
            // 8u and typeParam 4 must match the 8u read in GetMiFareTimeout, or the getter reads
            // back a different parameter than the setter writes.
            ChangeProtocolParameters(8u, typeParam, dataCode);
        }

        /// <summary>
        /// [Since mPOS_L3_L4_Api_3.0_03] Get Mifare timeout value.
        /// </summary>
        public virtual CClMifareTimeout GetMiFareTimeout()
        {
            CContactLessEFactory factory = new CContactLessEFactory();
            // Reads the same protocol parameter, 8u, that ChangeMiFareTimeout writes. The raw
            // value is mapped back through the factory.
            uint value = GetProtocolParameters(8u);
            return factory.GetClMifareTimeout(value);
        }
    }
}

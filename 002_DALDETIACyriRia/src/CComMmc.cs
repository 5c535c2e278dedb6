using System;
using System.Linq;

using DALDETIA.CyriRia.Communicator;
using MPModel.Exceptions;
using MPModel.Conversions;
using MPModel.Enums;
using MPModel.Interfaces;

namespace DALDETIA.CyriRia
{
    /// <summary> 
    /// This class allows using of MMC cards.
    /// </summary>
    /// This class allows using of the following MMC cards:
    ///    - Type A
    ///    - Type B 
    ///    - Type C
    ///    - Type D
    ///    - Type R.
    ///  By using this communication class, it is possible to select card in RFU, to start a transaction and use the cards.
    ///
    public class CComMmc
    {
        #region Methods

        /// <summary>
        /// These framing constants are private to this class, but the methods below write " " and
        /// (char)13 literally anyway.
        /// </summary>
        private const string SEPARATOR = " ";

        private const string END_LINE = "\r";

        /// <summary>
        /// MAX_FRAME_SIZE is not read anywhere in this class.
        /// </summary>
        private const int MAX_FRAME_SIZE = 30;

        private MPModel.Interfaces.ISynchCommunicator m_device;

        private byte m_couplerNumber;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectedDevice">Connected device.</param>
        /// <param name="couplerNumber">Current coupler number.</param>
        public CComMmc(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
            m_device = connectedDevice;
            m_couplerNumber = couplerNumber;
        }

        /// <summary>
        /// Open a MMC application.
        /// </summary>
        public void Open()
        {
            string tag = "MMOP";
            string stringCommand = tag + " " + m_couplerNumber + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            // The source name passed to ManageErrorCode is "ComMmc", not the class name, so errors
            // from this class carry that label.
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMmc", "Open");
        }


        /// <summary>
        /// Closes a MMC application.
        /// </summary>
        public void Close()
        {
            string tag = "MMCL";
            string stringCommand = tag + " " + m_couplerNumber + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMmc", "Close"); 
            
        }

        /// <summary>
        /// Sends a command frame to the activated card.
        /// </summary>
        /// <param name="rfu">Number of the RFU to use.</param>
        /// <param name="commandIndex">Index of the command frame to send.</param>
        /// <param name="parameter">First parameter of the command Frame.</param>
        /// <param name="answerLength">Expected length of the response in bytes.</param>
        /// <returns>The received answer from the card without status.</returns>
        public string SendCommand(int rfu, string commandIndex , string parameter , string answerLength)
        {
            string tag = "MMSC";
            string stringCommand = tag + " " + m_couplerNumber + " "+ rfu + " " + commandIndex + " " + parameter + " " + answerLength + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMmc", "SendCommand"); 


            string[] resp = parseResult.GetArgs();
            // The card data is taken from the second argument. A reply with one argument or none
            // gives null, not an exception.
            if (resp.Length > 1)
            {
                return resp[1];
            }
            return null;
        }

        /// <summary>
        /// Sends a data frame to the activated card.
        /// </summary>
        /// <param name="rfu">Number of the RFU where to use send the data frame.</param>
        /// <param name="commandIndex">Index of the data frame to send.</param>
        /// <param name="parameter">First parameter of the Data Frame.</param>
        /// <param name="answerLength">Expected length of the response in bytes.</param>
        /// <param name="data">Data to send in the data field of the data frame sent.</param>
        /// <returns>The received answer from the card without status.</returns>
        public string SendData(int rfu, string commandIndex, string parameter, string answerLength, string data)
        {
            string tag = "MMSD";
            string stringCommand = tag + " " + m_couplerNumber + " " + rfu + " " + commandIndex + " " + parameter + " " + answerLength + " " + data + (char)13;
            string stringResult = this.m_device.SendString(stringCommand); 

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMmc", "SendData"); 
          
            string[] resp = parseResult.GetArgs();
            // Unlike SendCommand, this returns the first argument. An empty reply gives null.
            if (resp.Length > 0)
            {
                return resp[0];
            }
            return null;
        }

        /// <summary>
        /// Receives the response of the last command.
        /// An exception is thrown if the received length is not the same as the parameter expected length.
        /// </summary>
        /// <param name="rfu">Number of the RFU to use.</param>
        /// <param name="commandIndex">Index of the command.</param>
        /// <param name="parameter">First parameter of the Command.</param>
        /// <param name="expectedLength">Expected length of the response in bytes.</param>
        /// <returns>The received answer from the card without status.</returns>
        public string[] ReceiveData(int rfu, string commandIndex, string parameter, string expectedLength)
        {
            string tag = "MMRD";
            string stringCommand = tag + " " + m_couplerNumber + " " + rfu + " " + commandIndex + " " + parameter + " " + expectedLength + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMmc", "ReceiveData"); 
          
            string[] resp = parseResult.GetArgs();   

            // Check length of received data
            if ((resp.Length > 2) && (CHexTools.HexToInt(resp[1])) != (resp[2].Length/2))
            {
                // The check runs after ManageErrorCode, so this exception only appears for replies
                // the device reported as successful.
                throw new CMPException(EErrorCode.MPOSException_BadRcvDataLenght, "ComMmc", "ReceiveData");
            }
            return resp;
        }

                /// <summary>
        ///  ETS or MMC Init Session: Contact Card are notified by VCC reset and Contactless card are reseted with cold reset
        /// </summary>
        /// <param name="rfu">Number of RFU: KEY-PAD type-A = 0; KEY-PAD type-B = 1; KEY-PAD type-B' = 2;KEY-PAD type-R = 3; </param>
        /// <returns>Return the Answer to Reset</returns>
        public string[] Init(int rfu, int frequency)
        {
            string tag = "MMIT";
            string stringCommand = tag + " " + m_couplerNumber + " " + rfu + " " + frequency + (char)13;
            string stringResult =  m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMmc", "Init"); 
          
            string[] resp = parseResult.GetArgs();

            return resp;
        }


        /// <summary>
        /// Returns the address of the selected RFU.
        /// Warning , several drivers can not be installed on the same device .
        /// </summary>
        /// <param name="rfu">RFU index: KEY-PAD type-A = 0; KEY-PAD type-B = 1; KEY-PAD type-B' = 2;KEY-PAD type-R = 3; </param>
        public int GetRelativeAddress(int rfu)
        {
            string tag = "MMGA";
            string stringCommand = tag + " " + m_couplerNumber + " " + rfu + (char)13;
            string stringResult = this.m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMmc", "GetRelativeAddress");

            int address = 0;
            string[] resp = parseResult.GetArgs();
            if (resp.Length > 0)
            {
                // Convert.ToInt32 parses the text as decimal under the current culture, so a hex
                // reply such as "1F" throws FormatException. An empty reply leaves the address at
                // 0.
                address = Convert.ToInt32(resp[0]); 
            }
            return address;
        }

        /// <summary>
        /// Switches off the card in the specified RFU.
        /// </summary>
        /// <param name="rfu">RFU index: KEY-PAD type-A = 0; KEY-PAD type-B = 1; KEY-PAD type-B' = 2;KEY-PAD type-R = 3; </param>
        public void Off(int rfu)
        {
            string tag = "MMOF";
            string stringCommand = tag + " " + m_couplerNumber + " " + rfu + (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMmc", "Off"); 
          
        }

        /// <summary>
        /// Changes the parameter value.<BR/>
        /// <B>Not yet implemented in terminal software</B>
        /// </summary>
        public void ChangeParameters(int rfu, int TypeParam, int Param)
        {
            string tag = "MMCP";
            // TypeParam and Param are sent as decimal text with no range check.
            string stringCommand =  tag + " " + m_couplerNumber + " " + rfu + " " +TypeParam+" "+Param+ (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMmc", "ChangeParameters"); 

        }

        /// <summary>
        /// [Since mPOS_L3_L4_Api_3.0_01] SelectBusWidth command for intensive mode.
        /// </summary>
        public void SelectBusWidth(int rfu , int BusWidth)
        {
            string tag = "MMBW";
            string stringCommand = tag + " " + m_couplerNumber + " " + rfu + " " + BusWidth + (char)13;
            string stringResult = m_device.SendString(stringCommand);

            CParseResult parseResult = CParser.Parse(stringResult);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ComMmc", "SelectBusWidth"); 

        }
        #endregion
    }
}

/*
 * Drives one SPI coupler of a connected device through a line-based text protocol: each method
 * builds one command of the form "CODE coupler [arguments]" ending in a carriage return, sends it
 * with ISynchCommunicator.SendString and waits for the reply. Every reply goes through
 * CParser.Parse, and its error code goes to CErrorManager.ManageErrorCode before any returned
 * argument is read. Byte counts and data lengths are written in uppercase hexadecimal, while
 * parameter identifiers, values and flags are written in decimal. The only state is the
 * communicator and coupler number fixed at construction, so the class itself imposes no order on
 * calls.
 */
using System;
using System.Linq;
using System.Text;

using MPModel.Conversions;
using MPModel.Exceptions;
using MPModel.Enums;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.CyriRia
{
    public class CComSpi
    {
        #region Constants

        /// <summary>
        /// Used by the open, close, power and parameter commands; the hex-building methods append a
        /// literal space, which is the same value.
        /// </summary>
        private const string SEPARATOR = " ";
        /// <summary>
        /// Terminates every command; the hex-building methods append a literal "\r", which is the
        /// same value.
        /// </summary>
        private const string END_LINE = "\r";
        #endregion

        #region Fields

        /// <summary>
        /// Shared by every method for its single send-and-wait exchange; it is set only in the
        /// constructor.
        /// </summary>
        private ISynchCommunicator _device;
        /// <summary>
        /// Written in decimal as the first argument of every command, so coupler 3 opens with "SPOP
        /// 3\r".
        /// </summary>
        private byte _couplerNumber;
        #endregion

        #region Builder

        public CComSpi(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
            _device = connectedDevice;
            _couplerNumber = couplerNumber;
        }
        #endregion

        #region Methods

        public virtual void SetClockConfiguration(Boolean Polarity, Boolean Phase)
        {
            string command = "SPCC";
            // Each flag becomes "1" or "0", so Polarity true and Phase false on coupler 1 send
            // "SPCC 1 1 0\r".
            string sendText = command + " " + _couplerNumber + " " + (Polarity ? "1" : "0") + " " + (Phase ? "1" : "0") + END_LINE;
            String answer = _device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComSpi", "SetClockConfiguration");
        }

        public virtual Boolean GetClockPolarity()
        {
            string command = "SVGP";
            // Reads back with SVGP, sending the enum value of PARAM_SPI_CLK_POLARITY in decimal
            // followed by an additional-information field of 0, whereas GetParameters uses SPGP
            // without that field.
            string paramType = ((UInt32) ESpiParameter.PARAM_SPI_CLK_POLARITY).ToString();
            byte addInf = 0;
            string sendText = command + " " + _couplerNumber + " " + paramType + " " + addInf + END_LINE;
            string answer = _device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);
            
            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComSpi", "GetClockPolarity");

            // The result is true only when the first reply argument parses as a nonzero integer;
            // no argument or a non-integer gives false instead of an exception, so "1" yields true
            // and "0" or "x" yields false.
            int iValue = 0;
            if (myParam.GetArgs().Length > 0)
            {
                if (!int.TryParse(myParam.GetArgs()[0], out iValue))
                {
                    iValue = 0;
                }
            }

            return (iValue != 0);
        }

        public virtual Boolean GetClockPhase()
        {
            string command = "SVGP";
            // Same exchange and the same false-on-missing rule as GetClockPolarity, but for
            // PARAM_SPI_CLK_PHASE.
            string paramType = ((UInt32)ESpiParameter.PARAM_SPI_CLK_PHASE).ToString();
            byte addInf = 0 ;
            string sendText = command + " " + _couplerNumber + " " + paramType + " " + addInf + END_LINE;
            string answer = _device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);
            
            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode,"ComSpi","GetClockPhase");

            int iValue = 0;
            if (myParam.GetArgs().Length > 0)
            {
                if (!int.TryParse(myParam.GetArgs()[0], out iValue))
                {
                    iValue = 0;
                }
            }
            
            return (iValue != 0);
        }

        /// <summary>
        /// Open the SPI Coupler.
        /// </summary>
        public void Open()
        {
            String command = "SPOP";
            String sendText = command + SEPARATOR + _couplerNumber + END_LINE;
            String answer = _device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComSpi", "Open");
        }

        /// <summary>
        /// Close the SPI Coupler.
        /// </summary>
        public void Close()
        {
            string command = "SPCL";
            String sendText = command + SEPARATOR + _couplerNumber + END_LINE;
            String answer = _device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComSpi", "Close");

        }

        /// <summary>
        /// Activate the power supply of card.
        /// </summary>
        public void On()
        {
            String command = "SPON";
            String sendText = command + SEPARATOR + _couplerNumber + END_LINE;
            String answer = _device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComSpi", "On");

        }

        /// <summary>
        /// Desactivate the power supply of card.
        /// </summary>
        public void Off()
        {
            String command = "SPOF";
            String sendText = command + SEPARATOR + _couplerNumber + END_LINE;
            String answer = _device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComSpi", "Off");

        }

        /// <summary>
        /// ILC configuration.
        /// </summary>
        /// <param name="paramType">Parameter to update.</param>
        /// <param name="value">parameter value.</param>
        /// <param name="addInf">Additional information to socket supply.</param>
        public void ChangeParameter(ESpiParameter paramType, int value, int addInf)
        {
            String command = "SPCP";
            // All fields are decimal and paramType is sent as its int enum value, so value 5 and
            // addInf 0 give "SPCP <coupler> <param> 5 0\r".
            String sendText = command + SEPARATOR + _couplerNumber + SEPARATOR + (int) paramType + SEPARATOR + value + SEPARATOR + addInf + END_LINE;
            String answer = _device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComSPI", "ChangeParameter");
        }

        /// <summary>
        /// The SPI parameters are returned one by one.
        /// </summary>
        /// <param name="paramType">Parameter to read.</param>
        /// <returns>a string containing the parameter read.</returns> 
        public int GetParameters(int paramType)
        {
            String command = "SPGP";
            // The parameter identifier goes in decimal right after the coupler number.
            String sendText = command + SEPARATOR + _couplerNumber + " " + paramType + END_LINE;
            String answer = _device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComSpi", "GetParameters. ParamType = " + paramType);


            // Unlike the clock getters, a missing first argument throws CMPException InternalError
            // with "Unexpected answer", and a non-integer one throws it with "Parse error".
            string[] args = myParam.GetArgs();
            if (args != null && args.Length > 0)
            {
                string value = args[0];
                int valueInt;
                if (int.TryParse(value, out valueInt))
                {
                    return valueInt;
                }
                else
                {
                    throw new CMPException(EErrorCode.InternalError, "ComSpi", "GetParameters. ParamType = " + paramType,null, "Parse error");
                }
            }
            else
            {
                throw new CMPException(EErrorCode.InternalError, "ComSpi", "GetParameters. ParamType = " + paramType, null, "Unexpected answer");
            }
            
        }

       /// <summary>
        /// Performs a reading in the calling component. Only the required bytes are sent.
       /// </summary>
       /// <param name="length">Number of bytes read.</param>
       /// <returns>Returns the content of the number of bytes read.</returns>
        public byte[] Read(int length)
        {
            StringBuilder bldCommand = new StringBuilder("SPRD");
            bldCommand.Append(" ");
            bldCommand.Append(_couplerNumber);
            bldCommand.Append(" ");
            // The length is written in uppercase hex without padding, so reading 20 bytes on
            // coupler 0 sends "SPRD 0 14\r".
            bldCommand.Append(length.ToString("X"));
            bldCommand.Append("\r");


            string answer = _device.SendString(bldCommand.ToString());

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComSpi", "Read");

            string[] returnedParams = myParam.GetArgs();
            byte[] returnedBytes = null;
            // Data comes from the second reply argument and the first is skipped; with fewer than
            // two arguments the method returns null, so callers must handle null.
            if (returnedParams.Length > 1)
            {
                returnedBytes = CHexTools.ConvertHexStringToBytes(returnedParams[1]);
            }

            return returnedBytes;
        }

        /// <summary>
        /// Send a bytes array to the memory.
        /// </summary>
        /// <param name="buffer">Data sended.</param>
        public void Send(byte[] buffer)
        {
            StringBuilder bldCommand = new StringBuilder("SPWR");
            bldCommand.Append(" ");
            bldCommand.Append(_couplerNumber);
            bldCommand.Append(" ");
            // The byte count is written in hex before the data that CHexTools encodes, so a
            // 16-byte buffer is announced as "10".
            bldCommand.Append(buffer.Length.ToString("X"));
            bldCommand.Append(" ");
            bldCommand.Append(CHexTools.ConvertBytesToHexString(buffer));
            bldCommand.Append("\r");

            string answer = _device.SendString(bldCommand.ToString());

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComSpi", "Send");

        }

        /// <summary>
        /// Send a bytes array and wait for aanswer.
        /// </summary>
        /// <param name="writeBuffer">Data sended.</param>
        /// <param name="expectedDataLength">Data awaited.</param>
        /// <returns>Returns the number of bytes requested with expectedDataLength.</returns>
        public byte[] ReadWrite(byte[] writeBuffer, int expectedDataLength)
        {
            StringBuilder bldCommand = new StringBuilder("SPRW");
            bldCommand.Append(" ");
            bldCommand.Append(_couplerNumber);
            bldCommand.Append(" ");
            bldCommand.Append(writeBuffer.Length.ToString("X"));
            bldCommand.Append(" ");
            bldCommand.Append(CHexTools.ConvertBytesToHexString(writeBuffer));
            bldCommand.Append(" ");
            // The write count, the encoded data and the expected reply length are all written in
            // hex, so expectedDataLength 256 is sent as "100".
            bldCommand.Append(expectedDataLength.ToString("X"));
            bldCommand.Append("\r");

            string answer = _device.SendString(bldCommand.ToString());

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComSpi", "ReadWrite");

            string[] returnedParams = myParam.GetArgs();
            byte[] returnedBytes = null;
            // The reply is handled as in Read: the second argument is decoded, and null is
            // returned when it is absent.
            if (returnedParams.Length > 1)
            {
                returnedBytes = CHexTools.ConvertHexStringToBytes(returnedParams[1]);
            }

            return returnedBytes;
        }
        #endregion


    }
}

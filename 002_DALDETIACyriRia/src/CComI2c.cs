using System;
using System.Collections.Generic;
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
    /// <summary>
    /// Wraps one I2C coupler of the instrument: every method sends one text command tagged with the
    /// coupler number, parses the reply and passes its error code to CErrorManager before any
    /// result is used.
    /// </summary>
    public class CComI2c
    {
        #region Constants
        private const string SEPARATOR = " ";
        private const string END_LINE = "\r";
        #endregion

        #region Fields
        /// <summary>
        /// The communicator is stored as given; a null one only fails on the first command sent.
        /// </summary>
        ISynchCommunicator m_device;
        byte m_couplerNumber;
        #endregion

        #region Builder
        public CComI2c(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
            m_device = connectedDevice;
            m_couplerNumber = couplerNumber;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Open the I2C coupler.
        /// </summary>
        public void Open()
        {
            String command = "I2OP"; //command. 

            // Every command must end with a carriage return; the coupler number is written in
            // decimal, for example "I2OP 3\r".
            String sendText = command + " " + m_couplerNumber + END_LINE;
            string answer = m_device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "Open");

        }

        /// <summary>
        /// Close the I2C Coupler.
        /// </summary>
        public void Close()
        {
            String command = "I2CL";//command.

            // Same frame as Open, so only the four-letter command differs.
            String sendText = command + " " + m_couplerNumber + END_LINE;
            string answer = m_device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "Close");

        }

        /// <summary>
        /// Enable the card supplying.
        /// </summary>
        public void On()
        {
            String command = "I2ON";//command.

            String sendText = command + " " + m_couplerNumber + END_LINE;
            string answer = m_device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "On");
        }

        /// <summary>
        /// Disable the card supplying.
        /// </summary>
        public void Off()
        {
            String command = "I2OF";//command.

            String sendText = command + " " + m_couplerNumber + END_LINE;
            string answer = m_device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "Off");
        }

        /// <summary>
        /// Parameter configuration.
        /// </summary>
        /// <param name="paramType">Parameter to update.</param>
        /// <param name="value">parameter value.</param>
        /// <param name="AddInf">Additional information to socket supply.</param>
        public void ChangeParameter(int paramType, int value, int AddInf)
        {
            // Structure for command end configuration variable.
            List<String> structCommande = new List<String>(); // command end configuration of variable's structure.
            // Parameter type, value and extra information are sent in this order and in decimal,
            // for example "I2CP 1 5 200 0\r".
            String bufStr = Convert.ToString(paramType);
            structCommande.Add(bufStr);
            bufStr = Convert.ToString(value);
            structCommande.Add(bufStr);
            bufStr = Convert.ToString(AddInf);
            structCommande.Add(bufStr);

            // The coupler number always comes straight after the command name, before the
            // parameter fields.
            StringBuilder senCmdBuilder = new StringBuilder("I2CP " + m_couplerNumber); // command builder.
            foreach (String st in structCommande)
            {
                senCmdBuilder.Append(" " + st);
            }
            // Without the trailing carriage return the command frame is incomplete.
            senCmdBuilder.Append(END_LINE);
            string sendCmd = senCmdBuilder.ToString(); // command.

            String answer = m_device.SendString(sendCmd);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "ChangeParameter");
        }

        /// <summary>
        /// The I2C parameters are returned one by one.
        /// </summary>
        /// <param name="paramType">Parameter to read.</param>
        /// <returns>a string containing the parameter read.</returns>
        public virtual int GetParameters(int paramType)
        {

            String command = "I2GP"; //command.

            // The parameter type is sent in decimal, unlike addresses and lengths in Read and
            // Send, which are hexadecimal.
            String sendText = command + " " + m_couplerNumber + " " + paramType + END_LINE;
            string answer = m_device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "GetParameters. ParamType = "+ paramType);


            string[] args = myParam.GetArgs();
            // Only the first reply argument is read; an empty or missing argument list and a
            // non-integer first argument each throw an InternalError CMPException.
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
                    // The reply value is parsed as a decimal integer, so a hexadecimal answer such
                    // as "1A" falls into this branch.
                    throw new CMPException(EErrorCode.InternalError, "ComI2c", "GetParameters. ParamType = " + paramType, null, "Parse error");
                }
            }
            else
            {
                throw new CMPException(EErrorCode.InternalError, "ComI2c", "GetParameters. ParamType = " + paramType, null, "Unexpected answer");
            }

        }

        /// <summary>
        /// Performs a reading in the calling component. Only the required bytes are sent.
        /// </summary>
        /// <param name="address">First byte address.</param>
        /// <param name="length">Number of bytes read.</param>
        /// <returns>Returns the content of the number of bytes read.</returns>
        public byte[] Read(int address, int length)
        {

            StringBuilder bldCommand = new StringBuilder("I2RD");
            bldCommand.Append(" ");
            bldCommand.Append(m_couplerNumber);
            bldCommand.Append(" ");
            // Address and length go out as uppercase hexadecimal with no padding, for example
            // address 256 and length 16 give "I2RD 0 100 10\r".
            bldCommand.Append(address.ToString("X"));
            bldCommand.Append(" ");
            bldCommand.Append(length.ToString("X"));
            bldCommand.Append("\r");
            

            string answer = m_device.SendString(bldCommand.ToString());

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "Read");

            // The data is taken from the second reply argument; the first is not used.
            string[] returnedParams = myParam.GetArgs();
            byte[] returnedBytes = null;
            // With fewer than two reply arguments the method returns null rather than an empty
            // array, so callers must check for null.
            if (returnedParams.Length > 1)
            {
                returnedBytes = CHexTools.ConvertHexStringToBytes(returnedParams[1]);
            }

            return returnedBytes;
        }

        /// <summary>
        /// Send a bytes array to the memory.
        /// </summary>
        /// <param name="address">The first byte address.</param>
        /// <param name="buffer">Contains the data to be sent.</param>
        public void Send(int address, byte[] buffer)
        {
            StringBuilder bldCommand = new StringBuilder("I2WR");
            bldCommand.Append(" ");
            bldCommand.Append(m_couplerNumber);
            bldCommand.Append(" ");
            bldCommand.Append(address.ToString("X"));
            bldCommand.Append(" ");
            // The length field is derived from the buffer itself, so it always matches the hex
            // data that follows; a null buffer throws here before anything is sent.
            bldCommand.Append(buffer.Length.ToString("X"));
            bldCommand.Append(" ");
            bldCommand.Append(CHexTools.ConvertBytesToHexString(buffer));
            bldCommand.Append("\r");

            string answer = m_device.SendString(bldCommand.ToString());

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "Send");
        }

        /// <summary>
        /// Send a bytes array and wait for a answer.
        /// </summary>
        /// <param name="address">The first byte address.</param>
        /// <param name="writeBuffer">Contains the data sent.</param>
        /// <param name="expectedDataLength">Maximum data length answered.</param>
        /// <returns>Contains the data answered.</returns>
        public byte[] ReadWrite(int address, byte[] writeBuffer, int expectedDataLength)
        {
            // Command builder
            StringBuilder bldCommand = new StringBuilder("I2RW");
            bldCommand.Append(" ");
            bldCommand.Append(m_couplerNumber);
            bldCommand.Append(" ");
            // The write part matches Send; the expected read length goes last, also in
            // hexadecimal.
            bldCommand.Append(address.ToString("X"));
            bldCommand.Append(" ");
            bldCommand.Append(writeBuffer.Length.ToString("X"));
            bldCommand.Append(" ");
            bldCommand.Append(CHexTools.ConvertBytesToHexString(writeBuffer));
            bldCommand.Append(" ");
            bldCommand.Append(expectedDataLength.ToString("X"));
            bldCommand.Append("\r");

            string answer = m_device.SendString(bldCommand.ToString());

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "ReadWrite");

            string[] returnedParams = myParam.GetArgs();
            byte[] returnedBytes = null;
            // Like Read, a reply without a second argument yields null.
            if (returnedParams.Length > 1)
            {
                returnedBytes = CHexTools.ConvertHexStringToBytes(returnedParams[1]);
            }

            return returnedBytes;
        }

        /// <summary>
        /// Flush the I2C Memory.
        /// </summary>
        public void Flush(EI2cFlushFlag flag)
        {
            String command = "I2FL";//command.

            // The flag is sent as its integer enum value in decimal.
            String sendText = command + " " + m_couplerNumber + " " + (int)flag + END_LINE;
            string answer = m_device.SendString(sendText);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "Flush");
        }

        /// <summary>
        /// Antitearing of I2C. AT82ST<br/>
        /// The first byte following the antitearing command is the first byte in writing mode (valid data).
        /// A _delocked_ is allowed between the command and first byte (valid data) but the delay are limited. 
        /// If the prodess done too long between these two events the delocking is interrupted and EC_DELOCKING EXCEPTION appear.
        /// </summary>
        /// <param name="clockCount">Number presents some I2C clocks the MPBoard will send on the bus. This clock count is equal to the number of low level pulses on the I2C clock signal on SCL. Maximum number of clocks is 78.</param>
        public void AntiTearing(uint clockCount)
        {
            // The clock count is sent as a plain decimal number under the same TITR command as
            // AntiTearing_ns.
            string command = "TITR "+ m_couplerNumber + " " + clockCount+ END_LINE;

            string answer = m_device.SendString(command);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "AntiTearing");

        }

        /// <summary>
        /// Antitearing of I2C. AT82ST<br/>
        /// The first byte following the antitearing command is the first byte in writing mode (valid data).
        /// A _delocked_ is allowed between the command and first byte (valid data) but the delay are limited. 
        /// If the prodess done too long between these two events the delocking is interrupted and EC_DELOCKING EXCEPTION appear.
        /// </summary>
        /// <param name="tearingTime">A time in nanoseconds, it will be divided by 160 to obtain the number of clock cycles.</param>
        public void AntiTearing_ns(uint tearingTime)
        {
            // Setting the top bit tells the device apart a nanosecond value from a clock count
            // sent through the same TITR command; any value already using that bit merges with the
            // marker. For example 1600 is sent as 2147485248.
            tearingTime |= 0x8000_0000;
            // The marked value is written as an unsigned decimal number.
            string command = "TITR " + m_couplerNumber + " " + tearingTime + END_LINE;

            string answer = m_device.SendString(command);

            //Analyze response
            CParseResult myParam = CParser.Parse(answer);

            //Manage error
            CErrorManager.ManageErrorCode(myParam.ErrorCode, "ComI2c", "AntiTearing");

        }
        #endregion
    }
}

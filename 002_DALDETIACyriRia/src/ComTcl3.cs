using System;
using System.Text;
using MPModel.Conversions;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Class for Tcl version 3 protocol
    /// </summary>
    public class ComTcl3 : CComCouplerCommon
    {
        /// <summary>
        /// <![CDATA[
        /// Constructor
        /// ]]>
        /// </summary>
        /// <param name="connectedDevice">The object to which the coupler is connected</param>
        /// <param name="couplerNumber">The number of the coupler on the MP</param>
        /// <param name="resourceId">The ID of the resource which contains the firmware commands version (default=current language resource)</param>
        public ComTcl3(ISynchCommunicator connectedDevice, byte couplerNumber, int resourceId) : base(connectedDevice, couplerNumber, resourceId)
        {
        }

        /// <summary>
        /// <![CDATA[
        ///  read data in the external EEPROM
        /// ]]>
        /// </summary>
        /// <param name="address">Offset to be read</param>
        /// <param name="size">Bytes number</param>
        /// <param name="function">Name of the calling function</param>
        /// <returns>Args from the answer message</returns>
        private string ReadExternalEeprom(int address, int size, string function)
        {
            // This builds the command "EEER <coupler> <address> <size>\r" with decimal numbers.
            // For example, coupler 1, address 8 and size 1 give "EEER 1 8 1\r".
            var sCommand = new StringBuilder("EEER");
            sCommand.Append(" ");
            sCommand.Append(CouplerNumber);
            sCommand.Append(" ");
            sCommand.Append(address);
            sCommand.Append(" ");
            sCommand.Append(size);
            sCommand.Append("\r");

            var sResponse = Device.SendString(sCommand.ToString());
            var respHandler = CParser.Parse(sResponse);

            // This throws when the instrument reports an error, so the argument read below runs
            // only after success.
            CErrorManager.ManageErrorCode(respHandler.ErrorCode, "ComTcl3", function);

            var sArgs = respHandler.GetArgs();

            // Only the first argument is returned; any others in the reply are dropped.
            return sArgs[0];

        }

        /// <summary>
        /// Ask the MP for the coupler external EEPROM part number
        /// </summary>
        /// <returns>The part number string</returns>
        public string ReadExternalEepromPartNumber()
        {
            // The part number is 1 byte at EEPROM offset 8.
            return ReadExternalEeprom(8, 1, "ReadExternalEepromPartNumber");
        }

        /// <summary>
        /// Ask the MP for the coupler external EEPROM card number
        /// </summary>
        /// <returns>The card number</returns>
        public string ReadExternalEepromCardNumber()
        {
           // The card number is 1 byte at EEPROM offset 9.
           return ReadExternalEeprom(9, 1, "ReadExternalEepromCardNumber");
        }

        /// <summary>
        /// Ask the MP for the coupler external EEPROM card revision
        /// </summary>
        /// <returns>The card revision</returns>
        public string ReadExternalEepromCardRevision()
        {
            // The revision is 1 byte at offset 13, returned as hex text.
            var sRev = ReadExternalEeprom(13, 1, "ReadExternalEepromCardRevision");

            // The hex reply is decoded to bytes and read as an ASCII character. For example, "41"
            // becomes "A".
            return Encoding.ASCII.GetString(CHexTools.ConvertHexStringToBytes(sRev));
        }

        /// <summary>
        /// <![CDATA[
        /// Write data on I2C slave.
        /// The function will exchange 1 byte.
        /// It allow to configure the chip on the Tcl3 card.
        /// ]]>
        /// </summary>
        /// <param name="address">I2C slave address</param>
        /// <param name="register">Register on the I2C slave</param>
        /// <param name="data">Byte to write</param>
        public void WriteI2C(byte address, byte register, byte data)
        {
            // This builds the command "IIWR <coupler> 1 <slave> <register> <data>\r". The count is
            // always 1; address and register are decimal, and data is two uppercase hex digits.
            var sCommand = new StringBuilder("IIWR");
            sCommand.Append(" ");
            sCommand.Append(CouplerNumber);
            sCommand.Append(" ");
            sCommand.Append(1);
            sCommand.Append(" ");
            sCommand.Append(address);
            sCommand.Append(" ");
            sCommand.Append(register);
            sCommand.Append(" ");
            // For example, data 10 is sent as "0A", while address and register stay decimal.
            sCommand.Append(data.ToString("X2"));
            sCommand.Append("\r");

            var sResponse = Device.SendString(sCommand.ToString());
            var respHandler = CParser.Parse(sResponse);

            CErrorManager.ManageErrorCode(respHandler.ErrorCode, "ComTcl3", "WriteI2C");

        }
    }
}

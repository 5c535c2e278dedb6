using System;
using System.Collections.Generic;
using System.Text;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;
using MPModel.Conversions;
using DALDETIA.CyriRia.Communicator;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Represents full-speed USB calss.
    /// <para>Use this USB interface class as "Bulk Transaction" model.</para>
    /// </summary>
    /// <remarks>
    /// <para><see cref="CComUsb.SendPacket"/> and <see cref="CComUsb.CustomRequest"/>
    /// are the Bulk Transaction methods</para>
    /// 
    /// Also this class provide full set of low-level methods emulating MCU command set.
    /// Use it as appropriate.
    /// </remarks>
    public class CComUsb : CComIso
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CComUsb"/> class.
        /// </summary>
        public CComUsb()
            : base() { }

        /// <summary>
        /// Initialize a new instance of the <see cref="CComUsb"/> class.
        /// </summary>
        /// <param name="connectedDevice">
        /// Instance of connected <see cref="ISynchCommunicator"/> interface implementation.
        /// </param>
        /// <param name="couplerNumber">Coupler number</param>
        public CComUsb(ISynchCommunicator connectedDevice, byte couplerNumber)
            : base(connectedDevice, couplerNumber) { }

        /// <summary>
        /// Opens a coupler.  
        /// </summary>
        /// <remarks>
        /// Opening a coupler is necessarry for any further work with the device.
        /// <para>It should be done soon after connect.</para>
        /// <para>
        /// Commands UBIO and UICL work only when coupler is opened.
        /// </para>
        /// <para>
        /// This command also reset USB and corresponding I/O-interface.
        /// </para>
        /// </remarks>
        public override void Open()
        {
            const string CMD_OPEN = "UBOP";
            string request = CMD_OPEN + SEPARATOR + m_couplerNumber + END_LINE;
            string response = m_device.SendString(request);
            CParseResult lastResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(lastResult.ErrorCode, "ComUsb", "Open");
        } //endOpen


        /// <summary>
        /// Closes the coupler.
        /// </summary>
        /// <remarks>As a result of the command work,
        /// no commands of the USB class can be executed
        /// until the coupler will be opened again.
        /// </remarks>
        public override void Close()
        {
            const string CMD_CLOSE = "UBCL";
            string request = CMD_CLOSE + SEPARATOR + m_couplerNumber + END_LINE;
            string response = m_device.SendString(request);
            CParseResult lastResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(lastResult.ErrorCode, "ComUsb", "Close");
        } //endClose


        /// <summary>
        /// Opens the I/O-interface.
        /// </summary>
        public void OpenIC()
        {
            const string CMD_OPEN_IC = "UIOP";
            string request = CMD_OPEN_IC + SEPARATOR + m_couplerNumber + END_LINE;
            string response = m_device.SendString(request);
            CParseResult lastResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(lastResult.ErrorCode, "ComUsb", "OpenIC");
        } //endOpenIC


        /// <summary>
        /// Resets the I/O-interface.
        /// </summary>
        /// <remarks>
        /// This command also tries opening the I/O-interface.
        /// </remarks>
        /// <param name="TimeOut">Time limit for I/O-interface opening.</param>
        public void Reset(int TimeOut)
        {
            const string CMD_RESET = "UBRS";
            string request = CMD_RESET + SEPARATOR + m_couplerNumber + SEPARATOR + TimeOut + END_LINE;
            string response = m_device.SendString(request);
            CParseResult lastResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(lastResult.ErrorCode, "ComUsb", "Reset");
        } //endReset


        /// <summary>
        /// Closes the I/O-interface.
        /// </summary>
        public void CloseIC()
        {
            const string CMD_CLOSE_IC = "UICL";
            string request = CMD_CLOSE_IC + SEPARATOR + m_couplerNumber + END_LINE;
            string response = m_device.SendString(request);
            CParseResult lastResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(lastResult.ErrorCode, "ComUsb", "CloseIC");
        } //endCloseIC

        /// <summary>
        /// Checks the device's presence and state.
        /// </summary>
        /// <returns>True - device is detected; false-otherwise.</returns>
        public override bool DetectCard()
        {
            const string CMD_DETECT = "UBDD";
            string request = CMD_DETECT + SEPARATOR + m_couplerNumber + END_LINE;
            CParseResult lastResult = CParser.Parse(m_device.SendString(request));
            // A nonzero error code only gives false here, without throwing, so a missing device
            // does not raise an exception.
            return 0 == lastResult.ErrorCode;
        } //endDetectCard


        /// <summary>
        /// Transmit data in bulk transfer mode.
        /// </summary>
        /// <param name="deviceIndex">Device index, 1-7.</param>
        /// <param name="endpoint">USB-device address.</param>
        /// <param name="pid">designates packet type: TOKEN, IN, OUT, etc.</param>
        /// <param name="dataIn">input data for OUT-type packets.</param>
        /// <param name="dataInLen">input data length.</param>
        /// <param name="dataOutLen">expected output data length.</param>
        /// <returns>Output data byte array if successful; otherwise null.</returns>
        public byte[] SendPacket(int deviceIndex, int endpoint, int pid, byte[] dataIn, int dataInLen, int dataOutLen)
        {
            const string CMD_SEND_PACKET = "UBSE";

            List<string> Args = new List<string>();

            byte[] dataOut = null;

            Args.Add(Convert.ToString(deviceIndex));                              //Device Index
            Args.Add(Convert.ToString(endpoint));                                 //EndPoint Address
            Args.Add(Convert.ToString(pid));                                      //Pipe Id
            // The fourth field is always 0.
            Args.Add("0");                                                        //Expected Response

            // With no input data, the length field carries the expected output length and no data
            // field is sent. Otherwise the input length and the hex data are sent, and dataOutLen
            // is ignored.
            if (dataIn == null)
            {
                Args.Add(Convert.ToString(dataOutLen));
            }
            else
            {
                Args.Add(Convert.ToString(dataInLen));                            //Length to Send

                StringBuilder sb = new StringBuilder();
                // dataIn must hold at least dataInLen bytes. "X02" gives two uppercase hex digits
                // per byte, the same as "X2".
                for (int j = 0; j < dataInLen; j++)
                {
                    sb.Append(dataIn[j].ToString("X02"));
                }
                Args.Add(sb.ToString());                                          //Data to Send
            }

            StringBuilder builder = new StringBuilder(CMD_SEND_PACKET + SEPARATOR + m_couplerNumber);

            foreach (string s in Args)
            {
                builder.Append(SEPARATOR + s);
            }
            builder.Append(END_LINE);

            CParseResult lastResult = CParser.Parse(m_device.SendString(builder.ToString()));
            CErrorManager.ManageErrorCode(lastResult.ErrorCode, "ComUsb", "SendPacket");

            string[] args = lastResult.GetArgs();
            if (args != null && args.Length > 0)
            {
                // The first reply argument is the output length in hex. When no data argument
                // follows, a zero-filled array of that length is returned.
                int length = CHexTools.HexToInt(args[0]);
                dataOut = new byte[length];
                if (args.Length > 1)
                {
                    // BlockCopy throws if the decoded data is shorter than the announced length.
                    // Longer data is cut to length.
                    Buffer.BlockCopy(CHexTools.ConvertHexStringToBytes(args[1]), 0, dataOut, 0, length);
                }
            }

            // Stays null only when the reply has no arguments.
            return dataOut;
        } //endSendPacket


        /// <summary>
        /// Sends custom USB request.
        /// </summary>
        /// <param name="deviceIndex">Device index, 1-7.</param>
        /// <param name="requestType">Request type.</param>
        /// <param name="requestValue">Request value.</param>
        /// <param name="wValue">Device write value.</param>
        /// <param name="wIndex">Device write index.</param>
        /// <param name="wLength">Length to write to device.</param>
        /// <param name="pData">Data to write to device.</param>
        /// <returns>Device response.</returns>
        public string[] CustomRequest(int deviceIndex, int requestType, int requestValue,
                                      int wValue, int wIndex, int wLength, string pData)
        {
            const string CMD_CUSTOM_REQUEST = "UBCR";

            List<string> Args = new List<string>();
            Args.Add(Convert.ToString(deviceIndex));
            Args.Add(Convert.ToString(requestType));
            Args.Add(Convert.ToString(requestValue));
            Args.Add(Convert.ToString(wValue));
            Args.Add(Convert.ToString(wIndex));
            Args.Add(Convert.ToString(wLength));
            // pData is sent as given. Convert.ToString returns an empty string for null, so a null
            // leaves an empty field at the end of the request.
            Args.Add(Convert.ToString(pData));

            StringBuilder sb = new StringBuilder(CMD_CUSTOM_REQUEST + SEPARATOR + m_couplerNumber);

            foreach (string s in Args)
            {
                sb.Append(SEPARATOR + s);
            }
            sb.Append(END_LINE);

            string response = m_device.SendString(sb.ToString());

            CParseResult lastResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(lastResult.ErrorCode, "ComUsb", "CustomRequest");

            return lastResult.GetArgs();

        } //endCustomRequest


        /// <summary>
        /// Sets power-saving mode.
        /// </summary>
        /// <param name="state">Work state</param>
        /// <remarks>
        /// <para>DS80-model based MCU uses hardware power-saving features.</para>
        /// <para>
        /// DS-80C400-model based MCU uses software power-saving features, 
        /// the commands means authorization for MCU to fall asleep.
        /// </para>
        /// </remarks>
        public void UsbSuspend(EState state)
        {
            const string CMD_SUSPEND = "UBSU";
            string request = CMD_SUSPEND + SEPARATOR + m_couplerNumber + SEPARATOR + (int)state + END_LINE;
            string response = m_device.SendString(request);
            CParseResult lastResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(lastResult.ErrorCode, "ComUsb", "UsbSuspend");
        } //endUsbSuspend


        /// <summary>
        /// Re-enumerates USB-device.
        /// </summary>
        /// <param name="newAddress">New address, 1-7</param>
        /// <param name="previousIndex">Previous device index, 1-7</param>
        /// <param name="deviceDesc">
        /// Device description.
        /// <para>
        /// This parameter may be converted from byte array with four bytes 
        /// device version, vendor code, product code and serial number length. 
        /// </para>
        /// <para>If information could not be obtained, output will be empty.</para>
        /// </param>
        /// <param name="configDesc">
        /// Device configuration descriptor.
        /// <para>
        /// This parameter may be converted from byte array with four bytes 
        /// max current consuming, support of remote wakeup, serial number, 
        /// length of product descriptor.
        /// </para>
        /// <para>If information could not be obtained, output will be empty.</para>
        /// </param>
        /// <returns>New actual device index.</returns>
        public int Enumerate(int newAddress, int previousIndex,
                             out string deviceDesc, out string configDesc)
        {
            const string CMD_ENUMERATE = "UBEN";
            List<string> Args = new List<string>();
            int result = 0;

            Args.Add(Convert.ToString(newAddress));
            Args.Add(Convert.ToString(previousIndex));

            StringBuilder sb = new StringBuilder(CMD_ENUMERATE + SEPARATOR + m_couplerNumber);

            foreach (string s in Args)
            {
                sb.Append(SEPARATOR + s);
            }
            sb.Append(END_LINE);

            string response = m_device.SendString(sb.ToString());
            CParseResult lastResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(lastResult.ErrorCode, "ComUsb", "Enumerate");

            string[] args = lastResult.GetArgs();
            // Only a reply of exactly five arguments is accepted. Arguments 0 and 2 are not used,
            // and argument 4 is the new index in decimal.
            if (args != null && args.Length == 5)
            {
                deviceDesc = args[1];
                configDesc = args[3];
                result = Convert.ToInt32(args[4]);
            }
            else
            {
                // With any other argument count, both outputs are empty and the method returns 0.
                deviceDesc = string.Empty;
                configDesc = string.Empty;
            }

            return result;
        } //endEnumerate


        /// <summary>
        /// Changes ProtocolParameter.
        /// </summary>
        /// <param name="paramType">Parameter type.</param>
        /// <param name="paramValue">Parameter value.</param>
        public override void ChangeProtocolParameters(uint paramType, uint paramValue)
        {
            const string CMD_CHANGE_PROTOCOL_PARAMETERS = "UBCP";
            string request = CMD_CHANGE_PROTOCOL_PARAMETERS + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + SEPARATOR + paramValue + END_LINE;
            string response = m_device.SendString(request);

            CParseResult lastResult = CParser.Parse(response);
            // The parameter type is added to the method name so the exception shows which
            // parameter failed.
            CErrorManager.ManageErrorCode(lastResult.ErrorCode, "ComUsb", "ChangeProtocolParameters. ParamType = " + paramType);
        } //endChangeProtocolParameters


        /// <summary>
        /// Gets value of the certain ProtocolParameter.
        /// </summary>
        /// <param name="paramType">Parameter type.</param>
        /// <returns><see cref="uint"/> or throws an error.</returns>
        public override uint GetProtocolParameters(uint paramType)
        {
            const string CMD_GET_PROTOCOL_PARAMETERS = "UBGP";
            string request = CMD_GET_PROTOCOL_PARAMETERS + SEPARATOR + m_couplerNumber + SEPARATOR + paramType + END_LINE;
            string response = m_device.SendString(request);

            CParseResult lastResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(lastResult.ErrorCode, "ComUsb", "GetProtocolParameters. ParamType = " + paramType);

            string[] args = lastResult.GetArgs();
            if (args != null && args.Length > 0)
            {
                var arg = args[0];
                uint value;
                // The value is parsed as decimal. A non-numeric reply throws rather than returning
                // 0, unlike the LLC getters.
                if (uint.TryParse(arg, out value))
                {
                    return value;
                }
                else
                {
                    throw new CMPException(EErrorCode.Error, "CComUsb", "GetProtocolParameters. ParamType = " + paramType, null, "Parse error");
                }
            }
            else
            {
                throw new CMPException(EErrorCode.Error, "CComUsb", "GetProtocolParameters. ParamType = " + paramType, null, "Unexpected answer");
            }
        } //endGetProtocolParameters
    }
}

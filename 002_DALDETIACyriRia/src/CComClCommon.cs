using System;
using DALDETIA.CyriRia.Enumeration;
using MPModel.Interfaces;
using DALDETIA.CyriRia.Communicator;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// This class implements all methos to access ContactLess (generic) commands through the Coupler module (Com).
    /// </summary>
    public class CComClCommon
    {
        private const string SEPARATOR = " ";
        private const string END_LINE = "\r";
  
        private ISynchCommunicator m_device;
        private byte m_couplerNumber;


        /// <summary>
        /// Initializes a new instance of the CLCommon class.
        /// This constructor specifies a connection device and a coupler number.
        /// </summary>
        /// <param name="connectedDevice">Instance of connected <see cref="ISynchCommunicator"/> interface implementation.</param>
        /// <param name="couplerNumber">Coupler number.</param>
        public CComClCommon(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
            m_device = connectedDevice;
            m_couplerNumber = couplerNumber;
        }


        /// <summary>
        /// The field is always given in percent, so Field is a percentage value.
        /// </summary>
        public void SetFieldStrength(int Field)
        {
            EClFieldUnit FieldUnit = EClFieldUnit.Percent;

            const string CMD_CHANGE_FIELD = "CLFS";
            // The unit code is sent before the value: "CLFS coupler unit field\r".
            string request = CMD_CHANGE_FIELD + SEPARATOR + m_couplerNumber + SEPARATOR + (Int32)FieldUnit + SEPARATOR + Field + END_LINE; ;
            string response = m_device.SendString(request);

            CParseResult parseResult = CParser.Parse(response);
            CErrorManager.ManageErrorCode(parseResult.ErrorCode, "ContactLessComConfig", "SetFieldStrength");
        }
    } // end CClCommon
} // end Namespace

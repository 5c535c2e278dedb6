/*
 * Reads the antenna panel configuration of one coupler. It sends "GCPA <coupler>\r" over the
 * synchronous link, parses the reply with CParser.Parse and passes its error code to
 * CErrorManager.ManageErrorCode before building the AntennaPanel5xSwitchableConfiguration it
 * returns.
 */
using System.Text;
using MPModel.Interfaces;
using MPModel.Platform.AntennaPanel;
using DALDETIA.CyriRia.Communicator;

namespace DALDETIA.CyriRia
{
    public class ComAntennaPanel5Switch
    {
        /// <summary>
        /// Separator goes between the command and the coupler number, and EndLine closes the
        /// command, as in the other command strings.
        /// </summary>
        private const string Separator = " ";
        private const string EndLine = "\r";

        private readonly ISynchCommunicator _device;
        private readonly byte _couplerNumber;

        public ComAntennaPanel5Switch(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
            _device = connectedDevice;
            _couplerNumber = couplerNumber;
        }

        public AntennaPanel5xSwitchableConfiguration GetAntennaPanelConfiguration()
        {
            var sb = new StringBuilder("GCPA");
            sb.Append(Separator);
            sb.Append(_couplerNumber);
            sb.Append(EndLine);

            var result = _device.SendString(sb.ToString());
            var answer = CParser.Parse(result);
            CErrorManager.ManageErrorCode(answer.ErrorCode, "ComAntennaPanel5Switch", "GetAntennaPanelConfiguration");

            var args = answer.GetArgs();

            var conf = new AntennaPanel5xSwitchableConfiguration();

            return conf;
        }

    }
}

/*
 * Passes the context of a test case to a simulator. SendContextToSimulator has
 * InternalTestSimuRemoteBuilder format a SIMULATIONCONTEXT command, sends it over the link given
 * to the constructor and checks the parsed reply through CErrorManager.
 */
using System.Collections.Generic;
using Microsoft.Scripting.Runtime;
using MPModel.Interfaces;
using DALDETIA.CyriRia.CommandRemoteBuilder;
using DALDETIA.CyriRia.Communicator;

namespace DALDETIA.CyriRia
{
    public class ComInternalTestSimulator
    {
        private readonly ISynchCommunicator _device;
        private readonly byte _couplerNumber;

        public ComInternalTestSimulator(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
            _device = connectedDevice;
            _couplerNumber = couplerNumber;
        }

        /// <summary>
        /// Sends the context to a simulator.
        /// </summary>
        /// <param name="testCaseId">The test case id.</param>
        /// <param name="attemptNumber">The attempt number.</param>
        /// <param name="additionalInformation">Additional information. [Optional]</param>
        public void SendContextToSimulator([NotNull] string testCaseId, ushort attemptNumber, IEnumerable<string> additionalInformation)
        {
            //build command
            string command = InternalTestSimuRemoteBuilder.SIMULATIONCONTEXT(testCaseId, attemptNumber, additionalInformation);

            // transmit
            var result = _device.SendString(command);
            // The reply's error code is checked only after sending. An invalid testCaseId never
            // reaches the device, because the builder throws ArgumentNullException or
            // ArgumentException before the command exists.
            var answer = CParser.Parse(result);

            //control
            CErrorManager.ManageErrorCode(answer.ErrorCode, "ComInternalTestSimulator", "SendContextToSimulator");
        }


    }
}

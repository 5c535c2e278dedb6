/*
 * Wraps a ComInternalTestSimulator built for one connected device and coupler number, and forwards
 * each SendContextToSimulator call to it unchanged, so callers can reach it through IInternalTest.
 */
using System.Collections.Generic;
using MPModel.Interfaces;
using DALDETIA.CyriRia;

namespace DALDETIA.Protocol.InternalTests
{
    public class InternalTests : IInternalTest
    {
        private readonly ComInternalTestSimulator _comInternalTest;

        public InternalTests(ISynchCommunicator connectedDevice, byte couplerNumber)
        {
            _comInternalTest = new ComInternalTestSimulator(connectedDevice, couplerNumber);
        }

        public void SendContextToSimulator(string testCaseId, ushort attemptNumber, IEnumerable<string> additionalInformation)
        {
            _comInternalTest.SendContextToSimulator(testCaseId, attemptNumber, additionalInformation);
        }
    }
}

/*
 * Passes a test case id, marked NotNull, an attempt number and extra strings to a simulator.
 */
using System.Collections.Generic;
using DALDETIA.Annotations;

namespace DALDETIA.Protocol.InternalTests
{
    public interface IInternalTest
    {
        void SendContextToSimulator([NotNull] string testCaseId, ushort attemptNumber, IEnumerable<string> additionalInformation);
    }
}

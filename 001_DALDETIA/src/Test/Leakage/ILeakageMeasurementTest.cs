using System.Collections.Generic;
using DALDETIA.SmartCard;

namespace DALDETIA.Test.Leakage
{
    /// <summary>
    /// Interface for the leakage measurement test configuration
    /// </summary>
    public interface ILeakageMeasurementTest
    {
        /// <summary>Gets the leakage measurement test pins.</summary>
        List<EPin> getLeakageMeasurementTestPins();

        /// <summary>Determines whether the specified pin is available for the Leakage test.</summary>
        /// <param name="epin">The pin.</param>
        /// <returns><c>true</c> if pin exists in the list; otherwise <c>false</c>.</returns>
        bool IsAvailableLeakageTestEPin(EPin epin);

        /// <summary>Does the offset compensation.</summary>
        /// <param name="pins">The pin array used later by the leakage test
        /// to match the measurement and the compensation</param>
        void DoOffsetCompensation(EPin[] pins);

        /// <summary>Clears the offset compensation.</summary>
        void ClearOffsetCompensation();
    }
}

using System;
using System.Collections.Generic;

using DALDETIA.CyriRia;
using DALDETIA.SmartCard;

namespace DALDETIA.Test.Leakage
{
    public class CLeakageMeasurementTest : ILeakageMeasurementTest
    {

        // Test Leakage Pin List
        List<EPin> m_testLeakagePin;

        //Communication object
        CComTest m_comTest;

        /// <summary>
        /// Constructor of CLeakageMeasurementTest class
        /// </summary>
        /// <param name="TestLeakagePin"></param>
        /// <param name="comTest"></param>
        public CLeakageMeasurementTest(List<EPin> TestLeakagePin, CComTest comTest)
        {
            this.m_testLeakagePin = TestLeakagePin;
            this.m_comTest = comTest;
        }

        #region - ILeakageMeasurementTest members methods -

        /// <summary>
        /// Gets the leakage measurement test pin.
        /// </summary>
        /// <returns></returns>
        public List<EPin> getLeakageMeasurementTestPins()
        {
            // Returns the stored list itself, so the caller's changes also change
            // IsAvailableLeakageTestEPin.
            return m_testLeakagePin;
        }

        /// <summary>
        /// Determines whether epin [is available leakage test e pin] [the specified epin].
        /// </summary>
        /// <param name="epin">The epin.</param>
        /// <returns>
        /// 	<c>true</c> if [is available leakage test e pin] [the specified epin]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAvailableLeakageTestEPin(EPin epin)
        {
            return m_testLeakagePin.Contains(epin);
        }

        /// <summary>
        /// Does the offset compensation.
        /// </summary>
        /// <param name="pins">The pins.</param>
        public void DoOffsetCompensation(EPin[] pins)
        {
            int pinsParameter = 0;
            // Builds a bit mask with one bit per pin, for example pins 0 and 3 give 0b1001 = 9; a
            // repeated pin is added twice and carries into the next bit.
            foreach (EPin pin in pins)
            {
                // A pin value of 31 or above shifts out of range, because C# masks the shift count
                // to 5 bits.
                pinsParameter += 1 << (byte) pin;
            }

            m_comTest.DoOffsetCompensation(pinsParameter);
        }

        public void ClearOffsetCompensation()
        {
            m_comTest.ClearOffsetCompensation();
        }
        #endregion
    }
}

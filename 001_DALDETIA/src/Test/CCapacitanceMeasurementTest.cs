using DALDETIA.CyriRia;

namespace DALDETIA.Test
{
    /// <summary>
    /// Thin wrapper that passes the capacitance measurement to the communication object and returns
    /// its integer result as is.
    /// </summary>
    public class CCapacitanceMeasurementTest : ICapacitanceMeasurementTest
    {
        CComTest m_comTest;

        /// <summary>
        /// Constructor of CCapacitanceMeasurementTest class
        /// </summary>
        /// <param name="comTest"></param>
        public CCapacitanceMeasurementTest(CComTest comTest)
        {
            this.m_comTest = comTest;
        }


        /// <summary>
        /// Do a capacitance measurement test
        /// </summary>
        /// <returns></returns>
        public int DoCapacitanceMeasurementTest()
        {
            return m_comTest.DoCapacitanceMeasurement();
        }

    }
}

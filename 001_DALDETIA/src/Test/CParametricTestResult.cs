/*
 * Carries the outcome of a parametric test: the values read back, whether every point passed, and
 * which indices failed when tolerance checking ran.
 */
namespace DALDETIA.Test
{
    public class CParametricTestResult
    {
        bool m_isSuccessful;
        int[] m_measuredValues;
        int[] m_failedIndices;

        public bool IsSuccessful
        {
            get { return m_isSuccessful; }
            set { m_isSuccessful = value; }
        }

        public int[] MeasuredValues
        {
            get { return m_measuredValues; }
            set { m_measuredValues = value; }
        }

        public int[] FailedIndices
        {
            get { return m_failedIndices; }
            set { m_failedIndices = value; }
        }
    }
}

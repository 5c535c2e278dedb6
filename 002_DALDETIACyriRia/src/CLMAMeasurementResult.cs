/*
 * Holds four integer results of one measurement as a mutable value type. Copies are independent,
 * so setting a property on a returned copy leaves the original unchanged.
 */
namespace DALDETIA.CyriRia
{
    public struct CLMAMeasurementResult
    {
        private int m_average;
        private int m_maximum;
        private int m_minimum;
        private int m_maxAmplitude;

        /// <summary>
        /// The default struct value, made without this constructor, has all four fields at 0.
        /// </summary>
        public CLMAMeasurementResult(int average, int maximum, int minimum, int maxAmplitude)
        {
            m_average = average;
            m_maximum = maximum;
            m_minimum = minimum;
            m_maxAmplitude = maxAmplitude;
        }

        public int Average
        {
            get
            {
                return m_average;
            }
            set
            {
                m_average = value;
            }
        }

        public int Maximum
        {
            get
            {
                return m_maximum;
            }
            set
            {
                m_maximum = value;
            }
        }

        public int Minimum
        {
            get
            {
                return m_minimum;
            }
            set
            {
                m_minimum = value;
            }
        }

        public int MaximumAmplitude
        {
            get
            {
                return m_maxAmplitude;
            }
            set
            {
                m_maxAmplitude = value;
            }
        }
    }
}

using DALDETIA.CyriRia;

namespace DALDETIA.Test
{
    public class CLoadModulationAmplitudeTest : ILoadModulationAmplitudeTest
    {
        CComTest m_comTest;
        CComConfig m_comConfig;

        /// <summary>
        /// Constructor of CLoadModulationAmplitudeTest class
        /// </summary>
        /// <param name="comTest"></param>
        public CLoadModulationAmplitudeTest(CComTest comTest, CComConfig comConfig)
        {
            this.m_comTest = comTest;
            this.m_comConfig = comConfig;
        }
       
        /// <summary>
        /// Load Modulation Amplitude - Cable Compensation
        /// </summary>
        /// <param name="withAccessory"></param>
        /// <param name="fieldStrength"></param>
        public void LMACableCompensation(bool withAccessory, int fieldStrength)
        {
            m_comTest.LMACableCompensation(withAccessory, fieldStrength);
        }
        /// <summary>
        /// Load Modulation Amplitude - Start Measurement
        /// </summary>
        public void LMAStartMeasure()
        {
            m_comTest.LMAStartMeasure();
        }

        /// <summary>
        /// Load Modulation Amplitude - Stop Measurement
        /// </summary>
        public void LMAStopMeasure()
        {
            m_comTest.LMAStopMeasure();
        }

        /// <summary>
        /// Load Modulation Amplitude - Get Measurement
        /// </summary>
        public CLMAMeasurementResult LMAGetMeasure()
        {
            // The out values are passed straight into the result object without being checked
            // here.
            int NotVerifiedMeasurement;
            int NbPicturesMeasurement;
            int MaxAmplitudePicturesMeasurement;
            int result = 0;

            m_comTest.LMAGetMeasure(out NotVerifiedMeasurement, out NbPicturesMeasurement, out MaxAmplitudePicturesMeasurement, out result);

            return new CLMAMeasurementResult(NotVerifiedMeasurement, NbPicturesMeasurement, MaxAmplitudePicturesMeasurement, result);
        }
    }
}

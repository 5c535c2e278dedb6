/*
 * Runs a parametric pin test through the communication object and, when asked, grades each
 * returned value against per-point tolerance bands. CParametricTest holds the CComTest and
 * voltage, current and sample limits fixed at construction. DoParametricTest checks a
 * CParametricTestConfig and sends its pin, mode, direction and X array to the device. It then
 * packs the returned values into a CParametricTestResult, whose success flag and failed indices
 * come from the tolerance pass.
 */
using System.Collections.Generic;
using DALDETIA.CyriRia;
using DALDETIA.SmartCard;
using MPModel;
using MPModel.Enums;
using MPModel.Exceptions;

namespace DALDETIA.Test
{
    public class CParametricTest : IParametricTest
    {

        /// <summary>
        /// Set once in the constructor and exposed only through the read-only properties below.
        /// </summary>
        int m_Vmin;
        int m_Vmax;
        int m_Imax;
        int m_Imin;
        int m_sampleNbMax;
        CComTest m_comTest;

        /// <summary>
        /// Constructor of CParametricTest class
        /// </summary>
        /// <param name="comTest"></param>
        /// <param name="Vmin"></param>
        /// <param name="Vmax"></param>
        /// <param name="Imin"></param>
        /// <param name="Imax"></param>
        /// <param name="sampleNbMax"></param>
        public CParametricTest(CComTest comTest, int Vmin, int Vmax, int Imin, int Imax, int sampleNbMax)
        {
            this.m_comTest = comTest;
            this.m_Vmin = Vmin;
            this.m_Vmax = Vmax;
            this.m_Imin = Imin;
            this.m_Imax = Imax;
            this.m_sampleNbMax = sampleNbMax;
        }

        /// <summary>
        /// Gets the Vmin
        /// </summary>
        public int Vmin
        {
            get { return m_Vmin; }

        }

        /// <summary>
        /// Gets the Vmax
        /// </summary>
        public int Vmax
        {
            get { return m_Vmax; }
        }

        /// <summary>
        /// Gets the Imax
        /// </summary>
        public int Imax
        {
            get { return m_Imax; }
        }

        /// <summary>
        /// Gets the Imin
        /// </summary>
        public int Imin
        {
            get { return m_Imin; }
        }

        public int SampleNbMax
        {
            get { return m_sampleNbMax; }
        }


        /// <summary>
        /// Do a parametric test
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public CParametricTestResult DoParametricTest(CParametricTestConfig config)
        {
            // Both the config and its X array are required; if either is missing, CMPException is
            // thrown before anything is sent to the device.
            if (null == config)
            {
                throw new CMPException(EErrorCode.MODEL_ERROR_BAD_PARAMETER, "CParametricTest", "DoParametricTest", null);
            }
            if (null == config.XArray)
            {
                throw new CMPException(EErrorCode.MODEL_ERROR_EMPTY_STRING, "CParametricTest", "DoParametricTest", null, "config.XArray is null");
            }
            EPins cePin = CEnumTools.ConvertToEPins(config.Pin);
            // Sends the whole X array from index 0; the returned array may be null, which only
            // matters when tolerance checking is on.
            int[] xArrayReceived = m_comTest.DoParametricTest(cePin, config.Mode, config.Direction, config.XArray, 0, config.XArray.Length);
            CParametricTestResult result = new CParametricTestResult();
            result.MeasuredValues = xArrayReceived;
            // Success defaults to true, so with tolerance checking off the result passes whatever
            // was measured and FailedIndices stays null.
            result.IsSuccessful = true;
            if (config.ToleranceCheckingEnabled)
            {
                // Checking needs both tolerance arrays and the measured array to be non-null and
                // exactly as long as the X array; any mismatch throws instead of returning a
                // partial grade.
                if (config.MaxiTolerance != null && config.MiniTolerance != null
                    && config.MaxiTolerance.Length == config.XArray.Length
                    && config.MiniTolerance.Length == config.XArray.Length
                    && xArrayReceived != null
                    && xArrayReceived.Length == config.XArray.Length)
                {
                    List<int> failedIndices = new List<int>(config.XArray.Length);
                    for (int i = 0; i < xArrayReceived.Length; i++)
                    {
                        // Bounds are inclusive: with minimum 5 and maximum 10 at every point,
                        // measured values [4, 5, 10, 11] fail at indices 0 and 3 only.
                        bool isMeasureValid = xArrayReceived[i] <= config.MaxiTolerance[i]
                            && xArrayReceived[i] >= config.MiniTolerance[i];
                        if (!isMeasureValid)
                        {
                            failedIndices.Add(i);
                        }
                    }
                    result.FailedIndices = failedIndices.ToArray();
                    // An empty failure list, which an empty X array also gives, marks the test
                    // successful.
                    result.IsSuccessful = failedIndices.Count == 0;
                }
                else
                {
                    throw new CMPException(EErrorCode.MODEL_ERROR_EMPTY_STRING, "CParametricTest", "DoParametricTest", null, "config.MaxTolerance or config.MinTolerance is null or hasn't the same size than config.XArray");
                }
            }
            return result;
        }
    }
}

/*
 * Provides the TC2 electrical test features: shmoo, parametric, open/short and leakage tests. Each
 * object is built on its first read and cached afterwards. All of them except the shmoo test are
 * built with the test channel stored by the constructor. The parametric test also receives fixed
 * force limits and a sample cap, and the leakage test receives a fixed pin list.
 */
using System.Collections.Generic;
using DALDETIA.CyriRia;
using DALDETIA.SmartCard;
using DALDETIA.Test;
using DALDETIA.Test.Leakage;
using DALDETIA.Test.OpenShort;
using DALDETIA.Test.Shmoo;

namespace DALDETIA.Coupler
{
    public partial class CTC2
    {
        private class CTestInterfaces
        {
            #region Private variables
            // Force constraints
            private const int V_FORCE_MIN = -10000;
            /// <summary>
            /// Voltage force limits run from -10000 to 10000 and current limits from -5000 to 5000.
            /// They are passed, with the 200-sample cap, to CParametricTest.
            /// </summary>
            private const int V_FORCE_MAX = 10000;
            private const int I_FORCE_MIN = -5000;
            private const int I_FORCE_MAX = 5000;
            // Sample point constraints
            private const int PARAMETRIC_SAMPLE_NUMBER_MAX = 200;

            private CComTest m_comTest;
            private CParametricTest m_paraTest;
            private COpenShortTest m_openShortTest;
            private CLeakageMeasurementTest m_leakageMeasurementTest;
            private CShmooTest m_shmoo;
            #endregion Private variables

            #region Protected methods
            internal CTestInterfaces(CComTest comTest)
            {
                m_comTest = comTest;
            }
            #endregion Protected methods

            #region Public Properties
            public CShmooTest Shmoo
            {
                get
                {
                    if(m_shmoo == null)
                    {
                        // Built with no arguments, so unlike the other tests it does not receive
                        // the test channel.
                        m_shmoo = new CShmooTest();
                    }
                    return m_shmoo;
                }
            }

            public CParametricTest ParametricTest
            {
                get
                {
                    if (m_paraTest == null)
                    {
                        m_paraTest = new CParametricTest(m_comTest, V_FORCE_MIN, V_FORCE_MAX, I_FORCE_MIN, I_FORCE_MAX,
                            PARAMETRIC_SAMPLE_NUMBER_MAX);
                    }

                    return m_paraTest;
                }
            }

            public COpenShortTest OpenShortTest
            {
                get
                {
                    if (m_openShortTest == null)
                    {
                        m_openShortTest = new COpenShortTest(m_comTest);
                    }

                    return m_openShortTest;
                }
            }

            public CLeakageMeasurementTest LeakageMeasurementTest
            {
                get
                {
                    if (m_leakageMeasurementTest == null)
                    {
                        // The pin list is built here only once, because the test object is cached
                        // afterwards.
                        m_leakageMeasurementTest = new CLeakageMeasurementTest(this.initializeLeakageTestPinList(), m_comTest);
                    }

                    return m_leakageMeasurementTest;
                }
            }

            private List<EPin> initializeLeakageTestPinList()
            {
                // Leakage is tested on C1, C2, C3, C5, C6 and C7; Vcc, C4 and C8 are not in the
                // list.
                return new List<EPin>()
                {
                    EPin.C1,
                    EPin.C2,
                    EPin.C3,
                    EPin.C5,
                    EPin.C6,
                    EPin.C7,
                };
            }

            #endregion Public Properties
        }
    }
}

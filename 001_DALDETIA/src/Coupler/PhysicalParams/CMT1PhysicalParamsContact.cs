/*
 * Builds a smaller set of contact parameters for a coupler than CC3PhysicalParams: Vcc and the
 * default standard on pin C1, frequency on C3, and a pull-up resistor and a Vil/Vih pair on C7.
 * Each getter creates its object on the first read, keeps it in a field and returns that instance
 * afterwards. The Vil/Vih pair is also set hidden on every read.
 */
using System;
using System.Collections.Generic;
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler.PhysicalParams
{
    internal class CMT1PhysicalParamsContact : CContactPhysicalParams
    {
        #region Consts
        /// <summary>
        /// Vcc range is 0..6000 in steps of 5. VCC_DEFAULT also divides the Vil and Vih defaults to
        /// turn them into percentages.
        /// </summary>
        private const int VCC_MAXI = 6000;
        private const int VCC_MINI = 0;
        private const int VCC_STEP = 5;
        private const int VCC_DEFAULT = 5000;
        
        /// <summary>
        /// Frequency range is 100..10000000 in steps of 100, so the default of 5000000 falls on a
        /// step.
        /// </summary>
        private const int FREQ_MAXI = 10000000;
        private const int FREQ_MINI = 100;
        private const int FREQ_STEP = 100;
        private const int FREQ_DEFAULT = 5000000;
        
        private const int VIL_MAXI = 5000;
        private const int VIL_MINI = 200;
        private const int VIL_STEP = 5;
        private const int VIL_DEFAULT = 1000;
        
        private const int VIH_MAXI = 6800;
        private const int VIH_MINI = 1000;
        private const int VIH_STEP = 5;
        private const int VIH_DEFAULT = 3500;
        
        private const int STANDARD_DEFAULT = 0;
        
        /// <summary>
        /// PU_RES_C7_DEFAULT equals the '20 kΩ' value in GetPullUpResistorC7, so the default maps
        /// to a listed choice.
        /// </summary>
        private const int PU_RES_C7_DEFAULT = 20000;
        private const int m_PuResC4C6C8Default = 1000000;
        
        private ICoupler m_coupler;
        /// <summary>
        /// Pin sets passed to the parameter objects. The same array instance goes to every object
        /// on those pins.
        /// </summary>
        private EConfigInterface[] m_C1 = new[] { EConfigInterface.PinC1 };
        private EConfigInterface[] m_C3 = new[] { EConfigInterface.PinC3 };
        private EConfigInterface[] m_C6 = new[] { EConfigInterface.PinC6 };
        private EConfigInterface[] m_C7 = new[] { EConfigInterface.PinC7 };
        private EConfigInterface[] m_C6C7 = new[] { EConfigInterface.PinC6, EConfigInterface.PinC7 };
        private EConfigInterface[] m_C3C6C7 = new[] { EConfigInterface.PinC3, EConfigInterface.PinC6, EConfigInterface.PinC7 };

        private CVilVih m_VilVih;
        private CVcc m_Vcc;
        private CFrequency m_frequency;
        private CPuResistor m_PuResC7;
        private CStandardConfig m_standardConfig;
        
        #endregion

        /// <summary>
        /// Only keeps the coupler. Parameter objects are built on demand by the getters.
        /// </summary>
        internal CMT1PhysicalParamsContact(ICoupler coupler)
        {
            m_coupler = coupler;
        }

        public CVcc Vcc
        {
            get
            {
                // Created on the first read and reused afterwards, on pin C1 with default 5000.
                if (m_Vcc == null)
                {
                    m_Vcc = new CVcc(m_coupler, VCC_MAXI, VCC_MINI, VCC_STEP, VCC_DEFAULT, m_C1);
                }
                return m_Vcc;
            }
        }
        
        public CFrequency Frequency
        {
            get
            {
                if (m_frequency == null)
                {
                    m_frequency = new CFrequency(m_coupler, FREQ_MAXI, FREQ_MINI, FREQ_STEP, FREQ_DEFAULT, m_C3);
                }
                return m_frequency;
            }
        }

        public CStandardConfig DefaultStandard
        {
            get
            {
                if (m_standardConfig == null)
                {
                    // The default 0 selects 'ISO' from GetStandardConfigValues.
                    m_standardConfig = new CStandardConfig(m_coupler, GetStandardConfigValues(), STANDARD_DEFAULT, m_C1);
                }
                return m_standardConfig;
            }
        }
        
        public CPuResistor PuResistorC7
        {
            get
            {
                if (m_PuResC7 == null)
                {
                    // The C7 list here offers only '5 kΩ' and '20 kΩ', with no 'None'. The default
                    // 20000 selects '20 kΩ'.
                    m_PuResC7 = new CPuResistor(m_coupler, GetPullUpResistorC7(), PU_RES_C7_DEFAULT, m_C7);
                }
                return m_PuResC7;
            }
        }

        public CVilVih VilVih
        {
            get
            {
                if (m_VilVih == null)
                {
                    var parameterValues = new List<CParameterValue>();

                    CUnitVoltage unitName = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    // The entries are Vil, then Vih. Their percentages are 1000 * 100 / 5000 = 20
                    // and 3500 * 100 / 5000 = 70.
                    parameterValues.Add(new CParameterValue(VIL_MAXI, VIL_MINI, VIL_STEP, VIL_DEFAULT,
                                                            CResources.EPP_Vil, unitName,
                                                            (int)Math.Round(VIL_DEFAULT * 100d / VCC_DEFAULT)));
                    parameterValues.Add(new CParameterValue(VIH_MAXI, VIH_MINI, VIH_STEP, VIH_DEFAULT,
                                                            CResources.EPP_Vih, unitName,
                                                            (int)Math.Round(VIH_DEFAULT * 100d / VCC_DEFAULT)));

                    m_VilVih = new CVilVih(m_coupler, parameterValues, m_C7);
                }
                // Runs on every read, not just at creation. A Visible = true set by a caller is
                // reset to false the next time this property is read.
                m_VilVih.Visible = false;
                return m_VilVih;
            }
        }

        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            CExtendedDictionary<string, int> list = new CExtendedDictionary<string, int>();
            list.Add("ISO", 0);
            list.Add("EMV", 1);
            list.Add("GSM", 2);
            return list;
        }

        /// <summary>
        /// Two choices only, in contrast to the three-choice C7 list in CC3PhysicalParams.
        /// </summary>
        private CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            CExtendedDictionary<string, int> list = new CExtendedDictionary<string, int>();
            list.Add("5 kΩ", 5000);
            list.Add("20 kΩ", PU_RES_C7_DEFAULT);
            return list;
        }

        private CExtendedDictionary<string, int> GetPullUpResistorC4C6C8()
        {
            CExtendedDictionary<string, int> list = new CExtendedDictionary<string, int>();
            list.Add("20 kΩ", PU_RES_C7_DEFAULT);
            list.Add("None", m_PuResC4C6C8Default);
            return list;
        }
    }
}

using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;
using System.Collections.Generic;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// MC1 contact physical parameters.
    /// </summary>
    internal class CMC1PhysicalParams : CContactPhysicalParams
    {
        #region Constants

        // VCC values :
        private const int VCC_MAXI = 6000;

        /// <summary>
        /// Vcc is in millivolts, from 0 to 6000 in steps of 5. The default of 5000 falls on that
        /// grid (1000 steps).
        /// </summary>
        private const int VCC_MINI = 0;
        private const int VCC_STEP = 5;
        private const int VCC_DEFAULT = 5000;

        // Frequency values :
        private const int FREQ_MAXI = 20000000;

        /// <summary>
        /// The frequency is in hertz, from 10 kHz to 20 MHz in 10 kHz steps. The default of 5000000
        /// is a multiple of the step (500 × 10000).
        /// </summary>
        private const int FREQ_MINI = 10000;
        private const int FREQ_STEP = 10000;
        private const int FREQ_DEFAULT = 5000000;

        // VOH values :
        private const int VOH_MAXI = 5500;

        /// <summary>
        /// Voh is in millivolts. The default of 5000 lies within 1650 to 5500 and on the 5 mV grid.
        /// </summary>
        private const int VOH_MINI = 1650;
        private const int VOH_STEP = 5;
        private const int VOH_DEFAULT = 5000;

        // VOL values :
        private const int VOL_MAXI = 0;

        /// <summary>
        /// Vol is fixed at zero, with a step of 0, so it exposes no adjustable range.
        /// </summary>
        private const int VOL_MINI = 0;
        private const int VOL_STEP = 0;
        private const int VOL_DEFAULT = 0;

        //swp baudrate
        private const int SWPBaudrateMaxi = 4100000;

        private const int SWPBaudrateMini = 49000;
        private const int SWPBaudrateStep = 1000;
        private const int SWPBaudrateDefault = 212000;

        /// <summary>
        /// This must be one of the values returned by GetStandardConfigValues. 0 is the "ISO"
        /// entry.
        /// </summary>
        private const int STANDARD_DEFAULT = 0; ////ISO

        /// <summary>
        /// Pull-up values are in ohms. The value 1000000 is what the lists label "None".
        /// </summary>
        private const int PU_RES_C7_DEFAULT = 20000;
        private const int PU_RES_C2_C3_C4_DEFAULT = 1000000;
        private const int PU_RES_C6_DEFAULT = 1000000;
        private const int PU_RES_C8_DEFAULT = 1000000;

        #endregion Constants

        #region Attributes

        /// <summary> The Coupler </summary>
        private ICoupler m_coupler;

        /// <summary> VCC object V[0.1-6v] </summary>
        private CVcc m_Vcc;

        /// <summary> Operating frequencies object </summary>
        private CFrequency m_frequency;

        /// <summary> Voh object V[0.1-5.5v] </summary>
        private CVoh m_Voh;

        /// <summary> The pull up resistors (C2, C3, C4, C6, C7, C8) </summary>
        private CPuResistor m_PuResC2;

        private CPuResistor m_PuResC3;
        private CPuResistor m_PuResC4;
        private CPuResistor m_PuResC6;
        private CPuResistor m_PuResC7;
        private CPuResistor m_PuResC8;

        /// <summary> The VOL VOH object </summary>
        private CVolVoh m_VolVoh;

        /// <summary> Standard config </summary>

        private CStandardConfig m_standardConfig;

        /// <summary>
        /// This field is created lazily, like the others, through the ?? operator in SwpBaudrate.
        /// </summary>
        private CSwpBaudrateExt _swpBaudrate;

        private EConfigInterface[] m_C1 = new EConfigInterface[] { EConfigInterface.PinC1 };
        private EConfigInterface[] m_C2 = new EConfigInterface[] { EConfigInterface.PinC2 };
        private EConfigInterface[] m_C3 = new EConfigInterface[] { EConfigInterface.PinC3 };
        private EConfigInterface[] m_C4 = new EConfigInterface[] { EConfigInterface.PinC4 };
        private EConfigInterface[] m_C6 = new EConfigInterface[] { EConfigInterface.PinC6 };
        private EConfigInterface[] m_C7 = new EConfigInterface[] { EConfigInterface.PinC7 };
        private EConfigInterface[] m_C8 = new EConfigInterface[] { EConfigInterface.PinC8 };

        /// <summary>
        /// All the output-level parameters (Voh and VolVoh) apply to this whole set of pins at
        /// once.
        /// </summary>
        private EConfigInterface[] m_C2C3C4C6C7C8 = new EConfigInterface[]
        {
            EConfigInterface.PinC2,
            EConfigInterface.PinC3,
            EConfigInterface.PinC4,
            EConfigInterface.PinC6,
            EConfigInterface.PinC7,
            EConfigInterface.PinC8
        };

        #endregion Attributes

        /// <summary>
        /// Initializes a new instance of the <see cref="CMC1PhysicalParams"/> class.
        /// </summary>
        /// <param name="coupler">The coupler.</param>
        internal CMC1PhysicalParams(ICoupler coupler)
        {
            // Nothing is built here. Each parameter is created the first time its property is
            // read.
            m_coupler = coupler;
        }

        #region Public properties

        /// <summary>
        /// Gets the vcc.
        /// </summary>
        public CVcc Vcc
        {
            get
            {
                if (m_Vcc == null)
                {
                    // Vcc and DefaultStandard are both bound to pin C1.
                    m_Vcc = new CVcc(m_coupler, VCC_MAXI, VCC_MINI, VCC_STEP, VCC_DEFAULT, m_C1);
                }

                return m_Vcc;
            }
        }

        /// <summary>
        /// Gets the frequency.
        /// </summary>
        public CFrequency Frequency
        {
            get
            {
                if (m_frequency == null)
                {
                    // The frequency parameter is tied to pin C3, the contact clock pin, and not to
                    // C1.
                    m_frequency = new CFrequency(m_coupler, FREQ_MAXI, FREQ_MINI, FREQ_STEP, FREQ_DEFAULT, m_C3);
                }

                return m_frequency;
            }
        }

        /// <summary>
        /// Gets the default standard.
        /// </summary>
        public CStandardConfig DefaultStandard
        {
            get
            {
                if (m_standardConfig == null)
                {
                    // The list of allowed values is built again each time a new instance is
                    // created, but that happens only once, because the instance is then cached.
                    m_standardConfig = new CStandardConfig(m_coupler, GetStandardConfigValues(), STANDARD_DEFAULT, m_C1);
                }

                return m_standardConfig;
            }
        }

        /// <summary>
        /// Gets the voh.
        /// </summary>
        public CVoh Voh
        {
            get
            {
                if (m_Voh == null)
                {
                    m_Voh = new CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C2C3C4C6C7C8);
                    // Voh is still built for pins C2 to C8, but it is flagged obsolete on
                    // creation, and the Vol/Voh pair in VolVoh covers the same pins.
                    m_Voh.Obsolete = true;
                }

                return m_Voh;
            }
        }

        /// <summary>
        /// Gets the Vol/Voh.
        /// </summary>
        public CVolVoh VolVoh
        {
            get
            {
                if (m_VolVoh == null)
                {
                    List<CParameterValue> list = new List<CParameterValue>();
                    CUnitVoltage PourcentUnit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    list.Add(new CParameterValue(0, 0, 0, 0, CResourcesWrapper.EPP_Vol, PourcentUnit, 0));

                    // Voh reuses the VOH_* limits in millivolts (1650 to 5500, step 5) but carries
                    // the percent-of-Vcc unit with a last argument of 100, while Vol is fixed at
                    // zero. Changing the VOH_* constants also moves these bounds.
                    list.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, PourcentUnit, 100));

                    m_VolVoh = new CVolVoh(m_coupler, list, m_C2C3C4C6C7C8);
                }

                return m_VolVoh;
            }
        }

        /// <summary>
        /// Gets the pull up resistor.
        /// </summary>
        public CPuResistor PuResistorC2
        {
            get
            {
                if (m_PuResC2 == null)
                {
                    // C2, C3 and C4 each receive their own copy of the same list and default, so
                    // the three pins can be set independently.
                    m_PuResC2 = new CPuResistor(m_coupler, GetPullUpResistorC2C3C4(), PU_RES_C2_C3_C4_DEFAULT, m_C2);
                }

                return m_PuResC2;
            }
        }

        public CPuResistor PuResistorC3
        {
            get
            {
                if (m_PuResC3 == null)
                {
                    m_PuResC3 = new CPuResistor(m_coupler, GetPullUpResistorC2C3C4(), PU_RES_C2_C3_C4_DEFAULT, m_C3);
                }

                return m_PuResC3;
            }
        }

        public CPuResistor PuResistorC4
        {
            get
            {
                if (m_PuResC4 == null)
                {
                    m_PuResC4 = new CPuResistor(m_coupler, GetPullUpResistorC2C3C4(), PU_RES_C2_C3_C4_DEFAULT, m_C4);
                }

                return m_PuResC4;
            }
        }

        public CPuResistor PuResistorC6
        {
            get
            {
                if (m_PuResC6 == null)
                {
                    m_PuResC6 = new CPuResistor(m_coupler, GetPullUpResistorC6(), PU_RES_C6_DEFAULT, m_C6);
                }

                return m_PuResC6;
            }
        }

        public CPuResistor PuResistorC7
        {
            get
            {
                if (m_PuResC7 == null)
                {
                    m_PuResC7 = new CPuResistor(m_coupler, GetPullUpResistorC7(), PU_RES_C7_DEFAULT, m_C7);
                }

                return m_PuResC7;
            }
        }

        public CPuResistor PuResistorC8
        {
            get
            {
                if (m_PuResC8 == null)
                {
                    m_PuResC8 = new CPuResistor(m_coupler, GetPullUpResistorC8(), PU_RES_C8_DEFAULT, m_C8);
                }

                return m_PuResC8;
            }
        }

        /// <summary>
        /// Gets the SWP baudrate.
        /// </summary>
        public CSwpBaudrateExt SwpBaudrate
        {
            get
            {
                // Created on first read and then reused, so every caller shares one instance. It
                // is tied to pin C6, the single-wire link pin, and runs from 49000 to 4100000 in
                // steps of 1000. The default of 212000 lies on that grid.
                return _swpBaudrate ?? (_swpBaudrate = new CSwpBaudrateExt(m_coupler,
                                                               SWPBaudrateMaxi,
                                                               SWPBaudrateMini,
                                                               SWPBaudrateStep,
                                                               SWPBaudrateDefault,
                                                               m_C6));
            }
        }

        #endregion Public properties

        #region Private methods

        /// <summary>
        /// Gets the value for the pull up resistor values.
        /// </summary>
        /// <returns>
        /// Pull up value - the list of authorized values with their name
        /// </returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC2C3C4()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            // The "None" entry is the default itself (1000000). Keep it equal to
            // PU_RES_C2_C3_C4_DEFAULT, or the default will match no listed choice.
            values.Add("None", PU_RES_C2_C3_C4_DEFAULT);
            values.Add("51 kΩ", 51000);

            return values;
        }

        /// <summary>
        /// Gets the value for the pull up resistor values.
        /// </summary>
        /// <returns>
        /// Pull up value - the list of authorized values with their name
        /// </returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            // This is written as a literal, while the default for C7 is PU_RES_C7_DEFAULT (20000,
            // the "20 kΩ" entry). Pin C7 is the only pin whose default is a real resistor rather
            // than "None".
            values.Add("None", 1000000);
            values.Add("4.7 kΩ", 4700);
            values.Add("20 kΩ", 20000);

            return values;
        }

        /// <summary>
        /// Gets the value for the C6 pull up resistor values.
        /// </summary>
        ///
        /// <returns>The pull up value - the list of authorized values with their name</returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC6()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            values.Add("None", PU_RES_C6_DEFAULT);
            values.Add("220 kΩ", 220000);

            return values;
        }

        /// <summary>
        /// Gets the C8 pull up resistor values.
        /// </summary>
        ///
        /// <returns> Pull up value - the list of authorized values with their name.</returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC8()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            values.Add("None", PU_RES_C8_DEFAULT);
            values.Add("4.7 kΩ", 4700);
            values.Add("51 kΩ", 51000);

            return values;
        }

        /// <summary>
        /// Gets the the values of the pull mode
        /// </summary>
        /// <returns>Pull up voltage mode values</returns>
        private CExtendedDictionary<string, int> GetPullUpVoltageModeValues()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            // Vcc maps to 1 and Voh maps to 0.
            values.Add("Vcc", 1);
            values.Add("Voh", 0);

            return values;
        }

        /// <summary>
        /// Gets the the values of standard config
        /// </summary>
        /// <returns>Standard config values</returns>
        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();

            // These numeric values are the codes that get stored. The names are the labels shown
            // to the user.
            values.Add("ISO", 0x00);
            values.Add("EMV", 0x01);
            values.Add("GSM", 0x02);
            return values;
        }

        #endregion Private methods
    }
}

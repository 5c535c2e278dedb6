/*
 * Builds the physical parameter objects for a coupler's contact pins when they are first asked
 * for. Each object is bound to the coupler given at construction, a range, step and default taken
 * from the constants below, and the pin set it applies to. Every getter creates its object once,
 * stores it in a private field and returns that same instance on later reads, so all callers share
 * one object and its state. Paired voltage parameters are built as lists of CParameterValue, and
 * each entry also carries its default as a percentage of VccDefault. Choice-type parameters take
 * their options from the static dictionary builders at the end, and properties marked Obsolete
 * also set the Obsolete flag on the object they return.
 */
using System;
using System.Collections.Generic;
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    internal class CC3PhysicalParams : CContactPhysicalParams
    {
        #region Consts

        /// <summary>
        /// Maximum, minimum, step and default for each numeric parameter. Every percent-of-Vcc
        /// figure below divides a default by VccDefault, so changing VccDefault changes those
        /// percentages too.
        /// </summary>
        private const int VccMaxi    = 10000;
        private const int VccMini    = 0;
        private const int VccStep    = 5;
        private const int VccDefault = 5000;

        private const int FreqMaxi    = 20000000;
        private const int FreqMini    = 10000;
        private const int FreqStep    = 10000;
        private const int FreqDefault = 5000000;

        private const int VolMaxi    = 5000;
        private const int VolMini    = 0;
        private const int VolStep    = 5;
        private const int VolDefault = 0;

        private const int VohMaxi     = 7000;
        private const int VohMini     = 1000;
        private const int VohStep     = 5;
        private const int VohDefault  = 5000;
        /// <summary>
        /// Voh default used only for the pin C6 objects, VolVohC6 and VohC6. 1800 * 100 / 5000
        /// rounds to 36 percent, against 100 percent for VohDefault.
        /// </summary>
        private const int VohC6Default  = 1800;

        private const int VilMaxi    = 5000;
        private const int VilMini    = 200;
        private const int VilStep    = 5;
        private const int VilDefault = 1000;

        private const int VihMaxi     = 6800;
        private const int VihMini     = 1000;
        private const int VihStep     = 5;
        private const int VihDefault  = 3500;

        private const int PuVoltMaxi    = 7000;
        private const int PuVoltMini    = 0;
        private const int PuVoltStep    = 5;
        private const int PuVoltDefault = 5000;

        private const int DutycycleMaxi    = 70;
        private const int DutycycleMini    = 30;
        private const int DutycycleStep    = 1;
        private const int DutycycleDefault = 50;

        /// <summary>
        /// Threshold range for the C6 SWP parameter. SWPCurrentMini, 1, is also passed as the
        /// default code for SwpBaudrate.
        /// </summary>
        private const int SWPCurrentMaxi    = 1100000;
        private const int SWPCurrentMini    = 1;
        private const int SWPStep           = 10;
        private const int SWPCurrentDefault = 400000;

        private const int StandardDefault = 0;

        /// <summary>
        /// Pull-up resistor defaults. Each one equals a value in the resistor dictionaries below:
        /// 20000 is the '20 kΩ' entry and 1000000 is the 'None' entry, so every default maps to one
        /// listed choice.
        /// </summary>
        private const int PuResC7Default = 20000;
        private const int PuResC4C8Default = 1000000;

        /// <summary>
        /// Selects the 'Vpu' entry, value 0, from GetPullUpVoltageModeValues.
        /// </summary>
        private const int PuVModeDefault = 0;
        #endregion
        
        private readonly ICoupler m_coupler;

        /// <summary>
        /// Pin sets that tell each parameter object which contact pins it drives. The same array
        /// instance is handed to every object built for those pins.
        /// </summary>
        private readonly EConfigInterface[] m_C1 = new[] { EConfigInterface.PinC1 };
        private readonly EConfigInterface[] m_C2C4C7C8 = new[] { EConfigInterface.PinC2, EConfigInterface.PinC4, EConfigInterface.PinC7, EConfigInterface.PinC8 };
        private readonly EConfigInterface[] m_C3 = new[] { EConfigInterface.PinC3 };
        private readonly EConfigInterface[] m_C6 = new[] { EConfigInterface.PinC6 };
        private readonly EConfigInterface[] m_C4C7C8 = new[] { EConfigInterface.PinC4, EConfigInterface.PinC7, EConfigInterface.PinC8 };
        private readonly EConfigInterface[] m_C4 = new[] { EConfigInterface.PinC4 };
        private readonly EConfigInterface[] m_C7 = new[] { EConfigInterface.PinC7 };
        private readonly EConfigInterface[] m_C8 = new[] { EConfigInterface.PinC8 };

        /// <summary>
        /// Cached parameter objects. Each stays null until its property is first read and is then
        /// reused for the life of this instance.
        /// </summary>
        private CVilVih m_vilVihC6;
        private CVilVih m_vilVihC7;
        private CVoh m_vohC2C4C7C8;
        private CVoh m_vohC3;
        private CVol m_volC2C4C7C8;
        private CVol m_volC3;
        private CVolVoh m_volVohC2C4C7C8;
        private CVolVoh m_volVohC3;
        private CVolVoh m_volVohC6;

        private CFrequency m_frequency;
        private CVcc m_vcc;

        private CPuResistor m_puResC4;
        private CPuResistor m_puResC7;
        private CPuResistor m_puResC8;
        private CPuVMode m_puVMode;
        private CPuVoltage m_puVoltage;
        private CVih m_vihC6;
        private CVih m_vihC7;
        private CVil m_vilC6;
        private CVil m_vilC7;
        private CVoh m_vohC6;
        private CVohPu m_vohPu;
        private CVol m_volC6;
        private CDutyCycle m_dutyCycle;
        private CStandardConfig m_standardConfig;
        private CSwpBaudrate m_swpBaudrate;
        private CSwpTreshold m_swpTreshold;

        /// <summary>
        /// Only stores the coupler. No parameter object is created until its property is read.
        /// </summary>
        internal CC3PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }

        public CVcc Vcc
        {
            // The ?? assignment builds the object on the first read and returns the cached one
            // afterwards. Vcc applies to pin C1 with range 0..10000, step 5, default 5000.
            get { return m_vcc ?? (m_vcc = new CVcc(m_coupler, VccMaxi, VccMini, VccStep, VccDefault, m_C1)); }
        }

        public CFrequency Frequency
        {
            // Range 10000..20000000 in steps of 10000 on pin C3, so the default of 5000000 is a
            // whole number of steps above the minimum.
            get { return m_frequency ?? (m_frequency = new CFrequency(m_coupler, FreqMaxi, FreqMini, FreqStep, FreqDefault, m_C3)); }
        }

        public CStandardConfig DefaultStandard
        {
            get
            {
                // The default value 0 selects 'ISO' in GetStandardConfigValues. Any default must
                // be one of the values 0, 1 or 2 listed there.
                return m_standardConfig ??
                       (m_standardConfig = new CStandardConfig(m_coupler, GetStandardConfigValues(),
                                                               StandardDefault, m_C1));
            }
        }

        public CDutyCycle DutyCycle
        {
            get
            {
                // Applies to pin C3, the same pin as Frequency, with range 30..70 in steps of 1.
                return m_dutyCycle ??
                       (m_dutyCycle = new CDutyCycle(m_coupler, DutycycleMaxi, DutycycleMini, DutycycleStep,
                                                     DutycycleDefault, m_C3));
            }
        }

        public CPuResistor PuResistorC4
        {
            get
            {
                // Pins C4 and C8 get separate objects built from the same two-choice list. The
                // default 1000000 selects 'None'.
                return m_puResC4 ??
                  (m_puResC4 = new CPuResistor(m_coupler, GetPullUpResistorC4C6C8(), PuResC4C8Default, m_C4));
            }
        }

        public CPuResistor PuResistorC7
        {
            get
            {
                // Pin C7 gets the three-choice list that adds '5 kΩ'. The default 20000 selects
                // '20 kΩ'.
                return m_puResC7 ??
                  (m_puResC7 = new CPuResistor(m_coupler, GetPullUpResistorC7(), PuResC7Default, m_C7));
            }
        }

        public CPuResistor PuResistorC8
        {
            get
            {
                return m_puResC8 ??
                  (m_puResC8 = new CPuResistor(m_coupler, GetPullUpResistorC4C6C8(), PuResC4C8Default, m_C8));
            }
        }

        [System.Obsolete]
        public CPuVoltage PullUpVoltage
        {
            get
            {
                // Has the same range and default as VohPu and the same pins, C4, C7 and C8. The
                // Obsolete flag is set before the object is returned, so callers never see it
                // unflagged.
                if (m_puVoltage != null) return m_puVoltage;
                m_puVoltage = new CPuVoltage(m_coupler, PuVoltMaxi, PuVoltMini, PuVoltStep, PuVoltDefault, m_C4C7C8);
                m_puVoltage.Obsolete = true;
                return m_puVoltage;
            }
        }

        public CVohPu VohPu
        {
            get
            {
                if (m_vohPu == null)
                {
                    // A single-entry list whose extra value is 5000 * 100 / 5000 = 100 percent of
                    // the Vcc default.
                    var parameterValues = new List<CParameterValue>();
                    var unitName = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    parameterValues.Add(new CParameterValue(PuVoltMaxi, PuVoltMini, PuVoltStep, PuVoltDefault,
                                                            CResources.PullUpVoltage, unitName,
                                                            (int)Math.Round(PuVoltDefault * 100d / VccDefault)));
                    m_vohPu = new CVohPu(m_coupler, parameterValues, m_C4C7C8);
                }

                return m_vohPu;
            }
        }

        public CPuVMode PullUpVoltageMode
        {
            get
            {
                // Two choices: 'Vcc' = 1 and 'Vpu' = 0. The default 0 picks 'Vpu'.
                return m_puVMode ??
                       (m_puVMode = new CPuVMode(m_coupler, GetPullUpVoltageModeValues(), PuVModeDefault, m_C4C7C8));
            }
        }

        public CSwpTreshold SwpTreshold
        {
            get
            {
                // Applies to pin C6 with range 1..1100000, step 10, default 400000.
                return m_swpTreshold ??
                       (m_swpTreshold = new CSwpTreshold(m_coupler, SWPCurrentMaxi, SWPCurrentMini, SWPStep,
                                                         SWPCurrentDefault, m_C6));
            }
        }

        public CSwpBaudrate SwpBaudrate
        {
            get
            {
                // The default code is SWPCurrentMini, 1, which both 'Default' and '212 kbits/s'
                // carry in GetSwpBaudrateValues.
                return m_swpBaudrate ??
                       (m_swpBaudrate = new CSwpBaudrate(m_coupler, GetSwpBaudrateValues(), SWPCurrentMini, m_C6));
            }
        }

        public CVolVoh VolVohC2C4C7C8
        {
            get
            {
                if (m_volVohC2C4C7C8 == null)
                {
                    // The entries are added in the order Vol, then Voh. Each carries its default
                    // as a rounded percentage of VccDefault: Vol gives 0 * 100 / 5000 = 0, and Voh
                    // gives 5000 * 100 / 5000 = 100.
                    var parameterValues = new List<CParameterValue>();

                    var unitName = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    parameterValues.Add(new CParameterValue(VolMaxi, VolMini, VolStep, VolDefault, CResourcesWrapper.EPP_Vol,
                                                            unitName,
                                                            (int)Math.Round(VolDefault * 100d / VccDefault)));
                    parameterValues.Add(new CParameterValue(VohMaxi, VohMini, VohStep, VohDefault, CResources.EPP_Voh,
                                                            unitName,
                                                            (int)Math.Round(VohDefault * 100d / VccDefault)));

                    m_volVohC2C4C7C8 = new CVolVoh(m_coupler, parameterValues, m_C2C4C7C8);
                }

                return m_volVohC2C4C7C8;
            }
        }

        public CVolVoh VolVohC3
        {
            get
            {
                if (m_volVohC3 == null)
                {
                    // Same two entries as VolVohC2C4C7C8, but bound to pin C3 alone and held as
                    // its own instance.
                    var parameterValues = new List<CParameterValue>();

                    var unitName = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    parameterValues.Add(new CParameterValue(VolMaxi, VolMini, VolStep, VolDefault, CResourcesWrapper.EPP_Vol,
                                                            unitName,
                                                            (int)Math.Round(VolDefault * 100d / VccDefault)));
                    parameterValues.Add(new CParameterValue(VohMaxi, VohMini, VohStep, VohDefault, CResources.EPP_Voh,
                                                            unitName,
                                                            (int)Math.Round(VohDefault * 100d / VccDefault)));

                    m_volVohC3 = new CVolVoh(m_coupler, parameterValues, m_C3);
                }

                return m_volVohC3;
            }
        }

        public CVolVoh VolVohC6
        {
            get
            {
                if (m_volVohC6 == null)
                {
                    // Matches the other Vol/Voh builds except that Voh defaults to VohC6Default.
                    // That gives round(1800 * 100 / 5000) = 36 percent.
                    var parameterValues = new List<CParameterValue>();

                    var unitName = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    parameterValues.Add(new CParameterValue(VolMaxi, VolMini, VolStep, VolDefault, CResourcesWrapper.EPP_Vol,
                                                            unitName,
                                                            (int)Math.Round(VolDefault * 100d / VccDefault)));
                    parameterValues.Add(new CParameterValue(VohMaxi, VohMini, VohStep, VohC6Default, CResources.EPP_Voh,
                                                            unitName,
                                                            (int)Math.Round(VohC6Default * 100d / VccDefault)));

                    m_volVohC6 = new CVolVoh(m_coupler, parameterValues, m_C6);
                }

                return m_volVohC6;
            }
        }

        [System.Obsolete]
        public CVoh VohC2C4C7C8
        {
            get
            {
                // A single-value Voh on the same pins as VolVohC2C4C7C8, but a separate object
                // from that pair. The initializer sets Obsolete before the object is cached.
                return m_vohC2C4C7C8 ?? (m_vohC2C4C7C8 = new CVoh(m_coupler, VohMaxi, VohMini, VohStep, VohDefault, 
                    m_C2C4C7C8){Obsolete = true});
            }
        }

        [System.Obsolete]
        public CVoh VohC3
        {
            get
            {
                return m_vohC3 ??
                   (m_vohC3 = new CVoh(m_coupler, VohMaxi, VohMini, VohStep, VohDefault, m_C3) { Obsolete = true });
            }
        }

        [System.Obsolete]
        public CVoh VohC6
        {
            get
            {
                // Uses VohC6Default, like VolVohC6, so the C6 Voh default is the same in both
                // forms.
                return m_vohC6 ??
                   (m_vohC6 = new CVoh(m_coupler, VohMaxi, VohMini, VohStep, VohC6Default, m_C6) { Obsolete = true });
            }
        }

        [System.Obsolete]
        public CVol VolC2C4C7C8
        {
            get
            {
                // Single-value Vol counterpart of the C2/C4/C7/C8 pair, created already flagged as
                // obsolete.
                return m_volC2C4C7C8 ??
                   (m_volC2C4C7C8 = new CVol(m_coupler, VolMaxi, VolMini, VolStep, VolDefault, m_C2C4C7C8) { Obsolete = true });
            }
        }

        [System.Obsolete]
        public CVol VolC3
        {
            get
            {
                // Obsolete single-value Vol for pin C3 only.
                return m_volC3 ?? (m_volC3 = new CVol(m_coupler, VolMaxi, VolMini, VolStep, VolDefault, m_C3) { Obsolete = true });
            }
        }

        [System.Obsolete]
        public CVol VolC6
        {
            get
            {
                // Obsolete single-value Vol for pin C6, with the same range and default 0 as the
                // other Vol objects.
                return m_volC6 ?? (m_volC6 = new CVol(m_coupler, VolMaxi, VolMini, VolStep, VolDefault, m_C6) { Obsolete = true });
            }
        }

        public CVilVih VilVihC6
        {
            get
            {
                if (m_vilVihC6 == null)
                {
                    // The entries are Vil, then Vih. Their percentages are 1000 * 100 / 5000 = 20
                    // and 3500 * 100 / 5000 = 70.
                    var parameterValues = new List<CParameterValue>();

                    var unitName = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    parameterValues.Add(new CParameterValue(VilMaxi, VilMini, VilStep, VilDefault, CResources.EPP_Vil,
                                                            unitName,
                                                            (int)Math.Round(VilDefault * 100d / VccDefault)));
                    parameterValues.Add(new CParameterValue(VihMaxi, VihMini, VihStep, VihDefault, CResources.EPP_Vih,
                                                            unitName,
                                                            (int)Math.Round(VihDefault * 100d / VccDefault)));

                    m_vilVihC6 = new CVilVih(m_coupler, parameterValues, m_C6);
                }


                return m_vilVihC6;
            }
        }

        public CVilVih VilVih
        {
            get
            {
                // Although its name has no pin suffix, this pair is bound to pin C7 and cached in
                // m_vilVihC7, apart from VilVihC6.
                if (m_vilVihC7 == null)
                {
                    var parameterValues = new List<CParameterValue>();

                    var unitName = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    parameterValues.Add(new CParameterValue(VilMaxi, VilMini, VilStep, VilDefault, CResources.EPP_Vil,
                                                            unitName,
                                                            (int)Math.Round(VilDefault * 100d / VccDefault)));
                    parameterValues.Add(new CParameterValue(VihMaxi, VihMini, VihStep, VihDefault, CResources.EPP_Vih,
                                                            unitName,
                                                            (int)Math.Round(VihDefault * 100d / VccDefault)));

                    m_vilVihC7 = new CVilVih(m_coupler, parameterValues, m_C7);
                }


                return m_vilVihC7;
            }
        }

        [System.Obsolete]
        public CVil VilC7
        {
            get
            {
                // Obsolete single-value Vil for pin C7, with the same range as the Vil entry in
                // VilVih.
                return m_vilC7 ??
                       (m_vilC7 = new CVil(m_coupler, VilMaxi, VilMini, VilStep, VilDefault, m_C7) { Obsolete = true });
            }
        }

        [System.Obsolete]
        public CVih VihC7
        {
            get
            {
                // Obsolete single-value Vih for pin C7, with range 1000..6800 and default 3500.
                return m_vihC7 ??
                       (m_vihC7 = new CVih(m_coupler, VihMaxi, VihMini, VihStep, VihDefault, m_C7) { Obsolete = true });
            }
        }

        [System.Obsolete]
        public CVil VilC6
        {
            get
            {
                // Obsolete single-value Vil and Vih for pin C6, mirroring the C7 pair above.
                return m_vilC6 ??
                       (m_vilC6 = new CVil(m_coupler, VilMaxi, VilMini, VilStep, VilDefault, m_C6) { Obsolete = true });
            }
        }

        [System.Obsolete]
        public CVih VihC6
        {
            get
            {
                return m_vihC6 ??
                       (m_vihC6 = new CVih(m_coupler, VihMaxi, VihMini, VihStep, VihDefault, m_C6) { Obsolete = true });
            }
        }

        /// <summary>
        /// Returns a new dictionary on each call, so each resistor object receives its own list.
        /// Each key labels a choice, and each value is the integer compared with the resistor
        /// default.
        /// </summary>
        private static CExtendedDictionary<string, int> GetPullUpResistorC4C6C8()
        {
            CExtendedDictionary<string, int> list = new CExtendedDictionary<string, int>();
            list.Add("20 kΩ", PuResC7Default);
            list.Add("None", PuResC4C8Default);
            return list;
        }

        /// <summary>
        /// Adds '5 kΩ' = 5000 ahead of the two choices that C4 and C8 also offer.
        /// </summary>
        private static CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            CExtendedDictionary<string, int> list = new CExtendedDictionary<string, int>();
            list.Add("5 kΩ", 5000);
            list.Add("20 kΩ", PuResC7Default);
            list.Add("None", PuResC4C8Default);
            return list;
        }

        /// <summary>
        /// 'Vcc' maps to 1 and 'Vpu' to 0, so the default of 0 means 'Vpu'.
        /// </summary>
        private static CExtendedDictionary<string, int> GetPullUpVoltageModeValues()
        {
            CExtendedDictionary<string, int> list = new CExtendedDictionary<string, int>();
            list.Add("Vcc", 1);
            list.Add("Vpu", 0);
            return list;
        }

        /// <summary>
        /// 'Default' and '212 kbits/s' both hold 1, so two labels share one code.
        /// </summary>
        private static CExtendedDictionary<string, int> GetSwpBaudrateValues()
        {
            CExtendedDictionary<string, int> list = new CExtendedDictionary<string, int>();
            //1 =212 kbits/s  2=424 kbits/s  3=847 kbits/s  4=1667 kbits/s  5=1724 kbits/s
            list.Add("Default", 1);
            list.Add("212 kbits/s", 1);
            list.Add("424 kbits/s", 2);
            list.Add("847 kbits/s", 3);
            list.Add("1667 kbits/s", 4);
            list.Add("1724 kbits/s", 5);
            return list;
        }

        /// <summary>
        /// 'ISO' = 0, 'EMV' = 1 and 'GSM' = 2. StandardDefault, 0, picks 'ISO'.
        /// </summary>
        private static CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            CExtendedDictionary<string, int> list = new CExtendedDictionary<string, int>();
            list.Add("ISO", 0);
            list.Add("EMV", 1);
            list.Add("GSM", 2);
            return list;
        }
    }
}

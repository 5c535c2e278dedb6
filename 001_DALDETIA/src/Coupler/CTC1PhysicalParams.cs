/*
 * Builds, on demand, the set of configurable electrical and timing parameters for one coupler,
 * each tied to a specific contact pin (C1 to C8) and each given a fixed maximum, minimum, step and
 * default. Every public property follows the same pattern: on first read it constructs its
 * parameter object from the stored coupler, its constants and a pin array, caches it in a private
 * field, and hands back that same instance on every later read. The coupler reference is the state
 * all parameters share. Choice-type parameters take a name-to-value dictionary from a private
 * helper. Properties marked obsolete also set the object's own Obsolete flag.
 */
namespace DALDETIA.Coupler
{
    using DALDETIA.Config;
    using DALDETIA.Config.PhysicalParameter;
    using DALDETIA.Tools;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Derives from CContactPhysicalParams and holds one cached parameter object per property; none
    /// is created until its property is first read.
    /// </summary>
    internal class CTC1PhysicalParams : CContactPhysicalParams
    {
        /// <summary>
        /// Each rise and fall time field caches the object for one pin, built with the same per-pin
        /// range constants for rise and for fall.
        /// </summary>
        private CFallTime m_FallTimeC1;
        private CFallTime m_FallTimeC2;
        private CFallTime m_FallTimeC3;
        private CFallTime m_FallTimeC4;
        private CFallTime m_FallTimeC7;
        private CFallTime m_FallTimeC8;
        /// <summary>
        /// Set once by the constructor and passed to every parameter object this class creates, so
        /// all of them act on the same coupler.
        /// </summary>
        private ICoupler m_coupler;
        private CClockSource m_clkSource;
        private CDutyCycle m_dutyCycle;
        private CFrequency m_frequency;
        private CPuResistor m_PuResC7;
        private CPuVoltage m_PuVoltageC4;
        private CVohPu m_VohPuC4;
        private CPuVoltage m_PuVoltageC7;
        private CVohPu m_VohPuC7;
        private CPuVoltage m_PuVoltageC8;
        private CVohPu m_VohPuC8;
        private CRiseTime m_RiseTimeC1;
        private CRiseTime m_RiseTimeC2;
        private CRiseTime m_RiseTimeC3;
        private CRiseTime m_RiseTimeC4;
        private CRiseTime m_RiseTimeC7;
        private CRiseTime m_RiseTimeC8;
        private CStandardConfig m_standardConfig;
        private CVcc m_Vcc;
        /// <summary>
        /// Single-pin arrays that tag each parameter with the contact it applies to. The same array
        /// instance is passed to every parameter on that pin, for example m_C7 goes to the C7
        /// voltage pair, the Vil/Vih pair, the pull-up resistor and the C7 rise and fall times.
        /// </summary>
        private readonly EConfigInterface[] m_C1 = new EConfigInterface[] { EConfigInterface.PinC1 };
        private readonly EConfigInterface[] m_C2 = new EConfigInterface[] { EConfigInterface.PinC2 };
        private readonly EConfigInterface[] m_C3 = new EConfigInterface[] { EConfigInterface.PinC3 };
        private readonly EConfigInterface[] m_C4 = new EConfigInterface[] { EConfigInterface.PinC4 };
        private readonly EConfigInterface[] m_C6 = new EConfigInterface[] { EConfigInterface.PinC6 };
        private readonly EConfigInterface[] m_C7 = new EConfigInterface[] { EConfigInterface.PinC7 };
        private readonly EConfigInterface[] m_C8 = new EConfigInterface[] { EConfigInterface.PinC8 };
        #region Constants
        /// <summary>
        /// Vcc range 0 to 10000 in steps of 5 gives 2001 settable values; the default of 5000 sits
        /// at the midpoint.
        /// </summary>
        private const int VCC_MAXI = 0x2710;
        private const int VCC_MINI = 0;
        private const int VCC_STEP = 5;
        private const int VCC_DEFAULT = 0x1388;
        /// <summary>
        /// Frequency range from 10 kHz to 20 MHz in 10 kHz steps gives (20000000 - 10000) / 10000 +
        /// 1 = 2000 values; the 5 MHz default is on that grid, since (5000000 - 10000) / 10000 =
        /// 499.
        /// </summary>
        private const int FREQ_MAXI = 20000000; // 20MHz
        private const int FREQ_MINI = 10000; // 10kHz
        private const int FREQ_STEP = 10000; // 10kHz
        private const int FREQ_DEFAULT = 5000000;// 5MHz
        /// <summary>
        /// Vol runs from 0 to 5000 in steps of 5 with default 0; Voh below runs from 1000 to 7000
        /// with default 5000, so the two defaults are 5000 apart.
        /// </summary>
        private const int VOL_MAXI = 0x1388;
        private const int VOL_MINI = 0;
        private const int VOL_STEP = 5;
        private const int VOL_DEFAULT = 0;
        private const int VOH_MAXI = 0x1b58;
        private const int VOH_MINI = 0x3e8;
        private const int VOH_STEP = 5;
        private const int VOH_DEFAULT = 0x1388;
        /// <summary>
        /// Vil spans 200 to 5000 and Vih spans 1000 to 6800, so the two ranges overlap between 1000
        /// and 5000; their defaults are 1000 and 3500.
        /// </summary>
        private const int VIL_MAXI = 0x1388;
        private const int VIL_MINI = 200;
        private const int VIL_STEP = 5;
        private const int VIL_DEFAULT = 0x3e8;
        private const int VIH_MAXI = 0x1a90;
        private const int VIH_MINI = 0x3e8;
        private const int VIH_STEP = 5;
        private const int VIH_DEFAULT = 0xdac;
        /// <summary>
        /// Pull-up voltage shares Voh's upper limit of 7000 and default of 5000 but starts at 0
        /// instead of 1000.
        /// </summary>
        private const int PU_VOLT_MAXI = 0x1b58;
        private const int PU_VOLT_MINI = 0;
        private const int PU_VOLT_STEP = 5;
        private const int PU_VOLT_DEFAULT = 0x1388;
        /// <summary>
        /// Duty cycle may be set from 30 to 70 in whole steps, giving 41 values, with 50 as the
        /// default.
        /// </summary>
        private const int DUTYCYCLE_MAXI = 70;
        private const int DUTYCYCLE_MINI = 30;
        private const int DUTYCYCLE_STEP = 1;
        private const int DUTYCYCLE_DEFAULT = 50;
        /// <summary>
        /// Rise and fall times are limited per pin; C1 allows the widest span, 20 to 3000000 in
        /// steps of 20, with a default of 10000, while C3 to C8 stop at 5000.
        /// </summary>
        private const int RISE_FALL_TIME_C1MAXI = 0x2dc6c0;//3000000
        private const int RISE_FALL_TIME_C1MINI = 20;
        private const int RISE_FALL_TIME_C1STEP = 20;
        private const int RISE_FALL_TIME_C1DEFAULT = 0x2710; //10000
        /// <summary>
        /// C2 allows up to 500000, one sixth of the C1 maximum, but shares the small 10-unit step
        /// and default of 20 used by most other pins.
        /// </summary>
        private const int RISE_FALL_TIME_C2MAXI = 0x7a120;  //500000
        private const int RISE_FALL_TIME_C2MINI = 10;
        private const int RISE_FALL_TIME_C2STEP = 10;
        private const int RISE_FALL_TIME_C2DEFAULT = 20;
        private const int RISE_FALL_TIME_C3MAXI = 0x1388;
        private const int RISE_FALL_TIME_C3MINI = 10;
        private const int RISE_FALL_TIME_C3STEP = 10;
        private const int RISE_FALL_TIME_C3DEFAULT = 20;
        /// <summary>
        /// C4 and C8 start at 15 instead of 10; the other C3 to C8 limits are the same.
        /// </summary>
        private const int RISE_FALL_TIME_C4MAXI = 0x1388;
        private const int RISE_FALL_TIME_C4MINI = 15;
        private const int RISE_FALL_TIME_C4STEP = 10;
        private const int RISE_FALL_TIME_C4DEFAULT = 20;
        private const int RISE_FALL_TIME_C6MAXI = 0x1388;
        private const int RISE_FALL_TIME_C6MINI = 10;
        private const int RISE_FALL_TIME_C6STEP = 10;
        private const int RISE_FALL_TIME_C6DEFAULT = 20;
        private const int RISE_FALL_TIME_C7MAXI = 0x1388;
        private const int RISE_FALL_TIME_C7MINI = 10;
        private const int RISE_FALL_TIME_C7STEP = 10;
        private const int RISE_FALL_TIME_C7DEFAULT = 20;
        private const int RISE_FALL_TIME_C8MAXI = 0x1388;
        private const int RISE_FALL_TIME_C8MINI = 15;
        private const int RISE_FALL_TIME_C8STEP = 10;
        private const int RISE_FALL_TIME_C8DEFAULT = 20;
        /// <summary>
        /// Must equal one of the values in GetClockSourceValues; 1 is the "Internal" entry.
        /// </summary>
        private const int CLOCK_SOURCE_DEFAULT = 1;
        /// <summary>
        /// Must equal one of the values in GetStandardConfigValues; 0 is the "ISO" entry.
        /// </summary>
        private const int STANDARD_DEFAULT = 0;
        /// <summary>
        /// The C7 pull-up default of 20000 is also the value for the "20 kOhms" entry in the
        /// resistor dictionaries, so that entry and the default stay in step only through this
        /// constant.
        /// </summary>
        private const int PU_RES_C7_DEFAULT = 20000; //20 kOhm
        private const int PU_RES_C7_MAXI = 50000; //50kOhm
        private const int PU_RES_C7_MINI = 5000; //5kOhm
        private const int PU_RES_C7_STEP = 2000; //2kOhm
        /// <summary>
        /// Passed as the last argument to the CPuResistor constructor.
        /// </summary>
        private const bool PU_RES_C7_CUSTOM_VALUE = false;
        #endregion

        /// <summary>
        /// Only stores the coupler; no parameter object is built here, so construction does no work
        /// against the coupler.
        /// </summary>
        internal CTC1PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }

        /// <summary>
        /// Supply voltage parameter, attached to pin C1 and built with the VCC range constants in
        /// max, min, step, default order.
        /// </summary>
        public CVcc Vcc
        {
            get
            {
                // The null check makes creation lazy and one-time: later reads return the cached
                // object, so any state it holds persists for the life of this instance.
                if (m_Vcc == null)
                {
                    m_Vcc = new CVcc(m_coupler, VCC_MAXI, VCC_MINI, VCC_STEP, VCC_DEFAULT, m_C1);
                }
                return m_Vcc;
            }
        }

        /// <summary>
        /// Clock frequency parameter, attached to pin C3 together with duty cycle and clock source.
        /// </summary>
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

        /// <summary>
        /// Selects the card standard; built from a name-to-code dictionary rather than a numeric
        /// range, and attached to pin C1.
        /// </summary>
        public CStandardConfig DefaultStandard
        {
            get
            {
                if (m_standardConfig == null)
                {
                    // A fresh dictionary is made on each call to the helper, but that happens only
                    // once here because the result is cached.
                    CExtendedDictionary<string, int> values = GetStandardConfigValues();
                    m_standardConfig = new CStandardConfig(m_coupler, values, STANDARD_DEFAULT, m_C1);
                }
                return m_standardConfig;
            }
        }

        /// <summary>
        /// Duty cycle of the C3 clock, built from the 30 to 70 range constants.
        /// </summary>
        public CDutyCycle DutyCycle
        {
            get
            {
                if (m_dutyCycle == null)
                {
                    m_dutyCycle = new CDutyCycle(m_coupler, DUTYCYCLE_MAXI, DUTYCYCLE_MINI, DUTYCYCLE_STEP, DUTYCYCLE_DEFAULT, m_C3);
                }
                return m_dutyCycle;
            }
        }

        /// <summary>
        /// Chooses between the "Internal" (1) and "External" (2) entries, starting at
        /// CLOCK_SOURCE_DEFAULT.
        /// </summary>
        public CClockSource ClockSource
        {
            get
            {
                if (m_clkSource == null)
                {
                    CExtendedDictionary<string, int> values = GetClockSourceValues();
                    m_clkSource = new CClockSource(m_coupler, values, CLOCK_SOURCE_DEFAULT, m_C3);
                }
                return m_clkSource;
            }
        }

        private CVolVoh m_VolVohC2;
        /// <summary>
        /// Combined low and high output voltage parameter for pin C2, built from a two-entry list
        /// rather than single range constants.
        /// </summary>
        public CVolVoh VolVohC2
        {
            get
            {
                if (m_VolVohC2 == null)
                {
                    // Entry order matters to any consumer that reads the list by position: the Vol
                    // entry is added first, then Voh.
                    var vals = new List<CParameterValue>();
                    // Both entries share one unit object expressed as a percent of Vcc, made from
                    // the enum name string.
                    var unitPercenvcc = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    // Vol takes its label from CResourcesWrapper while Voh takes its label from
                    // CResources; the trailing argument is 0 here and 100 for Voh.
                    vals.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unitPercenvcc, 0));
                    vals.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unitPercenvcc, 100));
                    // The list and the C2 pin array are handed over together; the five properties
                    // that follow differ from this one only in the pin array used.
                    m_VolVohC2 = new CVolVoh(m_coupler, vals, m_C2);
                }
                return m_VolVohC2;
            }
        }

        private CVolVoh m_VolVohC3;
        /// <summary>
        /// Same Vol/Voh pair as for C2, attached to pin C3.
        /// </summary>
        public CVolVoh VolVohC3
        {
            get
            {
                if (m_VolVohC3 == null)
                {
                    var vals = new List<CParameterValue>();
                    var unitPercenvcc = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    vals.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unitPercenvcc, 0));
                    vals.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unitPercenvcc, 100));
                    m_VolVohC3 = new CVolVoh(m_coupler, vals, m_C3);
                }
                return m_VolVohC3;
            }
        }

        private CVolVoh m_VolVohC4;
        /// <summary>
        /// Same Vol/Voh pair, attached to pin C4.
        /// </summary>
        public CVolVoh VolVohC4
        {
            get
            {
                if (m_VolVohC4 == null)
                {
                    var vals = new List<CParameterValue>();
                    var unitPercenvcc = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    vals.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unitPercenvcc, 0));
                    vals.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unitPercenvcc, 100));
                    m_VolVohC4 = new CVolVoh(m_coupler, vals, m_C4);
                }
                return m_VolVohC4;
            }
        }

        private CVolVoh m_VolVohC6;
        /// <summary>
        /// Same Vol/Voh pair, attached to pin C6; pin C6 has no rise or fall time property.
        /// </summary>
        public CVolVoh VolVohC6
        {
            get
            {
                if (m_VolVohC6 == null)
                {
                    var vals = new List<CParameterValue>();
                    var unitPercenvcc = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    vals.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unitPercenvcc, 0));
                    vals.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unitPercenvcc, 100));
                    m_VolVohC6 = new CVolVoh(m_coupler, vals, m_C6);
                }
                return m_VolVohC6;
            }
        }

        private CVolVoh m_VolVohC7;
        /// <summary>
        /// Same Vol/Voh pair, attached to pin C7.
        /// </summary>
        public CVolVoh VolVohC7
        {
            get
            {
                if (m_VolVohC7 == null)
                {
                    var vals = new List<CParameterValue>();
                    var unitPercenvcc = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    vals.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unitPercenvcc, 0));
                    vals.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unitPercenvcc, 100));
                    m_VolVohC7 = new CVolVoh(m_coupler, vals, m_C7);
                }
                return m_VolVohC7;
            }
        }

        private CVolVoh m_VolVohC8;
        /// <summary>
        /// Same Vol/Voh pair, attached to pin C8.
        /// </summary>
        public CVolVoh VolVohC8
        {
            get
            {
                if (m_VolVohC8 == null)
                {
                    var vals = new List<CParameterValue>();
                    var unitPercenvcc = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    vals.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unitPercenvcc, 0));
                    vals.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unitPercenvcc, 100));
                    m_VolVohC8 = new CVolVoh(m_coupler, vals, m_C8);
                }
                return m_VolVohC8;
            }
        }

        private CVoh m_VohC2;
        /// <summary>
        /// Standalone Voh for C2, kept alongside the combined VolVohC2. The attribute warns callers
        /// at compile time, and setting the object's Obsolete flag lets code that only holds the
        /// object see the same status.
        /// </summary>
        [Obsolete]
        public CVoh VohC2
        {
            get
            {
                if (m_VohC2 == null)
                {
                    m_VohC2 = new CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C2);
                    // The flag is set only on the creation path; because the instance is cached,
                    // every later read returns the already flagged object.
                    m_VohC2.Obsolete = true;
                }
                return m_VohC2;
            }
        }

        private CVoh m_VohC3;
        /// <summary>
        /// Obsolete standalone Voh for C3, using the same range as the Voh entry inside VolVohC3.
        /// </summary>
        [Obsolete]
        public CVoh VohC3
        {
            get
            {
                if (m_VohC3 == null)
                {
                    m_VohC3 = new CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C3);
                    m_VohC3.Obsolete = true;
                }
                return m_VohC3;
            }
        }

        private CVoh m_VohC4;
        /// <summary>
        /// Obsolete standalone Voh for C4.
        /// </summary>
        [Obsolete]
        public CVoh VohC4
        {
            get
            {
                if (m_VohC4 == null)
                {
                    m_VohC4 = new CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C4);
                    m_VohC4.Obsolete = true;
                }
                return m_VohC4;
            }
        }

        private CVoh m_VohC6;
        /// <summary>
        /// Obsolete standalone Voh for C6.
        /// </summary>
        [Obsolete]
        public CVoh VohC6
        {
            get
            {
                if (m_VohC6 == null)
                {
                    m_VohC6 = new CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C6);
                    m_VohC6.Obsolete = true;
                }
                return m_VohC6;
            }
        }
        private CVoh m_VohC7;
        /// <summary>
        /// Obsolete standalone Voh for C7.
        /// </summary>
        [Obsolete]
        public CVoh VohC7
        {
            get
            {
                if (m_VohC7 == null)
                {
                    m_VohC7 = new CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C7);
                    m_VohC7.Obsolete = true;
                }
                return m_VohC7;
            }
        }

        private CVoh m_VohC8;
        /// <summary>
        /// Obsolete standalone Voh for C8.
        /// </summary>
        [Obsolete]
        public CVoh VohC8
        {
            get
            {
                if (m_VohC8 == null)
                {
                    m_VohC8 = new CVoh(m_coupler, VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, m_C8);
                    m_VohC8.Obsolete = true;
                }
                return m_VohC8;
            }
        }

        private CVol m_VolC2;
        /// <summary>
        /// Obsolete standalone Vol for C2, using the same range as the Vol entry inside VolVohC2;
        /// these objects are separate from the combined pair.
        /// </summary>
        [Obsolete]
        public CVol VolC2
        {
            get
            {
                if (m_VolC2 == null)
                {
                    m_VolC2 = new CVol(m_coupler, VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, m_C2);
                    m_VolC2.Obsolete = true;
                }
                return m_VolC2;
            }
        }

        private CVol m_VolC3;
        /// <summary>
        /// Obsolete standalone Vol for C3.
        /// </summary>
        [Obsolete]
        public CVol VolC3
        {
            get
            {
                if (m_VolC3 == null)
                {
                    m_VolC3 = new CVol(m_coupler, VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, m_C3);
                    m_VolC3.Obsolete = true;
                }
                return m_VolC3;
            }
        }

        private CVol m_VolC4;
        /// <summary>
        /// Obsolete standalone Vol for C4.
        /// </summary>
        [Obsolete]
        public CVol VolC4
        {
            get
            {
                if (m_VolC4 == null)
                {
                    m_VolC4 = new CVol(m_coupler, VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, m_C4);
                    m_VolC4.Obsolete = true;
                }
                return m_VolC4;
            }
        }

        private CVol m_VolC6;
        /// <summary>
        /// Obsolete standalone Vol for C6.
        /// </summary>
        [Obsolete]
        public CVol VolC6
        {
            get
            {
                if (m_VolC6 == null)
                {
                    m_VolC6 = new CVol(m_coupler, VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, m_C6);
                    m_VolC6.Obsolete = true;
                }
                return m_VolC6;
            }
        }

        private CVol m_VolC7;
        /// <summary>
        /// Obsolete standalone Vol for C7.
        /// </summary>
        [Obsolete]
        public CVol VolC7
        {
            get
            {
                if (m_VolC7 == null)
                {
                    m_VolC7 = new CVol(m_coupler, VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, m_C7);
                    m_VolC7.Obsolete = true;
                }
                return m_VolC7;
            }
        }

        private CVol m_VolC8;
        /// <summary>
        /// Obsolete standalone Vol for C8.
        /// </summary>
        [Obsolete]
        public CVol VolC8
        {
            get
            {
                if (m_VolC8 == null)
                {
                    m_VolC8 = new CVol(m_coupler, VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, m_C8);
                    m_VolC8.Obsolete = true;
                }
                return m_VolC8;
            }
        }

        private CVilVih m_VilVih;
        /// <summary>
        /// Input threshold pair, Vil then Vih, attached to pin C7 only and expressed as percent of
        /// Vcc.
        /// </summary>
        public CVilVih VilVih
        {
            get
            {
                if (m_VilVih == null)
                {
                    var vals = new List<CParameterValue>();
                    var unitPercenvcc = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    // The default is written as the literal 1000, which equals VIL_DEFAULT
                    // (0x3e8); changing the constant will not change this entry. The trailing
                    // argument is 20 here and 70 for Vih.
                    vals.Add(new CParameterValue(VIL_MAXI, VIL_MINI, VIL_STEP, 1000, CResources.EPP_Vil, unitPercenvcc, 20));
                    // The minimum is written as 0x3e8, the same value as VIH_MINI, so edits to
                    // that constant do not reach this entry either.
                    vals.Add(new CParameterValue(VIH_MAXI, 0x3e8, VIH_STEP, VIH_DEFAULT, CResources.EPP_Vih, unitPercenvcc, 70));
                    m_VilVih = new CVilVih(m_coupler, vals, m_C7);
                }
                return m_VilVih;
            }
        }


        private CVil m_Vil;
        /// <summary>
        /// Obsolete standalone Vil on C7; its default is also the literal 0x3e8 rather than
        /// VIL_DEFAULT.
        /// </summary>
        [Obsolete]
        public CVil Vil
        {
            get
            {
                if (m_Vil == null)
                {
                    m_Vil = new CVil(m_coupler, VIL_MAXI, VIL_MINI, VIL_STEP, 0x3e8, m_C7);
                    m_Vil.Obsolete = true;
                }
                return m_Vil;
            }
        }

        private CVih m_Vih;
        /// <summary>
        /// Obsolete standalone Vih on C7, with the same literal minimum as the Vih entry in VilVih.
        /// </summary>
        [Obsolete]
        public CVih Vih
        {
            get
            {
                if (m_Vih == null)
                {
                    m_Vih = new CVih(m_coupler, VIH_MAXI, 0x3e8, VIH_STEP, VIH_DEFAULT, m_C7);
                    m_Vih.Obsolete = true;
                }
                return m_Vih;
            }
        }

        /// <summary>
        /// Pull-up resistor on C7, given both the named choices from GetPullUpResistorC7 and a
        /// numeric range of 5000 to 50000 with step 2000.
        /// </summary>
        public CPuResistor PuResistorC7
        {
            get
            {
                if (m_PuResC7 == null)
                {
                    CExtendedDictionary<string, int> values = GetPullUpResistorC7();
                    // Argument order is dictionary, max, min, step, default, pin, then the
                    // custom-value flag.
                    m_PuResC7 = new CPuResistor(m_coupler, values, PU_RES_C7_MAXI, PU_RES_C7_MINI, PU_RES_C7_STEP, PU_RES_C7_DEFAULT, m_C7, PU_RES_C7_CUSTOM_VALUE);
                }
                return m_PuResC7;
            }
        }

        [Obsolete]
        public CPuVoltage PullUpVoltageC4
        {
            get
            {
                if (m_PuVoltageC4 == null)
                {
                    // Built with the PU_VOLT range, the same limits used for the single entry in
                    // VohPuC4.
                    m_PuVoltageC4 = new CPuVoltage(m_coupler, PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, m_C4);
                    m_PuVoltageC4.Obsolete = true;
                }
                return m_PuVoltageC4;
            }
        }

        /// <summary>
        /// Pull-up voltage on C4 as a one-entry list in percent of Vcc, labeled
        /// CResources.PullUpVoltage, with 100 as the trailing argument.
        /// </summary>
        public CVohPu VohPuC4
        {
            get
            {
                if (m_VohPuC4 == null)
                {
                    var vals = new List<CParameterValue>();
                    var unitPercenvcc = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    vals.Add(new CParameterValue(PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, CResources.PullUpVoltage, unitPercenvcc, 100));
                    // The one-entry list has the same shape used for the C7 and C8 pull-up
                    // voltages, so all three pins can be handled in the same way.
                    m_VohPuC4 = new CVohPu(m_coupler, vals, m_C4);
                }
                return m_VohPuC4;
            }
        }

        [Obsolete]
        public CPuVoltage PullUpVoltageC7
        {
            get
            {
                if (m_PuVoltageC7 == null)
                {
                    m_PuVoltageC7 = new CPuVoltage(m_coupler, PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, m_C7);
                    m_PuVoltageC7.Obsolete = true;
                }
                return m_PuVoltageC7;
            }
        }

        /// <summary>
        /// Pull-up voltage on C7, same entry as VohPuC4 but on pin C7.
        /// </summary>
        public CVohPu VohPuC7
        {
            get
            {
                if (m_VohPuC7 == null)
                {
                    var vals = new List<CParameterValue>();
                    var unitPercenvcc = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    vals.Add(new CParameterValue(PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, CResources.PullUpVoltage, unitPercenvcc, 100));
                    m_VohPuC7 = new CVohPu(m_coupler, vals, m_C7);
                }
                return m_VohPuC7;
            }
        }
        
        [Obsolete]
        public CPuVoltage PullUpVoltageC8
        {
            get
            {
                if (m_PuVoltageC8 == null)
                {
                    m_PuVoltageC8 = new CPuVoltage(m_coupler, PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, m_C8);
                    m_PuVoltageC8.Obsolete = true;
                }
                return m_PuVoltageC8;
            }
        }

        /// <summary>
        /// Pull-up voltage on C8, same entry as VohPuC4 but on pin C8.
        /// </summary>
        public CVohPu VohPuC8
        {
            get
            {
                if (m_VohPuC8 == null)
                {
                    var vals = new List<CParameterValue>();
                    var unitPercenvcc = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
                    vals.Add(new CParameterValue(PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, CResources.PullUpVoltage, unitPercenvcc, 100));
                    m_VohPuC8 = new CVohPu(m_coupler, vals, m_C8);
                }
                return m_VohPuC8;
            }
        }

        /// <summary>
        /// Rise time on C1, built with the widest range, 20 to 3000000 in steps of 20.
        /// </summary>
        public CRiseTime RiseTimeC1
        {
            get
            {
                if (m_RiseTimeC1 == null)
                {
                    m_RiseTimeC1 = new CRiseTime(m_coupler, RISE_FALL_TIME_C1MAXI, RISE_FALL_TIME_C1MINI, RISE_FALL_TIME_C1STEP, RISE_FALL_TIME_C1DEFAULT, m_C1);
                }
                return m_RiseTimeC1;
            }
        }

        /// <summary>
        /// Rise time on C2, limited to 500000.
        /// </summary>
        public CRiseTime RiseTimeC2
        {
            get
            {
                if (m_RiseTimeC2 == null)
                {
                    m_RiseTimeC2 = new CRiseTime(m_coupler, RISE_FALL_TIME_C2MAXI, RISE_FALL_TIME_C2MINI, RISE_FALL_TIME_C2STEP, RISE_FALL_TIME_C2DEFAULT, m_C2);
                }
                return m_RiseTimeC2;
            }
        }

        /// <summary>
        /// Rise time on C3, limited to 5000.
        /// </summary>
        public CRiseTime RiseTimeC3
        {
            get
            {
                if (m_RiseTimeC3 == null)
                {
                    m_RiseTimeC3 = new CRiseTime(m_coupler, RISE_FALL_TIME_C3MAXI, RISE_FALL_TIME_C3MINI, RISE_FALL_TIME_C3STEP, RISE_FALL_TIME_C3DEFAULT, m_C3);
                }
                return m_RiseTimeC3;
            }
        }

        /// <summary>
        /// Rise time on C4, with a minimum of 15.
        /// </summary>
        public CRiseTime RiseTimeC4
        {
            get
            {
                if (m_RiseTimeC4 == null)
                {
                    m_RiseTimeC4 = new CRiseTime(m_coupler, RISE_FALL_TIME_C4MAXI, RISE_FALL_TIME_C4MINI, RISE_FALL_TIME_C4STEP, RISE_FALL_TIME_C4DEFAULT, m_C4);
                }
                return m_RiseTimeC4;
            }
        }

        /// <summary>
        /// Rise time on C7.
        /// </summary>
        public CRiseTime RiseTimeC7
        {
            get
            {
                if (m_RiseTimeC7 == null)
                {
                    m_RiseTimeC7 = new CRiseTime(m_coupler, RISE_FALL_TIME_C7MAXI, RISE_FALL_TIME_C7MINI, RISE_FALL_TIME_C7STEP, RISE_FALL_TIME_C7DEFAULT, m_C7);
                }
                return m_RiseTimeC7;
            }
        }

        /// <summary>
        /// Rise time on C8, with a minimum of 15 like C4.
        /// </summary>
        public CRiseTime RiseTimeC8
        {
            get
            {
                if (m_RiseTimeC8 == null)
                {
                    m_RiseTimeC8 = new CRiseTime(m_coupler, RISE_FALL_TIME_C8MAXI, RISE_FALL_TIME_C8MINI, RISE_FALL_TIME_C8STEP, RISE_FALL_TIME_C8DEFAULT, m_C8);
                }
                return m_RiseTimeC8;
            }
        }

        /// <summary>
        /// Fall time on C1; it reuses the C1 rise and fall constants, so editing one of them
        /// changes both RiseTimeC1 and FallTimeC1.
        /// </summary>
        public CFallTime FallTimeC1
        {
            get
            {
                if (m_FallTimeC1 == null)
                {
                    m_FallTimeC1 = new CFallTime(m_coupler, RISE_FALL_TIME_C1MAXI, RISE_FALL_TIME_C1MINI, RISE_FALL_TIME_C1STEP, RISE_FALL_TIME_C1DEFAULT, m_C1);
                }
                return m_FallTimeC1;
            }
        }

        /// <summary>
        /// Fall time on C2, same limits as RiseTimeC2.
        /// </summary>
        public CFallTime FallTimeC2
        {
            get
            {
                if (m_FallTimeC2 == null)
                {
                    m_FallTimeC2 = new CFallTime(m_coupler, RISE_FALL_TIME_C2MAXI, RISE_FALL_TIME_C2MINI, RISE_FALL_TIME_C2STEP, RISE_FALL_TIME_C2DEFAULT, m_C2);
                }
                return m_FallTimeC2;
            }
        }

        /// <summary>
        /// Fall time on C3, same limits as RiseTimeC3.
        /// </summary>
        public CFallTime FallTimeC3
        {
            get
            {
                if (m_FallTimeC3 == null)
                {
                    m_FallTimeC3 = new CFallTime(m_coupler, RISE_FALL_TIME_C3MAXI, RISE_FALL_TIME_C3MINI, RISE_FALL_TIME_C3STEP, RISE_FALL_TIME_C3DEFAULT, m_C3);
                }
                return m_FallTimeC3;
            }
        }

        /// <summary>
        /// Fall time on C4, same limits as RiseTimeC4.
        /// </summary>
        public CFallTime FallTimeC4
        {
            get
            {
                if (m_FallTimeC4 == null)
                {
                    m_FallTimeC4 = new CFallTime(m_coupler, RISE_FALL_TIME_C4MAXI, RISE_FALL_TIME_C4MINI, RISE_FALL_TIME_C4STEP, RISE_FALL_TIME_C4DEFAULT, m_C4);
                }
                return m_FallTimeC4;
            }
        }

        /// <summary>
        /// Fall time on C7, same limits as RiseTimeC7.
        /// </summary>
        public CFallTime FallTimeC7
        {
            get
            {
                if (m_FallTimeC7 == null)
                {
                    m_FallTimeC7 = new CFallTime(m_coupler, RISE_FALL_TIME_C7MAXI, RISE_FALL_TIME_C7MINI, RISE_FALL_TIME_C7STEP, RISE_FALL_TIME_C7DEFAULT, m_C7);
                }
                return m_FallTimeC7;
            }
        }

        /// <summary>
        /// Fall time on C8, same limits as RiseTimeC8.
        /// </summary>
        public CFallTime FallTimeC8
        {
            get
            {
                if (m_FallTimeC8 == null)
                {
                    m_FallTimeC8 = new CFallTime(m_coupler, RISE_FALL_TIME_C8MAXI, RISE_FALL_TIME_C8MINI, RISE_FALL_TIME_C8STEP, RISE_FALL_TIME_C8DEFAULT, m_C8);
                }
                return m_FallTimeC8;
            }
        }

        private CExtendedDictionary<string, int> GetPullUpResistorC4C8()
        {
            CExtendedDictionary<string, int> dict = new CExtendedDictionary<string, int>();
            dict.Add("1.5 kOhms", 1500);
            dict.Add("None", 1000000);
            return dict;
        }

        /// <summary>
        /// Named resistor choices for C7 in display order; "None" maps to 1000000, a value twenty
        /// times the numeric maximum of 50000.
        /// </summary>
        private CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            CExtendedDictionary<string, int> dict = new CExtendedDictionary<string, int>();           
            dict.Add("5 kOhms", 5000);
            dict.Add("20 kOhms", PU_RES_C7_DEFAULT);
            dict.Add("None", 1000000);
            return dict;
        }

        private CExtendedDictionary<string, int> GetPullUpResistorC6()
        {
            CExtendedDictionary<string, int> dict = new CExtendedDictionary<string, int>();
            dict.Add("20 kOhms", PU_RES_C7_DEFAULT);
            dict.Add("None", 1000000);
            return dict;
        }

        /// <summary>
        /// Maps display names to clock source codes; CLOCK_SOURCE_DEFAULT must be one of these
        /// values.
        /// </summary>
        private CExtendedDictionary<string, int> GetClockSourceValues()
        {
            CExtendedDictionary<string, int> dict = new CExtendedDictionary<string, int>();
            dict.Add("Internal", 1);
            dict.Add("External", 2);
            return dict;
        }

        /// <summary>
        /// Maps standard names to codes 0, 1 and 2; STANDARD_DEFAULT selects "ISO". Keys passed to
        /// Add must be distinct.
        /// </summary>
        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            CExtendedDictionary<string, int> dict = new CExtendedDictionary<string, int>();
            dict.Add("ISO", 0);
            dict.Add("EMV", 1);
            dict.Add("GSM", 2);
            return dict;
        }
    }
}

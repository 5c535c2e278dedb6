/*
 * Defines the adjustable electrical and timing parameters for contact pins C1–C4 and C6–C8 of one
 * coupler, each exposed as a lazily built parameter object. A getter creates its object on first
 * access and caches it in a private field. The object is built either from a group of constant
 * limits (maximum, minimum, step, default) or from a small label-to-value table built by one of
 * the private functions at the end. Every object receives the coupler passed to the constructor
 * and a one-element array naming the pin it applies to. No getter reads another's cache, so they
 * can be called in any order.
 */
using System;
using System.Collections.Generic;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Config;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Derives from CContactPhysicalParams and adds no behaviour beyond the stored coupler and the
    /// cached getters. All limits are compile-time constants or per-instance arrays, so two
    /// instances describe identical ranges and differ only in the coupler their parameter objects
    /// are bound to.
    /// </summary>
    class CTC2PhysicalParams : CContactPhysicalParams
    {
        /// <summary>
        /// Vcc grid: 0 to 10000 in steps of 5 gives (10000 - 0) / 5 + 1 = 2001 positions; the
        /// default 5000 sits 1000 steps above the minimum. These four values are passed unchanged
        /// to the CVcc constructor in the Vcc getter.
        /// </summary>
        private const int VCC_MAXI = 10000;
        private const int VCC_MINI = 0;
        private const int VCC_STEP = 5;
        private const int VCC_DEFAULT = 5000;

        /// <summary>
        /// Frequency grid: (20000000 - 20000) / 10000 = 1998 steps, so 1999 positions. The default
        /// 5000000 lies on the grid, because 20000 + 498 * 10000 = 5000000. Frequency, DutyCycle
        /// and ClockSource are all bound to pin C3.
        /// </summary>
        private const int FREQ_MAXI = 20000000;
        private const int FREQ_MINI = 20000;
        private const int FREQ_STEP = 10000;
        private const int FREQ_DEFAULT = 5000000;

        /// <summary>
        /// Vol limits are reused by every grouped VolVoh getter and by every obsolete single-value
        /// VolCx getter, so changing them moves both forms together. The minimum is negative: -2000
        /// to 5000 in steps of 5 gives 1401 positions, and the default 0 is 400 steps above the
        /// minimum.
        /// </summary>
        private const int VOL_MAXI = 5000;
        private const int VOL_MINI = -2000;
        private const int VOL_STEP = 5;
        private const int VOL_DEFAULT = 0;

        /// <summary>
        /// Voh limits are shared by the grouped VolVoh getters and by the obsolete VohCx getters.
        /// From 1000 to 7000 in steps of 5, the default 5000 is (5000 - 1000) / 5 = 800 steps above
        /// the minimum.
        /// </summary>
        private const int VOH_MAXI = 7000;
        private const int VOH_MINI = 1000;
        private const int VOH_STEP = 5;
        private const int VOH_DEFAULT = 5000;

        /// <summary>
        /// Vil limits feed both the grouped VilVih entry and the obsolete Vil getter, both bound to
        /// pin C7. The default 1000 is 200 steps of 5 above the minimum of 0.
        /// </summary>
        private const int VIL_MAXI = 5000;
        private const int VIL_MINI = 0;
        private const int VIL_STEP = 5;
        private const int VIL_DEFAULT = 1000;

        /// <summary>
        /// Vih limits feed the grouped VilVih entry and the obsolete Vih getter. The default 3500
        /// is 700 steps of 5 above zero, and the maximum 6800 is 1360 steps.
        /// </summary>
        private const int VIH_MAXI = 6800;
        private const int VIH_MINI = 0;
        private const int VIH_STEP = 5;
        private const int VIH_DEFAULT = 3500;

        /// <summary>
        /// Pull-up voltage limits are shared by all four obsolete PullUpVoltageCx getters and all
        /// four grouped VohPuCx entries, for pins C4, C6, C7 and C8. The default 5000 is 1000 steps
        /// of 5 above zero.
        /// </summary>
        private const int PU_VOLT_MAXI = 7000;
        private const int PU_VOLT_MINI = 0;
        private const int PU_VOLT_STEP = 5;
        private const int PU_VOLT_DEFAULT = 5000;

        /// <summary>
        /// Duty cycle runs from 30 to 70 in steps of 1, which gives 41 positions, with the default
        /// 50 at the midpoint, 20 steps from either end.
        /// </summary>
        private const int DUTYCYCLE_MAXI = 70;
        private const int DUTYCYCLE_MINI = 30;
        private const int DUTYCYCLE_STEP = 1;
        private const int DUTYCYCLE_DEFAULT = 50;

        /// <summary>
        /// C1 rise and fall times share one wide range: 20 to 3000000 in steps of 20. The default
        /// 10000 equals 20 + 499 * 20. C1 is the only pin whose rise and fall objects are built
        /// without a threshold array.
        /// </summary>
        private const int RISE_FALL_TIME_C1MAXI = 3000000;
        private const int RISE_FALL_TIME_C1MINI = 20;
        private const int RISE_FALL_TIME_C1STEP = 20;
        private const int RISE_FALL_TIME_C1DEFAULT = 10000;

        /// <summary>
        /// C2 has its own larger range, 10 to 500000 in steps of 10. Its default equals the
        /// minimum, 10, so an untouched C2 edge starts at the lowest value.
        /// </summary>
        private const int RISE_FALL_TIME_C2MAXI = 500000;
        private const int RISE_FALL_TIME_C2MINI = 10;
        private const int RISE_FALL_TIME_C2STEP = 10;
        private const int RISE_FALL_TIME_C2DEFAULT = 10;

        /// <summary>
        /// The C3, C4, C6, C7 and C8 groups below all carry the same numbers: 10 to 5000 in steps
        /// of 10, giving 500 positions, with the default at the minimum. They are kept as separate
        /// constants, so each pin's range can be changed on its own.
        /// </summary>
        private const int RISE_FALL_TIME_C3MAXI = 5000;
        private const int RISE_FALL_TIME_C3MINI = 10;
        private const int RISE_FALL_TIME_C3STEP = 10;
        private const int RISE_FALL_TIME_C3DEFAULT = 10;

        private const int RISE_FALL_TIME_C4MAXI = 5000;
        private const int RISE_FALL_TIME_C4MINI = 10;
        private const int RISE_FALL_TIME_C4STEP = 10;
        private const int RISE_FALL_TIME_C4DEFAULT = 10;

        private const int RISE_FALL_TIME_C6MAXI = 5000;
        private const int RISE_FALL_TIME_C6MINI = 10;
        private const int RISE_FALL_TIME_C6STEP = 10;
        private const int RISE_FALL_TIME_C6DEFAULT = 10;

        private const int RISE_FALL_TIME_C7MAXI = 5000;
        private const int RISE_FALL_TIME_C7MINI = 10;
        private const int RISE_FALL_TIME_C7STEP = 10;
        private const int RISE_FALL_TIME_C7DEFAULT = 10;

        private const int RISE_FALL_TIME_C8MAXI = 5000;
        private const int RISE_FALL_TIME_C8MINI = 10;
        private const int RISE_FALL_TIME_C8STEP = 10;
        private const int RISE_FALL_TIME_C8DEFAULT = 10;

        /// <summary>
        /// This default must stay one of the values in GetClockSourceValues. The value 1 is the one
        /// added there under the label "Internal".
        /// </summary>
        private const int CLOCK_SOURCE_DEFAULT = 1;  //Internal

        /// <summary>
        /// The value 0 is the one GetStandardConfigValues adds under the label "ISO". Both the
        /// table and this default are passed together to CStandardConfig in the DefaultStandard
        /// getter.
        /// </summary>
        private const int STANDARD_DEFAULT = 0; //ISO by default

        /// <summary>
        /// Only the C7 pull-up resistor is described by a numeric range as well as a table. Its
        /// default 20000 is also the value of the "20 kΩ" entry in GetPullUpResistorC7, and it lies
        /// between the minimum 5000 and the maximum 50000.
        /// </summary>
        private const int PU_RES_C7_DEFAULT = 20000;
        private const int PU_RES_C7_MAXI = 50000;
        private const int PU_RES_C7_MINI = 5000;
        private const int PU_RES_C7_STEP = 2000;
        /// <summary>
        /// Passed as the last argument of the eight-argument CPuResistor constructor used only by
        /// PuResistorC7. The C4, C6 and C8 resistors use the four-argument form, which takes no
        /// such flag.
        /// </summary>
        private const bool PU_RES_C7_CUSTOM_VALUE = true;


        /// <summary>
        /// Shared default for the C4 and C8 pull-up resistors. The value 1000000 is the one their
        /// table lists under "None". GetPullUpResistorC7 also reuses this constant for its own
        /// "None" entry.
        /// </summary>
        private const int PU_RES_C4_C8_DEFAULT = 1000000;

        /// <summary>
        /// Numerically equal to the C4/C8 default and to the "None" value in GetPullUpResistorC6,
        /// so C6 also starts on that entry.
        /// </summary>
        private const int PU_RES_C6_DEFAULT = 1000000;

        /// <summary>
        /// The value 1 is the one GetMeasurementModeValues adds as "All Measurements". It is passed
        /// with that table to CMeasurementMode, which is bound to pin C7.
        /// </summary>
        private const int MEASUREMENT_MODE_DEFAULT = 1;

        /// <summary>
        /// These threshold arrays are instance fields, not constants or readonly. Each one is
        /// passed by reference to both the rise-time and the fall-time object of its pin, so the
        /// two objects of a pin receive the same array instance. C2 has three entries and the other
        /// pins have one. Every entry lies inside its pin's range; for example, 200, 5000 and 50000
        /// all fall within 10 to 500000.
        /// </summary>
        int[] RISE_FALL_TIME_C2_THREHSOLD = new int[] {200, 5000, 50000 };
        int[] RISE_FALL_TIME_C3_THREHSOLD = new int[] {200 };
        int[] RISE_FALL_TIME_C4_THREHSOLD = new int[] {200 };
        int[] RISE_FALL_TIME_C6_THREHSOLD = new int[] {200 };
        int[] RISE_FALL_TIME_C7_THREHSOLD = new int[] {200 };
        int[] RISE_FALL_TIME_C8_THREHSOLD = new int[] {200 };

        /// <summary>
        /// Assigned only in the constructor, with no null check. It is handed to every parameter
        /// object the getters create, so every cached object is tied to the coupler given at
        /// construction.
        /// </summary>
        ICoupler m_coupler;

        /// <summary>
        /// Vcc
        /// </summary>
        private CVcc m_Vcc;

        /// <summary>
        /// Measurement mode
        /// </summary>
        private CMeasurementMode m_MeasurementMode;

        /// <summary>
        /// Frequency
        /// </summary>
        private CFrequency m_frequency;

        /// <summary>
        /// Duty cycle
        /// </summary>
        private CDutyCycle m_dutyCycle;

        /// <summary>
        /// Volt/Voh of C2
        /// </summary>
        private CVolVoh m_VolVohC2;
        /// <summary>
        /// Volt/Voh of C3
        /// </summary>
        private CVolVoh m_VolVohC3;
        /// <summary>
        /// Volt/Voh of C4
        /// </summary>
        private CVolVoh m_VolVohC4;
        /// <summary>
        /// Volt/Voh of C6
        /// </summary>
        private CVolVoh m_VolVohC6;
        /// <summary>
        /// Volt/Voh of C7
        /// </summary>
        private CVolVoh m_VolVohC7;
        /// <summary>
        /// Volt/Voh of C8
        /// </summary>
        private CVolVoh m_VolVohC8;


        /// <summary>
        /// Vil/Vih
        /// </summary>
        private CVilVih m_VilVih;

        /// <summary>
        /// Output High on I/O1
        /// </summary>
        private CVoh m_VohC2;
        /// <summary>
        /// Output High on I/O2
        /// </summary>
        private CVoh m_VohC3;
        /// <summary>
        /// Output High on I/O3
        /// </summary>
        private CVoh m_VohC4;
        /// <summary>
        /// Output High on I/O5
        /// </summary>
        private CVoh m_VohC6;
        /// <summary>
        /// Output High on I/O6
        /// </summary>
        private CVoh m_VohC7;
        /// <summary>
        /// Output High on I/O7
        /// </summary>
        private CVoh m_VohC8;

        /// <summary>
        /// Output Low on I/O1
        /// </summary>
        private CVol m_VolC2;
        /// <summary>
        /// Output Low on I/O2
        /// </summary>
        private CVol m_VolC3;
        /// <summary>
        /// Output Low on I/O3
        /// </summary>
        private CVol m_VolC4;
        /// <summary>
        /// Output Low on I/O5
        /// </summary>
        private CVol m_VolC6;
        /// <summary>
        /// Output Low on I/O6
        /// </summary>
        private CVol m_VolC7;
        /// <summary>
        /// Output Low on I/O7
        /// </summary>
        private CVol m_VolC8;

        /// <summary>
        /// Input High Voltage
        /// </summary>
        private CVih m_Vih;

        /// <summary>
        /// Input Low Voltage
        /// </summary>
        private CVil m_Vil;

        /// <summary>
        /// Standard configuration
        /// </summary>
        private CStandardConfig m_standardConfig;
        
        /// <summary>
        /// Pull-Up resistor on I/O3
        /// </summary>
        private CPuResistor m_PuResC4;
        /// <summary>
        /// Pull-Up resistor on I/O5
        /// </summary>
        private CPuResistor m_PuResC6;
        /// <summary>
        /// Pull-Up resistor on I/O6
        /// </summary>
        private CPuResistor m_PuResC7;
        /// <summary>
        /// Pull-Up resistor on I/O7
        /// </summary>
        private CPuResistor m_PuResC8;
        
        /// <summary>
        /// Pull-Up voltage on I/O3
        /// </summary>
        private CPuVoltage m_PuVoltageC4;
        /// <summary>
        /// Grouped pull-up voltage for C4, held next to the obsolete single-value m_PuVoltageC4.
        /// Both are built from the same PU_VOLT constants. Each stays null until its own getter
        /// runs.
        /// </summary>
        private CVohPu m_VohPuC4;
        /// <summary>
        /// Pull-Up voltage on I/O5
        /// </summary>
        private CPuVoltage m_PuVoltageC6;
        private CVohPu m_VohPuC6;
        /// <summary>
        /// Pull-Up voltage on I/O6
        /// </summary>
        private CPuVoltage m_PuVoltageC7;
        private CVohPu m_VohPuC7;
        /// <summary>
        /// Pull-Up voltage on I/O7
        /// </summary>
        private CPuVoltage m_PuVoltageC8;
        private CVohPu m_VohPuC8;

        /// <summary>
        /// Rise and fall fields come in one pair per pin. They are filled independently by their
        /// getters, so reading RiseTimeCx does not create FallTimeCx, even though both use the same
        /// constants.
        /// </summary>
        private CRiseTime m_RiseTimeC1;
        private CFallTime m_FallTimeC1;

        private CRiseTime m_RiseTimeC2;
        private CFallTime m_FallTimeC2;

        private CRiseTime m_RiseTimeC3;
        private CFallTime m_FallTimeC3;

        private CRiseTime m_RiseTimeC4;
        private CFallTime m_FallTimeC4;

        private CRiseTime m_RiseTimeC6;
        private CFallTime m_FallTimeC6;

        private CRiseTime m_RiseTimeC7;
        private CFallTime m_FallTimeC7;

        private CRiseTime m_RiseTimeC8;
        private CFallTime m_FallTimeC8;

        /// <summary>
        /// Filled by the ClockSource getter from GetClockSourceValues and CLOCK_SOURCE_DEFAULT.
        /// Like every cached field, it is never reset once assigned.
        /// </summary>
        private CClockSource m_clkSource;

        /// <summary>
        /// C1 only
        /// </summary>
        EConfigInterface[] m_C1 = { EConfigInterface.PinC1 };

        /// <summary>
        /// C2 only
        /// </summary>
        EConfigInterface[] m_C2 = { EConfigInterface.PinC2 };

        /// <summary>
        /// C3 only
        /// </summary>
        EConfigInterface[] m_C3 = { EConfigInterface.PinC3 };

        /// <summary>
        /// C4 only
        /// </summary>
        EConfigInterface[] m_C4 = { EConfigInterface.PinC4 };

        /// <summary>
        /// C6 only
        /// </summary>
        EConfigInterface[] m_C6 = { EConfigInterface.PinC6 };

        /// <summary>
        /// C7 only
        /// </summary>
        EConfigInterface[] m_C7 = { EConfigInterface.PinC7 };

        /// <summary>
        /// C8 only
        /// </summary>
        EConfigInterface[] m_C8 = { EConfigInterface.PinC8 };


        /// <summary>
        /// Builds nothing itself. Only the coupler is stored, and all parameter objects are created
        /// later, on first access. Because the coupler is captured at construction, each object
        /// created afterwards uses the same coupler.
        /// </summary>
        internal CTC2PhysicalParams(ICoupler coupler)
            : base()
        {
            m_coupler = coupler;
        }

        #region Physical Parameters

        #region Power Supply Vcc

        /// <summary>
        /// Power Supply Vcc
        /// </summary>
        public CVcc Vcc
        {
            // Every getter in this class follows the same pattern. On first access it builds the
            // object and stores it; on later accesses it returns that stored instance. Changes a
            // caller makes to the returned object therefore remain visible to every later reader
            // of the property.
            get
            {
                if (m_Vcc == null)
                {
                    // Vcc is bound to pin C1 through m_C1, the same array instance later passed to
                    // DefaultStandard and to the C1 rise and fall objects. The limits come
                    // straight from the VCC constants.
                    m_Vcc = new CVcc(m_coupler,
                                    VCC_MAXI,
                                    VCC_MINI,
                                    VCC_STEP,
                                    VCC_DEFAULT,
                                    m_C1);
                }
                return m_Vcc;
            }
        }

        #endregion

        #region Measurement Mode

        /// <summary>
        /// Measurement Mode
        /// </summary>
        public CMeasurementMode MeasurementMode
        {
            get
            {
                if (m_MeasurementMode == null)
                {
                    // GetMeasurementModeValues builds a new table on each call, but this happens
                    // only once, because the result is cached. The default 1 has to be a value in
                    // that table.
                    m_MeasurementMode = new CMeasurementMode(m_coupler, 
                                                             GetMeasurementModeValues(),
                                                             MEASUREMENT_MODE_DEFAULT,
                                                             m_C7);
                }
                return m_MeasurementMode;
            }

        }

        #endregion

        #region Frequency

        /// <summary>
        /// Frequency
        /// </summary>
        public CFrequency Frequency
        {
            get
            {
                if (m_frequency == null)
                {
                    // Frequency is bound to pin C3. m_C3 is the same array instance used by
                    // DutyCycle, ClockSource and every C3 voltage, rise and fall object.
                    m_frequency = new CFrequency(m_coupler,
                                                 FREQ_MAXI,
                                                 FREQ_MINI,
                                                 FREQ_STEP,
                                                 FREQ_DEFAULT,
                                                 m_C3);
                }
                return m_frequency;
            }
        }

        #endregion

        #region Duty Cycle

        /// <summary>
        /// Duty Cycle
        /// </summary>
        public CDutyCycle DutyCycle
        {
            get
            {
                if (m_dutyCycle == null)
                {
                    // Duty cycle is limited to 30–70 on pin C3, in steps of 1, with 50 as the
                    // starting value.
                    m_dutyCycle = new CDutyCycle(m_coupler,
                                                 DUTYCYCLE_MAXI,
                                                 DUTYCYCLE_MINI,
                                                 DUTYCYCLE_STEP,
                                                 DUTYCYCLE_DEFAULT,
                                                 m_C3);   
                }
                return m_dutyCycle;
            }
        }

        #endregion

        #region Clock Source
        /// <summary>
        /// Clock Source
        /// </summary>
        public CClockSource ClockSource
        {
            get
            {
                if (m_clkSource == null)
                {
                    // Built from the two-entry clock table, "Internal"→1 and "External"→2, with
                    // default 1. The object is bound to pin C3, like Frequency.
                    m_clkSource = new CClockSource(m_coupler,
                                                   GetClockSourceValues(),
                                                   CLOCK_SOURCE_DEFAULT,
                                                   m_C3);
                }
                return m_clkSource;
            }
        }
        #endregion

        #region Standard Config

        /// <summary>
        /// Standard Config
        /// </summary>
        public CStandardConfig DefaultStandard
        {
            // The property name differs from its field, m_standardConfig, and its type,
            // CStandardConfig. The object is built from the three-entry standard table with
            // default 0 and bound to pin C1.
            get
            {
                if (m_standardConfig == null)
                {
                    m_standardConfig = new CStandardConfig(m_coupler,
                                                           GetStandardConfigValues(),
                                                           STANDARD_DEFAULT,
                                                            m_C1);
                }
                return m_standardConfig;
            }
        }

        #endregion

        #region Vol/Voh

        /// <summary>
        /// Vol/Voh of C2
        /// </summary>
        public CVolVoh VolVohC2
        {
            get
            {
                if (m_VolVohC2 == null)
                {
                    // The list carries two entries in a fixed order: the Vol entry first, then the
                    // Voh entry. Both entries share one CUnitVoltage built from the PercentOfVcc
                    // name. The trailing 0 and 100 are passed to CParameterValue exactly as
                    // written.
                    List<CParameterValue> volVoh = new List<CParameterValue>();

                    // A new unit object is created on each first access, so every VolVoh instance
                    // gets its own unit and list rather than sharing them with other pins.
                    CUnitVoltage unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    volVoh.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unit, 0));
                    volVoh.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unit, 100));

                    // Only the pin array differs between the six VolVoh getters. The lists are
                    // built with identical limits, so a change to the VOL or VOH constants affects
                    // all six pins.
                    m_VolVohC2 = new CVolVoh(m_coupler, volVoh, m_C2);
                }
                return m_VolVohC2;
            }
        }

        /// <summary>
        /// Vol/Voh of C3
        /// </summary>
        public CVolVoh VolVohC3
        {
            get
            {
                if (m_VolVohC3 == null)
                {
                    List<CParameterValue> volVoh = new List<CParameterValue>();

                    CUnitVoltage unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    volVoh.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unit, 0));
                    volVoh.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unit, 100));

                    // Same construction as VolVohC2, but for pin C3. The list and unit here are
                    // separate instances from the C2 ones.
                    m_VolVohC3 = new CVolVoh(m_coupler, volVoh, m_C3);
                }
                return m_VolVohC3;
            }
        }

        /// <summary>
        /// Vol/Voh of C4
        /// </summary>
        public CVolVoh VolVohC4
        {
            get
            {
                if (m_VolVohC4 == null)
                {
                    List<CParameterValue> volVoh = new List<CParameterValue>();

                    CUnitVoltage unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    volVoh.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unit, 0));
                    volVoh.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unit, 100));

                    // Builds the C4 VolVoh object from the shared VOL and VOH limits and binds it
                    // through m_C4.
                    m_VolVohC4 = new CVolVoh(m_coupler, volVoh, m_C4);
                }
                return m_VolVohC4;
            }
        }

        /// <summary>
        /// Vol/Voh of C6
        /// </summary>
        public CVolVoh VolVohC6
        {
            get
            {
                if (m_VolVohC6 == null)
                {
                    List<CParameterValue> volVoh = new List<CParameterValue>();

                    CUnitVoltage unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    volVoh.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unit, 0));
                    volVoh.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unit, 100));

                    // Builds the C6 VolVoh object. Pin C5 has no getter here; the sequence goes
                    // from C4 straight to C6.
                    m_VolVohC6 = new CVolVoh(m_coupler, volVoh, m_C6);
                }
                return m_VolVohC6;
            }
        }

        /// <summary>
        /// Vol/Voh of C7
        /// </summary>
        public CVolVoh VolVohC7
        {
            get
            {
                if (m_VolVohC7 == null)
                {
                    List<CParameterValue> volVoh = new List<CParameterValue>();

                    CUnitVoltage unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    volVoh.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unit, 0));
                    volVoh.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unit, 100));

                    // Builds the C7 VolVoh object. m_C7 is also the pin array for MeasurementMode,
                    // VilVih, Vil, Vih and the C7 pull-up objects.
                    m_VolVohC7 = new CVolVoh(m_coupler, volVoh, m_C7);
                }
                return m_VolVohC7;
            }
        }

        /// <summary>
        /// Vol/Voh of C8
        /// </summary>
        public CVolVoh VolVohC8
        {
            get
            {
                if (m_VolVohC8 == null)
                {
                    List<CParameterValue> volVoh = new List<CParameterValue>();

                    CUnitVoltage unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    volVoh.Add(new CParameterValue(VOL_MAXI, VOL_MINI, VOL_STEP, VOL_DEFAULT, CResourcesWrapper.EPP_Vol, unit, 0));
                    volVoh.Add(new CParameterValue(VOH_MAXI, VOH_MINI, VOH_STEP, VOH_DEFAULT, CResources.EPP_Voh, unit, 100));

                    // Builds the C8 VolVoh object, the last of the six identical groups.
                    m_VolVohC8 = new CVolVoh(m_coupler, volVoh, m_C8);
                }
                return m_VolVohC8;
            }
        }

        #endregion

        #region Output High

        /// <summary>
        /// Output High on I/O1
        /// </summary>
        public CVoh VohC2
        {
            get
            {
                if (m_VohC2 == null)
                {
                    // Built from the same VOH limits as the Voh entry in VolVohC2, so the obsolete
                    // single value and the grouped value share the range 1000–7000 and the default
                    // 5000.
                    m_VohC2 = new CVoh(m_coupler,
                                       VOH_MAXI,
                                       VOH_MINI,
                                       VOH_STEP,
                                       VOH_DEFAULT,
                                       m_C2);
                    // The Obsolete flag is set inside the null check, right after construction. It
                    // is therefore assigned once per instance, before any caller can see the
                    // object.
                    m_VohC2.Obsolete = true;
                }
                return m_VohC2;
            }
        }
        /// <summary>
        /// Output High on I/O2
        /// </summary>
        public CVoh VohC3
        {
            get
            {
                if (m_VohC3 == null)
                {
                    m_VohC3 = new CVoh(m_coupler,
                                       VOH_MAXI,
                                       VOH_MINI,
                                       VOH_STEP,
                                       VOH_DEFAULT,
                                       m_C3);
                    // Same obsolete single-value Voh for pin C3, flagged as soon as it is created.
                    m_VohC3.Obsolete = true;
                }
                return m_VohC3;
            }
        }

        /// <summary>
        /// Output High on I/O3
        /// </summary>
        public CVoh VohC4
        {
            get
            {
                if (m_VohC4 == null)
                {
                    m_VohC4 = new CVoh(m_coupler,
                                       VOH_MAXI,
                                       VOH_MINI,
                                       VOH_STEP,
                                       VOH_DEFAULT,
                                       m_C4);
                    // Obsolete single-value Voh for pin C4, with the same limits as the other
                    // VohCx getters.
                    m_VohC4.Obsolete = true;
                }
                return m_VohC4;
            }
        }
        /// <summary>
        /// Output High on I/O5
        /// </summary>
        public CVoh VohC6
        {
            get
            {
                if (m_VohC6 == null)
                {
                    m_VohC6 = new CVoh(m_coupler,
                                       VOH_MAXI,
                                       VOH_MINI,
                                       VOH_STEP,
                                       VOH_DEFAULT,
                                       m_C6);
                    // Obsolete single-value Voh for pin C6, flagged before it is cached.
                    m_VohC6.Obsolete = true;
                }
                return m_VohC6;
            }
        }

        /// <summary>
        /// Output High on I/O6
        /// </summary>
        public CVoh VohC7
        {
            get
            {
                if (m_VohC7 == null)
                {
                    m_VohC7 = new CVoh(m_coupler,
                                       VOH_MAXI,
                                       VOH_MINI,
                                       VOH_STEP,
                                       VOH_DEFAULT,
                                       m_C7);
                    // Obsolete single-value Voh for pin C7.
                    m_VohC7.Obsolete = true;
                }
                return m_VohC7;
            }
        }
        /// <summary>
        /// Output High on I/O7
        /// </summary>
        public CVoh VohC8
        {
            get
            {
                if (m_VohC8 == null)
                {
                    m_VohC8 = new CVoh(m_coupler,
                                       VOH_MAXI,
                                       VOH_MINI,
                                       VOH_STEP,
                                       VOH_DEFAULT,
                                       m_C8);
                    // Obsolete single-value Voh for pin C8, the last of the six.
                    m_VohC8.Obsolete = true;
                }
                return m_VohC8;
            }
        }

        #endregion

        #region Output Low

            /// <summary>
            /// Output Low on I/O1
            /// </summary>
        public CVol VolC2
        {
            get
            {
                if (m_VolC2 == null)
                {
                    // Mirrors VohC2 with the VOL limits, including the negative minimum of -2000.
                    // The object matches the Vol entry of VolVohC2.
                    m_VolC2 = new CVol(m_coupler,
                                       VOL_MAXI,
                                       VOL_MINI,
                                       VOL_STEP,
                                       VOL_DEFAULT,
                                       m_C2);
                    // Flagged Obsolete once, at creation, like every single-value Vol and Voh
                    // object in this class.
                    m_VolC2.Obsolete = true;
                }
                return m_VolC2;
            }
        }

        /// <summary>
        /// Output Low on I/O2
        /// </summary>
        public CVol VolC3
        {
            get
            {
                if (m_VolC3 == null)
                {
                    m_VolC3 = new CVol(m_coupler,
                                       VOL_MAXI,
                                       VOL_MINI,
                                       VOL_STEP,
                                       VOL_DEFAULT,
                                       m_C3);
                    // Obsolete single-value Vol for pin C3.
                    m_VolC3.Obsolete = true;
                }
                return m_VolC3;
            }
        }

        /// <summary>
        /// Output Low on I/O3
        /// </summary>
        public CVol VolC4
        {
            get
            {
                if (m_VolC4 == null)
                {
                    m_VolC4 = new CVol(m_coupler,
                                       VOL_MAXI,
                                       VOL_MINI,
                                       VOL_STEP,
                                       VOL_DEFAULT,
                                       m_C4);
                    // Obsolete single-value Vol for pin C4.
                    m_VolC4.Obsolete = true;
                }
                return m_VolC4;
            }
        }

        /// <summary>
        /// Output Low on I/O5
        /// </summary>
        public CVol VolC6
        {
            get
            {
                if (m_VolC6 == null)
                {
                    m_VolC6 = new CVol(m_coupler,
                                       VOL_MAXI,
                                       VOL_MINI,
                                       VOL_STEP,
                                       VOL_DEFAULT,
                                       m_C6);
                    // Obsolete single-value Vol for pin C6.
                    m_VolC6.Obsolete = true;
                }
                return m_VolC6;
            }
        }

        /// <summary>
        /// Output Low on I/O6
        /// </summary>
        public CVol VolC7
        {
            get
            {
                if (m_VolC7 == null)
                {
                    m_VolC7 = new CVol(m_coupler,
                                       VOL_MAXI,
                                       VOL_MINI,
                                       VOL_STEP,
                                       VOL_DEFAULT,
                                       m_C7);
                    // Obsolete single-value Vol for pin C7.
                    m_VolC7.Obsolete = true;
                }
                return m_VolC7;
            }
        }

        /// <summary>
        /// Output Low on I/O7
        /// </summary>
        public CVol VolC8
        {
            get
            {
                if (m_VolC8 == null)
                {
                    m_VolC8 = new CVol(m_coupler,
                                       VOL_MAXI,
                                       VOL_MINI,
                                       VOL_STEP,
                                       VOL_DEFAULT,
                                       m_C8);
                    // Obsolete single-value Vol for pin C8.
                    m_VolC8.Obsolete = true;
                }
                return m_VolC8;
            }
        }

        #endregion

        #region Input High/Low
        /// <summary>
        /// Input High/Low Voltage
        /// </summary>
        public CVilVih VilVih
        {
            get
            {
                if (m_VilVih == null)
                {
                    // The list order is fixed: the Vil entry first, then the Vih entry. Both share
                    // one PercentOfVcc unit, and the trailing 20 and 70 are passed as written. The
                    // whole pair is bound to pin C7.
                    List<CParameterValue> values = new List<CParameterValue>();

                    CUnitVoltage unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    values.Add(new CParameterValue(VIL_MAXI, VIL_MINI, VIL_STEP, VIL_DEFAULT, CResources.EPP_Vil, unit, 20));
                    values.Add(new CParameterValue(VIH_MAXI, VIL_MINI, VIH_STEP, VIH_DEFAULT, CResources.EPP_Vih, unit, 70));

                    m_VilVih = new CVilVih(m_coupler, values, m_C7);
                }
                return m_VilVih;
            }
        }

        /// <summary>
        /// Input Low Voltage
        /// </summary>
        public CVil Vil
        {
            get
            {
                if (m_Vil == null)
                {
                    // Obsolete single-value Vil for pin C7, built from the same VIL constants as
                    // the first entry of VilVih.
                    m_Vil = new CVil(m_coupler,
                                            VIL_MAXI,
                                            VIL_MINI,
                                            VIL_STEP,
                                            VIL_DEFAULT,
                                            m_C7);
                    m_Vil.Obsolete = true;
                }
                return m_Vil;
            }

        }

        /// <summary>
        /// Input High Voltage
        /// </summary>
        public CVih Vih
        {
            get
            {
                if (m_Vih == null)
                {
                    // Obsolete single-value Vih for pin C7, built from the VIH constants: 0 to
                    // 6800, with default 3500.
                    m_Vih = new CVih(m_coupler,
                                            VIH_MAXI,
                                            VIH_MINI,
                                            VIH_STEP,
                                            VIH_DEFAULT,
                                            m_C7);
                    m_Vih.Obsolete = true;
                }
                return m_Vih;
            }
        }

        #endregion

        #region Pull-Up Resistor

        /// <summary>
        /// Pull-Up resistor on I/O3
        /// </summary>
        public CPuResistor PuResistorC4
        {
            get
            {
                if (m_PuResC4 == null)
                {
                    // Table-based form. GetPullUpResistorC4C8 is called again here rather than
                    // shared, so C4 and C8 each get their own dictionary with the same two
                    // entries, and C4 starts on the "None" value 1000000.
                    m_PuResC4 = new CPuResistor(m_coupler,
                                                GetPullUpResistorC4C8(),
                                                PU_RES_C4_C8_DEFAULT,
                                                m_C4);
                }
                return m_PuResC4;
            }

        }

        /// <summary>
        /// Pull-Up resistor on I/O5
        /// </summary>
        public CPuResistor PuResistorC6 
        {
            get
            {
                if (m_PuResC6 == null)
                {
                    // C6 has its own two-entry table, 20 kΩ or None, and starts on the "None"
                    // value through PU_RES_C6_DEFAULT.
                    m_PuResC6 = new CPuResistor(m_coupler,
                                                GetPullUpResistorC6(),
                                                PU_RES_C6_DEFAULT,
                                                m_C6);
                }
                return m_PuResC6;
            }
        }

        /// <summary>
        /// Pull-Up resistor on I/O6
        /// </summary>
        public CPuResistor PuResistorC7
        {
            get
            {
                if (m_PuResC7 == null)
                {
                    // Only this resistor uses the eight-argument constructor. It passes both the
                    // C7 table and a 5000–50000 range in steps of 2000, plus the custom-value
                    // flag. The default 20000 is shared by the range and by the "20 kΩ" table
                    // entry.
                    m_PuResC7 = new CPuResistor(m_coupler,
                                                GetPullUpResistorC7(),
                                                PU_RES_C7_MAXI,
                                                PU_RES_C7_MINI,
                                                PU_RES_C7_STEP,
                                                PU_RES_C7_DEFAULT,
                                                m_C7,
                                                PU_RES_C7_CUSTOM_VALUE);
                }
                return m_PuResC7;
            }

        }
        
        /// <summary>
        /// Pull-Up resistor on I/O7
        /// </summary>
        public CPuResistor PuResistorC8 
        {
            get
            {
                if (m_PuResC8 == null)
                {
                    // Uses the same table builder and default as C4, bound to pin C8 instead.
                    m_PuResC8 = new CPuResistor(m_coupler,
                                                GetPullUpResistorC4C8(),
                                                PU_RES_C4_C8_DEFAULT,
                                                m_C8);
                }
                return m_PuResC8;
            }
        }

        #endregion

        #region Pull-Up Voltage

        /// <summary>
        /// Pull-Up voltage on I/O3
        /// </summary>
        [Obsolete]
        public CPuVoltage PullUpVoltageC4 {
                // Marked obsolete in two ways. The [Obsolete] attribute makes the compiler warn
                // code that reads this property, and the Obsolete flag set on the object marks the
                // instance itself.
                get
                {
                    if (m_PuVoltageC4 == null)
                    {
                        m_PuVoltageC4 = new CPuVoltage(m_coupler,
                                                       PU_VOLT_MAXI,
                                                       PU_VOLT_MINI,
                                                       PU_VOLT_STEP,
                                                       PU_VOLT_DEFAULT,
                                                       m_C4);  
                        // The flag is set once, on creation, just as for the single-value Vol and
                        // Voh objects.
                        m_PuVoltageC4.Obsolete = true;
                    }
                    return m_PuVoltageC4;
                }
            }

        /// <summary>
        /// Grouped replacement form for the C4 pull-up voltage. The list has one entry, built from
        /// the same PU_VOLT limits as PullUpVoltageC4, using the PercentOfVcc unit.
        /// </summary>
        public CVohPu VohPuC4
        {
            get
            {
                if (m_VohPuC4 == null)
                {
                    List<CParameterValue> volVoh = new List<CParameterValue>();

                    CUnitVoltage unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    // The list holds a single CParameterValue, labelled with the PullUpVoltage
                    // resource, and passes the trailing 100 as written.
                    volVoh.Add(new CParameterValue(PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, CResources.PullUpVoltage, unit, 100));

                    m_VohPuC4 = new CVohPu(m_coupler, volVoh, m_C4);
                }
                return m_VohPuC4;
            }
        }

        /// <summary>
        /// Pull-Up voltage on I/O5
        /// </summary>
        [Obsolete]
        public CPuVoltage PullUpVoltageC6
        {
            get
            {
                if (m_PuVoltageC6 == null)
                {
                    // Obsolete C6 pull-up voltage, carrying both the attribute warning and the
                    // instance flag.
                    m_PuVoltageC6 = new CPuVoltage(m_coupler,
                                                   PU_VOLT_MAXI,
                                                   PU_VOLT_MINI,
                                                   PU_VOLT_STEP,
                                                   PU_VOLT_DEFAULT,
                                                   m_C6);
                    m_PuVoltageC6.Obsolete = true;
                }
                return m_PuVoltageC6;
            }

        }

        public CVohPu VohPuC6
        {
            get
            {
                if (m_VohPuC6 == null)
                {
                    List<CParameterValue> volVoh = new List<CParameterValue>();

                    CUnitVoltage unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    // One-entry pull-up voltage list for C6, identical to C4 apart from the pin
                    // array.
                    volVoh.Add(new CParameterValue(PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, CResources.PullUpVoltage, unit, 100));

                    m_VohPuC6 = new CVohPu(m_coupler, volVoh, m_C6);
                }
                return m_VohPuC6;
            }
        }

        /// <summary>
        /// Pull-Up voltage on I/O6
        /// </summary>
        [Obsolete]
        public CPuVoltage PullUpVoltageC7
        {
            get
            {
                if (m_PuVoltageC7 == null)
                {
                    // Obsolete C7 pull-up voltage.
                    m_PuVoltageC7 = new CPuVoltage(m_coupler,
                                                    PU_VOLT_MAXI,
                                                    PU_VOLT_MINI,
                                                    PU_VOLT_STEP,
                                                    PU_VOLT_DEFAULT,
                                                    m_C7);
                    m_PuVoltageC7.Obsolete = true;
                }
                return m_PuVoltageC7;
            }

        }

        public CVohPu VohPuC7
        {
            get
            {
                if (m_VohPuC7 == null)
                {
                    List<CParameterValue> volVoh = new List<CParameterValue>();

                    CUnitVoltage unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    // One-entry pull-up voltage list for C7.
                    volVoh.Add(new CParameterValue(PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, CResources.PullUpVoltage, unit, 100));

                    m_VohPuC7 = new CVohPu(m_coupler, volVoh, m_C7);
                }
                return m_VohPuC7;
            }
        }
        
        /// <summary>
        /// Pull-Up voltage on I/O7
        /// </summary>
        [Obsolete]
        public CPuVoltage PullUpVoltageC8 
        {
            get
            {
                if (m_PuVoltageC8 == null)
                {
                    // Obsolete C8 pull-up voltage.
                    m_PuVoltageC8 = new CPuVoltage(m_coupler,
                                                    PU_VOLT_MAXI,
                                                    PU_VOLT_MINI,
                                                    PU_VOLT_STEP,
                                                    PU_VOLT_DEFAULT,
                                                    m_C8);
                    m_PuVoltageC8.Obsolete = true;
                }
                return m_PuVoltageC8;
            }

        }

        public CVohPu VohPuC8
        {
            get
            {
                if (m_VohPuC8 == null)
                {
                    List<CParameterValue> volVoh = new List<CParameterValue>();

                    CUnitVoltage unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());

                    // One-entry pull-up voltage list for C8, the last of the four grouped pull-up
                    // voltages.
                    volVoh.Add(new CParameterValue(PU_VOLT_MAXI, PU_VOLT_MINI, PU_VOLT_STEP, PU_VOLT_DEFAULT, CResources.PullUpVoltage, unit, 100));

                    m_VohPuC8 = new CVohPu(m_coupler, volVoh, m_C8);
                }
                return m_VohPuC8;
            }
        }

        #endregion

        #region Rise/Fall Time
        public CRiseTime RiseTimeC1
        {
            get
            {
                if (m_RiseTimeC1 == null)
                {
                    // Uses the six-argument CRiseTime constructor, with no threshold array. The C1
                    // range, 20–3000000 in steps of 20, is wider than that of any other pin.
                    m_RiseTimeC1 = new CRiseTime(m_coupler,
                                                 RISE_FALL_TIME_C1MAXI,
                                                 RISE_FALL_TIME_C1MINI,
                                                 RISE_FALL_TIME_C1STEP,
                                                 RISE_FALL_TIME_C1DEFAULT,
                                                 m_C1);
                }
                return m_RiseTimeC1;
            }
        }

        public CRiseTime RiseTimeC2
        {
            get
            {
                if (m_RiseTimeC2 == null)
                {
                    // Seven-argument form. The three-entry C2 threshold array passed here is the
                    // same instance that FallTimeC2 receives.
                    m_RiseTimeC2 = new CRiseTime(m_coupler,
                                                 RISE_FALL_TIME_C2MAXI,
                                                 RISE_FALL_TIME_C2MINI,
                                                 RISE_FALL_TIME_C2STEP,
                                                 RISE_FALL_TIME_C2DEFAULT,
                                                 m_C2, 
                                                 RISE_FALL_TIME_C2_THREHSOLD);
                }
                return m_RiseTimeC2;
            }
        }
        public CRiseTime RiseTimeC3
        {
            get
            {
                if (m_RiseTimeC3 == null)
                {
                    // C3 rise time uses the 10–5000 range and the one-entry threshold array, which
                    // it shares with FallTimeC3.
                    m_RiseTimeC3 = new CRiseTime(m_coupler,
                                                 RISE_FALL_TIME_C3MAXI,
                                                 RISE_FALL_TIME_C3MINI,
                                                 RISE_FALL_TIME_C3STEP,
                                                 RISE_FALL_TIME_C3DEFAULT,
                                                 m_C3,
                                                 RISE_FALL_TIME_C3_THREHSOLD);
                }
                return m_RiseTimeC3;
            }
        }

        public CRiseTime RiseTimeC4
        {
            get
            {
                if (m_RiseTimeC4 == null)
                {
                    // C4 rise time. Its limits match C3's but come from the separate C4 constants.
                    m_RiseTimeC4 = new CRiseTime(m_coupler,
                                                 RISE_FALL_TIME_C4MAXI,
                                                 RISE_FALL_TIME_C4MINI,
                                                 RISE_FALL_TIME_C4STEP,
                                                 RISE_FALL_TIME_C4DEFAULT,
                                                 m_C4,
                                                 RISE_FALL_TIME_C4_THREHSOLD);
                }
                return m_RiseTimeC4;
            }
        }

        public CRiseTime RiseTimeC6
        {
            get
            {
                if (m_RiseTimeC6 == null)
                {
                    // C6 rise time. Its threshold array is shared with FallTimeC6.
                    m_RiseTimeC6 = new CRiseTime(m_coupler,
                                                 RISE_FALL_TIME_C6MAXI,
                                                 RISE_FALL_TIME_C6MINI,
                                                 RISE_FALL_TIME_C6STEP,
                                                 RISE_FALL_TIME_C6DEFAULT,
                                                 m_C6,
                                                 RISE_FALL_TIME_C6_THREHSOLD);
                }
                return m_RiseTimeC6;
            }
        }
        public CRiseTime RiseTimeC7
        {
            get
            {
                if (m_RiseTimeC7 == null)
                {
                    // C7 rise time. Its threshold array is shared with FallTimeC7.
                    m_RiseTimeC7 = new CRiseTime(m_coupler,
                                                 RISE_FALL_TIME_C7MAXI,
                                                 RISE_FALL_TIME_C7MINI,
                                                 RISE_FALL_TIME_C7STEP,
                                                 RISE_FALL_TIME_C7DEFAULT,
                                                 m_C7,
                                                 RISE_FALL_TIME_C7_THREHSOLD);
                }
                return m_RiseTimeC7;
            }
        }

        public CRiseTime RiseTimeC8
        {
            get
            {
                if (m_RiseTimeC8 == null)
                {
                    // C8 rise time, the last of the threshold-carrying rise objects.
                    m_RiseTimeC8 = new CRiseTime(m_coupler,
                                                 RISE_FALL_TIME_C8MAXI,
                                                 RISE_FALL_TIME_C8MINI,
                                                 RISE_FALL_TIME_C8STEP,
                                                 RISE_FALL_TIME_C8DEFAULT,
                                                 m_C8,
                                                 RISE_FALL_TIME_C8_THREHSOLD);
                }
                return m_RiseTimeC8;
            }
        }

        public CFallTime FallTimeC1
        {
            get
            {
                if (m_FallTimeC1 == null)
                {
                    // Mirrors RiseTimeC1. It uses the same C1 constants and no threshold array, so
                    // rise and fall on C1 share range and default but are separate objects.
                    m_FallTimeC1 = new CFallTime(m_coupler,
                                                 RISE_FALL_TIME_C1MAXI,
                                                 RISE_FALL_TIME_C1MINI,
                                                 RISE_FALL_TIME_C1STEP,
                                                 RISE_FALL_TIME_C1DEFAULT,
                                                 m_C1);
                }
                return m_FallTimeC1;
            }
        }
        public CFallTime FallTimeC2
        {
            get
            {
                if (m_FallTimeC2 == null)
                {
                    // C2 fall time. It receives the same threshold array instance as RiseTimeC2.
                    m_FallTimeC2 = new CFallTime(m_coupler,
                                                 RISE_FALL_TIME_C2MAXI,
                                                 RISE_FALL_TIME_C2MINI,
                                                 RISE_FALL_TIME_C2STEP,
                                                 RISE_FALL_TIME_C2DEFAULT,
                                                 m_C2,
                                                 RISE_FALL_TIME_C2_THREHSOLD);
                }
                return m_FallTimeC2;
            }
        }
        public CFallTime FallTimeC3
        {
            get
            {
                if (m_FallTimeC3 == null)
                {
                    // C3 fall time, built from the same constants and array as RiseTimeC3.
                    m_FallTimeC3 = new CFallTime(m_coupler,
                                                 RISE_FALL_TIME_C3MAXI,
                                                 RISE_FALL_TIME_C3MINI,
                                                 RISE_FALL_TIME_C3STEP,
                                                 RISE_FALL_TIME_C3DEFAULT,
                                                 m_C3,
                                                 RISE_FALL_TIME_C3_THREHSOLD);
                }
                return m_FallTimeC3;
            }
        }

        public CFallTime FallTimeC4
        {
            get
            {
                if (m_FallTimeC4 == null)
                {
                    // C4 fall time.
                    m_FallTimeC4 = new CFallTime(m_coupler,
                                                 RISE_FALL_TIME_C4MAXI,
                                                 RISE_FALL_TIME_C4MINI,
                                                 RISE_FALL_TIME_C4STEP,
                                                 RISE_FALL_TIME_C4DEFAULT,
                                                 m_C4,
                                                 RISE_FALL_TIME_C4_THREHSOLD);
                }
                return m_FallTimeC4;
            }
        }

        public CFallTime FallTimeC6
        {
            get
            {
                if (m_FallTimeC6 == null)
                {
                    // C6 fall time.
                    m_FallTimeC6 = new CFallTime(m_coupler,
                                                 RISE_FALL_TIME_C6MAXI,
                                                 RISE_FALL_TIME_C6MINI,
                                                 RISE_FALL_TIME_C6STEP,
                                                 RISE_FALL_TIME_C6DEFAULT,
                                                 m_C6,
                                                 RISE_FALL_TIME_C6_THREHSOLD);
                }
                return m_FallTimeC6;
            }
        }
        public CFallTime FallTimeC7
        {
            get
            {
                if (m_FallTimeC7 == null)
                {
                    // C7 fall time.
                    m_FallTimeC7 = new CFallTime(m_coupler,
                                                 RISE_FALL_TIME_C7MAXI,
                                                 RISE_FALL_TIME_C7MINI,
                                                 RISE_FALL_TIME_C7STEP,
                                                 RISE_FALL_TIME_C7DEFAULT,
                                                 m_C7,
                                                 RISE_FALL_TIME_C7_THREHSOLD);
                }
                return m_FallTimeC7;
            }
        }

        public CFallTime FallTimeC8
        {
            get
            {
                if (m_FallTimeC8 == null)
                {
                    // C8 fall time, the last of the fall objects.
                    m_FallTimeC8 = new CFallTime(m_coupler,
                                                 RISE_FALL_TIME_C8MAXI,
                                                 RISE_FALL_TIME_C8MINI,
                                                 RISE_FALL_TIME_C8STEP,
                                                 RISE_FALL_TIME_C8DEFAULT,
                                                 m_C8,
                                                 RISE_FALL_TIME_C8_THREHSOLD);
                }
                return m_FallTimeC8;
            }
        }


        #endregion

        #endregion

        #region Functions
        /// <summary>
        /// Get available Pull-Up resistor values
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetPullUpResistorC4C8()
        {
            // Each call returns a new dictionary with two entries: "1.5 kΩ"→1500 and
            // "None"→1000000. PU_RES_C4_C8_DEFAULT is the value of the second entry.
            CExtendedDictionary<string, int> puRes = new CExtendedDictionary<string, int>();
            puRes.Add("1.5 kΩ", 1500);
            puRes.Add("None", 1000000);
            return puRes;
        }

        private CExtendedDictionary<string, int> GetPullUpResistorC7()
        {
            // Three entries: 5000, 20000, and "None" taken from PU_RES_C4_C8_DEFAULT, so this
            // table's "None" value changes if that constant changes. The C7 default of 20000
            // matches the middle entry.
            CExtendedDictionary<string, int> puRes = new CExtendedDictionary<string, int>();
            puRes.Add("5 kΩ", 5000);
            puRes.Add("20 kΩ", 20000);
            puRes.Add("None", PU_RES_C4_C8_DEFAULT);
            return puRes;
        }

        private CExtendedDictionary<string, int> GetPullUpResistorC6()
        {
            // Two entries, 20000 and "None"→1000000. PU_RES_C6_DEFAULT, 1000000, selects the
            // "None" entry.
            CExtendedDictionary<string, int> puRes = new CExtendedDictionary<string, int>();
            puRes.Add("20 kΩ", 20000);
            puRes.Add("None", 1000000);
            return puRes;
        }

        /// <summary>
        /// Get available Clock source values
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetClockSourceValues()
        {
            // Two clock sources, valued 1 and 2. CLOCK_SOURCE_DEFAULT (1) picks the first.
            CExtendedDictionary<string, int> clockSource = new CExtendedDictionary<string, int>();
            clockSource.Add("Internal", 1);
            clockSource.Add("External", 2);
            return clockSource;
        }

        /// <summary>
        /// Get available Default Standard values
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetStandardConfigValues()
        {
            // Three standards, valued 0 to 2 in insertion order. STANDARD_DEFAULT (0) selects the
            // first entry.
            CExtendedDictionary<string, int> standard = new CExtendedDictionary<string, int>();
            standard.Add("ISO", 0);
            standard.Add("EMV", 1);
            standard.Add("GSM", 2);
            return standard;
        }

        /// <summary>
        /// Get available Measurement Mode values
        /// </summary>
        /// <returns></returns>
        private CExtendedDictionary<string, int> GetMeasurementModeValues()
        {
            // Entries are added with value 1 before value 0, so insertion order does not follow
            // numeric order. MEASUREMENT_MODE_DEFAULT (1) selects the first entry added.
            CExtendedDictionary<string, int> measMode = new CExtendedDictionary<string, int>();
            measMode.Add("All Measurements", 1);
            measMode.Add("High Speed Mode", 0);
            return measMode;
        }

        #endregion
    }
}

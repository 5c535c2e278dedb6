/*
 * Builds, on demand, the set of tunable contactless physical parameters for one coupler: carrier,
 * field strength, modulation depths, edge and field rise timings, frame waiting times, Type A
 * pauses and Type B frame timings at four bit rates. The constructor only stores the coupler.
 * Every public property checks its backing field. On the first read it builds a parameter object
 * from that coupler, a maximum, a minimum, a step, a default and a one-element interface array,
 * then caches it so later reads return the same object. The two frame-waiting-time mode properties
 * receive a label-to-code table from GetFwtModeValues in place of numeric limits. No property
 * reads another, so they can be used in any order.
 */
using DALDETIA.Config;
using DALDETIA.Coupler;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler.PhysicalParams
{
    /// <summary>
    /// One backing field per setting, filled lazily by its property. The coupler is set only in the
    /// constructor, so every parameter object built by an instance shares that one coupler.
    /// </summary>
    internal class CMT1PhysicalParamsContactless : CContactLessPhysicalParams
    {
        /// <summary>
        /// The carrier limits sit 1000000 either side of the default in the same unit: 13560000 -
        /// 1000000 = 12560000 and 13560000 + 1000000 = 14560000. With a step of 100 the span holds
        /// (14560000 - 12560000) / 100 = 20000 steps.
        /// </summary>
        private const int FREQ_MAXI = 14560000;
        private const int FREQ_MINI = 12560000;
        private const int FREQ_STEP = 100;
        private const int FREQ_DEFAULT = 13560000;

        /// <summary>
        /// Field strength is a percentage from 1 to 150 in steps of 1. The default of 100 lies
        /// inside the range, and since the minimum is 1, a value of 0 falls below the range handed
        /// to the parameter object.
        /// </summary>
        private const int FIELD_PERCENT_MAXI = 150;
        private const int FIELD_PERCENT_MINI = 1;
        private const int FIELD_PERCENT_STEP = 1;
        private const int FIELD_PERCENT_DEFAULT = 100;

        /// <summary>
        /// Field rise time spans 0 to 5000 with a default of 0 on the lower bound. Three step sizes
        /// are declared. FieldRiseTime passes FIELD_RISE_TIME_1000U_STEP, whose value is 100, which
        /// gives 5000 / 100 = 50 steps above zero.
        /// </summary>
        private const int FIELD_RISE_TIME_MAXI = 5000;
        private const int FIELD_RISE_TIME_MINI = 0;
        private const int FIELD_RISE_TIME_100U_STEP = 10;
        private const int FIELD_RISE_TIME_1000U_STEP = 100;
        private const int FIELD_RISE_TIME_5000U_STEP = 1000;
        private const int FIELD_RISE_TIME_DEFAULT = 0;

        /// <summary>
        /// These limits of 0 to 100 with step 1 are shared by the Type A, Type B and FeliCa
        /// modulation properties. Each of those passes its own default: 100 for A, 10 for B and 12
        /// for FeliCa.
        /// </summary>
        private const int ASK_MODULATION_MAXI = 100;
        private const int ASK_MODULATION_MINI = 0;
        private const int ASK_MODULATION_STEP = 1;
        private const int ASK_MODULATION_DEFAULT = 100;

        /// <summary>
        /// Rise and fall times use the same 0 to 2500 range, step 1 and default 0, so both start at
        /// the lower bound.
        /// </summary>
        private const int RISE_TIME_MAXI = 2500;
        private const int RISE_TIME_MINI = 0;
        private const int RISE_TIME_STEP = 1;
        private const int RISE_TIME_DEFAULT = 0;

        private const int FALL_TIME_MAXI = 2500;
        private const int FALL_TIME_MINI = 0;
        private const int FALL_TIME_STEP = 1;
        private const int FALL_TIME_DEFAULT = 0;

        /// <summary>
        /// The frame waiting time bounds are shared by the Type A, Type B and FeliCa properties.
        /// 32767 is the largest 16-bit signed value. Only the defaults differ: 10 for A, 57 for B
        /// and 2500 for FeliCa.
        /// </summary>
        private const int FWT_MAXI = 32767;
        private const int FWT_MINI = 0;
        private const int FWT_STEP = 1;
        private const int FWT_TYPE_A_DEFAULT = 10;
        private const int FWT_TYPE_B_DEFAULT = 57;
        private const int FWT_TYPE_FELICA_DEFAULT = 2500;

        /// <summary>
        /// Type A pause limits are 100 to 4500 with step 1. All four Type A pause properties pass
        /// these _106 limits, and only the default changes with the rate: 2500, 1250, 650 and 320.
        /// Each step roughly halves the previous value, and all four stay above the minimum of 100.
        /// </summary>
        private const int TYPEA_PAUSE_106_MAXI = 4500;
        private const int TYPEA_PAUSE_106_MINI = 100;
        private const int TYPEA_PAUSE_106_STEP = 1;
        private const int TYPEA_PAUSE_106_DEFAULT = 2500;
        private const int TYPEA_PAUSE_212_DEFAULT = 1250;
        private const int TYPEA_PAUSE_424_DEFAULT = 650;
        private const int TYPEA_PAUSE_848_DEFAULT = 320;

        /// <summary>
        /// This is a second set of Type A modulation limits, 0 to 100 with step 1 and default 100,
        /// matching the values of the shared ASK_MODULATION constants.
        /// </summary>
        private const int TYPEA_ASK_MODULATION_MAXI = 100;
        private const int TYPEA_ASK_MODULATION_MINI = 0;
        private const int TYPEA_ASK_MODULATION_STEP = 1;
        private const int TYPEA_ASK_MODULATION_DEFAULT = 100;

        /// <summary>
        /// AskModulationB pairs this default of 10 with the shared ASK_MODULATION limits of 0 to
        /// 100.
        /// </summary>
        private const int TYPEB_ASK_MODULATION_DEFAULT = 10;

        /// <summary>
        /// The Type B start-of-frame low and high phases share one 0 to 32767 range. Each default
        /// halves as the rate in its name doubles: low is 1280, 640, 320, 160 and high is 256, 128,
        /// 64, 32. At every rate the low default is five times the high one, for example 1280 = 5 x
        /// 256 and 160 = 5 x 32.
        /// </summary>
        private const int TYPE_B_SOF_MAXI = 32767;
        private const int TYPE_B_SOF_MINI = 0;
        private const int TYPE_B_SOF_STEP = 1;
        private const int TYPE_B_SOF_LOW_106_DEFAULT = 1280;
        private const int TYPE_B_SOF_LOW_212_DEFAULT = 640;
        private const int TYPE_B_SOF_LOW_424_DEFAULT = 320;
        private const int TYPE_B_SOF_LOW_848_DEFAULT = 160;
        private const int TYPE_B_SOF_HIGH_106_DEFAULT = 256;
        private const int TYPE_B_SOF_HIGH_212_DEFAULT = 128;
        private const int TYPE_B_SOF_HIGH_424_DEFAULT = 64;
        private const int TYPE_B_SOF_HIGH_848_DEFAULT = 32;

        /// <summary>
        /// Per-bit limits are 0 to 255, the range of one unsigned byte. The same four defaults,
        /// 128, 64, 32 and 16, serve the start bit, bits 0 to 7 and the stop bit at the matching
        /// rate, so 128 at 106 halves down to 16 at 848.
        /// </summary>
        private const int TYPE_B_BIT_MAXI = 255;
        private const int TYPE_B_BIT_MINI = 0;
        private const int TYPE_B_BIT_STEP = 1;
        private const int TYPE_B_BIT_106_DEFAULT = 128;
        private const int TYPE_B_BIT_212_DEFAULT = 64;
        private const int TYPE_B_BIT_424_DEFAULT = 32;
        private const int TYPE_B_BIT_848_DEFAULT = 16;

        /// <summary>
        /// The EGT defaults equal the per-bit defaults, 128 at 106 down to 16 at 848, but EGT uses
        /// the wider 0 to 32767 range in place of 0 to 255.
        /// </summary>
        private const int TYPE_B_EGT_MAXI = 32767;
        private const int TYPE_B_EGT_MINI = 0;
        private const int TYPE_B_EGT_STEP = 1;
        private const int TYPE_B_EGT_106_DEFAULT = 128;
        private const int TYPE_B_EGT_212_DEFAULT = 64;
        private const int TYPE_B_EGT_424_DEFAULT = 32;
        private const int TYPE_B_EGT_848_DEFAULT = 16;

        /// <summary>
        /// The end-of-frame defaults equal the start-of-frame low defaults at each rate, from 1280
        /// at 106 down to 160 at 848, within 0 to 32767.
        /// </summary>
        private const int TYPE_B_EOF_MAXI = 32767;
        private const int TYPE_B_EOF_MINI = 0;
        private const int TYPE_B_EOF_STEP = 1;
        private const int TYPE_B_EOF_106_DEFAULT = 1280;
        private const int TYPE_B_EOF_212_DEFAULT = 640;
        private const int TYPE_B_EOF_424_DEFAULT = 320;
        private const int TYPE_B_EOF_848_DEFAULT = 160;

        /// <summary>
        /// Vicinity modulation has its own limits. They are numerically the same as the shared 0 to
        /// 100 with step 1, and the default is 10.
        /// </summary>
        private const int TYPE_VICINITY_ASK_MODULATION_MAXI = 100;
        private const int TYPE_VICINITY_ASK_MODULATION_MINI = 0;
        private const int TYPE_VICINITY_ASK_MODULATION_STEP = 1;
        private const int TYPE_VICINITY_ASK_MODULATION_DEFAULT = 10;

        /// <summary>
        /// Vicinity pause spans 500 to 9440 with step 1. The default equals the maximum, so
        /// starting from the default the value can only be lowered.
        /// </summary>
        private const int TYPE_VICINITY_PAUSE_MAXI = 9440;
        private const int TYPE_VICINITY_PAUSE_MINI = 500;
        private const int TYPE_VICINITY_PAUSE_STEP = 1;
        private const int TYPE_VICINITY_PAUSE_DEFAULT = 9440;

        /// <summary>
        /// These are the base codes for the two label tables at the end of the class. The separated
        /// receive table starts at 1 and the frame-waiting-time mode table starts at 0, and in each
        /// table the second entry adds 1 to the base.
        /// </summary>
        private const int DEFAUT_SEPARATED_RX_MODE = 1;
        private const int DEFAUT_FWT_MODE = 0;

        /// <summary>
        /// AskModulationFelica combines this default of 12 with the shared 0 to 100 modulation
        /// limits.
        /// </summary>
        private const int TYPE_FELICA_ASK_MODULATION_DEFAULT = 12;

        /// <summary>
        /// Each one-element array tags the parameter objects built with it by interface. Carrier,
        /// field strength, field rise, rise and fall times use Antenna, and the others use their
        /// card type. A field initializer creates each array once per instance, and that same array
        /// instance is passed to every parameter of its group.
        /// </summary>
        private EConfigInterface[] m_GeneralConfig = { EConfigInterface.Antenna };
        private EConfigInterface[] m_TypeAConfig = { EConfigInterface.TypeA };
        private EConfigInterface[] m_TypeBConfig = { EConfigInterface.TypeB };
        private EConfigInterface[] m_FelicaConfig = { EConfigInterface.Felica };
        private EConfigInterface[] m_VicinityConfig = { EConfigInterface.Vicinity };

        /// <summary>
        /// These backing fields stay null until their property is first read. This class never
        /// resets them to null, so the object built at that point is returned for the rest of the
        /// instance's life.
        /// </summary>
        private CFieldStrength m_FieldStrength;
        private CCarrier m_CarrierFrequency;
        private CAskModulationA m_AskModulationA;
        private CAskModulationB m_AskModulationB;
        private CAskModulationFelica m_AskModulationFelica;
        private CRiseTimeC m_RiseTimeC;
        private CFallTimeC m_FallTimeC;
        private CFieldRiseTime m_FieldRiseTime;
        private CFwtA m_FwtA;
        private CFwtB m_FwtB;
        private CFwtFelica m_FwtFelica;
        private CFwtAMode m_FwtAMode;
        private CFwtBMode m_FwtBMode;
        private CTypeAPause106 m_TypeAPause106;
        private CTypeAPause212 m_TypeAPause212;
        private CTypeAPause424 m_TypeAPause424;
        private CTypeAPause848 m_TypeAPause848;
        private CTypeBSofLow106 m_TypeBSofLow106;
        private CTypeBSofLow212 m_TypeBSofLow212;
        private CTypeBSofLow424 m_TypeBSofLow424;
        private CTypeBSofLow848 m_TypeBSofLow848;
        private CTypeBSofHigh106 m_TypeBSofHigh106;
        private CTypeBSofHigh212 m_TypeBSofHigh212;
        private CTypeBSofHigh424 m_TypeBSofHigh424;
        private CTypeBSofHigh848 m_TypeBSofHigh848;
        private CTypeBStartBit106 m_TypeBStartBit106;
        private CTypeBStartBit212 m_TypeBStartBit212;
        private CTypeBStartBit424 m_TypeBStartBit424;
        private CTypeBStartBit848 m_TypeBStartBit848;
        /// <summary>
        /// The Type B data bit fields follow the pattern m_TypeBit&lt;n&gt;_&lt;rate&gt;: one field
        /// for each bit 0 to 7 at rates 106, 212, 424 and 848, 32 fields in all.
        /// </summary>
        private CTypeBBit0106 m_TypeBit0_106;
        private CTypeBBit0212 m_TypeBit0_212;
        private CTypeBBit0424 m_TypeBit0_424;
        private CTypeBBit0848 m_TypeBit0_848;
        private CTypeBBit1106 m_TypeBit1_106;
        private CTypeBBit1212 m_TypeBit1_212;
        private CTypeBBit1424 m_TypeBit1_424;
        private CTypeBBit1848 m_TypeBit1_848;
        private CTypeBBit2106 m_TypeBit2_106;
        private CTypeBBit2212 m_TypeBit2_212;
        private CTypeBBit2424 m_TypeBit2_424;
        private CTypeBBit2848 m_TypeBit2_848;
        private CTypeBBit3106 m_TypeBit3_106;
        private CTypeBBit3212 m_TypeBit3_212;
        private CTypeBBit3424 m_TypeBit3_424;
        private CTypeBBit3848 m_TypeBit3_848;
        private CTypeBBit4106 m_TypeBit4_106;
        private CTypeBBit4212 m_TypeBit4_212;
        private CTypeBBit4424 m_TypeBit4_424;
        private CTypeBBit4848 m_TypeBit4_848;
        private CTypeBBit5106 m_TypeBit5_106;
        private CTypeBBit5212 m_TypeBit5_212;
        private CTypeBBit5424 m_TypeBit5_424;
        private CTypeBBit5848 m_TypeBit5_848;
        private CTypeBBit6106 m_TypeBit6_106;
        private CTypeBBit6212 m_TypeBit6_212;
        private CTypeBBit6424 m_TypeBit6_424;
        private CTypeBBit6848 m_TypeBit6_848;
        private CTypeBBit7106 m_TypeBit7_106;
        private CTypeBBit7212 m_TypeBit7_212;
        private CTypeBBit7424 m_TypeBit7_424;
        private CTypeBBit7848 m_TypeBit7_848;
        private CTypeBStopBit106 m_TypeBStopBit_106;
        private CTypeBStopBit212 m_TypeBStopBit_212;
        private CTypeBStopBit424 m_TypeBStopBit_424;
        private CTypeBStopBit848 m_TypeBStopBit_848;
        private CTypeBEgt106 m_TypeBEgt_106;
        private CTypeBEgt212 m_TypeBEgt_212;
        private CTypeBEgt424 m_TypeBEgt_424;
        private CTypeBEgt848 m_TypeBEgt_848;
        private CTypeBEof106 m_TypeBEof_106;
        private CTypeBEof212 m_TypeBEof_212;
        private CTypeBEof424 m_TypeBEof_424;
        private CTypeBEof848 m_TypeBEof_848;

        /// <summary>
        /// This coupler is handed to every parameter object when it is created. It is assigned once
        /// in the constructor and never replaced.
        /// </summary>
        private ICoupler m_coupler;
        /// <summary>
        /// This is the backing field of AskModulationVicinity, and it follows the same
        /// null-until-first-read rule as the m_ fields.
        /// </summary>
        private CAskModulationVicinity _AskModulationVicinity;

        /// <summary>
        /// The constructor stores the coupler and nothing else. No parameter object exists until
        /// its property is read, so whatever coupler is given here, including null, reaches a
        /// parameter object only at that first read.
        /// </summary>
        internal CMT1PhysicalParamsContactless(ICoupler coupler)
        {
            m_coupler = coupler;
        }

        /// <summary>
        /// Built on the first read with limits 1 to 150, step 1, default 100 and the Antenna array.
        /// Every later read returns the cached object, so any state it holds carries over between
        /// reads.
        /// </summary>
        public CFieldStrength FieldStrength
        {
            get
            {
                if (m_FieldStrength == null)
                {
                    m_FieldStrength = new CFieldStrength(m_coupler, FIELD_PERCENT_MAXI, FIELD_PERCENT_MINI, FIELD_PERCENT_STEP, FIELD_PERCENT_DEFAULT, m_GeneralConfig);
                }

                return m_FieldStrength;
            }
        }

        /// <summary>
        /// Created once with the 12560000 to 14560000 range, steps of 100 and default 13560000. It
        /// is tagged with the Antenna array, like field strength, field rise, rise and fall times.
        /// </summary>
        public CCarrier CarrierFrequency
        {
            get
            {
                if (m_CarrierFrequency == null)
                {
                    m_CarrierFrequency = new CCarrier(m_coupler, FREQ_MAXI, FREQ_MINI, FREQ_STEP, FREQ_DEFAULT, m_GeneralConfig);
                }

                return m_CarrierFrequency;
            }
        }

        /// <summary>
        /// Uses the shared 0 to 100 modulation limits with the Type B default of 10 and the TypeB
        /// array, so its default sits at one tenth of the range.
        /// </summary>
        public CAskModulationB AskModulationB
        {
            get
            {
                if (m_AskModulationB == null)
                {
                    m_AskModulationB = new CAskModulationB(m_coupler, ASK_MODULATION_MAXI, ASK_MODULATION_MINI, ASK_MODULATION_STEP, TYPEB_ASK_MODULATION_DEFAULT, m_TypeBConfig);
                }

                return m_AskModulationB;
            }
        }

        /// <summary>
        /// Same limits as AskModulationB, but the default is ASK_MODULATION_DEFAULT, 100, which
        /// places Type A at the top of its range by default.
        /// </summary>
        public CAskModulationA AskModulationA
        {
            get
            {
                if (m_AskModulationA == null)
                {
                    m_AskModulationA = new CAskModulationA(m_coupler, ASK_MODULATION_MAXI, ASK_MODULATION_MINI, ASK_MODULATION_STEP, ASK_MODULATION_DEFAULT, m_TypeAConfig);
                }

                return m_AskModulationA;
            }
        }

        /// <summary>
        /// Shares the general modulation limits and takes the FeliCa default of 12 and the Felica
        /// array.
        /// </summary>
        public CAskModulationFelica AskModulationFelica
        {
            get
            {
                if (m_AskModulationFelica == null)
                {
                    m_AskModulationFelica = new CAskModulationFelica(m_coupler, ASK_MODULATION_MAXI, ASK_MODULATION_MINI,
                                                                     ASK_MODULATION_STEP, TYPE_FELICA_ASK_MODULATION_DEFAULT, m_FelicaConfig);
                }

                return m_AskModulationFelica;
            }
        }

        /// <summary>
        /// The only modulation property that draws on the TYPE_VICINITY limits, with default 10 and
        /// the Vicinity array.
        /// </summary>
        public CAskModulationVicinity AskModulationVicinity
        {
            get
            {
                if (_AskModulationVicinity == null)
                {
                    _AskModulationVicinity = new CAskModulationVicinity(m_coupler, TYPE_VICINITY_ASK_MODULATION_MAXI,
                                                                        TYPE_VICINITY_ASK_MODULATION_MINI, TYPE_VICINITY_ASK_MODULATION_STEP,
                                                                        TYPE_VICINITY_ASK_MODULATION_DEFAULT, m_VicinityConfig);
                }

                return _AskModulationVicinity;
            }
        }

        /// <summary>
        /// Uses 0 to 2500, step 1, default 0 and the Antenna array, and gets its own cached object
        /// separate from FallTime despite the identical numbers.
        /// </summary>
        public CRiseTimeC RiseTime
        {
            get
            {
                if (m_RiseTimeC == null)
                {
                    m_RiseTimeC = new CRiseTimeC(m_coupler, RISE_TIME_MAXI, RISE_TIME_MINI, RISE_TIME_STEP, RISE_TIME_DEFAULT, m_GeneralConfig);
                }

                return m_RiseTimeC;
            }
        }

        /// <summary>
        /// A mirror of RiseTime built from the FALL_TIME constants. It is a separate object, so the
        /// two settings do not share state.
        /// </summary>
        public CFallTimeC FallTime
        {
            get
            {
                if (m_FallTimeC == null)
                {
                    m_FallTimeC = new CFallTimeC(m_coupler, FALL_TIME_MAXI, FALL_TIME_MINI, FALL_TIME_STEP, FALL_TIME_DEFAULT, m_GeneralConfig);
                }

                return m_FallTimeC;
            }
        }

        /// <summary>
        /// Built with range 0 to 5000, default 0, and a step of 100 taken from
        /// FIELD_RISE_TIME_1000U_STEP. The other two declared step sizes, 10 and 1000, are not
        /// passed here.
        /// </summary>
        public CFieldRiseTime FieldRiseTime
        {
            get
            {
                if (m_FieldRiseTime == null)
                {
                    m_FieldRiseTime = new CFieldRiseTime(m_coupler, FIELD_RISE_TIME_MAXI, FIELD_RISE_TIME_MINI, FIELD_RISE_TIME_1000U_STEP,
                                                         FIELD_RISE_TIME_DEFAULT, m_GeneralConfig);
                }

                return m_FieldRiseTime;
            }
        }

        /// <summary>
        /// Frame waiting time for Type A over 0 to 32767 with default 10, tagged with the TypeA
        /// array.
        /// </summary>
        public CFwtA FwtA
        {
            get
            {
                if (m_FwtA == null)
                {
                    m_FwtA = new CFwtA(m_coupler, FWT_MAXI, FWT_MINI, FWT_STEP, FWT_TYPE_A_DEFAULT, m_TypeAConfig);
                }

                return m_FwtA;
            }
        }

        /// <summary>
        /// Same limits as FwtA, with the Type B default of 57 and the TypeB array.
        /// </summary>
        public CFwtB FwtB
        {
            get
            {
                if (m_FwtB == null)
                {
                    m_FwtB = new CFwtB(m_coupler, FWT_MAXI, FWT_MINI, FWT_STEP, FWT_TYPE_B_DEFAULT, m_TypeBConfig);
                }

                return m_FwtB;
            }
        }

        /// <summary>
        /// Same limits again, with the FeliCa default of 2500 and the Felica array.
        /// </summary>
        public CFwtFelica FwtFelica
        {
            get
            {
                if (m_FwtFelica == null)
                {
                    m_FwtFelica = new CFwtFelica(m_coupler, FWT_MAXI, FWT_MINI, FWT_STEP, FWT_TYPE_FELICA_DEFAULT, m_FelicaConfig);
                }

                return m_FwtFelica;
            }
        }

        /// <summary>
        /// Gets a label table instead of numeric limits. GetFwtModeValues runs inside this getter,
        /// so this object receives its own new table. The default of 0 is the code of the "ISO
        /// 14443" entry.
        /// </summary>
        public CFwtAMode FwtAMode
        {
            get
            {
                if (m_FwtAMode == null)
                {
                    m_FwtAMode = new CFwtAMode(m_coupler, GetFwtModeValues(), DEFAUT_FWT_MODE, m_TypeAConfig);
                }

                return m_FwtAMode;
            }
        }

        /// <summary>
        /// Built like FwtAMode, with the same default of 0 and an equal but separate table from
        /// another GetFwtModeValues call, tagged with the TypeB array.
        /// </summary>
        public CFwtBMode FwtBMode
        {
            get
            {
                if (m_FwtBMode == null)
                {
                    m_FwtBMode = new CFwtBMode(m_coupler, GetFwtModeValues(), DEFAUT_FWT_MODE, m_TypeBConfig);
                }

                return m_FwtBMode;
            }
        }

        /// <summary>
        /// The 106 Type A pause: 100 to 4500, step 1, default 2500, which lies near the middle of
        /// the range.
        /// </summary>
        public CTypeAPause106 TypeAPause106
        {
            get
            {
                if (m_TypeAPause106 == null)
                {
                    m_TypeAPause106 = new CTypeAPause106(m_coupler, TYPEA_PAUSE_106_MAXI, TYPEA_PAUSE_106_MINI, TYPEA_PAUSE_106_STEP, TYPEA_PAUSE_106_DEFAULT, m_TypeAConfig);
                }

                return m_TypeAPause106;
            }
        }

        /// <summary>
        /// The 212 pause reuses the _106 limits of 100 to 4500 and takes the default 1250, half of
        /// the 106 default.
        /// </summary>
        public CTypeAPause212 TypeAPause212
        {
            get
            {
                if (m_TypeAPause212 == null)
                {
                    m_TypeAPause212 = new CTypeAPause212(m_coupler, TYPEA_PAUSE_106_MAXI, TYPEA_PAUSE_106_MINI, TYPEA_PAUSE_106_STEP, TYPEA_PAUSE_212_DEFAULT, m_TypeAConfig);
                }

                return m_TypeAPause212;
            }
        }

        /// <summary>
        /// Same limits, default 650, roughly half the 212 default.
        /// </summary>
        public CTypeAPause424 TypeAPause424
        {
            get
            {
                if (m_TypeAPause424 == null)
                {
                    m_TypeAPause424 = new CTypeAPause424(m_coupler, TYPEA_PAUSE_106_MAXI, TYPEA_PAUSE_106_MINI, TYPEA_PAUSE_106_STEP, TYPEA_PAUSE_424_DEFAULT, m_TypeAConfig);
                }

                return m_TypeAPause424;
            }
        }

        /// <summary>
        /// Same limits, default 320, which is still above the minimum of 100 by 220.
        /// </summary>
        public CTypeAPause848 TypeAPause848
        {
            get
            {
                if (m_TypeAPause848 == null)
                {
                    m_TypeAPause848 = new CTypeAPause848(m_coupler, TYPEA_PAUSE_106_MAXI, TYPEA_PAUSE_106_MINI, TYPEA_PAUSE_106_STEP, TYPEA_PAUSE_848_DEFAULT, m_TypeAConfig);
                }

                return m_TypeAPause848;
            }
        }

        /// <summary>
        /// The start-of-frame low phase at 106, with default 1280 out of 0 to 32767.
        /// </summary>
        public CTypeBSofLow106 TypeBSofLow106
        {
            get
            {
                if (m_TypeBSofLow106 == null)
                {
                    m_TypeBSofLow106 = new CTypeBSofLow106(m_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_LOW_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBSofLow106;
            }
        }

        /// <summary>
        /// At 212 the low default is 640, half of the 106 value.
        /// </summary>
        public CTypeBSofLow212 TypeBSofLow212
        {
            get
            {
                if (m_TypeBSofLow212 == null)
                {
                    m_TypeBSofLow212 = new CTypeBSofLow212(m_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_LOW_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBSofLow212;
            }
        }

        /// <summary>
        /// At 424 the low default is 320.
        /// </summary>
        public CTypeBSofLow424 TypeBSofLow424
        {
            get
            {
                if (m_TypeBSofLow424 == null)
                {
                    m_TypeBSofLow424 = new CTypeBSofLow424(m_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_LOW_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBSofLow424;
            }
        }

        /// <summary>
        /// At 848 the low default is 160, still five times the matching high default of 32.
        /// </summary>
        public CTypeBSofLow848 TypeBSofLow848
        {
            get
            {
                if (m_TypeBSofLow848 == null)
                {
                    m_TypeBSofLow848 = new CTypeBSofLow848(m_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_LOW_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBSofLow848;
            }
        }

        /// <summary>
        /// The start-of-frame high phase at 106, with default 256, one fifth of the matching low
        /// default.
        /// </summary>
        public CTypeBSofHigh106 TypeBSofHigh106
        {
            get
            {
                if (m_TypeBSofHigh106 == null)
                {
                    m_TypeBSofHigh106 = new CTypeBSofHigh106(m_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_HIGH_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBSofHigh106;
            }
        }

        /// <summary>
        /// At 212 the high default is 128.
        /// </summary>
        public CTypeBSofHigh212 TypeBSofHigh212
        {
            get
            {
                if (m_TypeBSofHigh212 == null)
                {
                    m_TypeBSofHigh212 = new CTypeBSofHigh212(m_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_HIGH_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBSofHigh212;
            }
        }

        /// <summary>
        /// At 424 the high default is 64.
        /// </summary>
        public CTypeBSofHigh424 TypeBSofHigh424
        {
            get
            {
                if (m_TypeBSofHigh424 == null)
                {
                    m_TypeBSofHigh424 = new CTypeBSofHigh424(m_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_HIGH_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBSofHigh424;
            }
        }

        /// <summary>
        /// At 848 the high default is 32, the smallest of the start-of-frame defaults.
        /// </summary>
        public CTypeBSofHigh848 TypeBSofHigh848
        {
            get
            {
                if (m_TypeBSofHigh848 == null)
                {
                    m_TypeBSofHigh848 = new CTypeBSofHigh848(m_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_HIGH_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBSofHigh848;
            }
        }

        /// <summary>
        /// Exposed as TypeBSofStartBit106 while it builds a CTypeBStartBit106. Its limits are 0 to
        /// 255 with default 128.
        /// </summary>
        public CTypeBStartBit106 TypeBSofStartBit106
        {
            get
            {
                if (m_TypeBStartBit106 == null)
                {
                    m_TypeBStartBit106 = new CTypeBStartBit106(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBStartBit106;
            }
        }

        /// <summary>
        /// The start bit at 212, with default 64.
        /// </summary>
        public CTypeBStartBit212 TypeBSofStartBit212
        {
            get
            {
                if (m_TypeBStartBit212 == null)
                {
                    m_TypeBStartBit212 = new CTypeBStartBit212(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBStartBit212;
            }
        }

        /// <summary>
        /// The start bit at 424, with default 32.
        /// </summary>
        public CTypeBStartBit424 TypeBSofStartBit424
        {
            get
            {
                if (m_TypeBStartBit424 == null)
                {
                    m_TypeBStartBit424 = new CTypeBStartBit424(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBStartBit424;
            }
        }

        /// <summary>
        /// The start bit at 848, with default 16.
        /// </summary>
        public CTypeBStartBit848 TypeBSofStartBit848
        {
            get
            {
                if (m_TypeBStartBit848 == null)
                {
                    m_TypeBStartBit848 = new CTypeBStartBit848(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBStartBit848;
            }
        }

        /// <summary>
        /// Bit 0 at 106 has the same 0 to 255 limits and default of 128 as the start bit at that
        /// rate. Only the constructed type differs.
        /// </summary>
        public CTypeBBit0106 TypeBBit0106
        {
            get
            {
                if (m_TypeBit0_106 == null)
                {
                    m_TypeBit0_106 = new CTypeBBit0106(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit0_106;
            }
        }

        /// <summary>
        /// Bit 0 at 212, with default 64.
        /// </summary>
        public CTypeBBit0212 TypeBBit0212
        {
            get
            {
                if (m_TypeBit0_212 == null)
                {
                    m_TypeBit0_212 = new CTypeBBit0212(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit0_212;
            }
        }

        /// <summary>
        /// Bit 0 at 424, with default 32.
        /// </summary>
        public CTypeBBit0424 TypeBBit0424
        {
            get
            {
                if (m_TypeBit0_424 == null)
                {
                    m_TypeBit0_424 = new CTypeBBit0424(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit0_424;
            }
        }

        /// <summary>
        /// Bit 0 at 848, with default 16.
        /// </summary>
        public CTypeBBit0848 TypeBBit0848
        {
            get
            {
                if (m_TypeBit0_848 == null)
                {
                    m_TypeBit0_848 = new CTypeBBit0848(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit0_848;
            }
        }

        /// <summary>
        /// Bits 1 to 7 repeat the bit 0 pattern. Each rate gets its own object with default 128,
        /// 64, 32 or 16, so a value set on one bit stays with that bit's object.
        /// </summary>
        public CTypeBBit1106 TypeBBit1106
        {
            get
            {
                if (m_TypeBit1_106 == null)
                {
                    m_TypeBit1_106 = new CTypeBBit1106(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit1_106;
            }
        }

        public CTypeBBit1212 TypeBBit1212
        {
            get
            {
                if (m_TypeBit1_212 == null)
                {
                    m_TypeBit1_212 = new CTypeBBit1212(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit1_212;
            }
        }


        public CTypeBBit1424 TypeBBit1424
        {
            get
            {
                if (m_TypeBit1_424 == null)
                {
                    m_TypeBit1_424 = new CTypeBBit1424(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit1_424;
            }
        }

        public CTypeBBit1848 TypeBBit1848
        {
            get
            {
                if (m_TypeBit1_848 == null)
                {
                    m_TypeBit1_848 = new CTypeBBit1848(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit1_848;
            }
        }

        /// <summary>
        /// Bit 2 follows the same defaults by rate as bits 0 and 1.
        /// </summary>
        public CTypeBBit2106 TypeBBit2106
        {
            get
            {
                if (m_TypeBit2_106 == null)
                {
                    m_TypeBit2_106 = new CTypeBBit2106(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit2_106;
            }
        }

        public CTypeBBit2212 TypeBBit2212
        {
            get
            {
                if (m_TypeBit2_212 == null)
                {
                    m_TypeBit2_212 = new CTypeBBit2212(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit2_212;
            }
        }

        public CTypeBBit2424 TypeBBit2424
        {
            get
            {
                if (m_TypeBit2_424 == null)
                {
                    m_TypeBit2_424 = new CTypeBBit2424(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit2_424;
            }
        }

        public CTypeBBit2848 TypeBBit2848
        {
            get
            {
                if (m_TypeBit2_848 == null)
                {
                    m_TypeBit2_848 = new CTypeBBit2848(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit2_848;
            }
        }

        /// <summary>
        /// Bit 3 at 106, with default 128.
        /// </summary>
        public CTypeBBit3106 TypeBBit3106
        {
            get
            {
                if (m_TypeBit3_106 == null)
                {
                    m_TypeBit3_106 = new CTypeBBit3106(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit3_106;
            }
        }

        public CTypeBBit3212 TypeBBit3212
        {
            get
            {
                if (m_TypeBit3_212 == null)
                {
                    m_TypeBit3_212 = new CTypeBBit3212(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit3_212;
            }
        }

        public CTypeBBit3424 TypeBBit3424
        {
            get
            {
                if (m_TypeBit3_424 == null)
                {
                    m_TypeBit3_424 = new CTypeBBit3424(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit3_424;
            }
        }


        public CTypeBBit3848 TypeBBit3848
        {
            get
            {
                if (m_TypeBit3_848 == null)
                {
                    m_TypeBit3_848 = new CTypeBBit3848(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit3_848;
            }
        }

        /// <summary>
        /// Bit 4 at 106, with default 128.
        /// </summary>
        public CTypeBBit4106 TypeBBit4106
        {
            get
            {
                if (m_TypeBit4_106 == null)
                {
                    m_TypeBit4_106 = new CTypeBBit4106(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit4_106;
            }
        }

        public CTypeBBit4212 TypeBBit4212
        {
            get
            {
                if (m_TypeBit4_212 == null)
                {
                    m_TypeBit4_212 = new CTypeBBit4212(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit4_212;
            }
        }

        public CTypeBBit4424 TypeBBit4424
        {
            get
            {
                if (m_TypeBit4_424 == null)
                {
                    m_TypeBit4_424 = new CTypeBBit4424(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit4_424;
            }
        }


        public CTypeBBit4848 TypeBBit4848
        {
            get
            {
                if (m_TypeBit4_848 == null)
                {
                    m_TypeBit4_848 = new CTypeBBit4848(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit4_848;
            }
        }

        /// <summary>
        /// Bit 5 at 106, with default 128.
        /// </summary>
        public CTypeBBit5106 TypeBBit5106
        {
            get
            {
                if (m_TypeBit5_106 == null)
                {
                    m_TypeBit5_106 = new CTypeBBit5106(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit5_106;
            }
        }

        public CTypeBBit5212 TypeBBit5212
        {
            get
            {
                if (m_TypeBit5_212 == null)
                {
                    m_TypeBit5_212 = new CTypeBBit5212(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit5_212;
            }
        }

        public CTypeBBit5424 TypeBBit5424
        {
            get
            {
                if (m_TypeBit5_424 == null)
                {
                    m_TypeBit5_424 = new CTypeBBit5424(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit5_424;
            }
        }

        public CTypeBBit5848 TypeBBit5848
        {
            get
            {
                if (m_TypeBit5_848 == null)
                {
                    m_TypeBit5_848 = new CTypeBBit5848(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit5_848;
            }
        }

        /// <summary>
        /// Bit 6 at 106, with default 128.
        /// </summary>
        public CTypeBBit6106 TypeBBit6106
        {
            get
            {
                if (m_TypeBit6_106 == null)
                {
                    m_TypeBit6_106 = new CTypeBBit6106(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit6_106;
            }
        }

        public CTypeBBit6212 TypeBBit6212
        {
            get
            {
                if (m_TypeBit6_212 == null)
                {
                    m_TypeBit6_212 = new CTypeBBit6212(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit6_212;
            }
        }

        public CTypeBBit6424 TypeBBit6424
        {
            get
            {
                if (m_TypeBit6_424 == null)
                {
                    m_TypeBit6_424 = new CTypeBBit6424(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit6_424;
            }
        }

        public CTypeBBit6848 TypeBBit6848
        {
            get
            {
                if (m_TypeBit6_848 == null)
                {
                    m_TypeBit6_848 = new CTypeBBit6848(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit6_848;
            }
        }

        /// <summary>
        /// Bit 7 at 106 is the last data bit, with default 128, after which come the stop bits.
        /// </summary>
        public CTypeBBit7106 TypeBBit7106
        {
            get
            {
                if (m_TypeBit7_106 == null)
                {
                    m_TypeBit7_106 = new CTypeBBit7106(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit7_106;
            }
        }

        public CTypeBBit7212 TypeBBit7212
        {
            get
            {
                if (m_TypeBit7_212 == null)
                {
                    m_TypeBit7_212 = new CTypeBBit7212(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit7_212;
            }
        }

        public CTypeBBit7424 TypeBBit7424
        {
           get
            {
                if (m_TypeBit7_424 == null)
                {
                    m_TypeBit7_424 = new CTypeBBit7424(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit7_424;
            }
        }

        public CTypeBBit7848 TypeBBit7848
        { 
            get
            {
                if (m_TypeBit7_848 == null)
                {
                    m_TypeBit7_848 = new CTypeBBit7848(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBit7_848;
            }
        }

        /// <summary>
        /// Exposed as TypeBSofStopBit106 while it builds a CTypeBStopBit106. It uses the per-bit
        /// limits of 0 to 255 and default 128.
        /// </summary>
        public CTypeBStopBit106 TypeBSofStopBit106
        {
            get
            {
                if (m_TypeBStopBit_106 == null)
                {
                    m_TypeBStopBit_106 = new CTypeBStopBit106(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBStopBit_106;
            }
        }

        public CTypeBStopBit212 TypeBSofStopBit212
        {
            get
            {
                if (m_TypeBStopBit_212 == null)
                {
                    m_TypeBStopBit_212 = new CTypeBStopBit212(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBStopBit_212;
            }
        }

        public CTypeBStopBit424 TypeBSofStopBit424
        {
            get
            {
                if (m_TypeBStopBit_424 == null)
                {
                    m_TypeBStopBit_424 = new CTypeBStopBit424(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBStopBit_424;
            }
        }

        /// <summary>
        /// The stop bit at 848, with default 16.
        /// </summary>
        public CTypeBStopBit848 TypeBSofStopBit848
        {
            get
            {
                if (m_TypeBStopBit_848 == null)
                {
                    m_TypeBStopBit_848 = new CTypeBStopBit848(m_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBStopBit_848;
            }
        }

        /// <summary>
        /// Exposed as TypeBSofEgt106 and built from the EGT constants: 0 to 32767 with default 128.
        /// </summary>
        public CTypeBEgt106 TypeBSofEgt106
        {
            get
            {
                if (m_TypeBEgt_106 == null)
                {
                    m_TypeBEgt_106 = new CTypeBEgt106(m_coupler, TYPE_B_EGT_MAXI, TYPE_B_EGT_MINI, TYPE_B_EGT_STEP, TYPE_B_EGT_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBEgt_106;
            }
        }

        public CTypeBEgt212 TypeBSofEgt212
        {
            get
            {
                if (m_TypeBEgt_212 == null)
                {
                    m_TypeBEgt_212 = new CTypeBEgt212(m_coupler, TYPE_B_EGT_MAXI, TYPE_B_EGT_MINI, TYPE_B_EGT_STEP, TYPE_B_EGT_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBEgt_212;
            }
        }

        public CTypeBEgt424 TypeBSofEgt424
        {
            get
            {
                if (m_TypeBEgt_424 == null)
                {
                    m_TypeBEgt_424 = new CTypeBEgt424(m_coupler, TYPE_B_EGT_MAXI, TYPE_B_EGT_MINI, TYPE_B_EGT_STEP, TYPE_B_EGT_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBEgt_424;
            }
        }

        /// <summary>
        /// EGT at 848, with default 16.
        /// </summary>
        public CTypeBEgt848 TypeBSofEgt848
        {
            get
            {
                if (m_TypeBEgt_848 == null)
                {
                    m_TypeBEgt_848 = new CTypeBEgt848(m_coupler, TYPE_B_EGT_MAXI, TYPE_B_EGT_MINI, TYPE_B_EGT_STEP, TYPE_B_EGT_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBEgt_848;
            }
        }

        /// <summary>
        /// Exposed as TypeBSofEof106 and built from the EOF constants: 0 to 32767 with default
        /// 1280.
        /// </summary>
        public CTypeBEof106 TypeBSofEof106
        {
            get
            {
                if (m_TypeBEof_106 == null)
                {
                    m_TypeBEof_106 = new CTypeBEof106(m_coupler, TYPE_B_EOF_MAXI, TYPE_B_EOF_MINI, TYPE_B_EOF_STEP, TYPE_B_EOF_106_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBEof_106;
            }
        }

        public CTypeBEof212 TypeBSofEof212
        {
            get
            {
                if (m_TypeBEof_212 == null)
                {
                    m_TypeBEof_212 = new CTypeBEof212(m_coupler, TYPE_B_EOF_MAXI, TYPE_B_EOF_MINI, TYPE_B_EOF_STEP, TYPE_B_EOF_212_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBEof_212;
            }
        }

        public CTypeBEof424 TypeBSofEof424
        {
            get
            {
                if (m_TypeBEof_424 == null)
                {
                    m_TypeBEof_424 = new CTypeBEof424(m_coupler, TYPE_B_EOF_MAXI, TYPE_B_EOF_MINI, TYPE_B_EOF_STEP, TYPE_B_EOF_424_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBEof_424;
            }
        }

        /// <summary>
        /// EOF at 848, with default 160. This is the last lazily built parameter of the class.
        /// </summary>
        public CTypeBEof848 TypeBSofEof848
        {
            get
            {
                if (m_TypeBEof_848 == null)
                {
                    m_TypeBEof_848 = new CTypeBEof848(m_coupler, TYPE_B_EOF_MAXI, TYPE_B_EOF_MINI, TYPE_B_EOF_STEP, TYPE_B_EOF_848_DEFAULT, m_TypeBConfig);
                }

                return m_TypeBEof_848;
            }
        }

        /// <summary>
        /// Each call returns a new two-entry table that maps "Deactivated" to 1 and "Activated" to
        /// 2, counting up from DEFAUT_SEPARATED_RX_MODE.
        /// </summary>
        private CExtendedDictionary<string, int> GetSeparatedValues()
        {
            CExtendedDictionary<string, int> dictionary = new CExtendedDictionary<string, int>();
            dictionary.Add("Deactivated", DEFAUT_SEPARATED_RX_MODE);
            dictionary.Add("Activated", DEFAUT_SEPARATED_RX_MODE + 1);

            return dictionary;
        }

        /// <summary>
        /// Each call builds a new table that maps "ISO 14443" to 0 and "Fixed" to 1, starting from
        /// DEFAUT_FWT_MODE. FwtAMode and FwtBMode pass that same constant as their default, so the
        /// default always names the first entry, and changing the constant shifts both codes and
        /// the default together.
        /// </summary>
        private CExtendedDictionary<string, int> GetFwtModeValues()
        {
            CExtendedDictionary<string, int> dictionary = new CExtendedDictionary<string, int>();

            dictionary.Add("ISO 14443", DEFAUT_FWT_MODE);
            dictionary.Add("Fixed", DEFAUT_FWT_MODE + 1);

            return dictionary;
        }
    }
}

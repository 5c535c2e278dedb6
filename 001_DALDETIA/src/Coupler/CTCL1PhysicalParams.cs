/*
 * Supplies, for one coupler, a catalogue of contactless physical-layer settings: field strength,
 * carrier, modulation depths, frame waiting times, and per-bit-rate Type-A and Type-B timings.
 * Each public property builds its setting object on first read and caches it in a private field,
 * so later reads return the same instance. The object is built from fixed limit and default
 * constants, the coupler given to the constructor, and an array naming the configuration interface
 * it belongs to. Choice-type settings instead receive a fresh name-to-code dictionary from one of
 * the three private helper methods. EmdHandling is the exception: it is created only when the
 * coupler's daughter board reports a driver version string comparing at or above "1.15", and
 * returns null until then.
 */
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Implementation de l'interface physique pour TCL1.
    /// </summary>
    internal class CTCL1PhysicalParams : CContactLessPhysicalParams
    {
        #region CONSTANTS
        /// <summary>
        /// The carrier range runs from 12560000 to 14560000, and the default 13560000 lies 1000000
        /// from each end. CarrierFrequency passes these four values to CCarrier in the order
        /// maximum, minimum, step, default, followed by the antenna interface array.
        /// </summary>
        private const int FREQ_MAXI = 14560000;
        private const int FREQ_MINI = 12560000;
        /// <summary>
        /// A step of 100 divides the 2000000-wide span evenly into 20000 increments. The default is
        /// itself reached from the minimum in whole steps: 12560000 + 10000 × 100 = 13560000.
        /// </summary>
        private const int FREQ_STEP = 100;
        private const int FREQ_DEFAULT = 13560000;       

        /// <summary>
        /// Field strength limits are 1 to 150 in steps of 1, with default 100. The default leaves
        /// 50 units above it and 99 below, and the lowest accepted value is 1 rather than 0.
        /// </summary>
        private const int FIELD_PERCENT_MAXI = 150; 
        private const int FIELD_PERCENT_MINI = 1;
        private const int FIELD_PERCENT_STEP = 1;
        private const int FIELD_PERCENT_DEFAULT = 100;

        /// <summary>
        /// Field rise time accepts 0 to 5000 with default 0. Of the three step constants in this
        /// group, FieldRiseTime passes FIELD_RISE_TIME_1000U_STEP, whose value is 100, so a change
        /// to the step that property uses belongs in that constant.
        /// </summary>
        private const int FIELD_RISE_TIME_MAXI = 5000;
        private const int FIELD_RISE_TIME_MINI = 0;
        private const int FIELD_RISE_TIME_100U_STEP = 10;
        private const int FIELD_RISE_TIME_1000U_STEP = 100;
        private const int FIELD_RISE_TIME_5000U_STEP = 1000;
        private const int FIELD_RISE_TIME_DEFAULT = 0;

        /// <summary>
        /// One ASK modulation range, 0 to 100 in steps of 1, is shared by the Type-A, Type-B and
        /// Felica modulation properties. Each of them supplies its own default from a separate
        /// constant.
        /// </summary>
        private const int ASK_MODULATION_MAXI = 100;
        private const int ASK_MODULATION_MINI = 0;
        private const int ASK_MODULATION_STEP = 1;
        private const int ASK_MODULATION_DEFAULT = 100;

        /// <summary>
        /// Rise time limits are 0 to 2500 with step 1 and default 0. RiseTime uses them together
        /// with the antenna interface array.
        /// </summary>
        private const int RISE_TIME_MAXI = 2500;
        private const int RISE_TIME_MINI = 0;
        private const int RISE_TIME_STEP = 1;
        private const int RISE_TIME_DEFAULT = 0;

        /// <summary>
        /// Fall time mirrors the rise time limits exactly (0 to 2500, step 1, default 0), so both
        /// settings start from identical values.
        /// </summary>
        private const int FALL_TIME_MAXI = 2500;
        private const int FALL_TIME_MINI = 0;
        private const int FALL_TIME_STEP = 1;
        private const int FALL_TIME_DEFAULT = 0;

        /// <summary>
        /// Frame waiting time range is 0 to 32767, the largest value of a signed 16-bit integer,
        /// shared by FwtA, FwtB and FwtFelica. The three protocols differ only in the default each
        /// passes: 10, 57 and 2500.
        /// </summary>
        private const int FWT_MAXI = 32767;
        private const int FWT_MINI = 0;
        private const int FWT_STEP = 1;
        private const int FWT_TYPE_A_DEFAULT = 10;
        private const int FWT_TYPE_B_DEFAULT = 57;
        private const int FWT_TYPE_FELICA_DEFAULT = 2500;

        /// <summary>
        /// Only the 106 group defines a range. TypeAPause212, TypeAPause424 and TypeAPause848 also
        /// pass TYPEA_PAUSE_106_MAXI, _MINI and _STEP, so editing these three constants moves the
        /// 100 to 4500 window for all four Type-A pause settings at once.
        /// </summary>
        private const int TYPEA_PAUSE_106_MAXI = 4500;
        private const int TYPEA_PAUSE_106_MINI = 100;
        private const int TYPEA_PAUSE_106_STEP = 1;
        private const int TYPEA_PAUSE_106_DEFAULT = 2500;
        /// <summary>
        /// Per-rate pause defaults of 2500, 1250, 650 and 320 roughly halve each time the rate in
        /// the name doubles. 2500 to 1250 is an exact halving, while the next two are rounded
        /// differently (625 would be exact, 650 is used). All four lie inside the shared 100 to
        /// 4500 window.
        /// </summary>
        private const int TYPEA_PAUSE_212_DEFAULT = 1250;
        private const int TYPEA_PAUSE_424_DEFAULT = 650;
        private const int TYPEA_PAUSE_848_DEFAULT = 320;

        /// <summary>
        /// AskModulationA passes TYPEA_ASK_MODULATION_DEFAULT (100) from this group, but takes
        /// maximum, minimum and step from the general ASK constants, which happen to hold the same
        /// values 100, 0 and 1. Editing the maximum, minimum or step here does not change what
        /// AskModulationA receives.
        /// </summary>
        private const int TYPEA_ASK_MODULATION_MAXI = 100;
        private const int TYPEA_ASK_MODULATION_MINI = 0;
        private const int TYPEA_ASK_MODULATION_STEP = 1;
        private const int TYPEA_ASK_MODULATION_DEFAULT = 100;

        /// <summary>
        /// Type-B modulation default is 10, paired by AskModulationB with the general 0 to 100
        /// range. Apart from the Felica value 12, it is the only ASK default below 100.
        /// </summary>
        private const int TYPEB_ASK_MODULATION_DEFAULT = 10;

        /// <summary>
        /// Start-of-frame range is 0 to 32767 with step 1. It is shared by both the low and the
        /// high SOF settings at all four rates, eight settings in total.
        /// </summary>
        private const int TYPE_B_SOF_MAXI = 32767;
        private const int TYPE_B_SOF_MINI = 0;
        private const int TYPE_B_SOF_STEP = 1;

        /// <summary>
        /// SOF low defaults halve exactly as the rate in the name doubles: 1280, 640, 320 and 160
        /// for 106, 212, 424 and 848.
        /// </summary>
        private const int TYPE_B_SOF_LOW_106_DEFAULT = 1280;
        private const int TYPE_B_SOF_LOW_212_DEFAULT = 640;
        private const int TYPE_B_SOF_LOW_424_DEFAULT = 320;
        private const int TYPE_B_SOF_LOW_848_DEFAULT = 160;

        /// <summary>
        /// SOF high defaults also halve per rate, from 256 down to 32. At each rate they equal one
        /// fifth of the SOF low default, for example 1280 / 5 = 256 at 106 and 160 / 5 = 32 at 848.
        /// </summary>
        private const int TYPE_B_SOF_HIGH_106_DEFAULT = 256;
        private const int TYPE_B_SOF_HIGH_212_DEFAULT = 128;
        private const int TYPE_B_SOF_HIGH_424_DEFAULT = 64;
        private const int TYPE_B_SOF_HIGH_848_DEFAULT = 32;

        /// <summary>
        /// Bit-length range is 0 to 255, the span of one unsigned byte. It is used by the start
        /// bit, the eight data-bit settings Bit0 to Bit7 and the stop bit, ten settings per rate.
        /// </summary>
        private const int TYPE_B_BIT_MAXI = 255;
        private const int TYPE_B_BIT_MINI = 0;
        private const int TYPE_B_BIT_STEP = 1;

        /// <summary>
        /// Bit defaults of 128, 64, 32 and 16 halve per rate. The start bit, each data bit and the
        /// stop bit at a given rate all receive the same value; for example, every 424 bit setting
        /// starts at 32.
        /// </summary>
        private const int TYPE_B_BIT_106_DEFAULT = 128;
        private const int TYPE_B_BIT_212_DEFAULT = 64;
        private const int TYPE_B_BIT_424_DEFAULT = 32;
        private const int TYPE_B_BIT_848_DEFAULT = 16;

        /// <summary>
        /// EGT range is 0 to 32767. Its per-rate defaults of 128, 64, 32 and 16 are numerically
        /// identical to the bit defaults but kept as separate constants, so changing one set leaves
        /// the other untouched.
        /// </summary>
        private const int TYPE_B_EGT_MAXI = 32767;
        private const int TYPE_B_EGT_MINI = 0;
        private const int TYPE_B_EGT_STEP = 1;
        private const int TYPE_B_EGT_106_DEFAULT = 128;
        private const int TYPE_B_EGT_212_DEFAULT = 64;
        private const int TYPE_B_EGT_424_DEFAULT = 32;
        private const int TYPE_B_EGT_848_DEFAULT = 16;

        /// <summary>
        /// EOF range is 0 to 32767. Its defaults of 1280, 640, 320 and 160 match the SOF low
        /// defaults value for value at each rate.
        /// </summary>
        private const int TYPE_B_EOF_MAXI = 32767;
        private const int TYPE_B_EOF_MINI = 0;
        private const int TYPE_B_EOF_STEP = 1;
        private const int TYPE_B_EOF_106_DEFAULT = 1280;
        private const int TYPE_B_EOF_212_DEFAULT = 640;
        private const int TYPE_B_EOF_424_DEFAULT = 320;
        private const int TYPE_B_EOF_848_DEFAULT = 160;

        /// <summary>
        /// Defaults for the choice settings, each equal to a code in the dictionaries built by the
        /// helpers below. 1 is "Deactivated" for the separated receive channel. false, converted to
        /// 0, is "No" for EMD handling. 0 is "ISO 14443" for both FWT mode settings.
        /// </summary>
        private const int DEFAUT_SEPARATED_RX_MODE = 1;
        private const bool DEFAULT_EMD_HANDLING_MODE = false;
        private const int DEFAUT_FWT_MODE = 0;

        /// <summary>
        /// Felica modulation default is 12, used by AskModulationFelica with the general 0 to 100
        /// range.
        /// </summary>
        private const int TYPE_FELICA_ASK_MODULATION_DEFAULT = 12;
        #endregion

        #region GLOBALES
        /// <summary>
        /// Cached setting objects, one per public property. Each starts null and is assigned on the
        /// first read of its property. No member of this class clears them, so an instance keeps
        /// each setting for its whole lifetime.
        /// </summary>
        CFieldStrength m_FieldStrength = null;
        CCarrier m_CarrierFrequency = null;
        CAskModulationA m_AskModulationA = null;
        CAskModulationB m_AskModulationB = null;
        CAskModulationFelica m_AskModulationFelica = null;
        CRiseTimeC m_RiseTimeC = null;
        CFallTimeC m_FallTimeC = null;
        CFieldRiseTime m_FieldRiseTime = null;
        CFwtA m_FwtA = null;
        CFwtB m_FwtB = null;
        CFwtFelica m_FwtFelica = null;
        /// <summary>
        /// These four fields hold choice settings, built from a name-to-code dictionary and a
        /// default code rather than from numeric limits.
        /// </summary>
        CSeparatedRxChannel m_SeparatedRxChannel = null;
        /// <summary>
        /// May stay null for the life of the instance, because EmdHandling fills it only when the
        /// daughter-board driver version check passes.
        /// </summary>
        CEmdHandling m_EmdHandling = null;
        CFwtAMode m_FwtAMode = null;
        CFwtBMode m_FwtBMode = null;

        /// <summary>
        /// One Type-A pause setting per bit rate. The four share the same range constants and
        /// differ only in their default.
        /// </summary>
        CTypeAPause106 m_TypeAPause106 = null;
        CTypeAPause212 m_TypeAPause212 = null;
        CTypeAPause424 m_TypeAPause424 = null;
        CTypeAPause848 m_TypeAPause848 = null;

        /// <summary>
        /// The Type-B timing caches follow one layout, four fields per element, one for each of
        /// 106, 212, 424 and 848. The elements are SOF low, SOF high, start bit, data bits 0 to 7,
        /// stop bit, EGT and EOF: 14 elements and 56 fields in all.
        /// </summary>
        CTypeBSofLow106 m_TypeBSofLow106 = null;
        CTypeBSofLow212 m_TypeBSofLow212 = null;
        CTypeBSofLow424 m_TypeBSofLow424 = null;
        CTypeBSofLow848 m_TypeBSofLow848 = null;

        /// <summary>
        /// SOF high caches, kept apart from the SOF low ones because each is its own setting class
        /// with its own default.
        /// </summary>
        CTypeBSofHigh106 m_TypeBSofHigh106 = null;
        CTypeBSofHigh212 m_TypeBSofHigh212 = null;
        CTypeBSofHigh424 m_TypeBSofHigh424 = null;
        CTypeBSofHigh848 m_TypeBSofHigh848 = null;

        /// <summary>
        /// Start-bit caches; the matching properties are named TypeBSofStartBit106 and so on.
        /// </summary>
        CTypeBStartBit106 m_TypeBStartBit106 = null;
        CTypeBStartBit212 m_TypeBStartBit212 = null;
        CTypeBStartBit424 m_TypeBStartBit424 = null;
        CTypeBStartBit848 m_TypeBStartBit848 = null;

        /// <summary>
        /// Data-bit caches name the bit index, 0 to 7, then the rate, so m_TypeBit3_424 holds bit 3
        /// at 424.
        /// </summary>
        CTypeBBit0106 m_TypeBit0_106 = null;
        CTypeBBit0212 m_TypeBit0_212 = null;
        CTypeBBit0424 m_TypeBit0_424 = null;
        CTypeBBit0848 m_TypeBit0_848 = null;

        CTypeBBit1106 m_TypeBit1_106 = null;
        CTypeBBit1212 m_TypeBit1_212 = null;
        CTypeBBit1424 m_TypeBit1_424 = null;
        CTypeBBit1848 m_TypeBit1_848 = null;

        CTypeBBit2106 m_TypeBit2_106 = null;
        CTypeBBit2212 m_TypeBit2_212 = null;
        CTypeBBit2424 m_TypeBit2_424 = null;
        CTypeBBit2848 m_TypeBit2_848 = null;

        CTypeBBit3106 m_TypeBit3_106 = null;
        CTypeBBit3212 m_TypeBit3_212 = null;
        CTypeBBit3424 m_TypeBit3_424 = null;
        CTypeBBit3848 m_TypeBit3_848 = null;

        CTypeBBit4106 m_TypeBit4_106 = null;
        CTypeBBit4212 m_TypeBit4_212 = null;
        CTypeBBit4424 m_TypeBit4_424 = null;
        CTypeBBit4848 m_TypeBit4_848 = null;

        CTypeBBit5106 m_TypeBit5_106 = null;
        CTypeBBit5212 m_TypeBit5_212 = null;
        CTypeBBit5424 m_TypeBit5_424 = null;
        CTypeBBit5848 m_TypeBit5_848 = null;

        CTypeBBit6106 m_TypeBit6_106 = null;
        CTypeBBit6212 m_TypeBit6_212 = null;
        CTypeBBit6424 m_TypeBit6_424 = null;
        CTypeBBit6848 m_TypeBit6_848 = null;

        CTypeBBit7106 m_TypeBit7_106 = null;
        CTypeBBit7212 m_TypeBit7_212 = null;
        CTypeBBit7424 m_TypeBit7_424 = null;
        CTypeBBit7848 m_TypeBit7_848 = null;

        /// <summary>
        /// Stop-bit caches, built with the same bit range and defaults as the start and data bits.
        /// </summary>
        CTypeBStopBit106 m_TypeBStopBit_106 = null;
        CTypeBStopBit212 m_TypeBStopBit_212 = null;
        CTypeBStopBit424 m_TypeBStopBit_424 = null;
        CTypeBStopBit848 m_TypeBStopBit_848 = null;

        /// <summary>
        /// EGT caches, built with the wider 0 to 32767 EGT range.
        /// </summary>
        CTypeBEgt106 m_TypeBEgt_106 = null;
        CTypeBEgt212 m_TypeBEgt_212 = null;
        CTypeBEgt424 m_TypeBEgt_424 = null;
        CTypeBEgt848 m_TypeBEgt_848 = null;

        /// <summary>
        /// EOF caches, the last Type-B element, built with the EOF range and defaults.
        /// </summary>
        CTypeBEof106 m_TypeBEof_106 = null;
        CTypeBEof212 m_TypeBEof_212 = null;
        CTypeBEof424 m_TypeBEof_424 = null;
        CTypeBEof848 m_TypeBEof_848 = null;

        /// <summary>
        /// The coupler every setting is built against. It is assigned once in the constructor and
        /// passed unchanged as the first argument of each setting constructor; EmdHandling also
        /// reads its DaughterBoard.
        /// </summary>
        ICoupler m_coupler;
        /// <summary>
        /// Interface-scope arrays handed to setting constructors. Each is created once per
        /// instance, and the same array object is passed to every setting of its group: six
        /// settings receive m_GeneralConfig, for example.
        /// </summary>
        EConfigInterface[] m_GeneralConfig = new EConfigInterface[] { EConfigInterface.Antenna};
        EConfigInterface[] m_TypeAConfig = new EConfigInterface[] { EConfigInterface.TypeA };
        EConfigInterface[] m_TypeBConfig = new EConfigInterface[] { EConfigInterface.TypeB };
        EConfigInterface[] m_FelicaConfig = new EConfigInterface[] { EConfigInterface.Felica };
        /// <summary>
        /// Two-element array naming both Type-A and Type-B, passed only to EmdHandling.
        /// </summary>
        EConfigInterface[] m_TypeABConfig = new EConfigInterface[] { EConfigInterface.TypeA, EConfigInterface.TypeB };
        #endregion

        #region CONSTRUCTEURS

        /// <summary>
        /// Initialize a new instance of class CTCL1PhysicalParams
        /// </summary>
        /// <param name="coupler">coupler</param>
        internal CTCL1PhysicalParams(ICoupler coupler)
        {
            // The body only stores the coupler: no setting is created and nothing is checked here.
            // A null coupler is therefore accepted and surfaces later, for example as a
            // NullReferenceException when EmdHandling first reads m_coupler.DaughterBoard.
            m_coupler = coupler;
        }
        #endregion

        #region PROPRIETEES

        /// <summary>
        /// Configuration : Field Strength.
        /// </summary>
        public CFieldStrength FieldStrength
        {
            get
            {
                // Every property below follows the same first-read pattern. If the cache field is
                // null, the object is constructed and stored; otherwise the stored instance is
                // returned, so two reads yield the same reference.
                if (m_FieldStrength == null)
                {
                    // Field strength gets the antenna interface array with maximum 150, minimum 1,
                    // step 1 and default 100.
                    m_FieldStrength = new CFieldStrength(m_coupler, FIELD_PERCENT_MAXI, FIELD_PERCENT_MINI, FIELD_PERCENT_STEP, FIELD_PERCENT_DEFAULT, m_GeneralConfig);
                }
                return m_FieldStrength;
            }
        }

        /// <summary>
        /// Configuration : Carrier frequency.
        /// </summary>
        public CCarrier CarrierFrequency
        {
            get
            {
                if (m_CarrierFrequency == null)
                {
                    // Arguments follow the order maximum, minimum, step, default, then the
                    // interface array, as in every numeric setting of this class. All four numbers
                    // are plain ints, so swapping two of them would compile and quietly change the
                    // range.
                    m_CarrierFrequency = new CCarrier(m_coupler,
                                                            FREQ_MAXI,
                                                            FREQ_MINI,
                                                            FREQ_STEP,
                                                            FREQ_DEFAULT,
                                                            m_GeneralConfig);
                }
                return m_CarrierFrequency;
            }
        }

        /// <summary>
        /// Configuration : Separated receive channel.
        /// </summary>
        public CSeparatedRxChannel SeparatedRx
        {
            get
            {
                if (m_SeparatedRxChannel == null)
                {
                    // Choice setting: instead of limits it receives the dictionary from
                    // GetSeparatedValues, built fresh on this first read, plus default code 1,
                    // which that dictionary maps from "Deactivated". It is grouped with the
                    // antenna interface array.
                    m_SeparatedRxChannel = new CSeparatedRxChannel(m_coupler, GetSeparatedValues(), DEFAUT_SEPARATED_RX_MODE,m_GeneralConfig);

                }
                return m_SeparatedRxChannel;
            }
        }

        /// <summary>
        /// Configuration : Extalid Magnetic Device handling.
        /// </summary>
        public CEmdHandling EmdHandling
        {
            get
            {
                // The three conditions are evaluated left to right with short-circuit. A filled
                // cache skips the rest, and a null DaughterBoard stops before Version is read. The
                // driver version is compared as text against "1.15": "1.15" and "1.2" pass, "1.14"
                // does not. While a condition fails, the field stays null, the test repeats on
                // every read and null is returned.
                if (m_EmdHandling == null && m_coupler.DaughterBoard != null && m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.15")>=0) 
                {
                    // The default is Convert.ToInt32(false), which is 0, the code of "No" in
                    // GetEMDHandlingValues. This is the only setting given the combined Type-A and
                    // Type-B interface array.
                    m_EmdHandling = new CEmdHandling(m_coupler,  GetEMDHandlingValues(), System.Convert.ToInt32(DEFAULT_EMD_HANDLING_MODE),m_TypeABConfig);

                }
                return m_EmdHandling;
            }
        }

        /// <summary>
        /// Configuration : ASK modulation Type-B.
        /// </summary>
                                        
        public CAskModulationB AskModulationB
        {
            get
            {
                if (m_AskModulationB == null)
                {
                    // Type-B modulation uses the general range 0 to 100, step 1, default 10, with
                    // the Type-B interface array.
                    m_AskModulationB = new CAskModulationB(m_coupler, 
                                                            ASK_MODULATION_MAXI, 
                                                            ASK_MODULATION_MINI, 
                                                            ASK_MODULATION_STEP, 
                                                            TYPEB_ASK_MODULATION_DEFAULT, m_TypeBConfig);

                }
                return m_AskModulationB;
            }
        }

        /// <summary>
        /// Configuration : ASK modulation Type-A.
        /// </summary>
        public CAskModulationA AskModulationA
        {
            get
            {
                if (m_AskModulationA == null)
                {
                    // Type-A modulation uses the same range as Type-B but default 100 from
                    // TYPEA_ASK_MODULATION_DEFAULT, with the Type-A interface array.
                    m_AskModulationA = new CAskModulationA(m_coupler, 
                                            ASK_MODULATION_MAXI, 
                                            ASK_MODULATION_MINI, 
                                            ASK_MODULATION_STEP, 
                                            TYPEA_ASK_MODULATION_DEFAULT, m_TypeAConfig);
                }
                return m_AskModulationA;
            }
        }
        
        /// <summary>
        /// Configuration : ASK modulation Felica.
        /// </summary>
        public CAskModulationFelica AskModulationFelica
        {
            get
            {
                if (m_AskModulationFelica==null )
                {
                    // Felica modulation uses the same range with default 12. It is one of two
                    // settings, with FwtFelica, that receive the Felica interface array.
                    m_AskModulationFelica = new CAskModulationFelica(m_coupler, 
                                                                    ASK_MODULATION_MAXI,
                                                                    ASK_MODULATION_MINI,
                                                                    ASK_MODULATION_STEP,
                                                                    TYPE_FELICA_ASK_MODULATION_DEFAULT,
                                                                    m_FelicaConfig);

                }
                return m_AskModulationFelica;

            }
        }


        /// <summary>
        /// Configuration : Rise Time.
        /// </summary>
        public CRiseTimeC RiseTime
        {
            get
            {
                if (m_RiseTimeC == null)
                {
                    // Rise time gets 0 to 2500, step 1, default 0, with the antenna interface
                    // array.
                    m_RiseTimeC = new CRiseTimeC(m_coupler, 
                                                    RISE_TIME_MAXI, 
                                                    RISE_TIME_MINI, 
                                                    RISE_TIME_STEP, 
                                                    RISE_TIME_DEFAULT,m_GeneralConfig);

                }
                return m_RiseTimeC;
            }
        }
                                        
        /// <summary>
        /// Configuration : Fall Time.
        /// </summary>
        public CFallTimeC FallTime
        {
            get
            {
                if (m_FallTimeC == null)
                {
                    // Fall time takes the same limits as rise time but is a separate object cached
                    // in its own field.
                    m_FallTimeC = new CFallTimeC(m_coupler, 
                                                    FALL_TIME_MAXI, 
                                                    FALL_TIME_MINI, 
                                                    FALL_TIME_STEP, 
                                                    FALL_TIME_DEFAULT,m_GeneralConfig);

                }
                return m_FallTimeC;
            }
        }
                                        
        /// <summary>
        /// Configuration : Field Rise Time.
        /// </summary>
        public CFieldRiseTime FieldRiseTime
        {
            get
            {
                if (m_FieldRiseTime == null)
                {
                    // The step argument here is FIELD_RISE_TIME_1000U_STEP, value 100, over the 0
                    // to 5000 range; the default 0 sits at the bottom of that range.
                    m_FieldRiseTime = new CFieldRiseTime(m_coupler, 
                                                        FIELD_RISE_TIME_MAXI, 
                                                        FIELD_RISE_TIME_MINI, 
                                                        FIELD_RISE_TIME_1000U_STEP, 
                                                        FIELD_RISE_TIME_DEFAULT,m_GeneralConfig);

                }
                return m_FieldRiseTime;
            }
        }
                                        
        /// <summary>
        /// Configuration : Frame waiting time Type-A.
        /// </summary>
        public CFwtA FwtA
        {
            get
            {
                if (m_FwtA == null)
                {
                    // Type-A frame waiting time: range 0 to 32767, default 10, with the Type-A
                    // interface array.
                    m_FwtA = new CFwtA(m_coupler, 
                                        FWT_MAXI, 
                                        FWT_MINI, 
                                        FWT_STEP, 
                                        FWT_TYPE_A_DEFAULT,m_TypeAConfig);

                }
                return m_FwtA;
            }
        }
                                        
        /// <summary>
        /// Configuration : Frame waiting time Type-B.
        /// </summary>
        public CFwtB FwtB
        {
            get
            {
                if (m_FwtB == null)
                {
                    // Type-B frame waiting time: same range as Type-A, default 57, with the Type-B
                    // interface array.
                    m_FwtB = new CFwtB(m_coupler, 
                                        FWT_MAXI, 
                                        FWT_MINI, 
                                        FWT_STEP, 
                                        FWT_TYPE_B_DEFAULT,m_TypeBConfig);

                }
                return m_FwtB;
            }
        }

        /// <summary>
        /// Configuration : Frame waiting time Felica.
        /// </summary>
        public CFwtFelica FwtFelica
        {
            get
            {
                if (m_FwtFelica == null)
                {
                    // Felica frame waiting time: default 2500, the largest of the three FWT
                    // defaults, still well inside the 0 to 32767 range.
                    m_FwtFelica = new CFwtFelica(m_coupler,
                                                FWT_MAXI,
                                                FWT_MINI,
                                                FWT_STEP,
                                                FWT_TYPE_FELICA_DEFAULT,
                                                m_FelicaConfig);

                }
                return m_FwtFelica;
            }
        }


        /// <summary>
        /// Configuration : Frame waiting time selection Type-A.
        /// </summary>
        public CFwtAMode FwtAMode
        {
            get
            {
                if (m_FwtAMode == null)
                {
                    // Type-A FWT selection receives the GetFwtModeValues dictionary and default 0,
                    // the code of "ISO 14443", with the Type-A interface array.
                    m_FwtAMode = new CFwtAMode(m_coupler, GetFwtModeValues(), DEFAUT_FWT_MODE, m_TypeAConfig);
                }
                return m_FwtAMode;
            }
        }
                                        
        /// <summary>
        /// Configuration : Frame waiting time selection Type-B.
        /// </summary>
        public CFwtBMode FwtBMode
        {
            get
            {
                if (m_FwtBMode == null)
                {
                    // GetFwtModeValues is called again here, so FwtBMode gets its own dictionary
                    // instance rather than sharing FwtAMode's. Codes and default are the same;
                    // only the interface array differs.
                    m_FwtBMode = new CFwtBMode(m_coupler, GetFwtModeValues(), DEFAUT_FWT_MODE, m_TypeBConfig);
                }
                return m_FwtBMode;
            }
        }
                                        
        /// <summary>
        /// Configuration : Pause length forbit 106kb/s.
        /// </summary>
        public CTypeAPause106 TypeAPause106
        {
            get
            {
                if (m_TypeAPause106 == null)
                {
                    // Type-A pause at 106: window 100 to 4500, step 1, default 2500, exactly half
                    // of the way from 0 to the 5000 above the maximum.
                    m_TypeAPause106 = new CTypeAPause106(m_coupler, 
                                                        TYPEA_PAUSE_106_MAXI, 
                                                        TYPEA_PAUSE_106_MINI, 
                                                        TYPEA_PAUSE_106_STEP, 
                                                        TYPEA_PAUSE_106_DEFAULT,m_TypeAConfig);

                }
                return m_TypeAPause106;
            }
        }
                                        
        /// <summary>
        /// Configuration : Pause length forbit 212kb/s.
        /// </summary>
        public CTypeAPause212 TypeAPause212
        {
            get
            {
                if (m_TypeAPause212 == null)
                {
                    // Reuses the 106 limits with default 1250, half the 106 default.
                    m_TypeAPause212 = new CTypeAPause212(m_coupler, 
                                                        TYPEA_PAUSE_106_MAXI, 
                                                        TYPEA_PAUSE_106_MINI, 
                                                        TYPEA_PAUSE_106_STEP, 
                                                        TYPEA_PAUSE_212_DEFAULT,m_TypeAConfig);

                }
                return m_TypeAPause212;
            }
        }
                                        
        /// <summary>
        /// Configuration : Pause length forbit 424kb/s.
        /// </summary>
        public CTypeAPause424 TypeAPause424
        {
            get
            {
                if (m_TypeAPause424 == null)
                {
                    // Reuses the 106 limits with default 650.
                    m_TypeAPause424 = new CTypeAPause424(m_coupler, 
                                                        TYPEA_PAUSE_106_MAXI, 
                                                        TYPEA_PAUSE_106_MINI, 
                                                        TYPEA_PAUSE_106_STEP, 
                                                        TYPEA_PAUSE_424_DEFAULT,m_TypeAConfig);

                }
                return m_TypeAPause424;
            }
        }
                                        
        /// <summary>
        /// Configuration : Pause length forbit 848kb/s.
        /// </summary>
        public CTypeAPause848 TypeAPause848
        {
            get
            {
                if (m_TypeAPause848 == null)
                {
                    // Reuses the 106 limits with default 320, the smallest pause default, still
                    // more than three times the shared minimum of 100.
                    m_TypeAPause848 = new CTypeAPause848(m_coupler, 
                                                        TYPEA_PAUSE_106_MAXI, 
                                                        TYPEA_PAUSE_106_MINI, 
                                                        TYPEA_PAUSE_106_STEP, 
                                                        TYPEA_PAUSE_848_DEFAULT,m_TypeAConfig);

                }
                return m_TypeAPause848;
            }
        }
                                        
        /// <summary>
        /// Configuration : SOF low time forbit 106kb/s.
        /// </summary>
        public CTypeBSofLow106 TypeBSofLow106
        {
            get
            {
                if (m_TypeBSofLow106 == null)
                {
                    // SOF low at 106: range 0 to 32767, default 1280, the largest SOF default.
                    m_TypeBSofLow106 = new CTypeBSofLow106( m_coupler, 
                                                            TYPE_B_SOF_MAXI, 
                                                            TYPE_B_SOF_MINI, 
                                                            TYPE_B_SOF_STEP, 
                                                            TYPE_B_SOF_LOW_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBSofLow106;
            }
        }
                                        
        /// <summary>
        /// Configuration : SOF low time forbit 212kb/s.
        /// </summary>
        public CTypeBSofLow212 TypeBSofLow212
        {
            get
            {
                if (m_TypeBSofLow212 == null)
                {
                    // SOF low at 212: default 640, half the 106 value.
                    m_TypeBSofLow212 = new CTypeBSofLow212( m_coupler, 
                                                            TYPE_B_SOF_MAXI, 
                                                            TYPE_B_SOF_MINI, 
                                                            TYPE_B_SOF_STEP, 
                                                            TYPE_B_SOF_LOW_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBSofLow212;
            }
        }
                                        
        /// <summary>
        /// Configuration : SOF low time forbit 424kb/s.
        /// </summary>
        public CTypeBSofLow424 TypeBSofLow424
        {
            get
            {
                if (m_TypeBSofLow424 == null)
                {
                    // SOF low at 424: default 320.
                    m_TypeBSofLow424 = new CTypeBSofLow424( m_coupler, 
                                                            TYPE_B_SOF_MAXI, 
                                                            TYPE_B_SOF_MINI, 
                                                            TYPE_B_SOF_STEP, 
                                                            TYPE_B_SOF_LOW_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBSofLow424;
            }
        }
                                        
        /// <summary>
        /// Configuration : SOF low time forbit 848kb/s.
        /// </summary>
        public CTypeBSofLow848 TypeBSofLow848
        {
            get
            {
                if (m_TypeBSofLow848 == null)
                {
                    // SOF low at 848: default 160, one eighth of the 106 value.
                    m_TypeBSofLow848 = new CTypeBSofLow848( m_coupler, 
                                                            TYPE_B_SOF_MAXI, 
                                                            TYPE_B_SOF_MINI, 
                                                            TYPE_B_SOF_STEP, 
                                                            TYPE_B_SOF_LOW_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBSofLow848;
            }
        }
                                        
        /// <summary>
        /// Configuration : SOF high time forbit 106kb/s.
        /// </summary>
        public CTypeBSofHigh106 TypeBSofHigh106
        {
            get
            {
                if (m_TypeBSofHigh106 == null)
                {
                    // SOF high at 106: default 256, one fifth of the SOF low default at the same
                    // rate.
                    m_TypeBSofHigh106 = new CTypeBSofHigh106(m_coupler, 
                                                            TYPE_B_SOF_MAXI, 
                                                            TYPE_B_SOF_MINI, 
                                                            TYPE_B_SOF_STEP, 
                                                            TYPE_B_SOF_HIGH_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBSofHigh106;
            }
        }
                                        
        /// <summary>
        /// Configuration : SOF high time forbit 212kb/s.
        /// </summary>
        public CTypeBSofHigh212 TypeBSofHigh212
        {
            get
            {
                if (m_TypeBSofHigh212 == null)
                {
                    // SOF high at 212: default 128.
                    m_TypeBSofHigh212 = new CTypeBSofHigh212(m_coupler, 
                                                            TYPE_B_SOF_MAXI, 
                                                            TYPE_B_SOF_MINI, 
                                                            TYPE_B_SOF_STEP, 
                                                            TYPE_B_SOF_HIGH_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBSofHigh212;
            }
        }
                                        
        /// <summary>
        /// Configuration : SOF high time forbit 424kb/s.
        /// </summary>
        public CTypeBSofHigh424 TypeBSofHigh424
        {
            get
            {
                if (m_TypeBSofHigh424 == null)
                {
                    // SOF high at 424: default 64.
                    m_TypeBSofHigh424 = new CTypeBSofHigh424(m_coupler, 
                                                            TYPE_B_SOF_MAXI, 
                                                            TYPE_B_SOF_MINI, 
                                                            TYPE_B_SOF_STEP, 
                                                            TYPE_B_SOF_HIGH_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBSofHigh424;
            }
        }
                                        
        /// <summary>
        /// Configuration : SOF high time forbit 848kb/s.
        /// </summary>
        public CTypeBSofHigh848 TypeBSofHigh848
        {
            get
            {
                if (m_TypeBSofHigh848 == null)
                {
                    // SOF high at 848: default 32, the smallest SOF default.
                    m_TypeBSofHigh848 = new CTypeBSofHigh848(m_coupler, 
                                                            TYPE_B_SOF_MAXI, 
                                                            TYPE_B_SOF_MINI, 
                                                            TYPE_B_SOF_STEP, 
                                                            TYPE_B_SOF_HIGH_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBSofHigh848;
            }
        }
                                        
        /// <summary>
        /// Configuration : Start bit length forbit 106kb/s.
        /// </summary>
        public CTypeBStartBit106 TypeBSofStartBit106
        {
            get
            {
                if (m_TypeBStartBit106 == null)
                {
                    // Start bit at 106: bit range 0 to 255, default 128, with the Type-B interface
                    // array.
                    m_TypeBStartBit106 = new CTypeBStartBit106(m_coupler, 
                                                                TYPE_B_BIT_MAXI, 
                                                                TYPE_B_BIT_MINI, 
                                                                TYPE_B_BIT_STEP, 
                                                                TYPE_B_BIT_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBStartBit106;
            }
        }
                                        
        /// <summary>
        /// Configuration : Start bit length forbit 212kb/s.
        /// </summary>
        public CTypeBStartBit212 TypeBSofStartBit212
        {
            get
            {
                if (m_TypeBStartBit212 == null)
                {
                    // Start bit at 212: default 64.
                    m_TypeBStartBit212 = new CTypeBStartBit212(m_coupler, 
                                                                TYPE_B_BIT_MAXI, 
                                                                TYPE_B_BIT_MINI, 
                                                                TYPE_B_BIT_STEP, 
                                                                TYPE_B_BIT_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBStartBit212;
            }
        }
                                        
        /// <summary>
        /// Configuration : Start bit length forbit 424kb/s.
        /// </summary>
        public CTypeBStartBit424 TypeBSofStartBit424
        {
            get
            {
                if (m_TypeBStartBit424 == null)
                {
                    // Start bit at 424: default 32.
                    m_TypeBStartBit424 = new CTypeBStartBit424(m_coupler, 
                                                                TYPE_B_BIT_MAXI, 
                                                                TYPE_B_BIT_MINI, 
                                                                TYPE_B_BIT_STEP, 
                                                                TYPE_B_BIT_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBStartBit424;
            }
        }
                                        
        /// <summary>
        /// Configuration : Start bit length forbit 848kb/s.
        /// </summary>
        public CTypeBStartBit848 TypeBSofStartBit848
        {
            get
            {
                if (m_TypeBStartBit848 == null)
                {
                    // Start bit at 848: default 16.
                    m_TypeBStartBit848 = new CTypeBStartBit848(m_coupler, 
                                                                TYPE_B_BIT_MAXI, 
                                                                TYPE_B_BIT_MINI, 
                                                                TYPE_B_BIT_STEP, 
                                                                TYPE_B_BIT_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBStartBit848;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 0 bit forbit 106kb/s.
        /// </summary>
        public CTypeBBit0106 TypeBBit0106
        {
            get
            {
                if (m_TypeBit0_106 == null)
                {
                    // Data bit 0 at 106: range 0 to 255, default 128, the same value the start and
                    // stop bits at 106 receive.
                    m_TypeBit0_106 = new CTypeBBit0106(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit0_106;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 0 bit forbit 212kb/s.
        /// </summary>
        public CTypeBBit0212 TypeBBit0212
        {
            get
            {
                if (m_TypeBit0_212 == null)
                {
                    // Bit 0 at 212 starts at 64, half the 106 value.
                    m_TypeBit0_212 = new CTypeBBit0212(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit0_212;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 0 bit forbit 424kb/s.
        /// </summary>
        public CTypeBBit0424 TypeBBit0424
        {
            get
            {
                if (m_TypeBit0_424 == null)
                {
                    // Bit 0 at 424: default 32.
                    m_TypeBit0_424 = new CTypeBBit0424(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit0_424;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 0 bit forbit 848kb/s.
        /// </summary>
        public CTypeBBit0848 TypeBBit0848
        {
            get
            {
                if (m_TypeBit0_848 == null)
                {
                    // Bit 0 at 848: default 16, the smallest bit default, one eighth of the 106
                    // value.
                    m_TypeBit0_848 = new CTypeBBit0848(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit0_848;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 1 bit forbit 106kb/s.
        /// </summary>
        public CTypeBBit1106 TypeBBit1106
        {
            get
            {
                if (m_TypeBit1_106 == null)
                {
                    // Bit 1 at 106: default 128 within 0 to 255. Each bit and rate has its own
                    // setting class, while the limits are shared.
                    m_TypeBit1_106 = new CTypeBBit1106(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit1_106;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 1 bit forbit 212kb/s.
        /// </summary>
        public CTypeBBit1212 TypeBBit1212
        {
            get
            {
                if (m_TypeBit1_212 == null)
                {
                    // Bit 1 at 212: default 64.
                    m_TypeBit1_212 = new CTypeBBit1212(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit1_212;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 1 bit forbit 424kb/s.
        /// </summary>
        public CTypeBBit1424 TypeBBit1424
        {
            get
            {
                if (m_TypeBit1_424 == null)
                {
                    // Bit 1 at 424: default 32.
                    m_TypeBit1_424 = new CTypeBBit1424(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit1_424;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 1 bit forbit 848kb/s.
        /// </summary>
        public CTypeBBit1848 TypeBBit1848
        {
            get
            {
                if (m_TypeBit1_848 == null)
                {
                    // Bit 1 at 848: default 16.
                    m_TypeBit1_848 = new CTypeBBit1848(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit1_848;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 2 bit forbit 106kb/s.
        /// </summary>
        public CTypeBBit2106 TypeBBit2106
        {
            get
            {
                if (m_TypeBit2_106 == null)
                {
                    // Bit 2 at 106: default 128.
                    m_TypeBit2_106 = new CTypeBBit2106(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit2_106;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 2 bit forbit 212kb/s.
        /// </summary>
        public CTypeBBit2212 TypeBBit2212
        {
            get
            {
                if (m_TypeBit2_212 == null)
                {
                    // Bit 2 at 212: default 64.
                    m_TypeBit2_212 = new CTypeBBit2212(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit2_212;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 2 bit forbit 424kb/s.
        /// </summary>
        public CTypeBBit2424 TypeBBit2424
        {
            get
            {
                if (m_TypeBit2_424 == null)
                {
                    // Bit 2 at 424: default 32.
                    m_TypeBit2_424 = new CTypeBBit2424(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit2_424;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 2 bit forbit 848kb/s.
        /// </summary>
        public CTypeBBit2848 TypeBBit2848
        {
            get
            {
                if (m_TypeBit2_848 == null)
                {
                    // Bit 2 at 848: default 16.
                    m_TypeBit2_848 = new CTypeBBit2848(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit2_848;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 3 bit forbit 106kb/s.
        /// </summary>
        public CTypeBBit3106 TypeBBit3106
        {
            get
            {
                if (m_TypeBit3_106 == null)
                {
                    // Bit 3 at 106: default 128, with the same shared byte-sized range.
                    m_TypeBit3_106 = new CTypeBBit3106(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit3_106;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 3 bit forbit 212kb/s.
        /// </summary>
        public CTypeBBit3212 TypeBBit3212
        {
            get
            {
                if (m_TypeBit3_212 == null)
                {
                    // Bit 3 at 212: default 64.
                    m_TypeBit3_212 = new CTypeBBit3212(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit3_212;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 3 bit forbit 424kb/s.
        /// </summary>
        public CTypeBBit3424 TypeBBit3424
        {
            get
            {
                if (m_TypeBit3_424 == null)
                {
                    // Bit 3 at 424: default 32.
                    m_TypeBit3_424 = new CTypeBBit3424(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit3_424;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 3 bit forbit 848kb/s.
        /// </summary>
        public CTypeBBit3848 TypeBBit3848
        {
            get
            {
                if (m_TypeBit3_848 == null)
                {
                    // Bit 3 at 848: default 16.
                    m_TypeBit3_848 = new CTypeBBit3848(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit3_848;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 4 bit forbit 106kb/s.
        /// </summary>
        public CTypeBBit4106 TypeBBit4106
        {
            get
            {
                if (m_TypeBit4_106 == null)
                {
                    // Bit 4 at 106: default 128.
                    m_TypeBit4_106 = new CTypeBBit4106(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit4_106;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 4 bit forbit 212kb/s.
        /// </summary>
        public CTypeBBit4212 TypeBBit4212
        {
            get
            {
                if (m_TypeBit4_212 == null)
                {
                    // Bit 4 at 212: default 64.
                    m_TypeBit4_212 = new CTypeBBit4212(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit4_212;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 4 bit forbit 424kb/s.
        /// </summary>
        public CTypeBBit4424 TypeBBit4424
        {
            get
            {
                if (m_TypeBit4_424 == null)
                {
                    // Bit 4 at 424: default 32.
                    m_TypeBit4_424 = new CTypeBBit4424(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit4_424;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 4 bit forbit 848kb/s.
        /// </summary>
        public CTypeBBit4848 TypeBBit4848
        {
            get
            {
                if (m_TypeBit4_848 == null)
                {
                    // Bit 4 at 848: default 16.
                    m_TypeBit4_848 = new CTypeBBit4848(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit4_848;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 5 bit forbit 106kb/s.
        /// </summary>
        public CTypeBBit5106 TypeBBit5106
        {
            get
            {
                if (m_TypeBit5_106 == null)
                {
                    // Bit 5 at 106: default 128.
                    m_TypeBit5_106 = new CTypeBBit5106(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit5_106;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 5 bit forbit 212kb/s.
        /// </summary>
        public CTypeBBit5212 TypeBBit5212
        {
            get
            {
                if (m_TypeBit5_212 == null)
                {
                    // Bit 5 at 212: default 64.
                    m_TypeBit5_212 = new CTypeBBit5212(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit5_212;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 5 bit forbit 424kb/s.
        /// </summary>
        public CTypeBBit5424 TypeBBit5424
        {
            get
            {
                if (m_TypeBit5_424 == null)
                {
                    // Bit 5 at 424: default 32.
                    m_TypeBit5_424 = new CTypeBBit5424(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_424_DEFAULT, m_TypeBConfig);

                }
                return m_TypeBit5_424;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 5 bit forbit 848kb/s.
        /// </summary>
        public CTypeBBit5848 TypeBBit5848
        {
            get
            {
                if (m_TypeBit5_848 == null)
                {
                    // Bit 5 at 848: default 16.
                    m_TypeBit5_848 = new CTypeBBit5848(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit5_848;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 6 bit forbit 106kb/s.
        /// </summary>
        public CTypeBBit6106 TypeBBit6106
        {
            get
            {
                if (m_TypeBit6_106 == null)
                {
                    // Bit 6 at 106: default 128.
                    m_TypeBit6_106 = new CTypeBBit6106(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_106_DEFAULT, m_TypeBConfig);

                }
                return m_TypeBit6_106;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 6 bit forbit 212kb/s.
        /// </summary>
        public CTypeBBit6212 TypeBBit6212
        {
            get
            {
                if (m_TypeBit6_212 == null)
                {
                    // Bit 6 at 212: default 64.
                    m_TypeBit6_212 = new CTypeBBit6212(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit6_212;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 6 bit forbit 424kb/s.
        /// </summary>
        public CTypeBBit6424 TypeBBit6424
        {
            get
            {
                if (m_TypeBit6_424 == null)
                {
                    // Bit 6 at 424: default 32.
                    m_TypeBit6_424 = new CTypeBBit6424(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit6_424;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 6 bit forbit 848kb/s.
        /// </summary>
        public CTypeBBit6848 TypeBBit6848
        {
            get
            {
                if (m_TypeBit6_848 == null)
                {
                    // Bit 6 at 848: default 16.
                    m_TypeBit6_848 = new CTypeBBit6848(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit6_848;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 7 bit forbit 106kb/s.
        /// </summary>
        public CTypeBBit7106 TypeBBit7106
        {
            get
            {
                if (m_TypeBit7_106 == null)
                {
                    // Bit 7 at 106, the last data bit: default 128.
                    m_TypeBit7_106 = new CTypeBBit7106(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit7_106;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 7 bit forbit 212kb/s.
        /// </summary>
        public CTypeBBit7212 TypeBBit7212
        {
            get
            {
                if (m_TypeBit7_212 == null)
                {
                    // Bit 7 at 212: default 64.
                    m_TypeBit7_212 = new CTypeBBit7212(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit7_212;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 7 bit forbit 424kb/s.
        /// </summary>
        public CTypeBBit7424 TypeBBit7424
        {
            get
            {
                if (m_TypeBit7_424 == null)
                {
                    // Bit 7 at 424: default 32.
                    m_TypeBit7_424 = new CTypeBBit7424(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit7_424;
            }
        }
                                        
        /// <summary>
        /// Configuration : Length of 7 bit forbit 848kb/s.
        /// </summary>
        public CTypeBBit7848 TypeBBit7848
        {
            get
            {
                if (m_TypeBit7_848 == null)
                {
                    // Bit 7 at 848: default 16.
                    m_TypeBit7_848 = new CTypeBBit7848(m_coupler, 
                                                        TYPE_B_BIT_MAXI, 
                                                        TYPE_B_BIT_MINI, 
                                                        TYPE_B_BIT_STEP, 
                                                        TYPE_B_BIT_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBit7_848;
            }
        }
                                        
        /// <summary>
        /// Configuration : Stop bit length forbit 106kb/s.
        /// </summary>
        public CTypeBStopBit106 TypeBSofStopBit106
        {
            get
            {
                if (m_TypeBStopBit_106 == null)
                {
                    // Stop bit at 106 uses the bit range and default 128; no separate stop-bit
                    // constants exist.
                    m_TypeBStopBit_106 = new CTypeBStopBit106(m_coupler, 
                                                            TYPE_B_BIT_MAXI, 
                                                            TYPE_B_BIT_MINI, 
                                                            TYPE_B_BIT_STEP, 
                                                            TYPE_B_BIT_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBStopBit_106;
            }
        }
                                        
        /// <summary>
        /// Configuration : Stop bit length forbit 212kb/s.
        /// </summary>
        public CTypeBStopBit212 TypeBSofStopBit212
        {
            get
            {
                if (m_TypeBStopBit_212 == null)
                {
                    // Stop bit at 212: default 64.
                    m_TypeBStopBit_212 = new CTypeBStopBit212(m_coupler, 
                                                            TYPE_B_BIT_MAXI, 
                                                            TYPE_B_BIT_MINI, 
                                                            TYPE_B_BIT_STEP, 
                                                            TYPE_B_BIT_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBStopBit_212;
            }
        }
                                        
        /// <summary>
        /// Configuration : Stop bit length forbit 424kb/s.
        /// </summary>
        public CTypeBStopBit424 TypeBSofStopBit424
        {
            get
            {
                if (m_TypeBStopBit_424 == null)
                {
                    // Stop bit at 424: default 32.
                    m_TypeBStopBit_424 = new CTypeBStopBit424(m_coupler, 
                                                            TYPE_B_BIT_MAXI, 
                                                            TYPE_B_BIT_MINI, 
                                                            TYPE_B_BIT_STEP, 
                                                            TYPE_B_BIT_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBStopBit_424;
            }
        }
                                        
        /// <summary>
        /// Configuration : Stop bit length forbit 848kb/s.
        /// </summary>
        public CTypeBStopBit848 TypeBSofStopBit848
        {
            get
            {
                if (m_TypeBStopBit_848 == null)
                {
                    // Stop bit at 848: default 16.
                    m_TypeBStopBit_848 = new CTypeBStopBit848(m_coupler, 
                                                            TYPE_B_BIT_MAXI, 
                                                            TYPE_B_BIT_MINI, 
                                                            TYPE_B_BIT_STEP, 
                                                            TYPE_B_BIT_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBStopBit_848;
            }
        }
                                        
        /// <summary>
        /// Configuration : EGT length forbit 106kb/s.
        /// </summary>
        public CTypeBEgt106 TypeBSofEgt106
        {
            get
            {
                if (m_TypeBEgt_106 == null)
                {
                    // EGT at 106: default 128 in the 0 to 32767 EGT range, far wider than the 0 to
                    // 255 bit range although the defaults coincide.
                    m_TypeBEgt_106 = new CTypeBEgt106(m_coupler, 
                                                    TYPE_B_EGT_MAXI, 
                                                    TYPE_B_EGT_MINI, 
                                                    TYPE_B_EGT_STEP, 
                                                    TYPE_B_EGT_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBEgt_106;
            }
        }
                                        
        /// <summary>
        /// Configuration : EGT length forbit 212kb/s.
        /// </summary>
        public CTypeBEgt212 TypeBSofEgt212
        {
            get
            {
                if (m_TypeBEgt_212 == null)
                {
                    // EGT at 212: default 64.
                    m_TypeBEgt_212 = new CTypeBEgt212(m_coupler, 
                                                    TYPE_B_EGT_MAXI, 
                                                    TYPE_B_EGT_MINI, 
                                                    TYPE_B_EGT_STEP, 
                                                    TYPE_B_EGT_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBEgt_212;
            }
        }
                                        
        /// <summary>
        /// Configuration : EGT length forbit 424kb/s.
        /// </summary>
        public CTypeBEgt424 TypeBSofEgt424
        {
            get
            {
                if (m_TypeBEgt_424 == null)
                {
                    // EGT at 424: default 32.
                    m_TypeBEgt_424 = new CTypeBEgt424(m_coupler, 
                                                    TYPE_B_EGT_MAXI,
                                                    TYPE_B_EGT_MINI, 
                                                    TYPE_B_EGT_STEP, 
                                                    TYPE_B_EGT_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBEgt_424;
            }
        }
                                        
        /// <summary>
        /// Configuration : EGT length forbit 848kb/s.
        /// </summary>
        public CTypeBEgt848 TypeBSofEgt848
        {
            get
            {
                if (m_TypeBEgt_848 == null)
                {
                    // EGT at 848: default 16.
                    m_TypeBEgt_848 = new CTypeBEgt848(m_coupler, 
                                                    TYPE_B_EGT_MAXI, 
                                                    TYPE_B_EGT_MINI, 
                                                    TYPE_B_EGT_STEP, 
                                                    TYPE_B_EGT_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBEgt_848;
            }
        }
                                        
        /// <summary>
        /// Configuration : EOF length forbit 106kb/s.
        /// </summary>
        public CTypeBEof106 TypeBSofEof106
        {
            get
            {
                if (m_TypeBEof_106 == null)
                {
                    // EOF at 106: default 1280, equal to SOF low at 106.
                    m_TypeBEof_106 = new CTypeBEof106(m_coupler, 
                                                    TYPE_B_EOF_MAXI, 
                                                    TYPE_B_EOF_MINI, 
                                                    TYPE_B_EOF_STEP, 
                                                    TYPE_B_EOF_106_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBEof_106;
            }
        }
                                        
        /// <summary>
        /// Configuration : EOF length forbit 212kb/s.
        /// </summary>
        public CTypeBEof212 TypeBSofEof212
        {
            get
            {
                if (m_TypeBEof_212 == null)
                {
                    // EOF at 212: default 640.
                    m_TypeBEof_212 = new CTypeBEof212(m_coupler, 
                                                    TYPE_B_EOF_MAXI,  
                                                    TYPE_B_EOF_MINI, 
                                                    TYPE_B_EOF_STEP, 
                                                    TYPE_B_EOF_212_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBEof_212;
            }
        }
                                        
        /// <summary>
        /// Configuration : EOF length forbit 424kb/s.
        /// </summary>
        public CTypeBEof424 TypeBSofEof424
        {
            get
            {
                if (m_TypeBEof_424 == null)
                {
                    // EOF at 424: default 320.
                    m_TypeBEof_424 = new CTypeBEof424(m_coupler, 
                                                    TYPE_B_EOF_MAXI, 
                                                    TYPE_B_EOF_MINI, 
                                                    TYPE_B_EOF_STEP, 
                                                    TYPE_B_EOF_424_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBEof_424;
            }
        }
                                        
        /// <summary>
        /// Configuration : EOF length forbit 848kb/s.
        /// </summary>
        public CTypeBEof848 TypeBSofEof848
        {
            get
            {
                if (m_TypeBEof_848 == null)
                {
                    // EOF at 848: default 160, the last Type-B setting and the last property of
                    // the class.
                    m_TypeBEof_848 = new CTypeBEof848(m_coupler, 
                                                    TYPE_B_EOF_MAXI, 
                                                    TYPE_B_EOF_MINI, 
                                                    TYPE_B_EOF_STEP, 
                                                    TYPE_B_EOF_848_DEFAULT,m_TypeBConfig);

                }
                return m_TypeBEof_848;
            }
        }
                                        
        #endregion

        #region METHODES

        /// <summary>
        /// Parametrage valeur action du GET SEPARATED RECEIVED MODE.
        /// </summary>
        /// <returns>Mode reception</returns>
        private CExtendedDictionary<string, int> GetSeparatedValues()
        {
            // A new dictionary is built on each call, so the caller owns it. Codes here start at 1
            // rather than 0, unlike the other two helpers, and DEFAUT_SEPARATED_RX_MODE 1 selects
            // the "Deactivated" entry. Only SeparatedRx calls it, on its first read.
            CExtendedDictionary<string, int> commandList = new CExtendedDictionary<string, int>();
            commandList.Add("Deactivated", 1);
            commandList.Add("Activated", 2);
            return commandList;
        }

        /// <summary>
        /// Parametrage valeur action du Extalid Magnetic Device Handling.
        /// </summary>
        /// <returns>Mode reception</returns>
        private CExtendedDictionary<string, int> GetEMDHandlingValues()
        {
            // Codes 0 and 1 line up with Convert.ToInt32 of a bool (false gives 0, true gives 1).
            // This lets the bool DEFAULT_EMD_HANDLING_MODE map directly onto "No" or "Yes". It is
            // called only when EmdHandling's version check passes.
            CExtendedDictionary<string, int> commandList = new CExtendedDictionary<string, int>();
            commandList.Add("No", 0);
            commandList.Add("Yes", 1);
            return commandList;
        }

        /// <summary>
        /// Parametrage valeur action du GET FWT MODE.
        /// </summary>
        /// <returns>Mode reception</returns>
        private CExtendedDictionary<string, int> GetFwtModeValues()
        {
            // Called by both FwtAMode and FwtBMode, each receiving a separate two-entry
            // dictionary. Code 0, "ISO 14443", is the default passed by both.
            CExtendedDictionary<string, int> commandList = new CExtendedDictionary<string, int>();
            commandList.Add("ISO 14443", 0);
            commandList.Add("Fixed", 1);
            return commandList;
        }
        #endregion
    }
}

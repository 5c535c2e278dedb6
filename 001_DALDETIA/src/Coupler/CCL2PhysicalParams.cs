/*
 * Builds and caches the adjustable physical-layer settings of a contactless coupler. These cover
 * carrier frequency, field strength and field timing, ASK modulation depth, frame waiting times,
 * Type A pauses and Type B frame timings for four rate variants named 106, 212, 424 and 848. Every
 * public property is lazy: its first read constructs a parameter object from the coupler given to
 * the constructor plus values from the constants below and one of four one-element group arrays,
 * and later reads return that cached object. Most parameters receive a maximum, minimum, step and
 * default; the two FWT mode parameters instead receive a name-to-value dictionary from a private
 * helper. The constructor creates no parameters, so a property that is never read never allocates,
 * and every parameter that is created holds the same coupler reference.
 */
using System;
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    //Classe encapsulant la gestion des paramètres physiques du coupleur niveau 2
    internal class CCL2PhysicalParams : CContactLessPhysicalParams
    {
        #region Parameters default value
        //Constantes
        private const int FREQ_MAXI         = 14560000;
        /// <summary>
        /// Together with FREQ_MAXI above, the carrier window is 12560000 to 14560000 with a step of
        /// 100. That is (14560000 - 12560000) / 100 = 20000 steps, and the default of 13560000 lies
        /// exactly in the middle, 1000000 from either bound.
        /// </summary>
        private const int FREQ_MINI         = 12560000;
        private const int FREQ_STEP         = 100;
        private const int FREQ_DEFAULT      = 13560000;

        /// <summary>
        /// Field strength runs from 1 to 150 in unit steps with a default of 100. The minimum is 1,
        /// not 0, so the lowest setting this range allows is still a nonzero value.
        /// </summary>
        private const int FIELD_PERCENT_MAXI    = 150;
        private const int FIELD_PERCENT_MINI    = 1;
        private const int FIELD_PERCENT_STEP    = 1;
        private const int FIELD_PERCENT_DEFAULT = 100;

        /// <summary>
        /// Field rise time spans 0 to 5000. Of the three step constants, FieldRiseTime passes
        /// FIELD_RISE_TIME_1000U_STEP, so its step is 100 and the range holds 0, 100, 200 and so on
        /// up to 5000.
        /// </summary>
        private const int FIELD_RISE_TIME_MAXI      = 5000;
        private const int FIELD_RISE_TIME_MINI      = 0;
        private const int FIELD_RISE_TIME_100U_STEP = 10;
        private const int FIELD_RISE_TIME_1000U_STEP = 100;
        private const int FIELD_RISE_TIME_5000U_STEP = 1000;
        private const int FIELD_RISE_TIME_DEFAULT   = 0;

        /// <summary>
        /// This 0 to 100 range with step 1 is passed to all three ASK modulation parameters (A, B
        /// and Felica). Each of them supplies its own default instead of ASK_MODULATION_DEFAULT:
        /// 100 for Type A, 10 for Type B and 12 for Felica.
        /// </summary>
        private const int ASK_MODULATION_MAXI = 100;
        private const int ASK_MODULATION_MINI = 0;
        private const int ASK_MODULATION_STEP = 1;
        private const int ASK_MODULATION_DEFAULT = 100;
        
        /// <summary>
        /// Rise time and fall time use identical ranges (0 to 2500, step 1) and both default to 0,
        /// their own minimum. Changing only one of these groups makes the two parameters diverge.
        /// </summary>
        private const int RISE_TIME_MAXI    = 2500;
        private const int RISE_TIME_MINI    = 0;
        private const int RISE_TIME_STEP    = 1;
        private const int RISE_TIME_DEFAULT = 0;
        
        private const int FALL_TIME_MAXI    = 2500;
        private const int FALL_TIME_MINI    = 0;
        private const int FALL_TIME_STEP    = 1;
        private const int FALL_TIME_DEFAULT = 0;
        
        /// <summary>
        /// FWT_MAXI of 32767 equals short.MaxValue. This range is shared by FwtA, FwtB and
        /// FwtFelica, which differ only in their defaults (10, 57 and 2500) and in their
        /// configuration group.
        /// </summary>
        private const int FWT_MAXI = 32767;
        private const int FWT_MINI = 0;
        private const int FWT_STEP = 1;
        private const int FWT_TYPE_A_DEFAULT = 10;
        private const int FWT_TYPE_B_DEFAULT = 57;
        private const int FWT_TYPE_FELICA_DEFAULT = 2500;

        /// <summary>
        /// All four Type A pause parameters take this 100 to 4500 range with step 1, not only the
        /// 106 one. Only the default changes with the rate, so editing these three constants
        /// affects all four pauses at once.
        /// </summary>
        private const int TYPEA_PAUSE_106_MAXI = 4500;
        private const int TYPEA_PAUSE_106_MINI = 100;
        private const int TYPEA_PAUSE_106_STEP = 1;
        private const int TYPEA_PAUSE_106_DEFAULT = 2500;
        /// <summary>
        /// Each rate's default is about half the previous one: 2500, 1250, 650, 320. The halving is
        /// exact only for 2500 to 1250, since 1250 / 2 = 625 and 650 / 2 = 325. All four values
        /// stay above the shared minimum of 100.
        /// </summary>
        private const int TYPEA_PAUSE_212_DEFAULT = 1250;
        private const int TYPEA_PAUSE_424_DEFAULT = 650;
        private const int TYPEA_PAUSE_848_DEFAULT = 320;

        /// <summary>
        /// AskModulationA takes its maximum, minimum and step from the shared ASK_MODULATION
        /// constants and only its default from this group. Because the values are equal the result
        /// is the same, but editing only TYPEA_ASK_MODULATION_MAXI, MINI or STEP does not change
        /// AskModulationA.
        /// </summary>
        private const int TYPEA_ASK_MODULATION_MAXI = 100;
        private const int TYPEA_ASK_MODULATION_MINI = 0;
        private const int TYPEA_ASK_MODULATION_STEP = 1;
        private const int TYPEA_ASK_MODULATION_DEFAULT = 100;

        /// <summary>
        /// This default of 10 is used by AskModulationB, which otherwise shares the 0 to 100 ASK
        /// range with the other two modulation parameters.
        /// </summary>
        private const int TYPEB_ASK_MODULATION_DEFAULT = 10;
        
        /// <summary>
        /// SOF timings use a 0 to 32767 range with step 1. The low defaults halve at each rate
        /// (1280, 640, 320, 160), and so do the high defaults (256, 128, 64, 32). At every rate low
        /// is five times high; for example, 1280 / 256 = 5 and 160 / 32 = 5.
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
        /// This 0 to 255 range with step 1 applies to the start bit, bits 0 to 7 and the stop bit.
        /// That makes ten parameters per rate and forty in total. At any one rate they all share
        /// the same default: 128, 64, 32 or 16 for 106, 212, 424 or 848.
        /// </summary>
        private const int TYPE_B_BIT_MAXI = 255;
        private const int TYPE_B_BIT_MINI = 0;
        private const int TYPE_B_BIT_STEP = 1;
        private const int TYPE_B_BIT_106_DEFAULT = 128;
        private const int TYPE_B_BIT_212_DEFAULT = 64;
        private const int TYPE_B_BIT_424_DEFAULT = 32;
        private const int TYPE_B_BIT_848_DEFAULT = 16;

        /// <summary>
        /// EGT defaults match the bit defaults (128, 64, 32, 16), but the EGT range goes up to
        /// 32767 instead of 255.
        /// </summary>
        private const int TYPE_B_EGT_MAXI = 32767;
        private const int TYPE_B_EGT_MINI = 0;
        private const int TYPE_B_EGT_STEP = 1;
        private const int TYPE_B_EGT_106_DEFAULT = 128;
        private const int TYPE_B_EGT_212_DEFAULT = 64;
        private const int TYPE_B_EGT_424_DEFAULT = 32;
        private const int TYPE_B_EGT_848_DEFAULT = 16;

        /// <summary>
        /// EOF defaults are the same numbers as the SOF low defaults (1280, 640, 320, 160) and use
        /// the same 0 to 32767 range.
        /// </summary>
        private const int TYPE_B_EOF_MAXI = 32767;
        private const int TYPE_B_EOF_MINI = 0;
        private const int TYPE_B_EOF_STEP = 1;
        private const int TYPE_B_EOF_106_DEFAULT = 1280;
        private const int TYPE_B_EOF_212_DEFAULT = 640;
        private const int TYPE_B_EOF_424_DEFAULT = 320;
        private const int TYPE_B_EOF_848_DEFAULT = 160;

        /// <summary>
        /// GetSeparatedValues maps "Deactivated" to this value (1) and "Activated" to this value
        /// plus one (2). Changing the constant shifts both entries together.
        /// </summary>
        private const int DEFAUT_SEPARATED_RX_MODE = 1;
        /// <summary>
        /// GetFwtModeValues maps "ISO 14443" to this value (0) and "Fixed" to 1. The same constant
        /// is also passed as the default to FwtAMode and FwtBMode, so the default always points at
        /// the "ISO 14443" entry.
        /// </summary>
        private const int DEFAUT_FWT_MODE = 0;

        /// <summary>
        /// This default of 12 is used by AskModulationFelica, which otherwise shares the 0 to 100
        /// ASK range.
        /// </summary>
        private const int TYPE_FELICA_ASK_MODULATION_DEFAULT = 12;
        #endregion

        //Variables d'instance

        //Antenna
        CFieldStrength m_FieldStrength;
        /// <summary>
        /// Each field below stays null until its property is first read, then keeps that object for
        /// the life of this instance. No code here resets a field, so a parameter object is never
        /// rebuilt with fresh defaults.
        /// </summary>
        CCarrier m_CarrierFrequency;

        //Type A
        CAskModulationA m_AskModulationA;
        /// <summary>
        /// The three ASK modulation fields are held separately because each is built with a
        /// different default and group, even though they share one range.
        /// </summary>
        CAskModulationB m_AskModulationB;
        CAskModulationFelica m_AskModulationFelica;
        CRiseTimeC m_RiseTimeC;
        CFallTimeC m_FallTimeC;
        CFieldRiseTime m_FieldRiseTime;
        CFwtA  m_FwtA;
        CFwtB m_FwtB;
        CFwtFelica m_FwtFelica;
        /// <summary>
        /// The two mode fields hold dictionary-based parameters rather than range-based ones; see
        /// FwtAMode and FwtBMode.
        /// </summary>
        CFwtAMode m_FwtAMode;
        CFwtBMode m_FwtBMode;
        CTypeAPause106 m_TypeAPause106;
        CTypeAPause212 m_TypeAPause212;
        CTypeAPause424 m_TypeAPause424;
        CTypeAPause848 m_TypeAPause848;
        
        //Type B/colisions
        CTypeBSofLow106 m_TypeBSofLow106;
        /// <summary>
        /// The Type B block has 56 fields. These are four rates for each of SOF low, SOF high,
        /// start bit, stop bit, EGT and EOF (24), plus four rates for each of the eight data bits
        /// (32).
        /// </summary>
        CTypeBSofLow212 m_TypeBSofLow212;
        CTypeBSofLow424 m_TypeBSofLow424;
        CTypeBSofLow848 m_TypeBSofLow848;
        CTypeBSofHigh106 m_TypeBSofHigh106;
        CTypeBSofHigh212 m_TypeBSofHigh212;
        CTypeBSofHigh424 m_TypeBSofHigh424;
        CTypeBSofHigh848 m_TypeBSofHigh848;
        CTypeBStartBit106 m_TypeBStartBit106;
        CTypeBStartBit212 m_TypeBStartBit212;
        CTypeBStartBit424 m_TypeBStartBit424;
        CTypeBStartBit848 m_TypeBStartBit848;
        /// <summary>
        /// The data-bit fields follow the pattern m_TypeBitN_rate, with N from 0 to 7. Each is
        /// typed with the matching CTypeBBitN class for that rate.
        /// </summary>
        CTypeBBit0106 m_TypeBit0_106;
        CTypeBBit0212 m_TypeBit0_212;
        CTypeBBit0424 m_TypeBit0_424;
        CTypeBBit0848 m_TypeBit0_848;
        CTypeBBit1106 m_TypeBit1_106;
        CTypeBBit1212 m_TypeBit1_212;
        CTypeBBit1424 m_TypeBit1_424;
        CTypeBBit1848 m_TypeBit1_848;
        CTypeBBit2106 m_TypeBit2_106;
        CTypeBBit2212 m_TypeBit2_212;
        CTypeBBit2424 m_TypeBit2_424;
        CTypeBBit2848 m_TypeBit2_848;
        CTypeBBit3106 m_TypeBit3_106;
        CTypeBBit3212 m_TypeBit3_212;
        CTypeBBit3424 m_TypeBit3_424;
        CTypeBBit3848 m_TypeBit3_848;
        CTypeBBit4106 m_TypeBit4_106;
        CTypeBBit4212 m_TypeBit4_212;
        CTypeBBit4424 m_TypeBit4_424;
        CTypeBBit4848 m_TypeBit4_848;
        CTypeBBit5106 m_TypeBit5_106;
        CTypeBBit5212 m_TypeBit5_212;
        CTypeBBit5424 m_TypeBit5_424;
        CTypeBBit5848 m_TypeBit5_848;
        CTypeBBit6106 m_TypeBit6_106;
        CTypeBBit6212 m_TypeBit6_212;
        CTypeBBit6424 m_TypeBit6_424;
        CTypeBBit6848 m_TypeBit6_848;
        CTypeBBit7106 m_TypeBit7_106;
        CTypeBBit7212 m_TypeBit7_212;
        CTypeBBit7424 m_TypeBit7_424;
        CTypeBBit7848 m_TypeBit7_848;
        /// <summary>
        /// The stop-bit fields are exposed through properties named TypeBSofStopBit106 to 848, not
        /// TypeBStopBit.
        /// </summary>
        CTypeBStopBit106 m_TypeBStopBit_106;
        CTypeBStopBit212 m_TypeBStopBit_212;
        CTypeBStopBit424 m_TypeBStopBit_424;
        CTypeBStopBit848 m_TypeBStopBit_848;
        CTypeBEgt106 m_TypeBEgt_106;
        CTypeBEgt212 m_TypeBEgt_212;
        CTypeBEgt424 m_TypeBEgt_424;
        CTypeBEgt848 m_TypeBEgt_848;
        CTypeBEof106 m_TypeBEof_106;
        CTypeBEof212 m_TypeBEof_212;
        CTypeBEof424 m_TypeBEof_424;
        CTypeBEof848 m_TypeBEof_848;

        //Référence à l'objet coupleur (abstrait en CL1)
        ICoupler m_coupler;

        /// <summary>
        /// Each group array has one element and is created once per instance. The same array
        /// reference goes to every parameter in that group, so changing its element would change
        /// the group seen by all of them. m_GeneralConfig (Antenna) goes to FieldStrength,
        /// CarrierFrequency, RiseTime, FallTime and FieldRiseTime.
        /// </summary>
        EConfigInterface[] m_GeneralConfig = { EConfigInterface.Antenna };
        /// <summary>
        /// The TypeA group goes to AskModulationA, FwtA, FwtAMode and the four Type A pause
        /// parameters.
        /// </summary>
        EConfigInterface[] m_TypeAConfig = { EConfigInterface.TypeA };
        /// <summary>
        /// The TypeB group goes to AskModulationB, FwtB, FwtBMode and all 56 Type B timing
        /// parameters.
        /// </summary>
        EConfigInterface[] m_TypeBConfig = { EConfigInterface.TypeB };
        /// <summary>
        /// The Felica group goes only to AskModulationFelica and FwtFelica.
        /// </summary>
        EConfigInterface[] m_FelicaConfig = { EConfigInterface.Felica };
        


        #region ==================== Constructeur =======================
        //Constructeur
        internal CCL2PhysicalParams(ICoupler coupler)
        {
            // The constructor only stores the coupler and does no checking. A null coupler is kept
            // as is and forwarded unchanged to every parameter object when it is first built.
            m_coupler = coupler;
        }
        #endregion
        
        #region ============== Implémentation des paramètres =================
        //Champ (générique ou Type A)
        public CFieldStrength FieldStrength
        {
            // The lazy pattern starts here and repeats in every property below. The first read
            // builds the object, and every later read skips straight to the return.
            get {
                // Because the null check and the assignment are the only guard, the object built
                // on the first read is the one all later readers see, so any state it holds
                // carries over between reads.
                if (m_FieldStrength == null)
                {
                    // Argument order is coupler, maximum, minimum, step, default, group. Every
                    // range-based property below passes the maximum before the minimum.
                    m_FieldStrength = new CFieldStrength(
                        m_coupler,
                        FIELD_PERCENT_MAXI,
                        FIELD_PERCENT_MINI,
                        FIELD_PERCENT_STEP,
                        FIELD_PERCENT_DEFAULT,
                        m_GeneralConfig
                    );
                }
                return m_FieldStrength;
            }
        }
        
        //Fréquence porteuse
        public CCarrier CarrierFrequency
        {
            get
            {
                // The carrier shares m_GeneralConfig with FieldStrength, so both are tagged with
                // the Antenna group.
                if (m_CarrierFrequency == null)
                {
                    // The carrier is built with the 12560000 to 14560000 window, step 100 and the
                    // centre default of 13560000.
                    m_CarrierFrequency = new CCarrier(
                        m_coupler,
                        FREQ_MAXI,
                        FREQ_MINI,
                        FREQ_STEP,
                        FREQ_DEFAULT,
                        m_GeneralConfig
                    );
                }
                return m_CarrierFrequency;
            }
        }
        
        //Type B-'10%' ASK modulation
        public CAskModulationB AskModulationB
        {
            // The Type B modulation uses the shared 0 to 100 range but passes
            // TYPEB_ASK_MODULATION_DEFAULT (10), not ASK_MODULATION_DEFAULT (100).
            get
            {
                if (m_AskModulationB == null)
                {
                    // It is tagged with the TypeB group, unlike the carrier and field parameters
                    // above, which use Antenna.
                    m_AskModulationB = new CAskModulationB(
                        m_coupler,
                        ASK_MODULATION_MAXI,
                        ASK_MODULATION_MINI,
                        ASK_MODULATION_STEP,
                        TYPEB_ASK_MODULATION_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_AskModulationB;
            }
        }

        //Type A-'100%' ASK modulation
        public CAskModulationA AskModulationA
        {
            // Range comes from the shared ASK constants and the default from
            // TYPEA_ASK_MODULATION_DEFAULT (100). The group is TypeA.
            get
            {
                if (m_AskModulationA == null)
                {
                    m_AskModulationA = new CAskModulationA(
                        m_coupler,
                        ASK_MODULATION_MAXI,
                        ASK_MODULATION_MINI,
                        ASK_MODULATION_STEP,
                        TYPEA_ASK_MODULATION_DEFAULT,
                        m_TypeAConfig
                    );
                }
                return m_AskModulationA;
            }
        }

        //Modulation
        public CAskModulationFelica AskModulationFelica
        {
            // The Felica modulation uses the same 0 to 100 range with a default of 12 and is
            // tagged with the Felica group.
            get
            {
                if (m_AskModulationFelica == null)
                {
                    m_AskModulationFelica = new CAskModulationFelica(
                        m_coupler,
                        ASK_MODULATION_MAXI,
                        ASK_MODULATION_MINI,
                        ASK_MODULATION_STEP,
                        TYPE_FELICA_ASK_MODULATION_DEFAULT,
                        m_FelicaConfig
                    );
                }
                return m_AskModulationFelica;
            }
        }

        //RiseTime A
        public CRiseTimeC RiseTime
        {
            // Rise time is tagged with the Antenna group through m_GeneralConfig, not the TypeA
            // group. Its default of 0 equals its minimum.
            get {
                if (m_RiseTimeC == null)
                {
                    m_RiseTimeC = new CRiseTimeC(
                        m_coupler,
                        RISE_TIME_MAXI,
                        RISE_TIME_MINI,
                        RISE_TIME_STEP,
                        RISE_TIME_DEFAULT,
                        m_GeneralConfig
                    );
                }
                return m_RiseTimeC;
            }
        }
        
        //FallTime A
        public CFallTimeC FallTime
        {
            // Fall time mirrors RiseTime exactly: range 0 to 2500, step 1, default 0, Antenna
            // group.
            get
            {
                if (m_FallTimeC == null)
                {
                    m_FallTimeC = new CFallTimeC(
                        m_coupler,
                        FALL_TIME_MAXI,
                        FALL_TIME_MINI,
                        FALL_TIME_STEP,
                        FALL_TIME_DEFAULT,
                        m_GeneralConfig
                    );
                }
                return m_FallTimeC;
            }
        }

        public CFieldRiseTime FieldRiseTime
        {
            // The step passed is FIELD_RISE_TIME_1000U_STEP, which is 100. Over the 0 to 5000
            // range that gives 5000 / 100 = 50 steps above the default of 0.
            get {
                if (m_FieldRiseTime == null)
                {
                    m_FieldRiseTime = new CFieldRiseTime(
                        m_coupler,
                        FIELD_RISE_TIME_MAXI,
                        FIELD_RISE_TIME_MINI,
                        FIELD_RISE_TIME_1000U_STEP,
                        FIELD_RISE_TIME_DEFAULT,
                        m_GeneralConfig
                    );
                }
                return m_FieldRiseTime;
            }
        }


        public CFwtA FwtA
        {
            // The Type A frame waiting time defaults to 10 within the 0 to 32767 range and is
            // tagged with TypeA.
            get {
                if (m_FwtA == null)
                {
                    m_FwtA = new  CFwtA(
                        m_coupler,
                        FWT_MAXI,
                        FWT_MINI,
                        FWT_STEP,
                        FWT_TYPE_A_DEFAULT,
                        m_TypeAConfig
                    );
                }
                return m_FwtA;
            }
        }

        public CFwtB FwtB
        {
            // The Type B frame waiting time uses the same range as FwtA but defaults to 57 and is
            // tagged with TypeB.
            get {
                if (m_FwtB == null)
                {
                    m_FwtB = new CFwtB(
                        m_coupler,
                        FWT_MAXI,
                        FWT_MINI,
                        FWT_STEP,
                        FWT_TYPE_B_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_FwtB;
            }
        }

        public CFwtFelica FwtFelica
        {
            // The Felica frame waiting time defaults to 2500, far above the Type A and Type B
            // defaults, in the same 0 to 32767 range.
            get
            {
                if (m_FwtFelica == null)
                {
                    m_FwtFelica = new CFwtFelica(
                        m_coupler,
                        FWT_MAXI,
                        FWT_MINI,
                        FWT_STEP,
                        FWT_TYPE_FELICA_DEFAULT,
                        m_FelicaConfig
                    );
                }
                return m_FwtFelica;
            }
        }
        public CFwtAMode FwtAMode
        {
            // The mode parameter receives a choice list instead of a numeric range.
            // GetFwtModeValues builds a new dictionary on each call, so FwtAMode and FwtBMode
            // never share one dictionary instance.
            get
            {
                if (m_FwtAMode == null)
                {
                    // The default DEFAUT_FWT_MODE (0) matches the "ISO 14443" entry of the
                    // dictionary passed just before it.
                    m_FwtAMode = new CFwtAMode(
                        m_coupler,
                        GetFwtModeValues(),
                        DEFAUT_FWT_MODE,
                        m_TypeAConfig
                    );
                }
                return m_FwtAMode;
            }
        }
        public CFwtBMode FwtBMode
        {
            // FwtBMode is built like FwtAMode, with the same two entries and the same default of
            // 0, but tagged with the TypeB group.
            get
            {
                if (m_FwtBMode == null)
                {
                    m_FwtBMode = new CFwtBMode(
                        m_coupler,
                        GetFwtModeValues(),
                        DEFAUT_FWT_MODE,
                        m_TypeBConfig
                    );
                }
                return m_FwtBMode;
            }
        }


        public CTypeAPause106 TypeAPause106
        {
            // The 106 pause defaults to 2500, inside its 100 to 4500 range.
            get {
                if (m_TypeAPause106 == null)
                {
                    m_TypeAPause106 = new CTypeAPause106(
                        m_coupler,
                        TYPEA_PAUSE_106_MAXI,
                        TYPEA_PAUSE_106_MINI,
                        TYPEA_PAUSE_106_STEP,
                        TYPEA_PAUSE_106_DEFAULT,
                        m_TypeAConfig
                    );
                }
                return m_TypeAPause106;
            }
        }

        public CTypeAPause212 TypeAPause212
        {
            // The 212 pause reuses the 106 range constants; only its default of 1250 (half of
            // 2500) is its own.
            get {
                if (m_TypeAPause212 == null)
                {
                    m_TypeAPause212 = new CTypeAPause212(
                        m_coupler,
                        TYPEA_PAUSE_106_MAXI,
                        TYPEA_PAUSE_106_MINI,
                        TYPEA_PAUSE_106_STEP,
                        TYPEA_PAUSE_212_DEFAULT,
                        m_TypeAConfig
                    );
                }
                return m_TypeAPause212;
            }
        }

        public CTypeAPause424 TypeAPause424
        {
            // The 424 pause defaults to 650, slightly above half of 1250 (625), within the same
            // 100 to 4500 range.
            get {
                if (m_TypeAPause424 == null)
                {
                    m_TypeAPause424 = new CTypeAPause424(
                        m_coupler,
                        TYPEA_PAUSE_106_MAXI,
                        TYPEA_PAUSE_106_MINI,
                        TYPEA_PAUSE_106_STEP,
                        TYPEA_PAUSE_424_DEFAULT,
                        m_TypeAConfig
                    );
                }
                return m_TypeAPause424;
            }
        }

        public CTypeAPause848 TypeAPause848
        {
            // The 848 pause defaults to 320, the smallest Type A pause default, still above the
            // shared minimum of 100.
            get {
                if (m_TypeAPause848 == null)
                {
                    m_TypeAPause848 = new CTypeAPause848(
                        m_coupler,
                        TYPEA_PAUSE_106_MAXI,
                        TYPEA_PAUSE_106_MINI,
                        TYPEA_PAUSE_106_STEP,
                        TYPEA_PAUSE_848_DEFAULT,
                        m_TypeAConfig
                    );
                }
                return m_TypeAPause848;
            }
        }


        public CTypeBSofLow106 TypeBSofLow106
        {
            // SOF low at 106 defaults to 1280, the largest SOF value, and is tagged with TypeB.
            get {
                if (m_TypeBSofLow106 == null)
                {
                    m_TypeBSofLow106 = new CTypeBSofLow106(
                        m_coupler,
                        TYPE_B_SOF_MAXI,
                        TYPE_B_SOF_MINI,
                        TYPE_B_SOF_STEP,
                        TYPE_B_SOF_LOW_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBSofLow106;
            }
        }


        public CTypeBSofLow212 TypeBSofLow212
        {
            // SOF low at 212 defaults to 640, exactly half of the 106 value.
            get {
                if (m_TypeBSofLow212 == null)
                {
                    m_TypeBSofLow212 = new CTypeBSofLow212(
                        m_coupler,
                        TYPE_B_SOF_MAXI,
                        TYPE_B_SOF_MINI,
                        TYPE_B_SOF_STEP,
                        TYPE_B_SOF_LOW_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBSofLow212;
            }
        }


        public CTypeBSofLow424 TypeBSofLow424
        {
            // SOF low at 424 defaults to 320, half of the 212 value.
            get {
                if (m_TypeBSofLow424 == null)
                {
                    m_TypeBSofLow424 = new CTypeBSofLow424(
                        m_coupler,
                        TYPE_B_SOF_MAXI,
                        TYPE_B_SOF_MINI,
                        TYPE_B_SOF_STEP,
                        TYPE_B_SOF_LOW_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBSofLow424;
            }
        }


        public CTypeBSofLow848 TypeBSofLow848
        {
            // SOF low at 848 defaults to 160, which is 1280 / 8 after three halvings.
            get {
                if (m_TypeBSofLow848 == null)
                {
                    m_TypeBSofLow848 = new CTypeBSofLow848(
                        m_coupler,
                        TYPE_B_SOF_MAXI,
                        TYPE_B_SOF_MINI,
                        TYPE_B_SOF_STEP,
                        TYPE_B_SOF_LOW_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBSofLow848;
            }
        }


        public CTypeBSofHigh106 TypeBSofHigh106
        {
            // SOF high at 106 defaults to 256, one fifth of the 1280 SOF low default at the same
            // rate.
            get {
                if (m_TypeBSofHigh106 == null)
                {
                    m_TypeBSofHigh106 = new CTypeBSofHigh106(
                        m_coupler,
                        TYPE_B_SOF_MAXI,
                        TYPE_B_SOF_MINI,
                        TYPE_B_SOF_STEP,
                        TYPE_B_SOF_HIGH_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBSofHigh106;
            }
        }


        public CTypeBSofHigh212 TypeBSofHigh212
        {
            // SOF high at 212 defaults to 128 (640 / 5).
            get {
                if (m_TypeBSofHigh212 == null)
                {
                    m_TypeBSofHigh212 = new CTypeBSofHigh212(
                        m_coupler,
                        TYPE_B_SOF_MAXI,
                        TYPE_B_SOF_MINI,
                        TYPE_B_SOF_STEP,
                        TYPE_B_SOF_HIGH_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBSofHigh212;
            }
        }
        public CTypeBSofHigh424 TypeBSofHigh424
        {
            // SOF high at 424 defaults to 64 (320 / 5).
            get {
                if (m_TypeBSofHigh424 == null)
                {
                    m_TypeBSofHigh424 = new CTypeBSofHigh424(
                        m_coupler,
                        TYPE_B_SOF_MAXI,
                        TYPE_B_SOF_MINI,
                        TYPE_B_SOF_STEP,
                        TYPE_B_SOF_HIGH_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBSofHigh424;
            }
        }


        public CTypeBSofHigh848 TypeBSofHigh848
        {
            // SOF high at 848 defaults to 32 (160 / 5), the smallest SOF default.
            get {
                if (m_TypeBSofHigh848 == null)
                {
                    m_TypeBSofHigh848 = new CTypeBSofHigh848(
                        m_coupler,
                        TYPE_B_SOF_MAXI,
                        TYPE_B_SOF_MINI,
                        TYPE_B_SOF_STEP,
                        TYPE_B_SOF_HIGH_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBSofHigh848;
            }
        }
        /// <summary>
        /// The property name carries "Sof" but it returns m_TypeBStartBit106 of type
        /// CTypeBStartBit106. It uses the 0 to 255 bit range and the 106 bit default of 128.
        /// </summary>
        public CTypeBStartBit106 TypeBSofStartBit106
        {
            get
            {
                if (m_TypeBStartBit106 == null)
                {
                    m_TypeBStartBit106 = new CTypeBStartBit106(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBStartBit106;
            }
        }


        /// <summary>
        /// Start bit at 212 defaults to 64 and uses the same 0 to 255 range.
        /// </summary>
        public CTypeBStartBit212 TypeBSofStartBit212
        {
            get
            {
                if (m_TypeBStartBit212 == null)
                {
                    m_TypeBStartBit212 = new CTypeBStartBit212(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBStartBit212;
            }
        }


        /// <summary>
        /// Start bit at 424 defaults to 32.
        /// </summary>
        public CTypeBStartBit424 TypeBSofStartBit424
        {
            get
            {
                if (m_TypeBStartBit424 == null)
                {
                    m_TypeBStartBit424 = new CTypeBStartBit424(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBStartBit424;
            }
        }


        /// <summary>
        /// Start bit at 848 defaults to 16. Each rate halves the default while the 0 to 255 range
        /// stays fixed.
        /// </summary>
        public CTypeBStartBit848 TypeBSofStartBit848
        {
            get
            {
                if (m_TypeBStartBit848 == null)
                {
                    m_TypeBStartBit848 = new CTypeBStartBit848(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBStartBit848;
            }
        }
        /// <summary>
        /// Bit 0 at 106 uses exactly the same constants as the start bit at 106, so both begin at
        /// 128. Changing TYPE_B_BIT_106_DEFAULT moves all ten bit-level parameters at this rate
        /// together.
        /// </summary>
        public CTypeBBit0106 TypeBBit0106
        {
            get
            {
                if (m_TypeBit0_106 == null)
                {
                    m_TypeBit0_106 = new CTypeBBit0106(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit0_106;
            }
        }


        /// <summary>
        /// Bit 0 at 212 defaults to 64.
        /// </summary>
        public CTypeBBit0212 TypeBBit0212
        {
            get
            {
                if (m_TypeBit0_212 == null)
                {
                    m_TypeBit0_212 = new CTypeBBit0212(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit0_212;
            }
        }


        /// <summary>
        /// Bit 0 at 424 defaults to 32.
        /// </summary>
        public CTypeBBit0424 TypeBBit0424
        {
            get
            {
                if (m_TypeBit0_424 == null)
                {
                    m_TypeBit0_424 = new CTypeBBit0424(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit0_424;
            }
        }


        /// <summary>
        /// Bit 0 at 848 defaults to 16.
        /// </summary>
        public CTypeBBit0848 TypeBBit0848
        {
            get
            {
                if (m_TypeBit0_848 == null)
                {
                    m_TypeBit0_848 = new CTypeBBit0848(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit0_848;
            }
        }


        /// <summary>
        /// Bit 1 repeats the bit 0 pattern. Its 106 variant defaults to 128 in 0 to 255 with the
        /// TypeB group.
        /// </summary>
        public CTypeBBit1106 TypeBBit1106
        {
            get
            {
                if (m_TypeBit1_106 == null)
                {
                    m_TypeBit1_106 = new CTypeBBit1106(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit1_106;
            }
        }


        /// <summary>
        /// Bit 1 at 212 defaults to 64.
        /// </summary>
        public CTypeBBit1212 TypeBBit1212
        {
            get
            {
                if (m_TypeBit1_212 == null)
                {
                    m_TypeBit1_212 = new CTypeBBit1212(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit1_212;
            }
        }


        /// <summary>
        /// Bit 1 at 424 defaults to 32.
        /// </summary>
        public CTypeBBit1424 TypeBBit1424
        {
            get
            {
                if (m_TypeBit1_424 == null)
                {
                    m_TypeBit1_424 = new CTypeBBit1424(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit1_424;
            }
        }


        /// <summary>
        /// Bit 1 at 848 defaults to 16.
        /// </summary>
        public CTypeBBit1848 TypeBBit1848
        {
            get
            {
                if (m_TypeBit1_848 == null)
                {
                    m_TypeBit1_848 = new CTypeBBit1848(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit1_848;
            }
        }
        /// <summary>
        /// Bit 2 at 106 defaults to 128. Each bit position is a separate object, so it can be tuned
        /// independently of its neighbours after creation.
        /// </summary>
        public CTypeBBit2106 TypeBBit2106
        {
            get
            {
                if (m_TypeBit2_106 == null)
                {
                    m_TypeBit2_106 = new CTypeBBit2106(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit2_106;
            }
        }


        /// <summary>
        /// Bit 2 at 212 defaults to 64.
        /// </summary>
        public CTypeBBit2212 TypeBBit2212
        {
            get
            {
                if (m_TypeBit2_212 == null)
                {
                    m_TypeBit2_212 = new CTypeBBit2212(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit2_212;
            }
        }


        /// <summary>
        /// Bit 2 at 424 defaults to 32.
        /// </summary>
        public CTypeBBit2424 TypeBBit2424
        {
            get
            {
                if (m_TypeBit2_424 == null)
                {
                    m_TypeBit2_424 = new CTypeBBit2424(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit2_424;
            }
        }


        /// <summary>
        /// Bit 2 at 848 defaults to 16.
        /// </summary>
        public CTypeBBit2848 TypeBBit2848
        {
            get
            {
                if (m_TypeBit2_848 == null)
                {
                    m_TypeBit2_848 = new CTypeBBit2848(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit2_848;
            }
        }
        /// <summary>
        /// Bit 3 at 106 defaults to 128 in the 0 to 255 range.
        /// </summary>
        public CTypeBBit3106 TypeBBit3106
        {
            get
            {
                if (m_TypeBit3_106 == null)
                {
                    m_TypeBit3_106 = new CTypeBBit3106(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit3_106;
            }
        }


        /// <summary>
        /// Bit 3 at 212 defaults to 64.
        /// </summary>
        public CTypeBBit3212 TypeBBit3212
        {
            get
            {
                if (m_TypeBit3_212 == null)
                {
                    m_TypeBit3_212 = new CTypeBBit3212(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit3_212;
            }
        }


        /// <summary>
        /// Bit 3 at 424 defaults to 32.
        /// </summary>
        public CTypeBBit3424 TypeBBit3424
        {
            get
            {
                if (m_TypeBit3_424 == null)
                {
                    m_TypeBit3_424 = new CTypeBBit3424(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit3_424;
            }
        }


        /// <summary>
        /// Bit 3 at 848 defaults to 16.
        /// </summary>
        public CTypeBBit3848 TypeBBit3848
        {
            get
            {
                if (m_TypeBit3_848 == null)
                {
                    m_TypeBit3_848 = new CTypeBBit3848(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit3_848;
            }
        }
        /// <summary>
        /// Bit 4 at 106 defaults to 128. Like every bit property, it is built only when first read.
        /// </summary>
        public CTypeBBit4106 TypeBBit4106
        {
            get
            {
                if (m_TypeBit4_106 == null)
                {
                    m_TypeBit4_106 = new CTypeBBit4106(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit4_106;
            }
        }


        /// <summary>
        /// Bit 4 at 212 defaults to 64.
        /// </summary>
        public CTypeBBit4212 TypeBBit4212
        {
            get
            {
                if (m_TypeBit4_212 == null)
                {
                    m_TypeBit4_212 = new CTypeBBit4212(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit4_212;
            }
        }


        /// <summary>
        /// Bit 4 at 424 defaults to 32.
        /// </summary>
        public CTypeBBit4424 TypeBBit4424
        {
            get
            {
                if (m_TypeBit4_424 == null)
                {
                    m_TypeBit4_424 = new CTypeBBit4424(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit4_424;
            }
        }


        /// <summary>
        /// Bit 4 at 848 defaults to 16.
        /// </summary>
        public CTypeBBit4848 TypeBBit4848
        {
            get
            {
                if (m_TypeBit4_848 == null)
                {
                    m_TypeBit4_848 = new CTypeBBit4848(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit4_848;
            }
        }
        /// <summary>
        /// Bit 5 at 106 defaults to 128.
        /// </summary>
        public CTypeBBit5106 TypeBBit5106
        {
            get
            {
                if (m_TypeBit5_106 == null)
                {
                    m_TypeBit5_106 = new CTypeBBit5106(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit5_106;
            }
        }


        /// <summary>
        /// Bit 5 at 212 defaults to 64.
        /// </summary>
        public CTypeBBit5212 TypeBBit5212
        {
            get
            {
                if (m_TypeBit5_212 == null)
                {
                    m_TypeBit5_212 = new CTypeBBit5212(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit5_212;
            }
        }


        /// <summary>
        /// Bit 5 at 424 defaults to 32.
        /// </summary>
        public CTypeBBit5424 TypeBBit5424
        {
            get
            {
                if (m_TypeBit5_424 == null)
                {
                    m_TypeBit5_424 = new CTypeBBit5424(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit5_424;
            }
        }


        /// <summary>
        /// Bit 5 at 848 defaults to 16.
        /// </summary>
        public CTypeBBit5848 TypeBBit5848
        {
            get
            {
                if (m_TypeBit5_848 == null)
                {
                    m_TypeBit5_848 = new CTypeBBit5848(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit5_848;
            }
        }
        /// <summary>
        /// Bit 6 at 106 defaults to 128.
        /// </summary>
        public CTypeBBit6106 TypeBBit6106
        {
            get
            {
                if (m_TypeBit6_106 == null)
                {
                    m_TypeBit6_106 = new CTypeBBit6106(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit6_106;
            }
        }


        /// <summary>
        /// Bit 6 at 212 defaults to 64.
        /// </summary>
        public CTypeBBit6212 TypeBBit6212
        {
            get
            {
                if (m_TypeBit6_212 == null)
                {
                    m_TypeBit6_212 = new CTypeBBit6212(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit6_212;
            }
        }


        /// <summary>
        /// Bit 6 at 424 defaults to 32.
        /// </summary>
        public CTypeBBit6424 TypeBBit6424
        {
            get
            {
                if (m_TypeBit6_424 == null)
                {
                    m_TypeBit6_424 = new CTypeBBit6424(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit6_424;
            }
        }


        /// <summary>
        /// Bit 6 at 848 defaults to 16.
        /// </summary>
        public CTypeBBit6848 TypeBBit6848
        {
            get
            {
                if (m_TypeBit6_848 == null)
                {
                    m_TypeBit6_848 = new CTypeBBit6848(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit6_848;
            }
        }
        /// <summary>
        /// Bit 7, the last data bit, defaults to 128 at 106. It completes the eight-bit set that
        /// sits between the start and stop bits in the field list.
        /// </summary>
        public CTypeBBit7106 TypeBBit7106
        {
            get
            {
                if (m_TypeBit7_106 == null)
                {
                    m_TypeBit7_106 = new CTypeBBit7106(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit7_106;
            }
        }


        /// <summary>
        /// Bit 7 at 212 defaults to 64.
        /// </summary>
        public CTypeBBit7212 TypeBBit7212
        {
            get
            {
                if (m_TypeBit7_212 == null)
                {
                    m_TypeBit7_212 = new CTypeBBit7212(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit7_212;
            }
        }


        /// <summary>
        /// Bit 7 at 424 defaults to 32.
        /// </summary>
        public CTypeBBit7424 TypeBBit7424
        {
            get
            {
                if (m_TypeBit7_424 == null)
                {
                    m_TypeBit7_424 = new CTypeBBit7424(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit7_424;
            }
        }


        /// <summary>
        /// Bit 7 at 848 defaults to 16.
        /// </summary>
        public CTypeBBit7848 TypeBBit7848
        {
            get
            {
                if (m_TypeBit7_848 == null)
                {
                    m_TypeBit7_848 = new CTypeBBit7848(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBit7_848;
            }
        }
        /// <summary>
        /// The stop bit at 106 uses the same 0 to 255 range and default of 128 as the start bit and
        /// data bits. The property name carries "Sof" while the field is m_TypeBStopBit_106.
        /// </summary>
        public CTypeBStopBit106 TypeBSofStopBit106
        {
            get
            {
                if (m_TypeBStopBit_106 == null)
                {
                    m_TypeBStopBit_106 = new CTypeBStopBit106(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBStopBit_106;
            }
        }


        /// <summary>
        /// Stop bit at 212 defaults to 64.
        /// </summary>
        public CTypeBStopBit212 TypeBSofStopBit212
        {
            get
            {
                if (m_TypeBStopBit_212 == null)
                {
                    m_TypeBStopBit_212 = new CTypeBStopBit212(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBStopBit_212;
            }
        }


        /// <summary>
        /// Stop bit at 424 defaults to 32.
        /// </summary>
        public CTypeBStopBit424 TypeBSofStopBit424
        {
            get
            {
                if (m_TypeBStopBit_424 == null)
                {
                    m_TypeBStopBit_424 = new CTypeBStopBit424(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBStopBit_424;
            }
        }


        /// <summary>
        /// Stop bit at 848 defaults to 16.
        /// </summary>
        public CTypeBStopBit848 TypeBSofStopBit848
        {
            get
            {
                if (m_TypeBStopBit_848 == null)
                {
                    m_TypeBStopBit_848 = new CTypeBStopBit848(
                        m_coupler,
                        TYPE_B_BIT_MAXI,
                        TYPE_B_BIT_MINI,
                        TYPE_B_BIT_STEP,
                        TYPE_B_BIT_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBStopBit_848;
            }
        }
        /// <summary>
        /// EGT at 106 defaults to 128 like the bit parameters, but its maximum is 32767
        /// (TYPE_B_EGT_MAXI) rather than 255.
        /// </summary>
        public CTypeBEgt106 TypeBSofEgt106
        {
            get
            {
                if (m_TypeBEgt_106 == null)
                {
                    m_TypeBEgt_106 = new CTypeBEgt106(
                        m_coupler,
                        TYPE_B_EGT_MAXI,
                        TYPE_B_EGT_MINI,
                        TYPE_B_EGT_STEP,
                        TYPE_B_EGT_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBEgt_106;
            }
        }


        /// <summary>
        /// EGT at 212 defaults to 64.
        /// </summary>
        public CTypeBEgt212 TypeBSofEgt212
        {
            get
            {
                if (m_TypeBEgt_212 == null)
                {
                    m_TypeBEgt_212 = new CTypeBEgt212(
                        m_coupler,
                        TYPE_B_EGT_MAXI,
                        TYPE_B_EGT_MINI,
                        TYPE_B_EGT_STEP,
                        TYPE_B_EGT_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBEgt_212;
            }
        }


        /// <summary>
        /// EGT at 424 defaults to 32.
        /// </summary>
        public CTypeBEgt424 TypeBSofEgt424
        {
            get
            {
                if (m_TypeBEgt_424 == null)
                {
                    m_TypeBEgt_424 = new CTypeBEgt424(
                        m_coupler,
                        TYPE_B_EGT_MAXI,
                        TYPE_B_EGT_MINI,
                        TYPE_B_EGT_STEP,
                        TYPE_B_EGT_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBEgt_424;
            }
        }


        /// <summary>
        /// EGT at 848 defaults to 16, with the same 0 to 32767 range as the other EGT rates.
        /// </summary>
        public CTypeBEgt848 TypeBSofEgt848
        {
            get
            {
                if (m_TypeBEgt_848 == null)
                {
                    m_TypeBEgt_848 = new CTypeBEgt848(
                        m_coupler,
                        TYPE_B_EGT_MAXI,
                        TYPE_B_EGT_MINI,
                        TYPE_B_EGT_STEP,
                        TYPE_B_EGT_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBEgt_848;
            }
        }
        /// <summary>
        /// EOF at 106 defaults to 1280, the same number as SOF low at 106, within 0 to 32767.
        /// </summary>
        public CTypeBEof106 TypeBSofEof106
        {
            get
            {
                if (m_TypeBEof_106 == null)
                {
                    m_TypeBEof_106 = new CTypeBEof106(
                        m_coupler,
                        TYPE_B_EOF_MAXI,
                        TYPE_B_EOF_MINI,
                        TYPE_B_EOF_STEP,
                        TYPE_B_EOF_106_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBEof_106;
            }
        }


        /// <summary>
        /// EOF at 212 defaults to 640.
        /// </summary>
        public CTypeBEof212 TypeBSofEof212
        {
            get
            {
                if (m_TypeBEof_212 == null)
                {
                    m_TypeBEof_212 = new CTypeBEof212(
                        m_coupler,
                        TYPE_B_EOF_MAXI,
                        TYPE_B_EOF_MINI,
                        TYPE_B_EOF_STEP,
                        TYPE_B_EOF_212_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBEof_212;
            }
        }


        /// <summary>
        /// EOF at 424 defaults to 320.
        /// </summary>
        public CTypeBEof424 TypeBSofEof424
        {
            get
            {
                if (m_TypeBEof_424 == null)
                {
                    m_TypeBEof_424 = new CTypeBEof424(
                        m_coupler,
                        TYPE_B_EOF_MAXI,
                        TYPE_B_EOF_MINI,
                        TYPE_B_EOF_STEP,
                        TYPE_B_EOF_424_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBEof_424;
            }
        }


        /// <summary>
        /// EOF at 848 defaults to 160, eight times smaller than the 106 value.
        /// </summary>
        public CTypeBEof848 TypeBSofEof848
        {
            get
            {
                if (m_TypeBEof_848 == null)
                {
                    m_TypeBEof_848 = new CTypeBEof848(
                        m_coupler,
                        TYPE_B_EOF_MAXI,
                        TYPE_B_EOF_MINI,
                        TYPE_B_EOF_STEP,
                        TYPE_B_EOF_848_DEFAULT,
                        m_TypeBConfig
                    );
                }
                return m_TypeBEof_848;
            }
        }

        /// <summary>
        /// Builds a new two-entry name-to-value dictionary on each call. Its values are derived
        /// from DEFAUT_SEPARATED_RX_MODE rather than written as literals.
        /// </summary>
        private CExtendedDictionary<string, int> GetSeparatedValues()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();
            values.Add("Deactivated", DEFAUT_SEPARATED_RX_MODE);
            // With the constant at 1, "Activated" gets 1 + 1 = 2, so the two entries never share a
            // value.
            values.Add("Activated", DEFAUT_SEPARATED_RX_MODE + 1);
            return values;
        }

        /// <summary>
        /// Builds a new dictionary on each call for the FWT mode parameters. Because FwtAMode and
        /// FwtBMode each call it, each gets its own instance.
        /// </summary>
        private CExtendedDictionary<string, int> GetFwtModeValues()
        {
            CExtendedDictionary<string, int> values = new CExtendedDictionary<string, int>();
            values.Add("ISO 14443", DEFAUT_FWT_MODE);             // Default mode
            // "Fixed" is always one above the default mode. With DEFAUT_FWT_MODE at 0 the entries
            // are 0 and 1.
            values.Add("Fixed", DEFAUT_FWT_MODE + 1);
            return values;
        }
        #endregion
    }
}

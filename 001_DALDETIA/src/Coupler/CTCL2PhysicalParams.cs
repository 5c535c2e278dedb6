/*
 * Exposes the contactless physical-layer settings of one coupler as parameter objects: carrier
 * frequency, field level and rise time, ASK depth, FWT values and modes, Type A pauses, Type B
 * SOF/EOF/EGT and bit timings at four rates, and Vicinity and Felica settings. Each property
 * builds its object on first read, passing the coupler, a max/min/step/default set of constants
 * (or a label-to-value table for modes) and one config-interface array that tags the parameter's
 * group. The object is then cached in its field, and the same instance is returned on every later
 * read. Two properties consult the daughter board's driver version and can return null. The only
 * required step is constructing the class with a coupler.
 */
using System;
using DALDETIA.Tools;
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Every property in this class uses one pattern: null-test the backing field, construct the
    /// parameter from constants and one config array, store it and return it. The constants below
    /// are therefore read only at the moment an object is first built, and two reads of a property
    /// always yield the same reference once it exists.
    /// </summary>
    internal class CTCL2PhysicalParams : CContactLessPhysicalParams
    {

        #region Constantes

        // Carrier frequency (Hz)
        private const int        FREQ_MAXI                      = 14560000;
        /// <summary>
        /// Together with FREQ_MAXI this bounds a 2 MHz window centred on the 13,560,000 default:
        /// (14560000 − 12560000) / 100 = 20,000 steps of 100 Hz, giving 20,001 selectable values.
        /// </summary>
        private const int        FREQ_MINI                      = 12560000;
        private const int        FREQ_STEP                      = 100;
        private const int        FREQ_DEFAULT                   = 13560000;

        // Default field level (%)
        private const int        FIELD_PERCENT_MAXI             = 150;
        /// <summary>
        /// The level runs from 1 to 150 in steps of 1, with the default of 100 two thirds of the
        /// way up. The range starts at 1, not 0, so the minimum passed to CFieldStrength is one.
        /// </summary>
        private const int        FIELD_PERCENT_MINI             = 1;
        private const int        FIELD_PERCENT_STEP             = 1;
        private const int        FIELD_PERCENT_DEFAULT          = 100;

        // field rise time (ns)
        private const int        FIELD_RISE_TIME_MAXI           = 5000;
        /// <summary>
        /// 00 is plain decimal zero, because C# has no octal literals, so the range runs from 0 to
        /// 5000.
        /// </summary>
        private const int        FIELD_RISE_TIME_MINI           = 00;
        /// <summary>
        /// Three step sizes are declared. FieldRiseTime passes FIELD_RISE_TIME_1000U_STEP (100), so
        /// its 0 to 5000 range has 5000 / 100 + 1 = 51 values.
        /// </summary>
        private const int        FIELD_RISE_TIME_100U_STEP      = 10;
        private const int        FIELD_RISE_TIME_1000U_STEP     = 100;
        private const int        FIELD_RISE_TIME_5000U_STEP     = 1000;
        private const int        FIELD_RISE_TIME_DEFAULT        = 0;

        // Ask modulation (%)
        private const int        ASK_MODULATION_MAXI            = 100;
        /// <summary>
        /// This single 0 to 100, step 1 range is shared by AskModulationA, AskModulationB and
        /// AskModulationFelica. Only their defaults differ: 100, TYPEB_ASK_MODULATION_DEFAULT (10)
        /// and TYPE_FELICA_ASK_MODULATION_DEFAULT (12).
        /// </summary>
        private const int        ASK_MODULATION_MINI            = 0;
        private const int        ASK_MODULATION_STEP            = 1;
        private const int        ASK_MODULATION_DEFAULT         = 100;

        // Rise Time (pF)
        private const int        RISE_TIME_MAXI                 = 10000;
        /// <summary>
        /// The range is 0 to 10000 in steps of 100, giving 101 values, and the default sits at the
        /// minimum.
        /// </summary>
        private const int        RISE_TIME_MINI                 = 0;
        private const int        RISE_TIME_STEP                 = 100;
        private const int        RISE_TIME_DEFAULT              = 0;

        // Fall Time (pF)
        private const int        FALL_TIME_MAXI                 = 10000;
        /// <summary>
        /// This mirrors the rise-time range exactly, with 101 values from 0 to 10000 and a default
        /// of 0. The two are separate constants, so either can be changed alone.
        /// </summary>
        private const int        FALL_TIME_MINI                 = 0;
        private const int        FALL_TIME_STEP                 = 100;
        private const int        FALL_TIME_DEFAULT              = 0;

        // FWT parameters
        private const int        FWT_MAXI                       = 32767;
        /// <summary>
        /// The FWT maximum 32767 equals Int16.MaxValue, so every FWT value fits a signed 16-bit
        /// field. FwtA, FwtB and FwtFelica all take this range with step 1.
        /// </summary>
        private const int        FWT_MINI                       = 0;
        private const int        FWT_STEP                       = 1;
        /// <summary>
        /// The defaults are 0x0A = 10 for Type A and 0x39 = 57 for Type B, written in hex, and 2500
        /// for Felica, written in decimal. All three fall inside 0 to 32767.
        /// </summary>
        private const int        FWT_TYPE_A_DEFAULT             = 0x0A;
        private const int        FWT_TYPE_B_DEFAULT             = 0x39;
        private const int        FWT_TYPE_FELICA_DEFAULT        = 2500;
        

        // Communication channel
        private const int        COMMUNICATION_CHANNEL_DEFAULT  = 1;

        /// <summary>
        /// Although named for 106, these max, min and step values are reused by the TypeAPause212,
        /// TypeAPause424 and TypeAPause848 getters. Editing them changes the range of all four Type
        /// A pause parameters, which is 100 to 4500 in steps of 100 (45 values).
        /// </summary>
        private const int        TYPEA_PAUSE_106_MAXI                 = 4500;
        private const int        TYPEA_PAUSE_106_MINI                 = 100;
        private const int        TYPEA_PAUSE_106_STEP                 = 100;
        /// <summary>
        /// The defaults shrink as the rate doubles: 2500, 1250, 650, 320. The first halving is
        /// exact, and the later ones land near half (1250 / 2 = 625 gives 650, and 650 / 2 = 325
        /// gives 320).
        /// </summary>
        private const int        TYPEA_PAUSE_106_DEFAULT              = 2500;
        private const int        TYPEA_PAUSE_212_DEFAULT              = 1250;
        private const int        TYPEA_PAUSE_424_DEFAULT              = 650;
        private const int        TYPEA_PAUSE_848_DEFAULT              = 320;

        private const int        TYPEA_ASK_MODULATION_MAXI            = 100;
        private const int        TYPEA_ASK_MODULATION_MINI            = 0;
        private const int        TYPEA_ASK_MODULATION_STEP            = 1;
        private const int        TYPEA_ASK_MODULATION_DEFAULT         = 100;


        // ASK Modulation percentages
        private const int        TYPEB_ASK_MODULATION_DEFAULT         = 10;

        // SOF
        private const int        TYPE_B_SOF_MAXI                      = 32767;
        /// <summary>
        /// One 0 to 32767, step 1 range is shared by the eight SOF parameters (low and high at each
        /// of four rates); only their defaults differ.
        /// </summary>
        private const int        TYPE_B_SOF_MINI                      = 0;
        private const int        TYPE_B_SOF_STEP                      = 1;

        // SOF Low
        private const int        TYPE_B_SOF_LOW_106_DEFAULT           = 1280;
        /// <summary>
        /// The SOF low defaults halve exactly with each doubling of rate: 1280, 640, 320, 160.
        /// These same four values also become the EOF defaults through the TYPE_B_EOF_*_DEFAULT
        /// aliases below.
        /// </summary>
        private const int        TYPE_B_SOF_LOW_212_DEFAULT           = 640;
        private const int        TYPE_B_SOF_LOW_424_DEFAULT           = 320;
        private const int        TYPE_B_SOF_LOW_848_DEFAULT           = 160;

        // SOF High
        private const int        TYPE_B_SOF_HIGH_106_DEFAULT          = 256;
        /// <summary>
        /// The SOF high defaults also halve per rate (256, 128, 64, 32). Each is exactly one fifth
        /// of the matching SOF low default, for example 1280 / 5 = 256.
        /// </summary>
        private const int        TYPE_B_SOF_HIGH_212_DEFAULT          = 128;
        private const int        TYPE_B_SOF_HIGH_424_DEFAULT          = 64;
        private const int        TYPE_B_SOF_HIGH_848_DEFAULT          = 32;

        // Type B bit
        private const int        TYPE_B_BIT_MAXI                    = 255;
        /// <summary>
        /// The range 0 to 255 fits one unsigned byte. It is used by the start bit, the eight
        /// TypeBBit parameters and the stop bit at every rate, which is 40 properties in all.
        /// </summary>
        private const int        TYPE_B_BIT_MINI                    = 0;
        private const int        TYPE_B_BIT_STEP                    = 1;

        // Type B bit
        private const int        TYPE_B_BIT_106_DEFAULT                 = 128;
        /// <summary>
        /// These per-rate defaults (128, 64, 32, 16, halving per rate) are shared by the start bit,
        /// bits 0 to 7 and the stop bit at a given rate, and through aliases by the EGT defaults.
        /// </summary>
        private const int        TYPE_B_BIT_212_DEFAULT                 = 64;
        private const int        TYPE_B_BIT_424_DEFAULT                 = 32;
        private const int        TYPE_B_BIT_848_DEFAULT                 = 16;

        // Type B EGT
        private const int        TYPE_B_EGT_MAXI                    = 32767;
        /// <summary>
        /// The EGT range (0 to 32767) is much wider than the bit range (0 to 255), even though the
        /// EGT defaults are taken from the bit defaults.
        /// </summary>
        private const int        TYPE_B_EGT_MINI                    = 0;
        private const int        TYPE_B_EGT_STEP                    = 1;

        // Type B EGT
        private const int        TYPE_B_EGT_106_DEFAULT                 = TYPE_B_BIT_106_DEFAULT;
        /// <summary>
        /// These are aliases, not copies of the numbers. Changing a TYPE_B_BIT_*_DEFAULT also moves
        /// the EGT default for that rate, so the EGT default at 106 is 128 unless both are
        /// decoupled.
        /// </summary>
        private const int        TYPE_B_EGT_212_DEFAULT                 = TYPE_B_BIT_212_DEFAULT;
        private const int        TYPE_B_EGT_424_DEFAULT                 = TYPE_B_BIT_424_DEFAULT;
        private const int        TYPE_B_EGT_848_DEFAULT                 = TYPE_B_BIT_848_DEFAULT;
        
        // EOF
        private const int        TYPE_B_EOF_MAXI                      = 32767;
        /// <summary>
        /// The EOF range matches the SOF and EGT ranges, 0 to 32767 with step 1.
        /// </summary>
        private const int        TYPE_B_EOF_MINI                      = 0;
        private const int        TYPE_B_EOF_STEP                      = 1;

        // EOF 
        private const int        TYPE_B_EOF_106_DEFAULT               = TYPE_B_SOF_LOW_106_DEFAULT;
        /// <summary>
        /// The EOF defaults alias the SOF low defaults, so the EOF default at 106 is 1280, at 212
        /// is 640, and so on. Editing a SOF low default changes the matching EOF default as well.
        /// </summary>
        private const int        TYPE_B_EOF_212_DEFAULT               = TYPE_B_SOF_LOW_212_DEFAULT;
        private const int        TYPE_B_EOF_424_DEFAULT               = TYPE_B_SOF_LOW_424_DEFAULT;
        private const int        TYPE_B_EOF_848_DEFAULT               = TYPE_B_SOF_LOW_848_DEFAULT;


        // ASK Modulation Felica
        private const int        TYPE_FELICA_ASK_MODULATION_DEFAULT         = 12;

        // ASK Modulation Vicinity
        private const int TYPE_VICINITY_ASK_MODULATION_MAXI = 100;
        /// <summary>
        /// These hold the same numbers as ASK_MODULATION_* but are separate constants. Changing the
        /// shared ASK range leaves AskModulationVicinity's 0 to 100 range untouched.
        /// </summary>
        private const int TYPE_VICINITY_ASK_MODULATION_MINI = 0;
        private const int TYPE_VICINITY_ASK_MODULATION_STEP = 1;
        /// <summary>
        /// The Vicinity ASK default of 10 is one tenth of its range.
        /// </summary>
        private const int        TYPE_VICINITY_ASK_MODULATION_DEFAULT         = 10;

        // Pause Vicinity
        private const int TYPE_VICINITY_PAUSE_MAXI = 9440;
        /// <summary>
        /// The Vicinity pause runs from 500 to 9440 in steps of 1, which is 8941 values. The
        /// default equals the maximum, so a freshly built parameter starts at the top of its range.
        /// </summary>
        private const int TYPE_VICINITY_PAUSE_MINI = 500;
        private const int TYPE_VICINITY_PAUSE_STEP = 1;
        private const int TYPE_VICINITY_PAUSE_DEFAULT = 9440;


        // Separated rx mode
        private const int        DEFAUT_SEPARATED_RX_MODE       = (int)MPSeparatedRxMode.Deactivated;


        // EMD handling mode
        private const bool        DEFAULT_EMD_HANDLING_MODE      = false;

        // FWT mode
        private const int        DEFAUT_FWT_MODE                = (int)MPFwtMode.Mode_Iso_14443;

        #endregion

        #region Membres

        /// <summary>
        /// These backing fields stay null until their property is first read. After that each holds
        /// the one instance that its property returns from then on.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CFieldStrength m_FieldStrength                     = null;
        DALDETIA.Config.PhysicalParameter.CCarrier       m_CarrierFrequency                  = null;
        DALDETIA.Config.PhysicalParameter.CAskModulationA        m_AskModulationA                    = null;
        DALDETIA.Config.PhysicalParameter.CAskModulationB        m_AskModulationB                    = null;
        DALDETIA.Config.PhysicalParameter.CAskModulationFelica        m_AskModulationFelica                    = null;
        DALDETIA.Config.PhysicalParameter.CRiseTimeC     m_RiseTimeC                         = null;
        DALDETIA.Config.PhysicalParameter.CFallTimeC     m_FallTimeC                         = null;
        DALDETIA.Config.PhysicalParameter.CFieldRiseTime m_FieldRiseTime                     = null;
        DALDETIA.Config.PhysicalParameter.CFwtA          m_FwtA                              = null;
        DALDETIA.Config.PhysicalParameter.CFwtB          m_FwtB                              = null;
        DALDETIA.Config.PhysicalParameter.CFwtFelica          m_FwtFelica                              = null;
        DALDETIA.Config.PhysicalParameter.CSeparatedRxChannel   m_SeparatedRxChannel       = null;

        /// <summary>
        /// This field can stay null across many reads when the daughter-board version test in
        /// EmdHandling fails, and the test is repeated on each read while it is null.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CEmdHandling      m_EmdHandling                  = null;
        /// <summary>
        /// FwtAMode and FwtBMode get tables of the same shape and the same default, but each is
        /// tagged with a different config array (Type A and Type B).
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CFwtAMode      m_FwtAMode                         = null;
        DALDETIA.Config.PhysicalParameter.CFwtBMode      m_FwtBMode                         = null;


        /// <summary>
        /// These hold one Type A pause parameter per rate. All four share the 106 range constants
        /// and differ only in their default.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CTypeAPause106 m_TypeAPause106                     = null;
        DALDETIA.Config.PhysicalParameter.CTypeAPause212 m_TypeAPause212                     = null;
        DALDETIA.Config.PhysicalParameter.CTypeAPause424 m_TypeAPause424                     = null;
        DALDETIA.Config.PhysicalParameter.CTypeAPause848 m_TypeAPause848                     = null;

        /// <summary>
        /// These hold the SOF low parameters per rate; their defaults also feed the EOF defaults.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CTypeBSofLow106  m_TypeBSofLow106                   = null;
        DALDETIA.Config.PhysicalParameter.CTypeBSofLow212  m_TypeBSofLow212                   = null;
        DALDETIA.Config.PhysicalParameter.CTypeBSofLow424  m_TypeBSofLow424                   = null;
        DALDETIA.Config.PhysicalParameter.CTypeBSofLow848  m_TypeBSofLow848                   = null;

        /// <summary>
        /// These hold the SOF high parameters per rate, with defaults one fifth of the matching SOF
        /// low values.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CTypeBSofHigh106 m_TypeBSofHigh106                  = null;
        DALDETIA.Config.PhysicalParameter.CTypeBSofHigh212 m_TypeBSofHigh212                  = null;
        DALDETIA.Config.PhysicalParameter.CTypeBSofHigh424 m_TypeBSofHigh424                  = null;
        DALDETIA.Config.PhysicalParameter.CTypeBSofHigh848 m_TypeBSofHigh848                  = null;

        /// <summary>
        /// These hold the start-bit parameters per rate, created by the TypeBSofStartBit* getters.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CTypeBStartBit106 m_TypeBStartBit106                = null;
        DALDETIA.Config.PhysicalParameter.CTypeBStartBit212 m_TypeBStartBit212                = null;
        DALDETIA.Config.PhysicalParameter.CTypeBStartBit424 m_TypeBStartBit424                = null;
        DALDETIA.Config.PhysicalParameter.CTypeBStartBit848 m_TypeBStartBit848                = null;

        /// <summary>
        /// These fields and the seven groups that follow hold bits 0 to 7 per rate. Every one of
        /// them uses the 0 to 255 bit range and the per-rate bit default.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CTypeBBit0106 m_TypeBit0_106                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit0212 m_TypeBit0_212                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit0424 m_TypeBit0_424                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit0848 m_TypeBit0_848                       = null;
                                                    
        DALDETIA.Config.PhysicalParameter.CTypeBBit1106 m_TypeBit1_106                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit1212 m_TypeBit1_212                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit1424 m_TypeBit1_424                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit1848 m_TypeBit1_848                       = null;
                                                   
        DALDETIA.Config.PhysicalParameter.CTypeBBit2106 m_TypeBit2_106                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit2212 m_TypeBit2_212                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit2424 m_TypeBit2_424                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit2848 m_TypeBit2_848                       = null;
                                                   
        DALDETIA.Config.PhysicalParameter.CTypeBBit3106 m_TypeBit3_106                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit3212 m_TypeBit3_212                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit3424 m_TypeBit3_424                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit3848 m_TypeBit3_848                       = null;
                                                   
        DALDETIA.Config.PhysicalParameter.CTypeBBit4106 m_TypeBit4_106                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit4212 m_TypeBit4_212                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit4424 m_TypeBit4_424                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit4848 m_TypeBit4_848                       = null;
                                                   
        DALDETIA.Config.PhysicalParameter.CTypeBBit5106 m_TypeBit5_106                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit5212 m_TypeBit5_212                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit5424 m_TypeBit5_424                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit5848 m_TypeBit5_848                       = null;
                                                   
        DALDETIA.Config.PhysicalParameter.CTypeBBit6106 m_TypeBit6_106                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit6212 m_TypeBit6_212                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit6424 m_TypeBit6_424                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit6848 m_TypeBit6_848                       = null;
                                                       
        DALDETIA.Config.PhysicalParameter.CTypeBBit7106 m_TypeBit7_106                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit7212 m_TypeBit7_212                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit7424 m_TypeBit7_424                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBBit7848 m_TypeBit7_848                       = null;

        /// <summary>
        /// These hold the stop-bit parameters per rate, created by the TypeBSofStopBit* getters
        /// with the same constants as the data bits.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CTypeBStopBit106 m_TypeBStopBit_106                = null;
        DALDETIA.Config.PhysicalParameter.CTypeBStopBit212 m_TypeBStopBit_212                = null;
        DALDETIA.Config.PhysicalParameter.CTypeBStopBit424 m_TypeBStopBit_424                = null;
        DALDETIA.Config.PhysicalParameter.CTypeBStopBit848 m_TypeBStopBit_848                = null;

        /// <summary>
        /// These hold the EGT parameters per rate, created by the TypeBSofEgt* getters.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CTypeBEgt106 m_TypeBEgt_106                        = null;                   
        DALDETIA.Config.PhysicalParameter.CTypeBEgt212 m_TypeBEgt_212                        = null;
        DALDETIA.Config.PhysicalParameter.CTypeBEgt424 m_TypeBEgt_424                        = null;
        DALDETIA.Config.PhysicalParameter.CTypeBEgt848 m_TypeBEgt_848                        = null;

        /// <summary>
        /// These hold the EOF parameters per rate, created by the TypeBSofEof* getters.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CTypeBEof106 m_TypeBEof_106                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBEof212 m_TypeBEof_212                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBEof424 m_TypeBEof_424                       = null;
        DALDETIA.Config.PhysicalParameter.CTypeBEof848 m_TypeBEof_848                       = null;



        /// <summary>
        /// m_vicinityPause is filled only when VicinityPause's driver-version test passes on a
        /// read; otherwise it stays null.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CAskModulationVicinity m_AskModulationVicinity    = null;
        DALDETIA.Config.PhysicalParameter.CVicinityPause m_vicinityPause                   = null;

        /// <summary>
        /// This is the single coupler handed to every parameter constructor. It is set only by the
        /// constructor, and EmdHandling and VicinityPause also read its DaughterBoard.
        /// </summary>
        private ICoupler m_coupler;

        /// <summary>
        /// Each property passes one of these arrays as its last constructor argument to tag its
        /// config group. Every parameter of a group receives the same array instance, not a copy.
        /// </summary>
        private DALDETIA.Config.EConfigInterface[] m_GeneralConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.Antenna };
        private DALDETIA.Config.EConfigInterface[] m_TypeAConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.TypeA };
        private DALDETIA.Config.EConfigInterface[] m_TypeBConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.TypeB };
        private DALDETIA.Config.EConfigInterface[] m_FelicaConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.Felica };
        private DALDETIA.Config.EConfigInterface[] m_VicinityConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.Vicinity };
        /// <summary>
        /// This array is the only one with two entries, and only EmdHandling uses it, which places
        /// that parameter in both the Type A and Type B groups.
        /// </summary>
        private DALDETIA.Config.EConfigInterface[] m_TypeABConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.TypeA, DALDETIA.Config.EConfigInterface.TypeB };
        #endregion
        
        # region Constructeur

        /// <summary>
        /// The constructor only stores the coupler. No parameter object is built here; each one is
        /// created on the first read of its property.
        /// </summary>
        internal CTCL2PhysicalParams(ICoupler coupler)
        {
            m_coupler = coupler;
        }
        #endregion

        # region Propriétés

        /// <summary>
        /// The field level is a percentage from 1 to 150, defaulting to 100, and belongs to the
        /// Antenna (general) group.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFieldStrength FieldStrength
        {
            get
            {
                // The first read builds and caches the object, and later reads skip construction
                // and return the same object. This null-check-then-assign shape repeats in every
                // getter below.
                if (m_FieldStrength == null)
                {
                    m_FieldStrength = new DALDETIA.Config.PhysicalParameter.CFieldStrength(
                        m_coupler,
                        FIELD_PERCENT_MAXI,
                        FIELD_PERCENT_MINI,
                        FIELD_PERCENT_STEP,
                        FIELD_PERCENT_DEFAULT,
                        m_GeneralConfig);

                }
                
                return m_FieldStrength;
            }
        }

        /// <summary>
        /// The carrier is built from the FREQ_* constants (12.56 to 14.56 MHz, step 100 Hz, default
        /// 13.56 MHz) and tagged with the general group.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CCarrier CarrierFrequency
        {
            get
            {

                if (m_CarrierFrequency == null)
                {
                    m_CarrierFrequency = new CCarrier(
                        m_coupler,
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
        /// Unlike most properties, this one is built from a two-entry label table instead of a
        /// numeric range. Its default is the integer value of MPSeparatedRxMode.Deactivated.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CSeparatedRxChannel SeparatedRx
        {
            get
            {

                if (m_SeparatedRxChannel == null)
                {
                    // GetSeparatedValues runs only once, when the object is first created; later
                    // reads do not rebuild the table.
                    m_SeparatedRxChannel = new DALDETIA.Config.PhysicalParameter.CSeparatedRxChannel(
                        m_coupler,
                        GetSeparatedValues(),
                        DEFAUT_SEPARATED_RX_MODE,
                        m_GeneralConfig);

                }

                return m_SeparatedRxChannel;
            }
        }


        /// <summary>
        /// Returns null unless a daughter board is present and its driver version, compared part by
        /// part as numbers, is at least "1.11" and below "10.00". Once created, the object is
        /// returned even if those conditions no longer hold.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CEmdHandling EmdHandling
        {
            get
            {

                // The && operands are evaluated left to right and stop at the first false one.
                // DaughterBoard is therefore null-tested before its Version is read, and once
                // m_EmdHandling is set the version comparisons are skipped entirely.
                if (m_EmdHandling == null 
                    && m_coupler.DaughterBoard != null
                    && CVersionComparer.CompareCouplerDriverVersion("1.11", m_coupler.DaughterBoard.Version.DriverVersion) >= 0
                    && CVersionComparer.CompareCouplerDriverVersion("10.00", m_coupler.DaughterBoard.Version.DriverVersion) < 0)
                {
                    // The default false becomes 0 through Convert.ToInt32. The option table comes
                    // from GetEMDHandlingValues, and the TypeA/TypeB array tags the parameter for
                    // both groups.
                    m_EmdHandling = new DALDETIA.Config.PhysicalParameter.CEmdHandling(
                        m_coupler,
                        GetEMDHandlingValues(),
                        Convert.ToInt32(DEFAULT_EMD_HANDLING_MODE),
                        m_TypeABConfig);

                }

                return m_EmdHandling;
            }
        }

        /// <summary>
        /// Type B modulation uses the shared 0 to 100 ASK range with a default of 10, unlike Type
        /// A's 100.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CAskModulationB AskModulationB
        {
            get
            {

                if (m_AskModulationB == null)
                {
                    m_AskModulationB = new DALDETIA.Config.PhysicalParameter.CAskModulationB(
                        m_coupler,
                        ASK_MODULATION_MAXI,
                        ASK_MODULATION_MINI,
                        ASK_MODULATION_STEP,
                        TYPEB_ASK_MODULATION_DEFAULT,
                        m_TypeBConfig);

                }

                return m_AskModulationB;
            }
        }

        /// <summary>
        /// The Type A default of 100 sits at the top of the shared 0 to 100 ASK range.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CAskModulationA AskModulationA
        {
            get
            {

                if (m_AskModulationA == null)
                {
                    m_AskModulationA = new DALDETIA.Config.PhysicalParameter.CAskModulationA(
                        m_coupler,
                        ASK_MODULATION_MAXI,
                        ASK_MODULATION_MINI,
                        ASK_MODULATION_STEP,
                        ASK_MODULATION_DEFAULT,
                        m_TypeAConfig);

                }

                return m_AskModulationA;
            }
        }

        /// <summary>
        /// Felica reuses the general ASK range and takes 12 as its default, with the Felica group
        /// tag.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CAskModulationFelica AskModulationFelica
        {
            get
            {

                if (m_AskModulationFelica == null)
                {
                    m_AskModulationFelica = new DALDETIA.Config.PhysicalParameter.CAskModulationFelica(
                        m_coupler,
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
        /// Vicinity modulation uses its own TYPE_VICINITY_ASK_MODULATION_* constants (0 to 100,
        /// step 1, default 10) and the Vicinity group tag.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CAskModulationVicinity AskModulationVicinity
        {
            get
            {

                if (m_AskModulationVicinity == null)
                {
                    m_AskModulationVicinity = new DALDETIA.Config.PhysicalParameter.CAskModulationVicinity(
                        m_coupler,
                        TYPE_VICINITY_ASK_MODULATION_MAXI,
                        TYPE_VICINITY_ASK_MODULATION_MINI,
                        TYPE_VICINITY_ASK_MODULATION_STEP,
                        TYPE_VICINITY_ASK_MODULATION_DEFAULT,
                        m_VicinityConfig);

                }

                return m_AskModulationVicinity;
            }
        }

        /// <summary>
        /// The rise time is built from RISE_TIME_* (0 to 10000 in steps of 100, default 0) in the
        /// general group.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CRiseTimeC RiseTime
        {
            get
            {

                if (m_RiseTimeC == null)
                {
                    m_RiseTimeC = new DALDETIA.Config.PhysicalParameter.CRiseTimeC(m_coupler,
                        RISE_TIME_MAXI,
                        RISE_TIME_MINI,
                        RISE_TIME_STEP,
                        RISE_TIME_DEFAULT,
                        m_GeneralConfig);
                }

                return m_RiseTimeC;
            }
        }
        /// <summary>
        /// The fall time is built from FALL_TIME_* (0 to 10000 in steps of 100, default 0) in the
        /// general group, independent of RiseTime.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFallTimeC FallTime
        {
            get
            {

                if (m_FallTimeC == null)
                {
                    m_FallTimeC = new DALDETIA.Config.PhysicalParameter.CFallTimeC(m_coupler,
                        FALL_TIME_MAXI,
                        FALL_TIME_MINI,
                        FALL_TIME_STEP,
                        FALL_TIME_DEFAULT,
                        m_GeneralConfig);
                }

                return m_FallTimeC;
            }
        }

        /// <summary>
        /// The field rise time uses the middle step constant (100), so its 0 to 5000 range offers
        /// 51 positions, starting at the default of 0.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFieldRiseTime FieldRiseTime
        {
            get
            {

                if (m_FieldRiseTime == null)
                {
                    m_FieldRiseTime = new DALDETIA.Config.PhysicalParameter.CFieldRiseTime(
                        m_coupler,
                        FIELD_RISE_TIME_MAXI,
                        FIELD_RISE_TIME_MINI,
                        FIELD_RISE_TIME_1000U_STEP,
                        FIELD_RISE_TIME_DEFAULT,
                        m_GeneralConfig);

                }

                return m_FieldRiseTime;
            }
        }

        /// <summary>
        /// FwtA uses the 0 to 32767 FWT range with the Type A default of 0x0A (10).
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFwtA FwtA
        {
            get
            {

                if (m_FwtA == null)
                {
                    m_FwtA = new DALDETIA.Config.PhysicalParameter.CFwtA(
                        m_coupler,
                        FWT_MAXI,
                        FWT_MINI,
                        FWT_STEP,
                        FWT_TYPE_A_DEFAULT,
                        m_TypeAConfig);

                }

                return m_FwtA;
            }
        }

        /// <summary>
        /// FwtB shares the FWT range, with the Type B default of 0x39 (57) and the Type B group
        /// tag.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFwtB FwtB
        {
            get
            {

                if (m_FwtB == null)
                {
                    m_FwtB = new DALDETIA.Config.PhysicalParameter.CFwtB(
                        m_coupler,
                        FWT_MAXI,
                        FWT_MINI,
                        FWT_STEP,
                        FWT_TYPE_B_DEFAULT,
                        m_TypeBConfig);

                }

                return m_FwtB;
            }
        }

        /// <summary>
        /// FwtFelica shares the FWT range, with a default of 2500 and the Felica group tag.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFwtFelica FwtFelica
        {
            get
            {

                if (m_FwtFelica == null)
                {
                    m_FwtFelica = new DALDETIA.Config.PhysicalParameter.CFwtFelica(
                        m_coupler,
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
        /// The mode parameter takes its choices from GetFwtModeValues and defaults to the integer
        /// value of MPFwtMode.Mode_Iso_14443.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFwtAMode FwtAMode
        {
            get
            {

                if (m_FwtAMode == null)
                {
                    // GetFwtModeValues returns a newly built dictionary on each call, so FwtAMode
                    // and FwtBMode receive separate table instances.
                    m_FwtAMode = new DALDETIA.Config.PhysicalParameter.CFwtAMode(
                        m_coupler,
                        GetFwtModeValues(),
                        DEFAUT_FWT_MODE,
                        m_TypeAConfig);

                }

                return m_FwtAMode;
            }
        }

        /// <summary>
        /// FwtBMode offers the same two choices and the same default as FwtAMode, but it is tagged
        /// with the Type B group.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFwtBMode FwtBMode
        {
            get
            {

                if (m_FwtBMode == null)
                {
                    m_FwtBMode = new DALDETIA.Config.PhysicalParameter.CFwtBMode(
                        m_coupler,
                        GetFwtModeValues(),
                        DEFAUT_FWT_MODE,
                        m_TypeBConfig);

                }

                return m_FwtBMode;
            }
        }

        /// <summary>
        /// The 106 Type A pause ranges from 100 to 4500 in steps of 100, with a default of 2500.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeAPause106 TypeAPause106
        {
            get
            {

                if (m_TypeAPause106 == null)
                {
                    m_TypeAPause106 = new DALDETIA.Config.PhysicalParameter.CTypeAPause106(
                        m_coupler,
                        TYPEA_PAUSE_106_MAXI,
                        TYPEA_PAUSE_106_MINI,
                        TYPEA_PAUSE_106_STEP,
                        TYPEA_PAUSE_106_DEFAULT,
                        m_TypeAConfig);

                }

                return m_TypeAPause106;
            }
        }

                /// <summary>
                /// The 212 pause borrows the 106 range (100 to 4500) and has its own default of
                /// 1250.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeAPause212 TypeAPause212
                {
                    get
                    {
        
                        if (m_TypeAPause212 == null)
                        {
                            m_TypeAPause212 = new DALDETIA.Config.PhysicalParameter.CTypeAPause212(
                                m_coupler,
                                TYPEA_PAUSE_106_MAXI,
                                TYPEA_PAUSE_106_MINI,
                                TYPEA_PAUSE_106_STEP,
                                TYPEA_PAUSE_212_DEFAULT,
                                m_TypeAConfig);
        
                        }
        
                        return m_TypeAPause212;
                    }
                }
        
                /// <summary>
                /// The 424 pause uses the 106 range with a default of 650.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeAPause424 TypeAPause424
                {
                    get
                    {
        
                        if (m_TypeAPause424 == null)
                        {
                            m_TypeAPause424 = new DALDETIA.Config.PhysicalParameter.CTypeAPause424(
                                m_coupler,
                                TYPEA_PAUSE_106_MAXI,
                                TYPEA_PAUSE_106_MINI,
                                TYPEA_PAUSE_106_STEP,
                                TYPEA_PAUSE_424_DEFAULT,
                                m_TypeAConfig);
        
                        }
        
                        return m_TypeAPause424;
                    }
                }
        
                /// <summary>
                /// The 848 pause uses the 106 range with a default of 320, the lowest of the four
                /// Type A pause defaults.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeAPause848 TypeAPause848
                {
                    get
                    {
        
                        if (m_TypeAPause848 == null)
                        {
                            m_TypeAPause848 = new DALDETIA.Config.PhysicalParameter.CTypeAPause848(
                                m_coupler,
                                TYPEA_PAUSE_106_MAXI,
                                TYPEA_PAUSE_106_MINI,
                                TYPEA_PAUSE_106_STEP,
                                TYPEA_PAUSE_848_DEFAULT,
                                m_TypeAConfig);
        
                        }
        
                        return m_TypeAPause848;
                    }
                }
        
                /// <summary>
                /// The SOF low parameter at 106 has the range 0 to 32767 and a default of 1280,
                /// which is also the EOF 106 default.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBSofLow106 TypeBSofLow106
                {
                    get
                    {
        
                        if (m_TypeBSofLow106 == null)
                        {
                            m_TypeBSofLow106 = new DALDETIA.Config.PhysicalParameter.CTypeBSofLow106(
                                m_coupler,
                                TYPE_B_SOF_MAXI,
                                TYPE_B_SOF_MINI,
                                TYPE_B_SOF_STEP,
                                TYPE_B_SOF_LOW_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBSofLow106;
                    }
                }
        
                /// <summary>
                /// The SOF low parameter at 212 has a default of 640, half the 106 value.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBSofLow212 TypeBSofLow212
                {
                    get
                    {
        
                        if (m_TypeBSofLow212 == null)
                        {
                            m_TypeBSofLow212 = new DALDETIA.Config.PhysicalParameter.CTypeBSofLow212(
                                m_coupler,
                                TYPE_B_SOF_MAXI,
                                TYPE_B_SOF_MINI,
                                TYPE_B_SOF_STEP,
                                TYPE_B_SOF_LOW_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBSofLow212;
                    }
                }
        
                /// <summary>
                /// The SOF low parameter at 424 has a default of 320.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBSofLow424 TypeBSofLow424
                {
                    get
                    {
        
                        if (m_TypeBSofLow424 == null)
                        {
                            m_TypeBSofLow424 = new DALDETIA.Config.PhysicalParameter.CTypeBSofLow424(
                                m_coupler,
                                TYPE_B_SOF_MAXI,
                                TYPE_B_SOF_MINI,
                                TYPE_B_SOF_STEP,
                                TYPE_B_SOF_LOW_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBSofLow424;
                    }
                }
        
                /// <summary>
                /// The SOF low parameter at 848 has a default of 160, one eighth of the 106 value.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBSofLow848 TypeBSofLow848
                {
                    get
                    {
        
                        if (m_TypeBSofLow848 == null)
                        {
                            m_TypeBSofLow848 = new DALDETIA.Config.PhysicalParameter.CTypeBSofLow848(
                                m_coupler,
                                TYPE_B_SOF_MAXI,
                                TYPE_B_SOF_MINI,
                                TYPE_B_SOF_STEP,
                                TYPE_B_SOF_LOW_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBSofLow848;
                    }
                }
        
                /// <summary>
                /// The SOF high parameter at 106 has a default of 256, which is 1280 / 5.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBSofHigh106 TypeBSofHigh106
                {
                    get
                    {
        
                        if (m_TypeBSofHigh106 == null)
                        {
                            m_TypeBSofHigh106 = new DALDETIA.Config.PhysicalParameter.CTypeBSofHigh106(
                                m_coupler,
                                TYPE_B_SOF_MAXI,
                                TYPE_B_SOF_MINI,
                                TYPE_B_SOF_STEP,
                                TYPE_B_SOF_HIGH_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBSofHigh106;
                    }
                }
        
                /// <summary>
                /// The SOF high parameter at 212 has a default of 128.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBSofHigh212 TypeBSofHigh212
                {
                    get
                    {
        
                        if (m_TypeBSofHigh212 == null)
                        {
                            m_TypeBSofHigh212 = new DALDETIA.Config.PhysicalParameter.CTypeBSofHigh212(
                                m_coupler,
                                TYPE_B_SOF_MAXI,
                                TYPE_B_SOF_MINI,
                                TYPE_B_SOF_STEP,
                                TYPE_B_SOF_HIGH_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBSofHigh212;
                    }
                }
        
                /// <summary>
                /// The SOF high parameter at 424 has a default of 64.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBSofHigh424 TypeBSofHigh424
                {
                    get
                    {
        
                        if (m_TypeBSofHigh424 == null)
                        {
                            m_TypeBSofHigh424 = new DALDETIA.Config.PhysicalParameter.CTypeBSofHigh424(
                                m_coupler,
                                TYPE_B_SOF_MAXI,
                                TYPE_B_SOF_MINI,
                                TYPE_B_SOF_STEP,
                                TYPE_B_SOF_HIGH_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBSofHigh424;
                    }
                }
        
                /// <summary>
                /// The SOF high parameter at 848 has a default of 32.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBSofHigh848 TypeBSofHigh848
                {
                    get
                    {
        
                        if (m_TypeBSofHigh848 == null)
                        {
                            m_TypeBSofHigh848 = new DALDETIA.Config.PhysicalParameter.CTypeBSofHigh848(
                                m_coupler,
                                TYPE_B_SOF_MAXI,
                                TYPE_B_SOF_MINI,
                                TYPE_B_SOF_STEP,
                                TYPE_B_SOF_HIGH_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBSofHigh848;
                    }
                }
        
                /// <summary>
                /// Despite the Sof in its name, this returns a CTypeBStartBit106, built with the 0
                /// to 255 bit range and TYPE_B_BIT_106_DEFAULT (128).
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBStartBit106 TypeBSofStartBit106
                {
                    get
                    {
        
                        if (m_TypeBStartBit106 == null)
                        {
                            m_TypeBStartBit106 = new DALDETIA.Config.PhysicalParameter.CTypeBStartBit106(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBStartBit106;
                    }
                }
        
                /// <summary>
                /// This returns the start-bit parameter for 212, with a default of 64 and the Type
                /// B group tag.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBStartBit212 TypeBSofStartBit212
                {
                    get
                    {
        
                        if (m_TypeBStartBit212 == null)
                        {
                            m_TypeBStartBit212 = new DALDETIA.Config.PhysicalParameter.CTypeBStartBit212(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBStartBit212;
                    }
                }
        
                /// <summary>
                /// This returns the start-bit parameter for 424, with a default of 32.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBStartBit424 TypeBSofStartBit424
                {
                    get
                    {
        
                        if (m_TypeBStartBit424 == null)
                        {
                            m_TypeBStartBit424 = new DALDETIA.Config.PhysicalParameter.CTypeBStartBit424(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBStartBit424;
                    }
                }
        
                /// <summary>
                /// This returns the start-bit parameter for 848, with a default of 16.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBStartBit848 TypeBSofStartBit848
                {
                    get
                    {
        
                        if (m_TypeBStartBit848 == null)
                        {
                            m_TypeBStartBit848 = new DALDETIA.Config.PhysicalParameter.CTypeBStartBit848(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBStartBit848;
                    }
                }
        
                /// <summary>
                /// TypeBBit0106 takes the 0 to 255 range and the 106 bit default of 128, which is
                /// the same value as the start bit at that rate.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit0106 TypeBBit0106
                {
                    get
                    {
        
                        if (m_TypeBit0_106 == null)
                        {
                            m_TypeBit0_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit0106(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit0_106;
                    }
                }
        
                /// <summary>
                /// TypeBBit0212 has the 212 bit default of 64.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit0212 TypeBBit0212
                {
                    get
                    {
        
                        if (m_TypeBit0_212 == null)
                        {
                            m_TypeBit0_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit0212(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit0_212;
                    }
                }
        
                /// <summary>
                /// TypeBBit0424 has the 424 bit default of 32.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit0424 TypeBBit0424
                {
                    get
                    {
        
                        if (m_TypeBit0_424 == null)
                        {
                            m_TypeBit0_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit0424(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit0_424;
                    }
                }
        
                /// <summary>
                /// TypeBBit0848 has the 848 bit default of 16.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit0848 TypeBBit0848
                {
                    get
                    {
        
                        if (m_TypeBit0_848 == null)
                        {
                            m_TypeBit0_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit0848(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit0_848;
                    }
                }
        
                /// <summary>
                /// TypeBBit1106 repeats bit 0's settings at 106: range 0 to 255 and default 128.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit1106 TypeBBit1106
                {
                    get
                    {
        
                        if (m_TypeBit1_106 == null)
                        {
                            m_TypeBit1_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit1106(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit1_106;
                    }
                }
        
                /// <summary>
                /// TypeBBit1212 has a default of 64.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit1212 TypeBBit1212
                {
                    get
                    {
        
                        if (m_TypeBit1_212 == null)
                        {
                            m_TypeBit1_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit1212(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit1_212;
                    }
                }
        
                /// <summary>
                /// TypeBBit1424 has a default of 32.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit1424 TypeBBit1424
                {
                    get
                    {
        
                        if (m_TypeBit1_424 == null)
                        {
                            m_TypeBit1_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit1424(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit1_424;
                    }
                }
        
                /// <summary>
                /// TypeBBit1848 has a default of 16.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit1848 TypeBBit1848
                {
                    get
                    {
        
                        if (m_TypeBit1_848 == null)
                        {
                            m_TypeBit1_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit1848(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit1_848;
                    }
                }
        
                /// <summary>
                /// TypeBBit2106 has range 0 to 255 and a default of 128.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit2106 TypeBBit2106
                {
                    get
                    {
        
                        if (m_TypeBit2_106 == null)
                        {
                            m_TypeBit2_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit2106(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit2_106;
                    }
                }
        
                /// <summary>
                /// TypeBBit2212 has a default of 64.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit2212 TypeBBit2212
                {
                    get
                    {
        
                        if (m_TypeBit2_212 == null)
                        {
                            m_TypeBit2_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit2212(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit2_212;
                    }
                }
        
                /// <summary>
                /// TypeBBit2424 has a default of 32.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit2424 TypeBBit2424
                {
                    get
                    {
        
                        if (m_TypeBit2_424 == null)
                        {
                            m_TypeBit2_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit2424(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit2_424;
                    }
                }
        
                /// <summary>
                /// TypeBBit2848 has a default of 16.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit2848 TypeBBit2848
                {
                    get
                    {
        
                        if (m_TypeBit2_848 == null)
                        {
                            m_TypeBit2_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit2848(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit2_848;
                    }
                }
        
                /// <summary>
                /// TypeBBit3106 has range 0 to 255 and a default of 128.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit3106 TypeBBit3106
                {
                    get
                    {
        
                        if (m_TypeBit3_106 == null)
                        {
                            m_TypeBit3_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit3106(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit3_106;
                    }
                }
        
                /// <summary>
                /// TypeBBit3212 has a default of 64.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit3212 TypeBBit3212
                {
                    get
                    {
        
                        if (m_TypeBit3_212 == null)
                        {
                            m_TypeBit3_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit3212(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit3_212;
                    }
                }
        
                /// <summary>
                /// TypeBBit3424 has a default of 32.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit3424 TypeBBit3424
                {
                    get
                    {
        
                        if (m_TypeBit3_424 == null)
                        {
                            m_TypeBit3_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit3424(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit3_424;
                    }
                }
        
                /// <summary>
                /// TypeBBit3848 has a default of 16.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit3848 TypeBBit3848
                {
                    get
                    {
        
                        if (m_TypeBit3_848 == null)
                        {
                            m_TypeBit3_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit3848(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit3_848;
                    }
                }
        
                /// <summary>
                /// TypeBBit4106 has range 0 to 255 and a default of 128.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit4106 TypeBBit4106
                {
                    get
                    {
        
                        if (m_TypeBit4_106 == null)
                        {
                            m_TypeBit4_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit4106(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit4_106;
                    }
                }
        
                /// <summary>
                /// TypeBBit4212 has a default of 64.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit4212 TypeBBit4212
                {
                    get
                    {
        
                        if (m_TypeBit4_212 == null)
                        {
                            m_TypeBit4_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit4212(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit4_212;
                    }
                }
        
                /// <summary>
                /// TypeBBit4424 has a default of 32.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit4424 TypeBBit4424
                {
                    get
                    {
        
                        if (m_TypeBit4_424 == null)
                        {
                            m_TypeBit4_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit4424(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit4_424;
                    }
                }
        
                /// <summary>
                /// TypeBBit4848 has a default of 16.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit4848 TypeBBit4848
                {
                    get
                    {
        
                        if (m_TypeBit4_848 == null)
                        {
                            m_TypeBit4_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit4848(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit4_848;
                    }
                }
        
                /// <summary>
                /// TypeBBit5106 has range 0 to 255 and a default of 128.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit5106 TypeBBit5106
                {
                    get
                    {
        
                        if (m_TypeBit5_106 == null)
                        {
                            m_TypeBit5_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit5106(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit5_106;
                    }
                }
        
                /// <summary>
                /// TypeBBit5212 has a default of 64.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit5212 TypeBBit5212
                {
                    get
                    {
        
                        if (m_TypeBit5_212 == null)
                        {
                            m_TypeBit5_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit5212(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit5_212;
                    }
                }
        
                /// <summary>
                /// TypeBBit5424 has a default of 32.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit5424 TypeBBit5424
                {
                    get
                    {
        
                        if (m_TypeBit5_424 == null)
                        {
                            m_TypeBit5_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit5424(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit5_424;
                    }
                }
        
                /// <summary>
                /// TypeBBit5848 has a default of 16.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit5848 TypeBBit5848
                {
                    get
                    {
        
                        if (m_TypeBit5_848 == null)
                        {
                            m_TypeBit5_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit5848(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit5_848;
                    }
                }
        
                /// <summary>
                /// TypeBBit6106 has range 0 to 255 and a default of 128.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit6106 TypeBBit6106
                {
                    get
                    {
        
                        if (m_TypeBit6_106 == null)
                        {
                            m_TypeBit6_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit6106(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit6_106;
                    }
                }
        
                /// <summary>
                /// TypeBBit6212 has a default of 64.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit6212 TypeBBit6212
                {
                    get
                    {
        
                        if (m_TypeBit6_212 == null)
                        {
                            m_TypeBit6_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit6212(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit6_212;
                    }
                }
        
                /// <summary>
                /// TypeBBit6424 has a default of 32.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit6424 TypeBBit6424
                {
                    get
                    {
        
                        if (m_TypeBit6_424 == null)
                        {
                            m_TypeBit6_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit6424(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit6_424;
                    }
                }
        
                /// <summary>
                /// TypeBBit6848 has a default of 16.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit6848 TypeBBit6848
                {
                    get
                    {
        
                        if (m_TypeBit6_848 == null)
                        {
                            m_TypeBit6_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit6848(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit6_848;
                    }
                }
        
                /// <summary>
                /// TypeBBit7106 is the last data bit at 106, with range 0 to 255 and a default of
                /// 128.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit7106 TypeBBit7106
                {
                    get
                    {
        
                        if (m_TypeBit7_106 == null)
                        {
                            m_TypeBit7_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit7106(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit7_106;
                    }
                }
        
                /// <summary>
                /// TypeBBit7212 has a default of 64.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit7212 TypeBBit7212
                {
                    get
                    {
        
                        if (m_TypeBit7_212 == null)
                        {
                            m_TypeBit7_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit7212(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit7_212;
                    }
                }
        
                /// <summary>
                /// TypeBBit7424 has a default of 32.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit7424 TypeBBit7424
                {
                    get
                    {
        
                        if (m_TypeBit7_424 == null)
                        {
                            m_TypeBit7_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit7424(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit7_424;
                    }
                }
        
                /// <summary>
                /// TypeBBit7848 has a default of 16.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBBit7848 TypeBBit7848
                {
                    get
                    {
        
                        if (m_TypeBit7_848 == null)
                        {
                            m_TypeBit7_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit7848(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBit7_848;
                    }
                }
        
                /// <summary>
                /// This returns a CTypeBStopBit106 built with the same bit constants as the data
                /// bits: range 0 to 255 and default 128.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBStopBit106 TypeBSofStopBit106
                {
                    get
                    {
        
                        if (m_TypeBStopBit_106 == null)
                        {
                            m_TypeBStopBit_106 = new DALDETIA.Config.PhysicalParameter.CTypeBStopBit106(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBStopBit_106;
                    }
                }
        
                /// <summary>
                /// This returns the stop-bit parameter for 212, with a default of 64.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBStopBit212 TypeBSofStopBit212
                {
                    get
                    {
        
                        if (m_TypeBStopBit_212 == null)
                        {
                            m_TypeBStopBit_212 = new DALDETIA.Config.PhysicalParameter.CTypeBStopBit212(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBStopBit_212;
                    }
                }
        
                /// <summary>
                /// This returns the stop-bit parameter for 424, with a default of 32.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBStopBit424 TypeBSofStopBit424
                {
                    get
                    {
        
                        if (m_TypeBStopBit_424 == null)
                        {
                            m_TypeBStopBit_424 = new DALDETIA.Config.PhysicalParameter.CTypeBStopBit424(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBStopBit_424;
                    }
                }
        
                /// <summary>
                /// This returns the stop-bit parameter for 848, with a default of 16.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBStopBit848 TypeBSofStopBit848
                {
                    get
                    {
        
                        if (m_TypeBStopBit_848 == null)
                        {
                            m_TypeBStopBit_848 = new DALDETIA.Config.PhysicalParameter.CTypeBStopBit848(
                                m_coupler,
                                TYPE_B_BIT_MAXI,
                                TYPE_B_BIT_MINI,
                                TYPE_B_BIT_STEP,
                                TYPE_B_BIT_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBStopBit_848;
                    }
                }
        
                /// <summary>
                /// This returns a CTypeBEgt106 with the wide 0 to 32767 range. Its default of 128
                /// comes from TYPE_B_BIT_106_DEFAULT through the alias.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBEgt106 TypeBSofEgt106
                {
                    get
                    {
        
                        if (m_TypeBEgt_106 == null)
                        {
                            m_TypeBEgt_106 = new DALDETIA.Config.PhysicalParameter.CTypeBEgt106(
                                m_coupler,
                                TYPE_B_EGT_MAXI,
                                TYPE_B_EGT_MINI,
                                TYPE_B_EGT_STEP,
                                TYPE_B_EGT_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBEgt_106;
                    }
                }
        
                /// <summary>
                /// The EGT parameter at 212 has a default of 64, aliased from the 212 bit default.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBEgt212 TypeBSofEgt212
                {
                    get
                    {
        
                        if (m_TypeBEgt_212 == null)
                        {
                            m_TypeBEgt_212 = new DALDETIA.Config.PhysicalParameter.CTypeBEgt212(
                                m_coupler,
                                TYPE_B_EGT_MAXI,
                                TYPE_B_EGT_MINI,
                                TYPE_B_EGT_STEP,
                                TYPE_B_EGT_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBEgt_212;
                    }
                }
        
                /// <summary>
                /// The EGT parameter at 424 has a default of 32, aliased from the 424 bit default.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBEgt424 TypeBSofEgt424
                {
                    get
                    {
        
                        if (m_TypeBEgt_424 == null)
                        {
                            m_TypeBEgt_424 = new DALDETIA.Config.PhysicalParameter.CTypeBEgt424(
                                m_coupler,
                                TYPE_B_EGT_MAXI,
                                TYPE_B_EGT_MINI,
                                TYPE_B_EGT_STEP,
                                TYPE_B_EGT_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBEgt_424;
                    }
                }
        
                /// <summary>
                /// The EGT parameter at 848 has a default of 16, aliased from the 848 bit default.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBEgt848 TypeBSofEgt848
                {
                    get
                    {
        
                        if (m_TypeBEgt_848 == null)
                        {
                            m_TypeBEgt_848 = new DALDETIA.Config.PhysicalParameter.CTypeBEgt848(
                                m_coupler,
                                TYPE_B_EGT_MAXI,
                                TYPE_B_EGT_MINI,
                                TYPE_B_EGT_STEP,
                                TYPE_B_EGT_848_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBEgt_848;
                    }
                }
        
                /// <summary>
                /// This returns a CTypeBEof106 with a default of 1280, taken through the alias from
                /// TYPE_B_SOF_LOW_106_DEFAULT.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBEof106 TypeBSofEof106
                {
                    get
                    {
        
                        if (m_TypeBEof_106 == null)
                        {
                            m_TypeBEof_106 = new DALDETIA.Config.PhysicalParameter.CTypeBEof106(
                                m_coupler,
                                TYPE_B_EOF_MAXI,
                                TYPE_B_EOF_MINI,
                                TYPE_B_EOF_STEP,
                                TYPE_B_EOF_106_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBEof_106;
                    }
                }
        
                /// <summary>
                /// The EOF parameter at 212 has a default of 640, equal to SOF low at 212.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBEof212 TypeBSofEof212
                {
                    get
                    {
        
                        if (m_TypeBEof_212 == null)
                        {
                            m_TypeBEof_212 = new DALDETIA.Config.PhysicalParameter.CTypeBEof212(
                                m_coupler,
                                TYPE_B_EOF_MAXI,
                                TYPE_B_EOF_MINI,
                                TYPE_B_EOF_STEP,
                                TYPE_B_EOF_212_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBEof_212;
                    }
                }
                
                /// <summary>
                /// The EOF parameter at 424 has a default of 320, equal to SOF low at 424.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBEof424 TypeBSofEof424
                {
                    get
                    {
        
                        if (m_TypeBEof_424 == null)
                        {
                            m_TypeBEof_424 = new DALDETIA.Config.PhysicalParameter.CTypeBEof424(
                                m_coupler,
                                TYPE_B_EOF_MAXI,
                                TYPE_B_EOF_MINI,
                                TYPE_B_EOF_STEP,
                                TYPE_B_EOF_424_DEFAULT,
                                m_TypeBConfig);
        
                        }
        
                        return m_TypeBEof_424;
                    }
                }
        
                /// <summary>
                /// The EOF parameter at 848 has a default of 160, equal to SOF low at 848.
                /// </summary>
                public DALDETIA.Config.PhysicalParameter.CTypeBEof848 TypeBSofEof848
                {
                    get
                    {
        
                        if (m_TypeBEof_848 == null)
                        {
                            m_TypeBEof_848 = new DALDETIA.Config.PhysicalParameter.CTypeBEof848(
                                m_coupler,
                                TYPE_B_EOF_MAXI,
                                TYPE_B_EOF_MINI,
                                TYPE_B_EOF_STEP,
                                TYPE_B_EOF_848_DEFAULT,
                                m_TypeBConfig);
        
                        }

                        return m_TypeBEof_848;
                    }
                }

        

        /// <summary>
        /// Unlike EmdHandling, this getter builds the object when no daughter board is present.
        /// When a daughter board exists, creation depends on its driver version, and the property
        /// returns null if that test fails and nothing has been built yet.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CVicinityPause VicinityPause
        {
            get
            {
                // The version is tested with string.CompareTo, a culture-aware text comparison,
                // not a numeric one. For example, "1.01" compares below "1.02R02" (its third
                // character '1' is below '2'), so nothing is built for that driver.
                if (m_coupler.DaughterBoard == null || m_coupler.DaughterBoard.Version.DriverVersion.CompareTo("1.02R02") >= 0)
                {
                    // The version test runs on every read, but an object built once is kept. Later
                    // reads return it even if the outer condition would now fail.
                    if (m_vicinityPause == null)
                    {
                        m_vicinityPause = new DALDETIA.Config.PhysicalParameter.CVicinityPause(
                            m_coupler,
                            TYPE_VICINITY_PAUSE_MAXI,
                            TYPE_VICINITY_PAUSE_MINI,
                            TYPE_VICINITY_PAUSE_STEP,
                            TYPE_VICINITY_PAUSE_DEFAULT,
                            m_VicinityConfig);
                    }
                }

                // If neither branch has ever created the object, this returns the still-null
                // field.
                return m_vicinityPause;
            }
        }
        #endregion

        #region private funcs
        /// <summary>
        /// This builds the two-choice table for EmdHandling, mapping the labels "No" and "Yes" to
        /// the integer values of MPEmdHandlingMode.Disabled and Enabled.
        /// </summary>
        private DALDETIA.Tools.CExtendedDictionary<string, int> GetEMDHandlingValues()
        {
            DALDETIA.Tools.CExtendedDictionary<string, int> valuesList = new DALDETIA.Tools.CExtendedDictionary<string, int>();
            valuesList.Add("No", (int)MPEmdHandlingMode.Disabled);
            valuesList.Add("Yes", (int)MPEmdHandlingMode.Enabled);

            return valuesList;
        }
        /// <summary>
        /// This builds a new two-entry table for SeparatedRx, with labels "Deactivated" and
        /// "Activated" mapped to the MPSeparatedRxMode values cast to int.
        /// </summary>
        private DALDETIA.Tools.CExtendedDictionary<string, int> GetSeparatedValues()
        {
            DALDETIA.Tools.CExtendedDictionary<string, int> valuesList = new DALDETIA.Tools.CExtendedDictionary<string, int>();
            valuesList.Add("Deactivated", (int)MPSeparatedRxMode.Deactivated);
            valuesList.Add("Activated", (int)MPSeparatedRxMode.Activated);

            return valuesList;
        }

        /// <summary>
        /// This builds a fresh table for each caller, and both FwtAMode and FwtBMode call it. The
        /// "ISO 14443" entry carries the same value as DEFAUT_FWT_MODE, so the default matches one
        /// of the listed choices.
        /// </summary>
        private DALDETIA.Tools.CExtendedDictionary<string, int> GetFwtModeValues()
        {
            DALDETIA.Tools.CExtendedDictionary<string, int> valuesList = new DALDETIA.Tools.CExtendedDictionary<string, int>();
            valuesList.Add("ISO 14443", (int)MPFwtMode.Mode_Iso_14443);
            valuesList.Add("Fixed", (int)MPFwtMode.Mode_Fixed);

            return valuesList;
        }
        #endregion

    }
}

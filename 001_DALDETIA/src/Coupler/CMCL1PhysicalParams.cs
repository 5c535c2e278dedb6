/*
 * Holds the physical-layer settings for one contactless coupler. These cover field strength, ASK
 * modulation depth per card family, rise and fall times, frame waiting timeouts and their modes,
 * Type A pause widths, and Type B framing timings at the rates 106, 212, 424 and 848. Each setting
 * is a parameter object built the first time its property is read, from four private constants
 * (maximum, minimum, step, default), the coupler passed to the constructor, and a one-element
 * array naming its configuration interface (Antenna, TypeA, TypeB, Felica or Vicinity). After
 * that, the same cached instance is returned, so whatever state a parameter object keeps lasts as
 * long as this object. The two FWT mode parameters take a label-to-integer dictionary instead of
 * numeric bounds. No property reads another, so they may be read in any order.
 */
using System;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;
using DALDETIA.Config;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Derives from CContactLessPhysicalParams. Its own state is the coupler reference, five
    /// configuration arrays and one cached field per parameter, each of which is null until the
    /// matching property is first read. With 73 lazily built parameters, a caller that never reads
    /// a property never pays for creating its object.
    /// </summary>
    class CMCL1PhysicalParams 
        : CContactLessPhysicalParams
    {
        #region Préfixe (PRX) des constantes

        private const int FREQ_MAXI 					= 14560000;
        private const int FREQ_MINI 					= 12560000;
        private const int FREQ_STEP 					= 100;
        private const int FREQ_DEFAULT 					= 13560000;

        /// <summary>
        /// FieldStrength receives these in constructor order after the coupler: 150 as maximum, 1
        /// as minimum, 1 as step and 100 as default. Its lower bound is 1, where most other ranges
        /// in this class start at 0.
        /// </summary>
        private const int FIELD_PERCENT_MAXI 			= 150;
        private const int FIELD_PERCENT_MINI 			= 1;
        private const int FIELD_PERCENT_STEP 			= 1;
        private const int FIELD_PERCENT_DEFAULT 		= 100;

        /// <summary>
        /// FieldRiseTime receives 5000 and 0 as bounds, with the step taken from
        /// FIELD_RISE_TIME_1000U_STEP, which is 100. Counting from 0 in steps of 100 up to 5000
        /// gives 51 grid points, so passing a different step constant changes that grid for the
        /// whole Antenna group parameter.
        /// </summary>
        private const int FIELD_RISE_TIME_MAXI 			= 5000;
        private const int FIELD_RISE_TIME_MINI 			= 0;
        private const int FIELD_RISE_TIME_100U_STEP 	= 10;
        private const int FIELD_RISE_TIME_1000U_STEP 	= 100;
        private const int FIELD_RISE_TIME_5000U_STEP 	= 1000;
        private const int FIELD_RISE_TIME_DEFAULT 		= 0;

        /// <summary>
        /// Bounds 0 to 100 with step 1, shared by AskModulationA, AskModulationB and
        /// AskModulationFelica. Each of the three supplies its own default (100, 10 and 12), so
        /// editing these three constants moves the range of all three properties at once while
        /// their defaults stay apart.
        /// </summary>
        private const int ASK_MODULATION_MAXI 			= 100;
        private const int ASK_MODULATION_MINI 			= 0;
        private const int ASK_MODULATION_STEP 			= 1;
        private const int ASK_MODULATION_DEFAULT 		= 100;

        /// <summary>
        /// Bounds for RiseTime: 0 to 2500, step 1, default 0. The same 2500 ceiling is declared
        /// again for FallTime below, so the two times can be retuned independently even though they
        /// start out identical.
        /// </summary>
        private const int RISE_TIME_MAXI 				= 2500;
        private const int RISE_TIME_MINI 				= 0;
        private const int RISE_TIME_STEP 				= 1;
        private const int RISE_TIME_DEFAULT 			= 0;

        /// <summary>
        /// FallTime bounds mirror RiseTime exactly (0 to 2500, step 1, default 0), and both are
        /// built with the Antenna configuration group.
        /// </summary>
        private const int FALL_TIME_MAXI 				= 2500;
        private const int FALL_TIME_MINI 				= 0;
        private const int FALL_TIME_STEP 				= 1;
        private const int FALL_TIME_DEFAULT 			= 0;

        //Timeout
        private const int FWT_MAXI 						= 32767;
        /// <summary>
        /// Together with FWT_MAXI, which is 32767 (the largest value a signed 16-bit integer
        /// holds), and step 1, this lower bound of 0 is shared by FwtA, FwtB and FwtFelica. The
        /// three differ in their defaults and configuration groups, not in their bounds.
        /// </summary>
        private const int FWT_MINI 						= 0;
        private const int FWT_STEP 						= 1;
        private const int FWT_TYPE_A_DEFAULT 			= 10;   // 276/fc=20us (max=1048512/fc)=74,09414350538990339155509153285us
        private const int FWT_TYPE_B_DEFAULT 			= 57;   // 76739/fc=5427,932302538990339155509153285us
        /// <summary>
        /// Felica FWT default of 2500. Like the Type A default of 10 and the Type B default of 57,
        /// it must stay inside the shared 0 to 32767 range.
        /// </summary>
        private const int FWT_TYPE_FELICA_DEFAULT 		= 2500;

        //ancien docontinuous
        private const int TYPEA_PAUSE_106_MAXI 			= 4500;
        /// <summary>
        /// Pause bounds 100 to 4500 with step 1. All four Type A pause properties reuse these
        /// 106-named constants, so the 212, 424 and 848 pauses share one range and differ only in
        /// their defaults.
        /// </summary>
        private const int TYPEA_PAUSE_106_MINI 			= 100;
        private const int TYPEA_PAUSE_106_STEP 			= 1;
        private const int TYPEA_PAUSE_106_DEFAULT 		= 2500;
        /// <summary>
        /// Type A pause defaults at the higher rates are 1250 for 212, 650 for 424 and 320 for 848.
        /// Each is close to half of the one before as the rate doubles: 1250 is half of 2500, 650
        /// is a little over half of 1250, and 320 is a little under half of 650.
        /// </summary>
        private const int TYPEA_PAUSE_212_DEFAULT 		= 1250;
        private const int TYPEA_PAUSE_424_DEFAULT 		= 650;
        private const int TYPEA_PAUSE_848_DEFAULT 		= 320;

        private const int TYPEA_ASK_MODULATION_MAXI 	= 100;
        private const int TYPEA_ASK_MODULATION_MINI 	= 0;
        private const int TYPEA_ASK_MODULATION_STEP 	= 1;
        /// <summary>
        /// Default depth for AskModulationA, passed together with the shared ASK_MODULATION_*
        /// bounds of 0 to 100.
        /// </summary>
        private const int TYPEA_ASK_MODULATION_DEFAULT 	= 100;

        /// <summary>
        /// Default depth for AskModulationB. At 10 it lies well below the Type A default of 100,
        /// though both use the same 0 to 100 range.
        /// </summary>
        private const int TYPEB_ASK_MODULATION_DEFAULT 	= 10;

        /// <summary>
        /// Bounds 0 to 32767 with step 1, used by all eight SOF properties: low and high at each of
        /// the four rates.
        /// </summary>
        private const int TYPE_B_SOF_MAXI 				= 32767;
        private const int TYPE_B_SOF_MINI 				= 0;
        private const int TYPE_B_SOF_STEP 				= 1;
        //TYPE_B_SOF_LOW /all frequency
        private const int TYPE_B_SOF_LOW_106_DEFAULT 	= 1280;
        /// <summary>
        /// SOF-low defaults halve at each rate step: 1280 at 106, 640 at 212, 320 at 424 and 160 at
        /// 848. Keeping this halving is what keeps the four rates consistent with each other if one
        /// value is changed.
        /// </summary>
        private const int TYPE_B_SOF_LOW_212_DEFAULT 	= 640;
        private const int TYPE_B_SOF_LOW_424_DEFAULT 	= 320;
        private const int TYPE_B_SOF_LOW_848_DEFAULT 	= 160;
        //TYPE_B_SOF_HIGH /all frequency
        private const int TYPE_B_SOF_HIGH_106_DEFAULT 	= 256;
        /// <summary>
        /// SOF-high defaults are one fifth of the matching SOF-low default at every rate: 1280/256,
        /// 640/128, 320/64 and 160/32 each equal 5.
        /// </summary>
        private const int TYPE_B_SOF_HIGH_212_DEFAULT 	= 128;
        private const int TYPE_B_SOF_HIGH_424_DEFAULT 	= 64;
        private const int TYPE_B_SOF_HIGH_848_DEFAULT 	= 32;
        //TYPE_B_BIT /all frequency
        private const int TYPE_B_BIT_MAXI 				= 255;
        /// <summary>
        /// Bounds 0 to 255 with step 1, shared by the start bit, all eight data bit positions and
        /// the stop bit at every rate. 255 is the largest value an unsigned byte holds.
        /// </summary>
        private const int TYPE_B_BIT_MINI 				= 0;
        private const int TYPE_B_BIT_STEP 				= 1;
        /// <summary>
        /// Defaults 128, 64, 32 and 16 for 106, 212, 424 and 848, each half of the previous one.
        /// These four values are reused for the start bit, bits 0 to 7, the stop bit, and also for
        /// the EGT properties.
        /// </summary>
        private const int TYPE_B_BIT_106_DEFAULT 		= 128;
        private const int TYPE_B_BIT_212_DEFAULT 		= 64;
        private const int TYPE_B_BIT_424_DEFAULT 		= 32;
        private const int TYPE_B_BIT_848_DEFAULT 		= 16;
        //TYPE_B_EGT /all frequency
        private const int TYPE_B_EGT_MAXI 				= 32767;
        /// <summary>
        /// EGT bounds reach 32767, well above the 255 ceiling of the bit bounds, although the EGT
        /// defaults below are exactly the bit defaults 128, 64, 32 and 16.
        /// </summary>
        private const int TYPE_B_EGT_MINI 				= 0;
        private const int TYPE_B_EGT_STEP 				= 1;
        private const int TYPE_B_EGT_106_DEFAULT		= 128;
        private const int TYPE_B_EGT_212_DEFAULT 		= 64;
        private const int TYPE_B_EGT_424_DEFAULT 		= 32;
        private const int TYPE_B_EGT_848_DEFAULT 		= 16;
        //TYPE_B_EOF /all frequency
        private const int TYPE_B_EOF_MAXI 				= 32767;
        /// <summary>
        /// EOF bounds equal the SOF bounds: 0 to 32767 with step 1.
        /// </summary>
        private const int TYPE_B_EOF_MINI 				= 0;
        private const int TYPE_B_EOF_STEP 				= 1;
        /// <summary>
        /// EOF defaults equal the SOF-low defaults at each rate: 1280, 640, 320 and 160, again
        /// halving as the rate doubles.
        /// </summary>
        private const int TYPE_B_EOF_106_DEFAULT 		= 1280;
        private const int TYPE_B_EOF_212_DEFAULT 		= 640;
        private const int TYPE_B_EOF_424_DEFAULT	 	= 320;
        private const int TYPE_B_EOF_848_DEFAULT 		= 160;

        //TYPE_VICINITY
        private const int TYPE_VICINITY_ASK_MODULATION_MAXI 	= 100;
        /// <summary>
        /// Vicinity ASK bounds repeat the shared ASK range of 0 to 100 with step 1, but they are
        /// declared on their own so AskModulationVicinity can be retuned without affecting the Type
        /// A, Type B or Felica ASK properties. Its default is 10.
        /// </summary>
        private const int TYPE_VICINITY_ASK_MODULATION_MINI		= 0;
        private const int TYPE_VICINITY_ASK_MODULATION_STEP		= 1;
        private const int TYPE_VICINITY_ASK_MODULATION_DEFAULT 	= 10;
        private const int TYPE_VICINITY_PAUSE_MAXI 				= 9440;
        private const int TYPE_VICINITY_PAUSE_MINI 				= 500;
        private const int TYPE_VICINITY_PAUSE_STEP 				= 1;
        private const int TYPE_VICINITY_PAUSE_DEFAULT 			= 9440;

        //DEV857
        private const int DEFAUT_SEPARATED_RX_MODE				= 1;

        //DEV1136
        private const int DEFAUT_FWT_MODE= 0;

        /// <summary>
        /// Default depth for AskModulationFelica. At 12 it sits between the Type B default of 10
        /// and the Type A default of 100, within the shared 0 to 100 range.
        /// </summary>
        private const int TYPE_FELICA_ASK_MODULATION_DEFAULT 	= 12;

        #endregion

        #region General functions

        /// <summary>
        /// Backing field for FieldStrength. A null value means the parameter has not been built
        /// yet; the property getter fills it on first read.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CFieldStrength m_FieldStrength;

        /// <summary>
        /// Backing fields for the ASK modulation parameters of Type A, Type B and Felica. Each
        /// stays null until its own property is read, so reading one does not create the others.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CAskModulationA m_AskModulationA;
        private DALDETIA.Config.PhysicalParameter.CAskModulationB m_AskModulationB;
        private DALDETIA.Config.PhysicalParameter.CAskModulationFelica m_AskModulationFelica;

        
        /// <summary>
        /// Backing fields for RiseTime, FallTime and FieldRiseTime, all three built with the
        /// Antenna configuration group.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CRiseTimeC m_RiseTimeC;
        private DALDETIA.Config.PhysicalParameter.CFallTimeC m_FallTimeC;
        private DALDETIA.Config.PhysicalParameter.CFieldRiseTime m_FieldRiseTime;

        #endregion

        #region Timeout configuration

        /// <summary>
        /// Cached FWT value parameters for Type A, Type B and Felica, built lazily with the shared
        /// 0 to 32767 bounds and their per-family defaults.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CFwtA m_FwtA;
        private DALDETIA.Config.PhysicalParameter.CFwtB m_FwtB;
        private DALDETIA.Config.PhysicalParameter.CFwtFelica m_FwtFelica;
        //DEV1136
        private DALDETIA.Config.PhysicalParameter.CFwtAMode m_FwtAMode;
        /// <summary>
        /// Cached FWT mode parameter for Type B. Like the Type A mode field above it, it is built
        /// from a label-to-integer dictionary rather than numeric bounds.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CFwtBMode m_FwtBMode;
        #endregion

        #region Type A

        /// <summary>
        /// Cached Type A pause parameters, one per rate, all four created against the same 100 to
        /// 4500 bounds.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CTypeAPause106 m_TypeAPause106;
        private DALDETIA.Config.PhysicalParameter.CTypeAPause212 m_TypeAPause212;
        private DALDETIA.Config.PhysicalParameter.CTypeAPause424 m_TypeAPause424;
        private DALDETIA.Config.PhysicalParameter.CTypeAPause848 m_TypeAPause848;

        #endregion

        #region Type B

        //TYPE_B_SOF_LOW
        private DALDETIA.Config.PhysicalParameter.CTypeBSofLow106 m_TypeBSofLow106;
        /// <summary>
        /// SOF-low cache fields for 212, 424 and 848. Together with the 106 field they form four
        /// independent objects, so changing one rate does not touch the others.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CTypeBSofLow212 m_TypeBSofLow212;
        private DALDETIA.Config.PhysicalParameter.CTypeBSofLow424 m_TypeBSofLow424;
        private DALDETIA.Config.PhysicalParameter.CTypeBSofLow848 m_TypeBSofLow848;
        //TYPE_B_SOF_HIGH
        private DALDETIA.Config.PhysicalParameter.CTypeBSofHigh106 m_TypeBSofHigh106;
        /// <summary>
        /// SOF-high cache fields for 212, 424 and 848, matching the SOF-low layout rate by rate.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CTypeBSofHigh212 m_TypeBSofHigh212;
        private DALDETIA.Config.PhysicalParameter.CTypeBSofHigh424 m_TypeBSofHigh424;
        private DALDETIA.Config.PhysicalParameter.CTypeBSofHigh848 m_TypeBSofHigh848;
        //TYPE_B_Start bit
        private DALDETIA.Config.PhysicalParameter.CTypeBStartBit106 m_TypeBStartBit106;
        /// <summary>
        /// Start-bit cache fields for 212, 424 and 848. They hold objects built with the byte-sized
        /// bit bounds, not with the SOF bounds.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CTypeBStartBit212 m_TypeBStartBit212;
        private DALDETIA.Config.PhysicalParameter.CTypeBStartBit424 m_TypeBStartBit424;
        private DALDETIA.Config.PhysicalParameter.CTypeBStartBit848 m_TypeBStartBit848;
        //TYPE_B_BIT_0
        private DALDETIA.Config.PhysicalParameter.CTypeBBit0106 m_TypeBit0_106;
        /// <summary>
        /// Data-bit fields run from m_TypeBit0_* to m_TypeBit7_*, one per bit position and rate,
        /// which makes 8 times 4, or 32, fields in total. Each is filled by its own property
        /// getter.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CTypeBBit0212 m_TypeBit0_212;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit0424 m_TypeBit0_424;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit0848 m_TypeBit0_848;
        //TYPE_B_BIT_1
        private DALDETIA.Config.PhysicalParameter.CTypeBBit1106 m_TypeBit1_106;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit1212 m_TypeBit1_212;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit1424 m_TypeBit1_424;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit1848 m_TypeBit1_848;
        //TYPE_B_BIT_2
        private DALDETIA.Config.PhysicalParameter.CTypeBBit2106 m_TypeBit2_106;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit2212 m_TypeBit2_212;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit2424 m_TypeBit2_424;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit2848 m_TypeBit2_848;                
        //TYPE_B_BIT_3
        private DALDETIA.Config.PhysicalParameter.CTypeBBit3106 m_TypeBit3_106;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit3212 m_TypeBit3_212;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit3424 m_TypeBit3_424;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit3848 m_TypeBit3_848;
        //TYPE_B_BIT_4
        private DALDETIA.Config.PhysicalParameter.CTypeBBit4106 m_TypeBit4_106;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit4212 m_TypeBit4_212;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit4424 m_TypeBit4_424;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit4848 m_TypeBit4_848;
        //TYPE_B_BIT_5
        private DALDETIA.Config.PhysicalParameter.CTypeBBit5106 m_TypeBit5_106;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit5212 m_TypeBit5_212;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit5424 m_TypeBit5_424;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit5848 m_TypeBit5_848;
        //TYPE_B_BIT_6
        private DALDETIA.Config.PhysicalParameter.CTypeBBit6106 m_TypeBit6_106;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit6212 m_TypeBit6_212;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit6424 m_TypeBit6_424;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit6848 m_TypeBit6_848;
        //TYPE_B_BIT_7
        private DALDETIA.Config.PhysicalParameter.CTypeBBit7106 m_TypeBit7_106;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit7212 m_TypeBit7_212;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit7424 m_TypeBit7_424;
        private DALDETIA.Config.PhysicalParameter.CTypeBBit7848 m_TypeBit7_848;
        //TYPE_B_STOP_BIT
        private DALDETIA.Config.PhysicalParameter.CTypeBStopBit106 m_TypeBStopBit_106;
        /// <summary>
        /// Stop-bit cache fields for 212, 424 and 848. They use the same bit bounds and per-rate
        /// defaults as the start bit.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CTypeBStopBit212 m_TypeBStopBit_212;
        private DALDETIA.Config.PhysicalParameter.CTypeBStopBit424 m_TypeBStopBit_424;
        private DALDETIA.Config.PhysicalParameter.CTypeBStopBit848 m_TypeBStopBit_848;
        //TYPE_B_EGT
        private DALDETIA.Config.PhysicalParameter.CTypeBEgt106 m_TypeBEgt_106;
        /// <summary>
        /// EGT cache fields for 212, 424 and 848, built with the wider EGT bounds.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CTypeBEgt212 m_TypeBEgt_212;
        private DALDETIA.Config.PhysicalParameter.CTypeBEgt424 m_TypeBEgt_424;
        private DALDETIA.Config.PhysicalParameter.CTypeBEgt848 m_TypeBEgt_848;
        //TYPE_B_EOF
        private DALDETIA.Config.PhysicalParameter.CTypeBEof106 m_TypeBEof_106;
        /// <summary>
        /// EOF cache fields for 212, 424 and 848, built with the EOF bounds and the SOF-low default
        /// values.
        /// </summary>
        private DALDETIA.Config.PhysicalParameter.CTypeBEof212 m_TypeBEof_212;
        private DALDETIA.Config.PhysicalParameter.CTypeBEof424 m_TypeBEof_424;
        private DALDETIA.Config.PhysicalParameter.CTypeBEof848 m_TypeBEof_848;
        #endregion


        /// <summary>
        /// Coupler handed to every parameter object this class creates. It is assigned only in the
        /// constructor, so all 73 cached parameters receive the same coupler reference.
        /// </summary>
        private ICoupler m_coupler;

        /// <summary>
        /// Only stores the coupler and creates no parameter, which keeps construction cheap.
        /// Assigning a null coupler does not throw here; the value is simply passed on to each
        /// parameter when its property is first read.
        /// </summary>
        internal CMCL1PhysicalParams(ICoupler coupler)
        {
            // Must be set before any property is read, because every getter passes m_coupler
            // straight into the parameter constructor.
            m_coupler = coupler;
        }

        #region Configuration Interface

        /// <summary>
        /// One-element arrays naming the configuration interface each parameter belongs to. The
        /// same array object is passed to every parameter of its group: the Antenna array goes to 4
        /// parameters, TypeA to 7, TypeB to 59, Felica to 2 and Vicinity to 1.
        /// </summary>
        private DALDETIA.Config.EConfigInterface[] m_GeneralConfig = { DALDETIA.Config.EConfigInterface.Antenna };
        private DALDETIA.Config.EConfigInterface[] m_TypeAConfig = { DALDETIA.Config.EConfigInterface.TypeA };
        private DALDETIA.Config.EConfigInterface[] m_TypeBConfig = { DALDETIA.Config.EConfigInterface.TypeB };
        private DALDETIA.Config.EConfigInterface[] m_FelicaConfig = { DALDETIA.Config.EConfigInterface.Felica };
        private DALDETIA.Config.EConfigInterface[] m_VicinityConfig = { DALDETIA.Config.EConfigInterface.Vicinity };

        #endregion

        #region Properties


        /// <summary>
        /// Antenna-group field strength. The first read builds it with bounds 1 to 150, step 1 and
        /// default 100.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFieldStrength FieldStrength
        {
            get
            {
                // The null test is the whole caching rule. The object is created once per instance
                // of this class, and every later read returns that same object instead of
                // rebuilding it from the constants; the other properties below follow the same
                // pattern.
                if (m_FieldStrength == null)
                {
                    m_FieldStrength = new DALDETIA.Config.PhysicalParameter.CFieldStrength(m_coupler,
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
        /// Type B ASK modulation with the shared 0 to 100 bounds, default 10 and the TypeB
        /// configuration group.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CAskModulationB AskModulationB
        {
            get
            {
                if (m_AskModulationB == null)
                {
                    m_AskModulationB = new DALDETIA.Config.PhysicalParameter.CAskModulationB(m_coupler,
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
        /// Type A ASK modulation with the shared 0 to 100 bounds, default 100 and the TypeA
        /// configuration group.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CAskModulationA AskModulationA
        {
            get
            {
                if (m_AskModulationA == null)
                {
                    m_AskModulationA = new DALDETIA.Config.PhysicalParameter.CAskModulationA(m_coupler,
                                                                        ASK_MODULATION_MAXI,
                                                                        ASK_MODULATION_MINI,
                                                                        ASK_MODULATION_STEP,
                                                                        TYPEA_ASK_MODULATION_DEFAULT,
                                                                        m_TypeAConfig);
                }
                return m_AskModulationA;
            }
        }


        /// <summary>
        /// Felica ASK modulation with the shared 0 to 100 bounds, default 12 and the Felica
        /// configuration group.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CAskModulationFelica AskModulationFelica
        {
            get
            {
                if (m_AskModulationFelica == null)
                {
                    m_AskModulationFelica = new DALDETIA.Config.PhysicalParameter.CAskModulationFelica(m_coupler,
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
        /// Backing field for AskModulationVicinity. Unlike the other backing fields it has a
        /// leading underscore, carries no access modifier (so it is private by C# default), and is
        /// declared next to its property rather than in a region above.
        /// </summary>
        DALDETIA.Config.PhysicalParameter.CAskModulationVicinity _AskModulationVicinity;
        /// <summary>
        /// Vicinity ASK modulation, built from its own 0 to 100, step 1 constants with default 10.
        /// It is the only parameter in this class that receives the Vicinity configuration group.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CAskModulationVicinity AskModulationVicinity
        {
            get
            {
                if (_AskModulationVicinity == null)
                {
                    _AskModulationVicinity = new DALDETIA.Config.PhysicalParameter.CAskModulationVicinity(m_coupler,
                                                                        TYPE_VICINITY_ASK_MODULATION_MAXI,
                                                                        TYPE_VICINITY_ASK_MODULATION_MINI,
                                                                        TYPE_VICINITY_ASK_MODULATION_STEP,
                                                                        TYPE_VICINITY_ASK_MODULATION_DEFAULT,
                                                                        m_VicinityConfig);
                }
                return _AskModulationVicinity;
            }
        }


        /// <summary>
        /// RiseTime returns a CRiseTimeC built with bounds 0 to 2500, step 1, default 0, in the
        /// Antenna group.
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
        /// FallTime returns a CFallTimeC built with the same numbers as RiseTime, 0 to 2500, step
        /// 1, default 0, also in the Antenna group.
        /// </summary>
        public CFallTimeC FallTime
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
        /// FieldRiseTime is built with bounds 0 to 5000, a step of 100 and default 0. With that
        /// step, a requested value of 250 would fall between the grid points 200 and 300.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFieldRiseTime FieldRiseTime
        {
            get
            {
                if (m_FieldRiseTime == null)
                {
                    m_FieldRiseTime = new DALDETIA.Config.PhysicalParameter.CFieldRiseTime(m_coupler,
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
        /// Type A frame waiting time, with bounds 0 to 32767, step 1, default 10 and the TypeA
        /// group. The constant's own comment gives the time this default corresponds to.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFwtA FwtA
        {
            get
            {
                if (m_FwtA == null)
                {
                    m_FwtA = new DALDETIA.Config.PhysicalParameter.CFwtA(m_coupler,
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
        /// Type B frame waiting time, with the same bounds as Type A, default 57 and the TypeB
        /// group.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CFwtB FwtB
        {
            get
            {
                if (m_FwtB == null)
                {
                    m_FwtB = new DALDETIA.Config.PhysicalParameter.CFwtB(m_coupler,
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
        /// Felica frame waiting time, with the shared FWT bounds, default 2500 and the Felica
        /// group.
        /// </summary>
        public CFwtFelica FwtFelica
        {
            get
            {
                if (m_FwtFelica == null)
                {
                    m_FwtFelica = new DALDETIA.Config.PhysicalParameter.CFwtFelica(m_coupler,
                                                FWT_MAXI,
                                                FWT_MINI,
                                                FWT_STEP,
                                                FWT_TYPE_FELICA_DEFAULT,
                                                m_FelicaConfig);
                }
                return m_FwtFelica;
            }
        }

        //DEV1136
        public DALDETIA.Config.PhysicalParameter.CFwtAMode FwtAMode
        {
            // Type A FWT mode. Its choices are "ISO 14443" mapped to 0 and "Fixed" mapped to 1,
            // and its default of DEFAUT_FWT_MODE (0) selects the "ISO 14443" entry.
            get
            {
                if (m_FwtAMode == null)
                {
                    // GetFwtModeValues is called inside this getter, so FwtAMode and FwtBMode each
                    // receive a separate dictionary object rather than one shared instance.
                    m_FwtAMode = new DALDETIA.Config.PhysicalParameter.CFwtAMode(m_coupler,
                                                                                GetFwtModeValues(),
                                                                                DEFAUT_FWT_MODE,
                                                                                m_TypeAConfig);
                }
                return m_FwtAMode;
            }
        }

        //DEV1136
        public DALDETIA.Config.PhysicalParameter.CFwtBMode FwtBMode
        {
            // Type B FWT mode, with the same two choices and the same default of 0 as the Type A
            // mode, but in the TypeB configuration group.
            get
            {
                if (m_FwtBMode == null)
                {
                    m_FwtBMode = new DALDETIA.Config.PhysicalParameter.CFwtBMode(m_coupler,
                                                                                GetFwtModeValues(),
                                                                                DEFAUT_FWT_MODE,
                                                                                m_TypeBConfig);
                }
                return m_FwtBMode;
            }
        }
        #endregion

        #region Properties for Type A

        /// <summary>
        /// Type A pause at 106, built with bounds 100 to 4500, step 1, and the TypeA configuration
        /// group.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeAPause106 TypeAPause106
        {
            get
            {
                if (m_TypeAPause106 == null)
                {
                    m_TypeAPause106 = new DALDETIA.Config.PhysicalParameter.CTypeAPause106(m_coupler,
                                                                TYPEA_PAUSE_106_MAXI,
                                                                TYPEA_PAUSE_106_MINI,
                                                                TYPEA_PAUSE_106_STEP,
                                                                RISE_TIME_MAXI,
                                                                m_TypeAConfig);
                }
                return m_TypeAPause106;
            }
        }
        /// <summary>
        /// Type A pause at 212, with the same 100 to 4500 bounds and default 1250.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeAPause212 TypeAPause212
        {
            get
            {
                if (m_TypeAPause212 == null)
                {
                    m_TypeAPause212 = new DALDETIA.Config.PhysicalParameter.CTypeAPause212(m_coupler,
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
        /// Type A pause at 424, with the same bounds and default 650.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeAPause424 TypeAPause424
        {
            get
            {
                if (m_TypeAPause424 == null)
                {
                    m_TypeAPause424 = new DALDETIA.Config.PhysicalParameter.CTypeAPause424(m_coupler,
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
        /// Type A pause at 848, with default 320. This is the smallest of the four pause defaults
        /// and still sits above the minimum of 100.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeAPause848 TypeAPause848
        {
            get
            {
                if (m_TypeAPause848 == null)
                {
                    m_TypeAPause848 = new DALDETIA.Config.PhysicalParameter.CTypeAPause848(m_coupler,
                                                                TYPEA_PAUSE_106_MAXI,
                                                                TYPEA_PAUSE_106_MINI,
                                                                TYPEA_PAUSE_106_STEP,
                                                                TYPEA_PAUSE_848_DEFAULT,
                                                                m_TypeAConfig);
                }
                return m_TypeAPause848;
            }
        }

        #endregion

        #region Properties for Type B

        //TYPE_B_SOF_LOW /all frequency
        public DALDETIA.Config.PhysicalParameter.CTypeBSofLow106 TypeBSofLow106
        {
            // SOF low at 106, built with bounds 0 to 32767, step 1 and default 1280, in the TypeB
            // group.
            get
            {
                if (m_TypeBSofLow106 == null)
                {
                    m_TypeBSofLow106 = new DALDETIA.Config.PhysicalParameter.CTypeBSofLow106(m_coupler,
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
        /// SOF low at 212, default 640, which is half of the 106 value.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBSofLow212 TypeBSofLow212
        {
            get
            {
                if (m_TypeBSofLow212 == null)
                {
                    m_TypeBSofLow212 = new DALDETIA.Config.PhysicalParameter.CTypeBSofLow212(m_coupler,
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
        /// SOF low at 424, default 320.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBSofLow424 TypeBSofLow424
        {
            get
            {
                if (m_TypeBSofLow424 == null)
                {
                    m_TypeBSofLow424 = new DALDETIA.Config.PhysicalParameter.CTypeBSofLow424(m_coupler,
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
        /// SOF low at 848, default 160, the smallest SOF-low default.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBSofLow848 TypeBSofLow848
        {
            get
            {
                if (m_TypeBSofLow848 == null)
                {
                    m_TypeBSofLow848 = new DALDETIA.Config.PhysicalParameter.CTypeBSofLow848(m_coupler,
                                                        TYPE_B_SOF_MAXI,
                                                        TYPE_B_SOF_MINI,
                                                        TYPE_B_SOF_STEP,
                                                        TYPE_B_SOF_LOW_848_DEFAULT,
                                                        m_TypeBConfig);
                }
                return m_TypeBSofLow848;
            }
        }
        
        //TYPE_B_SOF_HIGH /all frequency
        public DALDETIA.Config.PhysicalParameter.CTypeBSofHigh106 TypeBSofHigh106
        {
            // SOF high at 106, with bounds 0 to 32767 and default 256, one fifth of the SOF-low
            // default at the same rate.
            get
            {
                if (m_TypeBSofHigh106 == null)
                {
                    m_TypeBSofHigh106 = new DALDETIA.Config.PhysicalParameter.CTypeBSofHigh106(m_coupler,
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
        /// SOF high at 212, default 128.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBSofHigh212 TypeBSofHigh212
        {
            get
            {
                if (m_TypeBSofHigh212 == null)
                {
                    m_TypeBSofHigh212 = new DALDETIA.Config.PhysicalParameter.CTypeBSofHigh212(m_coupler,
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
        /// SOF high at 424, default 64.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBSofHigh424 TypeBSofHigh424
        {
            get
            {
                if (m_TypeBSofHigh424 == null)
                {
                    m_TypeBSofHigh424 = new DALDETIA.Config.PhysicalParameter.CTypeBSofHigh424(m_coupler,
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
        /// SOF high at 848, default 32, again one fifth of the matching SOF-low value of 160.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBSofHigh848 TypeBSofHigh848
        {
            get
            {
                if (m_TypeBSofHigh848 == null)
                {
                    m_TypeBSofHigh848 = new DALDETIA.Config.PhysicalParameter.CTypeBSofHigh848(m_coupler,
                                                        TYPE_B_SOF_MAXI,
                                                        TYPE_B_SOF_MINI,
                                                        TYPE_B_SOF_STEP,
                                                        TYPE_B_SOF_HIGH_848_DEFAULT,
                                                        m_TypeBConfig);
                }
                return m_TypeBSofHigh848;
            }
        }
        //Start bit 106/212/424/848
        public DALDETIA.Config.PhysicalParameter.CTypeBStartBit106 TypeBSofStartBit106
        {
            // The property name contains Sof, but the object built is a CTypeBStartBit106, using
            // the bit bounds 0 to 255 and default 128. The stop bit, EGT and EOF properties below
            // follow the same naming.
            get
            {
                if (m_TypeBStartBit106 == null)
                {
                    m_TypeBStartBit106 = new DALDETIA.Config.PhysicalParameter.CTypeBStartBit106(m_coupler,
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
        /// Start bit at 212, with bounds 0 to 255 and default 64.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBStartBit212 TypeBSofStartBit212
        {
            get
            {
				if (m_TypeBStartBit212 == null)
				{
					m_TypeBStartBit212 = new DALDETIA.Config.PhysicalParameter.CTypeBStartBit212(m_coupler,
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
        /// Start bit at 424, default 32.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBStartBit424 TypeBSofStartBit424
        {
            get
            {
				if (m_TypeBStartBit424 == null)
				{
					m_TypeBStartBit424 = new DALDETIA.Config.PhysicalParameter.CTypeBStartBit424(m_coupler,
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
        /// Start bit at 848, default 16.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBStartBit848 TypeBSofStartBit848
        {
            get
            {
				if (m_TypeBStartBit848 == null)
				{
					m_TypeBStartBit848 = new DALDETIA.Config.PhysicalParameter.CTypeBStartBit848(m_coupler,
														TYPE_B_BIT_MAXI,
                                                        TYPE_B_BIT_MINI,
                                                        TYPE_B_BIT_STEP,
                                                        TYPE_B_BIT_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBStartBit848;
            }
        }
        //TYPE_B_BIT_0
        public DALDETIA.Config.PhysicalParameter.CTypeBBit0106 TypeBBit0106
        {
            // Data bit 0 at 106, with bounds 0 to 255 and default 128. Bits 0 to 7 at any one rate
            // receive identical arguments and differ only in the parameter type that is created.
            get
            {
                if (m_TypeBit0_106 == null)
                {
                    m_TypeBit0_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit0106(m_coupler,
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
        /// Bit 0 at 212, default 64, half of the value at 106.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit0212 TypeBBit0212
        {
            get
            {
				if (m_TypeBit0_212 == null)
				{
					m_TypeBit0_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit0212(m_coupler,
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
        /// Bit 0 at 424, default 32.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit0424 TypeBBit0424
        {
            get
            {
				if (m_TypeBit0_424 == null)
				{
					m_TypeBit0_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit0424(m_coupler,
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
        /// Bit 0 at 848, default 16.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit0848 TypeBBit0848
        {
            get
            {
				if (m_TypeBit0_848 == null)
				{
					m_TypeBit0_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit0848(m_coupler,
														TYPE_B_BIT_MAXI,
                                                        TYPE_B_BIT_MINI,
                                                        TYPE_B_BIT_STEP,
                                                        TYPE_B_BIT_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBit0_848;
            }
        }
        //TYPE_B_BIT_1
        public DALDETIA.Config.PhysicalParameter.CTypeBBit1106 TypeBBit1106
        {
            // Bit 1 at 106 gets the same default of 128 as bit 0 and the start bit at that rate.
            get
            {
                if (m_TypeBit1_106 == null)
                {
                    m_TypeBit1_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit1106(m_coupler,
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
        /// Bit 1 at 212, default 64.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit1212 TypeBBit1212
        {
            get
            {
				if (m_TypeBit1_212 == null)
				{
					m_TypeBit1_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit1212(m_coupler,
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
        /// Bit 1 at 424, default 32.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit1424 TypeBBit1424
        {
            get
            {
				if (m_TypeBit1_424 == null)
				{
					m_TypeBit1_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit1424(m_coupler,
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
        /// Bit 1 at 848, default 16.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit1848 TypeBBit1848
        {
            get
            {
				if (m_TypeBit1_848 == null)
				{
					m_TypeBit1_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit1848(m_coupler,
														TYPE_B_BIT_MAXI,
                                                        TYPE_B_BIT_MINI,
                                                        TYPE_B_BIT_STEP,
                                                        TYPE_B_BIT_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBit1_848;
            }
        }

        //TYPE_B_BIT_2
        public DALDETIA.Config.PhysicalParameter.CTypeBBit2106 TypeBBit2106
        {
            // Bit 2 at 106, with byte-sized bounds 0 to 255 and default 128.
            get
            {
                if (m_TypeBit2_106 == null)
                {
                    m_TypeBit2_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit2106(m_coupler,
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
        /// Bit 2 at 212, default 64.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit2212 TypeBBit2212
        {
            get
            {
				if (m_TypeBit2_212 == null)
				{
					m_TypeBit2_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit2212(m_coupler,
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
        /// Bit 2 at 424, default 32.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit2424 TypeBBit2424
        {
            get
            {
				if (m_TypeBit2_424 == null)
				{
					m_TypeBit2_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit2424(m_coupler,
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
        /// Bit 2 at 848, default 16.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit2848 TypeBBit2848
        {
            get
            {
				if (m_TypeBit2_848 == null)
				{
					m_TypeBit2_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit2848(m_coupler,
														TYPE_B_BIT_MAXI,
                                                        TYPE_B_BIT_MINI,
                                                        TYPE_B_BIT_STEP,
                                                        TYPE_B_BIT_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBit2_848;
            }
        }
        //TYPE_B_BIT_3
        public DALDETIA.Config.PhysicalParameter.CTypeBBit3106 TypeBBit3106
        {
            // Bit 3 at 106, with the same arguments as the other bit positions at this rate.
            get
            {
                if (m_TypeBit3_106 == null)
                {
                    m_TypeBit3_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit3106(m_coupler,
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
        /// Bit 3 at 212, default 64.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit3212 TypeBBit3212
        {
            get
            {
				if (m_TypeBit3_212 == null)
				{
					m_TypeBit3_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit3212(m_coupler,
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
        /// Bit 3 at 424, default 32.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit3424 TypeBBit3424
        {
            get
            {
				if (m_TypeBit3_424 == null)
				{
					m_TypeBit3_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit3424(m_coupler,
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
        /// Bit 3 at 848, default 16.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit3848 TypeBBit3848
        {
            get
            {
				if (m_TypeBit3_848 == null)
				{
					m_TypeBit3_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit3848(m_coupler,
														TYPE_B_BIT_MAXI,
                                                        TYPE_B_BIT_MINI,
                                                        TYPE_B_BIT_STEP,
                                                        TYPE_B_BIT_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBit3_848;
            }
        }
        //TYPE_B_BIT_4
        public DALDETIA.Config.PhysicalParameter.CTypeBBit4106 TypeBBit4106
        {
            // Bit 4 at 106, default 128.
            get
            {
                if (m_TypeBit4_106 == null)
                {
                    m_TypeBit4_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit4106(m_coupler,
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
        /// Bit 4 at 212, default 64.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit4212 TypeBBit4212
        {
            get
            {
				if (m_TypeBit4_212 == null)
				{
					m_TypeBit4_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit4212(m_coupler,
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
        /// Bit 4 at 424, default 32.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit4424 TypeBBit4424
        {
            get
            {
				if (m_TypeBit4_424 == null)
				{
					m_TypeBit4_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit4424(m_coupler,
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
        /// Bit 4 at 848, default 16.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit4848 TypeBBit4848
        {
            get
            {
				if (m_TypeBit4_848 == null)
				{
					m_TypeBit4_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit4848(m_coupler,
														TYPE_B_BIT_MAXI,
                                                        TYPE_B_BIT_MINI,
                                                        TYPE_B_BIT_STEP,
                                                        TYPE_B_BIT_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBit4_848;
            }
        }
        //TYPE_B_BIT_5
        public DALDETIA.Config.PhysicalParameter.CTypeBBit5106 TypeBBit5106
        {
            // Bit 5 at 106, default 128.
            get
            {
                if (m_TypeBit5_106 == null)
                {
                    m_TypeBit5_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit5106(m_coupler,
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
        /// Bit 5 at 212, default 64.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit5212 TypeBBit5212
        {
            get
            {
				if (m_TypeBit5_212 == null)
				{
					m_TypeBit5_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit5212(m_coupler,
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
        /// Bit 5 at 424, default 32.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit5424 TypeBBit5424
        {
            get
            {
				if (m_TypeBit5_424 == null)
				{
					m_TypeBit5_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit5424(m_coupler,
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
        /// Bit 5 at 848, default 16.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit5848 TypeBBit5848
        {
            get
            {
				if (m_TypeBit5_848 == null)
				{
					m_TypeBit5_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit5848(m_coupler,
														TYPE_B_BIT_MAXI,
                                                        TYPE_B_BIT_MINI,
                                                        TYPE_B_BIT_STEP,
                                                        TYPE_B_BIT_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBit5_848;
            }
        }
        //TYPE_B_BIT_6
        public DALDETIA.Config.PhysicalParameter.CTypeBBit6106 TypeBBit6106
        {
            // Bit 6 at 106, default 128.
            get
            {
                if (m_TypeBit6_106 == null)
                {
                    m_TypeBit6_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit6106(m_coupler,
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
        /// Bit 6 at 212, default 64.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit6212 TypeBBit6212
        {
            get
            {
				if (m_TypeBit6_212 == null)
				{
					m_TypeBit6_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit6212(m_coupler,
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
        /// Bit 6 at 424, default 32.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit6424 TypeBBit6424
        {
            get
            {
				if (m_TypeBit6_424 == null)
				{
					m_TypeBit6_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit6424(m_coupler,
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
        /// Bit 6 at 848, default 16.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit6848 TypeBBit6848
        {
            get
            {
				if (m_TypeBit6_848 == null)
				{
					m_TypeBit6_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit6848(m_coupler,
														TYPE_B_BIT_MAXI,
                                                        TYPE_B_BIT_MINI,
                                                        TYPE_B_BIT_STEP,
                                                        TYPE_B_BIT_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBit6_848;
            }
        }
        //TYPE_B_BIT_7
        public DALDETIA.Config.PhysicalParameter.CTypeBBit7106 TypeBBit7106
        {
            // Bit 7 at 106 is the last data-bit position. Like bits 0 to 6 it is built with bounds
            // 0 to 255 and default 128.
            get
            {
                if (m_TypeBit7_106 == null)
                {
                    m_TypeBit7_106 = new DALDETIA.Config.PhysicalParameter.CTypeBBit7106(m_coupler,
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
        /// Bit 7 at 212, default 64.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit7212 TypeBBit7212
        {
            get
            {
				if (m_TypeBit7_212 == null)
				{
					m_TypeBit7_212 = new DALDETIA.Config.PhysicalParameter.CTypeBBit7212(m_coupler,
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
        /// Bit 7 at 424, default 32.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit7424 TypeBBit7424
        {
            get
            {
				if (m_TypeBit7_424 == null)
				{
					m_TypeBit7_424 = new DALDETIA.Config.PhysicalParameter.CTypeBBit7424(m_coupler,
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
        /// Bit 7 at 848, default 16, which completes the 32 data-bit parameters.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBBit7848 TypeBBit7848
        {
            get
            {
				if (m_TypeBit7_848 == null)
				{
					m_TypeBit7_848 = new DALDETIA.Config.PhysicalParameter.CTypeBBit7848(m_coupler,
														TYPE_B_BIT_MAXI,
                                                        TYPE_B_BIT_MINI,
                                                        TYPE_B_BIT_STEP,
                                                        TYPE_B_BIT_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBit7_848;
            }
        }
        //TYPE_B_STOP_BIT
        public DALDETIA.Config.PhysicalParameter.CTypeBStopBit106 TypeBSofStopBit106
        {
            // Stop bit at 106, also built with bit bounds 0 to 255 and default 128. The start bit,
            // the eight data bits and the stop bit at 106 therefore make ten parameters with
            // identical numeric arguments.
            get
            {
                if (m_TypeBStopBit_106 == null)
                {
                    m_TypeBStopBit_106 = new DALDETIA.Config.PhysicalParameter.CTypeBStopBit106(m_coupler,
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
        /// Stop bit at 212, default 64.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBStopBit212 TypeBSofStopBit212
        {
            get
            {
				if (m_TypeBStopBit_212 == null)
				{
					m_TypeBStopBit_212 = new DALDETIA.Config.PhysicalParameter.CTypeBStopBit212(m_coupler,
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
        /// Stop bit at 424, default 32.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBStopBit424 TypeBSofStopBit424
        {
            get
            {
				if (m_TypeBStopBit_424 == null)
				{
					m_TypeBStopBit_424 = new DALDETIA.Config.PhysicalParameter.CTypeBStopBit424(m_coupler,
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
        /// Stop bit at 848, default 16.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBStopBit848 TypeBSofStopBit848
        {
            get
            {
				if (m_TypeBStopBit_848 == null)
				{
					m_TypeBStopBit_848 = new DALDETIA.Config.PhysicalParameter.CTypeBStopBit848(m_coupler,
														TYPE_B_BIT_MAXI,
                                                        TYPE_B_BIT_MINI,
                                                        TYPE_B_BIT_STEP,
                                                        TYPE_B_BIT_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBStopBit_848;
            }
        }
        //TYPE_B_EGT
        public DALDETIA.Config.PhysicalParameter.CTypeBEgt106 TypeBSofEgt106
        {
            // EGT at 106, with bounds up to 32767 but a default of 128, the same as the bit
            // parameters at this rate.
            get
            {
                if (m_TypeBEgt_106 == null)
                {
                    m_TypeBEgt_106 = new DALDETIA.Config.PhysicalParameter.CTypeBEgt106(m_coupler,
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
        /// EGT at 212, default 64.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBEgt212 TypeBSofEgt212
        {
            get
            {
				if (m_TypeBEgt_212 == null)
				{
					m_TypeBEgt_212 = new DALDETIA.Config.PhysicalParameter.CTypeBEgt212(m_coupler,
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
        /// EGT at 424, default 32.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBEgt424 TypeBSofEgt424
        {
            get
            {
				if (m_TypeBEgt_424 == null)
				{
					m_TypeBEgt_424 = new DALDETIA.Config.PhysicalParameter.CTypeBEgt424(m_coupler,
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
        /// EGT at 848, default 16.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBEgt848 TypeBSofEgt848
        {
            get
            {
				if (m_TypeBEgt_848 == null)
				{
					m_TypeBEgt_848 = new DALDETIA.Config.PhysicalParameter.CTypeBEgt848(m_coupler,
														TYPE_B_EGT_MAXI,
                                                        TYPE_B_EGT_MINI,
                                                        TYPE_B_EGT_STEP,
                                                        TYPE_B_EGT_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBEgt_848;
            }
        }
        //TYPE_B_EOF
        public DALDETIA.Config.PhysicalParameter.CTypeBEof106 TypeBSofEof106
        {
            // EOF at 106, with bounds 0 to 32767 and default 1280, equal to the SOF-low default at
            // the same rate.
            get
            {
                if (m_TypeBEof_106 == null)
                {
                    m_TypeBEof_106 = new DALDETIA.Config.PhysicalParameter.CTypeBEof106(m_coupler,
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
        /// EOF at 212, default 640.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBEof212 TypeBSofEof212
        {
            get
            {
				if (m_TypeBEof_212 == null)
				{
					m_TypeBEof_212 = new DALDETIA.Config.PhysicalParameter.CTypeBEof212(m_coupler,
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
        /// EOF at 424, default 320.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBEof424 TypeBSofEof424
        {
            get
            {
				if (m_TypeBEof_424 == null)
				{
					m_TypeBEof_424 = new DALDETIA.Config.PhysicalParameter.CTypeBEof424(m_coupler,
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
        /// EOF at 848, default 160, which completes the Type B timing parameters.
        /// </summary>
        public DALDETIA.Config.PhysicalParameter.CTypeBEof848 TypeBSofEof848
        {
            get
            {
				if (m_TypeBEof_848 == null)
				{
					m_TypeBEof_848 = new DALDETIA.Config.PhysicalParameter.CTypeBEof848(m_coupler,
														TYPE_B_EOF_MAXI,
                                                        TYPE_B_EOF_MINI,
                                                        TYPE_B_EOF_STEP,
                                                        TYPE_B_EOF_848_DEFAULT,
                                                        m_TypeBConfig);
				}
				return m_TypeBEof_848;
            }
        }
        #endregion

        #region Private functions

        /// <summary>
        /// Maps the two separated-reception states to the integer values of MPSeparatedRxMode.
        /// DEFAUT_SEPARATED_RX_MODE is 1, so any default of this kind has to match one of these
        /// enum values.
        /// </summary>
        private CExtendedDictionary<string, int> GetSeparatedValues()
        {
            CExtendedDictionary<string, int> dico = new CExtendedDictionary<string, int>();
            dico.Add("Deactivated", (int)MPSeparatedRxMode.Deactivated);
            dico.Add("Activated", (int)MPSeparatedRxMode.Activated);
            return dico;
        }

        //DEV1136
        private CExtendedDictionary<string, int> GetFwtModeValues()
        {
            // Builds a new dictionary on every call from text labels to the integers stored for
            // the FWT mode. Because each mode property calls this method when it is first built,
            // the Type A and Type B mode parameters never share one dictionary instance.
            CExtendedDictionary<string, int> dico = new CExtendedDictionary<string, int>();
            // "ISO 14443" maps to 0, which equals DEFAUT_FWT_MODE, so both FWT mode parameters
            // default to this entry. "Fixed", added next, maps to 1.
            dico.Add("ISO 14443", 0);
            dico.Add("Fixed", 1);
            return dico;
        }

        #endregion
    }
}

/*
 * Builds and holds the contactless physical-parameter objects for one coupler. These cover field
 * strength and carrier frequency, rise and fall times, per-protocol ASK modulation, frame waiting
 * times and their modes, Type A pause widths, and the Type B SOF, bit, stop-bit, guard-time and
 * EOF widths at the 106, 212, 424 and 848 rate suffixes. Every public getter checks its private
 * backing field and, on the first read, constructs the parameter from the stored coupler, a range
 * and default taken from the private constants, and one of five single-entry configuration arrays.
 * The getter then caches that object, so later reads return the same instance. The backing fields
 * are private and nothing in the class sets them back to null, so once built a parameter lives as
 * long as this object. The two FWT-mode parameters are the exception to the range-based
 * construction: they receive a name-to-code dictionary built by GetFwtModeValues instead of a
 * maximum, minimum and step.
 */
namespace DALDETIA.Coupler.PhysicalParams
{
    using System;
    using DALDETIA.Config.PhysicalParameter;
    using DALDETIA.Config;
    using DALDETIA.Tools;
    
    //*************************************************************************
    /// \brief Contactless configurations with the CMT2
    /// \since 15/03/2010
    //*************************************************************************
    internal class CMT2PhysicalParamsContactless : CContactLessPhysicalParams
    {
        //---------------------------------------------------------------------
        // Define used for the various parameters
        //---------------------------------------------------------------------
        #region Defines for the parameters
		
        #region Carrier Defines
		
        ///\ brief To set the frequency of the emitted field in Hz (per 100 step)
        private const int FREQ_MAXI = 14560000;
        ///\ To set the frequency of the emitted field in Hz (per 100 step)
        private const int FREQ_MINI = 12560000;
        ///\ To set the frequency of the emitted field in Hz (per 100 step)
        private const int FREQ_STEP = 100;
        ///\ To set the frequency of the emitted field in Hz (per 100 step)
        private const int FREQ_DEFAULT = 13560000;		
        #endregion

        #region Field Strength Defines
        /// \brief To set the amplitude of the emitted field in %
        private const int FIELD_PERCENT_MAXI = 150;
        /// \brief To set the amplitude of the emitted field in %
        private const int FIELD_PERCENT_MINI = 1;
        /// \brief To set the amplitude of the emitted field in %
        private const int FIELD_PERCENT_STEP = 1;
        /// \brief To set the amplitude of the emitted field in %
        private const int FIELD_PERCENT_DEFAULT = 100;

        #endregion FieldStrength

        #region Field Rise Time Defines

        /// \brief To set the rise time of the emitted field
        private const int FIELD_RISE_TIME_MAXI = 5000;
        ///\ brief To set the rise time of the emitted field
        private const int FIELD_RISE_TIME_MINI = 0;

        ///\ brief To set the rise time of the emitted field
        private const int FIELD_RISE_TIME_100U_STEP = 10;

        ///\ brief To set the rise time of the emitted field
        private const int FIELD_RISE_TIME_1000U_STEP = 100;

        ///\ brief To set the rise time of the emitted field
        private const int FIELD_RISE_TIME_5000U_STEP = 1000;

        ///\ brief To set the rise time of the emitted field
        private const int FIELD_RISE_TIME_DEFAULT = 0;		

        #endregion FieldRiseTime
		
        #region ModulationIndex Defines
		
        /// \brief To set the modulation in %
        private const int ASK_MODULATION_MAXI = 100;
        /// \brief To set the modulation in %
        private const int ASK_MODULATION_MINI = 0;
        /// \brief To set the modulation in %
        private const int ASK_MODULATION_STEP = 1;
        /// \brief To set the modulation in %
        private const int ASK_MODULATION_DEFAULT = 100;	
		
        #endregion ModulationIndex
		
        #region RiseTime Defines

        /// \brief To set the ascendent rise time of the emitted field in 1/13.56Mhz samples
        private const int RISE_TIME_MAXI= 2500;
        /// \brief To set the ascendent rise time of the emitted field in 1/13.56Mhz samples
        private const int RISE_TIME_MINI = 0;
        /// \brief To set the ascendent rise time of the emitted field in 1/13.56Mhz samples
        private const int RISE_TIME_STEP = 1;
        /// \brief To set the ascendent rise time of the emitted field in 1/13.56Mhz samples
        private const int RISE_TIME_DEFAULT = 0;			
		
        #endregion RiseTime
		
        #region FallTime Defines

        ///\ brief To set the descendent fall time of the emitted field in 1/13.56Mhz samples
        private const int FALL_TIME_MAXI = 2500;
        ///\ brief To set the descendent fall time of the emitted field in 1/13.56Mhz samples
        private const int FALL_TIME_MINI = 0;
        ///\ brief To set the descendent fall time of the emitted field in 1/13.56Mhz samples
        private const int FALL_TIME_STEP = 1;
        ///\ brief To set the descendent fall time of the emitted field in 1/13.56Mhz samples
        private const int FALL_TIME_DEFAULT = 0;			
		
        #endregion FallTime
		
        #region FrameWaitingTime Defines
		
        /// \brief To set the maximum amount of time that the device waits for response of the PICC
        private const int FWT_MAXI = 32767;
        /// \brief To set the maximum amount of time that the device waits for response of the PICC
        private const int FWT_MINI = 0;
        /// \brief To set the maximum amount of time that the device waits for response of the PICC
        private const int FWT_STEP = 1;
        /// \brief To set the maximum amount of time that the device waits for response of the PICC
		private const int FWT_TYPE_A_DEFAULT = 10;
        /// \brief To set the maximum amount of time that the device waits for response of the PICC
		private const int FWT_TYPE_B_DEFAULT = 57;
        /// \brief To set the maximum amount of time that the device waits for response of the PICC
		private const int FWT_TYPE_FELICA_DEFAULT = 2500;
		
        #endregion FrameWaitingTime
		
        #region TYPE A

        /// \brief Pause Time
        private const int TYPEA_PAUSE_106_MAXI = 4500; // usec
        /// \brief Pause Time
        private const int TYPEA_PAUSE_106_MINI = 100;
        /// \brief Pause Time
        private const int TYPEA_PAUSE_106_STEP = 1;

        /// \brief Pause Time
        private const int TYPEA_PAUSE_106_DEFAULT = 2500;
        /// \brief Pause Time
        private const int TYPEA_PAUSE_212_DEFAULT = 1250;
        /// \brief Pause Time
        private const int TYPEA_PAUSE_424_DEFAULT = 650;
        /// \brief Pause Time
        private const int TYPEA_PAUSE_848_DEFAULT = 320;
		
        #region ASK Modulation
		
        /// \brief To set the modulation in %
        private const int TYPEA_ASK_MODULATION_MAXI = 100;
        /// \brief To set the modulation in %
        private const int TYPEA_ASK_MODULATION_MINI = 0;
        /// \brief To set the modulation in %
        private const int TYPEA_ASK_MODULATION_STEP = 1;
        /// \brief To set the modulation in %
        private const int TYPEA_ASK_MODULATION_DEFAULT = 100;

        #endregion ASK_Modulation

        #endregion TYPEA
		
        #region TYPE B

        #region ASK Modulation
		
        /// \brief To set the modulation in %
        private const int TYPEB_ASK_MODULATION_DEFAULT = 10;
		
        #endregion ASK_Modulation
		
        #region SOF
		
        /// \brief To set Type B SOF low width in 1/fc (106 kbit/s)
        private const int TYPE_B_SOF_MAXI= 32767;
        /// \brief To set Type B SOF low width in 1/fc (106 kbit/s)
        private const int TYPE_B_SOF_MINI= 0;
        /// \brief To set Type B SOF low width in 1/fc (106 kbit/s)
        private const int TYPE_B_SOF_STEP= 1;
        /// \brief To set Type B SOF low width in 1/fc (106 kbit/s)
        private const int TYPE_B_SOF_LOW_106_DEFAULT= 1280;
        /// \brief To set Type B SOF low width in 1/fc (212 kbit/s)
        private const int TYPE_B_SOF_LOW_212_DEFAULT= 640;
        /// \brief To set Type B SOF low width in 1/fc (424 kbit/s)
        private const int TYPE_B_SOF_LOW_424_DEFAULT= 320;
        /// \brief To set Type B SOF low width in 1/fc (848 kbit/s)
        private const int TYPE_B_SOF_LOW_848_DEFAULT= 160;
        /// \brief To set Type B SOF high width in 1/fc (106 kbit/s)
        private const int TYPE_B_SOF_HIGH_106_DEFAULT= 256;
        /// \brief To set Type B SOF high width in 1/fc (212 kbit/s)
        private const int TYPE_B_SOF_HIGH_212_DEFAULT= 128;
        /// \brief To set Type B SOF high width in 1/fc (424 kbit/s)
        private const int TYPE_B_SOF_HIGH_424_DEFAULT= 64;
        /// \brief To set Type B SOF high width in 1/fc (848 kbit/s)
        private const int TYPE_B_SOF_HIGH_848_DEFAULT= 32;
        /// \brief To set Type B SOF start bit pulse width in 1/fc (106 kbit/s)
        private const int TYPE_B_BIT_MAXI= 255;
        /// \brief To set Type B SOF start bit pulse width in 1/fc (106 kbit/s)
        private const int TYPE_B_BIT_MINI= 0;
        /// \brief To set Type B SOF start bit pulse width in 1/fc (106 kbit/s)
        private const int TYPE_B_BIT_STEP= 1;
        /// \brief To set Type B SOF start bit pulse width in 1/fc (106 kbit/s)
        private const int TYPE_B_BIT_106_DEFAULT= 128;
        /// \brief To set Type B SOF start bit pulse width in 1/fc (212 kbit/s)
        private const int TYPE_B_BIT_212_DEFAULT= 64;
        /// \brief To set Type B SOF start bit pulse width in 1/fc (424 kbit/s)
        private const int TYPE_B_BIT_424_DEFAULT= 32;
        /// \brief To set Type B SOF start bit pulse width in 1/fc (848 kbit/s)
        private const int TYPE_B_BIT_848_DEFAULT= 16;		
        #region SOF Start bit
		
        /// \brief To set Type B start bit guard time in 1/fc (106 kbit/s)
        private const int TYPE_B_EGT_MAXI= 32767;
        /// \brief To set Type B start bit guard time in 1/fc (106 kbit/s)
        private const int TYPE_B_EGT_MINI= 0;
        /// \brief To set Type B start bit guard time in 1/fc (106 kbit/s)
        private const int TYPE_B_EGT_STEP= 1;
        /// \brief To set Type B start bit guard time in 1/fc (106 kbit/s)
        private const int TYPE_B_EGT_106_DEFAULT= 128;
        /// \brief To set Type B start bit guard time in 1/fc (212 kbit/s)
        private const int TYPE_B_EGT_212_DEFAULT= 64;
        /// \brief To set Type B start bit guard time in 1/fc (424 kbit/s)
        private const int TYPE_B_EGT_424_DEFAULT= 32;
        /// \brief To set Type B start bit guard time in 1/fc (848 kbit/s)
        private const int TYPE_B_EGT_848_DEFAULT= 16;
		
        #endregion SOF_Start_bit
		
        #endregion SOF
        #region EOF
		
        #region EOF
        /// \brief To set Type B stop bit low width in 1/fc (106 kbit/s)
        private const int TYPE_B_EOF_MAXI= 32767;
        /// \brief To set Type B stop bit low width in 1/fc (106 kbit/s)
        private const int TYPE_B_EOF_MINI= 0;
        /// \brief To set Type B stop bit low width in 1/fc (106 kbit/s)
        private const int TYPE_B_EOF_STEP= 1;

        /// \brief To set Type B stop bit low width in 1/fc (106 kbit/s)
        private const int TYPE_B_EOF_106_DEFAULT= 1280;
        /// \brief To set Type B stop bit low width in 1/fc (212 kbit/s)
        private const int TYPE_B_EOF_212_DEFAULT= 640;
        /// \brief To set Type B stop bit low width in 1/fc (424 kbit/s)
        private const int TYPE_B_EOF_424_DEFAULT= 320;
        /// \brief To set Type B stop bit low width in 1/fc (848 kbit/s)
        private const int TYPE_B_EOF_848_DEFAULT= 160;
        #endregion EOF
		
        #endregion EOF
		
        #endregion TYPE B



        #region FELICA
        private const int DEFAUT_SEPARATED_RX_MODE = 1;
        /// <summary>
        /// Starting value for both FwtAMode and FwtBMode; 0 is the code that GetFwtModeValues gives
        /// to the "ISO 14443" entry, so both mode parameters start on that entry unless the
        /// dictionary codes are renumbered.
        /// </summary>
        private const int DEFAUT_FWT_MODE = 0;
        /// <summary>
        /// Starting FeliCa ASK level handed to AskModulationFelica; 12 lies inside the 0 to 100
        /// Type A range that the same constructor call uses for its bounds, so the default is
        /// reachable on the step-1 grid.
        /// </summary>
        private const int TYPE_FELICA_ASK_MODULATION_DEFAULT = 12;

        #endregion FELICA

        #region Vicinity
        /// \brief To set the modulation in %
        private const int TYPE_VICINITY_ASK_MODULATION_MAXI = 100;
        /// \brief To set the modulation in %
        private const int TYPE_VICINITY_ASK_MODULATION_MINI = 0;
        /// \brief To set the modulation in %
        private const int TYPE_VICINITY_ASK_MODULATION_STEP = 1;
        /// \brief To set the modulation in %
        private const int TYPE_VICINITY_ASK_MODULATION_DEFAULT = 10;


        /// \brief Pause Time
        private const int TYPE_VICINITY_PAUSE_MAXI = 9440; // usec
        /// \brief Pause Time
        private const int TYPE_VICINITY_PAUSE_MINI = 500;
        /// \brief Pause Time
        private const int TYPE_VICINITY_PAUSE_STEP = 1;

        /// \brief Pause Time
        private const int TYPE_VICINITY_PAUSE_DEFAULT = 9440;

        #endregion Vicinity
        #endregion Defines for the parameters
		
        //---------------------------------------------------------------------
        // Variables: all those params are not initialized
        //---------------------------------------------------------------------
        #region Variables
		
        #region General variables

        /// \brief Field Strength parameter
        private CFieldStrength m_FieldStrength = null;
        /// \brief Carrier frequency parameter
        private CCarrier m_CarrierFrequency = null;

        #endregion General variables
		
        #region Type A variables
 
        /// \brief ASK modulation level parameter for Type A mode
        private CAskModulationA m_AskModulationA = null;

        /// \brief Elementary time unith rise time parameter
        private CRiseTimeC m_RiseTimeC = null;
        /// \brief Elementary time unith fall time parameter
        private CFallTimeC m_FallTimeC = null;
        #endregion Type A variables
		
        #region Type B variable

        /// \brief ASK modulation level parameter for Type B mode
        private CAskModulationB m_AskModulationB = null;
		
        #endregion Type B variables

        #region FELICA variable

        /// \brief ASK modulation level
        private CAskModulationFelica m_AskModulationFelica = null;

        /// \brief Ascendent rise time
        private CFieldRiseTime m_FieldRiseTime = null;
        #endregion FELICA variable

        #region Vicinity variable
        /// \brief ASK modulation level
        private CAskModulationVicinity _AskModulationVicinity = null;
        #endregion Vicinity variable

        #region FDT variables
		
        /// \brief FDTA parameter
        private CFwtA m_FwtA = null;
        /// \brief FDTB parameter
        private CFwtB m_FwtB = null;

        /// \brief FDTA mode parameter
        private CFwtAMode m_FwtAMode = null;
        /// \brief FDTB mode parameter
        private CFwtBMode m_FwtBMode = null;

        #region FELICA
        /// \brief FDT FeliCa parameter
        private CFwtFelica m_FwtFelica = null;
        #endregion FELICA

        #endregion FDT variables
		
        #region Type A variables
		
        #region Pause

        /// \brief Pause parameter
        private CTypeAPause106 m_TypeAPause106 = null;
        /// \brief Pause parameter
        private CTypeAPause212 m_TypeAPause212 = null;
        /// \brief Pause parameter
        private CTypeAPause424 m_TypeAPause424 = null;
        /// \brief Pause parameter
        private CTypeAPause848 m_TypeAPause848 = null;

        #endregion Pause
        #endregion Type A variables
		
        #region Type B variables
		
        #region SOF

        #region SOF low
        /// \brief Sof width parameter
        private CTypeBSofLow106 m_TypeBSofLow106 = null;
        /// \brief Sof width parameter
        private CTypeBSofLow212 m_TypeBSofLow212 = null;
        /// \brief Sof width parameter
        private CTypeBSofLow424 m_TypeBSofLow424 = null;
        /// \brief Sof width parameter
        private CTypeBSofLow848 m_TypeBSofLow848 = null;
        #endregion SOF low
        #region SOF high
        /// \brief High sof parameter
        private CTypeBSofHigh106 m_TypeBSofHigh106 = null;
        /// \brief High sof parameter
        private CTypeBSofHigh212 m_TypeBSofHigh212 = null;
        /// \brief High sof parameter
        private CTypeBSofHigh424 m_TypeBSofHigh424 = null;
        /// \brief High sof parameter
        private CTypeBSofHigh848 m_TypeBSofHigh848 = null;
        #endregion SOF high
        #region SOF start bit
        /// \brief Start bit pulse width
        private CTypeBStartBit106 m_TypeBStartBit106 = null;
        /// \brief Start bit pulse width
        private CTypeBStartBit212 m_TypeBStartBit212 = null;
        /// \brief Start bit pulse width
        private CTypeBStartBit424 m_TypeBStartBit424 = null;
        /// \brief Start bit pulse width
        private CTypeBStartBit848 m_TypeBStartBit848 = null;
        #endregion SOF_start_bit
        /// <summary>
        /// Thirty-two backing fields, one per bit index 0 to 7 for each of the rate suffixes 106,
        /// 212, 424 and 848 (8 x 4 = 32); each stays null until its matching TypeBBitNxxx getter is
        /// first read, and that getter is the only code that assigns it.
        /// </summary>
        private CTypeBBit0106 m_TypeBit0_106 = null;
        private CTypeBBit0212 m_TypeBit0_212 = null;
        private CTypeBBit0424 m_TypeBit0_424 = null;
        private CTypeBBit0848 m_TypeBit0_848 = null;
        private CTypeBBit1106 m_TypeBit1_106 = null;
        private CTypeBBit1212 m_TypeBit1_212 = null;
        private CTypeBBit1424 m_TypeBit1_424 = null;
        private CTypeBBit1848 m_TypeBit1_848 = null;
        private CTypeBBit2106 m_TypeBit2_106 = null;
        private CTypeBBit2212 m_TypeBit2_212 = null;
        private CTypeBBit2424 m_TypeBit2_424 = null;
        private CTypeBBit2848 m_TypeBit2_848 = null;
        private CTypeBBit3106 m_TypeBit3_106 = null;
        private CTypeBBit3212 m_TypeBit3_212 = null;
        private CTypeBBit3424 m_TypeBit3_424 = null;
        private CTypeBBit3848 m_TypeBit3_848 = null;
        private CTypeBBit4106 m_TypeBit4_106 = null;
        private CTypeBBit4212 m_TypeBit4_212 = null;
        private CTypeBBit4424 m_TypeBit4_424 = null;
        private CTypeBBit4848 m_TypeBit4_848 = null;
        private CTypeBBit5106 m_TypeBit5_106 = null;
        private CTypeBBit5212 m_TypeBit5_212 = null;
        private CTypeBBit5424 m_TypeBit5_424 = null;
        private CTypeBBit5848 m_TypeBit5_848 = null;
        private CTypeBBit6106 m_TypeBit6_106 = null;
        private CTypeBBit6212 m_TypeBit6_212 = null;
        private CTypeBBit6424 m_TypeBit6_424 = null;
        private CTypeBBit6848 m_TypeBit6_848 = null;
        private CTypeBBit7106 m_TypeBit7_106 = null;
        private CTypeBBit7212 m_TypeBit7_212 = null;
        private CTypeBBit7424 m_TypeBit7_424 = null;
        private CTypeBBit7848 m_TypeBit7_848 = null;

        /// <summary>
        /// Stop-bit holders for the four rate suffixes, filled lazily by the TypeBSofStopBitxxx
        /// getters with the same 0 to 255 range as the start and data-bit parameters.
        /// </summary>
        private CTypeBStopBit106 m_TypeBStopBit_106 = null;
        private CTypeBStopBit212 m_TypeBStopBit_212 = null;
        private CTypeBStopBit424 m_TypeBStopBit_424 = null;
        private CTypeBStopBit848 m_TypeBStopBit_848 = null;

        #region SOF_End
        /// <summary>
        /// Guard-time holders for the four rate suffixes, filled lazily by the TypeBSofEgtxxx
        /// getters; unlike the bit holders they take the wider 0 to 32767 range.
        /// </summary>
        private CTypeBEgt106 m_TypeBEgt_106 = null;
        private CTypeBEgt212 m_TypeBEgt_212 = null;
        private CTypeBEgt424 m_TypeBEgt_424 = null;
        private CTypeBEgt848 m_TypeBEgt_848 = null;
        #endregion SOF_End
        #endregion SOF
		
        #region EOF

        /// <summary>
        /// EOF holders for the four rate suffixes, filled lazily by the TypeBSofEofxxx getters with
        /// the 0 to 32767 range and defaults 1280, 640, 320 and 160.
        /// </summary>
        private CTypeBEof106 m_TypeBEof_106 = null;
        private CTypeBEof212 m_TypeBEof_212 = null;
        private CTypeBEof424 m_TypeBEof_424 = null;
        private CTypeBEof848 m_TypeBEof_848 = null;
        #endregion EOF
		
        #endregion Type B variables
		
        #region Coupler

        /// \brief Coupler type used
        private ICoupler m_coupler;

        #endregion Coupler
        #endregion Variables
		
        /// <summary>
        /// Single-entry array handed to the antenna-level parameters: FieldStrength,
        /// CarrierFrequency, RiseTime, FallTime and FieldRiseTime. The same array object is passed
        /// to all five rather than a new array per parameter.
        /// </summary>
        private EConfigInterface[] m_GeneralConfig = new EConfigInterface[] { EConfigInterface.Antenna };
        /// <summary>
        /// Array passed to the Type A group: AskModulationA, FwtA, FwtAMode and the four TypeAPause
        /// parameters, all sharing this one instance.
        /// </summary>
        private EConfigInterface[] m_TypeAConfig = new EConfigInterface[] { EConfigInterface.TypeA };
        /// <summary>
        /// Array passed to every Type B parameter: AskModulationB, FwtB, FwtBMode and all SOF, bit,
        /// stop-bit, guard-time and EOF parameters, which makes it the most widely shared of the
        /// five.
        /// </summary>
        private EConfigInterface[] m_TypeBConfig = new EConfigInterface[] { EConfigInterface.TypeB };
        /// <summary>
        /// Array shared by the two FeliCa parameters, AskModulationFelica and FwtFelica.
        /// </summary>
        private EConfigInterface[] m_FelicaConfig = new EConfigInterface[] { EConfigInterface.Felica };
        /// <summary>
        /// Array passed only to AskModulationVicinity.
        /// </summary>
        private EConfigInterface[] m_VicinityConfig = new EConfigInterface[] { EConfigInterface.Vicinity };
		
        #region Constructor
        /// <summary>
        /// Only stores the coupler; no parameter object is created here, so constructing this class
        /// does no work beyond the field initialisers, which have already built the five
        /// configuration arrays before this body runs. The stored coupler is later handed to every
        /// parameter the getters build. A null coupler is not checked here; it would reach each
        /// parameter constructor unchanged on first access.
        /// </summary>
        internal CMT2PhysicalParamsContactless(ICoupler coupler)
        {
            // Save coupler
            m_coupler = coupler;
        }

        #endregion Constructor

        #region Properties
        //---------------------------------------------------------------------
        // Properties of this class
        //---------------------------------------------------------------------
		
        #region General Properties (Modulation index,  Field, frequency )
        //---------------------------------------------------------------------
        //! \brief Gets the CFieldStrength parameter object
        //---------------------------------------------------------------------
        public CFieldStrength FieldStrength
        {
            // Lazy creation, repeated by every getter below: the backing field starts null, the
            // first read builds the parameter and stores it, and each later read returns that same
            // object, so values set on it persist between reads of the property.
            get
            {
                // Null means the parameter has not been requested yet. Because nothing else in the
                // class assigns this field, in sequential use this branch runs only on the first
                // read.
                if (null == m_FieldStrength)
                {
                    // Constructor arguments go in the order coupler, maximum, minimum, step,
                    // default and configuration array, and every numeric getter in the class
                    // follows that order; swapping the first two would invert the range. Here the
                    // range is 1 to 150 percent in steps of 1, giving 150 values. The default of
                    // 100 sits 99 steps above the minimum.
                    m_FieldStrength =
                        new CFieldStrength(m_coupler,
                                           FIELD_PERCENT_MAXI,
                                           FIELD_PERCENT_MINI,
                                           FIELD_PERCENT_STEP,
                                           FIELD_PERCENT_DEFAULT,
                                           m_GeneralConfig);
                }
				
                // Returns the cached instance, so callers that kept an earlier reference and
                // callers reading the property again work on the same object.
                return m_FieldStrength;
            }
        }
		
        //---------------------------------------------------------------------
        //! \brief Get CCarrier parameter object
        //---------------------------------------------------------------------
        public CCarrier CarrierFrequency
        {
            // Same lazy pattern as FieldStrength, keyed on the carrier backing field.
            get
            {
                if (null == m_CarrierFrequency)
                {
                    // Range 12,560,000 to 14,560,000 in steps of 100: (14,560,000 - 12,560,000) /
                    // 100 = 20,000 steps, so 20,001 settable values. The default of 13,560,000
                    // lies exactly 10,000 steps from each end. It is grouped with the other
                    // antenna-level parameters through the shared general array.
                    m_CarrierFrequency =
                        new CCarrier(m_coupler,
                                     FREQ_MAXI,
                                     FREQ_MINI,
                                     FREQ_STEP,
                                     FREQ_DEFAULT,
                                     m_GeneralConfig);

                }
				
                // Same cached carrier object on every read after the first.
                return m_CarrierFrequency;
            }
        }
		
        //---------------------------------------------------------------------
        //! \brief Get CAskModulationB parameter object
        //---------------------------------------------------------------------
        public CAskModulationB AskModulationB
        {
            get
            {
                // First read only; a non-null field means the Type B modulation object already
                // exists and is reused.
                if (null == m_AskModulationB)
                {
                    // Bounds come from the generic ASK_MODULATION constants (0 to 100, step 1, 101
                    // values), but the starting value comes from TYPEB_ASK_MODULATION_DEFAULT,
                    // which is 10. The generic ASK_MODULATION_DEFAULT of 100 is not used here, so
                    // editing it does not change this parameter's start.
                    m_AskModulationB =
                        new CAskModulationB(m_coupler,
                                            ASK_MODULATION_MAXI,
                                            ASK_MODULATION_MINI,
                                            ASK_MODULATION_STEP,
                                            TYPEB_ASK_MODULATION_DEFAULT,
                                            m_TypeBConfig);
                }
				
                // Returns the one Type B modulation object held by this instance.
                return m_AskModulationB;
            }
        }
		
        //---------------------------------------------------------------------
        //! \brief Get CAskModulationA parameter object
        //---------------------------------------------------------------------
        public CAskModulationA AskModulationA
        {
            get
            {
                // Built on first read, like the other getters, and grouped with the Type A
                // parameters.
                if (null == m_AskModulationA)
                {
                    // Uses the Type A constants: 0 to 100 in steps of 1, with the default 100
                    // equal to the maximum. A fresh parameter therefore starts at the top of its
                    // range and can only be moved downward.
                    m_AskModulationA =
                        new CAskModulationA(m_coupler,
                                            TYPEA_ASK_MODULATION_MAXI,
                                            TYPEA_ASK_MODULATION_MINI,
                                            TYPEA_ASK_MODULATION_STEP,
                                            TYPEA_ASK_MODULATION_DEFAULT,
                                            m_TypeAConfig);
                }
				
                // Same cached Type A modulation object on every later read.
                return m_AskModulationA;
            }
        }
        #endregion general configs
		
        #region FELICA properties
        /// FELICA properties
        //---------------------------------------------------------------------
        /// <summary>
        /// Gets the CAskModulationFelica parameter object
        /// </summary>
        //---------------------------------------------------------------------
        public CAskModulationFelica AskModulationFelica
        {
            get
            {
                // A null field means the FeliCa modulation object has not been requested yet.
                if (null == m_AskModulationFelica)
                {
                    // Bounds are taken from the Type A ASK constants (0 to 100, step 1), while the
                    // default is the FeliCa value 12. Changing the Type A range therefore also
                    // changes the range offered here. Grouped under the FeliCa array together with
                    // FwtFelica.
                    m_AskModulationFelica =
                        new CAskModulationFelica(m_coupler,
                                                 TYPEA_ASK_MODULATION_MAXI,
                                                 TYPEA_ASK_MODULATION_MINI,
                                                 TYPEA_ASK_MODULATION_STEP,
                                                 TYPE_FELICA_ASK_MODULATION_DEFAULT,
                                                 m_FelicaConfig);
                }
				
                // Returns the cached FeliCa modulation object.
                return m_AskModulationFelica;
            }
        }
        #endregion FELICA properties

        #region Vicinity properties

        //---------------------------------------------------------------------
        /// <summary>
        /// Gets the CAskModulationVicinity parameter object.
        /// </summary>
        //---------------------------------------------------------------------
        public CAskModulationVicinity AskModulationVicinity
        {
            get
            {
                // This backing field uses a leading underscore instead of the m_ prefix; the lazy
                // check works the same way.
                if (null == _AskModulationVicinity)
                {
                    // Uses its own Vicinity range of 0 to 100 in steps of 1 (101 values) with
                    // default 10. It is the only parameter built with the Vicinity configuration
                    // array.
                    _AskModulationVicinity =
                        new CAskModulationVicinity(m_coupler,
                                                   TYPE_VICINITY_ASK_MODULATION_MAXI,
                                                   TYPE_VICINITY_ASK_MODULATION_MINI,
                                                   TYPE_VICINITY_ASK_MODULATION_STEP,
                                                   TYPE_VICINITY_ASK_MODULATION_DEFAULT,
												   m_VicinityConfig);
                }
				
                // Same cached Vicinity modulation object on every later read.
                return _AskModulationVicinity;
            }
        }
        #endregion Vicinity properties
		
        #region Type A & Type B properties (Rise, FallTime)
		
        //---------------------------------------------------------------------
        //! \brief Gets the CRiseTimeC parameter object
        //---------------------------------------------------------------------
		
        public CRiseTimeC RiseTime
        {
            get
            {
                // Built on the first read only, using the general antenna-level array even though
                // it sits in the Type A and Type B region.
                if (null == m_RiseTimeC)
                {
                    // Range 0 to 2500 in steps of 1, giving 2501 values. The default of 0 equals
                    // the minimum, so a new parameter starts at the bottom of its range.
                    m_RiseTimeC =
                        new CRiseTimeC(m_coupler,
                                       RISE_TIME_MAXI,
                                       RISE_TIME_MINI,
                                       RISE_TIME_STEP,
                                       RISE_TIME_DEFAULT,
                                       m_GeneralConfig);
                }
				
                // Returns the cached rise-time object.
                return m_RiseTimeC;
            }
        }
		
        //---------------------------------------------------------------------
        //! \brief Gets the CFallTimeC parameter object
        //---------------------------------------------------------------------
        public CFallTimeC FallTime
        {
            get
            {
                // Null check mirrors RiseTime; the two are independent objects with separate
                // backing fields.
                if (null == m_FallTimeC)
                {
                    // Same numbers as RiseTime (0 to 2500, step 1, default 0), but drawn from
                    // separate FALL_TIME constants, so either range can be changed without
                    // touching the other.
                    m_FallTimeC =
                        new CFallTimeC(m_coupler,
                                       FALL_TIME_MAXI,
                                       FALL_TIME_MINI,
                                       FALL_TIME_STEP,
                                       FALL_TIME_DEFAULT,
                                       m_GeneralConfig);
                }
				
                // Returns the cached fall-time object.
                return m_FallTimeC;
            }
        }
		
        #region FELICIA

        //---------------------------------------------------------------------
        //! \brief Gets the CFieldRiseTime parameter object
        //---------------------------------------------------------------------
        public CFieldRiseTime FieldRiseTime
        {
            get
            {
                // Built on first read and grouped under the general antenna-level array.
                if (null == m_FieldRiseTime)
                {
                    // Range 0 to 5000 with step FIELD_RISE_TIME_1000U_STEP, which is 100. That
                    // gives (5000 - 0) / 100 = 50 steps, so 51 grid values: 0, 100, 200 and so on
                    // up to 5000. The default of 0 is the minimum.
                    m_FieldRiseTime =
                        new CFieldRiseTime(m_coupler,
                                           FIELD_RISE_TIME_MAXI,
                                           FIELD_RISE_TIME_MINI,
                                           FIELD_RISE_TIME_1000U_STEP,
                                           FIELD_RISE_TIME_DEFAULT,
                                           m_GeneralConfig);
                }
				
                // Returns the cached field rise-time object.
                return m_FieldRiseTime;
            }
        }
        #endregion FELICIA
        #endregion Type A & Type B properties
		
		
        #region FDT properties
		
        #region TYPE A
        //---------------------------------------------------------------------
        //! \brief Gets the CFwtA parameter object
        //---------------------------------------------------------------------
        public CFwtA FwtA
        {
            get
            {
                // First read builds the Type A frame waiting time parameter; later reads reuse it.
                if (null == m_FwtA)
                {
                    // Range 0 to 32767 in steps of 1. 32767 is the largest 16-bit signed integer,
                    // so every setting fits in a signed 16-bit field. The Type A default is 10.
                    // FwtB and FwtFelica share this exact range and differ only in default and
                    // configuration array.
                    m_FwtA =
                        new CFwtA(m_coupler,
                                  FWT_MAXI,
                                  FWT_MINI,
                                  FWT_STEP,
                                  FWT_TYPE_A_DEFAULT,
                                  m_TypeAConfig);
                }
				
                // Returns the cached Type A frame waiting time object.
                return m_FwtA;
            }
        }

        #endregion TYPE A
		
        #region TYPE B

        //---------------------------------------------------------------------
        //! \brief Gets the CFwtB parameter object
        //---------------------------------------------------------------------
        public CFwtB FwtB
        {
            get
            {
                // Same lazy check for the Type B frame waiting time.
                if (null == m_FwtB)
                {
                    // Same 0 to 32767 range as FwtA, with the Type B default 57, which is 47 steps
                    // above the Type A default of 10.
                    m_FwtB =
                        new CFwtB(m_coupler,
                                  FWT_MAXI,
                                  FWT_MINI,
                                  FWT_STEP,
                                  FWT_TYPE_B_DEFAULT,
                                  m_TypeBConfig);
                }
				
                // Returns the cached Type B frame waiting time object.
                return m_FwtB;
            }
        }
        #endregion TYPE B

        #region FELICA
        //---------------------------------------------------------------------
        //! \brief Gets the CFwtFelica parameter object
        //---------------------------------------------------------------------
        public CFwtFelica FwtFelica
        {
            get
            {
                // Same lazy check for the FeliCa frame waiting time.
                if (null == m_FwtFelica)
                {
                    // Same 0 to 32767 range, with the FeliCa default 2500, the largest of the
                    // three FWT defaults and still well under the 32767 ceiling.
                    m_FwtFelica =
                        new CFwtFelica(m_coupler,
                                       FWT_MAXI,
                                       FWT_MINI,
                                       FWT_STEP,
                                       FWT_TYPE_FELICA_DEFAULT,
                                       m_FelicaConfig);
                }
				
                // Returns the cached FeliCa frame waiting time object.
                return m_FwtFelica;
            }
        }
        #endregion FELICA

        //---------------------------------------------------------------------
        //! \brief Gets the CFwtAMode parameter object
        //---------------------------------------------------------------------
        public CFwtAMode FwtAMode
        {
            get
            {
                // The dictionary of choices is only built when this branch runs, so
                // GetFwtModeValues is not called until the first read.
                if (null == m_FwtAMode)
                {
                    // Takes a set of named choices instead of a maximum, minimum and step.
                    // GetFwtModeValues supplies "ISO 14443" mapped to 0 and "Fixed" mapped to 1,
                    // and DEFAUT_FWT_MODE (0) makes "ISO 14443" the starting choice. Grouped with
                    // the Type A parameters.
                    m_FwtAMode =
                        new CFwtAMode(m_coupler,
                                      GetFwtModeValues(),
                                      DEFAUT_FWT_MODE,
                                      m_TypeAConfig);
                }
				
                // Returns the cached Type A mode object together with the dictionary it was given
                // on creation.
                return m_FwtAMode;
            }
        }
		
        //---------------------------------------------------------------------
        //! \brief Gets the CFwtBMode parameter object
        //---------------------------------------------------------------------
        public CFwtBMode FwtBMode
        {
            get
            {
                // Independent of FwtAMode: reading one mode property does not create the other.
                if (null == m_FwtBMode)
                {
                    // Calls GetFwtModeValues again, so this parameter receives its own dictionary
                    // instance with the same two entries rather than the one given to FwtAMode. It
                    // starts on the same default code 0 and is grouped under the Type B array.
                    m_FwtBMode =
                        new CFwtBMode(m_coupler,
                                      GetFwtModeValues(),
                                      DEFAUT_FWT_MODE,
                                      m_TypeBConfig);
                }
				
                // Returns the cached Type B mode object.
                return m_FwtBMode;
            }
        }
		
        #endregion FDT properties

        #region TYPE A properties

        #region Pause
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeAPause106 parameter object
        //---------------------------------------------------------------------
        public CTypeAPause106 TypeAPause106
        {
            get
            {
                // First read builds the 106 pause parameter; later reads reuse it.
                if (null == m_TypeAPause106)
                {
                    // Range 100 to 4500 in steps of 1, giving 4401 values. The default of 2500
                    // lies 2400 steps above the minimum and 2000 below the maximum.
                    m_TypeAPause106 =
                        new CTypeAPause106(m_coupler,
                                           TYPEA_PAUSE_106_MAXI,
                                           TYPEA_PAUSE_106_MINI,
                                           TYPEA_PAUSE_106_STEP,
                                           TYPEA_PAUSE_106_DEFAULT,
                                           m_TypeAConfig);
                }
				
                // Returns the cached 106 pause object.
                return m_TypeAPause106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeAPause212 parameter object
        //---------------------------------------------------------------------
        public CTypeAPause212 TypeAPause212
        {
            get
            {
                // Same lazy check for the 212 pause.
                if (null == m_TypeAPause212)
                {
                    // Reuses the 106 range constants (100 to 4500, step 1); only the default
                    // changes, to 1250, which is half of the 106 default.
                    m_TypeAPause212 =
                        new CTypeAPause212(m_coupler,
                                           TYPEA_PAUSE_106_MAXI,
                                           TYPEA_PAUSE_106_MINI,
                                           TYPEA_PAUSE_106_STEP,
                                           TYPEA_PAUSE_212_DEFAULT,
                                           m_TypeAConfig);
                }
				
                // Returns the cached 212 pause object.
                return m_TypeAPause212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeAPause424 parameter object
        //---------------------------------------------------------------------
        public CTypeAPause424 TypeAPause424
        {
            get
            {
                // Same lazy check for the 424 pause.
                if (null == m_TypeAPause424)
                {
                    // Same 100 to 4500 range with default 650. That is 600 below the 212 default,
                    // which is close to, but not exactly, another halving (1250 / 2 = 625).
                    m_TypeAPause424 =
                        new CTypeAPause424(m_coupler,
                                           TYPEA_PAUSE_106_MAXI,
                                           TYPEA_PAUSE_106_MINI,
                                           TYPEA_PAUSE_106_STEP,
                                           TYPEA_PAUSE_424_DEFAULT,
                                           m_TypeAConfig);
                }
				
                // Returns the cached 424 pause object.
                return m_TypeAPause424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeAPause848 parameter object
        //---------------------------------------------------------------------
        public CTypeAPause848 TypeAPause848
        {
            get
            {
                // Same lazy check for the 848 pause.
                if (null == m_TypeAPause848)
                {
                    // Same shared range with default 320. The smallest of the four pause defaults
                    // is still 220 above the minimum of 100, so all four defaults lie inside the
                    // common range.
                    m_TypeAPause848 =
                        new CTypeAPause848(m_coupler,
                                           TYPEA_PAUSE_106_MAXI,
                                           TYPEA_PAUSE_106_MINI,
                                           TYPEA_PAUSE_106_STEP,
                                           TYPEA_PAUSE_848_DEFAULT,
                                           m_TypeAConfig);
                }
				
                // Returns the cached 848 pause object.
                return m_TypeAPause848;
            }
        }

		
        #endregion Pause
        #endregion TYPE A properties
		
        #region TYPE B properties
        //---------------------------------------------------------------------
        // TYPE B properties
        //---------------------------------------------------------------------

		
        #region SOF


        #region SOFlow

        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBSofLow106 parameter object
        //---------------------------------------------------------------------
        public CTypeBSofLow106 TypeBSofLow106
        {
            // First of the sixteen SOF getters; each builds its parameter under the Type B array
            // on first read.
            get
            {
                if (null == m_TypeBSofLow106)
                {
                    // Range 0 to 32767 in steps of 1, with default 1280. Across the rate suffixes
                    // the SOF low defaults halve each time: 1280, 640, 320 and 160 for 106, 212,
                    // 424 and 848.
                    m_TypeBSofLow106 =
                        new CTypeBSofLow106(m_coupler,
                                            TYPE_B_SOF_MAXI,
                                            TYPE_B_SOF_MINI,
                                            TYPE_B_SOF_STEP,
                                            TYPE_B_SOF_LOW_106_DEFAULT,
                                            m_TypeBConfig);
                }
				
                // Returns the cached 106 SOF low object.
                return m_TypeBSofLow106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBSofLow212 parameter object
        //---------------------------------------------------------------------
        public CTypeBSofLow212 TypeBSofLow212
        {
            get
            {
                // Same lazy check for the 212 SOF low.
                if (null == m_TypeBSofLow212)
                {
                    // Same 0 to 32767 range with default 640, half the 106 value.
                    m_TypeBSofLow212 =
                        new CTypeBSofLow212(m_coupler,
                                            TYPE_B_SOF_MAXI,
                                            TYPE_B_SOF_MINI,
                                            TYPE_B_SOF_STEP,
                                            TYPE_B_SOF_LOW_212_DEFAULT,
                                            m_TypeBConfig);
                }
				
                // Returns the cached 212 SOF low object.
                return m_TypeBSofLow212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBSofLow424 parameter object
        //---------------------------------------------------------------------
        public CTypeBSofLow424 TypeBSofLow424
        {
            get
            {
                // Same lazy check for the 424 SOF low.
                if (null == m_TypeBSofLow424)
                {
                    // Same range with default 320, a quarter of the 106 value.
                    m_TypeBSofLow424 =
                        new CTypeBSofLow424(m_coupler,
                                            TYPE_B_SOF_MAXI,
                                            TYPE_B_SOF_MINI,
                                            TYPE_B_SOF_STEP,
                                            TYPE_B_SOF_LOW_424_DEFAULT,
                                            m_TypeBConfig);
                }
				
                // Returns the cached 424 SOF low object.
                return m_TypeBSofLow424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBSofLow848 parameter object
        //---------------------------------------------------------------------
        public CTypeBSofLow848 TypeBSofLow848
        {
            get
            {
                // Same lazy check for the 848 SOF low.
                if (null == m_TypeBSofLow848)
                {
                    // Same range with default 160, an eighth of the 106 value and the smallest SOF
                    // low default.
                    m_TypeBSofLow848 =
                        new CTypeBSofLow848(m_coupler,
                                            TYPE_B_SOF_MAXI,
                                            TYPE_B_SOF_MINI,
                                            TYPE_B_SOF_STEP,
                                            TYPE_B_SOF_LOW_848_DEFAULT,
                                            m_TypeBConfig);
                }
				
                // Returns the cached 848 SOF low object.
                return m_TypeBSofLow848;
            }
        }
        #endregion SOFlow

		
        #region SOF high
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBSofHigh106 parameter object
        //---------------------------------------------------------------------
        public CTypeBSofHigh106 TypeBSofHigh106
        {
            get
            {
                // Same lazy check for the 106 SOF high.
                if (null == m_TypeBSofHigh106)
                {
                    // Shares the SOF range 0 to 32767 with the low widths; the default of 256 is
                    // one fifth of the 106 low default (1280 / 256 = 5). The same 5 : 1 ratio
                    // holds at every rate.
                    m_TypeBSofHigh106 =
                        new CTypeBSofHigh106(m_coupler,
                                             TYPE_B_SOF_MAXI,
                                             TYPE_B_SOF_MINI,
                                             TYPE_B_SOF_STEP,
                                             TYPE_B_SOF_HIGH_106_DEFAULT,
                                             m_TypeBConfig);
                }
				
                // Returns the cached 106 SOF high object.
                return m_TypeBSofHigh106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBSofHigh212 parameter object
        //---------------------------------------------------------------------
        public CTypeBSofHigh212 TypeBSofHigh212
        {
            get
            {
                // Same lazy check for the 212 SOF high.
                if (null == m_TypeBSofHigh212)
                {
                    // Default 128, half the 106 high value; paired with the 212 low default of
                    // 640, the ratio is again 640 / 128 = 5.
                    m_TypeBSofHigh212 =
                        new CTypeBSofHigh212(m_coupler,
                                             TYPE_B_SOF_MAXI,
                                             TYPE_B_SOF_MINI,
                                             TYPE_B_SOF_STEP,
                                             TYPE_B_SOF_HIGH_212_DEFAULT,
                                             m_TypeBConfig);
                }
				
                // Returns the cached 212 SOF high object.
                return m_TypeBSofHigh212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBSofHigh424 parameter object
        //---------------------------------------------------------------------
        public CTypeBSofHigh424 TypeBSofHigh424
        {
            get
            {
                // Same lazy check for the 424 SOF high.
                if (null == m_TypeBSofHigh424)
                {
                    // Default 64; against the 424 low default of 320 the ratio is 320 / 64 = 5.
                    m_TypeBSofHigh424 =
                        new CTypeBSofHigh424(m_coupler,
                                             TYPE_B_SOF_MAXI,
                                             TYPE_B_SOF_MINI,
                                             TYPE_B_SOF_STEP,
                                             TYPE_B_SOF_HIGH_424_DEFAULT,
                                             m_TypeBConfig);
                }
				
                // Returns the cached 424 SOF high object.
                return m_TypeBSofHigh424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBSofHigh848 parameter object
        //---------------------------------------------------------------------
        public CTypeBSofHigh848 TypeBSofHigh848
        {
            get
            {
                // Same lazy check for the 848 SOF high.
                if (null == m_TypeBSofHigh848)
                {
                    // Default 32, the smallest SOF high value; against the 848 low default of 160
                    // the ratio is 160 / 32 = 5.
                    m_TypeBSofHigh848 =
                        new CTypeBSofHigh848(m_coupler,
                                             TYPE_B_SOF_MAXI,
                                             TYPE_B_SOF_MINI,
                                             TYPE_B_SOF_STEP,
                                             TYPE_B_SOF_HIGH_848_DEFAULT,
                                             m_TypeBConfig);
                }
				
                // Returns the cached 848 SOF high object.
                return m_TypeBSofHigh848;
            }
        }
        #endregion SOF high
		
        #region Start bit

        #region StartBit0

        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBStartBit106 parameter object
        //---------------------------------------------------------------------
        public CTypeBStartBit106 TypeBSofStartBit106
        {
            get
            {
                // First read builds the 106 start-bit parameter under the Type B array.
                if (null == m_TypeBStartBit106)
                {
                    // Range 0 to 255 in steps of 1, giving 256 values, so each setting fits in one
                    // unsigned byte. The default of 128 is 127 steps below the maximum. The same
                    // TYPE_B_BIT constants also drive the eight data-bit parameters and the stop
                    // bit at this rate.
                    m_TypeBStartBit106 =
                        new CTypeBStartBit106(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_106_DEFAULT,
                                              m_TypeBConfig);
                }
				
                // Returns the cached 106 start-bit object.
                return m_TypeBStartBit106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBStartBit212 parameter object
        //---------------------------------------------------------------------
        public CTypeBStartBit212 TypeBSofStartBit212
        {
            get
            {
                // Same lazy check for the 212 start bit.
                if (null == m_TypeBStartBit212)
                {
                    // Same 0 to 255 range with default 64, half the 106 value.
                    m_TypeBStartBit212 =
                        new CTypeBStartBit212(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_212_DEFAULT,
                                              m_TypeBConfig);
                }
				
                // Returns the cached 212 start-bit object.
                return m_TypeBStartBit212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBStartBit424 parameter object
        //---------------------------------------------------------------------
        public CTypeBStartBit424 TypeBSofStartBit424
        {
            get
            {
                // Same lazy check for the 424 start bit.
                if (null == m_TypeBStartBit424)
                {
                    // Same range with default 32, a quarter of the 106 value.
                    m_TypeBStartBit424 =
                        new CTypeBStartBit424(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_424_DEFAULT,
                                              m_TypeBConfig);
                }
				
                // Returns the cached 424 start-bit object.
                return m_TypeBStartBit424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBStartBit848 parameter object
        //---------------------------------------------------------------------
        public CTypeBStartBit848 TypeBSofStartBit848
        {
            get
            {
                // Same lazy check for the 848 start bit.
                if (null == m_TypeBStartBit848)
                {
                    // Same range with default 16, an eighth of the 106 value.
                    m_TypeBStartBit848 =
                        new CTypeBStartBit848(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_848_DEFAULT,
                                              m_TypeBConfig);
                }
				
                // Returns the cached 848 start-bit object.
                return m_TypeBStartBit848;
            }
        }
		
        #endregion StartBit0

        #region StartBit1

        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit0106 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit0106 TypeBBit0106
        {
            // First of the thirty-two data-bit getters; the backing field name uses the m_TypeBit
            // prefix while the type and property use TypeBBit.
            get
            {
                // Null until this property is first read.
                if (null == m_TypeBit0_106)
                {
                    // Uses the start-bit constants: 0 to 255, step 1, default 128. At the 106
                    // suffix, ten parameters take TYPE_B_BIT_106_DEFAULT as their default: the
                    // start bit, the eight data bits and the stop bit. Changing that constant
                    // moves all ten.
                    m_TypeBit0_106 =
                        new CTypeBBit0106(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_106_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 0, 106 object.
                return m_TypeBit0_106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit0212 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit0212 TypeBBit0212
        {
            get
            {
                // Same lazy check for bit 0 at 212.
                if (null == m_TypeBit0_212)
                {
                    // Same 0 to 255 range with the 212 default of 64, shared with the 212 start
                    // bit, the other 212 data bits and the 212 stop bit.
                    m_TypeBit0_212 =
                        new CTypeBBit0212(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_212_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 0, 212 object.
                return m_TypeBit0_212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit0424 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit0424 TypeBBit0424
        {
            get
            {
                // Same lazy check for bit 0 at 424.
                if (null == m_TypeBit0_424)
                {
                    // Range 0 to 255 with the 424 default of 32.
                    m_TypeBit0_424 =
                        new CTypeBBit0424(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_424_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 0, 424 object.
                return m_TypeBit0_424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit0848 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit0848 TypeBBit0848
        {
            get
            {
                // Same lazy check for bit 0 at 848.
                if (null == m_TypeBit0_848)
                {
                    // Range 0 to 255 with the 848 default of 16.
                    m_TypeBit0_848 =
                        new CTypeBBit0848(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_848_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 0, 848 object.
                return m_TypeBit0_848;
            }
        }
        // Bit 1
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit1106 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit1106 TypeBBit1106
        {
            // Bit 1 getters repeat the bit 0 pattern with their own backing fields, so reading bit
            // 0 never creates bit 1 or the reverse.
            get
            {
                if (null == m_TypeBit1_106)
                {
                    // Range 0 to 255 with default 128, identical to bit 0 at 106 but held in a
                    // separate object.
                    m_TypeBit1_106 =
                        new CTypeBBit1106(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_106_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 1, 106 object.
                return m_TypeBit1_106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit1212 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit1212 TypeBBit1212
        {
            get
            {
                // Same lazy check for bit 1 at 212.
                if (null == m_TypeBit1_212)
                {
                    // Default 64 at the 212 suffix within the shared 0 to 255 range.
                    m_TypeBit1_212 =
                        new CTypeBBit1212(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_212_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 1, 212 object.
                return m_TypeBit1_212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit1424 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit1424 TypeBBit1424
        {
            get
            {
                // Same lazy check for bit 1 at 424.
                if (null == m_TypeBit1_424)
                {
                    // Default 32 at the 424 suffix.
                    m_TypeBit1_424 =
                        new CTypeBBit1424(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_424_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 1, 424 object.
                return m_TypeBit1_424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit1848 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit1848 TypeBBit1848
        {
            get
            {
                // Same lazy check for bit 1 at 848.
                if (null == m_TypeBit1_848)
                {
                    // Default 16 at the 848 suffix.
                    m_TypeBit1_848 =
                        new CTypeBBit1848(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_848_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 1, 848 object.
                return m_TypeBit1_848;
            }
        }
        // Bit 2 registers
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit2106 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit2106 TypeBBit2106
        {
            get
            {
                // Bit 2 group; each of its four getters fills only its own field.
                if (null == m_TypeBit2_106)
                {
                    // Range 0 to 255 with default 128.
                    m_TypeBit2_106 =
                        new CTypeBBit2106(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_106_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 2, 106 object.
                return m_TypeBit2_106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit2212 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit2212 TypeBBit2212
        {
            get
            {
                // Same lazy check for bit 2 at 212.
                if (null == m_TypeBit2_212)
                {
                    // Default 64 within 0 to 255.
                    m_TypeBit2_212 =
                        new CTypeBBit2212(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_212_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 2, 212 object.
                return m_TypeBit2_212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit2424 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit2424 TypeBBit2424
        {
            get
            {
                // Same lazy check for bit 2 at 424.
                if (null == m_TypeBit2_424)
                {
                    // Default 32 within 0 to 255.
                    m_TypeBit2_424 =
                        new CTypeBBit2424(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_424_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 2, 424 object.
                return m_TypeBit2_424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit2848 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit2848 TypeBBit2848
        {
            get
            {
                // Same lazy check for bit 2 at 848.
                if (null == m_TypeBit2_848)
                {
                    // Default 16 within 0 to 255.
                    m_TypeBit2_848 =
                        new CTypeBBit2848(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_848_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 2, 848 object.
                return m_TypeBit2_848;
            }
        }
        // Bit 3 registers

        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit3106 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit3106 TypeBBit3106
        {
            get
            {
                // Bit 3 group, the same construction as bits 0 to 2.
                if (null == m_TypeBit3_106)
                {
                    // Range 0 to 255 with default 128.
                    m_TypeBit3_106 =
                        new CTypeBBit3106(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_106_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 3, 106 object.
                return m_TypeBit3_106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit3212 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit3212 TypeBBit3212
        {
            get
            {
                // Same lazy check for bit 3 at 212.
                if (null == m_TypeBit3_212)
                {
                    // Default 64 within 0 to 255.
                    m_TypeBit3_212 =
                        new CTypeBBit3212(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_212_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 3, 212 object.
                return m_TypeBit3_212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit3424 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit3424 TypeBBit3424
        {
            get
            {
                // Same lazy check for bit 3 at 424.
                if (null == m_TypeBit3_424)
                {
                    // Default 32 within 0 to 255.
                    m_TypeBit3_424 =
                        new CTypeBBit3424(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_424_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 3, 424 object.
                return m_TypeBit3_424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit3848 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit3848 TypeBBit3848
        {
            get
            {
                // Same lazy check for bit 3 at 848.
                if (null == m_TypeBit3_848)
                {
                    // Default 16 within 0 to 255.
                    m_TypeBit3_848 =
                        new CTypeBBit3848(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_848_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 3, 848 object.
                return m_TypeBit3_848;
            }
        }
        // Bit 4 registers

        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit4106 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit4106 TypeBBit4106
        {
            // Bit 4 group, the same construction again.
            get
            {
                if (null == m_TypeBit4_106)
                {
                    // Range 0 to 255 with default 128.
                    m_TypeBit4_106 =
                        new CTypeBBit4106(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_106_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 4, 106 object.
                return m_TypeBit4_106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit4212 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit4212 TypeBBit4212
        {
            get
            {
                // Same lazy check for bit 4 at 212.
                if (null == m_TypeBit4_212)
                {
                    // Default 64 within 0 to 255.
                    m_TypeBit4_212 =
                        new CTypeBBit4212(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_212_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 4, 212 object.
                return m_TypeBit4_212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit4424 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit4424 TypeBBit4424
        {
            get
            {
                // Same lazy check for bit 4 at 424.
                if (null == m_TypeBit4_424)
                {
                    // Default 32 within 0 to 255.
                    m_TypeBit4_424 =
                        new CTypeBBit4424(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_424_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 4, 424 object.
                return m_TypeBit4_424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit4848 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit4848 TypeBBit4848
        {
            get
            {
                // Same lazy check for bit 4 at 848.
                if (null == m_TypeBit4_848)
                {
                    // Default 16 within 0 to 255.
                    m_TypeBit4_848 =
                        new CTypeBBit4848(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_848_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 4, 848 object.
                return m_TypeBit4_848;
            }
        }
        // Bit 5 registers

        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit5106 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit5106 TypeBBit5106
        {
            // Bit 5 group, the same construction again.
            get
            {
                if (null == m_TypeBit5_106)
                {
                    // Range 0 to 255 with default 128.
                    m_TypeBit5_106 =
                        new CTypeBBit5106(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_106_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 5, 106 object.
                return m_TypeBit5_106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit5212 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit5212 TypeBBit5212
        {
            get
            {
                // Same lazy check for bit 5 at 212.
                if (null == m_TypeBit5_212)
                {
                    // Default 64 within 0 to 255.
                    m_TypeBit5_212 =
                        new CTypeBBit5212(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_212_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 5, 212 object.
                return m_TypeBit5_212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit5424 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit5424 TypeBBit5424
        {
            get
            {
                // Same lazy check for bit 5 at 424.
                if (null == m_TypeBit5_424)
                {
                    // Default 32 within 0 to 255.
                    m_TypeBit5_424 =
                        new CTypeBBit5424(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_424_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 5, 424 object.
                return m_TypeBit5_424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit5848 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit5848 TypeBBit5848
        {
            get
            {
                // Same lazy check for bit 5 at 848.
                if (null == m_TypeBit5_848)
                {
                    // Default 16 within 0 to 255.
                    m_TypeBit5_848 =
                        new CTypeBBit5848(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_848_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 5, 848 object.
                return m_TypeBit5_848;
            }
        }
        // Bit 6 registers

        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit6106 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit6106 TypeBBit6106
        {
            // Bit 6 group, the same construction again.
            get
            {
                if (null == m_TypeBit6_106)
                {
                    // Range 0 to 255 with default 128.
                    m_TypeBit6_106 =
                        new CTypeBBit6106(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_106_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 6, 106 object.
                return m_TypeBit6_106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit6212 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit6212 TypeBBit6212
        {
            get
            {
                // Same lazy check for bit 6 at 212.
                if (null == m_TypeBit6_212)
                {
                    // Default 64 within 0 to 255.
                    m_TypeBit6_212 =
                        new CTypeBBit6212(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_212_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 6, 212 object.
                return m_TypeBit6_212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit6424 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit6424 TypeBBit6424
        {
            get
            {
                // Same lazy check for bit 6 at 424.
                if (null == m_TypeBit6_424)
                {
                    // Default 32 within 0 to 255.
                    m_TypeBit6_424 =
                        new CTypeBBit6424(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_424_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 6, 424 object.
                return m_TypeBit6_424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit6848 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit6848 TypeBBit6848
        {
            get
            {
                // Same lazy check for bit 6 at 848.
                if (null == m_TypeBit6_848)
                {
                    // Default 16 within 0 to 255.
                    m_TypeBit6_848 =
                        new CTypeBBit6848(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_848_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 6, 848 object.
                return m_TypeBit6_848;
            }
        }
        // Bit 7 registers

        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit7106 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit7106 TypeBBit7106
        {
            // Bit 7 group, the last of the eight data-bit sets.
            get
            {
                if (null == m_TypeBit7_106)
                {
                    // Range 0 to 255 with default 128. This completes the 106 set of eight data
                    // bits, all starting at the same value as the 106 start bit.
                    m_TypeBit7_106 =
                        new CTypeBBit7106(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_106_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 7, 106 object.
                return m_TypeBit7_106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit7212 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit7212 TypeBBit7212
        {
            get
            {
                // Same lazy check for bit 7 at 212.
                if (null == m_TypeBit7_212)
                {
                    // Default 64 within 0 to 255.
                    m_TypeBit7_212 =
                        new CTypeBBit7212(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_212_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 7, 212 object.
                return m_TypeBit7_212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit7424 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit7424 TypeBBit7424
        {
            get
            {
                // Same lazy check for bit 7 at 424.
                if (null == m_TypeBit7_424)
                {
                    // Default 32 within 0 to 255.
                    m_TypeBit7_424 =
                        new CTypeBBit7424(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_424_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 7, 424 object.
                return m_TypeBit7_424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBBit7848 parameter object
        //---------------------------------------------------------------------
        public CTypeBBit7848 TypeBBit7848
        {
            get
            {
                // Same lazy check for bit 7 at 848, the last of the thirty-two data-bit getters.
                if (null == m_TypeBit7_848)
                {
                    // Default 16 within 0 to 255.
                    m_TypeBit7_848 =
                        new CTypeBBit7848(m_coupler,
                                              TYPE_B_BIT_MAXI,
                                              TYPE_B_BIT_MINI,
                                              TYPE_B_BIT_STEP,
                                              TYPE_B_BIT_848_DEFAULT,
                                              m_TypeBConfig);
                }

                // Returns the cached bit 7, 848 object.
                return m_TypeBit7_848;
            }
        }
        #endregion StartBit1

        #region SOF Stopbit

        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBStopBit106 parameter object
        //---------------------------------------------------------------------
        public CTypeBStopBit106 TypeBSofStopBit106
        {
            // Stop-bit getters follow the data bits and take the same byte-sized constants.
            get
            {
                // Null until the 106 stop bit is first requested.
                if (null == m_TypeBStopBit_106)
                {
                    // Range 0 to 255, step 1, default 128. This is the tenth parameter at the 106
                    // suffix that draws its default from TYPE_B_BIT_106_DEFAULT.
                    m_TypeBStopBit_106 =
                        new CTypeBStopBit106(m_coupler,
                                             TYPE_B_BIT_MAXI,
                                             TYPE_B_BIT_MINI,
                                             TYPE_B_BIT_STEP,
                                             TYPE_B_BIT_106_DEFAULT,
                                             m_TypeBConfig);
                }

                // Returns the cached 106 stop-bit object.
                return m_TypeBStopBit_106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBStopBit212 parameter object
        //---------------------------------------------------------------------
        public CTypeBStopBit212 TypeBSofStopBit212
        {
            get
            {
                // Same lazy check for the 212 stop bit.
                if (null == m_TypeBStopBit_212)
                {
                    // Default 64 within 0 to 255.
                    m_TypeBStopBit_212 =
                        new CTypeBStopBit212(m_coupler,
                                             TYPE_B_BIT_MAXI,
                                             TYPE_B_BIT_MINI,
                                             TYPE_B_BIT_STEP,
                                             TYPE_B_BIT_212_DEFAULT,
                                             m_TypeBConfig);
                }

                // Returns the cached 212 stop-bit object.
                return m_TypeBStopBit_212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBStopBit424 parameter object
        //---------------------------------------------------------------------
        public CTypeBStopBit424 TypeBSofStopBit424
        {
            get
            {
                // Same lazy check for the 424 stop bit.
                if (null == m_TypeBStopBit_424)
                {
                    // Default 32 within 0 to 255.
                    m_TypeBStopBit_424 =
                        new CTypeBStopBit424(m_coupler,
                                             TYPE_B_BIT_MAXI,
                                             TYPE_B_BIT_MINI,
                                             TYPE_B_BIT_STEP,
                                             TYPE_B_BIT_424_DEFAULT,
                                             m_TypeBConfig);
                }

                // Returns the cached 424 stop-bit object.
                return m_TypeBStopBit_424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBStopBit848 parameter object
        //---------------------------------------------------------------------
        public CTypeBStopBit848 TypeBSofStopBit848
        {
            get
            {
                // Same lazy check for the 848 stop bit.
                if (null == m_TypeBStopBit_848)
                {
                    // Default 16 within 0 to 255.
                    m_TypeBStopBit_848 =
                        new CTypeBStopBit848(m_coupler,
                                             TYPE_B_BIT_MAXI,
                                             TYPE_B_BIT_MINI,
                                             TYPE_B_BIT_STEP,
                                             TYPE_B_BIT_848_DEFAULT,
                                             m_TypeBConfig);
                }

                // Returns the cached 848 stop-bit object.
                return m_TypeBStopBit_848;
            }
        }
        #endregion SOF_Stop_bit

        #region SOF Egt

        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBEgt106 parameter object
        //---------------------------------------------------------------------
        public CTypeBEgt106 TypeBSofEgt106
        {
            // Guard-time getters switch from the byte-sized bit constants to the TYPE_B_EGT
            // constants.
            get
            {
                // Null until the 106 guard time is first requested.
                if (null == m_TypeBEgt_106)
                {
                    // Range 0 to 32767, step 1, default 128. The default matches the 106 bit
                    // default numerically but comes from a separate constant with a range about
                    // 128 times wider (32767 versus 255), so the two can be tuned apart.
                    m_TypeBEgt_106 =
                        new CTypeBEgt106(m_coupler,
                                         TYPE_B_EGT_MAXI,
                                         TYPE_B_EGT_MINI,
                                         TYPE_B_EGT_STEP,
                                         TYPE_B_EGT_106_DEFAULT,
                                         m_TypeBConfig);
                }

                // Returns the cached 106 guard-time object.
                return m_TypeBEgt_106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBEgt212 parameter object
        //---------------------------------------------------------------------
        public CTypeBEgt212 TypeBSofEgt212
        {
            get
            {
                // Same lazy check for the 212 guard time.
                if (null == m_TypeBEgt_212)
                {
                    // Default 64 within 0 to 32767.
                    m_TypeBEgt_212 =
                        new CTypeBEgt212(m_coupler,
                                         TYPE_B_EGT_MAXI,
                                         TYPE_B_EGT_MINI,
                                         TYPE_B_EGT_STEP,
                                         TYPE_B_EGT_212_DEFAULT,
                                         m_TypeBConfig);
                }

                // Returns the cached 212 guard-time object.
                return m_TypeBEgt_212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBEgt424 parameter object
        //---------------------------------------------------------------------
        public CTypeBEgt424 TypeBSofEgt424
        {
            get
            {
                // Same lazy check for the 424 guard time.
                if (null == m_TypeBEgt_424)
                {
                    // Default 32 within 0 to 32767.
                    m_TypeBEgt_424 =
                        new CTypeBEgt424(m_coupler,
                                         TYPE_B_EGT_MAXI,
                                         TYPE_B_EGT_MINI,
                                         TYPE_B_EGT_STEP,
                                         TYPE_B_EGT_424_DEFAULT,
                                         m_TypeBConfig);
                }

                // Returns the cached 424 guard-time object.
                return m_TypeBEgt_424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBEgt848 parameter object
        //---------------------------------------------------------------------
        public CTypeBEgt848 TypeBSofEgt848
        {
            get
            {
                // Same lazy check for the 848 guard time.
                if (null == m_TypeBEgt_848)
                {
                    // Default 16 within 0 to 32767, an eighth of the 106 guard-time default.
                    m_TypeBEgt_848 =
                        new CTypeBEgt848(m_coupler,
                                         TYPE_B_EGT_MAXI,
                                         TYPE_B_EGT_MINI,
                                         TYPE_B_EGT_STEP,
                                         TYPE_B_EGT_848_DEFAULT,
                                         m_TypeBConfig);
                }

                // Returns the cached 848 guard-time object.
                return m_TypeBEgt_848;
            }
        }
        #endregion SOF Egt

        #endregion Start bit
		
        #endregion SOF
		
        #region EOF
		
        // -----------------------------------------------------------------
        // EOF Section
        // -----------------------------------------------------------------


        #region EOF high

        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBEof106 parameter object
        //---------------------------------------------------------------------
        public CTypeBEof106 TypeBSofEof106
        {
            // EOF getters build their parameters from the TYPE_B_EOF constants under the Type B
            // array.
            get
            {
                // Null until the 106 EOF width is first requested.
                if (null == m_TypeBEof_106)
                {
                    // Range 0 to 32767, step 1, default 1280. That equals the 106 SOF low default
                    // but is a separate constant, so changing one leaves the other alone.
                    m_TypeBEof_106 =
                        new CTypeBEof106(m_coupler,
                                         TYPE_B_EOF_MAXI,
                                         TYPE_B_EOF_MINI,
                                         TYPE_B_EOF_STEP,
                                         TYPE_B_EOF_106_DEFAULT,
                                         m_TypeBConfig);
                }

                // Returns the cached 106 EOF object.
                return m_TypeBEof_106;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBEof212 parameter object
        //---------------------------------------------------------------------
        public CTypeBEof212 TypeBSofEof212
        {
            get
            {
                // Same lazy check for the 212 EOF.
                if (null == m_TypeBEof_212)
                {
                    // Default 640, half the 106 value, within 0 to 32767.
                    m_TypeBEof_212 =
                        new CTypeBEof212(m_coupler,
                                         TYPE_B_EOF_MAXI,
                                         TYPE_B_EOF_MINI,
                                         TYPE_B_EOF_STEP,
                                         TYPE_B_EOF_212_DEFAULT,
                                         m_TypeBConfig);
                }

                // Returns the cached 212 EOF object.
                return m_TypeBEof_212;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBEof424 parameter object
        //---------------------------------------------------------------------
        public CTypeBEof424 TypeBSofEof424
        {
            get
            {
                // Same lazy check for the 424 EOF.
                if (null == m_TypeBEof_424)
                {
                    // Default 320 within 0 to 32767.
                    m_TypeBEof_424 =
                        new CTypeBEof424(m_coupler,
                                         TYPE_B_EOF_MAXI,
                                         TYPE_B_EOF_MINI,
                                         TYPE_B_EOF_STEP,
                                         TYPE_B_EOF_424_DEFAULT,
                                         m_TypeBConfig);
                }

                // Returns the cached 424 EOF object.
                return m_TypeBEof_424;
            }
        }
        //---------------------------------------------------------------------
        //! \brief Gets the CTypeBEof848 parameter object
        //---------------------------------------------------------------------
        public CTypeBEof848 TypeBSofEof848
        {
            get
            {
                // Same lazy check for the 848 EOF, the last lazily built parameter in the class.
                if (null == m_TypeBEof_848)
                {
                    // Default 160, an eighth of the 106 value (1280 / 8 = 160), within 0 to 32767.
                    m_TypeBEof_848 =
                        new CTypeBEof848(m_coupler,
                                         TYPE_B_EOF_MAXI,
                                         TYPE_B_EOF_MINI,
                                         TYPE_B_EOF_STEP,
                                         TYPE_B_EOF_848_DEFAULT,
                                         m_TypeBConfig);
                }

                // Returns the cached 848 EOF object.
                return m_TypeBEof_848;
            }
        }

        #endregion EOF high

        #endregion EOF

        #endregion TYPE B properties

        #endregion Properties

        #region Private methods
		
        #region Separated private methods
        //---------------------------------------------------------------------
        //! \brief Load a dictionary of values for the separated mode
        //---------------------------------------------------------------------
        private CExtendedDictionary<string, int> GetSeparatedValues()
        {
            CExtendedDictionary<string, int> dicValues = new CExtendedDictionary<string, int>();

            // fill entries in dictionary

            dicValues.Add("Deactivated", 0x01);
            dicValues.Add("Activated", 0x02);

            return dicValues;
        }
        #endregion Separated private methods

        #region FDT private methods

        //---------------------------------------------------------------------
        //! \brief Load a dictionary of values for the FWT mode
        //---------------------------------------------------------------------
        private CExtendedDictionary<string, int> GetFwtModeValues()
        {
            // Creates a new dictionary on every call, so FwtAMode and FwtBMode each receive their
            // own instance; it is only called from those two getters, on their first read.
            CExtendedDictionary<string, int> dicValues = new CExtendedDictionary<string, int>();
			
            // fill entries in dictionary
            dicValues.Add("ISO 14443", 0x00);
            // The codes are 0 for "ISO 14443" and 1 for "Fixed". DEFAUT_FWT_MODE is 0, so the mode
            // parameters start on "ISO 14443"; renumbering these codes without updating that
            // constant would leave the default pointing at a different entry or at none.
            dicValues.Add("Fixed", 0x01);
			
            // Returns the filled dictionary, which the calling getter passes straight into the
            // mode parameter's constructor.
            return dicValues;
        }
		
        #endregion FDT private methods

        #endregion Private methods
    }
}

/*
 * Supplies the contactless physical parameters of one coupler as objects that are created on first
 * use. Each object is bound to that coupler, to a value range or a set of named choices, and to
 * one configuration group. The constructor only stores the coupler. A property getter builds its
 * object from the constants below the first time it is read, caches it in a private field, and
 * returns that same instance on every later read. Numeric parameters receive maximum, minimum,
 * step and default in that order. The two mode-style parameters instead receive a name-to-value
 * dictionary from a private helper plus a default value. Each object is also tagged with one of
 * five single-entry arrays naming its configuration interface: antenna, type A, type B, Felica or
 * vicinity.
 */
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler.PhysicalParams
{
    /// <summary>
    ///  Class for CCL3 Physical parameters.
    /// </summary>
    internal class CCL3PhysicalParamsContactless : CContactLessPhysicalParams
    {
        #region Declarations
        #region Private internal constants

        /// <summary>
        /// Carrier frequency bounds handed to CarrierFrequency. The default of 13560000 lies
        /// 1000000 above the minimum and 1000000 below the maximum, so it sits exactly at the
        /// centre of the allowed span.
        /// </summary>
        private const int FREQ_MAXI = 14560000;
        private const int FREQ_MINI = 12560000;
        private const int FREQ_STEP = 1;
        private const int FREQ_DEFAULT = 13560000;

        /// <summary>
        /// Field strength bounds used by FieldStrength. The minimum is 1 rather than 0, and the
        /// maximum of 160 leaves room above the default of 100, so the default is not the top of
        /// the range.
        /// </summary>
        private const int FIELD_PERCENT_MAXI = 160;
        private const int FIELD_PERCENT_MINI = 1;
        private const int FIELD_PERCENT_STEP = 1;
        private const int FIELD_PERCENT_DEFAULT = 100;

        /// <summary>
        /// Field rise time spans 0 to 25000 with a default of 0, so the default is the lowest
        /// allowed value.
        /// </summary>
        private const int FIELD_RISE_TIME_MAXI = 25000;
        private const int FIELD_RISE_TIME_MINI = 0;
        private const int FIELD_RISE_TIME_100U_STEP = 10;
        private const int FIELD_RISE_TIME_1000U_STEP = 100;
        private const int FIELD_RISE_TIME_5000U_STEP = 1000;
        private const int FIELD_RISE_TIME_DEFAULT = 0;

        /// <summary>
        /// Shared ASK modulation range, 0 to 100 in steps of 1, used by AskModulationA,
        /// AskModulationB and AskModulationFelica. Each of them supplies its own default: 100 for
        /// type A, 10 for type B and 12 for Felica, all inside this range.
        /// </summary>
        private const int ASK_MODULATION_MAXI = 100;
        private const int ASK_MODULATION_MINI = 0;
        private const int ASK_MODULATION_STEP = 1;
        private const int ASK_MODULATION_DEFAULT = 100;

       
        /// <summary>
        /// Rise time bounds for RiseTime. They currently equal the fall time bounds, 0 to 2500 with
        /// default 0, but are separate constants so either parameter can be changed without
        /// touching the other.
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
        /// One FWT range is shared by the type A, type B and Felica FWT parameters, while each gets
        /// its own default: 10, 57 and 2500, all well inside 0 to 32767.
        /// </summary>
        private const int FWT_MAXI = 32767;
        private const int FWT_MINI = 0;
        private const int FWT_STEP = 1;
        private const int FWT_TYPE_A_DEFAULT = 10;
        private const int FWT_TYPE_B_DEFAULT = 57;
        private const int FWT_TYPE_FELICA_DEFAULT = 2500;
      
        /// <summary>
        /// The default modes must equal a value in the matching helper dictionary. 1 is the value
        /// GetSeparatedValues maps to "Deactivated", and 0 is the value GetFwtModeValues maps to
        /// "ISO 14443". Renumbering a dictionary without updating the constant here would leave the
        /// default pointing at a different entry or at none.
        /// </summary>
        private const int DEFAUT_SEPARATED_RX_MODE = 1;
        private const int DEFAUT_FWT_MODE = 0;
        
        
        /// <summary>
        /// Only the 106 pause has its own bounds. TypeAPause212, TypeAPause424 and TypeAPause848
        /// reuse TYPEA_PAUSE_106_MAXI, MINI and STEP with their own defaults, so changing these
        /// three constants widens or narrows all four pause parameters at once.
        /// </summary>
        private const int TYPEA_PAUSE_106_MAXI = 4500;
        private const int TYPEA_PAUSE_106_MINI = 100;
        private const int TYPEA_PAUSE_106_STEP = 1;
        private const int TYPEA_PAUSE_106_DEFAULT = 2500;
        /// <summary>
        /// The defaults roughly halve as the rate suffix doubles, but not exactly. Half of 1250 is
        /// 625 and half of 650 is 325, while the constants are 650 and 320. All of them stay above
        /// the minimum of 100.
        /// </summary>
        private const int TYPEA_PAUSE_212_DEFAULT = 1250;
        private const int TYPEA_PAUSE_424_DEFAULT = 650;
        private const int TYPEA_PAUSE_848_DEFAULT = 320;


        private const int TYPEA_ASK_MODULATION_MAXI = 100;
        private const int TYPEA_ASK_MODULATION_MINI = 0;
        private const int TYPEA_ASK_MODULATION_STEP = 1;
        private const int TYPEA_ASK_MODULATION_DEFAULT = 100;

        /// <summary>
        /// Default for AskModulationB, combined with the shared ASK_MODULATION range of 0 to 100.
        /// </summary>
        private const int TYPEB_ASK_MODULATION_DEFAULT = 10;

        /// <summary>
        /// One SOF range, 0 to 32767, is used for both the low and high parts at all four rates.
        /// Both sets of defaults halve with each doubling of the rate suffix. At every rate the low
        /// default is five times the high one, for example 1280 / 256 = 5 at 106 and 160 / 32 = 5
        /// at 848.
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
        /// This 0 to 255 range is shared by 40 parameters: the start bit, bits 0 to 7 and the stop
        /// bit, at each of four rates. Every one of them takes its default from the rate alone:
        /// 128, 64, 32 or 16, halving as the rate suffix doubles.
        /// </summary>
        private const int TYPE_B_BIT_MAXI = 255;
        private const int TYPE_B_BIT_MINI = 0;
        private const int TYPE_B_BIT_STEP = 1;
        private const int TYPE_B_BIT_106_DEFAULT = 128;
        private const int TYPE_B_BIT_212_DEFAULT = 64;
        private const int TYPE_B_BIT_424_DEFAULT = 32;
        private const int TYPE_B_BIT_848_DEFAULT = 16;

        /// <summary>
        /// EGT defaults equal the bit defaults at each rate (128, 64, 32, 16), but the EGT range
        /// runs to 32767 instead of the 255 used for bits.
        /// </summary>
        private const int TYPE_B_EGT_MAXI = 32767;
        private const int TYPE_B_EGT_MINI = 0;
        private const int TYPE_B_EGT_STEP = 1;
        private const int TYPE_B_EGT_106_DEFAULT = 128;
        private const int TYPE_B_EGT_212_DEFAULT = 64;
        private const int TYPE_B_EGT_424_DEFAULT = 32;
        private const int TYPE_B_EGT_848_DEFAULT = 16;

        /// <summary>
        /// EOF defaults are identical to the SOF low defaults at each rate (1280, 640, 320, 160),
        /// while keeping separate constants so the two can diverge.
        /// </summary>
        private const int TYPE_B_EOF_MAXI = 32767;
        private const int TYPE_B_EOF_MINI = 0;
        private const int TYPE_B_EOF_STEP = 1;
        private const int TYPE_B_EOF_106_DEFAULT = 1280;
        private const int TYPE_B_EOF_212_DEFAULT = 640;
        private const int TYPE_B_EOF_424_DEFAULT = 320;
        private const int TYPE_B_EOF_848_DEFAULT = 160;

        /// <summary>
        /// Default for AskModulationFelica, combined with the shared ASK_MODULATION range of 0 to
        /// 100.
        /// </summary>
        private const int TYPE_FELICA_ASK_MODULATION_DEFAULT = 12;
      
        /// <summary>
        /// Vicinity ASK modulation has its own constants, unlike types A, B and Felica, so its
        /// range can change independently. It currently spans 0 to 100 with a default of 10.
        /// </summary>
        private const int TYPE_VICINITY_ASK_MODULATION_MAXI = 100;
        private const int TYPE_VICINITY_ASK_MODULATION_MINI = 0;
        private const int TYPE_VICINITY_ASK_MODULATION_STEP = 1;
        private const int TYPE_VICINITY_ASK_MODULATION_DEFAULT = 10;


        /// <summary>
        /// The vicinity pause default equals its maximum, 9440, so from the default the value can
        /// only be lowered, down to 500.
        /// </summary>
        private const int TYPE_VICINITY_PAUSE_MAXI = 9440;
        private const int TYPE_VICINITY_PAUSE_MINI = 500;
        private const int TYPE_VICINITY_PAUSE_STEP = 1;
        private const int TYPE_VICINITY_PAUSE_DEFAULT = 9440;

        #endregion Private internal constants

        #region Private internal vars

        /// <summary>
        /// Backing fields for the lazily built parameter objects. Each stays null until its
        /// property is first read. These private fields are only assigned inside their getters and
        /// never reset here, so a built instance lasts as long as this object.
        /// </summary>
        private CFieldStrength _fieldStrength;
        private CCarrier _carrierFrequency;
        private CAskModulationA _askModulationA;
        private CAskModulationB _askModulationB;
        private CAskModulationFelica _askModulationFelica;
        private CRiseTimeC _riseTimeC;
        private CFallTimeC _fallTimeC;
        private CFieldRiseTime _fieldRiseTime;

        /// <summary>
        /// FWT values, FWT modes and the separated receive channel. The FWT and mode fields are
        /// split by type A, type B and Felica so each keeps its own default and configuration
        /// group.
        /// </summary>
        private CFwtA _fwtA;
        private CFwtB _fwtB;
        private CFwtFelica _fwtFelica;
        private CFwtAMode _fwtAMode;
        private CFwtBMode _fwtBMode;
        private CSeparatedRxChannel _separatedRxChannel;
        /// <summary>
        /// Type A pause and type B SOF fields, one per rate suffix (106, 212, 424, 848) and, for
        /// SOF, per low and high part.
        /// </summary>
        private CTypeAPause106 _typeAPause106;
        private CTypeAPause212 _typeAPause212;
        private CTypeAPause424 _typeAPause424;
        private CTypeAPause848 _typeAPause848;
        private CTypeBSofLow106 _typeBSofLow106;
        private CTypeBSofLow212 _typeBSofLow212;
        private CTypeBSofLow424 _typeBSofLow424;
        private CTypeBSofLow848 _typeBSofLow848;
        private CTypeBSofHigh106 _typeBSofHigh106;
        private CTypeBSofHigh212 _typeBSofHigh212;
        private CTypeBSofHigh424 _typeBSofHigh424;
        private CTypeBSofHigh848 _typeBSofHigh848;
        /// <summary>
        /// Type B bit-timing fields: start bit, bits 0 to 7 and stop bit, each repeated for the
        /// four rate suffixes. These are followed by the EGT and EOF fields for the same rates.
        /// </summary>
        private CTypeBStartBit106 _typeBStartBit106;
        private CTypeBStartBit212 _typeBStartBit212;
        private CTypeBStartBit424 _typeBStartBit424;
        private CTypeBStartBit848 _typeBStartBit848;
        private CTypeBBit0106 _typeBit0_106;
        private CTypeBBit0212 _typeBit0_212;
        private CTypeBBit0424 _typeBit0_424;
        private CTypeBBit0848 _typeBit0_848;
        private CTypeBBit1106 _typeBit1_106;
        private CTypeBBit1212 _typeBit1_212;
        private CTypeBBit1424 _typeBit1_424;
        private CTypeBBit1848 _typeBit1_848;
        private CTypeBBit2106 _typeBit2_106;
        private CTypeBBit2212 _typeBit2_212;
        private CTypeBBit2424 _typeBit2_424;
        private CTypeBBit2848 _typeBit2_848;
        private CTypeBBit3106 _typeBit3_106;
        private CTypeBBit3212 _typeBit3_212;
        private CTypeBBit3424 _typeBit3_424;
        private CTypeBBit3848 _typeBit3_848;
        private CTypeBBit4106 _typeBit4_106;
        private CTypeBBit4212 _typeBit4_212;
        private CTypeBBit4424 _typeBit4_424;
        private CTypeBBit4848 _typeBit4_848;
        private CTypeBBit5106 _typeBit5_106;
        private CTypeBBit5212 _typeBit5_212;
        private CTypeBBit5424 _typeBit5_424;
        private CTypeBBit5848 _typeBit5_848;
        private CTypeBBit6106 _typeBit6_106;
        private CTypeBBit6212 _typeBit6_212;
        private CTypeBBit6424 _typeBit6_424;
        private CTypeBBit6848 _typeBit6_848;
        private CTypeBBit7106 _typeBit7_106;
        private CTypeBBit7212 _typeBit7_212;
        private CTypeBBit7424 _typeBit7_424;
        private CTypeBBit7848 _typeBit7_848;
        private CTypeBStopBit106 _typeBStopBit_106;
        private CTypeBStopBit212 _typeBStopBit_212;
        private CTypeBStopBit424 _typeBStopBit_424;
        private CTypeBStopBit848 _typeBStopBit_848;
        private CTypeBEgt106 _typeBEgt_106;
        private CTypeBEgt212 _typeBEgt_212;
        private CTypeBEgt424 _typeBEgt_424;
        private CTypeBEgt848 _typeBEgt_848;
        private CTypeBEof106 _typeBEof_106;
        private CTypeBEof212 _typeBEof_212;
        private CTypeBEof424 _typeBEof_424;
        private CTypeBEof848 _typeBEof_848;

        /// <summary>
        /// Vicinity fields, both built with the vicinity configuration group.
        /// </summary>
        private CAskModulationVicinity _askModulationVicinity;
        private CVicinityPause _vicinityPause;

        /// <summary>
        /// Coupler given to the constructor and passed as the first argument to every parameter
        /// object. The null initializer is overwritten by the constructor before any getter can
        /// run.
        /// </summary>
        private ICoupler _coupler = null;
        /// <summary>
        /// Each array holds exactly one EConfigInterface entry, and the same array field is passed
        /// to every parameter of its group. The antenna group covers field strength, carrier
        /// frequency, separated receive channel, rise time, fall time and field rise time. The
        /// other four arrays tag the type A, type B, Felica and vicinity parameters.
        /// </summary>
        private EConfigInterface[] _generalConfig = { EConfigInterface.Antenna};
        private EConfigInterface[] _typeAConfig = { EConfigInterface.TypeA };
        private EConfigInterface[] _typeBConfig = { EConfigInterface.TypeB };
        private EConfigInterface[] _felicaConfig = { EConfigInterface.Felica };
        private EConfigInterface[] _vicinityConfig = { EConfigInterface.Vicinity };
        #endregion Private internal vars
        #endregion Declarations

        #region Constructors

        /// <summary>
        /// Only stores the coupler; no parameter objects are created here, so each is built on
        /// first read. The argument is not checked for null at this point.
        /// </summary>
        internal CCL3PhysicalParamsContactless(ICoupler coupler)
        {
            _coupler = coupler;
        }
        #endregion Constructors

        
        /// <summary>
        /// First read builds the object with 160, 1, 1 and 100 in the order maximum, minimum, step,
        /// default, plus the antenna group. Every numeric getter below follows this argument order,
        /// so swapping two constants in a call would silently invert a range or misplace a default.
        /// </summary>
        public CFieldStrength FieldStrength
        {
            get
            {
                if (_fieldStrength == null)
                {
                    _fieldStrength = new CFieldStrength(_coupler, FIELD_PERCENT_MAXI, FIELD_PERCENT_MINI, FIELD_PERCENT_STEP, FIELD_PERCENT_DEFAULT, _generalConfig);
                }
                return _fieldStrength;
            }
        }

        /// <summary>
        /// Carrier frequency is created with the range 12560000 to 14560000, step 1 and default
        /// 13560000, in the antenna group. The same instance is returned on every later read.
        /// </summary>
        public CCarrier CarrierFrequency
        {
            get
            {
                if (_carrierFrequency == null)
                {
                    _carrierFrequency = new CCarrier(_coupler, FREQ_MAXI, FREQ_MINI, FREQ_STEP, FREQ_DEFAULT, _generalConfig);
                }
                return _carrierFrequency;
            }
        }

        /// <summary>
        /// Unlike the numeric parameters, this one receives a name-to-value dictionary instead of
        /// bounds. GetSeparatedValues is called only when the object is first built, and the
        /// default of 1 selects the entry named "Deactivated".
        /// </summary>
        public CSeparatedRxChannel SeparatedRx
        {
            get
            {
                if (_separatedRxChannel == null)
                {
                    _separatedRxChannel = new CSeparatedRxChannel(_coupler, GetSeparatedValues(), DEFAUT_SEPARATED_RX_MODE, _generalConfig);
                }
                return _separatedRxChannel;
            }
        }

        /// <summary>
        /// Shares the 0 to 100 ASK range with type A and Felica but starts at 10 and is tagged with
        /// the type B group.
        /// </summary>
        public CAskModulationB AskModulationB
        {
            get
            {
                if (_askModulationB == null)
                {
                    _askModulationB = new CAskModulationB(_coupler, ASK_MODULATION_MAXI, ASK_MODULATION_MINI, ASK_MODULATION_STEP, TYPEB_ASK_MODULATION_DEFAULT, _typeBConfig);
                }
                return _askModulationB;
            }
        }

        /// <summary>
        /// Uses the shared ASK_MODULATION constants, so its default of 100 is the top of the 0 to
        /// 100 range.
        /// </summary>
        public CAskModulationA AskModulationA
        {
            get
            {
                if (_askModulationA == null)
                {
                    _askModulationA = new CAskModulationA(_coupler, ASK_MODULATION_MAXI, ASK_MODULATION_MINI, ASK_MODULATION_STEP, ASK_MODULATION_DEFAULT, _typeAConfig);
                }
                return _askModulationA;
            }
        }

        /// <summary>
        /// Same shared ASK range, with a default of 12 and the Felica group, which keeps it
        /// separate from the type A and B modulation settings.
        /// </summary>
        public CAskModulationFelica AskModulationFelica
        {
            get
            {
                if (_askModulationFelica == null)
                {
                    _askModulationFelica = new CAskModulationFelica(_coupler, ASK_MODULATION_MAXI, ASK_MODULATION_MINI, ASK_MODULATION_STEP, TYPE_FELICA_ASK_MODULATION_DEFAULT, _felicaConfig);
                }
                return _askModulationFelica;
            }
        }

        /// <summary>
        /// Built from the vicinity-specific constants rather than the shared ASK ones, and tagged
        /// with the vicinity group.
        /// </summary>
        public CAskModulationVicinity AskModulationVicinity
        {
            get
            {
                if (_askModulationVicinity == null)
                {
                    _askModulationVicinity = new CAskModulationVicinity(_coupler, TYPE_VICINITY_ASK_MODULATION_MAXI, TYPE_VICINITY_ASK_MODULATION_MINI, TYPE_VICINITY_ASK_MODULATION_STEP, TYPE_VICINITY_ASK_MODULATION_DEFAULT, _vicinityConfig);
                }
                return _askModulationVicinity;
            }
        }

        /// <summary>
        /// Although rise time shapes modulation edges, it is registered in the antenna group rather
        /// than a card-type group, so one setting applies regardless of card type.
        /// </summary>
        public CRiseTimeC RiseTime
        {
            get
            {
                if (_riseTimeC == null)
                {
                    _riseTimeC = new CRiseTimeC(_coupler, RISE_TIME_MAXI, RISE_TIME_MINI, RISE_TIME_STEP, RISE_TIME_DEFAULT, _generalConfig);
                }
                return _riseTimeC;
            }
        }

        /// <summary>
        /// Built like RiseTime, with the same 0 to 2500 bounds from its own constants and the
        /// antenna group.
        /// </summary>
        public CFallTimeC FallTime
        {
            get
            {
                if (_fallTimeC == null)
                {
                    _fallTimeC = new CFallTimeC(_coupler, FALL_TIME_MAXI, FALL_TIME_MINI, FALL_TIME_STEP, FALL_TIME_DEFAULT, _generalConfig);
                }
                return _fallTimeC;
            }

        }

        public CFieldRiseTime FieldRiseTime
        {
            get
            {
                if (_fieldRiseTime == null)
                {
                    // The step passed here is FIELD_RISE_TIME_1000U_STEP, whose value is 100. This
                    // getter reads that constant, so its value is the step this parameter
                    // receives.
                    _fieldRiseTime = new CFieldRiseTime(_coupler, FIELD_RISE_TIME_MAXI, FIELD_RISE_TIME_MINI, FIELD_RISE_TIME_1000U_STEP,
                       FIELD_RISE_TIME_DEFAULT, _generalConfig);
                }
                return _fieldRiseTime;
            }

        }

        /// <summary>
        /// FWT for type A starts at 10 within the shared 0 to 32767 range.
        /// </summary>
        public CFwtA FwtA
        {
            get
            {
                if (_fwtA == null)
                {
                    _fwtA = new CFwtA(_coupler, FWT_MAXI, FWT_MINI, FWT_STEP, FWT_TYPE_A_DEFAULT, _typeAConfig);
                }
                return _fwtA;
            }
        }

        /// <summary>
        /// FWT for type B starts at 57 within the same range, in the type B group.
        /// </summary>
        public CFwtB FwtB
        {
            get
            {
                if (_fwtB == null)
                {
                    _fwtB = new CFwtB(_coupler, FWT_MAXI, FWT_MINI, FWT_STEP, FWT_TYPE_B_DEFAULT, _typeBConfig);
                }
                return _fwtB;
            }
        }

        /// <summary>
        /// FWT for Felica starts at 2500, the largest of the three FWT defaults, in the Felica
        /// group.
        /// </summary>
        public CFwtFelica FwtFelica
        {
            get
            {
                if (_fwtFelica == null)
                {
                    _fwtFelica = new CFwtFelica(_coupler, FWT_MAXI, FWT_MINI, FWT_STEP, FWT_TYPE_FELICA_DEFAULT, _felicaConfig);
                }
                return _fwtFelica;
            }
        }

        /// <summary>
        /// GetFwtModeValues is called separately here and in FwtBMode, so each mode object receives
        /// its own newly built dictionary rather than a shared one. Both start at mode 0, the "ISO
        /// 14443" entry.
        /// </summary>
        public CFwtAMode FwtAMode
        {
            get
            {
                if (_fwtAMode == null)
                {
                    _fwtAMode = new CFwtAMode(_coupler, GetFwtModeValues(), DEFAUT_FWT_MODE, _typeAConfig);
                }
                return _fwtAMode;
            }
        }

        /// <summary>
        /// Mirrors FwtAMode for type B, with its own dictionary instance and the type B group.
        /// </summary>
        public CFwtBMode FwtBMode
        {
            get
            {
                if (_fwtBMode == null)
                {
                    _fwtBMode = new CFwtBMode(_coupler, GetFwtModeValues(), DEFAUT_FWT_MODE, _typeBConfig);
                }
                return _fwtBMode;
            }

        }

        /// <summary>
        /// The only pause whose bounds constants carry its own rate in their names. The default is
        /// 2500 within 100 to 4500.
        /// </summary>
        public CTypeAPause106 TypeAPause106
        {
            get
            {
                if (_typeAPause106 == null)
                {
                    _typeAPause106 = new CTypeAPause106(_coupler, TYPEA_PAUSE_106_MAXI, TYPEA_PAUSE_106_MINI, TYPEA_PAUSE_106_STEP, TYPEA_PAUSE_106_DEFAULT, _typeAConfig);
                }
                return _typeAPause106;
            }
        }

        /// <summary>
        /// Reuses the 106 bounds with default 1250, so the allowed range is the same as at 106.
        /// </summary>
        public CTypeAPause212 TypeAPause212
        {
            get
            {
                if (_typeAPause212 == null)
                {
                    _typeAPause212 = new CTypeAPause212(_coupler, TYPEA_PAUSE_106_MAXI, TYPEA_PAUSE_106_MINI, TYPEA_PAUSE_106_STEP, TYPEA_PAUSE_212_DEFAULT, _typeAConfig);
                }
                return _typeAPause212;
            }
        }

        /// <summary>
        /// Reuses the 106 bounds with default 650.
        /// </summary>
        public CTypeAPause424 TypeAPause424
        {
            get
            {
                if (_typeAPause424 == null)
                {
                    _typeAPause424 = new CTypeAPause424(_coupler, TYPEA_PAUSE_106_MAXI, TYPEA_PAUSE_106_MINI, TYPEA_PAUSE_106_STEP, TYPEA_PAUSE_424_DEFAULT, _typeAConfig);
                }
                return _typeAPause424;
            }
        }

        /// <summary>
        /// Reuses the 106 bounds with default 320, the lowest pause default and still above the
        /// minimum of 100.
        /// </summary>
        public CTypeAPause848 TypeAPause848
        {
            get
            {
                if (_typeAPause848 == null)
                {
                    _typeAPause848 = new CTypeAPause848(_coupler, TYPEA_PAUSE_106_MAXI, TYPEA_PAUSE_106_MINI, TYPEA_PAUSE_106_STEP, TYPEA_PAUSE_848_DEFAULT, _typeAConfig);
                }
                return _typeAPause848;
            }
        }

        /// <summary>
        /// SOF low at 106 starts at 1280, five times the matching SOF high default of 256.
        /// </summary>
        public CTypeBSofLow106 TypeBSofLow106
        {
            get
            {
                if (_typeBSofLow106 == null)
                {
                    _typeBSofLow106 = new CTypeBSofLow106(_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_LOW_106_DEFAULT, _typeBConfig);
                }
                return _typeBSofLow106;
            }
        }

        /// <summary>
        /// SOF low at 212 starts at 640, half the 106 value.
        /// </summary>
        public CTypeBSofLow212 TypeBSofLow212
        {
            get
            {
                if (_typeBSofLow212 == null)
                {
                    _typeBSofLow212 = new CTypeBSofLow212(_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_LOW_212_DEFAULT, _typeBConfig);
                }
                return _typeBSofLow212;
            }
        }

        /// <summary>
        /// SOF low at 424 starts at 320.
        /// </summary>
        public CTypeBSofLow424 TypeBSofLow424
        {
            get
            {
                if (_typeBSofLow424 == null)
                {
                    _typeBSofLow424 = new CTypeBSofLow424(_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_LOW_424_DEFAULT, _typeBConfig);
                }
                return _typeBSofLow424;
            }
        }

        /// <summary>
        /// SOF low at 848 starts at 160, one eighth of the 106 value after three halvings.
        /// </summary>
        public CTypeBSofLow848 TypeBSofLow848
        {
            get
            {
                if (_typeBSofLow848 == null)
                {
                    _typeBSofLow848 = new CTypeBSofLow848(_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_LOW_848_DEFAULT, _typeBConfig);
                }
                return _typeBSofLow848;
            }
        }

        /// <summary>
        /// SOF high at 106 starts at 256 within the same 0 to 32767 SOF range as the low parts.
        /// </summary>
        public CTypeBSofHigh106 TypeBSofHigh106
        {
            get
            {
                if (_typeBSofHigh106 == null)
                {
                    _typeBSofHigh106 = new CTypeBSofHigh106(_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_HIGH_106_DEFAULT, _typeBConfig);
                }
                return _typeBSofHigh106;
            }
        }

        /// <summary>
        /// SOF high at 212 starts at 128.
        /// </summary>
        public CTypeBSofHigh212 TypeBSofHigh212
        {
            get
            {
                if (_typeBSofHigh212 == null)
                {
                    _typeBSofHigh212 = new CTypeBSofHigh212(_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_HIGH_212_DEFAULT, _typeBConfig);
                }
                return _typeBSofHigh212;
            }
        }

        /// <summary>
        /// SOF high at 424 starts at 64.
        /// </summary>
        public CTypeBSofHigh424 TypeBSofHigh424
        {
            get
            {
                if (_typeBSofHigh424 == null)
                {
                    _typeBSofHigh424 = new CTypeBSofHigh424(_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_HIGH_424_DEFAULT, _typeBConfig);
                }
                return _typeBSofHigh424;
            }
        }

        /// <summary>
        /// SOF high at 848 starts at 32.
        /// </summary>
        public CTypeBSofHigh848 TypeBSofHigh848
        {
            get
            {
                if (_typeBSofHigh848 == null)
                {
                    _typeBSofHigh848 = new CTypeBSofHigh848(_coupler, TYPE_B_SOF_MAXI, TYPE_B_SOF_MINI, TYPE_B_SOF_STEP, TYPE_B_SOF_HIGH_848_DEFAULT, _typeBConfig);
                }
                return _typeBSofHigh848;
            }
        }

        /// <summary>
        /// Start bit at 106 uses the 0 to 255 bit range and the rate default of 128. The property
        /// name contains "Sof" while the type and field name a start bit.
        /// </summary>
        public CTypeBStartBit106 TypeBSofStartBit106
        {
            get
            {
                if (_typeBStartBit106 == null)
                {
                    _typeBStartBit106 = new CTypeBStartBit106(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, _typeBConfig);
                }
                return _typeBStartBit106;
            }
        }

        /// <summary>
        /// Start bit at 212 uses the bit range with the 212 default of 64.
        /// </summary>
        public CTypeBStartBit212 TypeBSofStartBit212
        {
            get
            {
                if (_typeBStartBit212 == null)
                {
                    _typeBStartBit212 = new CTypeBStartBit212(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, _typeBConfig);
                }
                return _typeBStartBit212;
            }
        }

        /// <summary>
        /// Start bit at 424 uses the bit range with the 424 default of 32.
        /// </summary>
        public CTypeBStartBit424 TypeBSofStartBit424
        {
            get
            {
                if (_typeBStartBit424 == null)
                {
                    _typeBStartBit424 = new CTypeBStartBit424(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, _typeBConfig);
                }
                return _typeBStartBit424;
            }
        }

        /// <summary>
        /// Start bit at 848 uses the bit range with the 848 default of 16.
        /// </summary>
        public CTypeBStartBit848 TypeBSofStartBit848
        {
            get
            {
                if (_typeBStartBit848 == null)
                {
                    _typeBStartBit848 = new CTypeBStartBit848(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, _typeBConfig);
                }
                return _typeBStartBit848;
            }
        }

        /// <summary>
        /// Bits 0 to 7 follow one pattern: for each bit there is one property per rate, and the
        /// default depends only on the rate. TypeBBit0106 through TypeBBit7106 all start at 128,
        /// and the other rates start at 64, 32 and 16.
        /// </summary>
        public CTypeBBit0106 TypeBBit0106
        {
            get
            {
                if (_typeBit0_106 == null)
                {
                    _typeBit0_106 = new CTypeBBit0106(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, _typeBConfig);
                }
                return _typeBit0_106;
            }
        }

        /// <summary>
        /// Bit 0 at 212 starts at 64.
        /// </summary>
        public CTypeBBit0212 TypeBBit0212
        {
            get
            {
                if (_typeBit0_212 == null)
                {
                    _typeBit0_212 = new CTypeBBit0212(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, _typeBConfig);
                }
                return _typeBit0_212;
            }

        }

        /// <summary>
        /// Bit 0 at 424 starts at 32.
        /// </summary>
        public CTypeBBit0424 TypeBBit0424
        {
            get
            {
                if (_typeBit0_424 == null)
                {
                    _typeBit0_424 = new CTypeBBit0424(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, _typeBConfig);
                }
                return _typeBit0_424;
            }
        }

        /// <summary>
        /// Bit 0 at 848 starts at 16.
        /// </summary>
        public CTypeBBit0848 TypeBBit0848
        {
            get
            {
                if (_typeBit0_848 == null)
                {
                    _typeBit0_848 = new CTypeBBit0848(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, _typeBConfig);
                }
                return _typeBit0_848;
            }
        }

        /// <summary>
        /// Bit 1 repeats the bit 0 pattern: 106 starts at 128 within 0 to 255.
        /// </summary>
        public CTypeBBit1106 TypeBBit1106
        {
            get
            {
                if (_typeBit1_106 == null)
                {
                    _typeBit1_106 = new CTypeBBit1106(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, _typeBConfig);
                }
                return _typeBit1_106;
            }
        }

        /// <summary>
        /// Bit 1 at 212 starts at 64.
        /// </summary>
        public CTypeBBit1212 TypeBBit1212
        {
            get
            {
                if (_typeBit1_212 == null)
                {
                    _typeBit1_212 = new CTypeBBit1212(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, _typeBConfig);
                }
                return _typeBit1_212;
            }
        }

        /// <summary>
        /// Bit 1 at 424 starts at 32.
        /// </summary>
        public CTypeBBit1424 TypeBBit1424
        {
            get
            {
                if (_typeBit1_424 == null)
                {
                    _typeBit1_424 = new CTypeBBit1424(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, _typeBConfig);
                }
                return _typeBit1_424;
            }
        }

        /// <summary>
        /// Bit 1 at 848 starts at 16.
        /// </summary>
        public CTypeBBit1848 TypeBBit1848
        {
            get
            {
                if (_typeBit1_848 == null)
                {
                    _typeBit1_848 = new CTypeBBit1848(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, _typeBConfig);
                }
                return _typeBit1_848;
            }
        }

        /// <summary>
        /// Bit 2 at 106 starts at 128.
        /// </summary>
        public CTypeBBit2106 TypeBBit2106
        {
            get
            {
                if (_typeBit2_106 == null)
                {
                    _typeBit2_106 = new CTypeBBit2106(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, _typeBConfig);
                }
                return _typeBit2_106;
            }
        }

        /// <summary>
        /// Bit 2 at 212 starts at 64.
        /// </summary>
        public CTypeBBit2212 TypeBBit2212
        {
            get
            {
                if (_typeBit2_212 == null)
                {
                    _typeBit2_212 = new CTypeBBit2212(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, _typeBConfig);
                }
                return _typeBit2_212;
            }
        }

        /// <summary>
        /// Bit 2 at 424 starts at 32.
        /// </summary>
        public CTypeBBit2424 TypeBBit2424
        {
            get
            {
                if (_typeBit2_424 == null)
                {
                    _typeBit2_424 = new CTypeBBit2424(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, _typeBConfig);
                }
                return _typeBit2_424;
            }
        }

        /// <summary>
        /// Bit 2 at 848 starts at 16.
        /// </summary>
        public CTypeBBit2848 TypeBBit2848
        {
            get
            {
                if (_typeBit2_848 == null)
                {
                    _typeBit2_848 = new CTypeBBit2848(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, _typeBConfig);
                }
                return _typeBit2_848;
            }
        }

        /// <summary>
        /// Bit 3 at 106 starts at 128.
        /// </summary>
        public CTypeBBit3106 TypeBBit3106
        {
            get
            {
                if (_typeBit3_106 == null)
                {
                    _typeBit3_106 = new CTypeBBit3106(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, _typeBConfig);
                }
                return _typeBit3_106;
            }
        }

        /// <summary>
        /// Bit 3 at 212 starts at 64.
        /// </summary>
        public CTypeBBit3212 TypeBBit3212
        {
            get
            {
                if (_typeBit3_212 == null)
                {
                    _typeBit3_212 = new CTypeBBit3212(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, _typeBConfig);
                }
                return _typeBit3_212;
            }
        }

        /// <summary>
        /// Bit 3 at 424 starts at 32.
        /// </summary>
        public CTypeBBit3424 TypeBBit3424
        {
            get
            {
                if (_typeBit3_424 == null)
                {
                    _typeBit3_424 = new CTypeBBit3424(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, _typeBConfig);
                }
                return _typeBit3_424;
            }
        }

        /// <summary>
        /// Bit 3 at 848 starts at 16.
        /// </summary>
        public CTypeBBit3848 TypeBBit3848
        {
            get
            {
                if (_typeBit3_848 == null)
                {
                    _typeBit3_848 = new CTypeBBit3848(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, _typeBConfig);
                }
                return _typeBit3_848;
            }
        }

        /// <summary>
        /// Bit 4 at 106 starts at 128.
        /// </summary>
        public CTypeBBit4106 TypeBBit4106
        {
            get
            {
                if (_typeBit4_106 == null)
                {
                    _typeBit4_106 = new CTypeBBit4106(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, _typeBConfig);
                }
                return _typeBit4_106;
            }
        }

        /// <summary>
        /// Bit 4 at 212 starts at 64.
        /// </summary>
        public CTypeBBit4212 TypeBBit4212
        {
            get
            {
                if (_typeBit4_212 == null)
                {
                    _typeBit4_212 = new CTypeBBit4212(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, _typeBConfig);
                }
                return _typeBit4_212;
            }
        }

        /// <summary>
        /// Bit 4 at 424 starts at 32.
        /// </summary>
        public CTypeBBit4424 TypeBBit4424
        {
            get
            {
                if (_typeBit4_424 == null)
                {
                    _typeBit4_424 = new CTypeBBit4424(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, _typeBConfig);
                }
                return _typeBit4_424;
            }
        }

        /// <summary>
        /// Bit 4 at 848 starts at 16.
        /// </summary>
        public CTypeBBit4848 TypeBBit4848
        {
            get
            {
                if (_typeBit4_848 == null)
                {
                    _typeBit4_848 = new CTypeBBit4848(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, _typeBConfig);
                }
                return _typeBit4_848;
            }
        }

        /// <summary>
        /// Bit 5 at 106 starts at 128.
        /// </summary>
        public CTypeBBit5106 TypeBBit5106
        {
            get
            {
                if (_typeBit5_106 == null)
                {
                    _typeBit5_106 = new CTypeBBit5106(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, _typeBConfig);
                }
                return _typeBit5_106;
            }
        }

        /// <summary>
        /// Bit 5 at 212 starts at 64.
        /// </summary>
        public CTypeBBit5212 TypeBBit5212
        {
            get
            {
                if (_typeBit5_212 == null)
                {
                    _typeBit5_212 = new CTypeBBit5212(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, _typeBConfig);
                }
                return _typeBit5_212;
            }
        }

        /// <summary>
        /// Bit 5 at 424 starts at 32.
        /// </summary>
        public CTypeBBit5424 TypeBBit5424
        {
            get
            {
                if (_typeBit5_424 == null)
                {
                    _typeBit5_424 = new CTypeBBit5424(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, _typeBConfig);
                }
                return _typeBit5_424;
            }
        }

        /// <summary>
        /// Bit 5 at 848 starts at 16.
        /// </summary>
        public CTypeBBit5848 TypeBBit5848
        {
            get
            {
                if (_typeBit5_848 == null)
                {
                    _typeBit5_848 = new CTypeBBit5848(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, _typeBConfig);
                }
                return _typeBit5_848;
            }
        }

        /// <summary>
        /// Bit 6 at 106 starts at 128.
        /// </summary>
        public CTypeBBit6106 TypeBBit6106
        {
            get
            {
                if (_typeBit6_106 == null)
                {
                    _typeBit6_106 = new CTypeBBit6106(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, _typeBConfig);
                }
                return _typeBit6_106;
            }
        }

        /// <summary>
        /// Bit 6 at 212 starts at 64.
        /// </summary>
        public CTypeBBit6212 TypeBBit6212
        {
            get
            {
                if (_typeBit6_212 == null)
                {
                    _typeBit6_212 = new CTypeBBit6212(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, _typeBConfig);
                }
                return _typeBit6_212;
            }
        }

        /// <summary>
        /// Bit 6 at 424 starts at 32.
        /// </summary>
        public CTypeBBit6424 TypeBBit6424
        {
            get
            {
                if (_typeBit6_424 == null)
                {
                    _typeBit6_424 = new CTypeBBit6424(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, _typeBConfig);
                }
                return _typeBit6_424;
            }
        }

        /// <summary>
        /// Bit 6 at 848 starts at 16.
        /// </summary>
        public CTypeBBit6848 TypeBBit6848
        {
            get
            {
                if (_typeBit6_848 == null)
                {
                    _typeBit6_848 = new CTypeBBit6848(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, _typeBConfig);
                }
                return _typeBit6_848;
            }
        }

        /// <summary>
        /// Bit 7 at 106 starts at 128.
        /// </summary>
        public CTypeBBit7106 TypeBBit7106
        {
            get
            {
                if (_typeBit7_106 == null)
                {
                    _typeBit7_106 = new CTypeBBit7106(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, _typeBConfig);
                }
                return _typeBit7_106;
            }
        }

        /// <summary>
        /// Bit 7 at 212 starts at 64.
        /// </summary>
        public CTypeBBit7212 TypeBBit7212
        {
            get
            {
                if (_typeBit7_212 == null)
                {
                    _typeBit7_212 = new CTypeBBit7212(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, _typeBConfig);
                }
                return _typeBit7_212;
            }
        }

        /// <summary>
        /// Bit 7 at 424 starts at 32.
        /// </summary>
        public CTypeBBit7424 TypeBBit7424
        {
            get
            {
                if (_typeBit7_424 == null)
                {
                    _typeBit7_424 = new CTypeBBit7424(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, _typeBConfig);
                }
                return _typeBit7_424;
            }
        }

        /// <summary>
        /// Bit 7 at 848 starts at 16.
        /// </summary>
        public CTypeBBit7848 TypeBBit7848
        {
            get
            {
                if (_typeBit7_848 == null)
                {
                    _typeBit7_848 = new CTypeBBit7848(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, _typeBConfig);
                }
                return _typeBit7_848;
            }
        }

        /// <summary>
        /// Stop bit at 106 uses the same 0 to 255 range and rate default of 128 as the start bit
        /// and data bits. Editing TYPE_B_BIT_106_DEFAULT therefore moves all ten 106 bit-timing
        /// defaults together.
        /// </summary>
        public CTypeBStopBit106 TypeBSofStopBit106
        {
            get
            {
                if (_typeBStopBit_106 == null)
                {
                    _typeBStopBit_106 = new CTypeBStopBit106(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_106_DEFAULT, _typeBConfig);
                }
                return _typeBStopBit_106;
            }
        }

        /// <summary>
        /// Stop bit at 212 starts at 64.
        /// </summary>
        public CTypeBStopBit212 TypeBSofStopBit212
        {
            get
            {
                if (_typeBStopBit_212 == null)
                {
                    _typeBStopBit_212 = new CTypeBStopBit212(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_212_DEFAULT, _typeBConfig);
                }
                return _typeBStopBit_212;
            }
        }

        /// <summary>
        /// Stop bit at 424 starts at 32.
        /// </summary>
        public CTypeBStopBit424 TypeBSofStopBit424
        {
            get
            {
                if (_typeBStopBit_424 == null)
                {
                    _typeBStopBit_424 = new CTypeBStopBit424(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_424_DEFAULT, _typeBConfig);
                }
                return _typeBStopBit_424;
            }
        }

        /// <summary>
        /// Stop bit at 848 starts at 16.
        /// </summary>
        public CTypeBStopBit848 TypeBSofStopBit848
        {
            get
            {
                if (_typeBStopBit_848 == null)
                {
                    _typeBStopBit_848 = new CTypeBStopBit848(_coupler, TYPE_B_BIT_MAXI, TYPE_B_BIT_MINI, TYPE_B_BIT_STEP, TYPE_B_BIT_848_DEFAULT, _typeBConfig);
                }
                return _typeBStopBit_848;
            }
        }

        /// <summary>
        /// EGT at 106 starts at 128, like the bit defaults, but within the wider 0 to 32767 EGT
        /// range.
        /// </summary>
        public CTypeBEgt106 TypeBSofEgt106
        {
            get
            {
                if (_typeBEgt_106 == null)
                {
                    _typeBEgt_106 = new CTypeBEgt106(_coupler, TYPE_B_EGT_MAXI, TYPE_B_EGT_MINI, TYPE_B_EGT_STEP, TYPE_B_EGT_106_DEFAULT, _typeBConfig);
                }
                return _typeBEgt_106;
            }
        }

        /// <summary>
        /// EGT at 212 starts at 64.
        /// </summary>
        public CTypeBEgt212 TypeBSofEgt212
        {
            get
            {
                if (_typeBEgt_212 == null)
                {
                    _typeBEgt_212 = new CTypeBEgt212(_coupler, TYPE_B_EGT_MAXI, TYPE_B_EGT_MINI, TYPE_B_EGT_STEP, TYPE_B_EGT_212_DEFAULT, _typeBConfig);
                }
                return _typeBEgt_212;
            }
        }

        /// <summary>
        /// EGT at 424 starts at 32.
        /// </summary>
        public CTypeBEgt424 TypeBSofEgt424
        {
            get
            {
                if (_typeBEgt_424 == null)
                {
                    _typeBEgt_424 = new CTypeBEgt424(_coupler, TYPE_B_EGT_MAXI, TYPE_B_EGT_MINI, TYPE_B_EGT_STEP, TYPE_B_EGT_424_DEFAULT, _typeBConfig);
                }
                return _typeBEgt_424;
            }
        }

        /// <summary>
        /// EGT at 848 starts at 16.
        /// </summary>
        public CTypeBEgt848 TypeBSofEgt848
        {
            get
            {
                if (_typeBEgt_848 == null)
                {
                    _typeBEgt_848 = new CTypeBEgt848(_coupler, TYPE_B_EGT_MAXI, TYPE_B_EGT_MINI, TYPE_B_EGT_STEP, TYPE_B_EGT_848_DEFAULT, _typeBConfig);
                }
                return _typeBEgt_848;
            }
        }

        /// <summary>
        /// EOF at 106 starts at 1280, the same value as the SOF low default at 106.
        /// </summary>
        public CTypeBEof106 TypeBSofEof106
        {
            get
            {
                if (_typeBEof_106 == null)
                {
                    _typeBEof_106 = new CTypeBEof106(_coupler, TYPE_B_EOF_MAXI, TYPE_B_EOF_MINI, TYPE_B_EOF_STEP, TYPE_B_EOF_106_DEFAULT, _typeBConfig);
                }
                return _typeBEof_106;
            }
        }

        /// <summary>
        /// EOF at 212 starts at 640.
        /// </summary>
        public CTypeBEof212 TypeBSofEof212
        {
            get
            {
                if (_typeBEof_212 == null)
                {
                    _typeBEof_212 = new CTypeBEof212(_coupler, TYPE_B_EOF_MAXI, TYPE_B_EOF_MINI, TYPE_B_EOF_STEP, TYPE_B_EOF_212_DEFAULT, _typeBConfig);
                }
                return _typeBEof_212;
            }
        }

        /// <summary>
        /// EOF at 424 starts at 320.
        /// </summary>
        public CTypeBEof424 TypeBSofEof424
        {
            get
            {
                if (_typeBEof_424 == null)
                {
                    _typeBEof_424 = new CTypeBEof424(_coupler, TYPE_B_EOF_MAXI, TYPE_B_EOF_MINI, TYPE_B_EOF_STEP, TYPE_B_EOF_424_DEFAULT, _typeBConfig);
                }
                return _typeBEof_424;
            }
        }

        /// <summary>
        /// EOF at 848 starts at 160.
        /// </summary>
        public CTypeBEof848 TypeBSofEof848
        {
            get
            {
                if (_typeBEof_848 == null)
                {
                    _typeBEof_848 = new CTypeBEof848(_coupler, TYPE_B_EOF_MAXI, TYPE_B_EOF_MINI, TYPE_B_EOF_STEP, TYPE_B_EOF_848_DEFAULT, _typeBConfig);
                }
                return _typeBEof_848;
            }
        }


        /// <summary>
        /// Vicinity pause is built with the range 500 to 9440, step 1, and a default equal to its
        /// maximum, in the vicinity group.
        /// </summary>
        public CVicinityPause VicinityPause
        {
            get
            {
                if (_vicinityPause == null)
                {
                    _vicinityPause = new CVicinityPause(_coupler, TYPE_VICINITY_PAUSE_MAXI, TYPE_VICINITY_PAUSE_MINI, TYPE_VICINITY_PAUSE_STEP, TYPE_VICINITY_PAUSE_DEFAULT, _vicinityConfig);
                }
                return _vicinityPause;
            }
        }

        #region private functions

        /// <summary>
        /// Builds a new two-entry dictionary on every call, mapping "Deactivated" to 1 and
        /// "Activated" to 2. It is called only from SeparatedRx, on that property's first read.
        /// </summary>
        private CExtendedDictionary<string, int> GetSeparatedValues()
        {
            CExtendedDictionary<string, int> ds = new CExtendedDictionary<string, int>();
           
            ds.Add("Deactivated", 1);
            ds.Add("Activated", 2);
            return ds;
        }

        /// <summary>
        /// Builds a new dictionary on every call, mapping "ISO 14443" to 0 and "Fixed" to 1. It is
        /// called once by FwtAMode and once by FwtBMode, so each mode object receives a separate
        /// instance.
        /// </summary>
        private CExtendedDictionary<string, int> GetFwtModeValues()
        {
            CExtendedDictionary<string, int> ds = new CExtendedDictionary<string, int>();
            ds.Add("ISO 14443", 0);
            ds.Add("Fixed", 1);
            return ds;
        }
        #endregion private functions
    }
}

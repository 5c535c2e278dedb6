using System;
using System.Collections.Generic;
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Config.PhysicalParameter.ContactLess;
using DALDETIA.Coupler.CouplerType;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
    /// <summary>
    /// Radio settings for the TCL3 coupler. Each setting is built lazily on first read with its
    /// limits, step, default and the configuration interfaces it belongs to, then cached for the
    /// life of this object. The caching is not synchronized between threads.
    /// </summary>
    internal class CTCL3PhysicalParams : CContactLessPhysicalParams
    {
        #region Private members

        #region Settings limits 

        private const int FreqMaxi = 14560000;
        private const int FreqMini = 12560000;
        private const int FreqStep = 100;
        private const int FreqDefault = 13560000;
        
        private const int FieldPercentMaxi = 200;
        private const int FieldPercentMini = 1;
        private const int FieldPercentStep = 1;
        private const int FieldPercentDefault = 100;
        
        private const int FieldPerThousandMaxi = 2000;
        private const int FieldThousandMini = 1;
        private const int FieldPerThousandStep = 1;
        private const int FieldPerThousandDefault = 1000;

        private const int LMALowMaxi = 9000;
        private const int LMALowMini = -2000;
        private const int LMALowStep = 10;
        private const int LMALowtDefault = 0;

        private const int LMAHighMaxi = 9000;
        private const int LMAHighMini = -2000;
        private const int LMAHighStep = 10;
        private const int LMAHightDefault = 2500;

        private const int FieldRiseTimeMaxi = 25000;
        private const int FieldRiseTimeMini = 0;
        private const int FieldRiseTime1000UStep = 100;
        private const int FieldRiseTimeDefault = 0;

        private const int AskModulationMaxi = 1000;
        private const int AskModulationMini = 0;
        private const int AskModulationStep = 1;

        private const int RiseTimeMaxi = 10000;
        private const int RiseTimeMini = 0;
        private const int RiseTimeStep = 1;
        private const int RiseTimeDefault = 0;

        private const int FallTimeMaxi = 10000;
        private const int FallTimeMini = 0;
        private const int FallTimeStep = 1;
        private const int FallTimeDefault = 0;

        private const int FWTMaxi = 32767;
        private const int FWTMini = 0;
        private const int FWTStep = 1;
        private const int FWTTypeADefault = 10;
        private const int FWTTypeBDefault = 57;
        private const int FWTTypeFelicaDefault = 2500;

        private const int TypeaPause106Maxi = 4500;
        private const int TypeaPause106Mini = 100;
        private const int TypeaPause106Step = 1;
        private const int TypeaPause106Default = 2500;

        private const int TypeaPause212Default = 1250;

        private const int TypeaPause424Default = 650;

        private const int TypeaPause848Default = 320;

        private const int TypeaPause1695Default = 160;

        private const int TypeaPause3390Default = 80;

        private const int TypeaPause6780Default = 40;

        private const int TypeaPauseVhbrMaxi = 200;
        private const int TypeaPauseVhbrMini = 20;

        private const int TypeaAskModulationMaxi = 1000;
        private const int TypeaAskModulationMini = 0;
        private const int TypeaAskModulationStep = 1;
        private const int TypeaAskModulationDefault = 1000;

        private const int TypeBAskModulationDefault = 100;

        private const int TypeBSofMaxi = 32767;
        private const int TypeBSofMini = 0;
        private const int TypeBSofStep = 1;
        private const int TypeBsofLow106Default = 1280;
        private const int TypeBsofLow212Default = 640;
        private const int TypeBsofLow424Default = 320;
        private const int TypeBsofLow848Default = 160;

        private const int TypeBSofHigh106Default = 256;
        private const int TypeBSofHigh212Default = 128;
        private const int TypeBSofHigh424Default = 64;
        private const int TypeBSofHigh848Default = 32;

        private const int TypeBBitMaxi = 255;
        private const int TypeBBitMini = 0;
        private const int TypeBBitStep = 1;
        private const int TypeBBit106Default = 128; 
        private const int TypeBBit212Default = 64;
        private const int TypeBBit424Default = 32;
        private const int TypeBBit848Default = 16;

        private const int TypeBEgtMaxi = 32767;
        private const int TypeBEgtMini = 0;
        private const int TypeBEgtStep = 1;
        private const int TypeBEgt106Default = 128;
        private const int TypeBEgt212Default = 64;
        private const int TypeBEgt424Default = 32;
        private const int TypeBEgt848Default = 16;

        private const int TypeBEofMaxi = 32767;
        private const int TypeBEofMini = 0;
        private const int TypeBEofStep = 1;
        private const int TypeBEof106Default = 1280; 
        private const int TypeBEof212Default = 640;
        private const int TypeBEof424Default = 320;
        private const int TypeBEof848Default = 160;

        private const int TypeFelicaAskModulationDefault = 120;

        private const int TypeVicinityAskModulationMaxi = 1000;
        private const int TypeVicinityAskModulationMini = 0;
        private const int TypeVicinityAskModulationStep = 1;
        private const int TypeVicinityAskModulationDefault = 100;

        private const int TypeVicinityPauseMaxi = 9440;
        private const int TypeVicinityPauseMini = 500;
        private const int TypeVicinityPauseStep = 1;
        private const int TypeVicinityPauseDefault = 9440;

        private const int DefautSeparatedRxMode = 1;
        private const int DefautLoadNfcMode = 330;
        private const int DefautImpedanceRxExtern = 1000000;
        private const bool DefaultEmdHandlingMode = false;
        private const int DefautFWTMode = 0;
        private const string MinVersionDriverFielsPM = "1.05";
        private const int MinVersionFpgaFielsPM = 8;
        #endregion //Settings limits
        
        #region Parameters
        private CAskModulationAPerThousand _askModulationA;
        private CAskModulationBPerThousand _askModulationB;
        private CAskModulationFelicaPerThousand _askModulationFelica;
        private CCarrier _carrierFrequency;
        private CEmdHandling _emdHandling;
        private CFallTimeC _fallTimeC;
        private CFieldRiseTime _fieldRiseTime;
        private CFieldStrength _fieldStrength;
        private CFieldPerThousandStrength _fieldStrengthPerThousandStrength;
        private CFwtA _fwtA;
        private CFwtAMode _fwtAMode;
        private CFwtB _fwtB;
        private CFwtBMode _fwtBMode;
        private CFwtFelica _fwtFelica;
        private CRiseTimeC _riseTimeC;
        private CSeparatedRxChannel _separatedRxChannel;
        private CLoadAntennaNfc _loadAntennaNfc;
        private CLMALow _lmaLow;
        private CLMAHigh _lmaHigh;
        private ImpedanceRxExtern _impedanceAnalogIn;
        private CTypeAPause106 _typeAPause106;
        private CTypeAPause212 _typeAPause212;
        private CTypeAPause424 _typeAPause424;
        private CTypeAPause848 _typeAPause848;
        private CTypeAPause1695 _typeAPause1695;
        private CTypeAPause3390 _typeAPause3390;
        private CTypeAPause6780 _typeAPause6780;
        private CTypeBEgt106 _typeBEgt106;
        private CTypeBEgt212 _typeBEgt212;
        private CTypeBEgt424 _typeBEgt424;
        private CTypeBEgt848 _typeBEgt848;
        private CTypeBEof106 _typeBEof106;
        private CTypeBEof212 _typeBEof212;
        private CTypeBEof424 _typeBEof424;
        private CTypeBEof848 _typeBEof848;
        private CTypeBSofHigh106 _typeBSofHigh106;
        private CTypeBSofHigh212 _typeBSofHigh212;
        private CTypeBSofHigh424 _typeBSofHigh424;
        private CTypeBSofHigh848 _typeBSofHigh848;
        private CTypeBSofLow106 _typeBSofLow106;
        private CTypeBSofLow212 _typeBSofLow212;
        private CTypeBSofLow424 _typeBSofLow424;
        private CTypeBSofLow848 _typeBSofLow848;
        private CTypeBStartBit106 _typeBStartBit106;
        private CTypeBStartBit212 _typeBStartBit212;
        private CTypeBStartBit424 _typeBStartBit424;
        private CTypeBStartBit848 _typeBStartBit848;
        private CTypeBStopBit106 _typeBStopBit106;
        private CTypeBStopBit212 _typeBStopBit212;
        private CTypeBStopBit424 _typeBStopBit424;
        private CTypeBStopBit848 _typeBStopBit848;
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
        private CAskModulationVicinityPerThousand _askModulationVicinity;
        private CVicinityPause _vicinityPause;
        #endregion //Parameters

        #region Dependencies

        /// <summary>
        /// These arrays tell each setting which configuration interface(s) it belongs to. They are
        /// shared by reference among all settings of that group.
        /// </summary>
        private readonly DALDETIA.Config.EConfigInterface[] _felicaConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.Felica };
        private readonly DALDETIA.Config.EConfigInterface[] _generalConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.Antenna };
        private readonly DALDETIA.Config.EConfigInterface[] _pcdAntennaConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.PcdAntenna };
        private readonly DALDETIA.Config.EConfigInterface[] _typeABConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.TypeA, DALDETIA.Config.EConfigInterface.TypeB };
        private readonly DALDETIA.Config.EConfigInterface[] _typeAConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.TypeA };
        private readonly DALDETIA.Config.EConfigInterface[] _typeBConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.TypeB };
        private readonly DALDETIA.Config.EConfigInterface[] _vicinityConfig = new DALDETIA.Config.EConfigInterface[] { DALDETIA.Config.EConfigInterface.Vicinity };
        private readonly ICoupler _coupler;
        #endregion //Dependencies
        #endregion //Private members  

        #region Constructor 
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="coupler">Instance of TCL3</param>
        internal CTCL3PhysicalParams(ICoupler coupler)
        {
            // The coupler is stored without a null check; any property read dereferences it or
            // passes it on, so a null coupler fails only at first use.
            _coupler = coupler;
        }

        #endregion //Constructor

        #region Public properties
        /// <summary>
        /// Gets the Filed Strength Setting.
        /// </summary>
        /// <returns>Instance of FieldStrength.</returns>
        public CFieldStrength FieldStrength 
        {
            // Returns a per-thousand or a percent field-strength setting, depending on what the
            // coupler supports.
            get 
            {
                // Virtual couplers always get the per-thousand setting. Because the ||
                // short-circuits, the cast to CouplerContactless only runs for real couplers, and
                // it throws InvalidCastException if a real coupler is of another type.
                if (_coupler.IsVirtual || ((CouplerContactless)_coupler).RfGenerationFeatureSupported.ConfigRfFieldPowerPerThousandSupported) 
                {
                    // Both field-strength objects can be cached side by side. The choice is made
                    // again on every read, so the object returned follows the coupler's current
                    // capability, not the first one seen.
                    return _fieldStrengthPerThousandStrength ?? (_fieldStrengthPerThousandStrength = new CFieldPerThousandStrength(_coupler, FieldPerThousandMaxi, FieldPerThousandStep, FieldThousandMini, FieldPerThousandDefault, _generalConfig));
                }

                // In percent, the default of 100 is the same field as 1000 per thousand in the
                // other branch; the two ranges are 1–200 and 1–2000.
                return _fieldStrength ?? (_fieldStrength = new CFieldStrength(_coupler, FieldPercentMaxi, FieldPercentMini, FieldPercentStep, FieldPercentDefault, _generalConfig));
            }
        }
        /// <summary>
        /// Gets the Carrier Frequency Setting.
        /// </summary>
        /// <returns>Instance of CarrierFrequency.</returns>
        public CCarrier CarrierFrequency 
        {
            get 
            {
                // The carrier is bounded to 12.56–14.56 MHz in 100 Hz steps, giving (14560000 −
                // 12560000) / 100 = 20000 steps. Its default is 13.56 MHz.
                return _carrierFrequency ?? (_carrierFrequency = new CCarrier(_coupler, FreqMaxi, FreqMini, FreqStep, FreqDefault, _generalConfig));
            }
        }
        /// <summary>
        /// Gets the Separated Rx.
        /// </summary>
        /// <value>
        /// The Separated Rx.
        /// </value>
        public CSeparatedRxChannel SeparatedRx 
        {
            get 
            { 
                // Choices are "Deactivated" = 1 and "Activated" = 2; the default of 1 selects
                // "Deactivated".
                return _separatedRxChannel ?? (_separatedRxChannel = new CSeparatedRxChannel(_coupler, GetSeparatedValues(), DefautSeparatedRxMode, _generalConfig)); 
            }
        }

        /// <summary>
        /// Gets the Load Antenna Nfc.
        /// </summary>
        /// <value>
        /// The Load Antenna Nfc.
        /// </value>
        public CLoadAntennaNfc LoadAntennaNfc 
        {
            get 
            {
                // Only a CTCL3 coupler with an NFC antenna exposes this setting; any other coupler
                // gets null instead of an exception.
                var tcl = _coupler as CTCL3;
		        if (tcl == null || !tcl.NfcAntennaAvailable)
		        {
			        return null;
		        }

		        // Nothing is cached while the antenna offers no loads. Each read then queries the
		        // connected antenna again, so a load list becomes available after the antenna
		        // changes.
		        if (_loadAntennaNfc == null)
		        {
			        // The list of choices comes from the antenna connected when this first
			        // succeeds. Once cached, it is not rebuilt if a different antenna is connected
			        // later.
			        var loadValues = GetLoadValues(Accessories.Tcl3Antenna.GetAvailableLoads(tcl.CurrentConnectedAntenna));
			        // An empty load list means the function is not offered, so callers must handle
			        // null here as well as for a missing antenna.
			        if (loadValues.Count == 0) //no load item(s) found for the selected antenna. Function not available.
			        {
				        return null;
			        }

			        // The default load is passed as is; it is not checked here against the loads
			        // the connected antenna actually offers.
			        _loadAntennaNfc = new CLoadAntennaNfc(_coupler, loadValues, DefautLoadNfcMode, _pcdAntennaConfig);
		        }
		        return _loadAntennaNfc;
            }
        }

        /// <summary>
        /// Gets the LMA Low.
        /// </summary>
        /// <value>
        /// The LMA Low.
        /// </value>
        public CLMALow LmaLow 
        {
            get
            {
                // The as-cast yields null for other coupler types, so this property returns null
                // rather than throwing. The instance is created and cached only while the NFC
                // antenna is available.
                var couplerContactless = _coupler as CouplerContactless;
				return (couplerContactless != null && couplerContactless.NfcAntennaAvailable) ?
                        _lmaLow ?? (_lmaLow = new CLMALow(_coupler, LMALowMaxi, LMALowMini, LMALowStep, LMALowtDefault, _pcdAntennaConfig)) : null;
            }
        }

        /// <summary>
        /// Gets the LMA High.
        /// </summary>
        /// <value>
        /// The LMA High.
        /// </value>
        public CLMAHigh LmaHigh 
        {
            get 
            {
				// Same availability rule as LmaLow. The range is -2000 to 9000 in steps of 10,
				// which gives 1100 steps, and the default is 2500.
				var couplerContactless = _coupler as CouplerContactless;
                return ( couplerContactless != null && couplerContactless.NfcAntennaAvailable) ?
                    _lmaHigh ?? (_lmaHigh = new CLMAHigh(_coupler, LMAHighMaxi, LMAHighMini, LMAHighStep, LMAHightDefault, _pcdAntennaConfig)) : 
                    null;
            }
        }

        /// <summary>
        /// Gets the Impedance Analog In.
        /// </summary>
        /// <value>
        /// The Impedance Analog In.
        /// </value>
        public ImpedanceRxExtern ImpedanceAnalogIn 
        {
            get 
            {
	            // Returns null unless the coupler allows the analog-in impedance to be selected;
	            // once created, the instance is reused.
	            var couplerContactless = _coupler as CouplerContactless;
	            if (couplerContactless != null && couplerContactless.AnalogInImpedanceSelectable)
	            {
		            // The default is DefautImpedanceRxExtern and is passed as given. The two
		            // choices come from GetImpedanceAnalogInValues.
		            return _impedanceAnalogIn ?? (_impedanceAnalogIn = new ImpedanceRxExtern(_coupler, GetImpedanceAnalogInValues(), DefautImpedanceRxExtern, _generalConfig));
	            }

	            return null;
            }
        }

        /// <summary>
        /// Gets the Emd Handling.
        /// </summary>
        /// <value>
        /// The Emd Handling.
        /// </value>
        public CEmdHandling EmdHandling 
        {
            get 
            { 
                // The bool default goes through Convert.ToInt32, so false becomes 0 and matches
                // the "No" entry of GetEMDHandlingValues. This one setting is bound to both the
                // type A and the type B configuration interfaces.
                return _emdHandling ?? (_emdHandling = new CEmdHandling(_coupler, GetEMDHandlingValues(), Convert.ToInt32(DefaultEmdHandlingMode), _typeABConfig)); 
            }
        }

        /// <summary>
        /// Gets the Ask Modulation type B.
        /// </summary>
        /// <value>
        /// The Ask Modulation type B.
        /// </value>
        public CAskModulationBPerThousand AskModulationB 
        {
            get 
            { 
                // Type B modulation uses the general 0 to 1000 per-thousand range with a default
                // of 100, unlike type A, which defaults to 1000.
                return _askModulationB ?? (_askModulationB = new CAskModulationBPerThousand(_coupler, AskModulationMaxi, AskModulationMini, AskModulationStep, TypeBAskModulationDefault, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the Ask Modulation type A.
        /// </summary>
        /// <value>
        /// The Ask Modulation type A.
        /// </value>
        public CAskModulationAPerThousand AskModulationA 
        {
            get 
            { 
                return _askModulationA ?? (_askModulationA = new CAskModulationAPerThousand(_coupler, TypeaAskModulationMaxi, TypeaAskModulationMini, TypeaAskModulationStep, TypeaAskModulationDefault, _typeAConfig)); 
            }
        }

        /// <summary>
        /// Gets the Ask Modulation type Felica.
        /// </summary>
        /// <value>
        /// The Ask Modulation type Felica.
        /// </value>
        public CAskModulationFelicaPerThousand AskModulationFelica 
        {
            get 
            { 
                // Felica modulation reuses the type A limits (0 to 1000 per thousand, step 1) and
                // has only its own default of 120.
                return _askModulationFelica ?? (_askModulationFelica = new CAskModulationFelicaPerThousand(_coupler, TypeaAskModulationMaxi, TypeaAskModulationMini, TypeaAskModulationStep, TypeFelicaAskModulationDefault, _felicaConfig)); 
            }
        }

        /// <summary>
        /// Gets the Ask Modulation type Vicinity.
        /// </summary>
        /// <value>
        /// The Ask Modulation type Vicinity.
        /// </value>
        public CAskModulationVicinityPerThousand AskModulationVicinity 
        {
            get 
            { 
                // Vicinity modulation has its own limits, equal in value to type A's, with a
                // default of 100.
                return _askModulationVicinity ?? (_askModulationVicinity = new CAskModulationVicinityPerThousand(_coupler, TypeVicinityAskModulationMaxi, TypeVicinityAskModulationMini, TypeVicinityAskModulationStep, TypeVicinityAskModulationDefault, _vicinityConfig)); 
            }
        }

        /// <summary>
        /// Gets the Rise Time.
        /// </summary>
        /// <value>
        /// The Rise Time.
        /// </value>
        public CRiseTimeC RiseTime 
        {
            get 
            { 
                return _riseTimeC ?? (_riseTimeC = new CRiseTimeC(_coupler, RiseTimeMaxi, RiseTimeMini, RiseTimeStep, RiseTimeDefault, _generalConfig)); 
            }
        }

        /// <summary>
        /// Gets the Fall Time.
        /// </summary>
        /// <value>
        /// The Fall Time.
        /// </value>
        public CFallTimeC FallTime 
        {
            get 
            { 
                return _fallTimeC ?? (_fallTimeC = new CFallTimeC(_coupler, FallTimeMaxi, FallTimeMini, FallTimeStep, FallTimeDefault, _generalConfig)); 
            }
        }

        /// <summary>
        /// Gets the Field Rise Time.
        /// </summary>
        /// <value>
        /// The Field Rise Time.
        /// </value>
        public CFieldRiseTime FieldRiseTime 
        {
            get 
            { 
                // The limits are 0 to 25000 in steps of 100, which gives 250 selectable values
                // above zero. The default is 0.
                return _fieldRiseTime ?? (_fieldRiseTime = new CFieldRiseTime(_coupler, FieldRiseTimeMaxi, FieldRiseTimeMini, FieldRiseTime1000UStep, FieldRiseTimeDefault, _generalConfig)); 
            }
        }

        /// <summary>
        /// Gets the type A FWT.
        /// </summary>
        /// <value>
        /// The type A FWT.
        /// </value>
        public CFwtA FwtA 
        {
            get 
            { 
                // All three FWT settings share the range 0 to 32767 (the largest signed 16-bit
                // value) in steps of 1. Only the default differs per card type: 10 for A, 57 for
                // B, 2500 for Felica.
                return _fwtA ?? (_fwtA = new CFwtA(_coupler, FWTMaxi, FWTMini, FWTStep, FWTTypeADefault, _typeAConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B FWT.
        /// </summary>
        /// <value>
        /// The type B FWT.
        /// </value>
        public CFwtB FwtB 
        {
            get 
            { 
                return _fwtB ?? (_fwtB = new CFwtB(_coupler, FWTMaxi, FWTMini, FWTStep, FWTTypeBDefault, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type Felica FWT.
        /// </summary>
        /// <value>
        /// The type Felica FWT.
        /// </value>
        public CFwtFelica FwtFelica 
        {
            get 
            { 
                return _fwtFelica ?? (_fwtFelica = new CFwtFelica(_coupler, FWTMaxi, FWTMini, FWTStep, FWTTypeFelicaDefault, _felicaConfig)); 
            }
        }

        /// <summary>
        /// Gets the type A FWT mode.
        /// </summary>
        /// <value>
        /// The type A FWT mode.
        /// </value>
        public CFwtAMode FwtAMode 
        {
            get
            {
                // Type A and type B modes each get their own dictionary instance; value 0 selects
                // "ISO 14443" and 1 selects "Fixed".
                return _fwtAMode ?? (_fwtAMode = new CFwtAMode(_coupler, GetFwtModeValues(), DefautFWTMode, _typeAConfig));
            }
        }

        /// <summary>
        /// Gets the type B FWT mode.
        /// </summary>
        /// <value>
        /// The type B FWT mode.
        /// </value>
        public CFwtBMode FwtBMode 
        {
            get
            {
                return _fwtBMode ?? (_fwtBMode = new CFwtBMode(_coupler, GetFwtModeValues(), DefautFWTMode, _typeBConfig));
            }
        }

        /// <summary>
        /// Gets the type A Pause 106.
        /// </summary>
        /// <value>
        /// The type A Pause 106.
        /// </value>
        public CTypeAPause106 TypeAPause106 
        {
            get 
            { 
                return _typeAPause106 ?? (_typeAPause106 = new CTypeAPause106(_coupler, TypeaPause106Maxi, TypeaPause106Mini, TypeaPause106Step, TypeaPause106Default, _typeAConfig)); 
            }
        }

        /// <summary>
        /// Gets the type A Pause 212.
        /// </summary>
        /// <value>
        /// The type A Pause 212.
        /// </value>
        public CTypeAPause212 TypeAPause212 
        {
            get 
            { 
                // Pauses at 212, 424 and 848 share the 106 limits of 100 to 4500 and differ only
                // in their defaults. Each default is about half of the one before: 2500, 1250,
                // 650, 320.
                return _typeAPause212 ?? (_typeAPause212 = new CTypeAPause212(_coupler, TypeaPause106Maxi, TypeaPause106Mini, TypeaPause106Step, TypeaPause212Default, _typeAConfig)); 
            }
        }

        /// <summary>
        /// Gets the type A Pause 424.
        /// </summary>
        /// <value>
        /// The type A Pause 424.
        /// </value>
        public CTypeAPause424 TypeAPause424 
        {
            get 
            { 
                return _typeAPause424 ?? (_typeAPause424 = new CTypeAPause424(_coupler, TypeaPause106Maxi, TypeaPause106Mini, TypeaPause106Step, TypeaPause424Default, _typeAConfig)); 
            }
        }

        /// <summary>
        /// Gets the type A Pause 848.
        /// </summary>
        /// <value>
        /// The type A Pause 848.
        /// </value>
        public CTypeAPause848 TypeAPause848 
        {
            get 
            { 
                return _typeAPause848 ?? (_typeAPause848 = new CTypeAPause848(_coupler, TypeaPause106Maxi, TypeaPause106Mini, TypeaPause106Step, TypeaPause848Default, _typeAConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Low 106.
        /// </summary>
        /// <value>
        /// The type B Sof Low 106.
        /// </value>
        public CTypeBSofLow106 TypeBSofLow106 
        {
            get 
            { 
                // Default SOF low times halve as the bit rate doubles: 1280 at 106, then 640, 320
                // and 160 at 848.
                return _typeBSofLow106 ?? (_typeBSofLow106 = new CTypeBSofLow106(_coupler, TypeBSofMaxi, TypeBSofMini, TypeBSofStep, TypeBsofLow106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Low 212.
        /// </summary>
        /// <value>
        /// The type B Sof Low 212.
        /// </value>
        public CTypeBSofLow212 TypeBSofLow212 
        {
            get 
            { 
                return _typeBSofLow212 ?? (_typeBSofLow212 = new CTypeBSofLow212(_coupler, TypeBSofMaxi, TypeBSofMini, TypeBSofStep, TypeBsofLow212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Low 424.
        /// </summary>
        /// <value>
        /// The type B Sof Low 424.
        /// </value>
        public CTypeBSofLow424 TypeBSofLow424 
        {
            get 
            { 
                return _typeBSofLow424 ?? (_typeBSofLow424 = new CTypeBSofLow424(_coupler, TypeBSofMaxi, TypeBSofMini, TypeBSofStep, TypeBsofLow424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Low 848.
        /// </summary>
        /// <value>
        /// The type B Sof Low 848.
        /// </value>
        public CTypeBSofLow848 TypeBSofLow848 
        {
            get 
            { 
                return _typeBSofLow848 ?? (_typeBSofLow848 = new CTypeBSofLow848(_coupler, TypeBSofMaxi, TypeBSofMini, TypeBSofStep, TypeBsofLow848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof High 106.
        /// </summary>
        /// <value>
        /// The type B Sof High 106.
        /// </value>
        public CTypeBSofHigh106 TypeBSofHigh106 
        {
            get 
            { 
                // Default SOF high times follow the same halving: 256, 128, 64, 32.
                return _typeBSofHigh106 ?? (_typeBSofHigh106 = new CTypeBSofHigh106(_coupler, TypeBSofMaxi, TypeBSofMini, TypeBSofStep, TypeBSofHigh106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof High 212.
        /// </summary>
        /// <value>
        /// The type B Sof High 212.
        /// </value>
        public CTypeBSofHigh212 TypeBSofHigh212 
        {
            get 
            { 
                return _typeBSofHigh212 ?? (_typeBSofHigh212 = new CTypeBSofHigh212(_coupler, TypeBSofMaxi, TypeBSofMini, TypeBSofStep, TypeBSofHigh212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof High 424.
        /// </summary>
        /// <value>
        /// The type B Sof High 424.
        /// </value>
        public CTypeBSofHigh424 TypeBSofHigh424 
        {
            get 
            { 
                return _typeBSofHigh424 ?? (_typeBSofHigh424 = new CTypeBSofHigh424(_coupler, TypeBSofMaxi, TypeBSofMini, TypeBSofStep, TypeBSofHigh424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof High 848.
        /// </summary>
        /// <value>
        /// The type B Sof High 848.
        /// </value>
        public CTypeBSofHigh848 TypeBSofHigh848 
        {
            get 
            { 
                return _typeBSofHigh848 ?? (_typeBSofHigh848 = new CTypeBSofHigh848(_coupler, TypeBSofMaxi, TypeBSofMini, TypeBSofStep, TypeBSofHigh848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Start Bit 106.
        /// </summary>
        /// <value>
        /// The type B Sof Start Bit 106.
        /// </value>
        public CTypeBStartBit106 TypeBSofStartBit106 
        {
            get 
            { 
                // Start bit, bit 0 to 7 and stop bit all share the 0–255 range, so each value fits
                // in one byte. Their defaults per rate are 128, 64, 32 and 16.
                return _typeBStartBit106 ?? (_typeBStartBit106 = new CTypeBStartBit106(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Start Bit 212.
        /// </summary>
        /// <value>
        /// The type B Sof Start Bit 212.
        /// </value>
        public CTypeBStartBit212 TypeBSofStartBit212 
        {
            get 
            { 
                return _typeBStartBit212 ?? (_typeBStartBit212 = new CTypeBStartBit212(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Start Bit 424.
        /// </summary>
        /// <value>
        /// The type B Sof Start Bit 424.
        /// </value>
        public CTypeBStartBit424 TypeBSofStartBit424 
        {
            get 
            { 
                return _typeBStartBit424 ?? (_typeBStartBit424 = new CTypeBStartBit424(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Start Bit 848.
        /// </summary>
        /// <value>
        /// The type B Sof Start Bit 848.
        /// </value>
        public CTypeBStartBit848 TypeBSofStartBit848 
        {
            get 
            { 
                return _typeBStartBit848 ?? (_typeBStartBit848 = new CTypeBStartBit848(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 0 106.
        /// </summary>
        /// <value>
        /// The type B bit 0 106.
        /// </value>
        public CTypeBBit0106 TypeBBit0106 
        {
            get 
            { 
                // Every data bit uses the same per-rate default as the start bit. Changing
                // TypeBBit106Default moves all ten 106 settings together.
                return _typeBit0_106 ?? (_typeBit0_106 = new CTypeBBit0106(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 0 212.
        /// </summary>
        /// <value>
        /// The type B bit 0 212.
        /// </value>
        public CTypeBBit0212 TypeBBit0212 
        {
            get 
            { 
                return _typeBit0_212 ?? (_typeBit0_212 = new CTypeBBit0212(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 0 424.
        /// </summary>
        /// <value>
        /// The type B bit 0 424.
        /// </value>
        public CTypeBBit0424 TypeBBit0424 
        {
            get 
            { 
                return _typeBit0_424 ?? (_typeBit0_424 = new CTypeBBit0424(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 0 848.
        /// </summary>
        /// <value>
        /// The type B bit 0 848.
        /// </value>
        public CTypeBBit0848 TypeBBit0848 
        {
            get 
            { 
                return _typeBit0_848 ?? (_typeBit0_848 = new CTypeBBit0848(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 1 106.
        /// </summary>
        /// <value>
        /// The type B bit 1 106.
        /// </value>
        public CTypeBBit1106 TypeBBit1106 
        {
            get 
            { 
                return _typeBit1_106 ?? (_typeBit1_106 = new CTypeBBit1106(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 1 212.
        /// </summary>
        /// <value>
        /// The type B bit 1 212.
        /// </value>
        public CTypeBBit1212 TypeBBit1212 
        {
            get 
            { 
                return _typeBit1_212 ?? (_typeBit1_212 = new CTypeBBit1212(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 1 424.
        /// </summary>
        /// <value>
        /// The type B bit 1 424.
        /// </value>
        public CTypeBBit1424 TypeBBit1424 
        {
            get 
            { 
                return _typeBit1_424 ?? (_typeBit1_424 = new CTypeBBit1424(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 1 848.
        /// </summary>
        /// <value>
        /// The type B bit 1 848.
        /// </value>
        public CTypeBBit1848 TypeBBit1848 
        {
            get 
            { 
                return _typeBit1_848 ?? (_typeBit1_848 = new CTypeBBit1848(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 2 106.
        /// </summary>
        /// <value>
        /// The type B bit 2 106.
        /// </value>
        public CTypeBBit2106 TypeBBit2106 
        {
            get 
            { 
                return _typeBit2_106 ?? (_typeBit2_106 = new CTypeBBit2106(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 2 212.
        /// </summary>
        /// <value>
        /// The type B bit 2 212.
        /// </value>
        public CTypeBBit2212 TypeBBit2212 
        {
            get 
            { 
                return _typeBit2_212 ?? (_typeBit2_212 = new CTypeBBit2212(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 2 424.
        /// </summary>
        /// <value>
        /// The type B bit 2 424.
        /// </value>
        public CTypeBBit2424 TypeBBit2424 
        {
            get 
            { 
                return _typeBit2_424 ?? (_typeBit2_424 = new CTypeBBit2424(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 2 848.
        /// </summary>
        /// <value>
        /// The type B bit 2 848.
        /// </value>
        public CTypeBBit2848 TypeBBit2848 
        {
            get 
            { 
                return _typeBit2_848 ?? (_typeBit2_848 = new CTypeBBit2848(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 3 106.
        /// </summary>
        /// <value>
        /// The type B bit 3 106.
        /// </value>
        public CTypeBBit3106 TypeBBit3106 
        {
            get 
            { 
                return _typeBit3_106 ?? (_typeBit3_106 = new CTypeBBit3106(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 3 212.
        /// </summary>
        /// <value>
        /// The type B bit 3 212.
        /// </value>
        public CTypeBBit3212 TypeBBit3212 
        {
            get 
            { 
                return _typeBit3_212 ?? (_typeBit3_212 = new CTypeBBit3212(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 3 424.
        /// </summary>
        /// <value>
        /// The type B bit 3 424.
        /// </value>
        public CTypeBBit3424 TypeBBit3424 
        {
            get 
            { 
                return _typeBit3_424 ?? (_typeBit3_424 = new CTypeBBit3424(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 3 848.
        /// </summary>
        /// <value>
        /// The type B bit 3 848.
        /// </value>
        public CTypeBBit3848 TypeBBit3848 
        {
            get 
            { 
                return _typeBit3_848 ?? (_typeBit3_848 = new CTypeBBit3848(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 4 106.
        /// </summary>
        /// <value>
        /// The type B bit 4 106.
        /// </value>
        public CTypeBBit4106 TypeBBit4106 
        {
            get 
            { 
                return _typeBit4_106 ?? (_typeBit4_106 = new CTypeBBit4106(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 4 212.
        /// </summary>
        /// <value>
        /// The type B bit 4 212.
        /// </value>
        public CTypeBBit4212 TypeBBit4212 
        {
            get 
            { 
                return _typeBit4_212 ?? (_typeBit4_212 = new CTypeBBit4212(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 4 424.
        /// </summary>
        /// <value>
        /// The type B bit 4 424.
        /// </value>
        public CTypeBBit4424 TypeBBit4424 
        {
            get 
            { 
                return _typeBit4_424 ?? (_typeBit4_424 = new CTypeBBit4424(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 4 848.
        /// </summary>
        /// <value>
        /// The type B bit 4 848.
        /// </value>
        public CTypeBBit4848 TypeBBit4848 
        {
            get 
            { 
                return _typeBit4_848 ?? (_typeBit4_848 = new CTypeBBit4848(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 5 106.
        /// </summary>
        /// <value>
        /// The type B bit 5 106.
        /// </value>
        public CTypeBBit5106 TypeBBit5106 
        {
            get 
            { 
                return _typeBit5_106 ?? (_typeBit5_106 = new CTypeBBit5106(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 5 212.
        /// </summary>
        /// <value>
        /// The type B bit 5 212.
        /// </value>
        public CTypeBBit5212 TypeBBit5212 
        {
            get 
            { 
                return _typeBit5_212 ?? (_typeBit5_212 = new CTypeBBit5212(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 5 424.
        /// </summary>
        /// <value>
        /// The type B bit 5 424.
        /// </value>
        public CTypeBBit5424 TypeBBit5424 
        {
            get 
            { 
                return _typeBit5_424 ?? (_typeBit5_424 = new CTypeBBit5424(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 5 848.
        /// </summary>
        /// <value>
        /// The type B bit 5 848.
        /// </value>
        public CTypeBBit5848 TypeBBit5848 
        {
            get 
            { 
                return _typeBit5_848 ?? (_typeBit5_848 = new CTypeBBit5848(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 6 106.
        /// </summary>
        /// <value>
        /// The type B bit 6 106.
        /// </value>
        public CTypeBBit6106 TypeBBit6106 
        {
            get 
            { 
                return _typeBit6_106 ?? (_typeBit6_106 = new CTypeBBit6106(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 6 212.
        /// </summary>
        /// <value>
        /// The type B bit 6 212.
        /// </value>
        public CTypeBBit6212 TypeBBit6212 
        {
            get 
            { 
                return _typeBit6_212 ?? (_typeBit6_212 = new CTypeBBit6212(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 6 424.
        /// </summary>
        /// <value>
        /// The type B bit 6 424.
        /// </value>
        public CTypeBBit6424 TypeBBit6424 
        {
            get 
            { 
                return _typeBit6_424 ?? (_typeBit6_424 = new CTypeBBit6424(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 6 848.
        /// </summary>
        /// <value>
        /// The type B bit 6 848.
        /// </value>
        public CTypeBBit6848 TypeBBit6848 
        {
            get 
            { 
                return _typeBit6_848 ?? (_typeBit6_848 = new CTypeBBit6848(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 7 106.
        /// </summary>
        /// <value>
        /// The type B bit 7 106.
        /// </value>
        public CTypeBBit7106 TypeBBit7106 
        {
            get 
            { 
                return _typeBit7_106 ?? (_typeBit7_106 = new CTypeBBit7106(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 7 212.
        /// </summary>
        /// <value>
        /// The type B bit 7 212.
        /// </value>
        public CTypeBBit7212 TypeBBit7212 
        {
            get 
            { 
                return _typeBit7_212 ?? (_typeBit7_212 = new CTypeBBit7212(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 7 424.
        /// </summary>
        /// <value>
        /// The type B bit 7 424.
        /// </value>
        public CTypeBBit7424 TypeBBit7424 
        {
            get 
            { 
                return _typeBit7_424 ?? (_typeBit7_424 = new CTypeBBit7424(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B bit 7 848.
        /// </summary>
        /// <value>
        /// The type B bit 7 848.
        /// </value>
        public CTypeBBit7848 TypeBBit7848 
        {
            get 
            { 
                return _typeBit7_848 ?? (_typeBit7_848 = new CTypeBBit7848(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Stop Bit 106.
        /// </summary>
        /// <value>
        /// The type B Sof Stop Bit 106.
        /// </value>
        public CTypeBStopBit106 TypeBSofStopBit106 
        {
            get 
            { 
                return _typeBStopBit106 ?? (_typeBStopBit106 = new CTypeBStopBit106(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Stop Bit 212.
        /// </summary>
        /// <value>
        /// The type B Sof Stop Bit 212.
        /// </value>
        public CTypeBStopBit212 TypeBSofStopBit212 
        {
            get 
            { 
                return _typeBStopBit212 ?? (_typeBStopBit212 = new CTypeBStopBit212(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Stop Bit 424.
        /// </summary>
        /// <value>
        /// The type B Sof Stop Bit 424.
        /// </value>
        public CTypeBStopBit424 TypeBSofStopBit424 
        {
            get 
            { 
                return _typeBStopBit424 ?? (_typeBStopBit424 = new CTypeBStopBit424(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Stop Bit 848.
        /// </summary>
        /// <value>
        /// The type B Sof Stop Bit 848.
        /// </value>
        public CTypeBStopBit848 TypeBSofStopBit848 
        {
            get 
            { 
                return _typeBStopBit848 ?? (_typeBStopBit848 = new CTypeBStopBit848(_coupler, TypeBBitMaxi, TypeBBitMini, TypeBBitStep, TypeBBit848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Egt 106.
        /// </summary>
        /// <value>
        /// The type B Sof Egt 106.
        /// </value>
        public CTypeBEgt106 TypeBSofEgt106 
        {
            get 
            { 
                // The EGT defaults use the same 128/64/32/16 halving as the bit settings, but the
                // range goes up to 32767 instead of 255.
                return _typeBEgt106 ?? (_typeBEgt106 = new CTypeBEgt106(_coupler, TypeBEgtMaxi, TypeBEgtMini, TypeBEgtStep, TypeBEgt106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Egt 212.
        /// </summary>
        /// <value>
        /// The type B Sof Egt 212.
        /// </value>
        public CTypeBEgt212 TypeBSofEgt212 
        {
            get 
            { 
                return _typeBEgt212 ?? (_typeBEgt212 = new CTypeBEgt212(_coupler, TypeBEgtMaxi, TypeBEgtMini, TypeBEgtStep, TypeBEgt212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Egt 424.
        /// </summary>
        /// <value>
        /// The type B Sof Egt 424.
        /// </value>
        public CTypeBEgt424 TypeBSofEgt424 
        {
            get 
            { 
                return _typeBEgt424 ?? (_typeBEgt424 = new CTypeBEgt424(_coupler, TypeBEgtMaxi, TypeBEgtMini, TypeBEgtStep, TypeBEgt424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Egt 848.
        /// </summary>
        /// <value>
        /// The type B Sof Egt 848.
        /// </value>
        public CTypeBEgt848 TypeBSofEgt848 
        {
            get 
            { 
                return _typeBEgt848 ?? (_typeBEgt848 = new CTypeBEgt848(_coupler, TypeBEgtMaxi, TypeBEgtMini, TypeBEgtStep, TypeBEgt848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Eof 106.
        /// </summary>
        /// <value>
        /// The type B Sof Eof 106.
        /// </value>
        public CTypeBEof106 TypeBSofEof106 
        {
            get 
            { 
                // The EOF defaults mirror the SOF low defaults: 1280, 640, 320, 160.
                return _typeBEof106 ?? (_typeBEof106 = new CTypeBEof106(_coupler, TypeBEofMaxi, TypeBEofMini, TypeBEofStep, TypeBEof106Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Eof 212.
        /// </summary>
        /// <value>
        /// The type B Sof Eof 212.
        /// </value>
        public CTypeBEof212 TypeBSofEof212 
        {
            get 
            { 
                return _typeBEof212 ?? (_typeBEof212 = new CTypeBEof212(_coupler, TypeBEofMaxi, TypeBEofMini, TypeBEofStep, TypeBEof212Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Eof 424.
        /// </summary>
        /// <value>
        /// The type B Sof Eof 424.
        /// </value>
        public CTypeBEof424 TypeBSofEof424 
        {
            get 
            { 
                return _typeBEof424 ?? (_typeBEof424 = new CTypeBEof424(_coupler, TypeBEofMaxi, TypeBEofMini, TypeBEofStep, TypeBEof424Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the type B Sof Eof 848.
        /// </summary>
        /// <value>
        /// The type B Sof Eof 848.
        /// </value>
        public CTypeBEof848 TypeBSofEof848 
        {
            get 
            { 
                return _typeBEof848 ?? (_typeBEof848 = new CTypeBEof848(_coupler, TypeBEofMaxi, TypeBEofMini, TypeBEofStep, TypeBEof848Default, _typeBConfig)); 
            }
        }

        /// <summary>
        /// Gets the Vicinity pause.
        /// </summary>
        /// <value>
        /// The Vicinity pause.
        /// </value>
        public CVicinityPause VicinityPause 
        {
            get 
            { 
                // The vicinity pause defaults to its maximum of 9440. Its minimum is 500, in steps
                // of 1.
                return _vicinityPause ?? (_vicinityPause = new CVicinityPause(_coupler, TypeVicinityPauseMaxi, TypeVicinityPauseMini, TypeVicinityPauseStep, TypeVicinityPauseDefault, _vicinityConfig)); 
            }
        }

        #endregion //Public properties

        #region Private method
        /// <summary>
        /// Function gets the EMD Handling values.
        /// </summary>
        /// <returns></returns>
        private static CExtendedDictionary<string, int> GetEMDHandlingValues()
        {
            // Keys are display labels; the values 0 and 1 are the bool-to-int conversions that the
            // EmdHandling default also uses.
            return new CExtendedDictionary<string, int>
                       {
                           {"No", Convert.ToInt32(false)},
                           {"Yes", Convert.ToInt32(true)}
                       };
        }

        /// <summary>
        /// Function gets the separated Rx values.
        /// </summary>
        /// <returns></returns>
        private static CExtendedDictionary<string, int> GetSeparatedValues()
        {
            return new CExtendedDictionary<string, int>
                                     { 
                                         {"Deactivated", 1}, 
                                         {"Activated", 2}
                                     };
        }

		private static CExtendedDictionary<string, int> GetLoadValues(IEnumerable<ELoadAntennaNfc> availableLoads)
		{
            // If the antenna offers no loads, the dictionary stays empty; LoadAntennaNfc treats
            // that as "function not available".
            var eLoadAntennaNfcs = new CExtendedDictionary<string, int>();
            foreach (var value in availableLoads)
            {
                // Each key is the enum's display name and each value its integer code. Two loads
                // with the same name would collide here, with the outcome depending on
                // CExtendedDictionary.Add.
                eLoadAntennaNfcs.Add(value.Name(), (int)value);
            }
		    return eLoadAntennaNfcs;
		}

        /// <summary>
        /// Function gets the FWT mode values.
        /// </summary>
        /// <returns></returns>
        private static CExtendedDictionary<string, int> GetFwtModeValues()
        {
            return new CExtendedDictionary<string, int>
                                     { 
                                         {"ISO 14443", 0}, 
                                         {"Fixed", 1}
                                     };
        }

        /// <summary>
        /// Function gets the impedance AnalogIn values.
        /// </summary>
        /// <returns></returns>
        private static CExtendedDictionary<string, int> GetImpedanceAnalogInValues()
        {
            return new CExtendedDictionary<string, int>
                                     { 
                                         {AnalogInImedanceHelper.GetName(EAnalogInImpedance.UltraLow50), (int)EAnalogInImpedance.UltraLow50},
                                         {AnalogInImedanceHelper.GetName(EAnalogInImpedance.High), (int)EAnalogInImpedance.High}
                                     };
        }
        #endregion
    }
}

/*
 * Supplies one coupler type's physical contact parameters: supply voltage, clock, voltage levels,
 * pull-ups, edge timings and SWP settings, each tied to a contact pin from C1 to C8. Each public
 * property builds its parameter object on first read from the constants and value tables below,
 * stores it in a private field and returns that same object afterwards, so settings held in it
 * last as long as this instance. Every parameter gets the constructor's coupler and a one-element
 * pin array naming its contact. Only the C6 rise and fall times read the coupler while being
 * built, picking a threshold set from the daughter-board driver version.
 */
using System.Collections.Generic;
using DALDETIA.Config;
using DALDETIA.Config.PhysicalParameter;
using DALDETIA.Tools;

namespace DALDETIA.Coupler
{
	/// <summary>
	/// Holds no state beyond the coupler, the pin arrays, the threshold arrays and the cached
	/// parameter objects. Nothing here clears a cache, so a parameter built once is reused until
	/// this instance is discarded.
	/// </summary>
	internal class CTC3PhysicalParams : CContactPhysicalParams
	{

		#region Constants

		/// <summary>
		/// Each setting below is a group of maximum, minimum, step and default. Every constructor
		/// call passes them in that order. Keep that order when adding a group: they are plain ints
		/// passed by position, so a swap still compiles.
		/// </summary>
		private const int VccMaxi = 10000;
		private const int VccMini = 0;
		private const int VccStep = 5;
		private const int VccDefault = 5000;

		private const int FreqMaxi = 20000000;
		private const int FreqMini = 20000;
		private const int FreqStep = 10000;
		private const int FreqDefault = 5000000;

		private const int VolMaxi = 5000;
		private const int VolMini = -2000;
		private const int VolStep = 5;
		private const int VolDefault = 0;

		private const int VohMaxi = 7000;
		private const int VohMini = 0;
		private const int VohStep = 5;
		private const int VohDefault = 5000;
		/// <summary>
		/// Used only for C6, by VolVohC6 and VohC6. 1800 is 36 percent of VccDefault (5000), which
		/// matches the 36 passed as the C6 Voh level.
		/// </summary>
		private const int VohC6Default = 1800;

		private const int VilMaxi = 5000;
		private const int VilMini = 0;
		private const int VilStep = 5;
		/// <summary>
		/// 540 and 1260 are 10.8 and 25.2 percent of VccDefault (5000). VilVih passes those same
		/// two figures, rounded, as its level arguments.
		/// </summary>
		private const int VilDefault = 540;

		private const int VihMaxi = 6800;
		private const int VihMini = 0;
		private const int VihStep = 5;
		private const int VihDefault = 1260;

		private const int PuVoltMaxi = 7000;
		private const int PuVoltMini = 0;
		private const int PuVoltStep = 5;
		private const int PuVoltDefault = 5000;

		private const int DutyCycleMaxi = 70;
		private const int DutyCycleMini = 30;
		private const int DutyCycleStep = 1;
		private const int DutyCycleDefault = 50;

		private const int RiseFallTimeC1Maxi = 3000000;
		private const int RiseFallTimeC1Mini = 20;
		private const int RiseFallTimeC1Step = 20;
		private const int RiseFallTimeC1Default = 10000;

		private const int RiseFallTimeC2Maxi = 500000;
		private const int RiseFallTimeC2Mini = 10;
		private const int RiseFallTimeC2Step = 10;
		private const int RiseFallTimeC2Default = 10;

		private const int RiseFallTimeC3Maxi = 5000;
		private const int RiseFallTimeC3Mini = 10;
		private const int RiseFallTimeC3Step = 10;
		private const int RiseFallTimeC3Default = 10;

		private const int RiseFallTimeC4Maxi = 5000;
		private const int RiseFallTimeC4Mini = 10;
		private const int RiseFallTimeC4Step = 10;
		private const int RiseFallTimeC4Default = 10;

		private const int RiseFallTimeC6Maxi = 5000;
		private const int RiseFallTimeC6Mini = 10;
		private const int RiseFallTimeC6Step = 10;
		private const int RiseFallTimeC6Default = 10;

		private const int RiseFallTimeC7Maxi = 5000;
		private const int RiseFallTimeC7Mini = 10;
		private const int RiseFallTimeC7Step = 10;
		private const int RiseFallTimeC7Default = 10;

		private const int RiseFallTimeC8Maxi = 5000; 
		private const int RiseFallTimeC8Mini = 10; 
		private const int RiseFallTimeC8Step = 10; 
		private const int RiseFallTimeC8Default = 10; 

		/// <summary>
		/// Each default equals an int value in its table at the end of the class.
		/// ClockSourceDefault 1 is "Internal", StandardDefault 0 is "ISO" and
		/// MeasurementModeDefault 1 is "All Measurements".
		/// </summary>
		private const int ClockSourceDefault = 1;
		private const int StandardDefault = 0;
		private const int MeasurementModeDefault = 1;

		/// <summary>
		/// Threshold arrays for edge timings. Each pin's array instance goes to both its CRiseTime
		/// and its CFallTime, so the two share it. C2 has three entries and the others one; C1
		/// passes none.
		/// </summary>
		private readonly int[] _riseFallTimeC2Threhsold = new []{ 200, 5000, 50000 };
		private readonly int[] _riseFallTimeC3Threhsold = new []{ 200 };
		private readonly int[] _riseFallTimeC4Threhsold = new []{ 200 };
		/// <summary>
		/// C6 has two candidate sets. RiseTimeC6 and FallTimeC6 choose between them by the
		/// daughter-board driver version.
		/// </summary>
		private readonly int[] _riseFallTimeC6ThrehsoldOld = new [] { 200 };
		private readonly int[] _riseFallTimeC6Threhsold = new [] { 300 };
		private readonly int[] _riseFallTimeC7Threhsold = new []{ 200 };
		private readonly int[] _riseFallTimeC8Threhsold = new []{ 200 };

		private const int PuResC7Default = 20000; // unit= ohm
		private const int PuResC7Maxi = 50000;
		private const int PuResC7Mini = 5000;
		private const int PuResC7Step = 1000;
		/// <summary>
		/// Only the C7 pull-up gets this flag, together with the range constants above. C4 and C8
		/// get just their preset table and PuResC4C8Default.
		/// </summary>
		private const bool PuResC7CustomValue = true;
		/// <summary>
		/// 1500 equals the "1.5 kΩ" entry of GetPullUpResistorC4C8, so that entry is the default
		/// for both C4 and C8.
		/// </summary>
		private const int PuResC4C8Default = 1500;
		/// <summary>
		/// The SWP current, baud rate and duty-cycle groups feed the three SWP parameters, all on
		/// pin C6.
		/// </summary>
		private const int SWPCurrentMaxi = 1100000;
		private const int SWPCurrentMini = 1;
		private const int SWPStep = 10;
		private const int SWPCurrentDefault = 300000;

		private const int SWPBaudrateMaxi = 4100000;
		private const int SWPBaudrateMini = 49000;
		private const int SWPBaudrateStep = 1000;
		private const int SWPBaudrateDefault = 212000;

		private const int SWPDutycycleMaxi = 50;
		private const int SWPDutycycleMini = 5;
		private const int SWPDutycycleStep = 5;
		private const int SWPDutycycleDefault = 25;

		#endregion

		#region Implementation of IPhysicalParameters

		/// <summary>
		/// Passed to every parameter object. The C6 rise and fall getters also read its
		/// DaughterBoard, so with a null coupler those two throw on first read.
		/// </summary>
		private readonly ICoupler _coupler;
		internal CTC3PhysicalParams(ICoupler coupler) { _coupler = coupler; }

		/// <summary>
		/// One-element pin arrays. Each instance is shared by every parameter on that pin rather
		/// than built per getter.
		/// </summary>
		private readonly EConfigInterface[] _c1 = { EConfigInterface.PinC1 };
		private readonly EConfigInterface[] _c2 = { EConfigInterface.PinC2 };
		private readonly EConfigInterface[] _c3 = { EConfigInterface.PinC3 };
		private readonly EConfigInterface[] _c4 = { EConfigInterface.PinC4 };
		private readonly EConfigInterface[] _c6 = { EConfigInterface.PinC6 };
		private readonly EConfigInterface[] _c7 = { EConfigInterface.PinC7 };
		private readonly EConfigInterface[] _c8 = { EConfigInterface.PinC8 };

		private CVcc _vcc;
		/// <summary>
		/// The ?? form used by most getters stores the new object and also yields it, so later
		/// reads skip construction. Vcc and DefaultStandard are the parameters on C1.
		/// </summary>
		public CVcc Vcc
		{
			get { return _vcc ?? (_vcc = new CVcc(_coupler, VccMaxi, VccMini, VccStep, VccDefault, _c1)); }
		}

		private CMeasurementMode _measurementMode;
		/// <summary>
		/// On C7, and defaults to value 1, the "All Measurements" entry of
		/// GetMeasurementModeValues.
		/// </summary>
		public CMeasurementMode MeasurementMode
		{
			get
			{
				return _measurementMode ??
					(_measurementMode = new CMeasurementMode(_coupler, GetMeasurementModeValues(), MeasurementModeDefault,
						_c7));
			}
		}

		private CFrequency _frequency;
		/// <summary>
		/// Frequency, DutyCycle and ClockSource all share the C3 pin array.
		/// </summary>
		public CFrequency Frequency
		{
			get { return _frequency ?? (_frequency = new CFrequency(_coupler, FreqMaxi, FreqMini, FreqStep, FreqDefault, _c3)); }
		}

		private CDutyCycle _dutyCycle;
		public CDutyCycle DutyCycle
		{
			get
			{
				return _dutyCycle ??
					(_dutyCycle = new CDutyCycle(_coupler, DutyCycleMaxi, DutyCycleMini, DutyCycleStep, DutyCycleDefault, _c3));
			}
		}

		private CClockSource _clkSource;
		public CClockSource ClockSource
		{
			get
			{
				return _clkSource ?? (_clkSource = new CClockSource(_coupler, GetClockSourceValues(),
					ClockSourceDefault, _c3));
			}
		}

		private CStandardConfig _standardConfig;
		/// <summary>
		/// Backed by _standardConfig and on C1. The default 0 selects "ISO" from
		/// GetStandardConfigValues.
		/// </summary>
		public CStandardConfig DefaultStandard
		{
			get
			{
				return _standardConfig ?? (_standardConfig = new CStandardConfig(_coupler,
					GetStandardConfigValues(), StandardDefault, _c1));
			}
		}

		private CVolVoh _volVohC2;
		/// <summary>
		/// VolVohC2, C3, C4, C7 and C8 are built the same way apart from the pin array; only C6
		/// differs. Each getter builds its own unit and list, so no two pins share a
		/// CParameterValue.
		/// </summary>
		public CVolVoh VolVohC2
		{
			get
			{
				if (_volVohC2 == null)
				{
					// The last argument of each CParameterValue is the level in the chosen unit.
					// Here that is 0 for Vol and 100 for Voh, in percent of Vcc.
					var unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					// The list holds Vol then Voh. VohDefault 5000 is 100 percent of VccDefault
					// 5000, in line with the level argument 100.
					var voltages = new List<CParameterValue>
					{ 
						new CParameterValue(VolMaxi, VolMini, VolStep , VolDefault, CResourcesWrapper.EPP_Vol, unit,0),
						new CParameterValue(VohMaxi, VohMini, VohStep , VohDefault, CResources.EPP_Voh, unit,100)
					};
					_volVohC2 = new CVolVoh(_coupler, voltages, _c2);
				}
				return _volVohC2;
			}
		}

	    private CVolVoh _volVohC3;
		public CVolVoh VolVohC3
		{
			get
			{
				if (_volVohC3 == null)
				{
					var unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					var voltages = new List<CParameterValue>
				    { 
						new CParameterValue(VolMaxi, VolMini, VolStep , VolDefault, CResourcesWrapper.EPP_Vol, unit,0),
						new CParameterValue(VohMaxi, VohMini, VohStep , VohDefault, CResources.EPP_Voh, unit,100)
					};
					_volVohC3 = new CVolVoh(_coupler,voltages , _c3);
				}
				return _volVohC3;
			}
		}

	    private CVolVoh _volVohC4;
		public CVolVoh VolVohC4
		{
			get
			{
				if (_volVohC4 == null)
				{
					var unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					var voltages = new List<CParameterValue>
				    { 
						new CParameterValue(VolMaxi, VolMini, VolStep , VolDefault, CResourcesWrapper.EPP_Vol, unit,0),
						new CParameterValue(VohMaxi, VohMini, VohStep , VohDefault, CResources.EPP_Voh, unit,100)
					};
					_volVohC4 = new CVolVoh(_coupler,voltages , _c4);
				}
				return _volVohC4;
			}
		}

	    private CVolVoh _volVohC6;
		public CVolVoh VolVohC6
		{
			get
			{
				if (_volVohC6 == null)
				{
					// Unlike the other pins, the C6 high level is a lower percent of Vcc.
					// The last argument is 36 where the others use 100, and the Voh default is
					// VohC6Default instead of VohDefault.
					var unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					var voltages = new List<CParameterValue>
				    { 
						new CParameterValue(VolMaxi, VolMini, VolStep , VolDefault, CResourcesWrapper.EPP_Vol, unit,0),
						new CParameterValue(VohMaxi, VohMini, VohStep , VohC6Default, CResources.EPP_Voh, unit,36)
					};
					_volVohC6 = new CVolVoh(_coupler,voltages , _c6);
				}
				return _volVohC6;
			}
		}

	    private CVolVoh _volVohC7;
		public CVolVoh VolVohC7
		{
			get
			{
				if (_volVohC7 == null)
				{
					var unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					var voltages = new List<CParameterValue>
				    { 
						new CParameterValue(VolMaxi, VolMini, VolStep , VolDefault, CResourcesWrapper.EPP_Vol, unit,0),
						new CParameterValue(VohMaxi, VohMini, VohStep , VohDefault, CResources.EPP_Voh, unit,100)
					};
					_volVohC7 = new CVolVoh(_coupler,voltages , _c7);
				}
				return _volVohC7;
			}
		}

	    private CVolVoh _volVohC8;
		public CVolVoh VolVohC8
		{
			get
			{
				if (_volVohC8 == null)
				{
					var unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					var voltages = new List<CParameterValue>
				    { 
						new CParameterValue(VolMaxi, VolMini, VolStep , VolDefault, CResourcesWrapper.EPP_Vol, unit,0),
						new CParameterValue(VohMaxi, VohMini, VohStep , VohDefault, CResources.EPP_Voh, unit,100)
					};
					_volVohC8 = new CVolVoh(_coupler,voltages , _c8);
				}
				return _volVohC8;
			}
		}

		/// <summary>
		/// Single-level getters kept beside the combined VolVoh ones. Each also sets Obsolete =
		/// true on the object it creates, on top of the attribute, which makes compiled callers
		/// warn. They are cached in their own fields, so they are separate objects from those
		/// VolVohC2 and its siblings return.
		/// </summary>
		private CVoh _vohC2;
		[System.Obsolete()]
		public CVoh VohC2
		{
			get
			{
				return _vohC2 ??
					(_vohC2 =
						new CVoh(_coupler, VohMaxi, VohMini, VohStep, VohDefault, _c2) {Obsolete = true});
			}
		}

		private CVoh _vohC3;
		[System.Obsolete()]
		public CVoh VohC3
		{
			get
			{
				return _vohC3 ??
					(_vohC3 =
						new CVoh(_coupler, VohMaxi, VohMini, VohStep, VohDefault, _c3) {Obsolete = true});
			}
		}

		private CVoh _vohC4;
		[System.Obsolete()]
		public CVoh VohC4
		{
			get
			{
				return _vohC4 ??
					(_vohC4 =
						new CVoh(_coupler, VohMaxi, VohMini, VohStep, VohDefault, _c4) {Obsolete = true});
			}
		}

		/// <summary>
		/// Uses VohC6Default, as VolVohC6 does, so both C6 Voh objects start from 1800.
		/// </summary>
		private CVoh _vohC6;
		[System.Obsolete()]
		public CVoh VohC6
		{
			get
			{
				return _vohC6 ?? (_vohC6 = new CVoh(_coupler, VohMaxi, VohMini, VohStep, VohC6Default, _c6) { Obsolete = true });
			}
		}

		private CVoh _vohC7;
		[System.Obsolete()]
		public CVoh VohC7
		{
			get
			{
				return _vohC7 ??
					(_vohC7 =
						new CVoh(_coupler, VohMaxi, VohMini, VohStep, VohDefault, _c7) {Obsolete = true});
			}
		}

		private CVoh _vohC8;
		[System.Obsolete()]
		public CVoh VohC8
		{
			get
			{
				return _vohC8 ??
					(_vohC8 =
						new CVoh(_coupler, VohMaxi, VohMini, VohStep, VohDefault, _c8) {Obsolete = true});
			}
		}

		/// <summary>
		/// Every obsolete Vol getter, C6 included, uses the same Vol constants; Vol has no
		/// C6-specific default.
		/// </summary>
		private CVol _volC2;
		[System.Obsolete()]
		public CVol VolC2
		{
			get
			{
				return _volC2 ??
					(_volC2 =
						new CVol(_coupler, VolMaxi, VolMini, VolStep, VolDefault, _c2) {Obsolete = true});
			}
		}

		private CVol _volC3;
		[System.Obsolete()]
		public CVol VolC3
		{
			get
			{
				return _volC3 ??
					(_volC3 =
						new CVol(_coupler, VolMaxi, VolMini, VolStep, VolDefault, _c3) {Obsolete = true});
			}
		}

		private CVol _volC4;
		[System.Obsolete()]
		public CVol VolC4
		{
			get
			{
				return _volC4 ??
					(_volC4 =
						new CVol(_coupler, VolMaxi, VolMini, VolStep, VolDefault, _c4) {Obsolete = true});
			}
		}

		private CVol _volC6;
		[System.Obsolete()]
		public CVol VolC6
		{
			get
			{
				return _volC6 ??
					(_volC6 =
						new CVol(_coupler, VolMaxi, VolMini, VolStep, VolDefault, _c6) {Obsolete = true});
			}
		}

		private CVol _volC7;
		[System.Obsolete()]
		public CVol VolC7
		{
			get
			{
				return _volC7 ??
					(_volC7 =
						new CVol(_coupler, VolMaxi, VolMini, VolStep, VolDefault, _c7) {Obsolete = true});
			}
		}

		private CVol _volC8;
		[System.Obsolete()]
		public CVol VolC8
		{
			get
			{
				return _volC8 ??
					(_volC8 =
						new CVol(_coupler, VolMaxi, VolMini, VolStep, VolDefault, _c8) {Obsolete = true});
			}
		}
		
		private CVilVih _vilVih;
		/// <summary>
		/// Both levels apply to C7. Math.Round(10.8) gives 11 and Math.Round(25.2) gives 25, so the
		/// level arguments are 11 and 25 percent, while the defaults 540 and 1260 are passed
		/// unrounded.
		/// </summary>
		public CVilVih VilVih
		{
			get
			{
				if (_vilVih == null)
				{
					var unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					var voltages = new List<CParameterValue>
				    { 
						new CParameterValue(VilMaxi, VilMini, VilStep , VilDefault, CResources.EPP_Vil, unit,(int) System.Math.Round(10.8)),
						new CParameterValue(VihMaxi, VihMini, VihStep , VihDefault, CResources.EPP_Vih, unit,(int) System.Math.Round(25.2))
					};
					_vilVih = new CVilVih(_coupler, voltages, _c7);
				}
				return _vilVih;
			}
		}

		/// <summary>
		/// The obsolete Vil and Vih getters use the same C7 pin and constants as VilVih but are
		/// separate objects.
		/// </summary>
		private CVil _vil;
		[System.Obsolete()]
		public CVil Vil
		{
			get
			{
				return _vil ?? (_vil = new CVil(_coupler, VilMaxi, VilMini, VilStep, VilDefault, _c7) { Obsolete = true });
			}
		}

		private CVih _vih;
		[System.Obsolete()]
		public CVih Vih
		{
			get
			{
				return _vih ?? (_vih = new CVih(_coupler, VihMaxi, VihMini, VihStep, VihDefault, _c7) { Obsolete = true });
			}
		}

		private CPuResistor _puResC4;
		/// <summary>
		/// C4 and C8 each call GetPullUpResistorC4C8, so each gets its own dictionary with the same
		/// contents.
		/// </summary>
		public CPuResistor PuResistorC4
		{
			get
			{
				return _puResC4 ??
					(_puResC4 =
						new CPuResistor(_coupler, GetPullUpResistorC4C8(), PuResC4C8Default, _c4));
			}
		}

		private CPuResistor _puResC7;
		/// <summary>
		/// Passes the preset table plus a range from 5000 to 50000 in 1000 steps and
		/// PuResC7CustomValue. The default 20000 equals the "20 kΩ" preset.
		/// </summary>
		public CPuResistor PuResistorC7
		{
			get
			{
				return _puResC7 ??
					(_puResC7 =
						new CPuResistor(_coupler, GetPullUpResistorC7(), PuResC7Maxi, PuResC7Mini, PuResC7Step, PuResC7Default, _c7, PuResC7CustomValue));
			}
		}

		private CPuResistor _puResC8;
		public CPuResistor PuResistorC8
		{
			get
			{
				return _puResC8 ??
					(_puResC8 =
						new CPuResistor(_coupler, GetPullUpResistorC4C8(), PuResC4C8Default, _c8));
			}
		}

		private CSwpTreshold _swpTreshold;
		/// <summary>
		/// The three SWP parameters are all bound to C6 and built from the SWP constant groups.
		/// </summary>
		public CSwpTreshold SwpTreshold
		{
			get
			{
				return _swpTreshold ??
					(_swpTreshold =
						new CSwpTreshold(_coupler, SWPCurrentMaxi, SWPCurrentMini, SWPStep, SWPCurrentDefault, _c6));
			}
		}

		private CSwpBaudrateExt _swpBaudrate;
		public CSwpBaudrateExt SwpBaudrate
		{
			get
			{
				return _swpBaudrate ??
					(_swpBaudrate =
						new CSwpBaudrateExt(_coupler, SWPBaudrateMaxi, SWPBaudrateMini, SWPBaudrateStep,
							SWPBaudrateDefault, _c6));
			}
		}

		private CSwpDutyCycle _swpDutyCycle;
		public CSwpDutyCycle SwpDutyCycle
		{
			get
			{
				return _swpDutyCycle ??
					(_swpDutyCycle =
						new CSwpDutyCycle(_coupler, SWPDutycycleMaxi, SWPDutycycleMini, SWPDutycycleStep,
							SWPDutycycleDefault, _c6));
			}
		}

		/// <summary>
		/// The obsolete PullUpVoltage getters and the VohPu getters for the same pin are distinct
		/// cached objects built from the same PuVolt constants.
		/// </summary>
		private CPuVoltage _puVoltageC4;
		[System.Obsolete()]
		public CPuVoltage PullUpVoltageC4
		{
			get
			{
				return _puVoltageC4 ??
					(_puVoltageC4 =
						new CPuVoltage(_coupler, PuVoltMaxi, PuVoltMini, PuVoltStep ,PuVoltDefault , _c4) {Obsolete = true});
			}
		}

		private CVohPu _vohPuC4;
		/// <summary>
		/// Holds a single CParameterValue at level 100. PuVoltDefault 5000 is 100 percent of
		/// VccDefault 5000. C7 and C8 follow the same pattern.
		/// </summary>
		public CVohPu VohPuC4
		{
			get
			{
				if (_vohPuC4 == null)
				{
					var unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					var voltages = new List<CParameterValue>
				    { 
						new CParameterValue(PuVoltMaxi, PuVoltMini, PuVoltStep , PuVoltDefault , CResources.PullUpVoltage, unit,100)
					};
					_vohPuC4 = new CVohPu(_coupler,voltages , _c4);
				}
				return _vohPuC4;
			}
		}

		private CPuVoltage _puVoltageC7;
		[System.Obsolete()]
		public CPuVoltage PullUpVoltageC7
		{
			get
			{
				return _puVoltageC7 ??
					(_puVoltageC7 =
						new CPuVoltage(_coupler, PuVoltMaxi, PuVoltMini, PuVoltStep, PuVoltDefault, _c7) {Obsolete = true});
			}
		}

		private CVohPu _vohPuC7;
		public CVohPu VohPuC7
		{
			get
			{
				if (_vohPuC7 == null)
				{
					var unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					var voltages = new List<CParameterValue>
				    { 
						new CParameterValue(PuVoltMaxi, PuVoltMini, PuVoltStep , PuVoltDefault , CResources.PullUpVoltage, unit,100)
					};
					_vohPuC7 = new CVohPu(_coupler,voltages , _c7);
				}
				return _vohPuC7;
			}
		}

		private CPuVoltage _puVoltageC8;
		[System.Obsolete()]
		public CPuVoltage PullUpVoltageC8
		{
			get
			{
				return _puVoltageC8 ??
					(_puVoltageC8 =
						new CPuVoltage(_coupler, PuVoltMaxi, PuVoltMini, PuVoltStep, PuVoltDefault, _c8) {Obsolete = true});
			}
		}

       private CVohPu _vohPuC8;
		public CVohPu VohPuC8
		{
			get
			{
				if (_vohPuC8 == null)
				{
					var unit = new CUnitVoltage(EVoltageUnit.PercentOfVcc.ToString());
					var voltages = new List<CParameterValue>
				    { 
						new CParameterValue(PuVoltMaxi, PuVoltMini, PuVoltStep , PuVoltDefault , CResources.PullUpVoltage, unit,100)
					};
					_vohPuC8 = new CVohPu(_coupler,voltages , _c8);
				}
				return _vohPuC8;
			}
		}

		private CRiseTime _riseTimeC1;
		/// <summary>
		/// C1 gets the widest range, 20 to 3000000 in steps of 20, and no threshold array; the C1
		/// rise and fall times both use these constants.
		/// </summary>
		public CRiseTime RiseTimeC1
		{
			get
			{
				return _riseTimeC1 ??
					(_riseTimeC1 =
						new CRiseTime(_coupler, RiseFallTimeC1Maxi, RiseFallTimeC1Mini, RiseFallTimeC1Step, RiseFallTimeC1Default,
							_c1));
			}
		}

		private CRiseTime _riseTimeC2;
		/// <summary>
		/// C2 is the only pin with a three-entry threshold array and a maximum of 500000. The other
		/// pins stop at 5000.
		/// </summary>
		public CRiseTime RiseTimeC2
		{
			get
			{
				return _riseTimeC2 ??
					(_riseTimeC2 =
						new CRiseTime(_coupler, RiseFallTimeC2Maxi, RiseFallTimeC2Mini, RiseFallTimeC2Step, RiseFallTimeC2Default,
							_c2, _riseFallTimeC2Threhsold));
			}
		}

		private CRiseTime _riseTimeC3;
		public CRiseTime RiseTimeC3
		{
			get
			{
				return _riseTimeC3 ??
					(_riseTimeC3 =
						new CRiseTime(_coupler, RiseFallTimeC3Maxi, RiseFallTimeC3Mini, RiseFallTimeC3Step, RiseFallTimeC3Default,
							_c3, _riseFallTimeC3Threhsold));
			}
		}

		private CRiseTime _riseTimeC4;
		public CRiseTime RiseTimeC4
		{
			get
			{
				return _riseTimeC4 ??
					(_riseTimeC4 =
						new CRiseTime(_coupler, RiseFallTimeC4Maxi, RiseFallTimeC4Mini, RiseFallTimeC4Step, RiseFallTimeC4Default,
							_c4, _riseFallTimeC4Threhsold));
			}
		}

		private CRiseTime _riseTimeC6;
		/// <summary>
		/// Picks the threshold set once, on first read, and caches it, so attaching or changing a
		/// daughter board later has no effect. A null DaughterBoard, or a DriverVersion at or above
		/// "1.10", gives {300}; otherwise {200}. The comparison is ordinal, character by character,
		/// not numeric: "1.10" and "1.11" give 300, "1.05" gives 200. A null DriverVersion sorts
		/// below any string and gives 200; a null Version throws.
		/// </summary>
		public CRiseTime RiseTimeC6
		{
			get
			{
				if(_riseTimeC6 == null)
				{
					if (_coupler.DaughterBoard == null || string.Compare(_coupler.DaughterBoard.Version.DriverVersion, "1.10", System.StringComparison.Ordinal) >= 0)
					{
						_riseTimeC6 = new CRiseTime(_coupler, RiseFallTimeC6Maxi, RiseFallTimeC6Mini, RiseFallTimeC6Step, RiseFallTimeC6Default, _c6, _riseFallTimeC6Threhsold);
					}
					else
					{
						_riseTimeC6 = new CRiseTime(_coupler, RiseFallTimeC6Maxi, RiseFallTimeC6Mini, RiseFallTimeC6Step, RiseFallTimeC6Default, _c6, _riseFallTimeC6ThrehsoldOld);
					}
				}
				return _riseTimeC6;
			}
		}

		private CRiseTime _riseTimeC7;
		public CRiseTime RiseTimeC7
		{
			get
			{
				return _riseTimeC7 ??
					(_riseTimeC7 =
						new CRiseTime(_coupler, RiseFallTimeC7Maxi, RiseFallTimeC7Mini, RiseFallTimeC7Step, RiseFallTimeC7Default,
							_c7, _riseFallTimeC7Threhsold));
			}
		}

		private CRiseTime _riseTimeC8;
		public CRiseTime RiseTimeC8
		{
			get
			{
				return _riseTimeC8 ??
					(_riseTimeC8 =
						new CRiseTime(_coupler, RiseFallTimeC8Maxi, RiseFallTimeC8Mini, RiseFallTimeC8Step, RiseFallTimeC8Default,
							_c8, _riseFallTimeC8Threhsold));
			}
		}


		/// <summary>
		/// Fall times reuse each pin's rise-time constants and threshold array, so changing one
		/// constant group changes both edges.
		/// </summary>
		private CFallTime _fallTimeC1;
		public CFallTime FallTimeC1
		{
			get
			{
				return _fallTimeC1 ??
					(_fallTimeC1 =
						new CFallTime(_coupler, RiseFallTimeC1Maxi, RiseFallTimeC1Mini, RiseFallTimeC1Step, RiseFallTimeC1Default,
							_c1));
			}
		}

		private CFallTime _fallTimeC2;
		public CFallTime FallTimeC2
		{
			get
			{
				return _fallTimeC2 ??
					(_fallTimeC2 =
						new CFallTime(_coupler, RiseFallTimeC2Maxi, RiseFallTimeC2Mini, RiseFallTimeC2Step, RiseFallTimeC2Default,
							_c2, _riseFallTimeC2Threhsold));
			}
		}

		private CFallTime _fallTimeC3;
		public CFallTime FallTimeC3
		{
			get
			{
				return _fallTimeC3 ??
					(_fallTimeC3 =
						new CFallTime(_coupler, RiseFallTimeC3Maxi, RiseFallTimeC3Mini, RiseFallTimeC3Step, RiseFallTimeC3Default,
							_c3, _riseFallTimeC3Threhsold));
			}
		}

		private CFallTime _fallTimeC4;
		public CFallTime FallTimeC4
		{
			get
			{
				return _fallTimeC4 ??
					(_fallTimeC4 =
						new CFallTime(_coupler, RiseFallTimeC4Maxi, RiseFallTimeC4Mini, RiseFallTimeC4Step, RiseFallTimeC4Default,
							_c4, _riseFallTimeC4Threhsold));
			}
		}

		private CFallTime _fallTimeC6;
		/// <summary>
		/// Same version check as RiseTimeC6. Keep the two in step, or the C6 rise and fall times
		/// could get different threshold sets.
		/// </summary>
		public CFallTime FallTimeC6
		{
			get
			{
				if (_fallTimeC6 == null)
				{
					if (_coupler.DaughterBoard == null || string.Compare(_coupler.DaughterBoard.Version.DriverVersion, "1.10", System.StringComparison.Ordinal) >= 0)
					{
						_fallTimeC6 = new CFallTime(_coupler, RiseFallTimeC6Maxi, RiseFallTimeC6Mini, RiseFallTimeC6Step, RiseFallTimeC6Default, _c6, _riseFallTimeC6Threhsold);
					}
					else
					{
						_fallTimeC6 = new CFallTime(_coupler, RiseFallTimeC6Maxi, RiseFallTimeC6Mini, RiseFallTimeC6Step, RiseFallTimeC6Default, _c6, _riseFallTimeC6ThrehsoldOld);
					}
				}
				return _fallTimeC6;
			}
		}

		private CFallTime _fallTimeC7;
		public CFallTime FallTimeC7
		{
			get
			{
				return _fallTimeC7 ??
					(_fallTimeC7 =
						new CFallTime(_coupler, RiseFallTimeC7Maxi, RiseFallTimeC7Mini, RiseFallTimeC7Step, RiseFallTimeC7Default,
							_c7, _riseFallTimeC7Threhsold));
			}
		}

		private CFallTime _fallTimeC8;
		public CFallTime FallTimeC8
		{
			get
			{
				return _fallTimeC8 ??
					(_fallTimeC8 =
						new CFallTime(_coupler, RiseFallTimeC8Maxi, RiseFallTimeC8Mini, RiseFallTimeC8Step, RiseFallTimeC8Default,
							_c8, _riseFallTimeC8Threhsold));
			}
		}
		#endregion

		#region Parameters selection

		/// <summary>
		/// Keys are display labels and values are resistances; "None" maps to 1000000. A new
		/// dictionary is built on each call.
		/// </summary>
		private static CExtendedDictionary<string, int> GetPullUpResistorC4C8()
		{
			var resistors = new CExtendedDictionary<string, int>
			{
				{"1.5 kΩ", PuResC4C8Default},
				{"None", 1000000 },
			};

			return resistors;
		}

		/// <summary>
		/// The 5000 and 20000 entries lie inside the C7 range constants, and 20000 equals
		/// PuResC7Default.
		/// </summary>
		private static CExtendedDictionary<string, int> GetPullUpResistorC7()
		{
			var resistors = new CExtendedDictionary<string, int>
			{
				{"5 kΩ", 5000},
				{"20 kΩ", 20000},
				{"None", 1000000},
			};

			return resistors;
		}

		/// <summary>
		/// "Internal" has value 1, matching ClockSourceDefault.
		/// </summary>
		private static CExtendedDictionary<string, int> GetClockSourceValues()
		{
			var clkSource = new CExtendedDictionary<string, int>
			{
				{"Internal", 1},
				{"External", 2},
			};
			return clkSource;
		}

		/// <summary>
		/// "ISO" has value 0, matching StandardDefault. Values here run 0 to 2 in listed order.
		/// </summary>
		private CExtendedDictionary<string, int> GetStandardConfigValues()
		{
			var standard = new CExtendedDictionary<string, int>
			{
				{"ISO", 0},
				{"EMV", 1},
				{"GSM", 2},
			};

			return standard;
		}


		/// <summary>
		/// "All Measurements" is listed first but has value 1, so listed position and value differ
		/// here. MeasurementModeDefault 1 matches the value, not the position.
		/// </summary>
		private static CExtendedDictionary<string, int> GetMeasurementModeValues()
		{
			var trust = new CExtendedDictionary<string, int>
			{
				{"All Measurements", 1},
				{"High Speed Mode", 0},
			};

			return trust;
		}
		#endregion
	}
}

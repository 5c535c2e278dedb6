/*
 * Names every physical setting a configuration interface can expose, grouped in regions for
 * thresholds, clock, timing, pull-up, SWIO, carrier, modulation, SWP and ISO timing. Regions are
 * only for reading: all members share one numbering.
 */
namespace DALDETIA.Config
{
	public enum EPhysicalParameter
	{
		#region Threshold
		/// <summary>
		/// Vcc is the only member with an explicit value; each following member is one more than
		/// the previous, so Vcc is 0, Vih is 6 and Frequency is 7. Inserting a member anywhere
		/// shifts the value of every member after it.
		/// </summary>
		Vcc = 0,
		VilVih,
		VolVoh,
		Vol,
		Voh,
		Vil,
		Vih,
		#endregion Threshold

		#region Clock
		Frequency,
		DutyCycle,
		#endregion Clock

		#region Timing
		RiseTime,
		FallTime,
		#endregion Timing

		#region PullUp
		PullUpResistor,
		PullUpVoltage,
		VohPu,
		#endregion PullUp

		#region SWIO
		ClockSource,
		PullUpVoltageMode,
		#endregion SWIO

		#region Carrier
		CarrierFrequency,
		FieldStrength,
		FieldRiseTime,
		#endregion Carrier

		#region Modulation
		ASKModulationIndex,
		#endregion Modulation

		#region SWP
		SwpTresholdCurrent,
		SwpBaudrate,
    SwpBaudrateExt,
		SwpDutyCycle,
		#endregion

    Ioh,
    Iol,

    MeasurementMode,
    UsbIcSpyMode,
    UsbIcSpyActivate,
    UsbInputVoltage,

		#region ISO
    IsoSensitivity,
    IsoSensitivityV1_04R5,
    IsoSensitivityV1_05R3,

    SpyMode,
    ClockMode,

    VilExt,
    VihExt,

    StandardConfig,

    EmdHandling,

    LoadAntennaNfc,

    //A
    TypeAPause106,
    TypeAPause212,
    TypeAPause424,
    TypeAPause848,

    //B
    TypeBSofLow106,
    TypeBSofLow212,
    TypeBSofLow424,
    TypeBSofLow848,

    /// <summary>
    /// Type B frame timing members repeat in groups of four, suffixed 106, 212, 424 and 848 like
    /// the Speed categories in EPhysicalCategory.
    /// </summary>
    TypeBSofHigh106,
    TypeBSofHigh212,
    TypeBSofHigh424,
    TypeBSofHigh848,
    
    TypeBStartBit106,
    TypeBStartBit212,
    TypeBStartBit424,
    TypeBStartBit848,
    
    TypeBBit0_106,
    TypeBBit0_212,
    TypeBBit0_424,
    TypeBBit0_848,

    TypeBBit1_106,
    TypeBBit1_212,
    TypeBBit1_424,
    TypeBBit1_848,

    TypeBBit2_106,
    TypeBBit2_212,
    TypeBBit2_424,
    TypeBBit2_848,

    TypeBBit3_106,
    TypeBBit3_212,
    TypeBBit3_424,
    TypeBBit3_848,
    
    TypeBBit4_106,
    TypeBBit4_212,
    TypeBBBit4_424,
    TypeBBit4_848,

    TypeBBit5_106,
    TypeBBit5_212,
    TypeBBit5_424,
    TypeBBit5_848,

    TypeBBit6_106,
    TypeBBit6_212,
    TypeBBit6_424,
    TypeBBit6_848,

    TypeBBit7_106,
    TypeBBit7_212,
    TypeBBit7_424,
    TypeBBit7_848,

    TypeBEgt106,
    TypeBEgt212,
    TypeBEgt424,
    TypeBEgt848,

    TypeBStopBit106,
    TypeBStopBit212,
    TypeBStopBit424,
    TypeBStopBit848,

    TypeBEof106,
    TypeBEof212,
    TypeBEof424,
    TypeBEof848,

    //ISO Specific
    SeparatedRxChannel,
    TypeAFwt,
    TypeBFwt,
    TypeFelicaFwt,
    ASKModulationA,
    ASKModulationB,
    ASKModulationFelica,
    #endregion

    TypeAFwtMode,
    TypeBFwtMode,
    ASKModulationVicinity,
    VicinityPause,

    #region AM/AM/AMP Modulation

    ModulationAmplitude,
    ModulationAngle,
    CommunicationChannel,

    #endregion

    StarMode,

    SwpOutputVoltage,

    VolC6,
    VohC6,
    VilC6,
    VihC6,
    SensitivityThreshold,

    #region TypeA PCD config things for NFC
    /// <summary>
    /// The higher Type A pause rates are declared late, so their values do not follow TypeAPause848
    /// directly.
    /// </summary>
    TypeAPause1695,
    TypeAPause3390,
    TypeAPause6780,
    #endregion
    LmaLow,
    LmaHigh,

    ImpedanceRxExtern,
    VilRx
	}
}

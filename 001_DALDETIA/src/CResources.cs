/*
 * Keeps the English text of the physical-parameter user interface in one static class: property
 * labels, category names, tooltips, unit strings, option labels and error or warning messages for
 * contact pins, SWP, clock, RF field, modulation and ISO spy settings. Every member is a public
 * static string field. All of them are set once, in declaration order, when the class is first
 * used, and any code can read or reassign them afterwards. A few fields are built from other
 * strings during that initialisation instead of holding a literal.
 */
namespace DALDETIA
{
    /// <summary>
    /// Provides an access to all GUI ressources.
    /// </summary>
    internal static class CResources
    {
        /// <summary>
        /// These fields are plain values, not readonly. Assigning a new string to one at run time
        /// changes the text for every later reader, while strings already copied elsewhere keep the
        /// old text.
        /// </summary>
        public static string Antenna = "Antenna";
        public static string AskModulation = "ASK Modulation";
        /// <summary>
        /// Bit0 to Bit7 name eight bit positions counted from zero, so Bit7 is the eighth and last.
        /// </summary>
        public static string Bit0 = "Bit 0";
        public static string Bit1 = "Bit 1";
        public static string Bit2 = "Bit 2";
        public static string Bit3 = "Bit 3";
        public static string Bit4 = "Bit 4";
        public static string Bit5 = "Bit 5";
        public static string Bit6 = "Bit 6";
        public static string Bit7 = "Bit 7";
        /// <summary>
        /// The length 10 is written into the message text itself. If the required length of
        /// BitsEtuWidth or BitsSampling changes, both strings must be edited by hand to stay
        /// accurate.
        /// </summary>
        public static string BitsEtuWitdhError = "BitsEtuWidth property must have a length of 10.";
        public static string BitsSamplingError = "BitsSampling property must have a length of 10.";
        /// <summary>
        /// Bt1 carries the same text as Bit1 but is a separate field, so reassigning one leaves the
        /// other unchanged.
        /// </summary>
        public static string Bt1 = "Bit 1";
        public static string CarrierCategory = "Carrier";
        public static string ClockCategory = "Clock";
        public static string ClockSource = "Source";
        public static string ClockSourceToolTip = "Clock source";
        public static string CommandNotRecognized = "This command is not recognized by the device. Use the latest firmware revision.";
        public static string CurrentCategory = "Current";

        /// <summary>
        /// The range labels mix units: the 500 µA, 1.3 mA and 2.5 mA ranges have uA-based field
        /// names and the others have mA names. The 1300uA range is shown rounded to one decimal as
        /// 1.3 mA.
        /// </summary>
        public static string CurrentRange100mA = "100 mA";
        public static string CurrentRange1300uA = "1.3 mA";
        public static string CurrentRange2500uA = "2.5 mA";
        public static string CurrentRange250mA = "250 mA";
        public static string CurrentRange25mA = "25 mA";
        public static string CurrentRange500uA = "500 µA";
        public static string CurrentRange5mA = "5 mA";
        public static string CurrentRangeUnknown = "??";

        public static string DutyCycle = "Duty Cycle";
        public static string DutyCycleToolTip = "Clock duty cycle";
        public static string Egt = "EGT";
        public static string Eof = "EOF";

        #region EPP_ strings
        public static string EPP_ = "";

        /// <summary>
        /// Initialised from AskModulation, which is declared further up, so it picks up "ASK
        /// Modulation". The two fields then hold separate references, and reassigning AskModulation
        /// later does not change this label.
        /// </summary>
        public static string EPP_AskModulation = AskModulation;
        public static string EPP_Bit0106 = "106 Kbit/0";
        public static string EPP_Carrier = "Frequency";
        public static string EPP_Clock = "Clock";
        public static string EPP_DutyCycle = "% Modulation";
        public static string EPP_FallTime = "Fall Time";
        public static string EPP_FieldStrength = "RF Field strength";
        public static string EPP_FiledRiseTime = "RF Field Rise Time";
        public static string EPP_Frequency = "Frequency";
        public static string EPP_Fwt = "FWT";
        /// <summary>
        /// EPP_FwtAMode and EPP_FwtBMode are concatenated once, during type initialisation, with
        /// the TypeAFWT and TypeBFWT members of PhysicalParametersDialog. Later changes to any
        /// source string do not reach them.
        /// </summary>
        public static string EPP_FwtAMode = Fwt + PhysicalParametersDialog.TypeAFWT;
        public static string EPP_FwtBMode = Fwt + PhysicalParametersDialog.TypeBFWT;
        public static string EPP_Ioh = "Ioh";
        public static string EPP_Iol = "Iol";
        public static string EPP_IsoSensitivity = "ISO spy sensitivity";
        /// <summary>
        /// Same text as EPP_IsoSensitivity, but the two fields can be changed independently.
        /// EPP_IsoSensitivityV1_05R3 further down uses different capitalisation.
        /// </summary>
        public static string EPP_IsoSensitivityV1_04R5 = "ISO spy sensitivity";
        public static string EPP_Modulation = "Modulation";
        public static string EPP_ModulationAmplitude = "Amplitude";
        public static string EPP_ModulationAngle = "Angle";
        /// <summary>
        /// There are seven pause labels, one per data rate, and each rate is about twice the
        /// previous one. The three highest are rounded for display: for example, the 1695 field
        /// shows 1.7 Mb/s and the 6780 field shows 6.8 Mb/s.
        /// </summary>
        public static string EPP_Pause106 = "106 Kb/s";
        public static string EPP_Pause212 = "212 Kb/s";
        public static string EPP_Pause424 = "424 Kb/s";
        public static string EPP_Pause848 = "848 Kb/s";
        public static string EPP_Pause1695 = "1.7 Mb/s";
        public static string EPP_Pause3390 = "3.4 Mb/s";
        public static string EPP_Pause6780 = "6.8 Mb/s";
        public static string EPP_PuResistor = "PuResistor";
        public static string EPP_PuVMode = "PuVMode";
        public static string EPP_PuVoltage = "PuVoltage";
        public static string EPP_RiseTime = "RiseTime";
        public static string EPP_SeparatedRx = "Separated Rx";
        public static string EPP_StarMode = "Mode";
        public static string EPP_SwpBaudrate = "SWP baudrate";
        public static string EPP_SwpCurrentTreshold = "SWP current treshold";
        public static string EPP_SwpDutyCycle = "SWP Modulation";
        public static string EPP_SwpOutputVC6 = "C6 output";
        public static string EPP_Vcc = "Vcc";
        public static string EPP_Vih = "Vih";
        /// <summary>
        /// The C6 variants of Vih, Vil, Voh and Vol hold exactly the same text as the plain ones,
        /// so the two sets cannot be told apart on screen by their label alone.
        /// </summary>
        public static string EPP_VihC6 = "Vih";
        public static string EPP_Vil = "Vil";
        public static string EPP_VilC6 = "Vil";
        public static string EPP_Voh = "Voh";
        public static string EPP_VohC6 = "Voh";
        public static string EPP_Vol = "Vol";
        public static string EPP_VolC6 = "Vol";
        #endregion

        public static string FallTime = "Fall Time";
        public static string FallTimeToolTip = "Fall Time";
        public static string Felica = "Type Felica";
        public static string Field = "RF Field";
        public static string FieldRiseTime = "RF Field Rise Time";
        public static string FrameParametersCategory = "Frame Parameters";
        public static string FrameWTParametersCategory = "Frame Waiting Time";
        public static string FrequencyToolTip = "Frequency of the clock";
        public static string Fwt = "FWT";
        /// <summary>
        /// Composite format string with four placeholders, {0} to {3}, for use with string.Format.
        /// For example, string.Format(InvalidParameter, "a", "b", "c", "d") yields "Invalid
        /// parameter on a - b (c d)". Passing fewer than four arguments throws a FormatException.
        /// </summary>
        public static string InvalidParameter = "Invalid parameter on {0} - {1} ({2} {3})";
        
        public static string Ioh = "Ioh";
        public static string IohTooltip = "Current output high";
        public static string Iol = "Iol";
        public static string IolTooltip = "Current output low";
        public static string IsoSensitivity = "ISO Sensitivity";
        public static string LoadAntennaNfc = "Electromagnetic Load";
        public static string LmaLow = "LMA Low State";
        public static string LmaHigh = "LMA High State";
        public static string Millivolt = "mV";

        public static string ModulationCategory = "Modulation";
        public static string Pause = "Pause";
        public static string PauseDurationCategory = "Pause Duration";
        public static string PcdAntenna = "Pcd Antenna";
        public static string PercentVcc = "%Vcc";
        public static string Pin = "Pin";
        public static string PinC1 = "Pin C1";
        public static string PinC2 = "Pin C2";
        public static string PinC3 = "Pin C3";
        public static string PinC4 = "Pin C4";
        public static string PinC5 = "Pin C5";
        public static string PinC6 = "Pin C6";
        public static string PinC7 = "Pin C7";
        public static string PinC8 = "Pin C8";
        /// <summary>
        /// Ends with a space so that text appended to it stays separated. For example, PinToolTip +
        /// PinC6 gives "Click to see the configuration of Pin C6".
        /// </summary>
        public static string PinToolTip = "Click to see the configuration of ";
        public static string PinUnknown = "Pin C?";
        public static string PullUpCategory = "Pull up";
        public static string PullUpResistor = "Resistor";
        public static string PullUpResistorToolTip = "Pull up resistor";
        public static string PullUpVoltage = "Vpu";
        public static string PullUpVoltageMode = "Voltage";
        public static string PullUpVoltageModeToolTip = "Pull up voltage choice";
        public static string PullUpVoltageToolTip = "Pull up specific voltage";
        public static string ResistorCustom = "Custom";
        public static string RiseTime = "Rise Time";
        public static string RiseTimeToolTip = "Rise Time";
        public static string SensitivityThreshold = "Sensitivity";
        public static string SeparatedRx = "Separated Rx";
        public static string SofHigh = "SOF high";
        public static string SofLow = "SOF Low";
        public static string Speed106Category = "Data Rate 106 Kbit/s";
        public static string Speed212Category = "Data Rate 212 Kbit/s";
        public static string Speed424Category = "Data Rate 424 kbit/s";
        public static string Speed848Category = "Data Rate 848 Kbit/s";
        public static string Speed1695Category = "Data Rate 1.7 Mbit/s";
        public static string Speed3390Category = "Data Rate 3.4 Mbit/s";
        public static string Speed6780Category = "Data Rate 6.8 Mbit/s";
        public static string StartBit = "Start Bit";
        public static string StopBit = "Stop Bit";
        public static string SWIOCategory = "SWIO";
        public static string SwpBaudrate = "Baudrate";
        public static string SwpBaudrateExt = "Baudrate Ext";
        public static string SwpBaudrateToolTip = "Change the SWP baudrate";
        public static string SwpDutyCycle = "SWP Modulation";
        public static string SwpModulationToolTip = "Duration of S1 high state for a ‘logic 0’ (Duration of S1 high state for a ‘logic 1’ is calculated automatically via symmetry)";
        public static string SwpTresholdCurrent = "Threshold";
        public static string SwpTresholdCurrentToolTip = "Used to determine the logical value of each bit sent by the card";
        public static string TimingCategory = "Timing";
        public static string TypeA = "Type A";
        public static string TypeB = "Type B";
        public static string VccToolTip = "Supply voltage";
        public static string Vicinity = "Type Vicinity";
        public static string VihC6 = "VihC6";
        public static string VihToolTip = "Voltage input high";
        public static string VilC6 = "VilC6";
        public static string VilToolTip = "Voltage input low";
        public static string VohC6 = "VohC6";
        public static string VohToolTip = "Voltage output high";
        public static string VolC6 = "VolC6";
        public static string VoltageCategory = "Voltage";
        public static string VolToolTip = "Voltage output low";
        public static string CommunicationChannel = "Mode";
        public static string EPP_CommunicationChannel = "Com Channel";
        public static string EPP_IsoSensitivityV1_05R3 = "ISO Spy Sensitivity";
        public static string IsoSensitivityV1_05R3Tip = "Alternative mode has a better immunity to noise but is less efficient for quick cards.";
        public static string EPP_MeasurementMode = "Measurement";
        public static string MeasurementMode = "Measurement";
        /// <summary>
        /// Contains two \n breaks, so the tooltip text wraps at those fixed points.
        /// IsoSensitivityHelp below uses \r\n between its two sentences instead.
        /// </summary>
        public static string MeasurementModeToolTip = "High Speed Mode can be useful to validate measurements without the drawback of high capacitance \n(please note that with High Speed Mode the following functions become unavailable: \nVFORCE, IFORCE, Programmable pullup on I/O).";
        public static string EPP_UsbIcSpyActivate = "USB Mode";
        public static string EPP_UsbIcSpyMode = "Input Voltage";
        public static string EPP_UsbInputVoltage = "UsbVoltage";
        public static string UsbMode = "USB Parameters";
        public static string EPP_StandardConfig = "Standard Config";
        public static string EPP_EMD_Handling = "EMD Handling";
        public static string EmdHandling = "EMD Handling";
        public static string EPP_VolVoh = "Vol/Voh";
        /// <summary>
        /// These two messages state the ordering rules Vol ≤ Voh and Vil ≤ Vih as text only;
        /// nothing in this class checks the values.
        /// </summary>
        public static string MessageVolVohLimitation = "Vol cannot exceed Voh.";
        public static string EPP_VilVih = "Vil/vih";
        public static string MessageVilVihLimitation = "Vil cannot exceed Vih.";
        public static string SpyEventNotAvailable = "Spy Event not available";
        public static string IsoSensitivityHelp = "Lower sensitivity increases card characters detection ratio.\r\nHigher sensitivity increases reader characters detection ration.";
        public static string ImpedanceRxExtern = "Impedance on Analog IN";
        public static string ImpedanceRxExternToolTip = "Select the impedance on Analog IN connector.";      
    }
}

/*
 * Translates configuration enumerations into the display strings held in CResources, and turns a
 * few of those strings back into enum values or enum identifiers. The forward lookups are switches
 * that map each listed value to a resource string. Unlisted values get a fallback that differs by
 * method: an empty string, the enum's own identifier, or an exception. Many parameters share one
 * label, so a physical element name cannot be mapped back to a single parameter. Only the voltage
 * units have reverse lookups, and those work by comparing against the same resource strings the
 * forward methods return. The class holds no state of its own, so the methods can be called in any
 * order.
 */
using System;

namespace DALDETIA.Config
{
    /// <summary>
    /// Static class returning the UI names for the different <see cref="CConfig"/> type specific enumerations.
    /// </summary>
    public static class CNameTools
    {
        #region Configdata specific method

        #region Voltages units

        /// <summary>
        /// Returns the UI name for a specific voltage unit.
        /// </summary>
        /// <param name="voltageUnit">The voltage unit to get the name for.</param>
        /// <returns>The UI name of the specified voltage unit.</returns>
        public static string GetVoltageUnitName(EVoltageUnit voltageUnit)
        {
            // Only MilliVolt and PercentOfVcc have a display name. Any other value, including an
            // integer cast to EVoltageUnit that names no member, reaches the default branch.
            switch (voltageUnit)
            {
                case EVoltageUnit.MilliVolt:
                    return CResources.Millivolt;

                case EVoltageUnit.PercentOfVcc:
                    return CResources.PercentVcc;

                // Unknown units give an empty string rather than an exception, so callers can bind
                // the result straight into a label. GetVoltageUnitEnum does throw for an unmatched
                // string, so the two methods are not symmetric on bad input.
                default:
                    return string.Empty;
            }
        }
        
        /// <summary>
        /// Returns an <see cref="EVoltageUnit"/> enumeration value for the UI string.
        /// </summary>
        /// <param name="voltageUnit">The UI string of the voltage unit.</param>
        /// <exception cref="T:MPModel.Exceptions.CMPException">Thrown when the specified unit is not a valid voltage unit.</exception>
        /// <returns>An <see cref="EVoltageUnit"/> enumeration value.</returns>
        public static EVoltageUnit GetVoltageUnitEnum(string voltageUnit)
        {
            // The reverse lookup calls the forward method instead of reading CResources directly,
            // so both directions always use the same strings. The comparison is ordinal and
            // case-sensitive. If both resource strings were ever equal, MilliVolt would win
            // because it is tested first.
            if (voltageUnit == GetVoltageUnitName(EVoltageUnit.MilliVolt))
                return EVoltageUnit.MilliVolt;

            // Reached only when the input did not equal the MilliVolt name. Example: passing
            // exactly the string that GetVoltageUnitName(EVoltageUnit.PercentOfVcc) returns gives
            // back EVoltageUnit.PercentOfVcc.
            if (voltageUnit == GetVoltageUnitName(EVoltageUnit.PercentOfVcc))
                return EVoltageUnit.PercentOfVcc;

            // Null and any text that matches neither display name end here. The exception carries
            // eInvalidArgument_Failed plus the class and method names, so callers that parse
            // user-entered unit text must be ready to catch CMPException.
            throw new MPModel.Exceptions.CMPException(MPModel.Enums.EErrorCode.eInvalidArgument_Failed, "CNameTools", "GetVoltageUnitEnum");
        }

        #endregion

        #region Physical elements

        /// <summary>
        /// Returns the UI name for the specified <see cref="EPhysicalParameter"/>.
        /// </summary>
        /// <param name="parameterType">The element type to get the name for.</param>
        /// <returns>Returns a string containing the UI name.</returns>
        public static String GetPhysicalElementName(EPhysicalParameter parameterType)
        {
            // The fallback is the enum identifier, so a parameter without a case below still gets
            // a non-empty label. Example: Frequency, Vcc, Vih, Vil, Voh and Vol have no case here,
            // so GetPhysicalElementName(EPhysicalParameter.Frequency) returns "Frequency". A value
            // that names no member falls back to its number as text.
            string returnValue = parameterType.ToString();
            // The mapping is many-to-one: several groups of parameters below share one resource
            // string. A returned name therefore identifies a kind of setting, not a unique
            // parameter, and must not be used as a key to look the parameter up again.
            switch (parameterType)
            {
                case EPhysicalParameter.MeasurementMode:
                    returnValue = CResources.MeasurementMode;
                    break;
              
                // The three USB entries use the EPP_-prefixed resources. A new parameter needs its
                // own resource entry and a case here, or it shows its raw identifier.
                case EPhysicalParameter.UsbIcSpyActivate:
                    returnValue = CResources.EPP_UsbIcSpyActivate;
                    break;
                
                case EPhysicalParameter.UsbIcSpyMode:
                    returnValue = CResources.EPP_UsbIcSpyMode;
                    break;
                
                case EPhysicalParameter.UsbInputVoltage:
                    returnValue = CResources.EPP_UsbInputVoltage;
                    break;

                // Both ISO sensitivity variants show the same label. In GetToolTipDescription only
                // IsoSensitivityV1_05R3 has a tooltip, so the V1_04R5 variant gets an empty one.
                case EPhysicalParameter.IsoSensitivityV1_04R5:
                    returnValue = CResources.IsoSensitivity;
                    break;

                case EPhysicalParameter.IsoSensitivityV1_05R3:
                    returnValue = CResources.IsoSensitivity;
                    break;

                case EPhysicalParameter.ClockSource:
                    returnValue = CResources.ClockSource;
                    break;

                case EPhysicalParameter.DutyCycle:
                    returnValue = CResources.DutyCycle;
                    break;

                case EPhysicalParameter.FallTime:
                    returnValue = CResources.FallTime;
                    break;

                case EPhysicalParameter.PullUpResistor:
                    returnValue = CResources.PullUpResistor;
                    break;

                // VohPu shares the pull-up voltage label. GetToolTipDescription also gives it the
                // pull-up voltage tooltip, so the two are identical in the UI.
                case EPhysicalParameter.PullUpVoltage:
                case EPhysicalParameter.VohPu:
                    returnValue = CResources.PullUpVoltage;
                    break;

                case EPhysicalParameter.PullUpVoltageMode:
                    returnValue = CResources.PullUpVoltageMode;
                    break;

                case EPhysicalParameter.RiseTime:
                    returnValue = CResources.RiseTime;
                    break;

                // The external input thresholds use the EPP_Vih and EPP_Vil resources. Plain Vih
                // and Vil have no case here and fall back to their identifiers.
                case EPhysicalParameter.VihExt:
                    returnValue = CResources.EPP_Vih;
                    break;

                case EPhysicalParameter.VilExt:
                    returnValue = CResources.EPP_Vil;
                    break;

                // Three SWP settings get separate labels. SwpBaudrate and SwpBaudrateExt have
                // different names here but share one tooltip in GetToolTipDescription.
                case EPhysicalParameter.SwpTresholdCurrent:
                    returnValue = CResources.SwpTresholdCurrent;
                    break;

                case EPhysicalParameter.SwpBaudrate:
                    returnValue = CResources.SwpBaudrate;
                    break;

                case EPhysicalParameter.SwpBaudrateExt:
                    returnValue = CResources.SwpBaudrateExt;
                    break;

                case EPhysicalParameter.SwpDutyCycle:
                    returnValue = CResources.SwpDutyCycle;
                    break;

                case EPhysicalParameter.Ioh:
                    returnValue = CResources.Ioh;
                    break;

                case EPhysicalParameter.Iol:
                    returnValue = CResources.Iol;
                    break;
                
                case EPhysicalParameter.SensitivityThreshold:
                    returnValue = CResources.SensitivityThreshold;
                    break;

                case EPhysicalParameter.CommunicationChannel:
                    returnValue = CResources.CommunicationChannel;
                    break;

                // All four ASK modulation variants collapse to one label, so the string alone does
                // not say which variant is being edited.
                case EPhysicalParameter.ASKModulationA:
                case EPhysicalParameter.ASKModulationB:
                case EPhysicalParameter.ASKModulationFelica:
                case EPhysicalParameter.ASKModulationVicinity:
                    returnValue = CResources.AskModulation;
                    break;

                // The carrier frequency uses EPP_Carrier, not FrequencyToolTip's counterpart. The
                // separate Frequency parameter keeps its identifier as its name.
                case EPhysicalParameter.CarrierFrequency:
                    returnValue = CResources.EPP_Carrier;
                    break;

                case EPhysicalParameter.FieldRiseTime:
                    returnValue = CResources.FieldRiseTime;
                    break;

                case EPhysicalParameter.FieldStrength:
                    returnValue = CResources.Field;
                    break;

                // The frame waiting time parameters for Type A, Type B and Felica share a label.
                // Their FwtMode parameters are set to an empty name further down.
                case EPhysicalParameter.TypeAFwt:
                case EPhysicalParameter.TypeBFwt:
                case EPhysicalParameter.TypeFelicaFwt:
                    returnValue = CResources.Fwt;
                    break;

                // Pause durations for every Type A bit rate, plus the vicinity pause, all show the
                // same label. Example: TypeAPause848 and VicinityPause both return
                // CResources.Pause.
                case EPhysicalParameter.TypeAPause106:
                case EPhysicalParameter.TypeAPause212:
                case EPhysicalParameter.TypeAPause424:
                case EPhysicalParameter.TypeAPause848:
                case EPhysicalParameter.VicinityPause:
                case EPhysicalParameter.TypeAPause1695:
                case EPhysicalParameter.TypeAPause3390:
                case EPhysicalParameter.TypeAPause6780:
                    returnValue = CResources.Pause;
                    break;

                // This case, TypeBBBit4_424 with its doubled B, sits apart from the other Bit4
                // cases. It maps to the same Bit4 label as TypeBBit4_106, TypeBBit4_212 and
                // TypeBBit4_848.
                case EPhysicalParameter.TypeBBBit4_424:
                    returnValue = CResources.Bit4;
                    break;

                // The Type B bit cases follow one rule: the digit after "Bit" picks the resource
                // Bit0 to Bit7, and the speed suffix 106, 212, 424 or 848 is dropped. Example:
                // TypeBBit3_212 returns CResources.Bit3.
                case EPhysicalParameter.TypeBBit0_106:
                    returnValue = CResources.Bit0;
                    break;

                case EPhysicalParameter.TypeBBit0_212:
                    returnValue = CResources.Bit0;
                    break;

                case EPhysicalParameter.TypeBBit0_424:
                    returnValue = CResources.Bit0;
                    break;

                case EPhysicalParameter.TypeBBit0_848:
                    returnValue = CResources.Bit0;
                    break;

                case EPhysicalParameter.TypeBBit1_106:
                    returnValue = CResources.Bit1;
                    break;

                case EPhysicalParameter.TypeBBit1_212:
                    returnValue = CResources.Bit1;
                    break;

                case EPhysicalParameter.TypeBBit1_424:
                    returnValue = CResources.Bit1;
                    break;

                case EPhysicalParameter.TypeBBit1_848:
                    returnValue = CResources.Bit1;
                    break;

                case EPhysicalParameter.TypeBBit2_106:
                    returnValue = CResources.Bit2;
                    break;

                case EPhysicalParameter.TypeBBit2_212:
                    returnValue = CResources.Bit2;
                    break;

                case EPhysicalParameter.TypeBBit2_424:
                    returnValue = CResources.Bit2;
                    break;

                case EPhysicalParameter.TypeBBit2_848:
                    returnValue = CResources.Bit2;
                    break;

                case EPhysicalParameter.TypeBBit3_106:
                    returnValue = CResources.Bit3;
                    break;

                case EPhysicalParameter.TypeBBit3_212:
                    returnValue = CResources.Bit3;
                    break;

                case EPhysicalParameter.TypeBBit3_424:
                    returnValue = CResources.Bit3;
                    break;

                case EPhysicalParameter.TypeBBit3_848:
                    returnValue = CResources.Bit3;
                    break;

                // Bit4 at 106, 212 and 848 arrives here. The 424 variant is handled by the
                // TypeBBBit4_424 case above.
                case EPhysicalParameter.TypeBBit4_106:
                    returnValue = CResources.Bit4;
                    break;

                case EPhysicalParameter.TypeBBit4_212:
                    returnValue = CResources.Bit4;
                    break;

                case EPhysicalParameter.TypeBBit4_848:
                    returnValue = CResources.Bit4;
                    break;

                case EPhysicalParameter.TypeBBit5_106:
                    returnValue = CResources.Bit5;
                    break;

                case EPhysicalParameter.TypeBBit5_212:
                    returnValue = CResources.Bit5;
                    break;

                case EPhysicalParameter.TypeBBit5_424:
                    returnValue = CResources.Bit5;
                    break;

                case EPhysicalParameter.TypeBBit5_848:
                    returnValue = CResources.Bit5;
                    break;

                case EPhysicalParameter.TypeBBit6_106:
                    returnValue = CResources.Bit6;
                    break;

                case EPhysicalParameter.TypeBBit6_212:
                    returnValue = CResources.Bit6;
                    break;

                case EPhysicalParameter.TypeBBit6_424:
                    returnValue = CResources.Bit6;
                    break;

                case EPhysicalParameter.TypeBBit6_848:
                    returnValue = CResources.Bit6;
                    break;

                case EPhysicalParameter.TypeBBit7_106:
                    returnValue = CResources.Bit7;
                    break;

                case EPhysicalParameter.TypeBBit7_212:
                    returnValue = CResources.Bit7;
                    break;

                case EPhysicalParameter.TypeBBit7_424:
                    returnValue = CResources.Bit7;
                    break;

                case EPhysicalParameter.TypeBBit7_848:
                    returnValue = CResources.Bit7;
                    break;

                // The Type B frame timing entries (Egt, Eof, SofHigh, SofLow, StartBit, StopBit)
                // follow the same rule as the bits. Each name ignores the speed suffix, so all
                // four speeds of one timing show identical text.
                case EPhysicalParameter.TypeBEgt106:
                    returnValue = CResources.Egt;
                    break;

                case EPhysicalParameter.TypeBEgt212:
                    returnValue = CResources.Egt;
                    break;

                case EPhysicalParameter.TypeBEgt424:
                    returnValue = CResources.Egt;
                    break;

                case EPhysicalParameter.TypeBEgt848:
                    returnValue = CResources.Egt;
                    break;

                case EPhysicalParameter.TypeBEof106:
                    returnValue = CResources.Eof;
                    break;

                case EPhysicalParameter.TypeBEof212:
                    returnValue = CResources.Eof;
                    break;

                case EPhysicalParameter.TypeBEof424:
                    returnValue = CResources.Eof;
                    break;

                case EPhysicalParameter.TypeBEof848:
                    returnValue = CResources.Eof;
                    break;

                case EPhysicalParameter.TypeBSofHigh106:
                    returnValue = CResources.SofHigh;
                    break;

                case EPhysicalParameter.TypeBSofHigh212:
                    returnValue = CResources.SofHigh;
                    break;

                case EPhysicalParameter.TypeBSofHigh424:
                    returnValue = CResources.SofHigh;
                    break;

                case EPhysicalParameter.TypeBSofHigh848:
                    returnValue = CResources.SofHigh;
                    break;

                case EPhysicalParameter.TypeBSofLow106:
                    returnValue = CResources.SofLow;
                    break;

                case EPhysicalParameter.TypeBSofLow212:
                    returnValue = CResources.SofLow;
                    break;

                case EPhysicalParameter.TypeBSofLow424:
                    returnValue = CResources.SofLow;
                    break;

                case EPhysicalParameter.TypeBSofLow848:
                    returnValue = CResources.SofLow;
                    break;

                case EPhysicalParameter.TypeBStartBit106:
                    returnValue = CResources.StartBit;
                    break;

                case EPhysicalParameter.TypeBStartBit212:
                    returnValue = CResources.StartBit;
                    break;

                case EPhysicalParameter.TypeBStartBit424:
                    returnValue = CResources.StartBit;
                    break;

                case EPhysicalParameter.TypeBStartBit848:
                    returnValue = CResources.StartBit;
                    break;

                case EPhysicalParameter.TypeBStopBit106:
                    returnValue = CResources.StopBit;
                    break;

                case EPhysicalParameter.TypeBStopBit212:
                    returnValue = CResources.StopBit;
                    break;

                case EPhysicalParameter.TypeBStopBit424:
                    returnValue = CResources.StopBit;
                    break;

                case EPhysicalParameter.TypeBStopBit848:
                    returnValue = CResources.StopBit;
                    break;

                // The separated receive channel and the NFC antenna load get their own labels.
                // Neither has a tooltip, so both get an empty description.
                case EPhysicalParameter.SeparatedRxChannel:
                    returnValue = CResources.SeparatedRx;
                    break;

                case EPhysicalParameter.LoadAntennaNfc:
                    returnValue = CResources.LoadAntennaNfc;
                    break;

                // The low and high load modulation amplitude entries get distinct labels, unlike
                // the grouped speed variants.
                case EPhysicalParameter.LmaLow:
                    returnValue = CResources.LmaLow;
                    break;

                case EPhysicalParameter.LmaHigh:
                    returnValue = CResources.LmaHigh;
                    break;

                // The same resource string is also returned by GetCategoryName for
                // EPhysicalCategory.EmdHandling, so parameter and category read alike.
                case EPhysicalParameter.EmdHandling:
                    returnValue = CResources.EmdHandling;
                    break;

                // The FwtMode parameters are given an explicit empty name. This overrides the
                // identifier fallback set before the switch, so they show no label at all.
                case EPhysicalParameter.TypeBFwtMode:
                    returnValue = "";
                    break;

                case EPhysicalParameter.TypeAFwtMode:
                    returnValue = "";
                    break;

                // SwpOutputVoltage uses the EPP_SwpOutputVC6 resource, which ties its label to the
                // C6 group of settings listed next.
                case EPhysicalParameter.SwpOutputVoltage:
                    returnValue = CResources.EPP_SwpOutputVC6;
                    break;

                // The C6 input and output thresholds have their own names here. In
                // GetToolTipDescription they reuse the plain Vih, Vil, Voh and Vol tooltips.
                case EPhysicalParameter.VilC6:
                    returnValue = CResources.VilC6;
                    break;

                case EPhysicalParameter.VihC6:
                    returnValue = CResources.VihC6;
                    break;

                case EPhysicalParameter.VolC6:
                    returnValue = CResources.VolC6;
                    break;

                case EPhysicalParameter.VohC6:
                    returnValue = CResources.VohC6;
                    break;

                case EPhysicalParameter.ImpedanceRxExtern:
                    returnValue = CResources.ImpedanceRxExtern;
                    break;
            }
            // The function always returns either a resource string, an empty string or the
            // identifier fallback. It never throws.
            return returnValue;
        }
        
        /// <summary>
        /// Returns the description to the specified <see cref="EPhysicalParameter"/> as a <see cref="String"/> object.
        /// </summary>
        /// <param name="parameterType">The element type to get the tooltip for.</param>
        /// <returns>Returns a string containing the description.</returns>
        public static string GetToolTipDescription(EPhysicalParameter parameterType)
        {
            // Unlike GetPhysicalElementName, the fallback here is empty. Any parameter without a
            // case, such as the Type B bit and timing parameters, gets no description, and callers
            // should treat empty as "no tooltip".
            string returnValue = string.Empty;
            switch (parameterType)
            {
                case EPhysicalParameter.MeasurementMode:
                    returnValue = CResources.MeasurementModeToolTip;
                    break;

                case EPhysicalParameter.ClockSource:
                    returnValue = CResources.ClockSourceToolTip;
                    break;

                case EPhysicalParameter.DutyCycle:
                    returnValue = CResources.DutyCycleToolTip;
                    break;

                case EPhysicalParameter.FallTime:
                    returnValue = CResources.FallTimeToolTip;
                    break;

                // Frequency, Vcc, Vih, Vil, Voh and Vol have tooltips here even though
                // GetPhysicalElementName gives them no case, so they show a raw identifier with a
                // localized tooltip.
                case EPhysicalParameter.Frequency:
                    returnValue = CResources.FrequencyToolTip;
                    break;

                case EPhysicalParameter.PullUpResistor:
                    returnValue = CResources.PullUpResistorToolTip;
                    break;
                case EPhysicalParameter.PullUpVoltage:
                    returnValue = CResources.PullUpVoltageToolTip;
                    break;
                case EPhysicalParameter.PullUpVoltageMode:
                    returnValue = CResources.PullUpVoltageModeToolTip;
                    break;
                case EPhysicalParameter.RiseTime:
                    returnValue = CResources.RiseTimeToolTip;
                    break;

                case EPhysicalParameter.Vcc:
                    returnValue = CResources.VccToolTip;
                    break;

                // Only this ISO sensitivity variant has a dedicated tooltip resource.
                // IsoSensitivityV1_04R5 falls through to the empty default.
                case EPhysicalParameter.IsoSensitivityV1_05R3:
                    returnValue = CResources.IsoSensitivityV1_05R3Tip;
                    break;

                case EPhysicalParameter.Vih:
                    returnValue = CResources.VihToolTip;
                    break;

                case EPhysicalParameter.Vil:
                    returnValue = CResources.VilToolTip;
                    break;

                case EPhysicalParameter.Voh:
                    returnValue = CResources.VohToolTip;
                    break;

                case EPhysicalParameter.Vol:
                    returnValue = CResources.VolToolTip;
                    break;

                case EPhysicalParameter.SwpTresholdCurrent:
                    returnValue = CResources.SwpTresholdCurrentToolTip;
                    break;

                // The plain and extended SWP baud rates differ in name but share this description.
                case EPhysicalParameter.SwpBaudrate:
                case EPhysicalParameter.SwpBaudrateExt:
                    returnValue = CResources.SwpBaudrateToolTip;
                    break;

                // The duty cycle setting takes its description from the SWP modulation resource,
                // so its tooltip text and its label come from differently named resources.
                case EPhysicalParameter.SwpDutyCycle:
                    returnValue = CResources.SwpModulationToolTip;
                    break;

                case EPhysicalParameter.Ioh:
                    returnValue = CResources.IohTooltip;
                    break;

                case EPhysicalParameter.Iol:
                    returnValue = CResources.IolTooltip;
                    break;

                // The external and C6 threshold variants reuse the base Vih, Vil, Voh and Vol
                // tooltips. Editing one of those resources changes the tooltip of every variant
                // that shares it.
                case EPhysicalParameter.VihExt:
                    returnValue = CResources.VihToolTip;
                    break;

                case EPhysicalParameter.VilExt:
                    returnValue = CResources.VilToolTip;
                    break;

                case EPhysicalParameter.VihC6:
                    returnValue = CResources.VihToolTip;
                    break;

                case EPhysicalParameter.VilC6:
                    returnValue = CResources.VilToolTip;
                    break;

                case EPhysicalParameter.VohC6:
                    returnValue = CResources.VohToolTip;
                    break;

                case EPhysicalParameter.VolC6:
                    returnValue = CResources.VolToolTip;
                    break;

                // VohPu borrows the pull-up voltage tooltip, matching the label it shares with
                // PullUpVoltage.
                case EPhysicalParameter.VohPu:
                    returnValue = CResources.PullUpVoltageToolTip;
                    break;

                case EPhysicalParameter.ImpedanceRxExtern:
                    returnValue = CResources.ImpedanceRxExternToolTip;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the UI name to the specified <see cref="EPhysicalCategory"/>.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns>Return the UI name to the category.</returns>
        public static string GetCategoryName(EPhysicalCategory category)
        {
            // Category names group parameters under headings. None and any unlisted category both
            // give an empty string, so an unnamed heading is a valid result, not an error.
            switch (category)
            {
                case EPhysicalCategory.MeasurementMode:
                    return CResources.MeasurementMode;
                case EPhysicalCategory.UsbMode:
                    return CResources.UsbMode;
                case EPhysicalCategory.Clock:
                    return CResources.ClockCategory;
                case EPhysicalCategory.SWIO:
                    return CResources.SWIOCategory;
                case EPhysicalCategory.None:
                    return string.Empty;
                case EPhysicalCategory.PullUp:
                    return CResources.PullUpCategory;
                case EPhysicalCategory.Timing:
                    return CResources.TimingCategory;
                case EPhysicalCategory.Voltage:
                    return CResources.VoltageCategory;
                case EPhysicalCategory.Current:
                    return CResources.CurrentCategory;
                case EPhysicalCategory.Modulation:
                    return CResources.ModulationCategory;
                case EPhysicalCategory.FrameParameters:
                    return CResources.FrameParametersCategory;
                case EPhysicalCategory.PauseDuration:
                    return CResources.PauseDurationCategory;
                // This reuses the EmdHandling resource that also names the EmdHandling parameter,
                // so the heading and its entry show the same text.
                case EPhysicalCategory.EmdHandling:
                    return CResources.EmdHandling;
                case EPhysicalCategory.Carrier:
                    return CResources.CarrierCategory;
                // Each bit-rate category has its own heading. This is where the speed lost from
                // the grouped Type B and Type A parameter names becomes visible in the UI.
                case EPhysicalCategory.Speed106:
                    return CResources.Speed106Category;
                case EPhysicalCategory.Speed212:
                    return CResources.Speed212Category;
                case EPhysicalCategory.Speed424:
                    return CResources.Speed424Category;
                case EPhysicalCategory.Speed848:
                    return CResources.Speed848Category;
                case EPhysicalCategory.Speed1695:
                    return CResources.Speed1695Category;
                case EPhysicalCategory.Speed3390:
                    return CResources.Speed3390Category;
                case EPhysicalCategory.Speed6780:
                    return CResources.Speed6780Category;
                case EPhysicalCategory.FrameWTParametersCategory:
                    return CResources.FrameWTParametersCategory;
                default:
                    return string.Empty;
            }
        }

        #endregion

        #endregion

        #region configType specific methods
        /// <summary>
        /// Returns the UI name for a given <see cref="EConfigInterface"/>
        /// </summary>
        /// <param name="configInterface">The interface to get the name for.</param>
        /// <returns>The name of the specified interface.</returns>
        public static string GetConfigInterfaceName(EConfigInterface configInterface)
        {
            // Unlike the other name lookups, this one has no empty fallback. Every interface must
            // be listed, or the call throws.
            switch (configInterface)
            {
                // None is rejected explicitly with eInvalidConfigType_Failed, the same error used
                // for unlisted values below, so callers cannot tell the two cases apart from the
                // error code.
                case EConfigInterface.None:
                    throw new MPModel.Exceptions.CMPException(MPModel.Enums.EErrorCode.eInvalidConfigType_Failed, "CNameTools", "GetConfigInterfaceName");
                    
                case EConfigInterface.PinC1:
                    return CResources.PinC1;

                case EConfigInterface.PinC2:
                    return CResources.PinC2;

                case EConfigInterface.PinC3:
                    return CResources.PinC3;

                case EConfigInterface.PinC4:
                    return CResources.PinC4;

                case EConfigInterface.PinC6:
                    return CResources.PinC6;

                case EConfigInterface.PinC7:
                    return CResources.PinC7;

                case EConfigInterface.PinC8:
                    return CResources.PinC8;

                case EConfigInterface.Antenna:
                    return CResources.Antenna;

                case EConfigInterface.TypeA:
                    return CResources.TypeA;

                case EConfigInterface.TypeB:
                    return CResources.TypeB;

                case EConfigInterface.Felica:
                    return CResources.Felica;

                case EConfigInterface.Vicinity:
                    return CResources.Vicinity;

                case EConfigInterface.PcdAntenna:
                    return CResources.PcdAntenna;

                // This name is a string literal, not a CResources entry, so it does not change
                // with the resource set the other names come from.
                case EConfigInterface.AntennaPanel5x:
                    return "AntennaPanel5x";
            }
            // Reached by any value without a case, including an integer cast that names no member.
            // Adding a member to EConfigInterface without a case here makes this method throw for
            // it.
            throw new MPModel.Exceptions.CMPException(MPModel.Enums.EErrorCode.eInvalidConfigType_Failed, "CNameTools", "GetConfigInterfaceName");
        }
        #endregion

        #region Common methods

        /// <summary>
        /// Converts a unit to its UI representation. (e.g. 'MilliVolt' will be changed to its UI name)
        /// </summary>
        /// <param name="unit">The unit to convert to its UI representation.</param>
        /// <returns>Returns the UI representation of the specified unit.</returns>
        public static string ConvertUnitToUnitUI(string unit)
        {
            // The input is expected to be an enum identifier such as "MilliVolt", not a display
            // name. The match is exact and case-sensitive, so "millivolt" or null is returned
            // unchanged by the passthrough at the end.
            if (unit == EVoltageUnit.MilliVolt.ToString())
                return CResources.Millivolt;

            if (unit == EVoltageUnit.PercentOfVcc.ToString())
                return CResources.PercentVcc;

            // Strings that are not voltage identifiers pass through untouched, which lets this
            // method run on any unit string, for example one for time or frequency.
            return unit;
        }

        /// <summary>
        /// Converts a unit from its UI representation to its real representation. (e.g. the UI name of millivolt will be changed to 'MilliVolt')
        /// </summary>
        /// <param name="unit">The unit to convert from its UI representation.</param>
        /// <returns>Returns the unit representation of the specified unit.</returns>
        public static string ConvertUnitUIToUnit(string unit)
        {
            // The inverse of ConvertUnitToUnitUI. A round trip works:
            // ConvertUnitToUnitUI("MilliVolt") gives CResources.Millivolt, and passing that here
            // gives back "MilliVolt".
            if (unit == CResources.Millivolt)
                return EVoltageUnit.MilliVolt.ToString();

            if (unit == CResources.PercentVcc)
                return EVoltageUnit.PercentOfVcc.ToString();
         

            // Unmatched input, including null, is returned as is. This differs from
            // GetVoltageUnitEnum, which throws for the same input.
            return unit;
        }

        #endregion
    }
}

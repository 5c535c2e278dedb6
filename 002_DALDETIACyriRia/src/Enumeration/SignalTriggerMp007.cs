/*
 * Maps ESignalTriggerMp007 values to display labels and back, and exposes that mapping to
 * TypeDescriptor conversion through SignalTriggerConverter. Unlike FrameTriggerConverter, string
 * input is resolved by a fixed switch in GetType rather than by scanning labels. Unknown text
 * therefore throws ArgumentOutOfRangeException instead of falling back to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DALDETIA.CyriRia.Enumeration
{
    public static class SignalTriggerMp007
    {
        public static String GetName(this ESignalTriggerMp007 Trigger)
        {
            switch (Trigger)
            {
                case ESignalTriggerMp007.OFF:
                    return "No Trigger";
                case ESignalTriggerMp007.SOF:
                    return "Start of frame";
                case ESignalTriggerMp007.EOF:
                    return "End of frame";
                case ESignalTriggerMp007.CARRIER_DETECTION:
                    return "FC detect";
                case ESignalTriggerMp007.SUBCARRIER_DETECTION:
                    return "FS detect";
                case ESignalTriggerMp007.FRAME:
                    return "Frame";
                default:
                    throw new ArgumentOutOfRangeException("Trigger");
            }
        }

        /// <summary>
        /// This switch is written separately from GetName and must be kept in step with it by hand.
        /// It is case-sensitive, so a null or unlisted string reaches the default branch and
        /// throws. It also accepts "TS detect" as a second spelling for SUBCARRIER_DETECTION, which
        /// GetName never produces.
        /// </summary>
        public static ESignalTriggerMp007 GetType(String Trigger)
        {
            switch (Trigger)
            {
                case "No Trigger":
                    return ESignalTriggerMp007.OFF;
                case "Start of frame":
                    return ESignalTriggerMp007.SOF;
                case "End of frame":
                    return ESignalTriggerMp007.EOF;
                case "FC detect":
                    return ESignalTriggerMp007.CARRIER_DETECTION;
                case "FS detect":
                case "TS detect":
                    return ESignalTriggerMp007.SUBCARRIER_DETECTION;
                case "Frame":
                    return ESignalTriggerMp007.FRAME;
                default:
                    throw new ArgumentOutOfRangeException("Trigger");
            }
        }
    }

    public class SignalTriggerConverter : EnumConverter
    {
        public SignalTriggerConverter() : base(typeof(ESignalTriggerMp007)) { }

        public override object ConvertTo(ITypeDescriptorContext context,
        CultureInfo culture, object value, Type destinationType)
        {
            // GetName is used only for a string target with an ESignalTriggerMp007 value; every
            // other combination goes to EnumConverter.
            return (destinationType == typeof(String)) && (value is ESignalTriggerMp007)
            ? ((ESignalTriggerMp007)value).GetName()
            : base.ConvertTo(context, culture, value, destinationType);
        }

        public override Object ConvertFrom(ITypeDescriptorContext context,
        CultureInfo culture, Object value)
        {
            // String input is mapped back to the enum through GetType.
            return value is String
            ? SignalTriggerMp007.GetType((String)value)
            : base.ConvertFrom(context, culture, value);
        }
    }
}

/*
 * Gives each EFrameTypeTriggerMp007 value a display label and connects those labels to
 * System.ComponentModel type conversion through FrameTriggerConverter. Code that converts through
 * TypeDescriptor then shows and accepts the labels instead of member names. The converter goes
 * from enum to label with Name, and from label to enum by scanning every enum value and comparing
 * its Name. Everything else is left to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace DALDETIA.CyriRia.Enumeration
{
    public static class FrameTypeTriggerMp007
    {
        public static String Name(this EFrameTypeTriggerMp007 Trigger)
        {
            // Labels follow the pattern of role, then type, then bit rate; for example, PICC_B_424
            // gives "PICC Type B (424 kbit/s)". Every label is distinct, which lets ConvertFrom
            // map a label back to a single value.
            switch (Trigger)
            {
                case EFrameTypeTriggerMp007.PCD_A_106:
                    return "PCD Type A (106 kbit/s)";
                case EFrameTypeTriggerMp007.PCD_A_212:
                    return "PCD Type A (212 kbit/s)";
                case EFrameTypeTriggerMp007.PCD_A_424:
                    return "PCD Type A (424 kbit/s)";
                case EFrameTypeTriggerMp007.PCD_A_848:
                    return "PCD Type A (848 kbit/s)";
                case EFrameTypeTriggerMp007.PICC_A_106:
                    return "PICC Type A (106 kbit/s)";
                case EFrameTypeTriggerMp007.PICC_A_212:
                    return "PICC Type A (212 kbit/s)";
                case EFrameTypeTriggerMp007.PICC_A_424:
                    return "PICC Type A (424 kbit/s)";
                case EFrameTypeTriggerMp007.PICC_A_848:
                    return "PICC Type A (848 kbit/s)";
                case EFrameTypeTriggerMp007.PCD_B_106:
                    return "PCD Type B (106 kbit/s)";
                case EFrameTypeTriggerMp007.PCD_B_212:
                    return "PCD Type B (212 kbit/s)";
                case EFrameTypeTriggerMp007.PCD_B_424:
                    return "PCD Type B (424 kbit/s)";
                case EFrameTypeTriggerMp007.PCD_B_848:
                    return "PCD Type B (848 kbit/s)";
                case EFrameTypeTriggerMp007.PICC_B_106:
                    return "PICC Type B (106 kbit/s)";
                case EFrameTypeTriggerMp007.PICC_B_212:
                    return "PICC Type B (212 kbit/s)";
                case EFrameTypeTriggerMp007.PICC_B_424:
                    return "PICC Type B (424 kbit/s)";
                case EFrameTypeTriggerMp007.PICC_B_848:
                    return "PICC Type B (848 kbit/s)";
                case EFrameTypeTriggerMp007.FELICA_212:
                    return "Type FeliCa (212 kbit/s)";
                case EFrameTypeTriggerMp007.FELICA_424:
                    return "Type FeliCa (424 kbit/s)";
                case EFrameTypeTriggerMp007.VCD_1_4:
                    return "VCD (1 out of 4)";
                case EFrameTypeTriggerMp007.VCD_1_256:
                    return "VCD (1 out of 256)";
                case EFrameTypeTriggerMp007.VICC_1_4:
                    return "VICC (1 out of 4)";
                case EFrameTypeTriggerMp007.VICC_1_256:
                    return "VICC (1 out of 256)";
                case EFrameTypeTriggerMp007.SWP_CLF:
                    return "SWP CLF";
                case EFrameTypeTriggerMp007.SWP_UICC:
                    return "SWP UICC";
                case EFrameTypeTriggerMp007.ISO_CARD:
                    return "ISO Card";
                case EFrameTypeTriggerMp007.ISO_READER:
                    return "ISO Reader";
                default:
                    // A value without a label throws here. ConvertFrom catches this exception
                    // while scanning, so an unlabelled enum member does not stop the search.
                    throw new ArgumentOutOfRangeException("Trigger");
            }
        }
    }

    public class FrameTriggerConverter : EnumConverter
    {
        /// <summary>
        /// The enum type is handed to EnumConverter, which needs it for the fallback conversions in
        /// both overrides.
        /// </summary>
        public FrameTriggerConverter() : base(typeof(EFrameTypeTriggerMp007)) { }

        public override object ConvertTo(ITypeDescriptorContext context,
        CultureInfo culture, object value, Type destinationType)
        {
            // A label is produced only for a string target with an EFrameTypeTriggerMp007 value;
            // every other combination follows EnumConverter's rules.
            return (destinationType == typeof(String)) && (value is EFrameTypeTriggerMp007)
            ? ((EFrameTypeTriggerMp007)value).Name()
            : base.ConvertTo(context, culture, value, destinationType);
        }

        public override Object ConvertFrom(ITypeDescriptorContext context,
        CultureInfo culture, Object value)
        {
            // A string input is matched against the Name() labels; anything else goes to
            // EnumConverter.
            if (value is String)
            {
                // Enum.GetValues returns the members in order of their numeric value, and the
                // first member whose label equals the text exactly, including case, is returned.
                // Text that matches no label, such as the member name "PCD_A_106", falls through
                // to EnumConverter, which parses member names.
                foreach (EFrameTypeTriggerMp007 Trigger in Enum.GetValues(typeof(EFrameTypeTriggerMp007)))
                {
                    try
                    {
                        if (Trigger.Name() == (String)value)
                            return Trigger;
                    }
                    catch (ArgumentOutOfRangeException) { }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}

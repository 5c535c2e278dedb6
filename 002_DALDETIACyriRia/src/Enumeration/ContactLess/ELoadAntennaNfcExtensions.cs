/*
 * Converts ELoadAntennaNfc values to display labels and availability notes, and maps integers back
 * to the enum. Every input without a match throws ArgumentOutOfRangeException.
 */
using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public static class ELoadAntennaNfcExtensions
    {
        public static string Name(this ELoadAntennaNfc value)
        {
            switch (value)
            {
                case ELoadAntennaNfc.LoadNonLinear:
                    return "Nonlinear load";
                case ELoadAntennaNfc.Load82:
                    return "82 Ω";
                case ELoadAntennaNfc.Load330:
                    return "330 Ω";
                case ELoadAntennaNfc.Load820:
                    return "820 Ω";
            }
            throw new ArgumentOutOfRangeException("value");
        }

        public static ELoadAntennaNfc IntToELoadAntennaNfc(int value)
        {
            switch (value)
            {
                // 0 selects the nonlinear load. 82, 330 and 820 select the loads whose labels show
                // the same number, so IntToELoadAntennaNfc(330).Name() is "330 Ω". Any other
                // integer, such as 100, throws.
                case 0:
                    return ELoadAntennaNfc.LoadNonLinear;
                case 82:
                    return ELoadAntennaNfc.Load82;
                case 330:
                    return ELoadAntennaNfc.Load330;
                case 820:
                    return ELoadAntennaNfc.Load820;
            }
            throw new ArgumentOutOfRangeException("value");
        }

        public static string Avaibility(this ELoadAntennaNfc load)
        {
            switch (load)
            {
                case ELoadAntennaNfc.LoadNonLinear:
                    return "Only available on EMV antenna (907-2570)";
                case ELoadAntennaNfc.Load330:
                    return @"Available on all drivable antennas (907-2489, 907-2581, 907-2570)";
                // Load82 and Load820 share one availability text through case fall-through.
                case ELoadAntennaNfc.Load82:
                case ELoadAntennaNfc.Load820:
                    return "Only available on NFC antennas (907-2489, 907-2581)";
            }
            throw new ArgumentOutOfRangeException("load");
        }
    }
}

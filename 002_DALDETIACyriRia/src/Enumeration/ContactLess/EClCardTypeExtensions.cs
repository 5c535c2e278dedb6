/*
 * Adds a Name extension that maps each listed EClCardType member to a short display string such as
 * "Mifare" or "Felica 212".
 */
using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public static class EClCardTypeExtensions
    {
        public static string Name(this EClCardType value)
        {
            switch (value)
            {
                case EClCardType.TYPE_A: return "A";
                case EClCardType.TYPE_B: return "B";
                case EClCardType.TYPE_MIFARE: return "Mifare";
                case EClCardType.TYPE_FELICA: return "Felica";
                case EClCardType.TYPE_FELICA_212: return "Felica 212";
                case EClCardType.TYPE_FELICA_424: return "Felica 424";
                case EClCardType.TYPE_NFC_Tag1: return "NFC Tag 1";
                case EClCardType.TYPE_VICINITY: return "Vicinity";
                case EClCardType.TYPE_AB: return "AB";
                // Any enum value not listed above, including a number cast to EClCardType, throws
                // ArgumentOutOfRangeException instead of returning a fallback string.
                default: throw new ArgumentOutOfRangeException("value");
            }
        }
    }
}

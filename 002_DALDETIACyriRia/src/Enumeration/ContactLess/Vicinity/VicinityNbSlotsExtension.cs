/*
 * Turns an EVicinityNumberOfSlots value into "1 slot mode" or "16 slots mode"; any other value
 * throws ArgumentOutOfRangeException naming nSlots.
 */
using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess.Vicinity
{
    public static class VicinityNbSlotsExtension
    {
        public static string Name(this EVicinityNumberOfSlots nSlots)
        {
            switch (nSlots)
            {
                case EVicinityNumberOfSlots.OneSlotMode:
                    return "1 slot mode";
                case EVicinityNumberOfSlots.SixteenSlotMode:
                    return "16 slots mode";
                default:
                    throw new ArgumentOutOfRangeException("nSlots");
            }
        }
    }
}

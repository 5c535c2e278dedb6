/*
 * Maps ETcl3Antenna values to display names, part-number strings to antenna values, and antennas
 * to the load values they support. Unlike the Qi device lookups, GetAntenna never throws: an
 * unrecognised or null part number gives NoAntenna. Name then reports NoAntenna as no antenna
 * connected, and GetAvailableLoads returns an empty list for it.
 */
using System;
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Accessories
{
    public static class Tcl3Antenna
    {
        /// <summary>
        /// GetAntenna matches these strings, and each one also appears inside the corresponding
        /// display name that Name returns.
        /// </summary>
        private const string PnEmvAntenna = "2570";
        private const string PnTcl3Antenna = "2489";
        private const string PnP0L1Antenna = "2581";
        private const string PnIsoClass1Antenna = "2521";
        private const string PnIsoClass2Antenna = "2522";
        private const string PnIsoClass3Antenna = "2523";
        private const string PnIsoClass4Antenna = "2524";
        private const string PnIsoClass5Antenna = "2525";
        private const string PnIsoClass6Antenna = "2526";
        /// <summary>
        /// Every listed antenna value, including NoAntenna, has a name; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string Name(this ETcl3Antenna antenna)
        {
            switch (antenna)
            {
                case ETcl3Antenna.NoAntenna:
                    return "No antenna connected";
                case ETcl3Antenna.Emv_2570:
                    return "Dual PICC - PCD Antenna (907-2570)";
                case ETcl3Antenna.Nfc_2489:
                    return "PICC and PCD simulation antenna (907-2489)";
                case ETcl3Antenna.Nfc_2581:
                    return "DUAL NFC Antenna P0-L1 (907-2581)";
                case ETcl3Antenna.IsoClass1_2521:
                    return "ISO Reference PICC Class 1 (907-2521)";
                case ETcl3Antenna.IsoClass2_2522:
                    return "ISO Reference PICC Class 2 (907-2522)";
                case ETcl3Antenna.IsoClass3_2523:
                    return "ISO Reference PICC Class 3 (907-2523)";
                case ETcl3Antenna.IsoClass4_2524:
                    return "ISO Reference PICC Class 4 (907-2524)";
                case ETcl3Antenna.IsoClass5_2525:
                    return "ISO Reference PICC Class 5 (907-2525)";
                case ETcl3Antenna.IsoClass6_2526:
                    return "ISO Reference PICC Class 6 (907-2526)";
                default:
                    throw new ArgumentOutOfRangeException("antenna");
            }
        }

        /// <summary>
        /// Part numbers are compared exactly and ordinally: "2570" gives Emv_2570, while "907-2570"
        /// or "2570 " falls through to NoAntenna.
        /// </summary>
        public static ETcl3Antenna GetAntenna(string partNumber)
        {
            if (PnEmvAntenna.Equals(partNumber))
            {
                return ETcl3Antenna.Emv_2570;
            }
            if (PnP0L1Antenna.Equals(partNumber))
            {
                return ETcl3Antenna.Nfc_2581;
            }
            if (PnTcl3Antenna.Equals(partNumber))
            {
                return ETcl3Antenna.Nfc_2489;
            }
            if (PnIsoClass1Antenna.Equals(partNumber))
            {
                return ETcl3Antenna.IsoClass1_2521;
            }
            if (PnIsoClass2Antenna.Equals(partNumber))
            {
                return ETcl3Antenna.IsoClass2_2522;
            }
            if (PnIsoClass3Antenna.Equals(partNumber))
            {
                return ETcl3Antenna.IsoClass3_2523;
            }
            if (PnIsoClass4Antenna.Equals(partNumber))
            {
                return ETcl3Antenna.IsoClass4_2524;
            }
            if (PnIsoClass5Antenna.Equals(partNumber))
            {
                return ETcl3Antenna.IsoClass5_2525;
            }
            if (PnIsoClass6Antenna.Equals(partNumber))
            {
                return ETcl3Antenna.IsoClass6_2526;
            }

            // Null, empty or unlisted part numbers all end here and give NoAntenna.
            return ETcl3Antenna.NoAntenna;
        }

        /// <summary>
        /// A new list is built on every call, so nothing is shared between calls. Emv_2570 offers
        /// LOAD0 and LOAD330, both NFC antennas offer LOAD82, LOAD330 and LOAD820, and NoAntenna
        /// and the six ISO class antennas get an empty list.
        /// </summary>
        public static IEnumerable<ELoadAntennaNfc> GetAvailableLoads(this ETcl3Antenna antenna)
        {
            List<ELoadAntennaNfc> list = new List<ELoadAntennaNfc>();

            switch (antenna)
            {
                case ETcl3Antenna.Emv_2570:
                    list.Add(ELoadAntennaNfc.LOAD0);
                    list.Add(ELoadAntennaNfc.LOAD330);
                    break;
                // Nfc_2489 falls through to the Nfc_2581 case, so the two antennas share the same
                // three loads.
                case ETcl3Antenna.Nfc_2489:
                case ETcl3Antenna.Nfc_2581:
                    list.Add(ELoadAntennaNfc.LOAD82);
                    list.Add(ELoadAntennaNfc.LOAD330);
                    list.Add(ELoadAntennaNfc.LOAD820);
                    break;
            }

            return list;
        }
    }
}

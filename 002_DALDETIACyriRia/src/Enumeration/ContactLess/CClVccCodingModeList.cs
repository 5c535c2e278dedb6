/*
 * Lists the known vicinity coding modes and maps an integer data code back to the matching
 * CClVccCodingMode instance.
 */
using System.Collections.Generic;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{    
    public static class CClVccCodingModeList
    {
        /// <summary>
        /// List of all vcd codding modes.
        /// </summary>
        public static CClVccCodingMode[] ListClVccCodingMode = {
                                                         new CClVccCodingMode("1 out of 4", Vicinity.EClVccCodingMode.OneOutOf4, 1), 
                                                         new CClVccCodingMode("1 out of 256", Vicinity.EClVccCodingMode.OneOutOf256, 0)
                                                     };

        /// <summary>
        /// Scans the array in order and returns the first entry with the given code: 1 gives "1 out
        /// of 4", 0 gives "1 out of 256", and any other value such as 2 gives null.
        /// </summary>
        public static CClVccCodingMode GetClVccCodingMode(int l_data)
        {
            foreach (var mode in ListClVccCodingMode)
            {
                if (mode.DataCode == l_data)
                {
                    return mode;
                }
            }

            return null;
        }
    }
}

/*
 * Defines two option sets for contactless simulation on top of CEnumDescription. CSimWait chooses
 * whether a wait is counted in ETU or in milliseconds. CSimWTX chooses whether a WTX value is a
 * BWT multiplier, an ETU time or milliseconds. Each class keeps its options in a static ModeList,
 * finds one by mode number through GetFromMode, and carries a settable numeric payload that starts
 * at 0.
 */
using System;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA.CyriRia.Enumeration.ContactLess.Simulation
{
    /// <summary>
    /// Marked non-CLS-compliant because its public members use uint.
    /// </summary>
    [CLSCompliant(false)]
    public class CSimWait : CEnumDescription
    {
        /// <summary>
        /// The wait value is stored on this single shared instance, so setting WaitValue through
        /// WD_ETU or WD_MS affects every caller that uses the same option.
        /// </summary>
        public static CSimWait WD_ETU = new CSimWait("WD_ETU", "etu timeout", 1,0);
        public static CSimWait WD_MS = new CSimWait("WD_MS", "ms timeout", 2, 0);

        public static CSimWait[] ModeList = {
                                                   WD_ETU,
                                                   WD_MS
                                               };

        /// <summary>
        /// Returns the first ModeList entry whose base Value equals the mode, e.g. 2 gives WD_MS,
        /// and 0 or 3 give null.
        /// </summary>
        public static CSimWait GetFromMode(uint mode)
        {
            foreach (var type in ModeList)
            {
                if (type.Value == mode)
                {
                    return type;
                }
            }

            return null;
        } 

        public uint WaitValue
        {
            get { return waitValue; }
            set { waitValue = value; }
        }

        private uint waitValue;

        public CSimWait(String label, String description, uint value, uint l_waitValue)
            : base(label, description, value)
        {
            waitValue = l_waitValue;
        }
    }

    [CLSCompliant(false)]
    public class CSimWTX : CEnumDescription
    {
        /// <summary>
        /// Mode numbers 1 to 3 select how the WTXValue payload is read, as the descriptions state.
        /// </summary>
        public static CSimWTX WTX_BWT_MULT = new CSimWTX("WTX_BWT_MULT", "The value must contain the multiplying factor BWT", 1, 0);
        public static CSimWTX WTX_BWT_ETU = new CSimWTX("WTX_BWT_ETU", "The value contains the waiting time in ETU", 2, 0);
        public static CSimWTX WTX_MS = new CSimWTX("WTX_MS", "The value contains the waiting time in milliseconds", 3, 0);

        public static CSimWTX[] ModeList = {
                                                WTX_BWT_MULT,
                                                WTX_BWT_ETU,
                                                WTX_MS
                                            };

        /// <summary>
        /// Scans ModeList in order: 3 gives WTX_MS, while any unlisted number such as 4 gives null.
        /// </summary>
        public static CSimWTX GetFromMode(uint mode)
        {
            foreach (var type in ModeList)
            {
                if (type.Value == mode)
                {
                    return type;
                }
            }

            return null;
        }
        
        public uint WTXValue
        {
            get { return wtxValue; }
            set { wtxValue = value; }
        }

        private uint wtxValue;

        public CSimWTX(String label, String description, uint value, uint l_WtxValue)
            : base(label, description, value)
        {
            wtxValue = l_WtxValue;
        }
    }
}

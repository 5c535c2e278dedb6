using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.HLSimulator.Deprecated
{
    /// <summary>
    /// NFC (ISO 18092) simulator settings: the events reported and the values sent with the NFC
    /// init command (see CComContactlessSimulatorHighLevelMode.SetNFCInitParameters).
    /// </summary>
    public class CHLNFCSimParameter : CHLSimParameter
    {
        public CHLNFCSimParameter(CSimEvent[] events)
            : base(events)
        {
        }

        /// <summary>NFC mode; mode 1 closes the channel when the simulator stops.</summary>
        public byte Mode { get; set; }
        /// <summary>Data rate in kbit/s (106 selects the 106 kbit/s framing).</summary>
        public int DataRate { get; set; }
        /// <summary>Events muted by the simulator.</summary>
        public CSimEvent[] MuteEvents { get; set; }
        /// <summary>SENS_RES, 2 bytes in hex.</summary>
        public string SensRes_Str { get; set; }
        /// <summary>SEL_RES, 1 byte in hex.</summary>
        public string SelRes_Str { get; set; }
        public int Nfcid_Length { get; set; }
        public string Nfcid_Str { get; set; }
        /// <summary>Length of ATR_RES, 15 to 64 bytes.</summary>
        public int AtrRes_Length { get; set; }
        public string AtrRes_Str { get; set; }

        /// <summary>
        /// A new instance on every call: all NFC events, 106 kbit/s, nothing muted, NFC-DEP target
        /// answers (ATR_RES = D5 01, NFCID3 of zeros, DID BS BR 00, TO 0E, PP 00).
        /// </summary>
        public static CHLSimParameter Default()
        {
            return new CHLNFCSimParameter(CSimEvent.GetNFCEvents)
            {
                Mode = 0,
                DataRate = 106,
                MuteEvents = new CSimEvent[0],
                SensRes_Str = "0400",
                SelRes_Str = "40",
                Nfcid_Length = 8,
                Nfcid_Str = "0000000000000000",
                AtrRes_Length = 17,
                AtrRes_Str = "D501000000000000000000000000000E00"
            };
        }
    }
}

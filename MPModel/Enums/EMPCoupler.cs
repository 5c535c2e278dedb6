namespace MPModel.Enums
{
    /// <summary>
    /// Boards and couplers, by the resource id the board reports for them (GTRI, UDP discovery).
    /// The name of a member is the name shown for that resource (CDB.Name). Each value has one
    /// name, so that the name shown is always the same.
    /// </summary>
    public enum EMPCoupler
    {
        /// <summary>Coupler built into the MP007 board.</summary>
        MotherBoardMp007 = 0x07,
        /// <summary>Coupler built into the MP60 board.</summary>
        MotherBoardMp60 = 0x3C,
        /// <summary>Coupler built into the MP65 board.</summary>
        MotherBoardMp65 = 0x41,
        C3 = 0x43,
        CL3 = 0x6B,
        MT2 = 0x71,
        TCL1 = 0x78,
        TCL2 = 0x7A,
        TC3 = 0x83,
        SCL1 = 0xC8,
        C1 = 0xC9,
        TC1 = 0xCA,
        MHC6 = 0xCC,
        TC2 = 0xCD,
        CL2 = 0xCE,
        C2 = 0xCF,
        TPC1 = 0xD0,
        MP50 = 0xD1,
        MT1 = 0xD2,
        MX1 = 0xD3,
        CSWP = 0xE0,
        /// <summary>4-coupler SIM module (MC1).</summary>
        MP_SIM_4 = 0xE4,
        SC1 = 0xE8,
        SC2 = 0xEC,
        MCL1 = 0xF0,
        TCL3 = 0xF6,
        PT1NFC = 0xF7,
        ACL1 = 0x100,
        // The code shows no resource id for the members below: they take the next free values.
        MP2X = 0x1ED,
        MP2XSmartPin = 0x1EE,
        MP311 = 0x1EF,
        MP313 = 0x1F0,
        SPYPlusPeripheralDaughterBoard = 0x1F1,
        VELNEZA1U = 0x1F2,
        VELNEZA2U = 0x1F3,
        MP_60S_ISO_3V_5V = 0x1F4,
        MP_65S_ISO_3V_5V = 0x1F5
    }
}

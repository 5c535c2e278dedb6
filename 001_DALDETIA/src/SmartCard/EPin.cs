namespace DALDETIA.SmartCard
{
    /// <summary>
    /// Contacts of a smart card (ISO 7816-2), C1 to C8. The value is the contact's index as the
    /// coupler numbers it, from 0 for C1 (the values of DALDETIA.CyriRia.ComDefine.EPin); the
    /// other names are the names the couplers, tests and sequencer give to the same contacts.
    /// </summary>
    public enum EPin
    {
        C1 = 0,
        C2 = 1,
        C3 = 2,
        C4 = 3,
        C5 = 4,
        C6 = 5,
        C7 = 6,
        C8 = 7,

        /// <summary>No contact measured in voltage during a burst.</summary>
        MEAS_BURST_VOLTAGE_NONE = 0xFF,
        /// <summary>No contact measured in current during a burst.</summary>
        MEAS_BURST_CURRENT_NONE = 0xFF,

        /// <summary>
        /// Supply of the card, kept apart from contact C1 where a coupler drives both (the TC2
        /// sequencer and pin tables list Vcc and C1 side by side); measured on C1.
        /// </summary>
        Vcc = 9,

        #region Contact functions (ISO 7816-2)
        Rst = C2,
        Clk = C3,
        CLK = C3,
        Vpp = C6,
        Io = C7,

        PIN_C1 = C1,
        PIN_VCC = C1,
        PIN_RST = C2,
        PIN_CLK = C3,
        PIN_AUX1 = C4,
        PIN_GND = C5,
        PIN_VPP = C6,
        PIN_IO = C7,
        PIN_AUX2 = C8,
        #endregion

        #region Measured contacts of the SWP/USB coupler
        I1 = C1,
        I2 = C2,
        I3 = C3,
        I4 = C4,
        NoneWithDwPRaw = C6,
        NoneWithPuDl = C7,
        NoneWithPuDh = C8,
        #endregion

        #region Contacts driven by the sequencer
        PinC1 = C1,
        PinC2 = C2,
        PinC3 = C3,
        PinC4 = C4,
        PinC5 = C5,
        PinC6 = C6,
        PinC7 = C7,
        PinC8 = C8,
        PinReset = C2,
        PinClk = C3,
        PinVSC1 = C4,
        PinVSC5 = C6,
        PinVSC6 = C7,
        PinVSC7 = C8,

        /// <summary>Trigger output 0 of the coupler, driven like a contact by the sequencer.</summary>
        PinTrigg0 = 8
        #endregion
    }
}

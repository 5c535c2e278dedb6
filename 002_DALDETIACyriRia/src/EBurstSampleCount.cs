/*
 * Declares numeric codes for burst sample sizes, channels, clock dividers, current ranges, lock
 * states, measurement and spy triggers, parametric tests, pin masks and spy event masks. Each enum
 * is a flat set of constants with no methods. Many members give an existing value a second name,
 * so names from different naming schemes compare equal and a value alone cannot tell which name
 * was used. Enums marked with EnumTypeConverter also carry EnumDisplayName text, and the Flags
 * enums EPins and ESpyEvents are combined with bitwise OR.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Codes run from 1 to 5, and each step up halves the displayed size: 1 is 512 K, 2 is 256 K, 3
    /// is 128 K, 4 is 64 K and 5 is 32 K. No member is 0, so default(EBurstSampleCount) has no
    /// name.
    /// </summary>
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EBurstSampleCount
    {
        [EnumDisplayName("512 K")] BURST_SAMPLE_COUNT_512K = 1,
        [EnumDisplayName("256 K")] BURST_SAMPLE_COUNT_256K = 2,
        [EnumDisplayName("128 K")] BURST_SAMPLE_COUNT_128K = 3,
        [EnumDisplayName("64 K")] BURST_SAMPLE_COUNT_64K = 4,
        [EnumDisplayName("32 K")] BURST_SAMPLE_COUNT_32K = 5,
        /// <summary>
        /// Sample1 to Sample4 are aliases, not new codes: Sample2 == BURST_SAMPLE_COUNT_256K is
        /// true because both are 2. Since several names share a value, Enum.GetName or ToString on
        /// 1 may return any of them, so compare values rather than names.
        /// </summary>
        [EnumDisplayName("512 K")] Sample1 = 1,
        [EnumDisplayName("256 K")] Sample2 = 2,
        [EnumDisplayName("128 K")] Sample3 = 3,
        [EnumDisplayName("64 K")] Sample4 = 4,
        /// <summary>
        /// Only codes 1 and 2 have MPBURST names; 3 to 5 are reached only through the other names.
        /// </summary>
        [EnumDisplayName("512 K")] MPBURST_SAMPLE_COUNT_1 = 1,
        [EnumDisplayName("256 K")] MPBURST_SAMPLE_COUNT_2 = 2,
        /// <summary>
        /// Value1 to Value4 repeat codes 1 to 4 with the same display text as the BURST names.
        /// </summary>
        [EnumDisplayName("512 K")] Value1 = 1,
        [EnumDisplayName("256 K")] Value2 = 2,
        [EnumDisplayName("128 K")] Value3 = 3,
        [EnumDisplayName("64 K")] Value4 = 4,
    }

    /// <summary>
    /// Iso and Swp are aliases of 0x01 and 0x08. No member is 0, which is the value of an unset
    /// field of this type.
    /// </summary>
    public enum EChannelIdentifier
    {
        InternalProtocolIso = 0x01,
        InternalProtocolSwp = 0x08,
        Iso = InternalProtocolIso,
        Swp = InternalProtocolSwp
    }

    /// <summary>
    /// Each value is the divisor itself, so (int)EClockDivider.DividerBy1024 is 1024 with no
    /// lookup. 131072 is 2 to the 17th; the int base type holds it, while a 16-bit base, with a
    /// maximum of 65535, would not.
    /// </summary>
    public enum EClockDivider
    {
        DividerBy128 = 128,
        DividerBy1024 = 1024,
        DividerBy8192 = 8192,
        DividerBy131072 = 131072,
        /// <summary>
        /// Div1 divides by 1; Div_8192 is only another name for DividerBy8192.
        /// </summary>
        Div1 = 1,
        Div_8192 = DividerBy8192,
    }

    /// <summary>
    /// The byte base type limits codes to 0 to 255, and the codes used run from 0x00 to 0x33.
    /// Declaration order is not numeric order: Range_2500uA is 0x06 but comes before Range_500uA at
    /// 0x05. Anything that lists members in order should sort them by value.
    /// </summary>
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum ECurrentRange : byte
    {
        [EnumDisplayName("250 mA")] Range_250mA = 0x01,
        [EnumDisplayName("100 mA")] Range_100mA = 0x02,
        [EnumDisplayName("25 mA")] Range_25mA = 0x03,
        [EnumDisplayName("5 mA")] Range_5mA = 0x04,
        [EnumDisplayName("2500 µA")] Range_2500uA = 0x06,
        [EnumDisplayName("500 µA")] Range_500uA = 0x05,
        [EnumDisplayName("1300 µA")] Range_1300uA = 0x07,
        /// <summary>
        /// Range_0mA is 0, so it is also default(ECurrentRange) and the value of any unset field of
        /// this type.
        /// </summary>
        [EnumDisplayName("0 mA")] Range_0mA = 0x00,
        [EnumDisplayName("nA")] IccCurrentNanoAmpRange = 0x08,
        [EnumDisplayName("µA")] IccCurrentMicroAmpRange = 0x09,
        [EnumDisplayName("mA")] IccCurrentMilliAmpRange = 0x0A,
        [EnumDisplayName("A")] IccCurrentAmpRange = 0x0B,
        [EnumDisplayName("C1")] C1 = 0x0C,
        [EnumDisplayName("C2")] C2 = 0x0D,
        [EnumDisplayName("C3")] C3 = 0x0E,
        [EnumDisplayName("C4")] C4 = 0x0F,
        /// <summary>
        /// Distinct codes can share display text. For example, 0x02 Range_100mA and 0x13
        /// CurrentRange100Ma both show 100 mA, so shown text cannot be turned back into a single
        /// code.
        /// </summary>
        [EnumDisplayName("100 µA")] CurrentRange100Ua = 0x10,
        [EnumDisplayName("1 mA")] CurrentRange1Ma = 0x11,
        [EnumDisplayName("10 mA")] CurrentRange10Ma = 0x12,
        [EnumDisplayName("100 mA")] CurrentRange100Ma = 0x13,
        [EnumDisplayName("1 mA")] _1mA = 0x14,
        [EnumDisplayName("20 mA")] _20mA = 0x15,
        [EnumDisplayName("225 mA")] _225mA = 0x16,
        [EnumDisplayName("3 A")] _3A = 0x17,
        [EnumDisplayName("150 nA")] _150nA = 0x18,
        [EnumDisplayName("1 µA")] _1uA = 0x19,
        [EnumDisplayName("25 µA")] _25uA = 0x1A,
        [EnumDisplayName("125 mA")] _125mA = 0x1B,
        [EnumDisplayName("20 mA")] I20mA = 0x1C,
        [EnumDisplayName("200 mA")] I200mA = 0x1D,
        [EnumDisplayName("1 A")] I1A = 0x1E,
        [EnumDisplayName("10 A")] I10A = 0x1F,
        [EnumDisplayName("200 A")] I200A = 0x20,
        [EnumDisplayName("500 mA")] Maxi500mA = 0x21,
        [EnumDisplayName("50 mA")] Maxi50mA = 0x22,
        [EnumDisplayName("5 mA")] Maxi5mA = 0x23,
        [EnumDisplayName("500 µA")] Maxi500uA = 0x24,
        [EnumDisplayName("50 µA")] Maxi50uA = 0x25,
        [EnumDisplayName("25 mA")] C25mA = 0x26,
        [EnumDisplayName("2.5 mA")] C2_5mA = 0x27,
        [EnumDisplayName("250 µA")] C250uA = 0x28,
        [EnumDisplayName("25 µA")] C25uA = 0x29,
        [EnumDisplayName("2.5 µA")] C2_5uA = 0x2A,
        [EnumDisplayName("Type 1")] Type_1 = 0x2B,
        [EnumDisplayName("Type 2")] Type_2 = 0x2C,
        [EnumDisplayName("Type 3")] Type_3 = 0x2D,
        [EnumDisplayName("Type 4")] Type_4 = 0x2E,
        [EnumDisplayName("Type 5")] Type_5 = 0x2F,
        [EnumDisplayName("Type 7")] Type_7 = 0x30,
        [EnumDisplayName("200 mA")] FG_Range_200mA = 0x31,
        /// <summary>
        /// CURRENT_RANGE_DEFAULT is code 0x32, not 0. It therefore differs from
        /// default(ECurrentRange), which is Range_0mA.
        /// </summary>
        [EnumDisplayName("Default")] CURRENT_RANGE_DEFAULT = 0x32,
        /// <summary>
        /// The mARange and uARange names alias the Range_ codes 0x01 to 0x07 with the same text and
        /// add no new values.
        /// </summary>
        [EnumDisplayName("250 mA")] mARange250 = Range_250mA,
        [EnumDisplayName("100 mA")] mARange100 = Range_100mA,
        [EnumDisplayName("25 mA")] mARange25 = Range_25mA,
        [EnumDisplayName("5 mA")] mARange5 = Range_5mA,
        [EnumDisplayName("2500 µA")] uARangeValue2500 = Range_2500uA,
        [EnumDisplayName("500 µA")] uARange500 = Range_500uA,
        [EnumDisplayName("1300 µA")] uARange1300 = Range_1300uA,
        /// <summary>
        /// PRANGE_60MA takes 0x33, the code after CURRENT_RANGE_DEFAULT, although it is declared
        /// after the aliases.
        /// </summary>
        [EnumDisplayName("60 mA")] PRANGE_60MA = 0x33,
    }

    /// <summary>
    /// Locked equals Enabled (1), so a status of 1 matches both names; 0 has no member.
    /// </summary>
    public enum ELockStatus
    {
        Enabled = 0x01,
        Disabled = 0x02,
        Locked = Enabled,
        TEMPORARY = 0x03
    }

    /// <summary>
    /// Plain int codes in three families: single events below 0x100, WAIT_ codes with bit 31 set,
    /// and aliases of both. For pins C1 to C8 (C5 has no code) the rising edge is 1 to 7 and the
    /// falling edge adds 8, so C3 is 0x3 rising and 0xb falling. SWP_S2 breaks this pattern with
    /// 0x8 and 0x10.
    /// </summary>
    public enum EMeasureTrigger
    {
        NO_EVENT = 0x0,
        C1_RISING_EDGE = 0x1,
        C1_FALLING_EDGE = 0x9,

        C2_RISING_EDGE = 0x2,
        C2_FALLING_EDGE = 0xa,

        C3_RISING_EDGE = 0x3,
        C3_FALLING_EDGE = 0xb,

        CLOCK_PRESENCE = 0x2f,

        C4_RISING_EDGE = 0x4,
        C4_FALLING_EDGE = 0xc,

        C6_RISING_EDGE = 0x5,
        C6_FALLING_EDGE = 0xd,

        SWP_S2_RISING_EDGE = 0x8,
        SWP_S2_FALLING_EDGE = 0x10,

        C7_RISING_EDGE = 0x6,
        C7_FALLING_EDGE = 0xe,

        C8_RISING_EDGE = 0x7,
        C8_FALLING_EDGE = 0xf,

        SWP_S1_LOGIC_RISING_EDGE = 0x11,
        SWP_S1_LOGIC_FALLING_EDGE = 0x13,

        SWP_S2_LOGIC_RISING_EDGE = 0x12,
        SWP_S2_LOGIC_FALLING_EDGE = 0x14,

        CARD_DETECT = 0x15,
        SWP_UICC_SOF = 0x20,
        SWP_CLF_SOF = 0x21,
        SWP_UICC_EOF = 0x22,
        SWP_CLF_EOF = 0x23,
        USB_SYNC = 0x27,
        USB_EOP = 0x28,
        TRIGGER_IN = 0x24,
        USER_EVENT0 = 0x31,
        USER_EVENT1 = 0x32,
        USER_EVENT2 = 0x33,
        USER_EVENT3 = 0x34,
        USER_EVENT4 = 0x35,
        USER_EVENT5 = 0x36,
        USER_EVENT6 = 0x37,
        USER_EVENT7 = 0x38,
        I2C_START = 0x39,
        I2C_STOP = 0x3a,
        I2C_ACK = 0x3b,
        DCLB_PCD_SOF_A = 0x3e,
        DCLB_PCD_EOF_A = 0x3f,
        DCLB_PICC_SOF_A = 0x41,
        DCLB_PICC_EOF_A = 0x42,
        DCLB_PCD_SOF_B = 0x44,
        DCLB_PCD_EOF_B = 0x45,
        DCLB_PICC_SOF_B = 0x47,
        DCLB_PICC_EOF_B = 0x48,

        /// <summary>
        /// These start-bit and character codes fill gaps between the event codes above, so numeric
        /// order differs from declaration order.
        /// </summary>
        ISO_START_BIT_IFD = 0x18,
        ISO_START_BIT_ICC = 0x19,
        SWP_END_OF_CHAR_CLF = 0x1a,
        SWP_END_OF_CHAR_UICC = 0x1b,
        USB_CHAR = 0x26,
        I2C_START_BIT = 0x3d,
        DCLB_PCD_START_BIT_A = 0x40,
        DCLB_PICC_START_BIT_A = 0x43,
        DCLB_PCD_START_BIT_B = 0x46,
        DCLB_PICC_START_BIT_B = 0x49,
        SPI_START_BIT_MASTER = 0x64,
        SPI_START_BIT_SLAVE = 0x65,

        /// <summary>
        /// WAIT_ codes set bit 31, which makes them negative as an int and needs the unchecked
        /// cast; 0x80000101 becomes -2147483391. The second byte holds the EPins bit of the same
        /// pin: C1 0x01, C3 0x04 and C8 0x80 become 0x100, 0x400 and 0x8000. Bit 0 is 1 for ON and
        /// 0 for OFF.
        /// </summary>
        WAIT_C1_ON = unchecked((int)0x80000101),
        WAIT_C1_OFF = unchecked((int)0x80000100),
        WAIT_C2_ON = unchecked((int)0x80000201),
        WAIT_C2_OFF = unchecked((int)0x80000200),
        WAIT_C3_ON = unchecked((int)0x80000401),
        WAIT_C3_OFF = unchecked((int)0x80000400),
        WAIT_C4_ON = unchecked((int)0x80000801),
        WAIT_C4_OFF = unchecked((int)0x80000800),
        WAIT_C6_ON = unchecked((int)0x80002001),
        WAIT_C6_OFF = unchecked((int)0x80002000),
        WAIT_C7_ON = unchecked((int)0x80004001),
        WAIT_C7_OFF = unchecked((int)0x80004000),
        WAIT_C8_ON = unchecked((int)0x80008001),
        WAIT_C8_OFF = unchecked((int)0x80008000),

        /// <summary>
        /// ISO waits start from 0x90000000. Bit 0x00100000 separates END from START and bit
        /// 0x00010000 separates TX from RX, so WAIT_ISO_END_TX is 0x90110000.
        /// </summary>
        WAIT_ISO_START_RX = unchecked((int)0x90000000),
        WAIT_ISO_START_TX = unchecked((int)0x90010000),
        WAIT_ISO_END_RX = unchecked((int)0x90100000),
        WAIT_ISO_END_TX = unchecked((int)0x90110000),
        /// <summary>
        /// A1R to A7F, and later the ClkFront, RstFront and IoFront names, alias the C1 to C7 edge
        /// codes. For example, ClkFrontUp is 0x3 like C3_RISING_EDGE, and RstFrontDown is 0xa like
        /// C2_FALLING_EDGE.
        /// </summary>
        A1R = C1_RISING_EDGE,
        A1F = C1_FALLING_EDGE,
        A2R = C2_RISING_EDGE,
        A2F = C2_FALLING_EDGE,
        A3R = C3_RISING_EDGE,
        A3F = C3_FALLING_EDGE,
        A4R = C4_RISING_EDGE,
        A4F = C4_FALLING_EDGE,
        A6R = C6_RISING_EDGE,
        A6F = C6_FALLING_EDGE,
        A7R = C7_RISING_EDGE,
        A7F = C7_FALLING_EDGE,
        /// <summary>
        /// From Uart1 at 0x66 the new codes run one by one up to 0xD7; names set equal to another
        /// member add no code.
        /// </summary>
        Uart1 = 0x66,
        Uart2 = 0x67,
        Swp = 0x68,
        SwpUpdateOutIdle = 0x69,
        SwpError = 0x6A,
        SwpUpdateOutContact = 0x6B,
        UartError = 0x6C,
        BaudRateLost = 0x6D,
        SlaveSwpFrame = 0x6E,
        SlaveSwpBeginMessage = 0x6F,
        SlaveSwpEndMessage = 0x70,
        MasterSwpError = 0x71,
        SwpActivation = 0x72,
        SwpDeactivation = 0x73,
        MasterSwpFrame = 0x74,
        SlaveSwpError = 0x75,
        Uart1Error = 0x76,
        Uart2Error = 0x77,
        Rst = 0x78,
        RstChgIccLow = 0x79,
        Clock = 0x7A,
        ClockIccRun = 0x7B,
        IO = 0x7C,
        IOIccRun = 0x7D,
        C7 = 0x7E,
        C7IccRun = 0x7F,
        C6 = 0x80,
        C6IccRun = 0x81,
        C5 = 0x82,
        C5IccRun = 0x83,
        C3 = 0x84,
        C3IccRun = 0x85,
        IccH = 0x86,
        IccDeltaH = 0x87,
        IccRun = 0x88,
        IccDeltaRun = 0x89,
        ClkFrontUp = C3_RISING_EDGE,
        ClkFrontDown = C3_FALLING_EDGE,
        ClkOut1FrontUp = 0x8A,
        ClkOut1FrontDown = 0x8B,
        ClkOut2FrontUp = 0x8C,
        ClkOut2FrontDown = 0x8D,
        ClkOut3FrontUp = 0x8E,
        ClkOut3FrontDown = 0x8F,
        IccFrontUp = 0x90,
        IccFrontDown = 0x91,
        IccPinFrontUp = 0x92,
        IccPinFrontDown = 0x93,
        RstFrontUp = C2_RISING_EDGE,
        RstFrontDown = C2_FALLING_EDGE,
        IoFrontDown = C7_FALLING_EDGE,
        IoFrontUp = C7_RISING_EDGE,
        Io13US0FrontDown = 0x94,
        Io13US0FrontUp = 0x95,
        /// <summary>
        /// The sixteen C1_Forcing codes are 0x96 plus 1 for Rising, 2 for ExternalFront_Enabled, 4
        /// for Without detector and filter, and 8 for LowtoHigh. For example, Rising, Without,
        /// LowtoHigh with ExternalFront is 0x96 + 1 + 2 + 4 + 8 = 0xA5.
        /// </summary>
        C1_ForcingFalling_WithTransientDetector_WithGlitchFilter_HightoLowLevel = 0x96,
        C1_ForcingRising_WithTransientDetector_WithGlitchFilter_HightoLowLevel = 0x97,
        C1_ForcingFalling_WithTransientDetector_WithGlitchFilter_HightoLowLevel_ExternalFront_Enabled = 0x98,
        C1_ForcingRising_WithTransientDetector_WithGlitchFilter_HightoLowLevel_ExternalFront_Enabled = 0x99,
        C1_ForcingFalling_WithoutTransientDetector_WithoutGlitchFilter_HightoLowLevel = 0x9A,
        C1_ForcingRising_WithoutTransientDetector_WithoutGlitchFilter_HightoLowLevel = 0x9B,
        C1_ForcingFalling_WithoutTransientDetector_WithoutGlitchFilter_HightoLowLevel_ExternalFront_Enabled = 0x9C,
        C1_ForcingRising_WithoutTransientDetector_WithoutGlitchFilter_HightoLowLevel_ExternalFront_Enabled = 0x9D,
        C1_ForcingFalling_WithTransientDetector_WithGlitchFilter_LowtoHighLevel = 0x9E,
        C1_ForcingRising_WithTransientDetector_WithGlitchFilter_LowtoHighLevel = 0x9F,
        C1_ForcingFalling_WithTransientDetector_WithGlitchFilter_LowtoHighLevel_ExternalFront_Enabled = 0xA0,
        C1_ForcingRising_WithTransientDetector_WithGlitchFilter_LowtoHighLevel_ExternalFront_Enabled = 0xA1,
        C1_ForcingFalling_WithoutTransientDetector_WithoutGlitchFilter_LowtoHighLevel = 0xA2,
        C1_ForcingRising_WithoutTransientDetector_WithoutGlitchFilter_LowtoHighLevel = 0xA3,
        C1_ForcingFalling_WithoutTransientDetector_WithoutGlitchFilter_LowtoHighLevel_ExternalFront_Enabled = 0xA4,
        C1_ForcingRising_WithoutTransientDetector_WithoutGlitchFilter_LowtoHighLevel_ExternalFront_Enabled = 0xA5,
        ExternalTrigger_Falling = 0xA6,
        ExternalTrigger_Rising = 0xA7,
        /// <summary>
        /// I1 to I4 each take four codes in the order base, Fall, Pulse1, Pulse2, so In starts at
        /// 0xA8 + 4 × (n − 1); I3 is at 0xB0. I5 adds Pulse3 at 0xBC.
        /// </summary>
        I1 = 0xA8,
        I1_Fall = 0xA9,
        I1_Pulse1 = 0xAA,
        I1_Pulse2 = 0xAB,
        I2 = 0xAC,
        I2_Fall = 0xAD,
        I2_Pulse1 = 0xAE,
        I2_Pulse2 = 0xAF,
        I3 = 0xB0,
        I3_Fall = 0xB1,
        I3_Pulse1 = 0xB2,
        I3_Pulse2 = 0xB3,
        I4 = 0xB4,
        I4_Fall = 0xB5,
        I4_Pulse1 = 0xB6,
        I4_Pulse2 = 0xB7,
        I5 = 0xB8,
        I5_Fall = 0xB9,
        I5_Pulse1 = 0xBA,
        I5_Pulse2 = 0xBB,
        I5_Pulse3 = 0xBC,
        /// <summary>
        /// Each _Postponed code from 0xC4 to 0xCA is its plain code from 0xBD to 0xC3 plus 7, in
        /// the same order; I1_VPP is 0xC3 and I1_VPP_Postponed is 0xCA.
        /// </summary>
        I1_Post_Clock = 0xBD,
        I1_Pre_Clock = 0xBE,
        I1_Clock_Glitch = 0xBF,
        I1_VCC_Glitch = 0xC0,
        I1_PPS_Limit = 0xC1,
        I1_PPS_Limit_Bidirectional = 0xC2,
        I1_VPP = 0xC3,
        I1_Post_Clock_Postponed = 0xC4,
        I1_Pre_Clock_Postponed = 0xC5,
        I1_Clock_Glitch_Postponed = 0xC6,
        I1_VCC_Glitch_Postponed = 0xC7,
        I1_PPS_Limit_Postponed = 0xC8,
        I1_PPS_Limit_Bidirectional_Postponed = 0xC9,
        I1_VPP_Postponed = 0xCA,
        I4_USB_VBUS = 0xCB,
        I1_ClockRst = 0xCC,
        I1_ClockRst_Postponed = 0xCD,
        I1_RstHigh = 0xCE,
        I1_RstHigh_Postponed = 0xCF,
        I1_ClockStop = 0xD0,
        /// <summary>
        /// I2C_Start reuses the 0x39 code of I2C_START; the other I2C names from 0xD1 are new
        /// codes.
        /// </summary>
        I2C_Start = I2C_START,
        I2C_StartStop = 0xD1,
        I2C_Read = 0xD2,
        I2C_Write = 0xD3,
        MeasureTriggerExtI2cWrite = 0xD4,
        MeasureTriggerExtI2cWriteNAck = 0xD5,
        MeasureTriggerExtI2cRead = 0xD6,
        MeasureTriggerExtI2cReadNAck = 0xD7,
        /// <summary>
        /// DEFAULT_TRIGGER is NO_EVENT, 0, which is also default(EMeasureTrigger).
        /// </summary>
        DEFAULT_TRIGGER = NO_EVENT,
    }

    /// <summary>
    /// FirstToLastPoint is 0, and so are Forward and the default; LastToFirstPoint is 1.
    /// </summary>
    public enum EParametricTestDirection
    {
        FirstToLastPoint,
        LastToFirstPoint,
        Forward = FirstToLastPoint,
    }

    /// <summary>
    /// Each member carries both EnumDisplayName and Description with the same text.
    /// </summary>
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EParametricTestMode
    {
        [EnumDisplayName("V=f(I)")]
        [Description("V=f(I)")]
        ForceCurrent_MeasureVoltage,
        [Description("I=f(V)")]
        [EnumDisplayName("I=f(V)")]
        ForceVoltage_MeasureCurrent,
        /// <summary>
        /// TestBreakdown aliases ForceCurrent_MeasureVoltage (0), so a stored 0 cannot show whether
        /// a breakdown test was meant.
        /// </summary>
        [EnumDisplayName("V=f(I)")]
        [Description("V=f(I)")]
        TestBreakdown = ForceCurrent_MeasureVoltage
    }

    /// <summary>
    /// Flags on a byte: PinC1 to PinC8 are bits 0 to 7, so pins combine with OR. PinC1 | PinC3 is
    /// 0x05, and all eight pins are 0xFF.
    /// </summary>
    [System.Flags]
    public enum EPins : byte
    {
        PinC1 = 0x01,
        PinC2 = 0x02,
        PinC3 = 0x04,
        PinC4 = 0x08,
        PinC5 = 0x10,
        PinC6 = 0x20,
        PinC7 = 0x40,
        PinC8 = 0x80,
        /// <summary>
        /// C1 to C8 are aliases of the PinC bits.
        /// </summary>
        C1 = PinC1,
        C2 = PinC2,
        C3 = PinC3,
        C4 = PinC4,
        C5 = PinC5,
        C6 = PinC6,
        C7 = PinC7,
        C8 = PinC8,
        /// <summary>
        /// IRQ status bits as IRQGet reads them: A0 is bit 0 (LO), A1 bit 1 (HI), DigMute bit 2 (soft
        /// mute), Osc bit 3, Iip bit 4 (IIP3), Chi bit 6 and PotHi bit 7 (OTR).
        /// </summary>
        A0 = 0x01,
        A1 = 0x02,
        DigMute = 0x04,
        Osc = 0x08,
        Iip = 0x10,
        /// <summary>
        /// The A0 to PotHi set reuses pin bits and leaves 0x20 unnamed, so a value alone cannot
        /// tell a pin mask from a status mask; only the caller knows which was meant.
        /// </summary>
        Chi = 0x40,
        PotHi = 0x80
    }

    /// <summary>
    /// Cycle is the ExternalClock code 1 and Normal10Ns is the InternalClock code 2; 0 has no
    /// member.
    /// </summary>
    public enum ESpyClockMode
    {
        ExternalClock = 0x1,
        // startMode : 1
        InternalClock = 0x2, // starMode : 2
        Cycle = ExternalClock,
        Normal10Ns = InternalClock
    }

    /// <summary>
    /// Flags on a long, so masks can use bits above 31. EN_C1 to EN_C8 are bits 0 to 6 (C5 has no
    /// bit), and EN_ALL_PINS_VOLTAGE, 0x7F, is exactly their union.
    /// </summary>
    [System.Flags]
    public enum ESpyEvents : long
    {
        // TSpyEventPolarity
        None = 0x0, // 0x000000

        EN_C1 = 0x0000001, // 0x000001
        EN_C2 = 0x0000002, // 0x000002
        EN_C3 = 0x0000004, // 0x000004
        EN_C4 = 0x0000008, // 0x000008
        EN_C6 = 0x0000010, // 0x000010
        EN_C7 = 0x0000020, // 0x000020
        EN_C8 = 0x0000040, // 0x000040  

        /// <summary>
        /// EN_CHAR_ISO is two bits, 0x100 | 0x80, and shares 0x100 with EN_ETU. HasFlag(EN_ETU) is
        /// therefore true whenever EN_CHAR_ISO is set, while HasFlag(EN_CHAR_ISO) needs both bits.
        /// </summary>
        EN_CHAR_ISO = 0x0000180, // 0x000180

        EN_ETU = 0x00000100, // 0x000100
        EN_AUXIN = 0x00000200, // 0x000200
        EN_USER = 0x00000400, // 0x000400

        // Carte (identique star V1)
        EN_VCCMEAS = 0x00000800, // 0x000800
        EN_ICCMEAS = 0x00001000, // 0x001000
        EN_C6_ICC = 0x00002000, // 0x002000

        // Interface SWP
        EN_CHAR_SWP = 0x000004000, // 0x004000
        EN_S1 = 0x00008000, // 0x008000
        EN_S2 = 0x00010000, // 0x010000
        EN_FILTER_S1 = 0x00020000, // 0x020000
        EN_FILTER_S2 = 0x00040000, // 0x040000

        // USB
        EN_CHAR_USB = 0x00080000, // 0x080000

        // MP300
        EN_ALL_PINS_VOLTAGE = 0x07F, // 0x0007F
        EN_AUXOUT = 0x00100000, //0x100000

        EN_CHAR_I2C = 0x00200000, // 0x200000

        EN_NOISE = 0x00400000, // 0x400000

        EN_CHAR_DCLB = 0x00800000, // 0x800000

        EN_CHAR_SPI = 0x01000000, // 0x1000000

        EN_CHAR_NFCWI = 0x02000000, // 0x2000000

        EN_CHAR_DWP = 0x04000000, // 0x4000000
        /// <summary>
        /// Generic events: ALL sets every bit; VCC_GLOBAL, ICC_ANALOG and USER_OP are the VCC and ICC
        /// analog and user events above. The others take the free bits from 0x8000000 on; those past
        /// bit 31 are only compared and never reach the 32-bit mask sent by OpenLog.
        /// </summary>
        ALL = -1,
        VCC_GLOBAL = EN_VCCMEAS,
        ICC_ANALOG = EN_ICCMEAS,
        USER_OP = EN_USER,
        /// <summary>
        /// SKIPPED, at bit 27, is the bit right after EN_CHAR_DWP at bit 26. ALL, being -1 as a
        /// long, has all 64 bits set, so HasFlag of any member on ALL is true.
        /// </summary>
        SKIPPED = 0x8000000,
        CHAR_TIME = 0x10000000,
        CHAR_15111COMET = 0x20000000,
        CHAR_15111SIM = 0x40000000,
        /// <summary>
        /// CHAR_15111BEEP, at 0x80000000, is bit 31 and would be negative as an int. CHAR_15111LOCK
        /// to CHAR_15111EMDREF use bits 32 to 36, which only the long base type holds.
        /// </summary>
        CHAR_15111BEEP = 0x80000000,
        CHAR_15111LOCK = 0x100000000,
        CHAR_JCOP = 0x200000000,
        CARD_PARTS = 0x400000000,
        CHAR_1443C = 0x800000000,
        CHAR_15111EMDREF = 0x1000000000,
        // SC1
        /// <summary>
        /// Each coupler below reports its own events in its own mask, numbered as bits from 0x1 in
        /// the order the coupler lists them, so the same bit means different events on different
        /// couplers.
        /// </summary>
        Uart1_OUT_Spy = 0x00000001,
        /// <summary>
        /// Because each coupler set restarts at 0x1, the value 1 equals EN_C1, Uart1_OUT_Spy, IccH,
        /// Clock, TransitionClk, I1Fall and EvtSwpRx all at once; HasFlag and ToString cannot tell
        /// these apart.
        /// </summary>
        Uart2_OUT_Spy = 0x00000002,
        VccFall = 0x00000004,
        VccRise = 0x00000008,
        VccFast = 0x00000010,
        VccSlow = 0x00000020,
        IoErrorResponse = 0x00000040,
        IoBadTs = 0x00000080,
        OverCurrentFall = 0x00000100,
        QuickVccDownResponse = 0x00000200,
        QuickVccUpResponse = 0x00000400,
        QuickVccAndClockDownResponse = 0x00000800,
        QuickVccAndClockUpResponse = 0x00001000,
        IoVariationBeforeVccRising = 0x00002000,
        UartError = 0x00004000,
        BaudRateVariation = 0x00008000,
        SwpSlave = 0x00010000,
        UartSpyManual = 0x00020000,
        Uart = 0x00040000,
        CardSkimming = 0x00080000,
        // TC1
        IccH = 0x00000001,
        IccDeltaLow = 0x00000002,
        IccDeltaHigh = 0x00000004,
        SatC1 = 0x00000008,
        SatC2 = 0x00000010,
        SatC3 = 0x00000020,
        SatC6 = 0x00000040,
        SatC7IO = 0x00000080,
        SatSlowC4Bat = 0x00000100,
        SatSlowC8Clk = 0x00000200,
        SatSlowC5Gnd = 0x00000400,
        // TC2
        Clock = 0x00000001,
        Clock1 = 0x00000002,
        Clock2 = 0x00000004,
        Clock3 = 0x00000008,
        Vcc = 0x00000010,
        Reset = 0x00000020,
        IO = 0x00000040,
        Io13US0 = 0x00000080,
        Iccd = 0x00000100,
        IccTot = 0x00000200,
        IO_13US_1 = 0x00000400,
        IccPin = 0x00000800,
        // TC2 spy
        TransitionClk = 0x00000001,
        TransitionC1 = 0x00000002,
        TransitionC2 = 0x00000004,
        TransitionC3 = 0x00000008,
        TransitionC5 = 0x00000010,
        TransitionC6 = 0x00000020,
        TransitionC7 = 0x00000040,
        TransitionRST = 0x00000080,
        TransitionI = 0x00000100,
        TransitionSw1 = 0x00000200,
        TransitionLimitationI = 0x00000400,
        TransitionAlimOff = 0x00000800,
        // TC3
        I1Fall = 0x00000001,
        I1Rise = 0x00000002,
        I2Fall = 0x00000004,
        I2Rise = 0x00000008,
        I3Fall = 0x00000010,
        I3Rise = 0x00000020,
        I4Fall = 0x00000040,
        I4Rise = 0x00000080,
        I1VCCGlitch = 0x00000100,
        I1VPP = 0x00000200,
        I1ClockGlitch = 0x00000400,
        I1PrePostClockFalling = 0x00000800,
        I1PrePostClockHighTouched = 0x00001000,
        I1PrePostClockLowTouched = 0x00002000,
        I1PrePostClockRising = 0x00004000,
        I1PPsClockEvent = 0x00008000,
        I1ResetHigh = 0x00010000,
        I1ResetClockStopLow = 0x00020000,
        I2CStart = 0x00040000,
        I5DWReady = 0x00080000,
        // TC3 spy
        EvtSwpRx = 0x00000001,
        EvtSwpTx = 0x00000002,
        EvtSwpAtr = 0x00000004,
        EvtSwpAts = 0x00000008,
        EvtSwpS2RReq = 0x00000010,
        EvtSwpS2RSof = 0x00000020,
        EvtSwpS2REof = 0x00000040,
        EvtSwpS2RCrc = 0x00000080,
        EvtSwpR2SFrame = 0x00000100,
        EvtSwpR2SSof = 0x00000200,
        EvtSwpR2SEof = 0x00000400,
        EvtSwpS2RFrame = 0x00000800,
        EvtStart7816 = 0x00001000,
        EvtOpenClk = 0x00002000,
        EvtOpenIo = 0x00004000,
        EvtTimeout = 0x00008000,
        EvtStop7816 = 0x00010000,
        EvtSwpHwAtr = 0x00020000,
        EvtDebugRx = 0x00040000,
        EvtExtI2cWrite = 0x00080000,
    }

    /// <summary>
    /// Trigger-out codes have their own numbering. C1 to C8 match the EMeasureTrigger rising-edge
    /// codes (1 to 7, no C5), but many other names differ: I1 is 0x64 here and 0xA8 there. A cast
    /// between the two enums therefore changes the event.
    /// </summary>
    public enum ESpyTriggerOut
    {
        NO_EVENT = 0x0,
        C1 = 0x1,
        C2 = 0x2,
        C3 = 0x3,
        C4 = 0x4,
        C6 = 0x5,
        C7 = 0x6,
        C8 = 0x7,
        SWP_S2 = 0x8,
        /// <summary>
        /// 0x011 is simply 0x11.
        /// </summary>
        SWP_S1_LOGIC = 0x011,
        SWP_S2_LOGIC = 0x12,
        SWP_UICC_SOF = 0x20,
        SWP_CLF_SOF = 0x21,
        SWP_UICC_EOF = 0x22,
        SWP_CLF_EOF = 0x23,
        USB_SYNC = 0x27,
        USB_EOP = 0x28,
        I2C_START = 0x39,
        I2C_STOP = 0x3a,
        I2C_ACK = 0x3b,
        /// <summary>
        /// DCLB codes come in triples of SOF, EOF and CHAR for each side and type: PCD_A 0x3D–0x3F,
        /// PICC_A 0x40–0x42, PCD_B 0x43–0x45, PICC_B 0x46–0x48. EMeasureTrigger uses the same
        /// triples one code higher, with start-bit codes in the third place.
        /// </summary>
        DCLB_PCD_SOF_A = 0x3D,
        DCLB_PCD_EOF_A = 0x3E,
        DCLB_PICC_SOF_A = 0x40,
        DCLB_PICC_EOF_A = 0x41,
        DCLB_PCD_SOF_B = 0x43,
        DCLB_PCD_EOF_B = 0x44,
        DCLB_PICC_SOF_B = 0x46,
        DCLB_PICC_EOF_B = 0x47,
        /// <summary>
        /// These character and frame codes sit in gaps between the event codes, so numeric order
        /// differs from declaration order.
        /// </summary>
        ISO_CHAR_IFD = 0x1C,
        ISO_CHAR_ICC = 0x1D,
        SWP_CHAR_CLF = 0x1E,
        SWP_CHAR_UICC = 0x1F,
        USB_CHAR = 0x29,
        I2C_CHAR = 0x3c,
        DCLB_PCD_CHAR_A = 0x3F,
        DCLB_PICC_CHAR_A = 0x42,
        DCLB_PCD_CHAR_B = 0x45,
        DCLB_PICC_CHAR_B = 0x48,
        DCLB_PHASE = 0x4A,
        SPI_MASTER_CHAR = 0x50,
        SPI_SLAVE_CHAR = 0x51,
        SWP_FRAME_CLF = 0x2A,
        SWP_FRAME_UICC = 0x2B,
        ISO_FRAME_IFD = 0x2c,
        ISO_FRAME_ICC = 0x2d,
        /// <summary>
        /// Four names alias NO_EVENT (0), which is also the default value.
        /// </summary>
        NoneProcessing = NO_EVENT,
        NoTriggerOut = NO_EVENT,
        DEFAULT_SPY_TRIGGER_OUT = NO_EVENT,
        Unused = NO_EVENT,
        /// <summary>
        /// A1R to A8R alias C1 to C8; like C5, A5R does not exist.
        /// </summary>
        A1R = C1,
        A2R = C2,
        A3R = C3,
        A4R = C4,
        A6R = C6,
        A7R = C7,
        A8R = C8,
        /// <summary>
        /// From Uart1Frame at 0x52 the new codes run one by one up to 0x84, apart from the
        /// I2C_Start alias.
        /// </summary>
        Uart1Frame = 0x52,
        Uart2Frame = 0x53,
        VccRise = 0x54,
        VccFall = 0x55,
        SkimmingRecordBusy = 0x56,
        SkimmingBusy = 0x57,
        IoError = 0x58,
        UartError = 0x59,
        BaudRateLost = 0x5A,
        SwpBeginMessage = 0x5B,
        SwpEndOfMessage = 0x5C,
        SwpError = 0x5D,
        SwpActivation = 0x5E,
        SwpDeactivation = 0x5F,
        SwpSlaveFrame = 0x60,
        SwpMasterFrame = 0x61,
        VccSlowOrder = 0x62,
        VccSlowSynchro = 0x63,
        I1 = 0x64,
        I1_Fall = 0x65,
        I1_Pulse1 = 0x66,
        I1_Pulse2 = 0x67,
        I2 = 0x68,
        I2_Fall = 0x69,
        I2_Pulse1 = 0x6A,
        I2_Pulse2 = 0x6B,
        I1_VCC_Glitch = 0x6C,
        I1_VPP = 0x6D,
        I1_Post_Clock = 0x6E,
        I1_Post_Clock_Postponed = 0x6F,
        I1_Pre_Clock = 0x70,
        I1_Pre_Clock_Postponed = 0x71,
        I1_Clock_Glitch = 0x72,
        I1_Clock_Glitch_Postponed = 0x73,
        I1_PPS_Limit = 0x74,
        I1_PPS_Limit_Bidirectional = 0x75,
        I1_RstHigh = 0x76,
        I1_ClockStop = 0x77,
        I1_ClockRst = 0x78,
        I1_ClockRst_Postponed = 0x79,
        I2C_Start = I2C_START,
        I2C_StartStop = 0x7A,
        I2C_Read = 0x7B,
        I2C_Write = 0x7C,
        EvtExtI2cWrite = 0x7D,
        EvtExtI2cWriteNAck = 0x7E,
        EvtExtI2cRead = 0x7F,
        EvtExtI2cReadNAck = 0x80,
        TRIG_OUT_SYNC_FRAME_PATTERN = 0x81,
        TRIG_OUT_ASYNC_FRAME_PATTERN = 0x82,
        TRIG_OUT_MANUAL = 0x83,
        TRIG_OUT_SELECTIVE = 0x84,
    }
}

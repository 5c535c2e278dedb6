using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia
{
    /// <summary>
    /// Values run from 1 for the largest count down to 5 for the smallest, so a higher code means
    /// fewer samples; 0 is not a member.
    /// </summary>
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EBurstSampleCount
    {
        [EnumDisplayName("512 K")] BURST_SAMPLE_COUNT_512K = 1,
        [EnumDisplayName("256 K")] BURST_SAMPLE_COUNT_256K = 2,
        [EnumDisplayName("128 K")] BURST_SAMPLE_COUNT_128K = 3,
        [EnumDisplayName("64 K")] BURST_SAMPLE_COUNT_64K = 4,
        [EnumDisplayName("32 K")] BURST_SAMPLE_COUNT_32K = 5,
    }

    public enum EChannelIdentifier
    {
        InternalProtocolIso = 0x01,
        InternalProtocolSwp = 0x08
    }

    public enum EClockDivider
    {
        DividerBy128 = 128,
        /// <summary>
        /// Each member equals its divisor, so the value can be used directly as a division factor,
        /// e.g. a 1024 divider turns 13.56 MHz into about 13.24 kHz.
        /// </summary>
        DividerBy1024 = 1024,
        DividerBy8192 = 8192,
        DividerBy131072 = 131072,
    }

    [TypeConverter(typeof (EnumTypeConverter))]
    public enum ECurrentRange : byte
    {
        /// <summary>
        /// Codes are not ordered by range size: 2500 µA is 0x06 while 500 µA is 0x05, so never
        /// compare or sort by the numeric value.
        /// </summary>
        [EnumDisplayName("250 mA")] Range_250mA = 0x01,
        [EnumDisplayName("100 mA")] Range_100mA = 0x02,
        [EnumDisplayName("25 mA")] Range_25mA = 0x03,
        [EnumDisplayName("5 mA")] Range_5mA = 0x04,
        [EnumDisplayName("2500 µA")] Range_2500uA = 0x06,
        [EnumDisplayName("500 µA")] Range_500uA = 0x05,
        [EnumDisplayName("1300 µA")] Range_1300uA = 0x07,
        [EnumDisplayName("0 mA")] Range_0mA = 0x00
    }

    public enum ELockStatus
    {
        Enabled = 0x01,
        Disabled = 0x02
    }

    public enum EMeasureTrigger
    {
        NO_EVENT = 0x0,
        C1_RISING_EDGE = 0x1,
        /// <summary>
        /// Falling edges are the rising-edge code plus 8 for C1 to C8 (C1 0x1 becomes 0x9); pins C6
        /// to C8 are coded 5 to 7, as C5 has no code.
        /// </summary>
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
        /// Wait codes set the top bit, so they are negative as int; the pin mask sits in bits 8-15
        /// and bit 0 chooses on (1) or off (0).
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
        /// Bit 16 selects TX instead of RX and bit 20 selects end instead of start.
        /// </summary>
        WAIT_ISO_START_RX = unchecked((int)0x90000000),
        WAIT_ISO_START_TX = unchecked((int)0x90010000),
        WAIT_ISO_END_RX = unchecked((int)0x90100000),
        WAIT_ISO_END_TX = unchecked((int)0x90110000),
    }

    public enum EParametricTestDirection
    {
        FirstToLastPoint,
        LastToFirstPoint,
    }

    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EParametricTestMode
    {
        [EnumDisplayName("V=f(I)")]
        [Description("V=f(I)")]
        ForceCurrent_MeasureVoltage,
        [Description("I=f(V)")]
        [EnumDisplayName("I=f(V)")]
        ForceVoltage_MeasureCurrent
    }

    /// <summary>
    /// Flags: bit n-1 stands for pin Cn, so C1|C3 is 0x05; all eight pins give 0xFF.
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
        PinC8 = 0x80
    }

    public enum ESpyClockMode
    {
        ExternalClock = 0x1,
        // startMode : 1
        InternalClock = 0x2 // starMode : 2
    }

    [System.Flags]
    public enum ESpyEvents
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
        /// Composite value 0x180 overlaps EN_ETU (0x100), so testing for EN_ETU also matches
        /// EN_CHAR_ISO.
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
    }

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
        /// DCLB codes here are one lower than the same names in EMeasureTrigger (0x3D against
        /// 0x3E), so the two enums must not be converted into each other by value.
        /// </summary>
        DCLB_PCD_SOF_A = 0x3D,
        DCLB_PCD_EOF_A = 0x3E,
        DCLB_PICC_SOF_A = 0x40,
        DCLB_PICC_EOF_A = 0x41,
        DCLB_PCD_SOF_B = 0x43,
        DCLB_PCD_EOF_B = 0x44,
        DCLB_PICC_SOF_B = 0x46,
        DCLB_PICC_EOF_B = 0x47,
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
        ISO_FRAME_ICC = 0x2d
    }
}

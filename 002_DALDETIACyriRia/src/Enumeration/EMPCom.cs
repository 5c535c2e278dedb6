/*
 * Declares more device codes: field units, device modes, contactless frame and signal triggers,
 * flush flags, Icc monitor commands, communication modes, modulation kinds, a parametric-test
 * error code, pin states, pulse types, RF frequency resolutions, RF measure triggers, SPI
 * parameters, spy event modes and spy levels. They are plain constants with no behaviour. Three of
 * the enums carry TypeConverter attributes, and several give one value more than one name, so
 * comparisons should use values rather than names.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration
{
    #region EClFieldUnit

    /// <summary>
    /// AmperePerMeter is 0, so it is the default unit.
    /// </summary>
    public enum EClFieldUnit
    {
        AmperePerMeter = 0, Percent = 1
    }

    #endregion

    #region EDeviceMode

    /// <summary>
    /// MP300 is 0 and STAR is 1, with Normal and RFU1 as aliases. Super has no initializer, so it
    /// takes the value after RFU1, 1 + 1 = 2; inserting a member between RFU1 and Super would
    /// change Super's value.
    /// </summary>
    public enum EDeviceMode
    {
        MP300, STAR,
        Normal = MP300,
        RFU1 = STAR,
        Super
    }

    #endregion
    
    /// <summary>
    /// PCD_A takes 1–4, PICC_A 5–8, PCD_B 9–12 and PICC_B 13–16, each in the order 106, 212, 424,
    /// 848, so PICC_B_424 is 1 + 4 × 3 + 2 = 15 (0xf). No member is 0, so
    /// default(EFrameTypeTriggerMp007) has no name.
    /// </summary>
    [TypeConverter(typeof (FrameTriggerConverter))]
    public enum EFrameTypeTriggerMp007
    {
        /// <summary>
        /// Frame event directly
        /// </summary>
        PCD_A_106 = 0x1,
        PCD_A_212 = 0x2,
        PCD_A_424 = 0x3,
        PCD_A_848 = 0x4,
        PICC_A_106 = 0x5,
        PICC_A_212 = 0x6,
        PICC_A_424 = 0x7,
        PICC_A_848 = 0x8,
        PCD_B_106 = 0x9,
        PCD_B_212 = 0xa,
        PCD_B_424 = 0xb,
        PCD_B_848 = 0xc,
        PICC_B_106 = 0xd,
        PICC_B_212 = 0xe,
        PICC_B_424 = 0xf,
        PICC_B_848 = 0x10,
        FELICA_212 = 0x11,
        FELICA_424 = 0x12,
        VCD_1_4 = 0x13,
        VCD_1_256 = 0x14,
        VICC_1_4 = 0x15,
        VICC_1_256 = 0x16,

        /// <summary>
        /// After VICC_1_256 at 0x16 (22), the codes jump to decimal 35–39; 23 to 34 have no member.
        /// </summary>
        SWP_CLF = 35,
        SWP_UICC = 36,
        ISO_READER = 37,
        ISO_CARD = 38,
        Frame = 39,
    }

    /// <summary>
    /// RxTx is 3, the bitwise OR of Rx (1) and Tx (2), so Rx | Tx equals RxTx even though the enum
    /// is not marked Flags.
    /// </summary>
    public enum EI2cFlushFlag
    {
        Rx = 1,
        Tx = 2,
        RxTx = 3
    }

    #region EIccMonitorType

    /// <summary>
    /// The commands are 1 to 3 and carry display text; 0 is not a command.
    /// </summary>
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EIccMonitorType
    {
        [EnumDisplayName("Start measurement")] Start = 0x01,
        [EnumDisplayName("Get the Icc value")] Read = 0x02,
        [EnumDisplayName("Stop measurement")] Stop = 0x03
    }

    #endregion

    #region EIoFlushFlag

    public enum EIoFlushFlag
    {
        /// <summary>
        /// Flush all pending characters in the reception buffer
        /// </summary>
        Rx = 1, 
        /// <summary>
        /// Flush all pending characters in the transmission buffer
        /// </summary>
        Tx = 2,
        /// <summary>
        /// Flush all pending characters from reception and transmission buffers
        /// </summary>
        RxTx = 3
    }

    #endregion

    #region EMode

    /// <summary>
    /// DO_NOT_USE is 0 and is the value of any unset field. ASYNCHRONOUS differs from Asynchronous
    /// only in case; C# names are case-sensitive, so both exist with value 2, and a
    /// case-insensitive Enum.Parse of either spelling gives 2.
    /// </summary>
    public enum EMode
    {
        DO_NOT_USE = 0x0,
        Synchronous = 0x1,
        Asynchronous = 0x2,
        Sync = Synchronous,
        ASYNCHRONOUS = Asynchronous,
        Sync__Low_power_Clk = 0x3,
        Normal = 0x4,
        ISO = 0x5,
        ContactLess = 0x6,
        Local = 0x7
    }

    #endregion

    #region EModulationGeneration

    /// <summary>
    /// Codes 1 to 6; no member is 0.
    /// </summary>
    public enum EModulationGeneration
    {
        Linear = 1,
        Customizable20Ns = 2,
        Customizable1Per1Fc = 3,
        Customizable1Per10Fc = 4,
        Ask = 5,
        Off = 6
    }

    #endregion

    #region EParametricTestDisabledError

    /// <summary>
    /// Errors pushed into the error queue can be get back by using
    /// "Fetch"-like methods ("FetchErrorsOrPOLLERDisabled" here)
    /// </summary>
    public enum EParametricTestDisabledError
    {
        /// <summary>
        /// CYRIRIA_RVAL_CP_DISABLED_PARAMETRIC_TEST_NOT_MATCHING_ENV -    
        /// - P1_COIL_DETECTION_FAILED: Reader's coil detection succeeded (an 
        ///   unwanted device detected?).
        /// - P1_RFONLY_DETECTION_FAILED: Reader's coil detection failed. Some 
        ///   incompatible environment issues could have occurred.
        /// </summary>
        Error_00E2 = 226,
    }

    #endregion

    #region EPinState

    /// <summary>
    /// Codes run from 0x00 to 0x59, with 0x02 unused. LOW and HIGH differ from Low and High only in
    /// case, and 0x06 has three names: HighZ, HighImpedance and HIGH_Z.
    /// </summary>
    public enum EPinState
    {
        Off = 0x00,
        On = 0x01,
        Low = 0x03,
        High = 0x04,
        PullUp = 0x05,
        HighZ = 0x06,
        IForceOn = 0x07,
        IForceOff = 0x08,
        VForceOn = 0x09,
        VForceOff = 0x0A,
        LOW = Low,
        HIGH = High,
        ACTIVE_IO_VCC = 0x0B,
        ACTIVE_IO_VPP = 0x0C,
        ACTIVE_IO_DRIVE = 0x0D,
        INACTIVE_PWM = 0x0E,
        ACTIVE_PWM = 0x0F,
        ACTIVE_5V = 0x10,
        ACTIVE_IO_5V = 0x11,
        UNPOWERED = 0x12,
        SELECTED = 0x13,
        OPEN = 0x14,
        SHORT_TO_VCC = 0x15,
        SHORT_TO_GND = 0x16,
        SERIAL = 0x17,
        INPUT = 0x18,
        Closed = 0x19,
        Current = 0x1A,
        Floated = 0x1B,
        PulledDown = 0x1C,
        Powered = 0x1D,
        Supplied = 0x1E,
        Voltage = 0x1F,
        FreqSource = 0x20,
        Pwm = 0x21,
        Compare = 0x22,
        HighImpedance = HighZ,
        Swp = 0x23,
        Scope = 0x24,
        Spy = 0x25,
        Usb = 0x26,
        Z = 0x27,
        Undefined = 0x28,
        Active = 0x29,
        Inactive = 0x2A,
        Ios = 0x2B,
        Io = 0x2C,
        Fall = 0x2D,
        IsoOut = 0x2E,
        IsoTxTimer1 = 0x2F,
        IsoTxTimer2 = 0x30,
        Hi = 0x31,
        STANDARD_HIGH_Z = 0x32,
        FORCE_LOW = 0x33,
        FORCE_BZ = 0x34,
        FORCE_BY = 0x35,
        STANDARD_FORCE_Z = 0x36,
        STANDARD_FORCE_A = 0x37,
        AUTO = 0x38,
        DEACTIVATED = 0x39,
        FORCE_HIGH = 0x3A,
        HIGH_Z = HighZ,
        Activation7816 = 0x3B,
        Output = 0x3C,
        SignalOut = 0x3D,
        Floating = 0x3E,
        VccLow = 0x3F,
        VRef1_8 = 0x40,
        ClocStopKeepHigh = 0x41,
        Clock = 0x42,
        ClockStopKeepLow = 0x43,
        Input = 0x44,
        ClockStopKeepState = 0x45,
        Pulled = 0x46,
        ClockStopHigh = 0x47,
        ClockStopLow = 0x48,
        ClockResume = 0x49,
        SetFromL11 = 0x4A,
        SetFromL17 = 0x4B,
        Resume = 0x4C,
        Suspend = 0x4D,
        Stop = 0x4E,
        ClockToggle = 0x4F,
        Instant = 0x50,
        ConfigGpio = 0x51,
        SetGpio = 0x52,
        GpioPrimFunction = 0x53,
        GpioSecFunction = 0x54,
        SetExtRxTxSWP = 0x55,
        GpioSWPHWp = 0x56,
        GpioSWPHWm = 0x57,
        GpioPwmFunction = 0x58,
        GpioRstFunction = 0x59,
    }

    #endregion

    #region EPulseTypes

    /// <summary>
    /// Internal, so only code in this assembly can use it; Pulse_Off is 0 and the default.
    /// </summary>
    internal enum EPulseTypes
    {
        Pulse_Off = 0,
        Pulse_On = 1
    }

    #endregion

    #region ERfFrequencyResolution

    /// <summary>
    /// Codes 1 to 4 make the resolution ten times finer at each step, from 1000 Hz down to 1 Hz; 5
    /// is RESOLUTION_AUTO, and 0 has no member.
    /// </summary>
    public enum ERfFrequencyResolution
    {
        RESOLUTION_1000HZ = 0x01,
        RESOLUTION_100HZ = 0x02,
        RESOLUTION_10HZ = 0x03,
        RESOLUTION_1HZ = 0x04,
        RESOLUTION_AUTO = 0x05
    }

    #endregion

    #region ERfMeasureTrigger

    /// <summary>
    /// SOF codes are 1–8 and frame codes 0x09–0x2A, and the TRIG_EVT and ACL codes start at 0x64.
    /// Several later codes, such as 0x19C or 0x1A7, are written out of numeric order.
    /// </summary>
    public enum ERfMeasureTrigger
    {
        NO_MEASURE = 0x00,

        PCD_A_106_SOF = 0x01,
        PICC_A_106_SOF = 0x02,
        PCD_B_106_SOF = 0x03,
        PICC_B_106_SOF = 0x04,
        FELICA_212_SOF = 0x05,
        FELICA_424_SOF = 0x06,
        VCD_1_4_SOF = 0x07,
        VCD_1_256_SOF = 0x08,

        /// <summary>
        /// These frame codes line up with EFrameTypeTriggerMp007 plus 8, in the same order:
        /// PCD_A_106_FRAME is 0x01 + 8 = 0x09, and VICC_1_256_FRAME is 0x16 + 8 = 0x1E.
        /// </summary>
        PCD_A_106_FRAME = 0x09,
        PCD_A_212_FRAME = 0x0a,
        PCD_A_424_FRAME = 0x0b,
        PCD_A_848_FRAME = 0x0c,
        PICC_A_106_FRAME = 0x0d,
        PICC_A_212_FRAME = 0x0e,
        PICC_A_424_FRAME = 0x0f,
        PICC_A_848_FRAME = 0x10,
        PCD_B_106_FRAME = 0x11,
        PCD_B_212_FRAME = 0x12,
        PCD_B_424_FRAME = 0x13,
        PCD_B_848_FRAME = 0x14,
        PICC_B_106_FRAME = 0x15,
        PICC_B_212_FRAME = 0x16,
        PICC_B_424_FRAME = 0x17,
        PICC_B_848_FRAME = 0x18,
        FELICA_212_FRAME = 0x19,
        FELICA_424_FRAME = 0x1a,
        VCD_1_4_FRAME = 0x1b,
        VCD_1_256_FRAME = 0x1c,
        VICC_1_4_FRAME = 0x1d,
        VICC_1_256_FRAME = 0x1e,

        // PCD - 1.7, 3.4, 3.6 MHz
        PCD_A_1696_FRAME = 0x1F,
        PCD_A_3400_FRAME = 0x20,
        PCD_A_6800_FRAME = 0x21,
        // PICC - 1.7, 3.4, 3.6 MHz
        PICC_A_1696_FRAME = 0x22,
        PICC_A_3400_FRAME = 0x23,
        PICC_A_6800_FRAME = 0x24,
        /// <summary>
        /// The high-rate frames take three codes for each side and type, in the order 1696, 3400,
        /// 6800, and repeat for PCD_A, PICC_A, PCD_B and PICC_B; PICC_B_3400_FRAME is 0x29.
        /// </summary>
        PCD_B_1696_FRAME = 0x25,
        PCD_B_3400_FRAME = 0x26,
        PCD_B_6800_FRAME = 0x27,
        PICC_B_1696_FRAME = 0x28,
        PICC_B_3400_FRAME = 0x29,
        PICC_B_6800_FRAME = 0x2A,

        TRIG_EVT_TRIG_FORCE = 0x64,
        TRIG_EVT_RF_FIELD_ON = 0x65,
        TRIG_EVT_RF_FIELD_OFF = 0x66,
        TRIG_EVT_TX_ON = 0x67,
        TRIG_EVT_TX_OFF = 0x68,
        TRIG_EVT_FS_DETECT_ON = 0x6A,
        TRIG_EVT_FS_DETECT_OFF = 0x6B,
        TRIG_EVT_TRIGGER_IN = 0x6C,
        TRIG_EVT_Z = 0x194,
        TRIG_EVT_SOF_PCD_TYPE_B = 0x19F,
        TRIG_EVT_SOF_PCD_TYPE_F = 0x1a7,

        // WPC
        TRIG_EVT_TX_ON_WPC = 200,
        /// <summary>
        /// The two WPC codes are written in decimal; 200 and 201 are 0xC8 and 0xC9.
        /// </summary>
        TRIG_EVT_POWER_WPC = 201,
        
        TRIG_EVT_CE_TYPE_F_212 = 0x1B8,
        TRIG_EVT_CE_TYPE_F_424 = 0x1B9,

        // M007 only
        TRIG_EVT_CHAR_PCD_TYPE_A = 0x19C,
        TRIG_EVT_CHAR_PCD_TYPE_B = 0x1A2,
        TRIG_EVT_CHAR_PCD_TYPE_F = 0x1aa,

        // "Vicinity" protocol (VCD and VICC) -----
        // SOF of all frames regardless of modulation type and coding rate
        TRIG_EVT_SOF_PCD_TYPE_V = 0x1af,
        /// <summary>
        /// From ACL_FWT at 0x1BA, the codes run one by one to 0x1FD, right after the two CE_TYPE_F
        /// codes at 0x1B8 and 0x1B9.
        /// </summary>
        ACL_FWT = 0x1BA,
        ACL_SOF = 0x1BB,
        ACL_EOF = 0x1BC,
        ACL_RESPONSE_TIMEOUT = 0x1BD,
        ACL_GLOBAL_TIMEOUT = 0x1BE,
        ACL_INVALID_SOF = 0x1BF,
        ACL_START_BIT_ERROR = 0x1C0,
        ACL_FAILED = 0x1C1,
        ACL_EXT_LIST_BEGIN = 0x1C2,
        ACL_EXT_SP_SILENCE = 0x1C3,
        ACL_EXT_TREND = 0x1C4,
        ACL_EXT_DTREND = 0x1C5,
        ACL_CMD_BEGIN = 0x1C6,
        ACL_CMD_EOF = 0x1C7,
        ACL_CMD_SOF2 = 0x1C8,
        ACL_CMD_SOF1 = 0x1C9,
        ACL_VCD_SOF1 = 0x1CA,
        ACL_VCD_BEGIN = 0x1CB,
        ACL_VCD_EOF = 0x1CC,
        ACL_VCD_SOF2 = 0x1CD,
        ACL_BIT_EOF = 0x1CE,
        ACL_BIT_EOF2 = 0x1CF,
        ACL_BIT_SOF = 0x1D0,
        ACL_BIT_SOF2 = 0x1D1,
        ACL_TX_BEGIN = 0x1D2,
        ACL_TX_END = 0x1D3,
        ACL_RX_BEGIN = 0x1D4,
        ACL_RX_END = 0x1D5,
        ACL_FIELD_ON = 0x1D6,
        ACL_FIELD_OFF = 0x1D7,
        VACL_VHBR_LIST_BEGIN = 0x1D8,
        VACL_VHBR_SP_SILENCE = 0x1D9,
        VACL_VHBR_TREND = 0x1DA,
        VACL_VHBR_CMD_BEGIN = 0x1DB,
        VACL_VHBR_CMD_EOF = 0x1DC,
        VACL_VHBR_CMD_SOF = 0x1DD,
        VACL_VHBR_SOF = 0x1DE,
        VACL_VHBR_EOF = 0x1DF,
        VACL_VHBR_SOF2 = 0x1E0,
        VACL_VHBR_BIT_EOF = 0x1E1,
        VACL_VHBR_BIT_EOF2 = 0x1E2,
        VACL_VHBR_BIT_SOF = 0x1E3,
        FIELD_OFF_ON = 0x1E4,
        FIELD_D_ON = 0x1E5,
        FIELD_Q_ON = 0x1E6,
        FIELD_REMOVAL = 0x1E7,
        MODULATION_F_DIV_64 = 0x1E8,
        DIDACTICAL_TA_A = 0x1E9,
        DIDACTICAL_TA_F = 0x1EA,
        DIDACTICAL_TA_V = 0x1EB,
        FIELD_UP_OP1 = 0x1EC,
        FIELD_UP_OP2 = 0x1ED,
        CharStartPhase = 0x1EE,
        CharEofStartPhase = 0x1EF,
        CharEofEndPhase = 0x1F0,
        ERfMeasureTrigRise = 0x1F1,
        ERfMeasureTrigFall = 0x1F2,
        ERfMeasureTrigHigh = 0x1F3,
        ERfMeasureTrigLow = 0x1F4,
        ERfMeasureTrigEqu = 0x1F5,
        ERfMeasureTrigLe = 0x1F6,
        ERfMeasureTrigGe = 0x1F7,
        ERfMeasureEOResponse = 0x1F8,
        ScopeSequencerEvent1 = 0x1F9,
        ScopeSequencerEvent2 = 0x1FA,
        ARB_CE_RX_E_END_OF_RESPONSE = 0x1FB,
        ARB_CE_TX_E_END_OF_FIELD_IDENTIFICATION = 0x1FC,
        ARB_CE_TX_E_START_OF_FIELD_IDENTIFICATION = 0x1FD,
        /// <summary>
        /// NONE and None differ only in case, and both alias NO_MEASURE (0), the default.
        /// </summary>
        NONE = NO_MEASURE,
        None = NO_MEASURE,
    }

    #endregion

    /// <summary>
    /// Trigger kinds 0 to 6; OFF is 0 and the default.
    /// </summary>
    [TypeConverter(typeof(SignalTriggerConverter))]
    public enum ESignalTriggerMp007
    {
        OFF = 0,
        SOF = 1,
        EOF = 2,
        CARRIER_DETECTION = 3,
        SUBCARRIER_DETECTION = 4,
        FRAME = 5,
        eSignalTriggerApp = 6,
    }

    #region ESpiParameter

    public enum ESpiParameter
    {
        /// <summary>
        /// SPI period
        /// </summary>
        Convention = 1,

        /// <summary>
        /// Rx timeout in ms
        /// </summary>
        Rx_Timeout = 2,

        /// <summary>
        /// Tx timeout in ms
        /// </summary>
        Tx_Timeout = 3,

        /// <summary>
        /// Specifies the orientation of the clock : 1 = Idle high, 0 = Idle low
        /// </summary>
        CPOL = 4,

        /// <summary>
        /// Specifies the SPI data sampling method by the device: 1 = 2nd edge is used, 0 = 1st edge is used
        /// </summary>
        CPHA = 5,

        /// <summary>
        /// Frequency : 1 = 13.56, 0 = 1
        /// </summary>
        Frequency = 6,
        /// <summary>
        /// Alias names for CPOL (4) and CPHA (5).
        /// </summary>
        PARAM_SPI_CLK_POLARITY = CPOL,
        PARAM_SPI_CLK_PHASE = CPHA
    }

    #endregion

    #region ESpyEventMode

    /// <summary>
    /// Most codes equal the EMeasureTrigger code of the same name (C1_RISING_EDGE 0x1, TRIGGER_IN
    /// 0x24, SWP_UICC_SOF 0x20), but some SWP edges do not. SWP_S1_RISING_EDGE 0x5 is
    /// C6_RISING_EDGE there, SWP_S1_FALLING_EDGE 0x10 is SWP_S2_FALLING_EDGE there, and
    /// SWP_S2_FALLING_EDGE 0xD is C6_FALLING_EDGE there, so a cast between the two enums changes
    /// these events.
    /// </summary>
    public enum ESpyEventMode
    {
        NO_EVENT = 0x00000000,
        TRIGGER_IN = 0x00000024,

        C1_RISING_EDGE = 0x00000001,
        C1_FALLING_EDGE = 0x00000009,

        C2_RISING_EDGE = 0x00000002,
        C2_FALLING_EDGE = 0x0000000A,

        C4_RISING_EDGE = 0x00000004,
        C4_FALLING_EDGE = 0x0000000C,

        C7_RISING_EDGE = 0x00000006,
        C7_FALLING_EDGE = 0x0000000E,

        C8_RISING_EDGE = 0x00000007,
        C8_FALLING_EDGE = 0x0000000F,

        ISO_START_BIT_IFD = 0x00000018,
        ISO_START_BIT_ICC = 0x00000019,

        SWP_S1_RISING_EDGE = 0x00000005,
        SWP_S2_FALLING_EDGE = 0x0000000D,

        SWP_S2_RISING_EDGE = 0x00000008,
        SWP_S1_FALLING_EDGE = 0x00000010,

        SWP_S1_LOGIC_RISING_EDGE = 0x00000011,
        SWP_S1_LOGIC_FALLING_EDGE = 0x00000013,

        SWP_S2_LOGIC_RISING_EDGE = 0x00000012,
        SWP_S2_LOGIC_FALLING_EDGE = 0x00000014,

        SWP_UICC_SOF = 0x00000020,
        SWP_CLF_SOF = 0x00000021,
        SWP_UICC_EOF = 0x00000022,
        SWP_CLF_EOF = 0x00000023
    }
    #endregion

    #region ESpyLevel

    /// <summary>
    /// Always is 3, the OR of Low (1) and High (2); None is 0 and the default.
    /// </summary>
    public enum ESpyLevel
    {
        None = 0x0,
        Low = 0x1, // active à l'état bas
        High = 0x2, // active à l'état haut
        Always = 0x3 // active aux deux états
    }

    #endregion
}

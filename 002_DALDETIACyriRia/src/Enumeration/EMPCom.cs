using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration
{
    #region EClFieldUnit

    public enum EClFieldUnit
    {
        AmperePerMeter = 0, Percent = 1
    }

    #endregion

    #region EDeviceMode

    public enum EDeviceMode
    {
        MP300, STAR
    }

    #endregion
    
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
        /// Frame triggers jump from 0x16 to decimal 35, leaving 23 to 34 unused.
        /// </summary>
        SWP_CLF = 35,
        SWP_UICC = 36,
        ISO_READER = 37,
        ISO_CARD = 38,
    }

    public enum EI2cFlushFlag
    {
        Rx = 1,
        Tx = 2,
        RxTx = 3
    }

    #region EIccMonitorType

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

    public enum EMode
    {
        DO_NOT_USE = 0x0,
        Synchronous = 0x1,
        Asynchronous = 0x2
    }

    #endregion

    #region EModulationGeneration

    public enum EModulationGeneration
    {
        Linear = 1,
        Customizable20Ns = 2,
        Customizable1Per1Fc = 3,
        Customizable1Per10Fc = 4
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
        VForceOff = 0x0A
    }

    #endregion

    #region EPulseTypes

    internal enum EPulseTypes
    {
        Pulse_Off = 0,
        Pulse_On = 1
    }

    #endregion

    #region ERfFrequencyResolution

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
        /// <summary>
        /// TRIG_EVT_Z and the later 0x19x-0x1Bx codes lie above 0xFF, so they need more than one
        /// byte when sent.
        /// </summary>
        TRIG_EVT_Z = 0x194,
        TRIG_EVT_SOF_PCD_TYPE_B = 0x19F,
        TRIG_EVT_SOF_PCD_TYPE_F = 0x1a7,

        // WPC
        TRIG_EVT_TX_ON_WPC = 200,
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
    }

    #endregion

    [TypeConverter(typeof(SignalTriggerConverter))]
    public enum ESignalTriggerMp007
    {
        OFF = 0,
        SOF = 1,
        EOF = 2,
        CARRIER_DETECTION = 3,
        SUBCARRIER_DETECTION = 4,
        FRAME = 5,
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
        Frequency = 6
    }

    #endregion

    #region ESpyEventMode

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

        /// <summary>
        /// SWP S1/S2 codes differ from EMeasureTrigger: here 0x5 is S1 rising, whereas there 0x5 is
        /// C6 rising.
        /// </summary>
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

    public enum ESpyLevel
    {
        None = 0x0,
        /// <summary>
        /// Low means active when low, High active when high, Always active in both states.
        /// </summary>
        Low = 0x1, // active à l'état bas
        High = 0x2, // active à l'état haut
        Always = 0x3 // active aux deux états
    }

    #endregion
}

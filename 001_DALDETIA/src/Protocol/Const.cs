/*
 * Collects protocol constants: IC-USB token PIDs, SWP S2 timing bounds, card presence, SWP event
 * bits and baud rates, reader parameter types, LLC kinds and clock-stop commands.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol
{
    //===================================================================

    //===================================================================
    // IC-USB commands' PIDS
    //===================================================================
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EUsbPid
    {
        /// <summary>
        /// Each PID byte holds a 4-bit code in its low nibble and that code's one's complement in
        /// its high nibble, as the USB standard defines; for 0x2D the low nibble is 0xD and the
        /// high nibble is 0x2.
        /// </summary>
        [EnumDisplayName("Setup")]
        PID_SETUP = 0x2D,
        [EnumDisplayName("In")]
        PID_IN = 0x69,
        [EnumDisplayName("Out")]
        PID_OUT = 0xE1,
    }

    //===================================================================
    // Initial Swp Value
    //===================================================================
    public enum ESwpS2Delay
    {
        /// <summary>
        /// In each S2 enum, MIN and DEFAULT are both 0, so ToString on 0 may print either name;
        /// compare numbers, not names.
        /// </summary>
        MIN = 0,
        DEFAULT = 0,
        MAX = 10230,
    }

    public enum ESwpS2ResumeTime
    {
        MIN = 0,
        DEFAULT = 0,
        MAX = 81920,
    }

    public enum ESwpS2BitDuration
    {
        MIN = 0,
        DEFAULT = 0,
        MAX = 10230,
    }

    public enum ECardStatus
    {
        Absent,
        Present
    }


    public enum ESwpEvent
    {
        /// <summary>
        /// Each event is a single bit, so events combine with |, e.g. POWER_ON|POWER_OFF is 0x06;
        /// ALL sets every bit of the low byte.
        /// </summary>
        POWER_ON = 0x02,
        POWER_OFF = 0x04,
        SWP_SUSPEND = 0x08,
        SWP_RX_FRAME = 0x10,
        SWP_ACTIVATE = 0x20,
        ALL = 0xFF,
    }

    public enum ESwpBaudrate
    {
        /// <summary>
        /// BAUDRATE_DEFAULT equals BAUDRATE_212, so once a value is stored the two cannot be told
        /// apart.
        /// </summary>
        BAUDRATE_DEFAULT = 0x01,
        BAUDRATE_212 = 0x01,
        BAUDRATE_424 = 0x02,
        BAUDRATE_848 = 0x03,
        BAUDRATE_1696 = 0x04,
        BAUDRATE_1724 = 0x05
    }

    public enum EParamType
    {
        MAX_RETRY = 1,
        USB7816_12_TYPE = 2,
        USB7816_12_DEFAULT_CONFIG = 3,
        USB7816_12_DEFAULT_INTERFACE = 4,
        USB7816_12_AUTO_RESET = 5,
        USB7816_12_DEFAULT_ALT_INTERFACE = 6,
        USB7816_12_ACTIVATION_DELAY = 7,
        TIMEOUT = 8,
        HZ_ON_ACTIVATION = 9
    };

    public enum ELlcProtocol
    {
        SHDLC = 0,
        ACT = 1,
        CLT = 2,
        RAW = 3
    }

    public enum EClockStop
    {
        StopHigh = 0x0C,
        StopLow = 0x0D,
        Resume = 0x0E
    }

}

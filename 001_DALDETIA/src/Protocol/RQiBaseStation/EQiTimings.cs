/*
 * Names the timing slots passed to IRQiBaseStation.SetTiming, numbered 0 to 13 in declaration
 * order.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiBaseStation
{
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EQiTimings : int
    {
        [EnumDisplayName("Ping")]
        Ping = 0,

        [EnumDisplayName("Terminate")]
        Terminate = 1,

        [EnumDisplayName("Expire")]
        Expire = 2,

        [EnumDisplayName("Next")]
        Next = 3,

        [EnumDisplayName("Delay")]
        Delay = 4,

        [EnumDisplayName("Negotiate")]
        Negotiate = 5,

        [EnumDisplayName("Response")]
        Response = 6,

        [EnumDisplayName("Timeout")]
        Timeout = 7,

        [EnumDisplayName("Control")]
        Control = 8,

        /// <summary>
        /// Power through PowerCalibLoad are four separate slots for low power, medium power and the
        /// light-load and connected-load calibrations, distinguished only by the text in
        /// parentheses.
        /// </summary>
        [EnumDisplayName("Power (for Low Power)")]
        Power = 9,

        [EnumDisplayName("Power (for Medium Power)")]
        PowerMp = 10,

        [EnumDisplayName("Power (for Calibration Light Load)")]
        PowerCalibLight = 11,

        [EnumDisplayName("Power (for Calibration Connected Load)")]
        PowerCalibLoad = 12,

        [EnumDisplayName("Settle")]
        Settle = 13
    }
}

using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.RQiBaseStation
{
    /// <summary>
    /// None is 0, so a default-initialised value means no calibration method. The two actual
    /// methods are 1 and 2.
    /// </summary>
    [TypeConverter(typeof (EnumTypeConverter))]
    public enum EQiFodCalibrationMethod : byte
    {
        [EnumDisplayName("None")]
        None = 0,

        /// <summary>
        /// Transmitted power is calibrated : transmitted power is directly sent in control error packets
        /// </summary>
        [EnumDisplayName("Transmitted power is calibrated")]
        Transmitted = 1,

        /// <summary>
        /// Received Power is calibrated : received power heat losses is directly sent in control error packets
        /// </summary>
        [EnumDisplayName("Received power is calibrated")]
        Received = 2,
    }
}

/*
 * SWP voltage choice with display texts and conversion through EnumTypeConverter.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// SWP VCC parameters.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum ESwpVc6
    {
        [EnumDisplayName("Vcc")]
        Swp_Cp_To_Vcc = 1,
        /// <summary>
        /// Swp_Cp_To_Voh is 0, so a default value selects 1.8V rather than Vcc.
        /// </summary>
        [EnumDisplayName("1.8V")]
        Swp_Cp_To_Voh = 0,
        [EnumDisplayName("Vcc")]
        Voltage5V = Swp_Cp_To_Vcc,
        [EnumDisplayName("1.8V")]
        Voltage1V8 = Swp_Cp_To_Voh
    }
}

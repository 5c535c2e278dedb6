/*
 * Chooses the impedance test setup, from no cable up to cable and head, with display texts and
 * string conversion through EnumTypeConverter.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Impedance test mode.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EClImpedanceTestMode
    {
        [EnumDisplayName("No cable")]
        No_Cable = 0,
        [EnumDisplayName("With cable")]
        With_Cable = 1,
        /// <summary>
        /// Values 2 and 3 both use cable and head and differ only in method.
        /// </summary>
        [EnumDisplayName("With cable and head - Method 1")]
        With_Cable_And_Head = 2,
        [EnumDisplayName("With cable and head - Method 2")]
        With_Cable_And_Head2 = 3
    }
}

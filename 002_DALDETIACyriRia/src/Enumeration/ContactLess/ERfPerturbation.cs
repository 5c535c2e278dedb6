/*
 * RF perturbation types with display texts, converted through EnumTypeConverter; values 0 to 3 are
 * explicit, so reordering the members keeps their numbers.
 */
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Type of RF perturbation.
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum ERfPerturbation
    {
        [EnumDisplayName("Amplitude Slope")]
        AmplitudeSlope  = 0,
        [EnumDisplayName("RF Intermodulation")]
        RfModulation    = 1,
        [EnumDisplayName("RF Superposition")]
        SinusoidalRfAddition    = 2,
        [EnumDisplayName("Glitch")]
        Glitch          = 3

    };
}

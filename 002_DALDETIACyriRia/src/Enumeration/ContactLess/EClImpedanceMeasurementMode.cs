/*
 * Selects how the RX impedance or resistance is measured, with a display text for each mode; the
 * values run from 1 to 6.
 */
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Measurement method for the RX impedance value.
    /// </summary>
    public enum EClImpedanceMeasurementMode
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a mode; ProgrammingHead gets 2 implicitly, before the
        /// explicit 3 of Advanced.
        /// </summary>
        [EnumDisplayName("Impedance measurement at the end of the cable.")]
        EndOfCable = 1,

        [EnumDisplayName("Impedance measurement on the programming head.")]
        ProgrammingHead,
        [EnumDisplayName("Advanced impedance measurement.")]
        Advanced = 3,
        [EnumDisplayName("Nominal impedance measurement.")]
        Nominal = 4,
        [EnumDisplayName("Resistance measurement from the voltage.")]
        ResistanceV = 5,
        [EnumDisplayName("Resistance measurement from the current.")]
        ResistanceI = 6,
    }
}

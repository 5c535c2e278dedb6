/*
 * Lists the steps of a cable compensation procedure with display texts: Init (1), then the open,
 * 50 Ohm and short-circuit measurements, then Save (5), followed by further measurement steps 6 to
 * 10 and some alias names.
 */
using MPModel.Tools.Enums;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public enum EClCableCompensationStep
    {
        /// <summary>
        /// None is 0 and marks that no step applies; it is also the type's default value.
        /// </summary>
        [EnumDisplayName("No step available for the Cable compensation procedure")]
        None = 0,
        [EnumDisplayName("Send Initialization command to the coupler")]
        Init = 1,
        [EnumDisplayName("Send Measure Frequency with nothing connected to the Cable (Open Impedance)")]
        ImpedanceOpen = 2,
        [EnumDisplayName("Send Measure Frequency with a 50 Ohms impedances connected to the Cable (50 Ohms Impedance)")]
        Impedance50Ohms = 3,
        [EnumDisplayName("Send Measure Frequency with a shunt connected to the Cable (Short Circuit Impedance)")]
        ImpedanceShortCircuit = 4,
        [EnumDisplayName("Send Save command to the coupler (save results to the EEPROM)")]
        Save = 5,
        /// <summary>
        /// ROpen, RShort, Storage, InitialState and SaveCompensationValue are aliases that share
        /// both the value and the display text of their target.
        /// </summary>
        [EnumDisplayName("Send Measure Frequency with nothing connected to the Cable (Open Impedance)")]
        ROpen = ImpedanceOpen,
        [EnumDisplayName("Send Measure Frequency with a shunt connected to the Cable (Short Circuit Impedance)")]
        RShort = ImpedanceShortCircuit,
        /// <summary>
        /// ROffsetShort and LShort take new values 6 and 7 rather than reusing the short-circuit
        /// step 4.
        /// </summary>
        [EnumDisplayName("Send Measure Frequency with a shunt connected to the Cable (Short Circuit Offset)")]
        ROffsetShort = 6,
        [EnumDisplayName("Send Measure Frequency with a shunt connected to the Cable (Short Circuit Inductance)")]
        LShort = 7,
        [EnumDisplayName("Send Save command to the coupler (save results to the EEPROM)")]
        Storage = Save,
        [EnumDisplayName("Send Initialization command to the coupler")]
        InitialState = Init,
        /// <summary>
        /// The adaptation steps continue the numbering at 8, 9 and 10.
        /// </summary>
        [EnumDisplayName("Send Measure Frequency for the impedance adaptation")]
        EmpedanceAdaptation = 8,
        [EnumDisplayName("Send Measure Frequency for the phase adaptation")]
        PhaseAdaptation = 9,
        [EnumDisplayName("Send Measure Frequency for the gain adaptation")]
        GainAdaptation = 10,
        [EnumDisplayName("Send Save command to the coupler (save results to the EEPROM)")]
        SaveCompensationValue = Save,
    }
}

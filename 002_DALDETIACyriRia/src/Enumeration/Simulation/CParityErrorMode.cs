/*
 * Defines three named parity error modes as instances of a description-carrying enumeration class,
 * each pairing a label and description with the numeric value 0, 1 or 2.
 */
namespace DALDETIA.CyriRia.Enumeration.Simulation
{
    /// <summary>
    /// Parity Error Mode
    /// </summary>
    [System.CLSCompliant(false)]
    public class CParityErrorMode : CEnumDescription
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CParityErrorMode(string label, string description, uint value)
            : base(label, description, value)
        {
        }

        // Give string description and equivalent integer value 
        public static CParityErrorMode ERRMODE_ON = new CParityErrorMode("ERRMODE_ON", "Activate parity error management and retransmission", 0x00);

        /// <summary>
        /// Off is 1, not 0, so a raw value of zero selects ERRMODE_ON.
        /// </summary>
        public static CParityErrorMode ERRMODE_OFF = new CParityErrorMode("ERRMODE_OFF", "Deactivate parity error management", 0x01);

        public static CParityErrorMode ERRMODE_ON_ALL = new CParityErrorMode("ERRMODE_ON_ALL", "Activate parity error management and retransmission always wrong", 0x02);
    }
}

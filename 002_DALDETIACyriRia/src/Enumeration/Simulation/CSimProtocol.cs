using System;
using System.Collections.Generic;
using System.Linq;

namespace DALDETIA.CyriRia.Enumeration.Simulation
{
    /// <summary>
    /// This class describes the protocols available for simulation. 
    /// </summary>
    public class CSimProtocol : CEnumDescription
    {
        /// <summary>
        /// This static class member describes the ISO protocol.
        /// </summary>
        public const int ISO_PROTOCOL = 0x00000002;

        /// <summary>
        /// This static class member describes the SWP protocol.
        /// </summary>
        public const int SWP_PROTOCOL = 0x00000001;

        /// <summary>
        /// This static class member describes the CL 14443 protocol.
        /// </summary>
        public const int CL_14443_PROTOCOL = 0x00010000;

        /// <summary>
        /// This static class member describes the ISO 14443 protocol.
        /// </summary>
        [Obsolete("Use CSimProtocol.CL_14443_PROTOCOL instead.")]
        public const int ISO14443_PROTOCOL = 0x00010000;

        /// <summary>
        /// This static class member describes the Felica protocol.
        /// </summary>
        public const int CL_FELICA_PROTOCOL = 0x00020000;

        /// <summary>
        /// This static class member describes the Vicinity protocol.
        /// </summary>
        public const int CL_VICINITY_PROTOCOL = 0x00040000;

        /// <summary>
        /// This static class member describes the NFC protocol.
        /// </summary>
        public const int CL_NFC_PROTOCOL = 0x00080000;

        /// <summary>
        /// List of all the protocols available for simulation.
        /// </summary>
        public static CSimProtocol[] SimProtocolList = {
                                                           new CSimProtocol("IS0", "ISO Simulation Protocol", ISO_PROTOCOL),
                                                           new CSimProtocol("SWP", "SWP Simulation Protocol", SWP_PROTOCOL),
                                                           new CSimProtocol("ISO14443", "ISO-14443 Simulation Protocol", CL_14443_PROTOCOL),
                                                           new CSimProtocol("FELICA", "Felica Simulation Protocol", CL_FELICA_PROTOCOL),
                                                           new CSimProtocol("VICINITY", "Vicinity Simulation Protocol", CL_VICINITY_PROTOCOL),
                                                           new CSimProtocol("NFC", "NFC Simulation Protocol", CL_NFC_PROTOCOL)
                                                       };

        /// <summary>
        /// Get the value of SimProtocol corresponding to the value.
        /// </summary>
        /// <param name="protocolValue">The value of the simulation protocol.</param>
        /// <returns>A CSimProtocol object. Returns NULL if value is not found in SimProtocolList.</returns>
        public static CSimProtocol GetSimProtocolFromValue(uint protocolValue)
        {
            // Exact match only. The protocol constants are single bits, but a combined mask such
            // as ISO_PROTOCOL | SWP_PROTOCOL (0x3) matches no entry and yields null.
            // ISO14443_PROTOCOL has the same value as CL_14443_PROTOCOL, so both find the ISO14443
            // entry.
            return SimProtocolList.FirstOrDefault(protocol => protocol.m_value == protocolValue);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="label">The label of the simulation protocol.</param>
        /// <param name="description">The description of the simulation protocol.</param>
        /// <param name="value">The value of the simulation protocol.</param>
        protected CSimProtocol(string label, string description, uint value)
            : base(label, description, value)
        {
        }
    }
}

namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// Obsolete with error set to true, so any use fails to compile. Its public constructor only
    /// forwards to the protected base constructor.
    /// </summary>
    [Obsolete("Obsolete. Use class DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol", true)]
    [CLSCompliant(false)]
    public class CSimProtocol : DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol
    {
        public CSimProtocol(string label, string description, uint value)
            : base(label, description, value)
        {
        }
    }
}

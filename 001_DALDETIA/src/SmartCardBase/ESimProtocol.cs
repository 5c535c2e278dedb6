namespace DALDETIA.SmartCardBase
{
    /// <summary>
    /// Simulation protocols, with the values of DALDETIA.CyriRia.Enumeration.Simulation.CSimProtocol.
    /// </summary>
    public enum ESimProtocol : uint
    {
        /// <summary>Contact face of the card (ISO 7816 simulation, CSimProtocol.ISO_PROTOCOL).</summary>
        Face = 0x00000002
    }
}

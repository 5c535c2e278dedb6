namespace MPModel.Enums
{
    /// <summary>
    /// Simulation protocol common to every simulator; the value is the device's protocol bit
    /// (CSimProtocol.ISO_PROTOCOL).
    /// </summary>
    public enum ECommonSimulationProtocol : long
    {
        Iso = 0x00000002
    }
}

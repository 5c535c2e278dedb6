namespace MPModel.Enums
{
    /// <summary>
    /// Simulation protocols; the values are the device's protocol bits (see CSimProtocol).
    /// </summary>
    public enum EEmvSimulationProtocol : long
    {
        Iso7816_3 = 0x00000002,
        Iso14443V34 = 0x00010000,
        Felica = 0x00020000,
        VicinityBPrime = 0x00040000,
        Nfc = 0x00080000
    }
}

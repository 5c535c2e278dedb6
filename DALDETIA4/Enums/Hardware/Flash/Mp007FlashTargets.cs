namespace DALDETIA4.Enums.Hardware.Flash
{
    /// <summary>
    /// Parts of the MP007 that can be flashed.
    /// </summary>
    public enum Mp007FlashTargets
    {
        Fpga = 0
    }
}

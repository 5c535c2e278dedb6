namespace DALDETIA.HLSimulator.Deprecated
{
    /// <summary>
    ///  Felica Simulator
    /// </summary>
    internal class CHLFelicaSimulator : CHLSimulator, IHLFelicaSimulator
    {
    }
}

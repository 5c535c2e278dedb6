/*
 * Disturbance waveform shapes, numbered in order from ramp at 0 to DisturbanceSine2 at 4.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Disturbance RF signal.
    /// </summary>
    public enum EDisturbingRfSignal
    {
        DisturbanceRamp = 0,
        DisturbanceSquare,
        DisturbanceSine,
        DisturbanceGlitch,
        DisturbanceSine2
    }
}

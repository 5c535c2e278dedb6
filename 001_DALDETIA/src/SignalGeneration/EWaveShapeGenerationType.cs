/*
 * Picks a generated wave shape: Rectangle (0) or HdrTypeA (1).
 */
namespace DALDETIA.SignalGeneration
{
    public enum EWaveShapeGenerationType
    {
        Rectangle = 0,
        HdrTypeA = 1
    }
}

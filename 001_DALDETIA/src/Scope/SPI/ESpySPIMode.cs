/*
 * Values 0 and 3 head the sample-edge and clock-polarity groups, each followed by its two choices;
 * 6 is none.
 */
namespace DALDETIA.Scope.SPI
{
    public enum ESpySPIMode
    {
        sampleEdge = 0,
        sampleEdgeRising = 1,
        sampleEdgeFalling = 2,
        clockPolarity = 3,
        clockPolarityRisingToFalling = 4,
        clockPolarityFallingToRising = 5,
        none = 6
    }
}

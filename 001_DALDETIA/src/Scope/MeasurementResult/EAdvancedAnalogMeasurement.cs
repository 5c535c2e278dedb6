/*
 * Selects which analogue quantity IBurstClMeasure.PerformAnalogueMeasurement measures.
 */
namespace DALDETIA.Scope.MeasurementResult
{
    public enum EAdvancedAnalogMeasurement
    {
        PiccLoadModulationAmplitudeEmv,
        PcdRfFieldStrength,
        PcdWaveform,
        PcdDataRate
    }    
}

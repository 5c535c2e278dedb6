/*
 * Selects whether a measurement reads voltage (0) or current (1).
 */
namespace DALDETIA.Scope
{
    public enum EMeasurementType
    {
        Voltage = 0,
        Current = 1
    }
}

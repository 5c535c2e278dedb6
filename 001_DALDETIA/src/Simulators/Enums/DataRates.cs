/*
 * Data rates whose values are 106, 212, 424 and 848.
 */
namespace DALDETIA.Simulators.Enums
{
    public enum DataRates
    {
        DataRate106 = 106,
        DataRate212 = 212,
        DataRate424 = 424,
        DataRate828 = 848
    }
}

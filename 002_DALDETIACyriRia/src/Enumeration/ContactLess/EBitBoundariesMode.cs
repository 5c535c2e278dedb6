/*
 * Selects nominal, earlier or later placement of bit boundaries; Nominal is 0.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public enum EBitBoundariesMode
    {
        Nominal = 0,
        EarlierPosition = 1,
        LaterPosition = 2
    }
}

/*
 * Picks whether a disturbance is added to or multiplied with the carrier.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public enum EDisturbedRfSignal
    {
        CarrierAddition = 0,
        CarrierMultiplication
    }
}

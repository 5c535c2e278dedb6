/*
 * Connector choices for resonance frequency measurement, numbered 1 to 4.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public enum EResonanceFrequencyConnector
    {
        CONNECTOR_TX_RX = 1,
        CONNECTOR_RES_FREQ,
        Fc0 = 3,
        PCB = 4
    }
}

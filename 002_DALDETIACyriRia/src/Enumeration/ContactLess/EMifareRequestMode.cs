/*
 * Mifare request mode: IDLE is 0 and ALL is 1.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public enum EMifareRequestMode
    {
        IDLE = 0,
        ALL
    }
}

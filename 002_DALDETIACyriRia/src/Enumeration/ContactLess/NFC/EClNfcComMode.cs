/*
 * NFC communication mode codes numbered 1 to 4; 0 matches none.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess.NFC
{
    public enum EClNfcComMode
    {
        Passive = 1,
        Active = 2,
        Passive2 = 3,
        EN_CL_NFC_COM_MODE_TARGET = 4
    }
}

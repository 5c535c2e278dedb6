/*
 * NFC communication role codes: initiator 1, target 2, plus 3.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess.NFC
{
    public enum EClNfcComType
    {
        Initiator = 1,
        Target = 2,
        EN_CL_NFC_COM_TYPE_B = 3
    }
}

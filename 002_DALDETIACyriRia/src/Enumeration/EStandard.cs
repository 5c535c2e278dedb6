/*
 * Standards numbered in order: ISO 7816 is 0, EMV 2000 is 1 and 3GPP is 2.
 */
namespace DALDETIA.CyriRia.Enumeration
{
    /// <summary>
    /// Standard.
    /// </summary>
    public enum EStandard
    {
        STD_ISO_7816 = 0,
        STD_EMV_2000,
        STD_3GPP
    }
}

/*
 * Lists fourteen Mifare timeout settings; each TIMEOUT_n has the value n, from 1 to 14, so 0
 * matches none.
 */
namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public enum EClMifareTimeout
    {
        TIMEOUT_1 = 1,
        TIMEOUT_2,
        TIMEOUT_3,
        TIMEOUT_4,
        TIMEOUT_5,
        TIMEOUT_6,
        TIMEOUT_7,
        TIMEOUT_8,
        TIMEOUT_9,
        TIMEOUT_10,
        TIMEOUT_11,
        TIMEOUT_12,
        TIMEOUT_13,
        TIMEOUT_14
    }
}

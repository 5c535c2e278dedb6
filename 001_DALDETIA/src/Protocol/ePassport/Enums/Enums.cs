/*
 * Lists algorithm choices for the ePassport code: SHA digest sizes, ECDH or DH, and ECDSA or RSA.
 */
namespace DALDETIA.Protocol.ePassport.Enums
{
    public enum ESHAAlgorithm
    {
        SHA_1,
        SHA_224,
        SHA_256
    }
    public enum ECAAlgorithm
    {
        ECDH,
        DH
    }
    public enum ETAAlgorithm
    {
        ECDSA,
        RSA
    }
}

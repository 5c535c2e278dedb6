/*
 * Turns a numeric Mifare status code into a short English description. The code is cast to a
 * private enum and matched in a switch, which assigns one fixed text per named member. Any other
 * number is rendered generically as "Error code" followed by the number, so the method always
 * returns a non-empty string.
 */
using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    public static class CMifareErrorCode
    {
        /// <summary>
        /// The numbering has gaps (7, 13, 22, 23, 25 and everything from 28 to 123, among others),
        /// and those numbers have no description of their own.
        /// </summary>
        private enum EMifareErrorCode
        {
            OK = 0,
            NOTAGERR = 1,
            CRCERR = 2,
            EMPTY = 3,
            AUTHERR = 4,
            PARITYERR = 5,
            CODEERR = 6,
            SERNRERR = 8,
            KEYERR = 9,
            NOTAUTHERR = 10,
            BITCOUNTERR = 11,
            BYTECOUNTERR = 12,
            TRANSERR = 14,
            WRITEERR = 15,
            INCRERR = 16,
            DECRERR = 17,
            READERR = 18,
            OVFLERR = 19,
            POLLING = 20,
            FRAMINGERR = 21,
            COLLERR = 24,
            INTERFACEERR = 26,
            ACCESSTIMEOUT = 27,
            VALERR = 124
        }

        public static string GetErrorDescription(int errorCode)
        {
            // Every branch of the switch and the catch overwrite this, so the empty string is
            // never what the caller receives.
            var result = string.Empty;
            try
            {
                // An int with no named member still yields an enum value here, so numbers such as
                // 7 reach the default branch below.
                var errorCodeEnum = (EMifareErrorCode)errorCode;
                switch (errorCodeEnum)
                {
                    case EMifareErrorCode.OK:
                        result = "No error";
                        break;
                    case EMifareErrorCode.NOTAGERR:
                        result = "No tag";
                        break;
                    case EMifareErrorCode.CRCERR:
                        result = "CRC error";
                        break;
                    case EMifareErrorCode.EMPTY:
                        result = "Empty";
                        break;
                    case EMifareErrorCode.AUTHERR:
                        result = "Authentication error";
                        break;
                    case EMifareErrorCode.PARITYERR:
                        result = "Parity error";
                        break;
                    case EMifareErrorCode.CODEERR:
                        result = "Code error";
                        break;
                    case EMifareErrorCode.SERNRERR:
                        result = "Serial number error";
                        break;
                    case EMifareErrorCode.KEYERR:
                        result = "Key error";
                        break;
                    case EMifareErrorCode.NOTAUTHERR:
                        result = "Not authenticated";
                        break;
                    case EMifareErrorCode.BITCOUNTERR:
                        result = "Bit count error";
                        break;
                    case EMifareErrorCode.BYTECOUNTERR:
                        result = "Byte count error";
                        break;
                    case EMifareErrorCode.TRANSERR:
                        result = "Transfer error";
                        break;
                    case EMifareErrorCode.WRITEERR:
                        result = "Write error";
                        break;
                    case EMifareErrorCode.INCRERR:
                        result = "Increment error";
                        break;
                    case EMifareErrorCode.DECRERR:
                        result = "Decrement error";
                        break;
                    case EMifareErrorCode.READERR:
                        result = "Read error";
                        break;
                    case EMifareErrorCode.OVFLERR:
                        result = "Overflow";
                        break;
                    case EMifareErrorCode.POLLING:
                        result = "Polling error";
                        break;
                    case EMifareErrorCode.FRAMINGERR:
                        result = "Framing error";
                        break;
                    case EMifareErrorCode.COLLERR:
                        result = "Collision";
                        break;
                    case EMifareErrorCode.INTERFACEERR:
                        result = "Interface error";
                        break;
                    case EMifareErrorCode.ACCESSTIMEOUT:
                        result = "Access timeout";
                        break;
                    case EMifareErrorCode.VALERR:
                        result = "Value error";
                        break;
                    // Handles unnamed codes: an input of 13 returns "Error code 13", and a
                    // negative input of -1 returns "Error code -1".
                    default:
                        result = "Error code " + errorCode;
                        break;
                }
            }
            catch (Exception)
            {
                // Produces the same generic text as the default branch, so callers see one format
                // for any code without its own description.
                result = "Error code " + errorCode;
            }

            return result;
        }
    }
}

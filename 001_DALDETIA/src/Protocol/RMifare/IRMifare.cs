/*
 * Extends IR14443 with Mifare operations. These are card type selection, anticollision and select
 * in base, Cl2 and Cl3 forms, request, complete anticollision, authentication, block read/write,
 * key loading, last error code, UL page and key calls, and a timeout setting.
 */
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Protocol.RMifare
{
    /// <summary>
    /// Mifare interface
    /// </summary>
    public interface IRMifare : IR14443
    {
        #region Interface

        /* Mifare API */

        void SelectCardType();

        /// <summary>
        /// The three AntiCollision variants share the int bc parameter and string array result; the
        /// three MifareSelect variants likewise each take a serial number string.
        /// </summary>
        string[] AntiCollision(int bc);

        string[] AntiCollisionCl2(int bc);

        string[] AntiCollisionCl3(int bc);

        string[] MifareRequest(string mode);

        string[] MifareSelect(string serialNumber);

        string[] MifareSelectCl2(string serialNumber);

        string[] MifareSelectCl3(string serialNumber);

        string[] MifareCompleteAnticollision();

        string MifareAuthenticationSequence(string mode, string key, string address);

        string[] MifareReadBlock(string blockNumber);

        string MifareWriteBlock(string blockNumber, string data);

        string MifareLoadKey(string mode, string blockNumber, string key);

        string MifareGetLastErrorCode();

        void MifareULAuthenticationSequence(string key1, string key2);

        string MifareULReadPage(string pageNumber);

        void MifareULWriteKey(string key1, string key2);

        void MifareULWritePage(string pageNumber, string data);

        CClMifareTimeout MifareTimeout { get; set; }
        #endregion
    }
}

/*
 * Extends IR14443 with FeliCa operations. These are polling by system code and time slot, and
 * unencrypted block reads and writes that return typed response objects. It also adds data rate
 * selection per direction, raw command exchange by bit count and a write-only frame option array.
 */
using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration.ContactLess;
using DALDETIA.SmartCard.FeliCa;

namespace DALDETIA.Protocol.RFeliCa
{
    /// <summary>
    /// FeliCa interface
    /// </summary>
    public interface IRFeliCa : IR14443
    {
        #region Interface

        /* FeliCa API */

        string[] FelicaPollingCommand(string SystemCode, string Reserved, int TimeSlot);

        /// <summary>
        /// Read and write each come in two overloads; the longer form takes an idm string first.
        /// noS and nob are single bytes passed next to the service code list and the block list,
        /// whose entries are byte arrays.
        /// </summary>
        FeliCaReadResponse FeliCaReadWithoutEncryption(byte noS,
                                                       IEnumerable<byte[]> serviceCodeList,
                                                       byte nob,
                                                       IEnumerable<byte[]> blockList);

        FeliCaReadResponse FeliCaReadWithoutEncryption(string idm,
                                                       byte noS,
                                                       IEnumerable<byte[]> serviceCodeList,
                                                       byte nob,
                                                       IEnumerable<byte[]> blockList);

        /// <summary>
        /// Write adds blockData after blockList, again as a sequence of byte arrays.
        /// </summary>
        FeliCaWriteResponse FeliCaWriteWithoutEncryption(byte noS,
                                                         IEnumerable<byte[]> serviceCodeList,
                                                         byte nob,
                                                         IEnumerable<byte[]> blockList,
                                                         IEnumerable<byte[]> blockData);

        FeliCaWriteResponse FeliCaWriteWithoutEncryption(string idm,
                                                         byte noS,
                                                         IEnumerable<byte[]> serviceCodeList,
                                                         byte nob,
                                                         IEnumerable<byte[]> blockList,
                                                         IEnumerable<byte[]> blockData);

        /// <summary>
        /// Takes one enum for each direction, so the transmit and receive rates are set
        /// independently.
        /// </summary>
        void SelectDataRate(EClDataRateTx PCDToPICCDataRate, EClDataRateRx PICCToPCDDataRate);

        string[] ExchangeCommand(int nbBits, string command);

        /// <summary>
        /// Setter only, so the options cannot be read back through this interface.
        /// </summary>
        int[] FrameFelicaOption { set; }
        #endregion
    }
}

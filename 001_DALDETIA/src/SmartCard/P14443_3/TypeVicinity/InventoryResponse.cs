using System;

namespace DALDETIA.SmartCard.P14443_3.TypeVicinity
{
    /// <summary>
    /// Answer to INVENTORY (ISO 15693-3): flags, DSFID, UID (8 bytes, least significant first).
    /// </summary>
    public class InventoryResponse : CVicinityResponse
    {
        /// <summary>Gets the Data Storage Format Identifier.</summary>
        public byte Dsfid { get; private set; }

        /// <summary>Gets the unique identifier of the card, most significant byte first.</summary>
        public byte[] Uid { get; private set; }

        /// <summary>
        /// Reads DSFID and UID.
        /// </summary>
        protected override void DecodeParameters(byte[] parameters)
        {
            if (parameters.Length < 9)
            {
                throw new FormatException("An inventory answer holds a DSFID and an 8-byte UID");
            }
            Dsfid = parameters[0];
            byte[] uid = new byte[8];
            Array.Copy(parameters, 1, uid, 0, 8);
            Array.Reverse(uid);
            Uid = uid;
        }
    }
}

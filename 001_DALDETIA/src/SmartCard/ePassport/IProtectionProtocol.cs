namespace DALDETIA.SmartCard.ePassport
{
    /// <summary>
    /// Keys and cryptography of an access protocol (BAC, EAC) used to protect the APDUs with
    /// secure messaging (ICAO 9303 part 11 §9.8).
    /// </summary>
    public interface IProtectionProtocol
    {
        /// <summary>
        /// Gets the session keys in use, KSenc followed by KSmac; null until they are established.
        /// </summary>
        byte[] SessionKeys { get; }

        /// <summary>
        /// Gets or sets the Send Sequence Counter, incremented before each protected command and response.
        /// </summary>
        byte[] SSC { get; set; }

        /// <summary>
        /// Enciphers data (a multiple of the block size) with the encryption key.
        /// </summary>
        /// <param name="data">Data to encipher.</param>
        /// <param name="sessionKeys">true for the session key KSenc, false for the access key Kenc.</param>
        byte[] EncryptData(byte[] data, bool sessionKeys);

        /// <summary>
        /// Deciphers data (a multiple of the block size) with the encryption key.
        /// </summary>
        /// <param name="data">Data to decipher.</param>
        /// <param name="sessionKeys">true for the session key KSenc, false for the access key Kenc.</param>
        byte[] DecryptData(byte[] data, bool sessionKeys);

        /// <summary>
        /// Computes the 8-byte MAC (ISO 9797-1 MAC algorithm 3) of padded data.
        /// </summary>
        /// <param name="data">Data padded to a multiple of 8 bytes.</param>
        /// <param name="sessionKeys">true for the session key KSmac, false for the access key Kmac.</param>
        byte[] CalculateMAC(byte[] data, bool sessionKeys);

        /// <summary>
        /// Adds or removes the ISO 9797-1 padding method 2 (80 then 00 up to a multiple of 8 bytes).
        /// </summary>
        /// <param name="data">Data to pad, or padded data.</param>
        /// <param name="length">Number of bytes of data to take.</param>
        /// <param name="encrypt">true to add the padding, false to remove it.</param>
        byte[] AddPadding(byte[] data, int length, bool encrypt);
    }
}

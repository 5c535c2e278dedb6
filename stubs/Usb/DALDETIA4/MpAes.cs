// Stand-in for the licence decryption of the DALDETIA4 device library (not the product): it always refuses, so licences stay in force.
using System;

namespace DALDETIA4.Tools
{
    /// <summary>
    /// Decryption of licence values. No licence key exists here: every call is refused.
    /// </summary>
    public static class MpAes
    {
        /// <summary>
        /// Refuses to decrypt a licence value.
        /// </summary>
        /// <exception cref="NotSupportedException">Always.</exception>
        public static string Decrypt(string value, string key)
        {
            throw new NotSupportedException("Licence values cannot be decrypted here.");
        }
    }
}

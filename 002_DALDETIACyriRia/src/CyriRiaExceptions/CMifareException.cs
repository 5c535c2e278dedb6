/*
 * Exception for Mifare errors, carrying either a given message or one built from a numeric error
 * code.
 */
using System;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.CyriRia.CyriRiaExceptions
{
    [Serializable]
    public class CMifareException : Exception
    {
        #region Constructeur

        public CMifareException(string message, Exception innerException = null)
            : base(message, innerException) { }

        /// <summary>
        /// The code becomes text through CMifareErrorCode.GetErrorDescription, then goes to the
        /// message constructor; innerException must be passed here.
        /// </summary>
        public CMifareException(int mifareErrorCode, Exception innerException)
            : this(CMifareErrorCode.GetErrorDescription(mifareErrorCode), innerException) { }

        #endregion
    }
}

using System;
using MPModel.Enums;

namespace MPModel.Exceptions
{
    /// <summary>
    /// Error raised by the model and communication layers: an error code, the class and method
    /// that raised it, an optional inner exception and an optional message.
    /// </summary>
    [Serializable]
    public class CMPException : Exception
    {
        #region FIELDS

        private readonly int m_errorCode;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Creates an error with a code, the raising class and method, an optional inner exception
        /// and an optional message.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="className">Name of the class that raised the error.</param>
        /// <param name="methodName">Name of the method that raised the error.</param>
        /// <param name="innerException">Cause of the error, or null.</param>
        /// <param name="innerMessage">Message, or null.</param>
        public CMPException(EErrorCode errorCode, string className, string methodName, Exception innerException = null, string innerMessage = null)
            : base(BuildMessage(errorCode.ToString(), className, methodName, innerMessage), innerException)
        {
            m_errorCode = (int)errorCode;
        }

        /// <summary>
        /// Creates an error described by a message only; its code is <see cref="EErrorCode.Unknown"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="className">Name of the class that raised the error.</param>
        /// <param name="methodName">Name of the method that raised the error.</param>
        /// <param name="innerException">Cause of the error, or null.</param>
        public CMPException(string message, string className, string methodName, Exception innerException = null)
            : base(BuildMessage(EErrorCode.Unknown.ToString(), className, methodName, message), innerException)
        {
            m_errorCode = (int)EErrorCode.Unknown;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Error code, an <see cref="EErrorCode"/> value as an integer.
        /// </summary>
        public int ErrorCode
        {
            get { return m_errorCode; }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Builds "Class.Method: Code" followed by " - message" when a message is given.
        /// </summary>
        private static string BuildMessage(string code, string className, string methodName, string message)
        {
            var text = className + "." + methodName + ": " + code;
            return string.IsNullOrEmpty(message) ? text : text + " - " + message;
        }

        #endregion
    }
}

using System;
using MPModel.Enums;
using MPModel.Exceptions;

namespace DALDETIA.Tools
{
    /// <summary>
    /// Error reported by the device: <see cref="CMPException.ErrorCode"/> holds the status code of
    /// the reply as the device sent it (for example 1 for an unknown command, 224 for busy).
    /// </summary>
    [Serializable]
    public class CMP300Exception : CMPException
    {
        #region Constructors

        /// <summary>
        /// Creates the error for a non-zero device status.
        /// </summary>
        /// <param name="errorCode">Status code of the reply.</param>
        /// <param name="className">Name of the class that sent the command.</param>
        /// <param name="methodName">Name of the method that sent the command.</param>
        /// <param name="innerException">Cause of the error, or null.</param>
        /// <param name="remoteCommand">Text about the command that failed, or empty.</param>
        public CMP300Exception(int errorCode, string className, string methodName, Exception innerException,
            string remoteCommand)
            : base((EErrorCode)errorCode, className, methodName, innerException,
                string.IsNullOrEmpty(remoteCommand) ? null : remoteCommand)
        {
        }

        /// <summary>
        /// Creates an error described by a message only, with the stack trace of the place that
        /// detected it; its code is <see cref="EErrorCode.Unknown"/>.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="className">Name of the class that raised the error.</param>
        /// <param name="methodName">Name of the method that raised the error.</param>
        /// <param name="stackTrace">Stack trace where the error was detected.</param>
        public CMP300Exception(string message, string className, string methodName, string stackTrace)
            : base(string.IsNullOrEmpty(stackTrace) ? message : message + Environment.NewLine + stackTrace,
                className, methodName)
        {
        }

        #endregion
    }
}

using System;
using DALDETIA4.Interfaces.Communication;

namespace DALDETIA4.Commands.Communication
{
    /// <summary>
    /// Outcome of an exchange with the device: the answer line, or the exception that ended it.
    /// </summary>
    public class CommunicationResult : ICommunicationResult, ICommunicationError
    {
        #region Fields

        private readonly string m_answer;
        private readonly Exception m_exception;

        #endregion

        #region Constructors

        /// <summary>
        /// Result of an exchange that got an answer.
        /// </summary>
        /// <param name="answer">Answer line of the device.</param>
        public CommunicationResult(string answer)
        {
            m_answer = answer;
        }

        /// <summary>
        /// Result of an exchange that failed.
        /// </summary>
        /// <param name="exception">Cause of the failure.</param>
        public CommunicationResult(Exception exception)
        {
            m_exception = exception;
        }

        #endregion

        #region ICommunicationResult

        /// <summary>True when the exchange failed.</summary>
        public bool HasError
        {
            get { return m_exception != null; }
        }

        /// <summary>Error of a failed exchange, null otherwise.</summary>
        public ICommunicationError Error
        {
            get { return HasError ? this : null; }
        }

        /// <summary>Answer line of the device; null when the exchange failed.</summary>
        public string GetResult()
        {
            return m_answer;
        }

        #endregion

        #region ICommunicationError

        /// <summary>Cause of the failure.</summary>
        public Exception Exception
        {
            get { return m_exception; }
        }

        #endregion
    }
}

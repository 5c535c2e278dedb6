namespace DALDETIA.CyriRia.Communicator
{
    /// <summary>
    /// Class that represents a answer result.
    /// </summary>
    public class CParseResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CParseResult"/> class.
        /// </summary>
        /// <param name="errorCode">Code of the result.</param>
        /// <param name="args">Arguments of the answer.</param>
        public CParseResult(int errorCode, string[] args)
        {
            ErrorCode = errorCode;
            m_args = args;
        }

        /// <summary>
        /// Backing field.
        /// </summary>
        private string[] m_args;
        /// <summary>
        /// Get the result code.
        /// </summary>
        public int ErrorCode { get; }

        /// <summary>
        /// Gets the arguments of the answer.
        /// </summary>
        /// <returns>Arguments of the anwser.</returns>
        public string[] GetArgs()
        {
            // Returns a shallow copy so callers cannot change the stored array; returns null when
            // the reply had no data.
            return m_args?.Clone() as string[];
        }
    }
}

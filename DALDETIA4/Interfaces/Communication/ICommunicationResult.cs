namespace DALDETIA4.Interfaces.Communication
{
    /// <summary>
    /// Outcome of an exchange with the device: its answer, or the error that prevented it.
    /// </summary>
    public interface ICommunicationResult
    {
        /// <summary>True when the exchange failed; <see cref="Error"/> then tells why.</summary>
        bool HasError { get; }

        /// <summary>Error of a failed exchange, null otherwise.</summary>
        ICommunicationError Error { get; }

        /// <summary>Answer line of the device, without its line terminator.</summary>
        string GetResult();
    }
}

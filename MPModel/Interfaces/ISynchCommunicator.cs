using System;

namespace MPModel.Interfaces
{
    /// <summary>
    /// Synchronous text link to a board: each command line is answered by one reply line whose
    /// first word is the command's (ERR# replies are accepted for any command); raw bytes travel
    /// on the same link.
    /// </summary>
    public interface ISynchCommunicator
    {
        #region PROPERTIES

        /// <summary>True while the link is open.</summary>
        bool IsConnected { get; }

        /// <summary>Read timeout, in milliseconds.</summary>
        int ReadTimeout { get; set; }

        /// <summary>Write timeout, in milliseconds.</summary>
        int WriteTimeout { get; set; }

        /// <summary>Number of retries on a reply that has no end of line.</summary>
        int NbRetryNoEndOfLine { get; set; }

        /// <summary>Last reply accepted, trimmed.</summary>
        string LastReceivedAnswer { get; }

        /// <summary>Settings given to the last <see cref="Open"/>.</summary>
        object Settings { get; }

        /// <summary>Port number that the board is told to use for file transfers.</summary>
        int PortNumber { get; }

        #endregion

        #region METHODS

        /// <summary>Opens the link with the given settings; a link already open is closed first.</summary>
        void Open(object settings);

        /// <summary>Closes the link.</summary>
        void Close();

        /// <summary>Sends ABOR for the current coupler without waiting for a reply; never throws.</summary>
        void Abort();

        /// <summary>Sets the resource and coupler that Abort and the re-opens address.</summary>
        void UpdateCouplerNumber(int resourceId, string couplerNumber);

        /// <summary>Sends a message and returns the first reply line whose first word matches.</summary>
        string SendString(string message);

        /// <summary>Sends a message and returns the reply lines read until finalTag is seen.</summary>
        string SendString(string message, string finalTag);

        /// <summary>As <see cref="SendString(string, string)"/>, the final line being "finalTag XXXX";
        /// each line read is also given to sendLineAction.</summary>
        string SendString(string message, string finalTag, Action<string> sendLineAction);

        /// <summary>As <see cref="SendString(string)"/>, without the trace.</summary>
        string SendStringWithNoLog(string message);

        /// <summary>Sends a message and reads nothing.</summary>
        void SendStringWithoutAnswer(string message);

        /// <summary>Sends a message and reads nothing, without waiting for a command in progress.</summary>
        void SendStringWithoutAnswerNoLock(string message);

        /// <summary>Sends raw bytes.</summary>
        void SendRawData(byte[] data);

        /// <summary>Receives exactly dataSize raw bytes.</summary>
        byte[] ReceiveRawData(int dataSize);

        #endregion
    }
}

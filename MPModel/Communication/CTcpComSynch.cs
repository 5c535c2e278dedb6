using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;

namespace MPModel.Communication
{
    /// <summary>
    /// Synchronous text link to a board over TCP. A message is written as given, with a "\r"
    /// added when it has no line end; a reply is a line ending in "\n", and the reply to a
    /// command is the first line whose first word is the command's (or "ERR#"). Raw bytes travel
    /// on the same stream. A timeout keeps the link open; any other failure closes it. Links to
    /// one board are shared by the communicators made without newConnection, until the last one
    /// closes. The spy back channel is a TCP listener on the address the board sees.
    /// </summary>
    public class CTcpComSynch : ISynchCommunicator, ISpyDownloader
    {
        #region FIELDS

        private const string NEW_LINE = "\r";
        private const string ERROR_WORD = "ERR#";
        private const int DEFAULT_TIMEOUT = 5000;
        private const int ABORT_TIMEOUT = 1000;
        private const int POLL_SLICE_MS = 100;

        private static readonly Dictionary<string, CTcpLink> s_sharedLinks = new Dictionary<string, CTcpLink>();

        private readonly bool m_newConnection;
        private CTcpLink m_link;
        private CTcpSettings m_settings;
        private int m_readTimeout = DEFAULT_TIMEOUT;
        private int m_writeTimeout = DEFAULT_TIMEOUT;
        private int m_nbRetryNoEndOfLine;
        private string m_lastReceivedAnswer = string.Empty;
        private string m_couplerNumber;

        private TcpListener m_spyListener;
        private TcpClient m_spyClient;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Creates a communicator that shares an open link to the same board.
        /// </summary>
        public CTcpComSynch()
            : this(false)
        {
        }

        /// <summary>
        /// Creates a communicator; with newConnection it always opens its own link.
        /// </summary>
        public CTcpComSynch(bool newConnection)
        {
            m_newConnection = newConnection;
        }

        #endregion

        #region PROPERTIES

        /// <inheritdoc />
        public bool IsConnected
        {
            get
            {
                var link = m_link;
                return link != null && link.Client.Connected;
            }
        }

        /// <inheritdoc />
        public int ReadTimeout
        {
            get { return m_readTimeout; }
            set { m_readTimeout = value; }
        }

        /// <inheritdoc />
        public int WriteTimeout
        {
            get { return m_writeTimeout; }
            set { m_writeTimeout = value; }
        }

        /// <inheritdoc />
        public int NbRetryNoEndOfLine
        {
            get { return m_nbRetryNoEndOfLine; }
            set { m_nbRetryNoEndOfLine = value; }
        }

        /// <inheritdoc />
        public string LastReceivedAnswer
        {
            get { return m_lastReceivedAnswer; }
        }

        /// <inheritdoc />
        public object Settings
        {
            get { return m_settings; }
        }

        /// <summary>
        /// TCP port of the board's command server.
        /// </summary>
        public int PortNumber
        {
            get { return m_settings == null ? 0 : m_settings.Port; }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Returns a free TCP port of this machine for the spy back channel, or 0 when none can
        /// be found.
        /// </summary>
        public static int CheckAndChooseSpyTcpPort()
        {
            try
            {
                var listener = new TcpListener(IPAddress.Any, 0);
                listener.Start();
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                return port;
            }
            catch (SocketException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Opens the link to the board that the <see cref="CTcpSettings"/> name; a link already
        /// open is closed first.
        /// </summary>
        public void Open(object settings)
        {
            Close();
            m_settings = settings as CTcpSettings;
            if (m_settings == null)
            {
                throw new CMPException(EErrorCode.COMMUNICATION_PORT_NOT_FOUND, "CTcpComSynch", "Open", null, "settings are not CTcpSettings");
            }

            var key = m_settings.IpAddress + ":" + m_settings.Port.ToString(CultureInfo.InvariantCulture);
            lock (s_sharedLinks)
            {
                CTcpLink link;
                if (!m_newConnection && s_sharedLinks.TryGetValue(key, out link) && link.Client.Connected)
                {
                    link.Users++;
                    m_link = link;
                    return;
                }
            }

            var client = new TcpClient();
            try
            {
                client.NoDelay = true;
                if (!client.ConnectAsync(m_settings.IpAddress, m_settings.Port).Wait(m_readTimeout))
                {
                    throw new TimeoutException("No connection within " + m_readTimeout + " ms");
                }
            }
            catch (Exception ex)
            {
                client.Close();
                throw new CMPException(EErrorCode.COMMUNICATION_PORT_NOT_FOUND, "CTcpComSynch", "Open", ex, key);
            }

            var newLink = new CTcpLink(client, m_newConnection ? null : key);
            lock (s_sharedLinks)
            {
                if (newLink.Key != null)
                {
                    s_sharedLinks[newLink.Key] = newLink;
                }
            }
            m_link = newLink;
        }

        /// <summary>
        /// Closes the link; a shared link stays open while another communicator uses it.
        /// </summary>
        public void Close()
        {
            var link = m_link;
            m_link = null;
            if (link == null)
            {
                return;
            }
            lock (s_sharedLinks)
            {
                link.Users--;
                if (link.Users > 0)
                {
                    return;
                }
                CTcpLink registered;
                if (link.Key != null && s_sharedLinks.TryGetValue(link.Key, out registered) && registered == link)
                {
                    s_sharedLinks.Remove(link.Key);
                }
            }
            link.Client.Close();
        }

        /// <summary>
        /// Sends "ABOR &lt;coupler&gt;" without waiting for a command in progress nor for a reply;
        /// never throws.
        /// </summary>
        public void Abort()
        {
            try
            {
                var link = m_link;
                if (link != null)
                {
                    Write(link, "ABOR " + m_couplerNumber + NEW_LINE, ABORT_TIMEOUT, true);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Tcp - Abort failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the coupler that <see cref="Abort"/> addresses.
        /// </summary>
        public void UpdateCouplerNumber(int resourceId, string couplerNumber)
        {
            m_couplerNumber = couplerNumber;
        }

        /// <inheritdoc />
        public string SendString(string message)
        {
            return SendAndReadReply(message, true, "SendString");
        }

        /// <inheritdoc />
        public string SendStringWithNoLog(string message)
        {
            return SendAndReadReply(message, false, "SendStringWithNoLog");
        }

        /// <summary>
        /// Sends the message and returns the lines read, line ends included, until their text
        /// holds finalTag.
        /// </summary>
        public string SendString(string message, string finalTag)
        {
            var link = GetLink("SendString");
            lock (link.CommandLock)
            {
                return Exchange(link, message, "SendString", () =>
                {
                    var fullResponse = new StringBuilder();
                    do
                    {
                        fullResponse.Append(ReadLine(link, true));
                    }
                    while (!fullResponse.ToString().Contains(finalTag));
                    return fullResponse.ToString();
                });
            }
        }

        /// <summary>
        /// Sends the message and returns the lines read, line ends included, until the last one is
        /// "finalTag XXXX"; each line is also given, without its "\n", to sendLineAction.
        /// </summary>
        public string SendString(string message, string finalTag, Action<string> sendLineAction)
        {
            var link = GetLink("SendString");
            lock (link.CommandLock)
            {
                return Exchange(link, message, "SendString", () =>
                {
                    var fullResponse = new StringBuilder();
                    while (true)
                    {
                        var line = ReadLine(link, true);
                        fullResponse.Append(line);
                        if (sendLineAction != null)
                        {
                            sendLineAction(line.TrimEnd('\n'));
                        }
                        // The final line is "<tag> <4 hex digits>\r\n".
                        var text = line.Trim();
                        if (text.StartsWith(finalTag + " ", StringComparison.Ordinal) && text.Length == finalTag.Length + 5)
                        {
                            return fullResponse.ToString();
                        }
                    }
                });
            }
        }

        /// <inheritdoc />
        public void SendStringWithoutAnswer(string message)
        {
            var link = m_link;
            if (link == null || !link.Client.Connected)
            {
                throw new CMPException(EErrorCode.RESPONSE_TIMEOUT, "CTcpComSynch", "SendStringWithoutAnswer", null, "Communicator is in invalid state to send a string");
            }
            lock (link.CommandLock)
            {
                Exchange<object>(link, message, "SendStringWithoutAnswer", () => null);
            }
        }

        /// <summary>
        /// Sends the message without waiting for a command in progress and reads nothing.
        /// </summary>
        public void SendStringWithoutAnswerNoLock(string message)
        {
            var link = GetLink("SendStringWithoutAnswerNoLock");
            Exchange<object>(link, message, "SendStringWithoutAnswerNoLock", () => null);
        }

        /// <inheritdoc />
        public void SendRawData(byte[] data)
        {
            var link = GetLink("SendRawData");
            lock (link.CommandLock)
            {
                Exchange<object>(link, null, "SendRawData", () =>
                {
                    lock (link.WriteLock)
                    {
                        link.Stream.WriteTimeout = m_writeTimeout;
                        link.Stream.Write(data, 0, data.Length);
                    }
                    return null;
                });
            }
        }

        /// <inheritdoc />
        public byte[] ReceiveRawData(int dataSize)
        {
            var link = GetLink("ReceiveRawData");
            lock (link.CommandLock)
            {
                return Exchange(link, null, "ReceiveRawData", () => ReadBytes(link, dataSize));
            }
        }

        /// <summary>
        /// Sends a message and returns the first reply line whose first word is the message's (or
        /// ERR#), without its "\n". An empty message sends nothing and takes the next line.
        /// </summary>
        private string SendAndReadReply(string message, bool shouldLog, string method)
        {
            var link = GetLink(method);
            lock (link.CommandLock)
            {
                var answer = Exchange(link, message, method, () =>
                {
                    string line;
                    do
                    {
                        line = ReadLine(link, shouldLog);
                    }
                    while (!IsReplyTo(line, message));
                    return line.TrimEnd('\n');
                }, shouldLog);
                return answer;
            }
        }

        /// <summary>
        /// Writes the message when there is one, then runs read. The answer read is kept, trimmed,
        /// as the last received one. A timeout becomes RESPONSE_TIMEOUT and keeps the link; any
        /// other failure closes the link and becomes COMMUNICATION_PORT_NOT_FOUND.
        /// </summary>
        private T Exchange<T>(CTcpLink link, string message, string method, Func<T> read, bool shouldLog = true)
        {
            try
            {
                if (!string.IsNullOrEmpty(message))
                {
                    if (shouldLog)
                    {
                        Trace.WriteLine("Tcp - PC: " + message);
                    }
                    if (!message.EndsWith("\r", StringComparison.Ordinal) && !message.EndsWith("\n", StringComparison.Ordinal))
                    {
                        message += NEW_LINE;
                    }
                    Write(link, message, m_writeTimeout, false);
                }
                var result = read();
                var text = result as string;
                if (text != null)
                {
                    m_lastReceivedAnswer = text.Trim();
                }
                return result;
            }
            catch (TimeoutException ex)
            {
                throw new CMPException(EErrorCode.RESPONSE_TIMEOUT, "CTcpComSynch", method + " " + message, ex);
            }
            catch (Exception ex)
            {
                Drop(link);
                throw new CMPException(EErrorCode.COMMUNICATION_PORT_NOT_FOUND, "CTcpComSynch", method + " " + message, ex);
            }
        }

        /// <summary>
        /// Returns the open link, or throws COMMUNICATION_PORT_IS_INVALID.
        /// </summary>
        private CTcpLink GetLink(string method)
        {
            var link = m_link;
            if (link == null || !link.Client.Connected)
            {
                throw new CMPException(EErrorCode.COMMUNICATION_PORT_IS_INVALID, "CTcpComSynch", method, null, "Communicator is in invalid state to send a string");
            }
            return link;
        }

        /// <summary>
        /// Closes a link after a failure, for every communicator that shares it.
        /// </summary>
        private void Drop(CTcpLink link)
        {
            lock (s_sharedLinks)
            {
                CTcpLink registered;
                if (link.Key != null && s_sharedLinks.TryGetValue(link.Key, out registered) && registered == link)
                {
                    s_sharedLinks.Remove(link.Key);
                }
            }
            link.Client.Close();
            if (m_link == link)
            {
                m_link = null;
            }
        }

        private static void Write(CTcpLink link, string text, int timeout, bool swallowTimeout)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            lock (link.WriteLock)
            {
                try
                {
                    link.Stream.WriteTimeout = timeout;
                    link.Stream.Write(bytes, 0, bytes.Length);
                }
                catch (IOException ex) when (IsTimeout(ex))
                {
                    if (!swallowTimeout)
                    {
                        throw new TimeoutException("Write timeout", ex);
                    }
                }
            }
        }

        private static bool IsTimeout(IOException ex)
        {
            var socketException = ex.InnerException as SocketException;
            return socketException != null && (socketException.SocketErrorCode == SocketError.TimedOut || socketException.SocketErrorCode == SocketError.WouldBlock);
        }

        /// <summary>
        /// Reads one line, "\n" included, within the read timeout.
        /// </summary>
        private string ReadLine(CTcpLink link, bool shouldLog)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(m_readTimeout);
            while (true)
            {
                var end = link.Pending.IndexOf((byte)'\n');
                if (end >= 0)
                {
                    var line = Encoding.ASCII.GetString(link.Pending.GetRange(0, end + 1).ToArray());
                    link.Pending.RemoveRange(0, end + 1);
                    if (shouldLog)
                    {
                        Trace.WriteLine("Tcp - MP: " + line.TrimEnd('\r', '\n'));
                    }
                    return line;
                }
                Fill(link, deadline);
            }
        }

        /// <summary>
        /// Reads exactly count bytes within the read timeout.
        /// </summary>
        private byte[] ReadBytes(CTcpLink link, int count)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(m_readTimeout);
            while (link.Pending.Count < count)
            {
                Fill(link, deadline);
            }
            var data = link.Pending.GetRange(0, count).ToArray();
            link.Pending.RemoveRange(0, count);
            return data;
        }

        /// <summary>
        /// Appends the bytes available to the link's pending bytes, waiting for them until the
        /// deadline.
        /// </summary>
        private static void Fill(CTcpLink link, DateTime deadline)
        {
            var remaining = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
            if (remaining <= 0 || !link.Client.Client.Poll(remaining * 1000, SelectMode.SelectRead))
            {
                throw new TimeoutException("No reply within the read timeout");
            }
            var buffer = new byte[4096];
            var read = link.Stream.Read(buffer, 0, buffer.Length);
            if (read == 0)
            {
                throw new IOException("Connection closed by the board");
            }
            link.Pending.AddRange(new ArraySegment<byte>(buffer, 0, read));
        }

        /// <summary>
        /// True when the line answers the message: the message is empty, the line is empty, its
        /// first word is the message's, or it is an ERR# line.
        /// </summary>
        private static bool IsReplyTo(string line, string message)
        {
            var answerWord = FirstWord(line);
            var commandWord = FirstWord(message);
            return answerWord.Length == 0 || commandWord.Length == 0 || answerWord == ERROR_WORD || answerWord == commandWord;
        }

        private static string FirstWord(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            var words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return words.Length == 0 ? string.Empty : words[0].Trim('\n', '\0', '\r');
        }

        #endregion

        #region ISpyDownloader

        /// <summary>
        /// Listens on a free port of the address from which this machine reaches the board and
        /// returns "port:ip".
        /// </summary>
        public string CreateSpySocket(object threadDataClient)
        {
            FreeSpySocket();
            var link = GetLink("CreateSpySocket");
            var address = ((IPEndPoint)link.Client.Client.LocalEndPoint).Address;
            m_spyListener = new TcpListener(address, 0);
            m_spyListener.Start();
            var port = ((IPEndPoint)m_spyListener.LocalEndpoint).Port;
            return port.ToString(CultureInfo.InvariantCulture) + ":" + address;
        }

        /// <summary>
        /// Waits, up to the read timeout, for the board to connect to the back channel.
        /// </summary>
        public void InitReceptionSocket(object threadDataClient)
        {
            var listener = m_spyListener;
            if (listener == null)
            {
                throw new CMPException(EErrorCode.SpyError, "CTcpComSynch", "InitReceptionSocket", null, "no spy socket");
            }
            var accept = listener.AcceptTcpClientAsync();
            try
            {
                if (!accept.Wait(m_readTimeout))
                {
                    throw new CMPException(EErrorCode.SpyError, "CTcpComSynch", "InitReceptionSocket", null, "the board did not connect");
                }
            }
            catch (AggregateException ex)
            {
                throw new CMPException(EErrorCode.SpyError, "CTcpComSynch", "InitReceptionSocket", ex.InnerException);
            }
            FreeReceptionSocket();
            m_spyClient = accept.Result;
        }

        /// <inheritdoc />
        public void FreeSpySocket()
        {
            var listener = m_spyListener;
            m_spyListener = null;
            if (listener != null)
            {
                listener.Stop();
            }
        }

        /// <inheritdoc />
        public void FreeReceptionSocket()
        {
            var client = m_spyClient;
            m_spyClient = null;
            if (client != null)
            {
                client.Close();
            }
        }

        /// <inheritdoc />
        public int GetNextInt32(ref bool error, BackgroundWorker worker)
        {
            var data = GetData(false, 4, worker, ref error);
            return error ? 0 : BitConverter.ToInt32(ToLittleEndian(data), 0);
        }

        /// <inheritdoc />
        public byte[] GetData(bool cancellationPending, int count, BackgroundWorker worker, ref bool error)
        {
            try
            {
                if (cancellationPending)
                {
                    throw new OperationCanceledException();
                }
                return ReadSpy(count, () => worker != null && worker.CancellationPending, false);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Tcp - spy read failed: " + ex.Message);
                error = true;
                return null;
            }
        }

        /// <inheritdoc />
        public int GetNextInt32(CancellationToken cancellationToken, bool endJob)
        {
            return BitConverter.ToInt32(ToLittleEndian(GetData(cancellationToken, 4, endJob)), 0);
        }

        /// <inheritdoc />
        public byte[] GetData(CancellationToken cancellationToken, int count, bool endJob)
        {
            return ReadSpy(count, () => cancellationToken.IsCancellationRequested, endJob);
        }

        private static byte[] ToLittleEndian(byte[] data)
        {
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(data);
            }
            return data;
        }

        /// <summary>
        /// Reads count bytes of the back channel; waits as long as needed unless cancelled, or,
        /// when endJob is set, until the read timeout.
        /// </summary>
        private byte[] ReadSpy(int count, Func<bool> cancelled, bool endJob)
        {
            var client = m_spyClient;
            if (client == null)
            {
                throw new CMPException(EErrorCode.SpyError, "CTcpComSynch", "GetData", null, "no spy connection");
            }
            var data = new byte[count];
            var offset = 0;
            var deadline = DateTime.UtcNow.AddMilliseconds(m_readTimeout);
            while (offset < count)
            {
                if (!client.Client.Poll(POLL_SLICE_MS * 1000, SelectMode.SelectRead))
                {
                    if (cancelled())
                    {
                        throw new OperationCanceledException();
                    }
                    if (endJob && DateTime.UtcNow > deadline)
                    {
                        throw new CMPException(EErrorCode.TimeOut, "CTcpComSynch", "GetData");
                    }
                    continue;
                }
                var read = client.GetStream().Read(data, offset, count - offset);
                if (read == 0)
                {
                    throw new CMPException(EErrorCode.SpyError, "CTcpComSynch", "GetData", null, "the board closed the spy connection");
                }
                offset += read;
            }
            return data;
        }

        #endregion

        #region CLASSES

        /// <summary>
        /// An open TCP connection, its bytes read past the last line, and its locks: CommandLock is
        /// held for a command and its reply, WriteLock for a single write.
        /// </summary>
        private sealed class CTcpLink
        {
            public CTcpLink(TcpClient client, string key)
            {
                Client = client;
                Stream = client.GetStream();
                Key = key;
                Users = 1;
            }

            public TcpClient Client { get; private set; }

            public NetworkStream Stream { get; private set; }

            public string Key { get; private set; }

            public int Users { get; set; }

            public List<byte> Pending { get; } = new List<byte>();

            public object CommandLock { get; } = new object();

            public object WriteLock { get; } = new object();
        }

        #endregion
    }
}

// Stand-in for the instrument (not the product): a plain TCP text device that lets the library's code run in tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    /// <summary>
    /// Answers each command line "WORD args" with "WORD XXXX data" (XXXX = hex status), from a
    /// reply table, the slot table, the values the setters stored and the uploaded files. Every
    /// received line is kept in the transcript. No licence is granted and no special mode is set.
    /// </summary>
    public class CStandInDevice : IDisposable
    {
        #region Constants

        private const string EndLine = "\r\n";
        private const int Ok = 0x0000;
        /// <summary>Field or licence not present.</summary>
        private const int NotPresent = 0x0003;
        /// <summary>Slot empty.</summary>
        private const int SlotEmpty = 0x001C;
        /// <summary>Embedded module not found.</summary>
        private const int ModuleNotFound = 0x0135;
        /// <summary>No simulator event.</summary>
        private const int NoEvent = 0x0186;
        /// <summary>A command line without terminator ends after this silence (ms).</summary>
        private const int LineIdleMs = 100;
        /// <summary>A raw upload ends after this silence (ms) when its size is not reached.</summary>
        private const int RawIdleMs = 300;

        /// <summary>
        /// Setter -> "getter keyCount valueIndex": the setter's value (argument valueIndex, -1 = all
        /// arguments after the key) is stored as the reply to the getter with the same first
        /// keyCount arguments.
        /// </summary>
        private static readonly Dictionary<string, string> SetterToGetter = new Dictionary<string, string>
        {
            { "CPCP", "CPGP 2 3" }, { "CLCP", "CLGP 2 3" }, { "CLSD", "CLGD 3 4" }, { "SWCP", "SWGP 2 2" },
            { "I2CP", "I2GP 2 2" }, { "SPCP", "SPGP 2 2" }, { "LLCP", "LLGP 2 2" }, { "UBCP", "UBGP 2 2" },
            { "QBCP", "QBGP 2 3" }, { "QMCP", "QMGP 2 3" }, { "CPWP", "CPRP 2 2" }, { "EESC", "EEGC 2 2" },
            { "THSO", "THGO 0 0" }, { "NMPA", "NMGA 0 -1" },
        };

        #endregion

        #region Fields

        private readonly object m_lock = new object();
        private readonly List<string> m_transcript = new List<string>();
        private readonly List<Socket> m_clients = new List<Socket>();
        private readonly int m_startTick = Environment.TickCount;
        private TcpListener m_listener;

        #endregion

        #region Construction

        /// <summary>
        /// Loads the reply table replies.txt from the application folder (word and argument
        /// pattern, TAB, reply data; "*" matches any argument, $1..$n are the request arguments).
        /// </summary>
        public CStandInDevice()
        {
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "replies.txt")))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0 && !line.StartsWith("#"))
                {
                    Replies[line.Substring(0, tab).Trim()] = line.Substring(tab + 1).Trim();
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>Reply table: "WORD [arg|*]…" -> reply data; setters write their values here.</summary>
        public Dictionary<string, string> Replies { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Word -> reply data computed from the request arguments, for a reply that depends on
        /// what the host sent (a test playing the card behind the coupler); takes precedence over
        /// the table.
        /// </summary>
        public Dictionary<string, Func<string[], string>> Computed { get; } = new Dictionary<string, Func<string[], string>>();

        /// <summary>Slot index -> resource id (decimal). Default: a contactless CL2 on 1, a contact C2 on 2.</summary>
        public Dictionary<int, int> Slots { get; } = new Dictionary<int, int> { { 1, 206 }, { 2, 207 } };

        /// <summary>File store: path on the device -> content (UPCF writes, DLCF reads); the last
        /// firmware or licence upload is kept under its command word (FMPM, FMPR, FMP2...).</summary>
        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();

        /// <summary>
        /// Spy capture pushed on the back channel after "LGBD c 00000001 port:ip": records of
        /// int32 type, int32 length (little-endian) and payload, made up: a header (flags 0), an
        /// ISO event and the end record (type 1).
        /// </summary>
        public byte[] SpyCapture { get; set; } =
        {
            2, 0, 0, 0, 1, 0, 0, 0, 0,
            3, 0, 0, 0, 4, 0, 0, 0, 0x3B, 0x8F, 0x80, 0x01,
            1, 0, 0, 0, 0, 0, 0, 0,
        };

        /// <summary>TCP port listened to on 127.0.0.1.</summary>
        public int Port { get; private set; }

        /// <summary>Copy of the command lines received so far, terminators removed.</summary>
        public string[] Transcript
        {
            get { lock (m_lock) { return m_transcript.ToArray(); } }
        }

        #endregion

        #region Methods

        /// <summary>Listens on 127.0.0.1 (port 0 = any free port); one thread per connection.</summary>
        public void Start(int port = 0)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        /// <summary>Stops listening and closes every connection.</summary>
        public void Stop()
        {
            if (m_listener != null)
            {
                m_listener.Stop();
            }
            lock (m_lock)
            {
                foreach (Socket client in m_clients)
                {
                    client.Close();
                }
                m_clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    Socket client = m_listener.AcceptSocket();
                    lock (m_lock)
                    {
                        m_clients.Add(client);
                    }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(Socket client)
        {
            string pendingWord = null;
            byte[] pendingData = null;
            try
            {
                string line;
                while ((line = ReadLine(client)) != null)
                {
                    lock (m_lock)
                    {
                        m_transcript.Add(line);
                    }
                    string[] args = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string word = args[0];
                    Array.Copy(args, 1, args, 0, args.Length - 1);
                    Array.Resize(ref args, args.Length - 1);

                    // Second step of a download: the raw bytes, then a status line.
                    if (pendingWord != null && line == pendingWord + " 0000")
                    {
                        client.Send(pendingData);
                        Reply(client, word, Ok, null);
                        pendingWord = null;
                        continue;
                    }
                    pendingWord = null;

                    switch (word)
                    {
                        case "ABOR":
                            break;
                        case "REBO":
                            Reply(client, word, Ok, null);
                            client.Close();
                            return;
                        case "EECL":
                        case "WIER":
                            Reply(client, word, NotPresent, null);
                            break;
                        case "EECR" when args.Length == 3 && args[1] == "0" && args[2] == "1":
                            Reply(client, word, NotPresent, null);
                            break;
                        case "GTRI":
                            int resourceId;
                            bool present;
                            lock (m_lock)
                            {
                                present = Slots.TryGetValue(int.Parse(args[0]), out resourceId);
                            }
                            Reply(client, word, present ? Ok : SlotEmpty, present ? resourceId.ToString() : null);
                            break;
                        case "EECS" when args.Length > 1 && (args[1] == "3" || args[1] == "1"):
                            Reply(client, word, Ok, (SlotResourceId(args[0]) * 1000000000L + int.Parse(args[0])).ToString());
                            break;
                        case "HEHM":
                            Reply(client, word, Ok, SlotResourceId(args[0]).ToString("X") + " " + Lookup(word, args));
                            break;
                        case "TIGT":
                            Reply(client, word, Ok, unchecked((uint)(Environment.TickCount - m_startTick)).ToString());
                            break;
                        case "FMDR":
                            // Module table: the "FMDR" row, one directory line per "|"-separated part.
                            Reply(client, word, Ok, null);
                            foreach (string module in (Lookup(word, args) ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                client.Send(Encoding.ASCII.GetBytes(module + EndLine));
                            }
                            Reply(client, word, Ok, null);
                            break;
                        case "FMDM":
                            Reply(client, word, ModuleNotFound, null);
                            break;
                        // A USB target ("USB:102") is no back channel.
                        case "LGBD" when args.Length > 2 && args[2].Contains(":") && !args[2].StartsWith("USB:"):
                            Reply(client, word, Ok, null);
                            PushSpyCapture(args[2]);
                            break;
                        // No simulator event unless a test put one in the reply table.
                        case "SMW2" when Lookup(word, args) == null:
                            Reply(client, word, NoEvent, null);
                            break;
                        case "UPCF":
                        case "FMPM":
                        case "FMPF":
                        case "FMPR":
                        case "FMRR":
                        case "FMP2":
                        case "WIUP":
                            Upload(client, word, args);
                            break;
                        case "DLCF":
                        case "WICO":
                        case "VMGM":
                        case "VMGF":
                            byte[] data = null;
                            lock (m_lock)
                            {
                                // A measurement file (VMGF) is served from the file store under its word.
                                if (word == "DLCF" || word == "VMGF")
                                {
                                    Files.TryGetValue(word == "DLCF" ? args[0] : word, out data);
                                }
                            }
                            int size = data == null ? 0 : data.Length;
                            Reply(client, word, Ok, word == "VMGM" ? Lookup(word, args) ?? size + " 0" : size.ToString());
                            if (size > 0)
                            {
                                pendingWord = word;
                                pendingData = data;
                            }
                            else if (word == "VMGM" || word == "VMGF")
                            {
                                // The TCP host reads one more line after an empty measurement file.
                                Reply(client, word, Ok, null);
                            }
                            break;
                        default:
                            Func<string[], string> compute;
                            lock (m_lock)
                            {
                                Computed.TryGetValue(word, out compute);
                            }
                            Store(word, args);
                            Reply(client, word, Ok, compute != null ? compute(args) : Lookup(word, args));
                            break;
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                lock (m_lock)
                {
                    m_clients.Remove(client);
                }
                client.Close();
            }
        }

        /// <summary>
        /// Reads one command line: it ends at "\r" or "\n", or after a short silence when the
        /// host sent no terminator. Returns null when the host closed the connection.
        /// </summary>
        private static string ReadLine(Socket client)
        {
            var line = new StringBuilder();
            var one = new byte[1];
            while (true)
            {
                bool idle = line.Length > 0 && !client.Poll(LineIdleMs * 1000, SelectMode.SelectRead);
                if (!idle && client.Receive(one) == 0)
                {
                    return null;
                }
                if (idle || one[0] == '\r' || one[0] == '\n')
                {
                    if (line.Length > 0)
                    {
                        return line.ToString();
                    }
                }
                else
                {
                    line.Append((char)one[0]);
                }
            }
        }

        /// <summary>
        /// Accepts an upload: status, then the raw bytes until the announced size (hex) is reached
        /// or the host stays silent, then the final status (progress lines for FMP2).
        /// </summary>
        private void Upload(Socket client, string word, string[] args)
        {
            int size = -1;
            int sizeIndex = word == "UPCF" ? 1 : 0;
            if (word != "FMPR" && word != "FMRR" && args.Length > sizeIndex)
            {
                size = Convert.ToInt32(args[sizeIndex], 16);
            }
            Reply(client, word, Ok, null);

            var received = new MemoryStream();
            var buffer = new byte[65536];
            while (!(received.Length == size && client.Available == 0))
            {
                if (!client.Poll(RawIdleMs * 1000, SelectMode.SelectRead))
                {
                    break;
                }
                int count = client.Receive(buffer);
                if (count == 0)
                {
                    break;
                }
                received.Write(buffer, 0, count);
            }

            // A client file is kept under its path, any other upload under its command word.
            lock (m_lock)
            {
                Files[word == "UPCF" ? args[0] : word] = received.ToArray();
            }
            if (word == "FMP2")
            {
                Reply(client, word, Ok, "100");
            }
            // A licence update is refused.
            Reply(client, word, word == "WIUP" ? NotPresent : Ok, null);
        }

        /// <summary>Connects back to "port:ip" and pushes the spy capture, then closes.</summary>
        private void PushSpyCapture(string target)
        {
            string[] parts = target.Split(':');
            byte[] capture = SpyCapture;
            new Thread(() =>
            {
                try
                {
                    using (var back = new TcpClient(parts[1], int.Parse(parts[0])))
                    {
                        back.GetStream().Write(capture, 0, capture.Length);
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>Stores a setter's value as the reply to the matching getter.</summary>
        private void Store(string word, string[] args)
        {
            string pair;
            if (!SetterToGetter.TryGetValue(word, out pair))
            {
                return;
            }
            string[] parts = pair.Split(' ');
            int keyCount = int.Parse(parts[1]);
            int valueIndex = int.Parse(parts[2]);
            if (args.Length <= Math.Max(keyCount, valueIndex))
            {
                return;
            }
            var key = new StringBuilder(parts[0]);
            for (int i = 0; i < keyCount; i++)
            {
                key.Append(' ').Append(args[i]);
            }
            string value = valueIndex < 0
                ? string.Join(" ", args, keyCount, args.Length - keyCount)
                : args[valueIndex];
            lock (m_lock)
            {
                Replies[key.ToString()] = value;
            }
        }

        /// <summary>
        /// Reply data of the table row that matches the most leading tokens of the request, with
        /// $1..$n replaced by the request arguments; null when no row matches.
        /// </summary>
        private string Lookup(string word, string[] args)
        {
            string best = null;
            int bestLength = 0;
            lock (m_lock)
            {
                foreach (KeyValuePair<string, string> row in Replies)
                {
                    string[] pattern = row.Key.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (pattern[0] != word || pattern.Length - 1 > args.Length || pattern.Length <= bestLength)
                    {
                        continue;
                    }
                    bool match = true;
                    for (int i = 1; i < pattern.Length; i++)
                    {
                        match &= pattern[i] == "*" || pattern[i] == args[i - 1];
                    }
                    if (match)
                    {
                        best = row.Value;
                        bestLength = pattern.Length;
                    }
                }
            }
            for (int i = args.Length; best != null && i >= 1; i--)
            {
                best = best.Replace("$" + i, args[i - 1]);
            }
            return best;
        }

        /// <summary>Resource id of the slot given as text, 0 when the slot is empty.</summary>
        private int SlotResourceId(string slot)
        {
            int resourceId;
            lock (m_lock)
            {
                Slots.TryGetValue(int.Parse(slot), out resourceId);
            }
            return resourceId;
        }

        private static void Reply(Socket client, string word, int status, string data)
        {
            string line = word + " " + status.ToString("X4") + (string.IsNullOrEmpty(data) ? "" : " " + data) + EndLine;
            client.Send(Encoding.ASCII.GetBytes(line));
        }

        #endregion
    }
}

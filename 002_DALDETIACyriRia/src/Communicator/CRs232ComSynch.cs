/*
 * Drives a device over a serial port using an ASCII text protocol. Open builds a SerialPort from a
 * CRs232Settings object. The SendString overloads write a command, then block on ReadTo with the
 * configured terminator until an answer is accepted, and keep the trimmed answer in
 * LastReceivedAnswer. Read and write timeouts live in fields and are copied onto the port at each
 * send, so Reset, Abort and OpenResource can shorten them to one second for a call and then
 * restore them. A timeout or other I/O failure closes the port, so later sends fail with
 * COMMUNICATION_PORT_IS_INVALID until Open is called again.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;
using MPModel.Enums;
using MPModel.Exceptions;
using MPModel.Interfaces;

namespace DALDETIA.CyriRia.Communicator
{
    public class CRs232ComSynch : ISynchCommunicator
    {
        /// <summary>
        /// Terminator appended to the ABOR and RMOP commands built here; callers of SendString
        /// supply their own.
        /// </summary>
        private const string NEW_LINE = "\r";
        /// <summary>
        /// Size in bytes given to SerialPort.ReadBufferSize when the port is opened.
        /// </summary>
        private const int READ_BUFFER_SIZE = 4096;
        private const int RECEIVED_BYTES_THRESHOLD = 1;

        private const string DEFAULT_COM_PORT = "Com1";
        private const int DEFAULT_BAUDRATE = 115200;
        private const Parity DEFAULT_PARITY = Parity.None;
        private const int DEFAULT_DATA_BITS = 8;
        private const StopBits DEFAULT_STOP_BITS = StopBits.One;
        private const Handshake DEFAULT_HANDSHAKE = Handshake.XOnXOff;
        private const int DEFAULT_TIMEOUT = 5000;
        /// <summary>
        /// Shortened timeout in milliseconds, used while Reset, Abort and OpenResource run.
        /// </summary>
        private const int ABORD_TIMEOUT = 1000;
        private string m_couplerNumber;
        /// <summary>
        /// Timeouts in milliseconds. They reach the port only when a send begins, so a change
        /// applies to the next exchange.
        /// </summary>
        private int m_readTimeout = DEFAULT_TIMEOUT;
        private int m_resourceID;
        private SerialPort m_serialPort1;
        private CRs232Settings m_settings;
        private int m_writeTimeout = DEFAULT_TIMEOUT;
        /// <summary>
        /// Terminator that ReadTo waits for. Open also copies it to SerialPort.NewLine, so a later
        /// change reaches NewLine only after a reopen, while the read loops use the new value at
        /// once.
        /// </summary>
        private string _endOfLine = "\n";
        /// <summary>
        /// Trimmed text of the last accepted answer; it is replaced only when a SendString overload
        /// succeeds.
        /// </summary>
        private string _internalBuffer = string.Empty;
        private int _nbRetryNoEndOfLine;

        public bool IsConnected
        {
            // A port that was created but is not open counts as disconnected.
            get { return (m_serialPort1 != null) && (m_serialPort1.IsOpen == true); }
        }

        public string EndOfLine
        {
            get { return _endOfLine; }
            set { _endOfLine = value; }
        }

        public string LastReceivedAnswer
        {
            get { return _internalBuffer; }
        }

        public int ReadTimeout
        {
            get { return m_readTimeout; }
            set { m_readTimeout = value; }
        }

        public int WriteTimeout
        {
            get { return m_writeTimeout; }
            set { m_writeTimeout = value; }
        }

        public int NbRetryNoEndOfLine
        {
            get { return _nbRetryNoEndOfLine; }
            set { _nbRetryNoEndOfLine = value; }
        }

        public byte[] ReceiveRawData(int dataSize)
        {
            throw new NotSupportedException();
        }

        public byte[] GetDataRemote(int dataSize, out int nbReady)
        {
            throw new NotSupportedException();
        }

        public void FreeSocketUsb()
        {
            throw new NotSupportedException();
        }

        public void CreateSocketUsb()
        {
            throw new NotSupportedException();
        }

        public string TryReadAnswer()
        {
            throw new NotSupportedException();
        }

        public object Settings
        {
            get { return m_settings; }
        }

        public int PortNumber
        {
            get { return 2; }
        }

        public void UpdateCouplerNumber(int resourceId, string couplerNumber)
        {
            // Stored for the ABOR and RMOP commands. Until this is called, the coupler is null and
            // the id is 0, so the commands carry empty text and 0 in those places.
            m_couplerNumber = couplerNumber;
            m_resourceID = resourceId;
        }

        /// <summary>
        /// Restarts the link: the one-second timeouts cover the reopen, the abort and the resource
        /// reopen, then the caller's timeouts are put back. The stored settings are reused, so Open
        /// must have succeeded earlier; with null settings Open throws.
        /// </summary>
        public void Reset()
        {
            int writeTimeoutTmp = m_writeTimeout;
            int readTimeoutTmp = m_readTimeout;

            m_writeTimeout = ABORD_TIMEOUT;
            m_readTimeout = ABORD_TIMEOUT;
            Close();
            Open(m_settings);
            // Abort and OpenResource each swallow their own failures, so Reset continues even if
            // the device does not accept them.
            Abort();
            OpenResource();

            m_writeTimeout = writeTimeoutTmp;
            m_readTimeout = readTimeoutTmp;
        }

        /// <summary>
        /// Writes ABOR with the coupler number and does not wait for a reply. Any failure,
        /// including a closed port, is ignored and the method returns normally.
        /// </summary>
        public void Abort()
        {
            try
            {
                int writeTimeoutTmp = m_writeTimeout;
                m_writeTimeout = ABORD_TIMEOUT; //ne fonctionne pas sur USB si long, par exemple 5000.

                SendStringWithoutAnswer("ABOR " + m_couplerNumber + NEW_LINE);

                m_writeTimeout = writeTimeoutTmp;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Like Abort, this writes without reading and ignores failures.
        /// </summary>
        public void OpenResource()
        {
            try
            {
                int writeTimeoutTmp = m_writeTimeout;
                m_writeTimeout = ABORD_TIMEOUT;

                // Sends RMOP with the resource id, the coupler number and the literal 3, ended by
                // a carriage return; for example, id 4 and coupler "2" give "RMOP 4 2 3\r".
                SendStringWithoutAnswer("RMOP " + m_resourceID + " " + m_couplerNumber + " 3" + NEW_LINE);

                m_writeTimeout = writeTimeoutTmp;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Any earlier port is closed first. Every failure, whether settings of another type, a
        /// missing port or a port in use, leaves the field null and surfaces as a CMPException with
        /// COMMUNICATION_PORT_NOT_FOUND wrapping the cause; the exception thrown for wrong settings
        /// is itself wrapped this way.
        /// </summary>
        public void Open(object settings)
        {
            try
            {
                CloseException();
                m_settings = settings as CRs232Settings;

                if (m_settings == null)
                {
                    throw new CMPException(EErrorCode.COMMUNICATION_PORT_NOT_FOUND, "CRs232ComSynch", "Open");
                }

                // Timeouts are not set here; the send methods copy them from the fields before
                // each write.
                m_serialPort1 = new SerialPort(m_settings.Port, m_settings.BaudRate, m_settings.Parity, m_settings.DataBits, m_settings.StopBits)
                {
                    ReadBufferSize = READ_BUFFER_SIZE,
                    Encoding = Encoding.ASCII,
                    NewLine = _endOfLine
                };

                m_serialPort1.Open();

                //-- Annulation handshake, dont know why.. I've got the same problem on PicoScope..
                m_serialPort1.Handshake = Handshake.XOnXOff;
            }
            catch (Exception ex)
            {
                CloseException();

                throw new CMPException(EErrorCode.COMMUNICATION_PORT_NOT_FOUND, "CRs232ComSynch", "Open", ex);
            }
        }

        public void Close()
        {
            try
            {
                // Only an open port is closed; a created but unopened port is left as it is.
                if (IsConnected == true)
                {
                    m_serialPort1.Close();
                    // Close, a 50 ms pause and Dispose run in that order; clearing the field
                    // afterwards makes IsConnected false.
                    Thread.Sleep(50);
                    m_serialPort1.Dispose();
                    m_serialPort1 = null;
                }
            }
            catch (InvalidOperationException ex)
            {
                throw new CMPException(EErrorCode.COMMUNICATION_PORT_NOT_FOUND, "CRs232ComSynch", "Close", ex);
            }
        }

        /// <summary>
        /// Same teardown as Close, without the pause or the exception wrapper. The catch blocks
        /// call it so that a failed exchange leaves the communicator disconnected.
        /// </summary>
        private void CloseException()
        {
            if ((m_serialPort1 != null) && (m_serialPort1.IsOpen == true))
            {
                m_serialPort1.Close();
                m_serialPort1.Dispose();
                m_serialPort1 = null;
            }
        }

        public string SendString(string message)
        {
            return SendString(message, true);
        }

        /// <summary>
        /// Answers a command with one line: lines are read and logged until
        /// CParser.CheckCommandInAnswer accepts one for this message, and earlier lines are
        /// dropped.
        /// </summary>
        public string SendString(string message, bool shouldLog)
        {
            string response;
            if (IsConnected == true)
            {
                try
                {
                    // With an empty message nothing is written, yet the read loop still runs and
                    // waits for a line.
                    if (message.Length > 0)
                    {
                        if (shouldLog)
                            CTraceCom.WriteLine("Rs232 - PC: " + message);

                        m_serialPort1.WriteTimeout = m_writeTimeout;
                        m_serialPort1.ReadTimeout = m_readTimeout;
                        m_serialPort1.Write(message);
                    }

                    var mpAnswer = String.Empty;
                    do
                    {
                        //readLine ne fonctionne pas car la fin de ligne peut etre un autre caractere que \n
                        mpAnswer = m_serialPort1.ReadTo(_endOfLine);

                        if (shouldLog)
                            CTraceCom.WriteLine("Rs232 - MP: " + mpAnswer);
                    }
                    while (CParser.CheckCommandInAnswer(mpAnswer, message) == false);

                    // The stored copy is trimmed, but the returned answer keeps its whitespace.
                    // Neither contains the terminator, because ReadTo removes it.
                    _internalBuffer = mpAnswer.Trim();
                    response = mpAnswer;
                }
                catch (TimeoutException ex)
                {
                    // When ReadTo or Write runs past its timeout, the port is closed and the error
                    // is reported as RESPONSE_TIMEOUT; any other failure is reported as
                    // COMMUNICATION_PORT_NOT_FOUND.
                    CloseException();
                    throw new CMPException(EErrorCode.RESPONSE_TIMEOUT, "CRs232ComSynch", "SendString " + message, ex);
                }
                catch (Exception ex)
                {
                    CloseException();
                    throw new CMPException(EErrorCode.COMMUNICATION_PORT_NOT_FOUND, "CRs232ComSynch", "SendString " + message, ex);
                }
            }
            else
            {
                throw new CMPException(EErrorCode.COMMUNICATION_PORT_IS_INVALID, "CRs232ComSynch", "SendString", null, "Communicator is in invalid state to send a string");
            }

            return response;
        }

        public string SendStringWithNoLog(string message)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Collects a multi-line answer: each piece read up to the terminator is appended without
        /// it, and reading continues until the joined text contains finalTag anywhere. If the tag
        /// never arrives, ReadTo times out and the port is closed.
        /// </summary>
        public string SendString(string message, string finalTag)
        {
            var fullResponse = String.Empty;

            if (IsConnected)
            {
                try
                {
                    if (message.Length > 0)
                    {
                        CTraceCom.WriteLine("Rs232 - PC: " + message);
                        m_serialPort1.WriteTimeout = m_writeTimeout;
                        m_serialPort1.ReadTimeout = m_readTimeout;
                        m_serialPort1.Write(message);
                    }

                    do
                    {
                        //readLine ne fonctionne pas car la fin de ligne peut etre un autre caractere que \n
                        var mpAnswer = m_serialPort1.ReadTo(_endOfLine);

                        CTraceCom.WriteLine("Rs232 - MP: " + mpAnswer);
                        // Pieces are joined with no separator, so "A" then "B" give "AB", and the
                        // returned text has no line breaks from the terminator.
                        fullResponse += mpAnswer;
                    }
                    while (!fullResponse.Contains(finalTag));

                    _internalBuffer = fullResponse.Trim();
                }
                catch (TimeoutException ex)
                {
                    CloseException();

                    throw new CMPException(EErrorCode.RESPONSE_TIMEOUT, "CRs232ComSynch", "SendString " + message, ex);
                }
                catch (Exception ex)
                {
                    CloseException();

                    throw new CMPException(EErrorCode.COMMUNICATION_PORT_NOT_FOUND, "CRs232ComSynch", "SendString " + message, ex);
                }
            }
            else
            {
                throw new CMPException(EErrorCode.COMMUNICATION_PORT_IS_INVALID, "CRs232ComSynch", "SendString", null, "Communicator is in invalid state to send a string");
            }

            return fullResponse;
        }

        /// <summary>
        /// Like the finalTag overload, but each piece read is also handed to sendLineAction, and
        /// the end test looks for finalTag at one fixed position near the end of the text rather
        /// than anywhere.
        /// </summary>
        public string SendString(string message, string finalTag, Action<string> sendLineAction)
        {
            var fullResponse = String.Empty;
            string lineResponse = String.Empty;


            if (IsConnected)
            {
                try
                {
                    if (message.Length > 0)
                    {
                        CTraceCom.WriteLine("Rs232 - PC: " + message);
                        m_serialPort1.WriteTimeout = m_writeTimeout;
                        m_serialPort1.ReadTimeout = m_readTimeout;
                        m_serialPort1.Write(message);
                    }
                    bool mShouldContinueRead = true;
                    // The tag must start exactly 6 characters before the end of fullResponse: the
                    // check appends the terminator, then steps back tag plus terminator plus 6.
                    // For tag "END" and terminator "\n" the offset is 10; with fullResponse
                    // "xxEND123456" (11 chars) the checked text has 12, the substring starts at 2
                    // and reads "END", so reading stops.
                    var nbOffsetCheck = (finalTag.Length + _endOfLine.Length + 6);
                    do
                    {
                        //readLine ne fonctionne pas car la fin de ligne peut etre un autre caractere que \n
                        var mpAnswer = m_serialPort1.ReadTo(_endOfLine);

                        CTraceCom.WriteLine("Rs232 - MP: " + mpAnswer);
                        fullResponse += mpAnswer;
                        if (sendLineAction != null)
                        {
                            lineResponse += mpAnswer + _endOfLine;
                            // ReadTo strips the terminator, so it is added back to mark the end of
                            // each piece read.
                            if (lineResponse.Contains(_endOfLine))
                            {
                                // For a typical piece with no terminator inside, the split gives
                                // one entry, which goes to the callback, and the accumulator is
                                // emptied. An empty piece gives no entries and is not passed on.
                                var mlines = lineResponse.Split(new[] { _endOfLine }, StringSplitOptions.RemoveEmptyEntries);

                                if (mlines.Length > 0)
                                {
                                    foreach (var line in mlines)
                                    {
                                        sendLineAction.Invoke(line);
                                    }
                                }
                                if (mlines.Length > 1)
                                {
                                    lineResponse = mlines[1];
                                }
                                else
                                {
                                    lineResponse = String.Empty;
                                }
                            }
                        }

                        var checkedResponse = fullResponse + _endOfLine;
                        // Until the text is long enough for that offset, the tag is not checked,
                        // so short answers keep reading.
                        if (checkedResponse.Length >= nbOffsetCheck)
                        {
                            //on cherche la fin pour eviter de checker a chaque ligne
                            if (checkedResponse.Substring(checkedResponse.Length - nbOffsetCheck, finalTag.Length).Equals(finalTag))
                            {
                                mShouldContinueRead = false;
                            }
                        }
                    }
                    while (mShouldContinueRead==true);

                    _internalBuffer = fullResponse.Trim();
                }
                catch (TimeoutException ex)
                {
                    CloseException();

                    throw new CMPException(EErrorCode.RESPONSE_TIMEOUT, "CRs232ComSynch", "SendString " + message, ex);
                }
                catch (Exception ex)
                {
                    CloseException();

                    throw new CMPException(EErrorCode.COMMUNICATION_PORT_NOT_FOUND, "CRs232ComSynch", "SendString " + message, ex);
                }
            }
            else
            {
                throw new CMPException(EErrorCode.COMMUNICATION_PORT_IS_INVALID, "CRs232ComSynch", "SendString", null, "Communicator is in invalid state to send a string");
            }

            return fullResponse;
        }

        /// <summary>
        /// Calls the plain method; no lock is taken here.
        /// </summary>
        public void SendStringWithoutAnswerNoLock(string message)
        {
            SendStringWithoutAnswer(message);
        }

        /// <summary>
        /// Writes only: the read timeout is left untouched and no answer is read or stored, so
        /// LastReceivedAnswer keeps its old value. When disconnected it throws with
        /// RESPONSE_TIMEOUT, not COMMUNICATION_PORT_IS_INVALID.
        /// </summary>
        public void SendStringWithoutAnswer(string message)
        {
            if (IsConnected == true)
            {
                try
                {
                    CTraceCom.WriteLine("Rs232 - PC: " + message);
                    m_serialPort1.WriteTimeout = m_writeTimeout;
                    m_serialPort1.Write(message);
                }
                catch (TimeoutException ex)
                {
                    CloseException();

                    throw new CMPException(EErrorCode.RESPONSE_TIMEOUT, "CRs232ComSynch", "SendString " + message, ex);
                }
                catch (Exception ex)
                {
                    CloseException();
                    throw new CMPException(EErrorCode.COMMUNICATION_PORT_NOT_FOUND, "CRs232ComSynch", "SendString " + message, ex);
                }
            }
            else
            {
                throw new CMPException(EErrorCode.RESPONSE_TIMEOUT, "CRs232ComSynch", "SendString", null, "Communicator is in invalid state to send a string");
            }
        }

        public void SendRawData(byte[] data, Action<double> progressAction)
        {
            throw new NotSupportedException();
        }

        public void SendRawData(byte[] data)
        {
            throw new NotSupportedException();
        }

        public void SetUri(string uri)
        {
        }
    }
}

/*
 * Turns a stream of spy data from a downloader into records written to a BinaryWriter, through a
 * single shared instance. Initialize stores the callback, downloader, cancellation token and a
 * named-pipe client, and ConnectClientPipe connects the pipe. ProcessSpyRecord is then called
 * repeatedly: each call reads one type/length/data item, builds the matching record and writes it,
 * and returns false once an end-of-file item arrives or a stop is requested. EnsureFinalize writes
 * an end-of-file record if none arrived, and Clean drops stored references.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using MPModel.Interfaces;
using MPModel.Tools.ExtensionMethods;
using MPModel.Tools.Wpf;
using MPSpy.Business.Enums;
using MPSpy.Business.Interfaces;
using MPSpy.Business.SpyObjects;
using MPSpy.Business.SpyObjects.SpyObjects;

namespace DALDETIA.CyriRia
{
    public sealed class SpyDataFactory
    {
        #region Singleton

        /// <summary>
        /// Lazy with its default mode creates the instance only once, even when several threads ask
        /// for it at the same time.
        /// </summary>
        private static readonly Lazy<SpyDataFactory> Lazy = new Lazy<SpyDataFactory>(() => new SpyDataFactory());

        public static SpyDataFactory Instance
        {
            get { return Lazy.Value; }
        }

        #endregion

        private AutoResetEvent _pipResetEvent;
        private SpyCallbackFunction _callback;
        private ISpyDownloader _spyDownloader;
        private List<UnknownRecord> UnknownRecords;
        /// <summary>
        /// Counts headers; FirstHeaderRecord is captured only while this count is 0.
        /// </summary>
        private int _nbHeaderReceived;
        private bool _endJob;
        private bool _requestedStop;
        private NamedPipeClientStream _client;
        private bool _eofFileReceived;
        private CancellationToken _cancelToken;

        private SpyDataFactory()
        {
            UnknownRecords = new List<UnknownRecord>();
        }

        private HeaderRecord FirstHeaderRecord { get; set; }

        private HeaderRecord LastHeaderReceived { get; set; }

        public static SpyCallbackFunction Callback
        {
            get { return Instance._callback; }
        }

        public Stream SpyRecordStream
        {
            get { return _client; }
        }

        public static void AddUnknownRecord(UnknownRecord record)
        {
            Instance.UnknownRecords.Add(record);
        }

        public static void Clean()
        {
            Instance.Destroy();
        }

        /// <summary>
        /// Must run before ConnectClientPipe and ProcessSpyRecord, which use the pipe client and
        /// downloader stored here. Registering OnCancellationToken makes cancelling the token set
        /// _endJob. The pipe is opened on the local machine (".") for reading only.
        /// </summary>
        public static void Initialize(SpyCallbackFunction callback, ISpyDownloader spyDownloader, String pipeName,
                                      CancellationToken token)
        {
            Instance._cancelToken = token;
            Instance._endJob = false;
            Instance._eofFileReceived = false;
            Instance._callback = callback;
            Instance._spyDownloader = spyDownloader;
            Instance.UnknownRecords = new List<UnknownRecord>();
            Instance._cancelToken.Register(OnCancellationToken);
            Instance._client = new NamedPipeClientStream(".", pipeName, PipeDirection.In, PipeOptions.WriteThrough);
        }

        /// <summary>
        /// Connect runs on a task so the wait can be bounded. The timeout is in milliseconds, and
        /// if the task has not finished by then, a TimeoutException is thrown.
        /// </summary>
        public void ConnectClientPipe(Int32 timeout)
        {
            Task connectTask = TaskFactoryHelper.StartNew(() => _client.Connect(), _cancelToken);

            if (!connectTask.Wait(timeout))
            {
                throw new TimeoutException();
            }
        }

        /// <summary>
        /// Instance is this same object. UnknownRecords is left null, so AddUnknownRecord needs
        /// Initialize to run again after Clean.
        /// </summary>
        private void Destroy()
        {
            Instance._spyDownloader = null;
            Instance.LastHeaderReceived = null;
            Instance._callback = null;
            Instance.FirstHeaderRecord = null;
            if (Instance.UnknownRecords != null && Instance.UnknownRecords.Count > 0)
            {
                Instance.UnknownRecords.Clear();
            }
            Instance.UnknownRecords = null;
        }

        private static void OnCancellationToken()
        {
            Instance._endJob = true;
        }

        public static Boolean ProcessSpyRecord(BinaryWriter writer, SpyCallbackFunction function)
        {
            // Each call reads exactly one item and writes exactly one record.
            SpyData data = Instance.DownloadSpyData();
            if (data == null)
            {
                return false;
            }
            SpyRecord record = Instance.GetSpyRecord(data, function);
            // Writes with the stored Callback; the function argument is used only to build the
            // record.
            Instance.WriteRecord(writer, Callback, record);
                if (data.Type == ESpyDataType.EndOfFile)
            {
                Instance._eofFileReceived = true;
            }
            // Returns true only while no end-of-file has been seen and no stop is requested, so a
            // caller can loop for as long as it returns true.
            return !Instance._eofFileReceived&&!IsStopRequested;
        }

        public static Boolean IsStopRequested
        {
            // True once the token is cancelled, or once _endJob has been set by the cancellation
            // callback.
            get { return (Instance._cancelToken.IsCancellationRequested) || (Instance._endJob); }
        }

        private void WriteRecord(BinaryWriter writer, SpyCallbackFunction function, SpyRecord record)
        {
            record.Write(writer, function);
            writer.Flush();
            // Header records are not disposed, because LastHeaderReceived keeps using them for
            // later events; every other record is disposed right after it is written.
            if (record.IsLastReceivedHeader)
            {
                return;
            }
            record.Dispose();
            record = null;
        }

        public static void EnsureFinalize(BinaryWriter writer, SpyCallbackFunction function, int timeoutMs)
        {
            // Does nothing once a real end-of-file item has been processed. Otherwise it writes an
            // end-of-file record with type EndOfFile, length 0 and no data.
            if (Instance._eofFileReceived)
            {
                return;
            }
            var spyData = new SpyData((int) ESpyDataType.EndOfFile, 0, new Byte[] {});
            SpyRecord record = Instance.BuildRecord<EndOfFileRecord>(spyData, function);
            Instance.WriteRecord(writer, Callback, record);
        }

        private SpyData DownloadSpyData()
        {
            // Each item is two Int32 values, type then length, followed by length bytes; a length
            // of 0 or less yields an empty array and reads no data. _endJob is passed by value, so
            // each call sees its value at the moment of the call.
            int type = _spyDownloader.GetNextInt32(_cancelToken, _endJob);
            int length = _spyDownloader.GetNextInt32(_cancelToken, _endJob);
            Byte[] data;
            if (length > 0)
            {
                data = _spyDownloader.GetData(_cancelToken, length, _endJob);
            }
            else
            {
                data = new byte[0];
            }
            return new SpyData(type, length, data);
        }

        private SpyRecord GetSpyRecord(SpyData data, SpyCallbackFunction function)
        {
            SpyRecord record;
            switch (data.Type)
            {                
                // A header becomes the current header for the events that follow. Every header is
                // flagged IsLastReceivedHeader, so WriteRecord does not dispose it.
                case ESpyDataType.Header:
                    record = BuildRecord<HeaderRecord>(data, function);
                    record.IsLastReceivedHeader = true;
                    LastHeaderReceived = record.Cast<HeaderRecord>();
                    if (_nbHeaderReceived == 0)
                    {
                        FirstHeaderRecord = LastHeaderReceived;
                    }
                    _nbHeaderReceived++;
                    break;
                // Event and RF records need a header first, since they read LastHeaderReceived.
                // Each one increments that header's EventsNumber and stores the new count, so a
                // header starting at 0 numbers its events 1, 2, 3.
                case ESpyDataType.IsoEvent:
                case ESpyDataType.UartEvent:
                case ESpyDataType.UserEvent:
                case ESpyDataType.Uart64BitsEvent:
                    record = BuildRecord<EventRecord>(data, function);
                    record.Cast<EventRecord>().IsSwappedHeader = LastHeaderReceived.Swapped;
                    record.Cast<EventRecord>().Is64BitsEvent = LastHeaderReceived.Is64BitsFileFormat();
                    LastHeaderReceived.EventsNumber++;
                    record.Cast<EventRecord>().ReceivedEventsNumber = LastHeaderReceived.EventsNumber;      
                    break;
                case ESpyDataType.RfFrame:
                    record = BuildRecord<RfMeasureRecord>(data, function);
                    record.Cast<RfMeasureRecord>().IsSwappedHeader = LastHeaderReceived.Swapped;
                    LastHeaderReceived.EventsNumber++;
                    record.Cast<RfMeasureRecord>().ReceivedEventsNumber = LastHeaderReceived.EventsNumber;
                    break;
                case ESpyDataType.EndOfFile:
                    record = BuildRecord<EndOfFileRecord>(data, function);
                    break;
                // Any other type code becomes an UnknownRecord rather than raising an error.
                default:
                    record = BuildRecord<UnknownRecord>(data, function);
                    break;
            }
            return record;
        }

        /// <summary>
        /// The new() constraint lets this method create each record type; Init then fills the
        /// record from the data and the callback.
        /// </summary>
        private T BuildRecord<T>(SpyData data, SpyCallbackFunction function) where T : SpyRecord, new()
        {
            T record = new T();
            record.Init(data,function);
            return record;
        }
    }
}

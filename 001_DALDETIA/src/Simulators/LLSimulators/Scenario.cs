using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Alphaleonis.Win32.Filesystem;
using FileInfo = Alphaleonis.Win32.Filesystem.FileInfo;

namespace DALDETIA.Simulators.LLSimulators
{
    /// <summary>
    /// Serialized two ways: XmlSerializer goes through ReadXml and WriteXml, which keep the root and
    /// Request elements of the files saved as a plain request list and add the source log file and
    /// statistics, while binary formatters go through GetObjectData and the protected constructor,
    /// which carry only ScenarioId and the request list.
    /// </summary>
    [Serializable]
    [XmlRoot("ArrayOfRequest")]
    public class Scenario : IList<Request>, ISerializable, IXmlSerializable
    {
        const string ScenarioIdSerializationName = "ScenarioId";
        const string RequestsSerializationName = "Requests";

        /// <summary>
        /// Never null after any constructor runs; Count, the indexer and Requests all dereference
        /// it directly.
        /// </summary>
        List<Request> _requests;
        ScenarioStatistics _stats;

        /// <summary>
        /// Allow to save scenario
        /// </summary>
        /// <param name="scenario"></param>
        /// <param name="saveFileInfo"></param>
        public static void SaveScenario(Scenario scenario, FileInfo saveFileInfo)
        {
            // FileMode.Create truncates an existing file, so a shorter scenario leaves no trailing
            // bytes from the previous save.
            using (FileStream file_stream = saveFileInfo.Open(FileMode.Create, FileAccess.Write, FileShare.Write))
            {
                XmlSerializer xml_serializer = new XmlSerializer(typeof(Scenario));
                xml_serializer.Serialize(file_stream, scenario);

                // Set only after Serialize returns; if serialization throws, LastSavedFile keeps
                // its previous value.
                scenario.LastSavedFile = saveFileInfo;
            }
        }

        /// <summary>
        /// Allow to load scenario
        /// </summary>
        /// <param name="loadFileInfo"></param>
        public static Scenario LoadScenario(FileInfo loadFileInfo)
        {
            // Opened through the file's full path, so the FileInfo must hold a path the FileStream
            // constructor accepts.
            using (FileStream file_stream = new FileStream(loadFileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Inheritable))
            {
                XmlSerializer xml_serializer = new XmlSerializer(typeof(Scenario));

                Scenario scenario = xml_serializer.Deserialize(file_stream) as Scenario;

                // The as cast yields null if the XML root deserializes to another type; that case
                // is reported here instead of returning null to the caller.
                if (scenario == null)
                {
                    throw new ApplicationException(string.Format("Unable to load scenario from file '{0}'.", loadFileInfo.FullName));
                }

                // The file just loaded becomes the save target, so a later save without a new path
                // goes back to the same file.
                scenario.LastSavedFile = loadFileInfo;

                return scenario;
            }
        }

        /// <summary>
        /// Get or set scenario id.
        /// </summary>
        [XmlIgnore]
        public long ScenarioId { get; set; }

        /// <summary>
        /// Get or set last saved file.
        /// </summary>
        [XmlIgnore]
        public FileInfo LastSavedFile { get; set; }

        /// <summary>
        /// Get or set source log file.
        /// </summary>
        [XmlIgnore]
        public FileInfo SourceLogFile { get; set; }

        /// <summary>
        /// Property use for serialization of SourceLogFile.
        /// </summary>
        [XmlAttribute("SourceLogFile")]
        public string SourceLogFileFullPath
        {
            // An empty or whitespace attribute reads back as null, so a missing source log
            // survives a save and load round trip.
            get { return null == SourceLogFile ? null : SourceLogFile.FullName; }
            set
            {
                // Cleared first so that assigning null, empty or whitespace removes any earlier
                // source log file.
                SourceLogFile = null;

                if (!string.IsNullOrWhiteSpace(value))
                {
                    SourceLogFile = new FileInfo(value);
                } 
            }
        }

        /// <summary>
        /// Property use for serialization of Requests.
        /// </summary>
        [XmlElement("Requests")]
        public Request[] Requests 
        {
            // Returns a copy, so changing the returned array's elements in place does not alter
            // the scenario.
            get { return _requests.ToArray(); }
            // Replaces the whole list; a null value makes the List constructor throw.
            set { _requests = new List<Request>(value); }
        }

        /// <summary>
        /// Get or set true if scenario has not been saved after modification.
        /// </summary>
        [XmlIgnore]
        public bool HasChanges { get; private set; }

        /// <summary>
        /// Property use for serialization of Statistics.
        /// </summary>
        [XmlElement("Stats")]
        public ScenarioStatistics Statistics
        {
            get { return _stats; }
            set { _stats = value; }
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        public int Count
        {
            get { return _requests.Count; }
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        public bool IsReadOnly
        {
            // Always false, because the inner list is a plain List.
            get { return ((IList<Request>)_requests).IsReadOnly; }
        }

        /// <summary>
        /// XmlSerializer requires this parameterless constructor; it is also the only one that
        /// creates statistics.
        /// </summary>
        public Scenario()
        {
            _requests = new List<Request>();
            LastSavedFile = null;
            SourceLogFile = null;
            HasChanges = false;
            _stats = new ScenarioStatistics();
        }

        /// <summary>
        /// Initialize a new instance of Scenario class.class.
        /// </summary>
        /// <param name="sourceLogFile"></param>
        /// <param name="requests"></param>
        public Scenario(FileInfo sourceLogFile, IEnumerable<Request> requests)
        {
            // Statistics stays null with this constructor, so Statistics can return null.
            SourceLogFile = sourceLogFile;

            // Copies the sequence; later changes to the source collection do not reach the
            // scenario. A null sequence throws.
            _requests = new List<Request>(requests);
        }

        /// <summary>
        /// Initialize a new instance of Scenario class.class.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected Scenario(SerializationInfo info, StreamingContext context)
        {
            // Only the id and the requests come back on this path; the files, statistics and
            // HasChanges keep their defaults, so Statistics is null.
            ScenarioId = info.GetInt64(ScenarioIdSerializationName);

            _requests = (List<Request>)info.GetValue(RequestsSerializationName, typeof(List<Request>));
        }

        /// <summary>
        /// Add requests in collection.
        /// </summary>
        /// <param name="collection"></param>
        public void AddRange(IEnumerable<Request> collection)
        {
            // None of the list-changing members set HasChanges, so it stays false after edits.
            _requests.AddRange(collection);
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        /// <returns></returns>
        public IEnumerator<Request> GetEnumerator()
        {
            return _requests.GetEnumerator();
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_requests).GetEnumerator();
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        /// <returns></returns>
        public void Add(Request item)
        {
            _requests.Add(item);
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        /// <returns></returns>
        public void Clear()
        {
            _requests.Clear();
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        /// <returns></returns>
        public bool Contains(Request item)
        {
            return _requests.Contains(item);
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        /// <returns></returns>
        public void CopyTo(Request[] array, int arrayIndex)
        {
            _requests.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        /// <returns></returns>
        public bool Remove(Request item)
        {
            return _requests.Remove(item);
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        /// <returns></returns>
        public int IndexOf(Request item)
        {
            return _requests.IndexOf(item);
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        /// <returns></returns>
        public void Insert(int index, Request item)
        {
            _requests.Insert(index, item);
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        /// <returns></returns>
        public void RemoveAt(int index)
        {
            _requests.RemoveAt(index);
        }

        /// <summary>
        /// <see cref="IList{Request}"/>
        /// </summary>
        /// <returns></returns>
        public Request this[int index]
        {
            get { return _requests[index]; }
            set { _requests[index] = value; }
        }

        /// <summary>
        /// <see cref="ISerializable"/>
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The names used here must match the ones read in the protected constructor, or
            // deserialization fails.
            info.AddValue(ScenarioIdSerializationName, ScenarioId);

            info.AddValue(RequestsSerializationName, _requests);
        }

        static readonly XmlSerializer RequestSerializer = new XmlSerializer(typeof(Request));
        static readonly XmlSerializer StatsSerializer = new XmlSerializer(typeof(ScenarioStatistics), new XmlRootAttribute("Stats"));

        /// <summary>
        /// <see cref="IXmlSerializable"/>
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// <see cref="IXmlSerializable"/>; a file without the attribute or Stats keeps the defaults.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            SourceLogFileFullPath = reader.GetAttribute("SourceLogFile");
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty)
                return;
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == "Stats")
                    _stats = (ScenarioStatistics)StatsSerializer.Deserialize(reader);
                else
                    _requests.Add((Request)RequestSerializer.Deserialize(reader));
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// <see cref="IXmlSerializable"/>
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            var noNamespaces = new XmlSerializerNamespaces();
            noNamespaces.Add(string.Empty, string.Empty);
            if (SourceLogFile != null)
                writer.WriteAttributeString("SourceLogFile", SourceLogFileFullPath);
            foreach (Request request in _requests)
                RequestSerializer.Serialize(writer, request, noNamespaces);
            if (_stats != null)
                StatsSerializer.Serialize(writer, _stats, noNamespaces);
        }
    }
}

using System;
using System.Xml.Serialization;

using DALDETIA.Simulators.Enums;

using MPModel.Conversions;

namespace DALDETIA.Simulators.LLSimulators
{
    /// <summary>
    /// Represents a request and associated reponse in a scenario.
    /// </summary>
    [Serializable]
    public class Request : IComparable, IComparable<Request>
    {
        #region Fields
        /// <summary>
        /// Underlying field for TimeCode property.
        /// </summary>
        private double _timeCode;

        /// <summary>
        /// Underlying field for ExpectedResponse property.
        /// </summary>
        private Response _expectedResponse;
        #endregion

        #region Accessors
        /// <summary>
        /// Gets or sets time code in millisecond. This is used for request and response ordering.
        /// </summary>
        public double TimeCode
        {
            get { return _timeCode; }
            set 
            { 
                _timeCode = value;
                // Before a response is attached there is nothing to keep in sync.
                if (_expectedResponse == null)
                {
                    return;
                }

                // If this is not done, response will be considered for another request with the same TimeCode.
                _expectedResponse.RequestTimeCode = _timeCode;
            }
        }

        /// <summary>
        /// Represents action's name for further event processing.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets expected response. Can be empty, which means that card is not expected to throw anything afer request.
        /// </summary>
        public Response ExpectedResponse
        {
            // The setter keeps the response's RequestTimeCode equal to this request's TimeCode, in
            // whichever order the two are set.
            get { return _expectedResponse; }
            set
            {
                _expectedResponse = value;
                if (_expectedResponse == null)
                {
                    return;
                }

                // If this is not done, response will be considered for another request with the same TimeCode.
                _expectedResponse.RequestTimeCode = this.TimeCode;
            }
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Gets or sets request content. This is the &quot;real&quot; data sent to the card. Binary data.
        /// </summary>
        [XmlIgnore]
        public byte[] Content
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets request content (as String). Binary data to be serialized as XML.
        /// </summary>
        [XmlElement("Content")]
        public string ContentString
        {
            get { return CHexTools.ConvertBytesToHexStringWithSpaces(Content); }
            // Spaces are removed before parsing, so "0A 1B" and "0A1B" give the same bytes; a null
            // value throws.
            set { Content = CHexTools.ConvertHexStringToBytes(value.Replace(" ", string.Empty)); }
        }

        /// <summary>
        /// Gets or sets response content (as String). Binary data to be serialized as XML.
        /// </summary>
        [XmlIgnore]
        public string ContentStringWithoutSpace
        {
            get { return CHexTools.ConvertBytesToHexString(Content); }
            set { Content = CHexTools.ConvertHexStringToBytes(value); }
        }

        /// <summary>
        /// Gets or sets number of bits of the request content. this is required for bit oriented communication, for example unmodulation.
        /// </summary>
        public int NbBits
        {
            // The bit count is independent of Content's length and is never derived from it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets status of CRC.
        /// </summary>
        public bool HasCRC
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the PCD response frame type.
        /// </summary>
        public PCDFrameType PCDFrameType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets wait rx for PCD response.
        /// </summary>
        public bool WaitRX
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets wait rx PCD timeout in µs. Only used if WaitRX property is set to true.
        /// </summary>
        public long WaitRXTimeout
        {
            // The PCD sequencer only sends this value when WaitRX is false.
            get;
            set;
        }
        #endregion

        #region Overriden methods
        /// <summary>
        /// Checks if an object equals current one.
        /// </summary>
        /// <param name="obj">Object to test for material equality.</param>
        /// <returns>True is current object equals given object.</returns>
        public override bool Equals(object obj)
        {
            var other = obj as Request;
            if (other != null)
            {
                // Equality depends on TimeCode alone, so two different requests with the same time
                // code are equal.
                return TimeCode.Equals(other.TimeCode);
            }

            return false;
        }

        /// <summary>
        /// Gets object's hash code.
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The hash truncates the time code, for example 12.9 gives 12, which keeps it
            // consistent with Equals.
            return (int)this.TimeCode;
        }
        /// <summary>
        /// Compares current object to another Request.
        /// </summary>
        /// <param name="obj">Request to be compared to.</param>
        /// <returns>-1, 0 or 1 depending on results of comparison.</returns>
        public int CompareTo(object obj)
        {
            var otherAction = obj as Request;
            if (otherAction != null)
            {
                return CompareTo(otherAction);
            }

            throw new ArgumentException(@"Parameter is null or is not an instance of Request", nameof(obj));
        }

        /// <summary>
        /// Compares current object to another Request.
        /// </summary>
        /// <param name="other">Request to compare this to.</param>
        /// <returns>-1, 0 or 1 depending on results of comparison.</returns>
        public int CompareTo(Request other)
        {
            if (other != null)
            {
                // Ordering uses TimeCode only, so requests with equal time codes compare as 0.
                return this.TimeCode.CompareTo(other.TimeCode);
            }

            throw new ArgumentNullException(nameof(other));
        }

        /// <summary>
        /// Converts Request to readable string.
        /// </summary>
        /// <returns>Readable string version of Request.</returns>
        public override string ToString()
        {
            return
                $@"Request {Name} : {CHexTools.ConvertBytesToHexStringWithSpaces(Content)}, NbBits : {NbBits}, HasCRC = {HasCRC}";
        }
        #endregion
    }
}

using System;
using System.Xml.Serialization;

using DALDETIA.Simulators.Enums;

using MPModel.Conversions;

namespace DALDETIA.Simulators.LLSimulators
{
    /// <summary>
    /// Represents a response in a scenario.
    /// </summary>
    [Serializable]
    public class Response
    {
        /// <summary>
        /// Underlying field for ResponseType property.
        /// </summary>
        private ResponseType _responseType;

        /// <summary>
        /// Factory method which returns an empty response.
        /// </summary>
        /// <param name="timeCode">Request responded by this object.</param>
        /// <returns>Empty response for given request.</returns>
        public static Response GetEmptyResponse(double timeCode)
        {
            // Setting ResponseType to Empty also clears the CRC flag and the content.
            return new Response { ResponseType = ResponseType.Empty, RequestTimeCode = timeCode };
        }

        /// <summary>
        /// Gets or sets the time code of the request this object will be used for. This is used for search.
        /// </summary>
        [XmlIgnore]
        public double RequestTimeCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the time code of this response.
        /// </summary>
        [XmlAttribute("TimeCode")]
        public double ResponseTimeCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets Response's type.
        /// </summary>
        public ResponseType ResponseType
        {
            get => _responseType;
            set
            {
                // Reassigning the current type returns early and leaves Content and HasCRC as they
                // are.
                if (value == _responseType)
                {
                    return;
                }

                _responseType = value;
                // Switching to Empty clears the data, so switching back to BinaryData leaves
                // Content null until it is set again.
                if (_responseType == ResponseType.Empty)
                {
                    HasCRC = false;
                    Content = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets this response as empty or not.
        /// </summary>
        [XmlIgnore]
        public bool IsEmpty
        {
            get => ResponseType == ResponseType.Empty;
            // Setting false selects BinaryData but does not restore any cleared content.
            set => ResponseType = value ? ResponseType.Empty : ResponseType.BinaryData;
        }

        /// <summary>
        /// Gets or sets the name of the response.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name
        {
            get;
            set;
        }

        #region Serialization

        /// <summary>
        /// Gets or sets response content. This is the &quot;real&quot; data received from the card, that should match with current configuration.
        /// </summary>
        [XmlIgnore]
        public byte[] Content
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets response content (as String). Binary data to be serialized as XML.
        /// </summary>
        [XmlElement("Content")]
        public string ContentString
        {
            get => CHexTools.ConvertBytesToHexStringWithSpaces(Content);
            // Spaces are removed before parsing, so both spaced and unspaced hex are accepted.
            set => Content = CHexTools.ConvertHexStringToBytes(value.Replace(" ", string.Empty));
        }

        /// <summary>
        /// Gets or sets response content (as String). Binary data to be serialized as XML.
        /// </summary>
        [XmlIgnore]
        public string ContentStringWithoutSpace
        {
            get => CHexTools.ConvertBytesToHexString(Content);
            set => Content = CHexTools.ConvertHexStringToBytes(value);
        }

        /// <summary>
        /// Gets or sets status of CRC.
        /// </summary>
        [XmlAttribute("CRC")]
        public bool HasCRC
        {
            get;
            set;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Response()
        { }

        /// <summary>
        /// Custom constructor.
        /// </summary>
        /// <param name="content">Response content.</param>
        /// <param name="hasCRC">Response CRC status.</param>
        public Response(byte[] content, bool hasCRC)
        {
            ResponseType = ResponseType.NotEmpty;
            Content = content;
            HasCRC = hasCRC;
        }

        ///<inheritdoc/>
        public override bool Equals(object obj)
        {
            var other = obj as Response;
            if (other != null)
            {
                // Responses are matched by the time code of the request they belong to, not by
                // their own content.
                return RequestTimeCode.Equals(other.RequestTimeCode);
            }

            return false;
        }

        ///<inheritdoc/>
        public override int GetHashCode()
        {
            // The hash is the truncated request time code, consistent with Equals.
            return (int)RequestTimeCode;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            if (ResponseType == ResponseType.Empty)
            {
                return $"Empty";
            }

            return
                $@"Response {Name} : {CHexTools.ConvertBytesToHexStringWithSpaces(Content)}, NbBits : {8 * Content.Length}, HasCRC = {HasCRC}";
        }

        #endregion
    }
}

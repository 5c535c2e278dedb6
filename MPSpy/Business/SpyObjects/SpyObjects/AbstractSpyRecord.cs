using System.IO;
using MPSpy.Business.Interfaces;

namespace MPSpy.Business.SpyObjects.SpyObjects
{
    /// <summary>
    /// Common part of the spy records: holds the downloaded data and writes it, unchanged, to the
    /// spy log through the callback function, exactly as a file download does.
    /// </summary>
    public abstract class AbstractSpyRecord : SpyRecord
    {
        #region Properties

        /// <summary>Downloaded data of the record; null once disposed.</summary>
        protected SpyData Data { get; private set; }

        /// <summary>Set on the latest header received.</summary>
        public bool IsLastReceivedHeader { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gives the record its downloaded data.
        /// </summary>
        public virtual void Init(SpyData data, SpyCallbackFunction function)
        {
            Data = data;
        }

        /// <summary>
        /// Writes the record (type, length, payload) through the callback function, which also
        /// updates its last spied event.
        /// </summary>
        public void Write(BinaryWriter writer, SpyCallbackFunction function)
        {
            function.ToCallbackFunction((uint)Data.Type, (uint)Data.Length, Data.Data, writer);
        }

        /// <summary>
        /// Releases the downloaded data.
        /// </summary>
        public void Dispose()
        {
            Data = null;
        }

        #endregion
    }
}

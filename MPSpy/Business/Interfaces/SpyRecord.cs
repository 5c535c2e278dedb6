using System;
using System.IO;
using MPSpy.Business.SpyObjects;
using MPSpy.Business.SpyObjects.SpyObjects;

namespace MPSpy.Business.Interfaces
{
    /// <summary>
    /// One record of the spy data stream, built from the downloaded <see cref="SpyData"/> and
    /// written to the spy log through a <see cref="SpyCallbackFunction"/>.
    /// </summary>
    public interface SpyRecord : IDisposable
    {
        /// <summary>
        /// Set on the latest header received: that record stays alive after it is written, since
        /// the records that follow read it.
        /// </summary>
        bool IsLastReceivedHeader { get; set; }

        /// <summary>
        /// Gives the record its downloaded data.
        /// </summary>
        void Init(SpyData data, SpyCallbackFunction function);

        /// <summary>
        /// Writes the record to the spy log.
        /// </summary>
        void Write(BinaryWriter writer, SpyCallbackFunction function);
    }
}

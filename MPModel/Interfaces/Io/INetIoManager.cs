using System;
using System.IO;

namespace MPModel.Interfaces.Io
{
    /// <summary>
    /// Source of a spy stream, handed in by the application; disposing it ends the stream.
    /// </summary>
    public interface INetIoManager : IDisposable
    {
        /// <summary>Stream of the spy records.</summary>
        Stream ReadStream { get; }
    }
}

using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.Sequencer
{
    /// <summary>
    ///     The way in which we execute sequence
    /// </summary>
    [TypeConverter(typeof(EnumTypeConverter))]
    public enum EExecutionMode : int
    {
        /// <summary>
        /// Blocking is 1 and NotBlocking is 0, so the declaration order does not match the numbers.
        /// A field left at its default means non-blocking.
        /// </summary>
        [EnumDisplayName("Blocking")]
        Blocking = 1,
        [EnumDisplayName("Non-blocking")]
        NotBlocking = 0,
    }
}

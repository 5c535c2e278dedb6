using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Tools
{
    /// <summary>
    /// Conversions to <see cref="ELoadAntennaNfc"/>.
    /// </summary>
    public static class ELoadAntennaNfcExtensions
    {
        /// <summary>
        /// The load whose value is the given one (the value is the load in ohms, 0 for the
        /// non-linear load).
        /// </summary>
        public static ELoadAntennaNfc IntToELoadAntennaNfc(this int value)
        {
            return (ELoadAntennaNfc)value;
        }
    }
}

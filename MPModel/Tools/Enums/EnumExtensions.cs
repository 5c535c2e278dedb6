using System;

namespace MPModel.Tools.Enums
{
    /// <summary>
    /// Extension methods on enumeration values.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Display text of the value (see <see cref="EnumTypeConverter.GetDisplayName"/>).
        /// </summary>
        public static string GetDisplayName(this Enum value)
        {
            return EnumTypeConverter.GetDisplayName(value);
        }
    }
}

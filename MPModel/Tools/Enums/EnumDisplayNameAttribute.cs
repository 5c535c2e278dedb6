using System;

namespace MPModel.Tools.Enums
{
    /// <summary>
    /// Text shown for an enumeration member instead of its name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumDisplayNameAttribute : Attribute
    {
        /// <summary>
        /// Gives the member the display text.
        /// </summary>
        public EnumDisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        /// <summary>Text shown for the member.</summary>
        public string DisplayName { get; private set; }
    }
}

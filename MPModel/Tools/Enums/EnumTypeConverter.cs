using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace MPModel.Tools.Enums
{
    /// <summary>
    /// Converts enumeration values to and from their display text: the
    /// <see cref="EnumDisplayNameAttribute"/> of the member, else the member's name.
    /// </summary>
    public class EnumTypeConverter : EnumConverter
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Creates a converter for the enumeration type.
        /// </summary>
        public EnumTypeConverter(Type type)
            : base(type)
        {
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Display text of a value: its EnumDisplayName, else its name (or number when no member has
        /// that value).
        /// </summary>
        public static string GetDisplayName(Enum value)
        {
            var field = value.GetType().GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
            var attribute = field == null ? null : field.GetCustomAttribute<EnumDisplayNameAttribute>();
            return attribute != null ? attribute.DisplayName : value.ToString();
        }

        /// <inheritdoc />
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Enum)
            {
                return GetDisplayName((Enum)value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <inheritdoc />
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text != null)
            {
                foreach (Enum member in Enum.GetValues(EnumType))
                {
                    if (GetDisplayName(member) == text)
                    {
                        return member;
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        #endregion
    }
}

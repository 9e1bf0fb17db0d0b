using System;
using System.Globalization;
using System.Windows.Data;
using Eldeza.Localization;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// Converts a value of the enumeration given to its localized name (as
    /// <see cref="ConcurrentLocalizedEnumConverter{TEnum}"/> gives it) and a name back to the value.
    /// </summary>
    public sealed class LocalizedEnumConverter : IValueConverter
    {
        private readonly Type _enumType;
        private readonly IConcurrentLocalizedConverter _converter;

        public LocalizedEnumConverter(Type enumType)
        {
            Guard.ThrowIf.Argument.IsNull(enumType);
            _enumType = enumType;
            _converter = (IConcurrentLocalizedConverter)Activator.CreateInstance(
                typeof(ConcurrentLocalizedEnumConverter<>).MakeGenericType(enumType))!;
        }

        /// <summary>The localized name of an enumeration value; other values give null.</summary>
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value is Enum enumValue && enumValue.GetType() == _enumType ? _converter.Convert(enumValue) : null;
        }

        /// <summary>The enumeration value whose localized name is the text given; null when none has it.</summary>
        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is not string name)
                return null;

            foreach (Enum enumValue in Enum.GetValues(_enumType))
            {
                if (string.Equals(_converter.Convert(enumValue), name, StringComparison.Ordinal))
                    return enumValue;
            }

            return null;
        }
    }
}

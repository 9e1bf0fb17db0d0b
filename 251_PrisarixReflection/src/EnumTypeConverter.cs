using System;
using System.ComponentModel;
using System.Globalization;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Показывает значения перечисления их подписями (<see cref="EnumManager"/>).
    /// </summary>
    public class EnumTypeConverter : EnumConverter
    {
        /// <summary>
        /// Создаёт конвертер для типа перечисления.
        /// </summary>
        public EnumTypeConverter(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Enum enumValue)
            {
                return enumValue.GetStringValue();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

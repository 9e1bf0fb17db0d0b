using System;
using System.ComponentModel;
using System.Globalization;

namespace Prisarix.Reflection
{
    /// <summary>
    /// Показывает значения перечисления их подписями (<see cref="EnumManager"/>).
    /// </summary>
    /// <param name="type">Тип перечисления</param>
    public class EnumTypeConverter(Type type) : EnumConverter(type)
    {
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

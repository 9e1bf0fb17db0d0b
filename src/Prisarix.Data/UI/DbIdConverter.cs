using System;
using System.ComponentModel;
using System.Globalization;

namespace Prisarix.Data.UI
{
    /// <summary>
    /// Показывает в окне свойств ссылку на запись базы заданного типа её наименованием.
    /// </summary>
    /// <typeparam name="T">Тип записи</typeparam>
    public sealed class DbIdConverter<T> : TypeConverter where T : class, IDbObject
    {
        /// <inheritdoc />
        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) =>
            destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

        /// <inheritdoc />
        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return value is T record ? record.DbName : string.Empty;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

/*
 * Lets a property grid show a list of DbDwgFiles as one line of file names joined with "; ", for
 * example "a.dwg; b.dwg".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Prisarix.Data
{
    /// <summary>
    /// Показывает перечень схем DWG в окне свойств именами файлов через точку с запятой.
    /// </summary>
    public sealed class DbDwgFilesProvider : TypeConverter
    {
        /// <inheritdoc />
        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) =>
            destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

        /// <inheritdoc />
        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is IEnumerable files)
            {
                // Items of other types are skipped by OfType, and an empty list gives an empty
                // string.
                return string.Join("; ", files.OfType<DbDwgFiles>().Select(f => f.FileName));
            }
            // Other values and target types fall back to the base TypeConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

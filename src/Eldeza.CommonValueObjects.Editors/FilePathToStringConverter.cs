/*
 * One-way tooltip converter that shows the full path of a FilePath; any other value gives null.
 */
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors
{
    internal sealed class FilePathToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is FilePath path)
            {
                return path.FullPath;
            }

            return null;
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

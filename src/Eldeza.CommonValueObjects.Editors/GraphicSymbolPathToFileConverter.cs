using System.Globalization;
using System.Windows.Data;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// Text of a graphic symbol's path: its file name. A value that is not a path gives null.
    /// </summary>
    public sealed class GraphicSymbolPathToFileConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            value is GraphicSymbolPath path ? path.Filename : null;

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}

using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// Text of an incut's points: each point's position, in order, separated by semicolons.
    /// </summary>
    public sealed class SurfaceIncutPointsToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            value is SurfaceIncutPoints points ? string.Join("; ", points.Select(point => point.Position)) : null;

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}

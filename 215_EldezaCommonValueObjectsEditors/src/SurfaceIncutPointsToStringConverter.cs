using System.Globalization;
using System.Windows.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Resources;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// Text of an incut's points: their name and how many there are.
    /// </summary>
    public sealed class SurfaceIncutPointsToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            value is SurfaceIncutPoints points ? $"{Strings.SurfaceIncutPoints} ({points.AsPointsList().Count.ToString(culture)})" : null;

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}

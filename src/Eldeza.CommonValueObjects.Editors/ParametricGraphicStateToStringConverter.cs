using System.Globalization;
using System.Windows.Data;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CommonValueObjects.Editors
{
    /// <summary>
    /// Text of a parametric graphic's state: every state shows the same localized label.
    /// </summary>
    public sealed class ParametricGraphicStateToStringConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            value is ParametricGraphicState ? Strings.ParametricGraphicState : null;

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}

using System.Globalization;
using System.Windows.Data;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.Editors;

/// <summary>
/// One-way converter; a suggestion shows as its product name, any other value, including null, as
/// an empty string.
/// </summary>
internal sealed class JointElementProductSuggestionToStringConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return value is JointElementProductSuggestion suggestion
                   ? suggestion.ProductName
                   : string.Empty;
    }

    /// <summary>
    /// Display only; the choice goes through the drop-down's selected item, never back through this converter.
    /// </summary>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}

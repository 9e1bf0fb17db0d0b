using System.Windows.Data;

namespace Eldeza.WPF.Controls.Converters;

/// <summary>
/// Converts ITooltipProvider to bool.
/// </summary>
internal sealed class TooltipProviderToBoolConverter : IValueConverter
{
    /// <summary>
    /// Converts ITooltipProvider to bool.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="targetType">Target type.</param>
    /// <param name="parameter">Parameter value.</param>
    /// <param name="culture">The culture info.</param>
    /// <returns>Whether the value is an ITooltipProvider.</returns>
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => value is ITooltipProvider;

    /// <summary>
    /// Not supported.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="targetType">Target type.</param>
    /// <param name="parameter">Parameter value.</param>
    /// <param name="culture">The culture info.</param>
    /// <returns>Never returns.</returns>
    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
}

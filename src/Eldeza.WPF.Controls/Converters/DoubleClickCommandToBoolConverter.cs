using System.Windows.Data;

namespace Eldeza.WPF.Controls.Converters;

/// <summary>
/// Converts Command to bool.
/// </summary>
public sealed class DoubleClickCommandToBoolConverter : IValueConverter
{
    /// <summary>
    /// Converts Command to bool.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="targetType">Target type.</param>
    /// <param name="parameter">Parameter value.</param>
    /// <param name="culture">The culture info.</param>
    /// <returns>Value converted from Command to bool.</returns>
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => value is IDoubleClickCommandProvider;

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

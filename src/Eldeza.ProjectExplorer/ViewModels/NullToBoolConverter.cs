/*
 * Turns a bound value into true when it is present and false when it is null, for one-way WPF
 * bindings.
 */
namespace Eldeza.ProjectExplorer.ViewModels
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Преобразует значение, является ли объект <see langword="null"/>.
    /// </summary>
    internal sealed class NullToBoolConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(
            object? value,
            Type? targetType,
            object? parameter,
            CultureInfo? culture)
        {
            // The result is a boxed bool; any non-null value, even an empty string or zero, gives
            // true.
            return value is not null;
        }

        /// <inheritdoc />
        public object ConvertBack(
            object? value,
            Type? targetType,
            object? parameter,
            CultureInfo? culture)
        {
            // Throws on every call, so a two-way binding using this converter fails when the
            // target changes.
            throw new NotSupportedException();
        }
    }
}

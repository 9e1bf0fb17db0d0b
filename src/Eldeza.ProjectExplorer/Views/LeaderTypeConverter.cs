using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Определяет конвертер из-значения перечисления <seealso cref="LeaderType"/> в локализованное значение.
    /// </summary>
    public sealed class LeaderTypeConverter : IValueConverter
    {
        private readonly IConcurrentLocalizedConverter _concurrentLocalizedConverter =
            new ConcurrentLocalizedEnumConverter<LeaderType>();

        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is LeaderType leaderType))
                return null;

            return _concurrentLocalizedConverter.Convert(leaderType);
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

using Eldeza.License;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Конвертер статуса лицензии в <see cref="Visibility"/>.
    /// </summary>
    internal sealed class LicenseStatusToVisibilityConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is LicenseStatus licenseStatus))
            {
                return Visibility.Collapsed;
            }

            return licenseStatus == LicenseStatus.AllRight ?
                Visibility.Collapsed :
                Visibility.Visible;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

using Eldeza.License;
using Eldeza.ProjectExplorer.Resources;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.ProjectExplorer.Views
{
    /// <summary>
    ///     Конвертер статуса лицензии в сообщение о статусе лицензии.
    /// </summary>
    internal sealed class LicenseStatusToMessageConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is LicenseStatus licenseStatus))
            {
                return string.Empty;
            }

            if (licenseStatus.HasFlag(LicenseStatus.InvalidLicense))
            {
                return Strings.VentLicenseIsMissingOrInvalid;
            }

            if (licenseStatus.HasFlag(LicenseStatus.InvalidNanoEnvironment))
            {
                return Strings.C3dModuleNotLoaded;
            }

            if (licenseStatus != LicenseStatus.AllRight)
            {
                throw new ArgumentOutOfRangeException(nameof(licenseStatus), licenseStatus, "Unknown license status");
            }

            return string.Empty;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

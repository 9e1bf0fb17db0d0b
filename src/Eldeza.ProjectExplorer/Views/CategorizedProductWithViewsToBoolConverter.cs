/*
 * Turns a bound value into true only when it is a CategorizedProductWithViews whose IsEnabled is
 * set; any other value, including null, gives false.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Eldeza.ProductCategorization.Ui;

namespace Eldeza.ProjectExplorer.Views
{
    internal sealed class CategorizedProductWithViewsToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is CategorizedProductWithViews)
                if (((CategorizedProductWithViews)value).IsEnabled)
                    return true;

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Works one way only: a binding that writes back through this converter throws.
            throw new NotSupportedException();
        }
    }
}

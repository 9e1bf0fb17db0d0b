/*
 * Base for converters that show an element only when the bound value is a T tree item. Null or any
 * other value gives Collapsed, so a subclass only has to choose T.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Eldeza.TemplateConfigurationTreeView.Converters;

public abstract class TemplateConfigurationTreeItemToVisibilityConverter<T> : IValueConverter
	where T: ITemplateConfigurationTreeViewItem
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return value is T ? Visibility.Visible : Visibility.Collapsed;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

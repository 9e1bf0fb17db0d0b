/*
 * Shows an element only when the bound value is a property filter item whose
 * IsLinkedObjectProperty is true. Any other value, including null or a non-linked property item,
 * gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Eldeza.TemplateConfigurationTreeView.Converters;

public sealed class TemplateConfigurationLinkedObjectPropertyItemToVisibilityConverter
	: IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		return value is ITemplateConfigurationTreeViewPropertyFilterItem { IsLinkedObjectProperty: true }
			? Visibility.Visible
			: Visibility.Collapsed;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}

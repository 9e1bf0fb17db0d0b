/*
 * Turns a single TreeViewItem into a one-element array, so a single node can be bound where a list
 * of items is expected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Eldeza.Windows.Input.TreeViewItem
{
    public sealed class TreeViewItemToItemsListConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a TreeViewItem makes the cast throw an InvalidCastException.
            return value == null ? null : new[] { (TreeViewItem)value };
        }

        public object? ConvertBack(object? value, Type targetType, object parameter, CultureInfo culture)
        {
            // Takes the first element of the list back out, and gives null when the value is null.
            return ((IReadOnlyList<TreeViewItem>?)value)?[0];
        }
    }
}

/*
 * Formats a sorting order of table view columns for display in WPF bindings. Convert passes the
 * order object through when it is itself the target type. For object or string targets it writes
 * the column names of the order's tree item, joined by slashes. ConvertBack only passes an order
 * object back, so edited text never becomes an order.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Eldeza.CommonValueObjects.Editors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.StructLinq;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TableViewColumnsSortingOrderConverter : ITableViewColumnsSortingOrderConverter, IValueConverter
{
    private const char Separator = '/';
    private readonly ITableViewDataFromTreeItemExtractor _tableViewDataExtractor;

    public TableViewColumnsSortingOrderConverter(ITableViewDataFromTreeItemExtractor tableViewDataExtractor)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewDataExtractor, nameof(tableViewDataExtractor));

        _tableViewDataExtractor = tableViewDataExtractor;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        Guard.ThrowIf.Argument.IsNull(targetType, nameof(targetType));
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        // Any other value type, or a target that is neither the order type nor object nor string,
        // yields DependencyProperty.UnsetValue.
        if (value is not ColumnsSortingOrderOfTreeItem columnsSortingOrderOfTreeItem)
        {
            return DependencyProperty.UnsetValue;
        }

        if (targetType == typeof(ColumnsSortingOrderOfTreeItem))
        {
            return columnsSortingOrderOfTreeItem;
        }

        if (targetType != typeof(object) && targetType != typeof(string))
        {
            return DependencyProperty.UnsetValue;
        }

        var columns = _tableViewDataExtractor.GetColumns(columnsSortingOrderOfTreeItem.TreeItem);

        return string.Join(Separator,
            columnsSortingOrderOfTreeItem.ColumnsSortingOrder.AsEnumerable().Select(ToColumnName));

        // Ids missing from the group's columns show as the UnknownColumn resource. Example: order
        // [c2, c1] with columns {c1: Name, c2: Size} gives "Size/Name".
        string ToColumnName(InstanceId columnId)
        {
            return columns.TryGetValue(columnId, out var columnName) ? columnName : Resources.Strings.UnknownColumn;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        return value is ColumnsSortingOrderOfTreeItem columnsSortingOrderOfTreeItem
            ? columnsSortingOrderOfTreeItem
            : null;
    }
}

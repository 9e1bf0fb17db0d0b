using System.Windows;
using System.Windows.Data;
using Eldeza.TableView.Visualization;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.Windows.Input;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;

namespace Eldeza.CommonValueObjects.Editors;

/// <summary>
/// Property grid editor of a table view group's columns sorting order: the order's text with a button that asks the
/// sorting order provider for a new order of the group's columns and sets it as the property's value.
/// </summary>
internal sealed class TableViewColumnsSortingOrderEditor : TypeEditor<PropertyGridTextBlockWithButtonEditor>
{
    private readonly ITableViewColumnsSortingOrderProvider _provider;
    private readonly ITableViewColumnsSortingOrderConverter _orderConverter;
    private readonly ITableViewGroupTreeItem _treeItem;
    private PropertyItem? _propertyItem;

    public TableViewColumnsSortingOrderEditor(ITableViewColumnsSortingOrderProvider provider,
        ITableViewColumnsSortingOrderConverter orderConverter, ITableViewGroupTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(orderConverter);
        Guard.ThrowIf.Argument.IsNull(treeItem);
        _provider = provider;
        _orderConverter = orderConverter;
        _treeItem = treeItem;
    }

    protected override void SetValueDependencyProperty() => SetValueProperty(InputBase.TextProperty);

    protected override void SetControlProperties(PropertyItem propertyItem)
    {
        Guard.ThrowIf.Argument.IsNull(propertyItem);
        Guard.ThrowIf.Field.IsNull(Editor);
        _propertyItem = propertyItem;
        SetEditorWatermarkBinding(InputBase.WatermarkProperty, propertyItem);
        Editor.ButtonClickCommand = new RelayCommand(_ => true, _ => Edit());
    }

    protected override IValueConverter CreateValueConverter() => _orderConverter;

    protected override IValueConverter CreateTooltipConverter() => _orderConverter;

    /// <summary>
    /// A cancelled dialog leaves the value as it is.
    /// </summary>
    private void Edit()
    {
        Guard.ThrowIf.Field.IsNull(_propertyItem);
        var current = _propertyItem.Value as ColumnsSortingOrderOfTreeItem ?? ColumnsSortingOrderOfTreeItem.Empty;
        if (_provider.TryProvide(Window.GetWindow(Editor)!, current.ColumnsSortingOrder, _treeItem, out var sortingOrder))
        {
            _propertyItem.Value = sortingOrder;
        }
    }
}

using System.Windows;
using System.Windows.Data;
using Eldeza.TableView;
using Eldeza.TableView.Visualization;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.Windows.Input;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;

namespace Eldeza.CommonValueObjects.Editors;

/// <summary>
/// Property grid editor of a column reflection's mask: the mask's text with a button that asks the mask provider for a
/// new mask of the tree item and sets it as the property's value.
/// </summary>
internal sealed class TableViewReflectionMaskEditor : TypeEditor<PropertyGridTextBlockWithButtonEditor>
{
    private readonly ITableViewReflectionMaskProvider _provider;
    private readonly ITableViewReflectionMaskConverter _maskConverter;
    private readonly ITableViewTreeItem _treeItem;
    private PropertyItem? _propertyItem;

    public TableViewReflectionMaskEditor(ITableViewReflectionMaskProvider provider, ITableViewReflectionMaskConverter maskConverter,
        ITableViewTreeItem treeItem)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(maskConverter);
        Guard.ThrowIf.Argument.IsNull(treeItem);
        _provider = provider;
        _maskConverter = maskConverter;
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

    protected override IValueConverter CreateValueConverter() => _maskConverter;

    protected override IValueConverter CreateTooltipConverter() => _maskConverter;

    /// <summary>
    /// A cancelled dialog leaves the value as it is.
    /// </summary>
    private void Edit()
    {
        Guard.ThrowIf.Field.IsNull(_propertyItem);
        var current = _propertyItem.Value as ReflectionMaskOfTreeItem ?? ReflectionMaskOfTreeItem.Empty;
        if (_provider.TryProvide(Window.GetWindow(Editor)!, current.Mask, _treeItem, out var mask))
        {
            _propertyItem.Value = mask;
        }
    }
}

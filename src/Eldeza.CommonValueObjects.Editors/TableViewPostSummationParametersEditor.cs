using System.Windows;
using System.Windows.Data;
using Eldeza.TableView.Visualization;
using Eldeza.Windows.Input;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.TextBlockWithButton.Implementation;

namespace Eldeza.CommonValueObjects.Editors;

/// <summary>
/// Property grid editor of a column reflection's post-summation mask: the mask's text with a button that asks the
/// post-summation provider for a new mask of the value's tree item and sets it as the property's value.
/// </summary>
internal sealed class TableViewPostSummationParametersEditor : TypeEditor<PropertyGridTextBlockWithButtonEditor>
{
    private readonly ITableViewPostSummationParametersProvider _provider;
    private readonly ITableViewPostSummationMaskConverter _maskConverter;
    private PropertyItem? _propertyItem;

    public TableViewPostSummationParametersEditor(ITableViewPostSummationParametersProvider provider,
        ITableViewPostSummationMaskConverter maskConverter)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(maskConverter);
        _provider = provider;
        _maskConverter = maskConverter;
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
    /// The tree item is the one the value pairs the mask with; a cancelled dialog leaves the value as it is.
    /// </summary>
    private void Edit()
    {
        Guard.ThrowIf.Field.IsNull(_propertyItem);
        var current = _propertyItem.Value as PostSummationMaskOfTreeItem ?? PostSummationMaskOfTreeItem.Empty;
        if (_provider.TryProvide(Window.GetWindow(Editor), current.TreeItem, current.PostSummationMask, out var mask))
        {
            _propertyItem.Value = current with { PostSummationMask = mask };
        }
    }
}

using System.Windows;
using System.Windows.Controls;
using Eldeza.ProductCategorization.Data;

namespace Eldeza.ProductSelectionSet;

/// <summary>
/// The searchable tree of products a window chooses one from: <see cref="TargetToSearch"/> the products listed,
/// <see cref="SelectedEquipment"/> the chosen one (bound both ways), <see cref="SelectToCompare"/> the one the window holds
/// as chosen. Its look is the window's <c>EquipmentTreeViewWithSearchStyle</c>.
/// </summary>
public sealed class EquipmentTreeViewWithSearch : Control
{
    public static readonly DependencyProperty TargetToSearchProperty = DependencyProperty.Register(
        nameof(TargetToSearch), typeof(object), typeof(EquipmentTreeViewWithSearch));

    public static readonly DependencyProperty SelectedEquipmentProperty = DependencyProperty.Register(
        nameof(SelectedEquipment), typeof(CategorizedProduct), typeof(EquipmentTreeViewWithSearch),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty SelectToCompareProperty = DependencyProperty.Register(
        nameof(SelectToCompare), typeof(CategorizedProduct), typeof(EquipmentTreeViewWithSearch));

    public object? TargetToSearch
    {
        get => GetValue(TargetToSearchProperty);
        set => SetValue(TargetToSearchProperty, value);
    }

    public CategorizedProduct? SelectedEquipment
    {
        get => (CategorizedProduct?)GetValue(SelectedEquipmentProperty);
        set => SetValue(SelectedEquipmentProperty, value);
    }

    public CategorizedProduct? SelectToCompare
    {
        get => (CategorizedProduct?)GetValue(SelectToCompareProperty);
        set => SetValue(SelectToCompareProperty, value);
    }
}

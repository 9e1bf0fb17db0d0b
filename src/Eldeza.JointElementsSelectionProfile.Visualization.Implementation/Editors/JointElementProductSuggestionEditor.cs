/*
 * Supplies a property-grid editor that shows joint element product suggestions in a searchable
 * drop-down bound to the property's selected value. One observable collection feeds the drop-down.
 * It is rebuilt from the property description's valid range values at construction and again
 * whenever those values or the property value change. Item text and tooltips both come from the
 * same to-string converter.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Eldeza.Xceed.Wpf.Toolkit.SearchableDropDownList;
using Prisarix.Common.Guard;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.Editors;

internal sealed class JointElementProductSuggestionEditor
    : TypeEditor<SearchableDropDownList>
{
    private readonly IPropertyDescription _propertyDescription;
    /// <summary>
    /// The same collection instance stays the drop-down's ItemsSource for the editor's lifetime,
    /// and updates change its contents rather than replace it.
    /// </summary>
    private readonly ObservableCollection<JointElementProductSuggestion> _items = new();
    private readonly JointElementProductSuggestionToStringConverter _toStringConverter = new();

    public JointElementProductSuggestionEditor(IPropertyDescription propertyDescription)
    {
        ThrowIf.Argument.IsNull(propertyDescription);

        @_propertyDescription = propertyDescription;

        UpdateItems();
        propertyDescription.RangeValidValuesChanged += (_, _) => UpdateItems();
        propertyDescription.ValueChanged += (_, _) => UpdateItems();
    }

    protected override SearchableDropDownList CreateEditor() => new()
    {
        FilterMemberPath = nameof(JointElementProductSuggestion.ProductName),
        ItemTemplate = CreateItemTemplate(),
        ItemsSource = _items
    };

    protected override IValueConverter CreateTooltipConverter() => _toStringConverter;

    protected override void SetValueDependencyProperty()
    {
        SetValueProperty(SearchableDropDownList.SelectedItemProperty);
    }

    private void UpdateItems()
    {
        var validValues = @_propertyDescription
            .CastRangeValidValuesOrThrow<JointElementProductSuggestion>()
            .ToList();

        // If the current value is not among the valid values, for example an outdated product, it
        // is appended so the selected item still appears in the list. Contains compares references
        // here.
        if (@_propertyDescription.GetValue() is JointElementProductSuggestion value
            && !validValues.Contains(value))
        {
            validValues.Add(value);
        }

        SynchronizeItems(validValues);
    }

    private DataTemplate CreateItemTemplate()
    {
        FrameworkElementFactory display = new(typeof(TextBlock));
        // The binding has no path, so the converter receives the whole suggestion item.
        display.SetBinding(TextBlock.TextProperty, new Binding { Converter = _toStringConverter });

        DataTemplate result = new();
        result.VisualTree = display;

        return result;
    }

    private void SynchronizeItems(
        IReadOnlyList<JointElementProductSuggestion> desiredItems)
    {
        // Additions come before removals, so items present in both lists stay in the collection
        // and are never removed and re-added.
        var itemsToAdd = desiredItems.Where(item => !_items.Contains(item));

        foreach (var item in itemsToAdd)
        {
            _items.Add(item);
        }

        // Materialised with ToList because removing from _items while enumerating it lazily would
        // throw.
        var itemsToRemove = _items.Where(item => !desiredItems.Contains(item)).ToList();

        foreach (var item in itemsToRemove)
        {
            _items.Remove(item);
        }
    }
}

/*
 * Declares one property row of the page: display metadata, states each paired with a change event,
 * and a value read through GetValue and written through SetValue.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// One property as the property page shows it: its display metadata, its states and its value.
/// </summary>
public interface IPropertyDescription :
    IValueChanged,
    ILockStateChanged,
    IEvaluationStateChanged,
    IIsValueEditorReadOnlyChanged,
    IIsBrowsableChanged,
    IRangeValidValuesChanged
{
    /// <summary>
    /// The watermark's change event is declared here; the events of the other states come from the
    /// inherited interfaces.
    /// </summary>
    event EventHandler? WatermarkChanged;

    string DisplayName { get; }

    string? Watermark { get; }

    string? CategoryName { get; }

    string? Description { get; }

    PropertyOrder? PropertyOrder { get; }

    bool HasDefaultValue { get; }

    object? DefaultValue { get; }

    bool IsValueEditorReadOnly { get; }

    bool IsBrowsable { get; }

    LockState LockState { get; }

    EvaluationState EvaluationState { get; }

    IReadOnlyList<IContextMenuItem>? ContextMenuItems { get; }

    RangeValues? RangeValidValues { get; }

    /// <summary>
    /// CompositePropertyDescriptionMap unwraps a Nullable of this type before it looks for a
    /// converter.
    /// </summary>
    Type GetPropertyType();

    object? GetValue();

    void SetValue(object? value);
}

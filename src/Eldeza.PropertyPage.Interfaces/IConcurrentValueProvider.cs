using Eldeza.CommonValueObjects;

namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// The source of a value shown on the property page, with the states the page mirrors.
/// </summary>
public interface IConcurrentValueProvider :
    IValueChanged,
    ILockStateChanged,
    IEvaluationStateChanged,
    IIsValueEditorReadOnlyChanged,
    IIsBrowsableChanged,
    IRangeValidValuesChanged
{
    /// <summary>
    /// The type of the value; the page edits the value as this type.
    /// </summary>
    Type? ValueType { get; }

    /// <summary>
    /// The value; null when the provided objects hold different values.
    /// </summary>
    object? Value { get; set; }

    LockState LockState { get; }

    EvaluationState EvaluationState { get; }

    bool IsValueEditorReadOnly { get; }

    bool IsBrowsable { get; }

    RangeValues? RangeValidValues { get; }
}

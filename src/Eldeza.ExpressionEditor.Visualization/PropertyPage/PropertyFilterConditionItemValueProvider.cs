using System;
using Eldeza.CommonValueObjects;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEditor.Visualization.PropertyPage;

/// <summary>
/// The value of one annotated property of an editor's item on the property page, with its type, valid values,
/// visibility and read-only state. The description provider sets these from the item, and writes the value back to
/// the item when the page changes it.
/// </summary>
internal sealed class PropertyFilterConditionItemValueProvider : IConcurrentValueProvider
{
    private object? _value;

    private RangeValues _rangeValidValues;

    private bool _isBrowsable;

    private bool _isValueEditorReadOnly;

    public PropertyFilterConditionItemValueProvider(object? value, Type valueType, RangeValues rangeValidValues, bool isBrowsable, bool isValueEditorReadOnly)
    {
        ThrowIf.Argument.IsNull(valueType);
        ThrowIf.Argument.IsNull(rangeValidValues);
        _value = value;
        ValueType = valueType;
        _rangeValidValues = rangeValidValues;
        _isBrowsable = isBrowsable;
        _isValueEditorReadOnly = isValueEditorReadOnly;
    }

    /// <inheritdoc/>
    public Type ValueType { get; }

    /// <summary>
    /// Setting a value equal to the held one changes nothing and raises no event, so the item's change notification
    /// that follows a write-back ends here.
    /// </summary>
    public object? Value
    {
        get => _value;
        set
        {
            if (Equals(_value, value))
            {
                return;
            }

            _value = value;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc/>
    public LockState LockState => LockState.Unlocked;

    /// <inheritdoc/>
    public EvaluationState EvaluationState => EvaluationState.Ok;

    /// <inheritdoc/>
    public bool IsValueEditorReadOnly
    {
        get => _isValueEditorReadOnly;
        set
        {
            if (_isValueEditorReadOnly == value)
            {
                return;
            }

            _isValueEditorReadOnly = value;
            IsValueEditorReadOnlyChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc/>
    public bool IsBrowsable
    {
        get => _isBrowsable;
        set
        {
            if (_isBrowsable == value)
            {
                return;
            }

            _isBrowsable = value;
            IsBrowsableChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc/>
    public RangeValues RangeValidValues
    {
        get => _rangeValidValues;
        set
        {
            ThrowIf.Argument.IsNull(value);
            if (Equals(_rangeValidValues, value))
            {
                return;
            }

            _rangeValidValues = value;
            RangeValidValuesChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc/>
    public event EventHandler? ValueChanged;

    /// <summary>
    /// The lock state is always unlocked; the event is never raised.
    /// </summary>
#pragma warning disable CS0067
    public event EventHandler? LockStateChanged;

    /// <summary>
    /// The evaluation state is always ok; the event is never raised.
    /// </summary>
    public event EventHandler? EvaluationStateChanged;
#pragma warning restore CS0067

    /// <inheritdoc/>
    public event EventHandler? IsValueEditorReadOnlyChanged;

    /// <inheritdoc/>
    public event EventHandler? IsBrowsableChanged;

    /// <inheritdoc/>
    public event EventHandler? RangeValidValuesChanged;
}

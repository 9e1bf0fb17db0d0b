/*
 * Shared base for property descriptions. It stores display metadata and keeps lock, evaluation,
 * watermark, read-only, browsable and range state, and each state setter raises its matching event
 * only when the value actually changes. Subclasses supply type and value access and call
 * OnValueChanged themselves. Every state setter except RangeValidValues is internal, so only this
 * assembly can change that state after construction, for example through the builder's bindings or
 * ValueProviderPropertyDescription.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.Interfaces;

public abstract class PropertyDescriptionBase : IPropertyDescription
{
    private LockState _lockState;
    private EvaluationState _evaluationState;
    private string? _watermark;
    private bool _isValueEditorReadOnly;
    private bool _isBrowsable;
    /// <summary>
    /// Null means no restricted set of values; the extension helpers throw or return false in that
    /// case.
    /// </summary>
    private RangeValues? _rangeValidValues;

    public event EventHandler? LockStateChanged;

    public event EventHandler? ValueChanged;

    public event EventHandler? EvaluationStateChanged;

    public event EventHandler? WatermarkChanged;

    public event EventHandler? IsValueEditorReadOnlyChanged;

    public event EventHandler? RangeValidValuesChanged;
    public event EventHandler? IsBrowsableChanged; 

    public abstract Type GetPropertyType();

    public abstract object? GetValue();

    public abstract void SetValue(object? value);

    /// <summary>
    /// Each state property is assigned through its setter, so a value that differs from the field
    /// default raises its change event. No handler can be attached yet, so none runs.
    /// </summary>
    protected internal PropertyDescriptionBase(string displayName, PropertyDescriptionInitParameters initParameters)
    {
        Guard.ThrowIf.Argument.IsNull(displayName, nameof(displayName));
        Guard.ThrowIf.Argument.IsNull(initParameters, nameof(initParameters));

        DisplayName = displayName;
        Watermark = initParameters.Watermark;
        CategoryName = initParameters.CategoryName;
        Description = initParameters.Description;
        PropertyOrder = initParameters.PropertyOrder;
        HasDefaultValue = initParameters.HasDefaultValue;
        DefaultValue = initParameters.DefaultValue;
        IsValueEditorReadOnly = initParameters.IsValueEditorReadOnly;
        IsBrowsable = initParameters.IsBrowsable;
        ContextMenuItems = initParameters.ContextMenuItems;
        LockState = initParameters.LockState;
        EvaluationState = initParameters.EvaluationState;
        RangeValidValues = initParameters.RangeValidValues;
    }

    /// <summary>
    /// This is the only raiser open to subclasses. It passes the given sender through unchanged,
    /// which lets a description relay another object's notification as its own event.
    /// </summary>
    protected void OnValueChanged(object? sender, EventArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));
        ValueChanged?.Invoke(sender, args);
    }

    /// <summary>
    /// These private raisers are reached only from the matching setters below.
    /// </summary>
    private void OnLockStateChanged(object? sender, EventArgs args)
    {
        LockStateChanged?.Invoke(sender, args);
    }

    private void OnEvaluationStateChanged(object? sender, EventArgs args)
    {
        EvaluationStateChanged?.Invoke(sender, args);
    }

    private void OnWatermarkChanged(object? sender, EventArgs args)
    {
        WatermarkChanged?.Invoke(sender, args);
    }

    private void OnIsReadOnlyChanged(object? sender, EventArgs args)
    {
        IsValueEditorReadOnlyChanged?.Invoke(sender, args);
    }

    private void OnRangeValidValuesChanged(object? sender, EventArgs args)
    {
        RangeValidValuesChanged?.Invoke(sender, args);
    }

    private void OnIsBrowsableChanged(object? sender, EventArgs args)
    {
        IsBrowsableChanged?.Invoke(sender, args);
    }

    public string DisplayName { get; }

    public string? Watermark
    {
        get => _watermark;
        internal set
        {
            // Equal strings, including two nulls, cause no assignment and no event.
            if (_watermark == value)
            {
                return;
            }

            _watermark = value;
            OnWatermarkChanged(this, EventArgs.Empty);
        }
    }

    public string? CategoryName { get; }

    public string? Description { get;  }

    public PropertyOrder? PropertyOrder { get; }

    public bool HasDefaultValue { get; }

    public object? DefaultValue { get; }

    public EvaluationState EvaluationState
    {
        get => _evaluationState;
        internal set
        {
            if (_evaluationState == value)
            {
                return;
            }

            _evaluationState = value;
            OnEvaluationStateChanged(this, EventArgs.Empty);
        }
    }

    public IReadOnlyList<IContextMenuItem>? ContextMenuItems { get; }

    /// <summary>
    /// The builder's bindings and the value-provider wrapper write here through the internal
    /// setter.
    /// </summary>
    public LockState LockState
    {
        get => _lockState;
        internal set
        {
            if (_lockState == value)
            {
                return;
            }

            _lockState = value;
            OnLockStateChanged(this, EventArgs.Empty);
        }
    }

    public bool IsValueEditorReadOnly
    {
        get => _isValueEditorReadOnly;
        internal set
        {
            if (_isValueEditorReadOnly == value)
            {
                return;
            }

            _isValueEditorReadOnly = value;
            OnIsReadOnlyChanged(this, EventArgs.Empty);
        }
    }

    public bool IsBrowsable
    {
        get => _isBrowsable;
        internal set
        {
            if (_isBrowsable == value)
            {
                return;
            }

            _isBrowsable = value;
            OnIsBrowsableChanged(this, EventArgs.Empty);
        }
    }

    public RangeValues? RangeValidValues
    {
        get => _rangeValidValues;
        // Protected rather than internal, so only subclasses can change it after construction. The
        // builder offers no binding for it.
        protected set
        {
            // With a stored value, RangeValues.Equals decides equality. With none stored,
            // assigning null again is silent, and any non-null value is stored and announced.
            if (_rangeValidValues is not null)
            {
                if (_rangeValidValues.Equals(value))
                {
                    return;
                }
            }
            else if (value is null)
            {
                return;
            }

            _rangeValidValues = value;
            OnRangeValidValuesChanged(this, EventArgs.Empty);
        }
    }
}

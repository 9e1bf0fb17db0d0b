/*
 * Adapts an IConcurrentValueProvider to a property description. It forwards the provider's value
 * changes and mirrors its lock, evaluation, read-only, browsable and range state as the provider
 * announces them. A null value from the provider is shown with the DifferentValues resource string
 * as its watermark.
 */
using Eldeza.PropertyPage.Interfaces.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.Interfaces;

public sealed class ValueProviderPropertyDescription : PropertyDescriptionBase
{
    private readonly IConcurrentValueProvider _valueProvider;
    private readonly string? _configuredWatermark;

    internal ValueProviderPropertyDescription(
        string displayName,
        PropertyDescriptionInitParameters initParameters,
        IConcurrentValueProvider valueProvider)
        : base(displayName, initParameters)
    {
        Guard.ThrowIf.Argument.IsNull(displayName, nameof(displayName));
        Guard.ThrowIf.Argument.IsNull(initParameters, nameof(initParameters));
        Guard.ThrowIf.Argument.IsNull(valueProvider, nameof(valueProvider));

        _valueProvider = valueProvider;
        // Kept so the watermark can return to the configured text once the provider yields a
        // non-null value again.
        _configuredWatermark = initParameters.Watermark;
        _valueProvider.ValueChanged += OnValueChanged;
        _valueProvider.LockStateChanged += (_, _) => LockState = _valueProvider.LockState;
        _valueProvider.EvaluationStateChanged += (_, _) => EvaluationState = _valueProvider.EvaluationState;
        _valueProvider.IsValueEditorReadOnlyChanged += (_, _) => IsValueEditorReadOnly = _valueProvider.IsValueEditorReadOnly;
        _valueProvider.IsBrowsableChanged += (_, _) => IsBrowsable = _valueProvider.IsBrowsable;
        _valueProvider.RangeValidValuesChanged += (_, _) => RangeValidValues = _valueProvider.RangeValidValues;
        // Only the read-only flag is copied now; the other mirrored states follow the provider
        // from its next change.
        IsValueEditorReadOnly = _valueProvider.IsValueEditorReadOnly;
    }

    public override Type GetPropertyType() => _valueProvider.ValueType!;

    public override object? GetValue()
    {
        var value = _valueProvider.Value;
        // Reading the value can raise WatermarkChanged as a side effect.
        Watermark = value is null ? Strings.DifferentValues : _configuredWatermark;
        return value;
    }

    public override void SetValue(object? value)
    {
        if (value is not null)
        {
            _valueProvider.Value = value;
            return;
        }

        // For value types, null becomes the type's default, e.g. 0 for int, while reference types
        // throw. For a nullable value type CreateInstance returns null and the guard throws.
        var type = GetPropertyType();
        if (type.IsValueType == false)
        {
            throw new InvalidOperationException("Can't pass null to repository");
        }

        var newValue = Activator.CreateInstance(type);
        Guard.ThrowIf.Variable.IsNull(newValue, nameof(newValue));
        _valueProvider.Value = newValue;
    }
}

/*
 * Presents a property stored with one value type as a property of another type. Typed writes are
 * converted with the converter's ToSerializedValue and sent to the wrapped instance. Evaluate runs
 * the wrapped evaluation and converts the result back with FromSerializedValue, keeping its
 * evaluation state and dependencies. Formulas, dependencies, clearing, unlocking and the state
 * flags are forwarded to the wrapped instance without conversion. Casting succeeds only to the
 * outward type TProperty and returns this same object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

sealed class PropertyInstanceSerializedAsDifferentType<TSerializedValue, TProperty> :
    IPropertyInstance<TProperty>, IReadOnlyPropertyInstance<TProperty>
{
    /// <summary>
    /// Holds the stored value in its serialized type; every read and write of this class ends here.
    /// </summary>
    readonly IPropertyInstance<TSerializedValue> _serializedValueInstance;

    readonly ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>
        _converter;

    public PropertyInstanceSerializedAsDifferentType(
        IPropertyInstance<TSerializedValue> serializedValueInstance,
        ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty> converter)
    {
        Guard.ThrowIf.Argument.IsNull(serializedValueInstance, nameof(serializedValueInstance));
        Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));

        _serializedValueInstance = serializedValueInstance;
        _converter = converter;
    }

    public InstanceFieldId FieldId => _serializedValueInstance.FieldId;

    /// <summary>
    /// Reports the serialized type, not TProperty, so ValueType differs from the only type that
    /// AsProperty and TryCast accept.
    /// </summary>
    public Type ValueType => _serializedValueInstance.ValueType;

    public IPropertyDescription PropertyDescription => _serializedValueInstance.PropertyDescription;

    public bool IsEditable => _serializedValueInstance.IsEditable;

    public bool IsDefined => _serializedValueInstance.IsDefined;

    public bool IsDefault => _serializedValueInstance.IsDefault;

    public void SetValue(TProperty newValue)
    {
        // Null is rejected before conversion, so the converter never receives null from this path.
        Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

        var newSerializedValue = _converter.ToSerializedValue(newValue);

        _serializedValueInstance.SetValue(newSerializedValue);
    }

    public void SetTransientValue(TProperty newValue)
    {
        Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

        // Same conversion as SetValue, but the result goes to the wrapped transient setter.
        var newSerializedValue = _converter.ToSerializedValue(newValue);

        _serializedValueInstance.SetTransientValue(newSerializedValue);
    }

    public void SetUntypedValue(object value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        // Null is already rejected above; a value of another type fails the cast with
        // InvalidCastException before anything is written.
        SetValue((TProperty) value);
    }

    public void SetValueFormula(
        ConstantList<InstanceFieldId> variables,
        string expression)
    {
        Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
        // A default ConstantList is rejected through its IsValid flag. The expression and
        // variables reach the wrapped instance with no conversion applied.
        Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));

        _serializedValueInstance.SetValueFormula(variables, expression);
    }

    public void SetValueIndirectFormula(
        ConstantList<IndirectInstanceFieldId> variables,
        string expression)
    {
        Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
        Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));

        _serializedValueInstance.SetValueIndirectFormula(variables, expression);
    }

    public void SetTransientValueFormula(
        ConstantList<InstanceFieldId> variables,
        string expression)
    {
        Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
        Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));

        _serializedValueInstance.SetTransientValueFormula(variables, expression);
    }

    /// <summary>
    /// No guard here; the source id is passed to the wrapped instance as it is.
    /// </summary>
    public void SetValueDependent(InstanceFieldId valueSource)
    {
        _serializedValueInstance.SetValueDependent(valueSource);
    }

    public void SetTransientValueDependent(InstanceFieldId valueSource)
    {
        _serializedValueInstance.SetTransientValueDependent(valueSource);
    }

    public void ClearInstanceValue()
    {
        _serializedValueInstance.ClearInstanceValue();
    }

    public void ClearInstanceValueIgnoringLock()
    {
        _serializedValueInstance.ClearInstanceValueIgnoringLock();
    }

    public void ClearTransientValue()
    {
        _serializedValueInstance.ClearTransientValue();
    }

    public bool IsUnlocked => _serializedValueInstance.IsUnlocked;

    public bool IsUnlockEditable => _serializedValueInstance.IsUnlockEditable;

    public bool IsConstantAllowed => _serializedValueInstance.IsConstantAllowed;

    public void SetUnlock(bool isOpened)
    {
        _serializedValueInstance.SetUnlock(isOpened);
    }

    public void MakeAutoUnlockable()
    {
        _serializedValueInstance.MakeAutoUnlockable();
    }

    public void UnlockAcrossAllPreviousContexts()
    {
        _serializedValueInstance.UnlockAcrossAllPreviousContexts();
    }

    /// <summary>
    /// Both explicit AsProperty implementations share AsPropertyInternal and differ only in the
    /// interface type they request.
    /// </summary>
    IReadOnlyPropertyInstance<TValue> IReadOnlyPropertyInstance.AsProperty<TValue>()
    {
        return AsPropertyInternal<TValue, IReadOnlyPropertyInstance<TValue>>();
    }

    IPropertyInstance<TValue> IPropertyInstance.AsProperty<TValue>()
    {
        return AsPropertyInternal<TValue, IPropertyInstance<TValue>>();
    }

    public bool TryCast<TValue>([MaybeNullWhen(false)] out IReadOnlyPropertyInstance<TValue> property)
    {
        return TryCastInternal<TValue, IReadOnlyPropertyInstance<TValue>>(out property);
    }

    public bool TryCast<TValue>([MaybeNullWhen(false)] out IPropertyInstance<TValue> property)
    {
        return TryCastInternal<TValue, IPropertyInstance<TValue>>(out property);
    }

    bool IPropertyInstance.TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value)
    {
        // The cast reaches the non-generic TryGetInstanceValue; the value returned is the wrapped
        // field's raw evaluable value, not converted.
        return ((IPropertyInstance) _serializedValueInstance).TryGetInstanceValue(out value);
    }

    bool IReadOnlyPropertyInstance.TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value)
    {
        return ((IPropertyInstance) _serializedValueInstance).TryGetInstanceValue(out value);
    }

    /// <summary>
    /// No separate object is made: this class implements the read-only interface itself.
    /// </summary>
    public IReadOnlyPropertyInstance<TProperty> ToReadOnly()
    {
        return this;
    }

    IReadOnlyPropertyInstance IPropertyInstance.ToReadOnly()
    {
        return ToReadOnly();
    }

    public bool TryGetCurrentContextInstanceValue<TValue>([MaybeNullWhen(false)] out TValue value)
        where TValue : IEvaluableValue
    {
        // Read through the wrapped instance's read-only view; the value belongs to the serialized
        // field and is not passed through the converter.
        var readOnlySerializedValueInstance = _serializedValueInstance.ToReadOnly();

        var tryGetInstanceValueResult =
            readOnlySerializedValueInstance.TryGetCurrentContextInstanceValue<TValue>(out value);

        return tryGetInstanceValueResult;
    }

    IPropertyInstanceValue IReadOnlyPropertyInstance.Evaluate()
    {
        return Evaluate();
    }

    public IPropertyInstanceValue<TProperty> Evaluate()
    {
        var evaluatedSerializedValue = _serializedValueInstance.Evaluate();

        var evaluationState = evaluatedSerializedValue.EvaluationState;
        var evaluationDependencies = evaluatedSerializedValue.EvaluationDependencies;
        var serializedValue = evaluatedSerializedValue.Value;

        // Only the value is converted; the state and dependencies of the serialized evaluation are
        // reused as they are.
        var newValue = _converter.FromSerializedValue(serializedValue);

        return new PropertyInstanceValue<TProperty>(evaluationState, evaluationDependencies, newValue);
    }

    bool TryCastInternal<TValue, TPropertyInstance>([MaybeNullWhen(false)] out TPropertyInstance property)
        where TPropertyInstance : class, IPropertyInstanceBase
    {
        // Compares with TProperty, not TSerializedValue. For example, with a string stored value
        // and an int facade type, TryCast<int> succeeds and returns this, while TryCast<string>
        // returns false.
        if (typeof(TValue) == typeof(TProperty))
        {
            property = this as TPropertyInstance;

            // With TValue equal to TProperty, the target is one of the two generic interfaces this
            // class implements, so the as-cast yields this.
            Guard.ThrowIf.Variable.IsNull(property, nameof(property));

            return true;
        }

        // default! fills the out parameter, which MaybeNullWhen(false) allows to be null when
        // false is returned.
        property = default!;

        return false;
    }

    TPropertyInstance AsPropertyInternal<TValue, TPropertyInstance>()
        where TPropertyInstance : class, IPropertyInstanceBase
    {
        var tryCastResult = TryCastInternal<TValue, TPropertyInstance>(out var instanceAccess);

        if (tryCastResult)
        {
            return instanceAccess;
        }

        // The message names this class and the interface that was requested.
        throw new InvalidCastException(
            "Try cast " + GetType().FullName + " to " + typeof(TPropertyInstance).FullName);
    }
}

/*
 * Wraps a property instance so that it reads normally but ignores every write. Getters, evaluation
 * and instance-value reads forward to the wrapped instance. Every setter, clear and unlock method
 * has an empty body. IsConstantAllowed is forced to false, while IsEditable and IsUnlockEditable
 * still report the wrapped instance's values. A successful cast of the wrapped instance is wrapped
 * again, so typed views keep ignoring writes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties;

sealed class PropertyInstanceWithEmptySetters<T> : IPropertyInstance<T>, IReadOnlyPropertyInstance<T>
{
    readonly IPropertyInstance<T> _originalInstance;

    public PropertyInstanceWithEmptySetters(IPropertyInstance<T> originalInstance)
    {
        Guard.ThrowIf.Argument.IsNull(originalInstance, nameof(originalInstance));

        _originalInstance = originalInstance;
    }

    public InstanceFieldId FieldId => _originalInstance.FieldId;

    public Type ValueType => _originalInstance.ValueType;

    public IPropertyDescription PropertyDescription => _originalInstance.PropertyDescription;

    public bool IsDefined => _originalInstance.IsDefined;

    public bool IsDefault => _originalInstance.IsDefault;

    public bool IsEditable => _originalInstance.IsEditable;

    public bool IsUnlocked => _originalInstance.IsUnlocked;

    public bool IsUnlockEditable => _originalInstance.IsUnlockEditable;

    /// <summary>
    /// Always false here, whatever the wrapped instance reports.
    /// </summary>
    public bool IsConstantAllowed => false;

    /// <summary>
    /// Writes are dropped without an exception, so a caller cannot tell from the call itself that
    /// nothing was stored.
    /// </summary>
    public void SetValue(T newValue) { }

    public void SetTransientValue(T newValue) { }

    public void SetUntypedValue(object value) { }

    public void SetValueFormula(ConstantList<InstanceFieldId> variables, string expression) { }

    public void SetValueIndirectFormula(
        ConstantList<IndirectInstanceFieldId> variables,
        string expression)
    { }

    public void SetTransientValueFormula(ConstantList<InstanceFieldId> variables, string expression) { }

    public void SetValueDependent(InstanceFieldId valueSource) { }

    public void SetTransientValueDependent(InstanceFieldId valueSource) { }

    public void ClearInstanceValue() { }

    public void ClearInstanceValueIgnoringLock() { }

    public void ClearTransientValue() { }

    public void SetUnlock(bool isOpened) { }

    public void UnlockAcrossAllPreviousContexts() { }

    IReadOnlyPropertyInstance<TValue> IReadOnlyPropertyInstance.AsProperty<TValue>()
    {
        return AsPropertyInternal<TValue, IReadOnlyPropertyInstance<TValue>>();
    }

    IPropertyInstance<TValue> IPropertyInstance.AsProperty<TValue>()
    {
        return AsPropertyInternal<TValue, IPropertyInstance<TValue>>();
    }

    /// <summary>
    /// Also a no-op, like the unlock methods above.
    /// </summary>
    public void MakeAutoUnlockable() { }

    public bool TryCast<TValue>([MaybeNullWhen(false)] out IPropertyInstance<TValue> property)
    {
        return TryCastInternal<TValue, IPropertyInstance<TValue>>(out property);
    }

    public bool TryCast<TValue>([MaybeNullWhen(false)] out IReadOnlyPropertyInstance<TValue> property)
    {
        return TryCastInternal<TValue, IReadOnlyPropertyInstance<TValue>>(out property);
    }

    public IPropertyInstanceValue<T> Evaluate()
    {
        // Evaluation is forwarded unchanged; only writes are suppressed.
        return _originalInstance.Evaluate();
    }

    public bool TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value)
    {
        return ((IPropertyInstance) _originalInstance).TryGetInstanceValue(out value);
    }

    public bool TryGetCurrentContextInstanceValue<TValue>([MaybeNullWhen(false)] out TValue value)
        where TValue : IEvaluableValue
    {
        // Forwarded through the wrapped instance's read-only view, so the result matches an
        // unwrapped read.
        return _originalInstance.ToReadOnly().TryGetCurrentContextInstanceValue(out value);
    }

    IPropertyInstanceValue IReadOnlyPropertyInstance.Evaluate()
    {
        // The ! only silences the nullable warning on the forwarded result.
        return Evaluate()!;
    }

    /// <summary>
    /// Returning this keeps the empty setters on the read-only view as well.
    /// </summary>
    public IReadOnlyPropertyInstance<T> ToReadOnly()
    {
        return this;
    }

    IReadOnlyPropertyInstance IPropertyInstance.ToReadOnly()
    {
        return ToReadOnly();
    }

    bool TryCastInternal<TValue, TPropertyInstance>([MaybeNullWhen(false)] out TPropertyInstance property)
        where TPropertyInstance : class, IPropertyInstanceBase
    {
        // The wrapped instance decides whether the cast is possible, always through its
        // IPropertyInstance<TValue> overload. For example, a converter-backed wrapped instance
        // whose outward type is int succeeds for TryCast<int>, and that result is wrapped again
        // below.
        var tryCast = ((IPropertyInstance) _originalInstance).TryCast<TValue>(
            out IPropertyInstance<TValue> instanceAccess);

        if (tryCast)
        {
            // The new wrapper implements both generic interfaces, so the as-cast succeeds for
            // either requested target type.
            property = new PropertyInstanceWithEmptySetters<TValue>(instanceAccess) as TPropertyInstance;

            Guard.ThrowIf.Variable.IsNull(property, nameof(property));

            return true;
        }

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

        // Reached only when the wrapped instance refuses the cast; the message names this wrapper
        // type and the requested interface.
        throw new InvalidCastException(
            "Try cast " + GetType().FullName + " to " + typeof(TPropertyInstance).FullName);
    }
}

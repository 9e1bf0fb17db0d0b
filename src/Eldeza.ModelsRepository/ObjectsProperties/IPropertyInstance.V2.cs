/*
 * Declares typed property instances. The writable generic form sets local or transient values,
 * evaluates them, and can be narrowed to a covariant read-only form. In the read-only form, the
 * typed Evaluate hides the untyped one from the base.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;

namespace Eldeza.ModelsRepository.ObjectsProperties;

public interface IPropertyInstance<T> : IPropertyInstance, IPropertyInstanceBase
{
    /// <summary>
    ///     Устанавливает локальное значение свойства.
    /// </summary>
    void SetValue(T newValue);
    void SetTransientValue(T newValue);
    IPropertyInstanceValue<T> Evaluate();
    IReadOnlyPropertyInstance<T> ToReadOnly();
}

public interface IReadOnlyPropertyInstance : IPropertyInstanceBase
{
    IReadOnlyPropertyInstance<TValue> AsProperty<TValue>();
    /// <summary>
    /// On false the out property may be null; AsProperty offers the same view with no bool result
    /// to check.
    /// </summary>
    bool TryCast<TValue>([MaybeNullWhen(false)] out IReadOnlyPropertyInstance<TValue> property);
    IPropertyInstanceValue Evaluate();
    bool TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value);
    bool TryGetCurrentContextInstanceValue<TValue>([MaybeNullWhen(false)] out TValue value) where TValue : IEvaluableValue;
}

public interface IReadOnlyPropertyInstance<out T> : IReadOnlyPropertyInstance, IPropertyInstanceBase
{
    IPropertyInstanceValue<T> Evaluate();
}

/*
 * Represents a value taken from another instance field. ValueSource names that field, and
 * Dependencies is a one-element list holding it, so the value offers the same
 * expression-plus-dependencies members as a formula.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

public sealed class DelegateValue<T>: IDelegateValue, IEvaluableValue<T>, IEquatable<DelegateValue<T>>
{
    public DelegateValue(InstanceFieldId valueSource)
    {
        ValueSource  = valueSource;
        Dependencies = ConstantList.Create(valueSource);
    }

    public InstanceFieldId ValueSource  { get; }
    public Type            ValueType    => typeof(T);
    /// <summary>
    /// Fixed text shared by every instance; it does not vary with ValueSource.
    /// </summary>
    public string          Expression   => "{0}";

    public ConstantList<InstanceFieldId> Dependencies { get; }

    public bool Equals(DelegateValue<T>? other)
    {
        if (ReferenceEquals(this, other))
        return true;


        // Equality and hash use ValueSource alone; the type test in Equals(object) still keeps a
        // DelegateValue<int> and a DelegateValue<long> with the same source apart.
        return other is not null && ValueSource.Equals(other.ValueSource);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        return true;


        return obj is DelegateValue<T> other && Equals(other);
    }

    public override int GetHashCode() => ValueSource.GetHashCode();

    public static bool operator ==(DelegateValue<T>? left, DelegateValue<T>? right)
    => left is null ? right is null : left.Equals(right);


    public static bool operator !=(DelegateValue<T>? left, DelegateValue<T>? right) => !(left == right);
}

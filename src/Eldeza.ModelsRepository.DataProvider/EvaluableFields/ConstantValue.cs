/*
 * Wraps a fixed value as an evaluable value whose equality and hash go through
 * ValueEqualityComparer. Two constants holding separate but equal lists, sets or dictionaries
 * therefore compare equal and hash alike.
 */
using Prisarix.Common.Guard;
using System.Runtime.CompilerServices;

using Eldeza.ModelsRepository.DataProvider.EvaluableFields.EqualityComparer;

namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields;

public sealed class ConstantValue<T>: IConstantValue, IEvaluableValue<T>, IEquatable<ConstantValue<T>> where T: notnull
{
    public ConstantValue(T value)
    {
        // The notnull constraint is checked only at compile time, so a null can still arrive here
        // and meets this guard.
        ThrowIf.Argument.IsNull(value);
        TypedValue = value;
    }

    public object?    Value      => TypedValue;
    public T          TypedValue { get; }
    public Type       ValueType  => typeof(T);

    public bool Equals(ConstantValue<T>? other)
    {
        if (ReferenceEquals(this, other))
        return true;


        // Comparing contents rather than references keeps Equals consistent with GetHashCode,
        // which also hashes contents.
        return other is not null && ValueEqualityComparer.Equals(TypedValue, other.TypedValue);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        return true;


        return obj is ConstantValue<T> other && Equals(other);
    }

    public override int GetHashCode() => ValueEqualityComparer.GetHashCode(TypedValue);

    /// <summary>
    /// Null-safe: two nulls are equal, and a null never equals an instance.
    /// </summary>
    public static bool operator ==(ConstantValue<T>? left, ConstantValue<T>? right)
    => left is null ? right is null : left.Equals(right);


    public static bool operator !=(ConstantValue<T>? left, ConstantValue<T>? right) => !(left == right);
}

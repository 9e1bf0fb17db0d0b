using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// Container for any type-related value.
/// </summary>
public sealed class TypedObject : IEquatable<TypedObject>
{
    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="type">Value type.</param>
    /// <exception cref="ArgumentException">Thrown when value type is not assignable to the specified type.</exception>
    public TypedObject(object value, Type type)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(type);
        // The declared type must be narrower than object. It may be the runtime type, a base type
        // or an interface, such as a string declared as IComparable.
        Guard.ThrowIf.Precondition.Failed(type != typeof(object), "type cannot be object because it cannot be serialized");
        Guard.ThrowIf.Precondition.Failed(value.GetType().IsAssignableTo(type), $"value type {value.GetType()} is not assignable to {type}");

        Value = value;
        Type = type;
    }
    
    /// <summary>
    /// Value.
    /// </summary>
    public object Value { get; }
    
    /// <summary>
    /// Value type.
    /// </summary>
    public Type Type { get; }
    
    /// <inheritdoc />
    public bool Equals(TypedObject? other)
    {
        if (other == null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Both value and declared type must match, so the same string stored as string and as
        // IComparable are different values. A boxed int 1 and a boxed long 1 also differ by
        // Value.Equals.
        return Value.Equals(other.Value) && Type == other.Type;
    }
    
    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return obj is TypedObject other && Equals(other);
    }

    /// <inheritdoc />
    public override int GetHashCode() => HashCode.Combine(Value, Type);
}

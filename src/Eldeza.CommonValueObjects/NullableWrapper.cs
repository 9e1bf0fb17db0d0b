using Prisarix.Common.CodeConventions.Attributes;
using System;

namespace Eldeza.CommonValueObjects;

/// <summary>
/// A wrapper to set class with lists as null.
/// </summary>
/// <typeparam name="T">A class without implicitly set lists.</typeparam>
[NonCanonicalStructure]
public readonly struct NullableWrapperOfClass<T> : IEquatable<NullableWrapperOfClass<T>> where T : class
{
    /// <summary>
    /// A value.
    /// </summary>
    public T? Value { get; }

    /// <summary>
    /// A wrapper's constructor.
    /// </summary>
    /// <param name="value">A class item.</param>
    public NullableWrapperOfClass(T? value) => Value = value;

    /// <summary>
    /// Checks if the wrapped class is the same as another one.
    /// </summary>
    /// <param name="other">Other class.</param>
    public bool Equals(NullableWrapperOfClass<T> other) => Equals(Value, other.Value);

    /// <inheritdoc/>
    public override bool Equals(object? obj) => obj is NullableWrapperOfClass<T> other && Equals(other);

    /// <inheritdoc/>
    public override int GetHashCode() => Value?.GetHashCode() ?? 0;

    /// <inheritdoc/>
    public static bool operator ==(NullableWrapperOfClass<T> left, NullableWrapperOfClass<T> right) => left.Equals(right);

    /// <inheritdoc/>
    public static bool operator !=(NullableWrapperOfClass<T> left, NullableWrapperOfClass<T> right) => !(left == right);
}

/// <summary>
/// A wrapper to set value struct as null.
/// </summary>
/// <typeparam name="T">A struct item.</typeparam>
[NonCanonicalStructure]
public readonly struct NullableWrapperOfStruct<T> : IEquatable<NullableWrapperOfStruct<T>> where T : struct
{
    /// <summary>
    /// A value.
    /// </summary>
    public T? Value { get; }

    /// <summary>
    /// A wrapper's constructor.
    /// </summary>
    /// <param name="value">A struct item.</param>
    public NullableWrapperOfStruct(T? value) => Value = value;

    /// <summary>
    /// Checks if the wrapped struct is the same as another one.
    /// </summary>
    /// <param name="other">Other struct.</param>
    public bool Equals(NullableWrapperOfStruct<T> other) => Nullable.Equals(Value, other.Value);

    /// <inheritdoc/>
    public override bool Equals(object? obj) => obj is NullableWrapperOfStruct<T> other && Equals(other);

    /// <inheritdoc/>
    public override int GetHashCode() => Value.GetHashCode();

    /// <inheritdoc/>
    public static bool operator ==(NullableWrapperOfStruct<T> left, NullableWrapperOfStruct<T> right) => left.Equals(right);

    /// <inheritdoc/>
    public static bool operator !=(NullableWrapperOfStruct<T> left, NullableWrapperOfStruct<T> right) => !(left == right);
}

namespace Eldeza.Functional;

/// <summary>
/// A value of <typeparamref name="T"/> or none; <c>default</c> is none. Two optionals are equal when
/// both are none or both hold equal values.
/// </summary>
public readonly struct Optional<T> : IEquatable<Optional<T>>
{
    private readonly T _value;

    public Optional(T value)
    {
        _value = value;
        HasValue = true;
    }

    public static Optional<T> None => default;

    public bool HasValue { get; }

    /// <summary>
    /// The value held; throws when there is none.
    /// </summary>
    public T Value => HasValue
        ? _value
        : throw new InvalidOperationException($"{nameof(Optional<T>)}<{typeof(T).Name}> holds no value");

    /// <summary>
    /// The value held, or <paramref name="defaultValue"/> when there is none.
    /// </summary>
    public T ValueOrDefault(T defaultValue) => HasValue ? _value : defaultValue;

    public static implicit operator Optional<T>(T value) => new(value);

    public bool Equals(Optional<T> other) =>
        HasValue == other.HasValue && (!HasValue || EqualityComparer<T>.Default.Equals(_value, other._value));

    public override bool Equals(object? obj) => obj is Optional<T> other && Equals(other);

    public override int GetHashCode() => HasValue ? EqualityComparer<T>.Default.GetHashCode(_value!) : 0;

    public static bool operator ==(Optional<T> left, Optional<T> right) => left.Equals(right);

    public static bool operator !=(Optional<T> left, Optional<T> right) => !left.Equals(right);
}

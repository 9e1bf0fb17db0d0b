/*
 * Wraps a Length that may be absent, as a value type: the default instance and NotSet hold no
 * length, and equality and hashing treat two unset instances as equal.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects;
public readonly struct OptionalLength : IEquatable<OptionalLength>
{
    /// <summary>
    /// Same as default(OptionalLength), since creating the struct without arguments leaves _value
    /// null.
    /// </summary>
    public static readonly OptionalLength NotSet =  new ();
    private readonly Length? _value;

    public OptionalLength(Length value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        _value = value;
    }

    public bool ValueIsSet => _value != null;
    /// <summary>
    /// Throws when unset, so callers should check ValueIsSet first.
    /// </summary>
    public Length Value => _value ?? throw new InvalidOperationException("_value is null");

    public bool Equals(OptionalLength other)
    {
        return Equals(_value, other._value);
    }

    public override bool Equals(object? obj)
    {
        return obj is OptionalLength other && Equals(other);
    }

    public override int GetHashCode()
    {
        // Unset instances hash to 0, which matches their equality with each other.
        return _value?.GetHashCode() ?? 0;
    }

    public static bool operator ==(OptionalLength left, OptionalLength right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(OptionalLength left, OptionalLength right)
    {
        return !(left == right);
    }
}

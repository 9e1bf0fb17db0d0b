using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.Implementation;

internal readonly struct DependencyTag : IEquatable<DependencyTag>
{
    private static UInt16 _tagIndex;

    public static DependencyTag Create()
    {
        // The checked cast throws OverflowException once more than 65535 tags exist. The counter
        // is not synchronized, so concurrent calls may return equal tags.
        return new(value: _tagIndex = checked((UInt16)(_tagIndex + 1)));
    }

    private UInt16 Value { get; }

    private DependencyTag(UInt16 value)
    {
        Value = value;
    }

    #region Implementation of IEquatable<DependencyTag>

    /// <summary>
    /// Tags are equal only when their counter values match.
    /// </summary>
    public Boolean Equals(DependencyTag other) => Value == other.Value;

    #endregion

    #region Overrides of ValueType

    public override Boolean Equals(Object? obj)
    {
        return obj is DependencyTag other && Equals(other);
    }

    public override Int32 GetHashCode() => Value.GetHashCode();

    #endregion

    public static Boolean operator ==(DependencyTag left, DependencyTag right) => left.Equals(right);

    public static Boolean operator !=(DependencyTag left, DependencyTag right) => !(left == right);
}

using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.Implementation;

internal readonly struct DependencyTag : IEquatable<DependencyTag>
{
    private static UInt16 _tagIndex;

    public static DependencyTag Create()
    {
        // Tags only tell apart the dependencies of one pipeline, and a project's pipeline is built
        // anew at each open: the counter runs from 1 to 65535 and starts again, so a session that
        // opens many projects does not run out of tags. The counter is not synchronized, so
        // concurrent calls may return equal tags.
        return new(value: _tagIndex = (UInt16)(_tagIndex % UInt16.MaxValue + 1));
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

using System;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Represents model object identifier.
/// </summary>
public readonly struct ModelObjectId : IEquatable<ModelObjectId>, IComparable<ModelObjectId>
{
    /// <summary>
    /// default(ModelObjectId) holds Guid.Empty and reports IsNull.
    /// </summary>
    private readonly Guid _guid;

    /// <summary>
    /// Initializes an instance of the <see cref = "ModelObjectId" /> structure.
    /// </summary>
    public ModelObjectId(Guid guid)
    {
        _guid = guid;
    }

    /// <value>Indicates whether the instance of the <see cref = "ModelObjectId" /> structure does not have a value.</value>
    public bool IsNull => _guid == Guid.Empty;

    /// <summary>
    /// Indicates whether this instance of the <see cref = "ModelObjectId" /> structure and a specific object are equal.
    /// </summary>
    public bool Equals(ModelObjectId other) => _guid.Equals(other._guid);

    /// <summary>
    /// Method that sorts model object identifiers.
    /// </summary>
    public int CompareTo(ModelObjectId other) => _guid.CompareTo(other._guid);

    /// <summary>
    /// Tests the equality of the <see cref = "ModelObjectId" /> structures.
    /// </summary>
    public static bool operator ==(ModelObjectId left, ModelObjectId right) => left._guid == right._guid;

    /// <summary>
    /// Check the inequality of the <see cref = "ModelObjectId" /> structures.
    /// </summary>
    public static bool operator !=(ModelObjectId left, ModelObjectId right) => !(left == right);

    /// <summary>
    /// Returns whether the left structure is less than the right one.
    /// </summary>
    public static bool operator <(ModelObjectId left, ModelObjectId right) => left.CompareTo(right) < 0;

    /// <summary>
    /// Returns whether the left structure is less than or equal to the right one.
    /// </summary>
    public static bool operator <=(ModelObjectId left, ModelObjectId right) => left.CompareTo(right) <= 0;

    /// <summary>
    /// Returns whether the left structure is more than the right one.
    /// </summary>
    public static bool operator >(ModelObjectId left, ModelObjectId right) => left.CompareTo(right) > 0;

    /// <summary>
    /// Returns whether the left structure is more than or equal to the right one.
    /// </summary>
    public static bool operator >=(ModelObjectId left, ModelObjectId right) => left.CompareTo(right) >= 0;

    /// <summary>
    /// Indicates whether this instance of the <see cref = "ModelObjectId" /> structure and a specific object are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        // A null reference never equals a struct value.
        if (obj == null)
        {
            return false;
        }

        // Only a boxed ModelObjectId can match; a ModelId with the same Guid does not.
        if (obj is ModelObjectId id)
        {
            return Equals(id);
        }

        return false;
    }

    /// <summary>
    /// Displays the result of calculating the hash-function.
    /// </summary>               
    public override int GetHashCode()
    {
        return _guid.GetHashCode();
    }

    /// <summary>
    /// Returns a string representation of the <see cref = "ModelObjectId" /> structure.
    /// </summary>   
    public override string ToString()
    {
        return _guid.ToString();
    }

    /// <summary>
    /// The span must hold at least StringLength.OfGuid chars. The Guid default format is used and
    /// the written length is discarded, so callers must know it.
    /// </summary>
    internal void TryFormat(Span<char> span)
    {
        Guard.ThrowIf.Precondition.Failed(span.Length >= StringLength.OfGuid, "Not enough space in the span.");
        _guid.TryFormat(span, out _);
    }

    /// <summary>
    /// Exposes the raw value only inside the assembly, for hashing and formatting.
    /// </summary>
    internal Guid ToGuid() => _guid;
}

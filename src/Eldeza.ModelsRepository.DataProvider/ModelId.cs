using System;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Implements model identifier.
/// </summary>
public readonly struct ModelId : IEquatable<ModelId>
{
    /// <summary>
    /// Represents empty model identifier.
    /// </summary>
    public static ModelId Null { get; } = new ModelId(Guid.Empty);

    /// <summary>
    /// default(ModelId) holds Guid.Empty, so it equals Null and reports IsNull.
    /// </summary>
    private readonly Guid _guidId;

    /// <summary>
    /// Initializes an instance of the <see cref = "ModelId" /> structure.
    /// </summary>
    public ModelId(Guid guidModelId)
    {
        _guidId = guidModelId;
    }

    /// <value>Indicates whether the instance of the <see cref = "ModelId" /> structure does not have a value.</value>
    public bool IsNull => _guidId == Guid.Empty;

    /// <summary>
    /// Exposes the raw value only inside the assembly, for hashing and formatting.
    /// </summary>
    internal Guid ToGuid() => _guidId;

    /// <summary>
    /// Indicates whether this instance of the <see cref = "ModelId" /> structure and a specific object are equal.
    /// </summary>
    public bool Equals(ModelId other) => _guidId.Equals(other._guidId);

    /// <summary>
    /// Indicates whether this instance of the <see cref = "ModelId" /> structure and a specific object are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is ModelId modelId && Equals(modelId);
    }

    /// <summary>
    /// Displays the result of calculating the hash-function. 
    /// </summary>
    public override int GetHashCode() => _guidId.GetHashCode();

    /// <summary>
    /// Tests the equality of the <see cref = "ModelId" /> structures.
    /// </summary>
    public static bool operator ==(ModelId left, ModelId right) => left._guidId == right._guidId;

    /// <summary>
    /// Check the inequality of the <see cref = "ModelId" /> structures.
    /// </summary>
    public static bool operator !=(ModelId left, ModelId right) => !(left == right);

    /// <summary>
    /// Returns a string representation of the <see cref = "ModelId" /> structure.
    /// </summary>
    public override string ToString() => _guidId.ToString();

    /// <summary>
    /// The span must hold at least StringLength.OfGuid chars. The Guid default format is used and
    /// the written length is discarded, so callers must know it.
    /// </summary>
    internal void TryFormat(Span<char> span)
    {
        Guard.ThrowIf.Precondition.Failed(span.Length >= StringLength.OfGuid, "Not enough space in the span.");
        _guidId.TryFormat(span, out _);
    }
}

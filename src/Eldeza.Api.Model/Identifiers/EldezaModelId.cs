using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.Identifiers;

/// <summary>
/// The id of a product that exists in the model repository, in its serialized form.
/// </summary>
public sealed class EldezaModelId : IEquatable<EldezaModelId>
{
    public EldezaModelId(string serializedValue)
    {
        Guard.ThrowIf.Argument.IsNull(serializedValue);
        SerializedValue = serializedValue;
    }

    /// <summary>
    /// The serialized id.
    /// </summary>
    public string SerializedValue { get; }

    /// <inheritdoc />
    public bool Equals(EldezaModelId? other) => other is not null && string.Equals(SerializedValue, other.SerializedValue, StringComparison.Ordinal);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is EldezaModelId other && Equals(other);

    /// <inheritdoc />
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(SerializedValue);

    /// <inheritdoc />
    public override string ToString() => SerializedValue;
}

using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.Identifiers;

/// <summary>
/// A reference to an instance in the model repository (a level, for one), in its serialized form.
/// It is its own DTO when written as a property value, so its value has a setter for the
/// serializer.
/// </summary>
public sealed class EldezaInstanceRef : IEquatable<EldezaInstanceRef>
{
    public EldezaInstanceRef(string serializedValue)
    {
        Guard.ThrowIf.Argument.IsNull(serializedValue);
        SerializedValue = serializedValue;
    }

    /// <summary>
    /// For the serializer, which fills <see cref="SerializedValue"/> after.
    /// </summary>
    private EldezaInstanceRef()
    {
        SerializedValue = string.Empty;
    }

    /// <summary>
    /// The serialized reference.
    /// </summary>
    public string SerializedValue { get; private set; }

    /// <inheritdoc />
    public bool Equals(EldezaInstanceRef? other) => other is not null && string.Equals(SerializedValue, other.SerializedValue, StringComparison.Ordinal);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is EldezaInstanceRef other && Equals(other);

    /// <inheritdoc />
    public override int GetHashCode() => StringComparer.Ordinal.GetHashCode(SerializedValue);

    /// <inheritdoc />
    public override string ToString() => SerializedValue;
}

using System.ComponentModel;

namespace Eldeza.Api.Model.Identifiers;

/// <summary>
/// The id of a family: the family's Guid in the model repository.
/// </summary>
public sealed class EldezaFamilyId : IEquatable<EldezaFamilyId>
{
    private readonly Guid _value;

    public EldezaFamilyId(Guid value)
    {
        _value = value;
    }

    /// <summary>
    /// The family's Guid.
    /// </summary>
    public Guid ToGuid() => _value;

    /// <inheritdoc />
    public bool Equals(EldezaFamilyId? other) => other is not null && _value.Equals(other._value);

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is EldezaFamilyId other && Equals(other);

    /// <inheritdoc />
    public override int GetHashCode() => _value.GetHashCode();

    /// <inheritdoc />
    [Localizable(false)]
    public override string ToString() => _value.ToString("D");
}

/*
 * Records that a facade is present by pairing a family id with the concrete facade type. Equality
 * and hashing use the id only.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Наличие фасада.
/// </summary>
public sealed class Presence<TFamily> : IEquatable<Presence<TFamily>> where TFamily : IFamilyFacadeBase
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public Presence(FamilyId id, Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);
        Id = id;
        ActualFamilyType = type;
    }

    /// <inheritdoc cref="FamilyId"/>
    public FamilyId Id { get; }

    /// <summary>
    /// Фактический тип семейства.
    /// </summary>
    public Type ActualFamilyType { get; }

    /// <inheritdoc/>
    public bool Equals(Presence<TFamily>? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // ActualFamilyType is deliberately left out of the comparison. Two presences with the same
        // id but different types are equal. GetHashCode also hashes only Id, so it stays
        // consistent with Equals.
        return Id.Equals(other.Id);
    }

    /// <inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as Presence<TFamily>);

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }
}

/*
 * A named family category whose equality and hash code both use ordinal ignore-case comparison of
 * the name. For example, "User" and "USER" are equal and map to the same dictionary key. The
 * internal constructor limits creation to this assembly.
 */
using Prisarix.Guard;

namespace Eldeza.FamiliesExplorer;

public sealed class FamilyCategory : IEquatable<FamilyCategory>
{
    internal FamilyCategory(string name)
    {
        ThrowIf.Argument.IsNull(name);

        Name = name;
    }

    public string Name { get; }

    public bool Equals(FamilyCategory? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return Name.Equals(other.Name, StringComparison.OrdinalIgnoreCase);
    }

    /// <inheritdoc/>
    public override bool Equals(object? obj) => ReferenceEquals(this, obj) || obj is FamilyCategory other && Equals(other);

    /// <inheritdoc/>
    public override int GetHashCode() => Name.GetHashCode(StringComparison.OrdinalIgnoreCase);
}

using System;

namespace Eldeza.ModelsRepository.DataCache.Constructions;

public sealed partial class ProductConstructionMappingsData
{
    /// <summary>
    /// Compares the name, the roots and the instance entries (not the mappings inside the entries), as
    /// <see cref="ProjectConstructionMappingsData"/> compares its products.
    /// </summary>
    public bool Equals(ProductConstructionMappingsData? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return string.Equals(Name, other.Name, StringComparison.Ordinal)
               && RootConstructionsCount == other.RootConstructionsCount
               && Equals(_singleRootConstruction, other._singleRootConstruction)
               && _instancesWithTree.SetEquals(other._instancesWithTree);
    }

    public override int GetHashCode()
    {
        // Summing is independent of the set's order, matching SetEquals.
        var hashCode = HashCode.Combine(Name, RootConstructionsCount, _singleRootConstruction);
        foreach (var instance in _instancesWithTree)
        {
            hashCode += instance.GetHashCode();
        }

        return hashCode;
    }
}

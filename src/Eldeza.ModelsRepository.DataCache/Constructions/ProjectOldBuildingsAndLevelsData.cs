using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Constructions;

/// <summary>
/// The data about old building and level family instances and profiles and templates that reference old building and
/// level families.
/// </summary>
public sealed class ProjectOldBuildingsAndLevelsData : IDataWithInnerEntries, IEquatable<ProjectOldBuildingsAndLevelsData>
{
    public ProjectOldBuildingsAndLevelsData(
        ConstantSet<IDataCacheEntry<ProductOldBuildingsAndLevelsData>> nonConstructionProducts,
        bool hasProfilesOrTemplatesReferringToOldBuildingsOrLevels,
        bool hasAvailableOldBuildingOrLevelProducts)
    {
        // Rejects a default ConstantSet, whose enumeration would not be valid.
        Guard.ThrowIf.Argument.IsStructNotInitialized(nonConstructionProducts.IsValid, nameof(nonConstructionProducts));

        NonConstructionProducts = nonConstructionProducts;
        HasProfilesOrTemplatesReferringToOldBuildingsOrLevels = hasProfilesOrTemplatesReferringToOldBuildingsOrLevels;
        HasAvailableOldBuildingOrLevelProducts = hasAvailableOldBuildingOrLevelProducts;
    }

    /// <summary>
    /// Gets the non-construction products that have instances of old buildings or levels.
    /// </summary>
    public ConstantSet<IDataCacheEntry<ProductOldBuildingsAndLevelsData>> NonConstructionProducts { get; }

    /// <summary>
    /// Gets a value indicating whether there are profiles or templates that reference old buildings or levels.
    /// </summary>
    public bool HasProfilesOrTemplatesReferringToOldBuildingsOrLevels { get; }

    /// <summary>
    /// Gets a value indicating whether the project has old building or old level product files available.
    /// </summary>
    public bool HasAvailableOldBuildingOrLevelProducts { get; }

    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        get
        {
            foreach (var entry in NonConstructionProducts)
            {
                yield return entry;
            }
        }
    }

    public bool Equals(ProjectOldBuildingsAndLevelsData? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // The flags are compared first because they are cheap; the set comparison ignores order.
        return HasProfilesOrTemplatesReferringToOldBuildingsOrLevels
               == other.HasProfilesOrTemplatesReferringToOldBuildingsOrLevels
               && HasAvailableOldBuildingOrLevelProducts == other.HasAvailableOldBuildingOrLevelProducts
               && NonConstructionProducts.SetEquals(other.NonConstructionProducts);
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ProjectOldBuildingsAndLevelsData);
    }

    public override int GetHashCode()
    {
        // Using only the count keeps the hash consistent with the order-free set comparison in
        // Equals; equal objects always have equal counts.
        return NonConstructionProducts.Count;
    }
}

using System;

namespace Eldeza.ModelsRepository.DataCache.Constructions;

public sealed class ProductOldBuildingsAndLevelsData : IEquatable<ProductOldBuildingsAndLevelsData>
{
    /// <summary>
    /// Shared instances; the constructor is private so that no other values exist.
    /// </summary>
    public static ProductOldBuildingsAndLevelsData WithOldBuildingOrLevelInstances { get; } = new(true);

    public static ProductOldBuildingsAndLevelsData WithoutOldBuildingOrLevelInstances { get; } = new(false);

    private ProductOldBuildingsAndLevelsData(bool hasOldBuildingOrLevelInstances)
    {
        HasOldBuildingOrLevelInstances = hasOldBuildingOrLevelInstances;
    }

    /// <summary>
    /// Gets a value indicating whether there are instances of this product that instantiate old building types and/or
    /// old building level types.
    /// </summary>
    public bool HasOldBuildingOrLevelInstances { get; }

    /// <summary>
    /// Value comparison, so the two shared instances are the only distinct values and equal each
    /// other only with themselves.
    /// </summary>
    public bool Equals(ProductOldBuildingsAndLevelsData? other)
    {
        return other is not null && HasOldBuildingOrLevelInstances == other.HasOldBuildingOrLevelInstances;
    }

    public override bool Equals(object? obj)
        => Equals(obj as ProductOldBuildingsAndLevelsData);

    public override int GetHashCode()
        => HasOldBuildingOrLevelInstances.GetHashCode();
}

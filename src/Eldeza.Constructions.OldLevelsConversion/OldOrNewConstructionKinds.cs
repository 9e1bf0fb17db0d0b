using System.ComponentModel;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions.OldLevelsConversion;

/// <summary>
/// Extensions related to building and level conversion.
/// </summary>
public static class OldOrNewConstructionKinds
{
    /// <summary>
    /// Gets the kind of construction instance composition in the product.
    /// </summary>
    public static OldOrNewConstructionKind GetKind(IReadOnlyProduct product)
    {
        ThrowIf.Argument.IsNull(product, nameof(product));

        // This check comes first, so a product holding ILeaderTemplate families is reported as
        // None even if it also holds construction, building or level families.
        if (product.ContainsPredefinedFamilies<ILeaderTemplate>())
        {
            return OldOrNewConstructionKind.None;
        }

        // Newer construction families take precedence over old building or level families in the
        // same product.
        if (product.ContainsPredefinedFamilies<IConstruction>())
        {
            return OldOrNewConstructionKind.NewConstruction;
        }

        // A building is checked before a level, so a product holding both is reported as
        // OldBuilding.
        if (product.ContainsPredefinedFamilies<IBuilding>())
        {
            return OldOrNewConstructionKind.OldBuilding;
        }

        if (product.ContainsPredefinedFamilies<ILevel>())
        {
            return OldOrNewConstructionKind.OldLevel;
        }

        return OldOrNewConstructionKind.None;
    }

    /// <summary>
    /// Gets value indicating whether the <paramref name="product"/> is an old level or building.
    /// </summary>
    public static bool IsOldBuildingOrLevel(IReadOnlyProduct product)
    {
        ThrowIf.Argument.IsNull(product, nameof(product));

        return IsOldBuildingOrLevel(GetKind(product));
    }

    /// <summary>
    /// Gets value indicating whether the <paramref name="kind"/> is an old level or building.
    /// </summary>
    public static bool IsOldBuildingOrLevel(OldOrNewConstructionKind kind) => kind switch
    {
        OldOrNewConstructionKind.OldBuilding or OldOrNewConstructionKind.OldLevel => true,
        OldOrNewConstructionKind.None or OldOrNewConstructionKind.NewConstruction => false,
        _ => throw new InvalidEnumArgumentException(nameof(kind), (int)kind, typeof(OldOrNewConstructionKind))
    };
}
